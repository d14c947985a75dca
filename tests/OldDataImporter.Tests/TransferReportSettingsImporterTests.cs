/*
 * Checks TransferReportSettingsImporter.LoadSettings, which moves an automated profile's legacy
 * TransferReportSettings into TransferReportSettingsNew and then clears the legacy object.
 * LegacyProfile fills every legacy destination at once, meaning the local path, the FTP path and
 * connection, and the e-mail address. Each test can then see that only the one chosen by
 * ReportSaveLocation turns on its flag and is copied. Further tests cover a profile that already
 * has new settings, report actions other than the default, and an undefined location.
 */
using System;
using FtpTransferCore.ClientSettings;
using OldDataImporter.Calvefen6XDataImporter;
using TransferProfiles;
using Xunit;

namespace OldDataImporter.Tests
{
    public class TransferReportSettingsImporterTests
    {
        /// <summary>
        /// The action defaults to saving when the transfer completed, which the local-drive test
        /// expects to find copied unchanged.
        /// </summary>
        static AutomatedTransferProfile LegacyProfile(ReportSaveLocation location, SaveReportAction action = SaveReportAction.SaveTransferReportWhenTransferCompleted)
        {
            return new AutomatedTransferProfile("Nightly", new LocalClientSettings(), new LocalClientSettings())
            {
                TransferReportSettings = new TransferReportSettings
                {
                    ReportSaveLocation = location,
                    SaveReportAction = action,
                    LocalPath = "/reports",
                    FtpPath = "/remote/reports",
                    FtpConnectionSettings = new FtpConnectionSettings("ftp.example.org", 21),
                    IsToOverwriteReports = true,
                    EmailSettings = new EmailSettings { EmailAddress = "admin@example.org" }
                }
            };
        }

        [Fact]
        public void LoadSettings_LocalDrive()
        {
            var profile = LegacyProfile(ReportSaveLocation.LocalDrive);

            TransferReportSettingsImporter.LoadSettings(profile);

            var settings = profile.TransferReportSettingsNew;
            Assert.Null(profile.TransferReportSettings);
            // Only the local flag is set, even though FTP and e-mail values are also present in
            // the legacy settings.
            Assert.Equal((SaveReportAction.SaveTransferReportWhenTransferCompleted, true, false, false),
                (settings.SaveReportAction, settings.IsToSaveReportOnPcLocaton, settings.IsToUploadReportOnFtpServer, settings.IsToSendReportAsEmail));
            Assert.Equal(("/reports", true), (settings.LocalSettings.LocalPath, settings.LocalSettings.IsToOverwriteReports));
        }

        [Fact]
        public void LoadSettings_FtpServer()
        {
            var profile = LegacyProfile(ReportSaveLocation.FtpServer);
            var connection = profile.TransferReportSettings.FtpConnectionSettings;

            TransferReportSettingsImporter.LoadSettings(profile);

            var settings = profile.TransferReportSettingsNew;
            Assert.Equal((false, true), (settings.IsToSaveReportOnPcLocaton, settings.IsToUploadReportOnFtpServer));
            Assert.Equal(("/remote/reports", true), (settings.FtpConnectionSettingsEx.FtpPath, settings.FtpConnectionSettingsEx.IsToOverwriteReports));
            // The connection object is handed over rather than copied, so the new settings hold
            // the very same instance.
            Assert.Same(connection, settings.FtpConnectionSettingsEx.FtpConnectionSettings);
        }

        [Fact]
        public void LoadSettings_Email()
        {
            var profile = LegacyProfile(ReportSaveLocation.Email);

            TransferReportSettingsImporter.LoadSettings(profile);

            var settings = profile.TransferReportSettingsNew;
            Assert.Equal((false, true), (settings.IsToSaveReportOnPcLocaton, settings.IsToSendReportAsEmail));
            Assert.Equal("admin@example.org", settings.EmailSettings.EmailAddress);
        }

        [Fact]
        public void LoadSettings_AlreadyMigratedProfile_OnlyLosesItsLegacySettings()
        {
            var profile = LegacyProfile(ReportSaveLocation.LocalDrive);
            var migrated = new TransferReportSettingsNew();
            profile.TransferReportSettingsNew = migrated;

            TransferReportSettingsImporter.LoadSettings(profile);

            Assert.Null(profile.TransferReportSettings);
            // Existing new settings are kept as they are: the legacy local path is not merged in,
            // and only the legacy object is dropped.
            Assert.Same(migrated, profile.TransferReportSettingsNew);
            Assert.Null(migrated.LocalSettings.LocalPath);
        }

        [Fact]
        public void LoadSettings_TheActionOtherThanTheThreeNamed_SetsTheThreeFlags()
        {
            var failed = LegacyProfile(ReportSaveLocation.LocalDrive, SaveReportAction.SaveTransferReportWhenTransferFailed);
            var withErrors = LegacyProfile(ReportSaveLocation.LocalDrive, SaveReportAction.SaveTransferReportWhenTransferCompletedWithErrors);

            // Both the failed action and the completed-with-errors action are expected to switch
            // on all three extra report flags.
            TransferReportSettingsImporter.LoadSettings(failed);
            TransferReportSettingsImporter.LoadSettings(withErrors);

            var set = failed.TransferReportSettingsNew;
            Assert.Equal((true, true, true),
                (set.IsToSaveReportWhenNoFilesToTransfer, set.IsToSaveReportWhenTransferFailedToStart, set.IsToSaveReportWhenTransferManuallyStopped));
            var kept = withErrors.TransferReportSettingsNew;
            Assert.Equal((true, true, true),
                (kept.IsToSaveReportWhenNoFilesToTransfer, kept.IsToSaveReportWhenTransferFailedToStart, kept.IsToSaveReportWhenTransferManuallyStopped));
        }

        [Fact]
        public void LoadSettings_UndefinedLocation_Throws()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => TransferReportSettingsImporter.LoadSettings(LegacyProfile((ReportSaveLocation)9)));
        }
    }
}
