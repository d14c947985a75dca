/*
 * Migrates an automated transfer profile's old report settings into a TransferReportSettingsNew
 * object, then clears the old ones. LoadSettings is the only entry point: it first copies the
 * save-report action and its extra conditions, then picks one location helper from the old
 * ReportSaveLocation. Each helper reads from the old object and writes into the new one, so the
 * old settings must stay assigned until every helper has run.
 */
using System;
using TransferProfiles;

namespace OldDataImporter.Calvefen6XDataImporter
{
    public static class TransferReportSettingsImporter
    {
        #region Methods

        /// <summary>
        /// Moves the legacy transfer report settings of an CALVEFEN 6.x profile into the new report settings.
        /// </summary>
        /// <param name="atp">AutomatedTransferProfile instance in which we need to load missing property settings</param>
        public static void LoadSettings(IAutomatedTransferProfile atp)
        {
            // Already migrated: the old settings are only dropped, so calling this again on the
            // same profile changes nothing more.
            if (atp.TransferReportSettingsNew != null)
            {
                atp.TransferReportSettings = null;
                return;
            }

            // Created before any helper runs, because every helper below writes into this object.
            atp.TransferReportSettingsNew = new TransferReportSettingsNew();

            // The old settings must be non-null here, since the first helper reads
            // SaveReportAction from them without a check.
            var xTransferReportSettings = atp.TransferReportSettings;

            LoadSaveReportSettings(atp);

            switch (xTransferReportSettings.ReportSaveLocation)
            {
                case ReportSaveLocation.LocalDrive:
                    LoadLocalDriveSettings(atp);
                    break;

                case ReportSaveLocation.FtpServer:
                    LoadFtpServerLocationSettings(atp);
                    break;

                case ReportSaveLocation.Email:
                    LoadEmailSettings(atp);
                    break;

                // An unknown location throws after the new object and its save action are already
                // set, and the old settings stay assigned.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Clearing the old settings last lets a later call take the early return above.
            atp.TransferReportSettings = null;
        }

        private static void LoadSaveReportSettings(IAutomatedTransferProfile atp)
        {
            atp.TransferReportSettingsNew.SaveReportAction = atp.TransferReportSettings.SaveReportAction;

            // For these three actions the extra save conditions keep whatever the new object's
            // constructor gave them; any other action turns all three on.
            if (atp.TransferReportSettings.SaveReportAction == SaveReportAction.DontSaveTransferReport ||
                atp.TransferReportSettings.SaveReportAction == SaveReportAction.SaveTransferReportWhenTransferCompleted ||
                atp.TransferReportSettings.SaveReportAction == SaveReportAction.SaveTransferReportWhenTransferCompletedWithErrors)
                return;

            atp.TransferReportSettingsNew.IsToSaveReportWhenNoFilesToTransfer = true;
            atp.TransferReportSettingsNew.IsToSaveReportWhenTransferFailedToStart = true;
            atp.TransferReportSettingsNew.IsToSaveReportWhenTransferManuallyStopped = true;
        }

        private static void LoadLocalDriveSettings(IAutomatedTransferProfile atp)
        {
            atp.TransferReportSettingsNew.IsToSaveReportOnPcLocaton = true;

            atp.TransferReportSettingsNew.LocalSettings.LocalPath = atp.TransferReportSettings.LocalPath;
            atp.TransferReportSettingsNew.LocalSettings.IsToOverwriteReports = atp.TransferReportSettings.IsToOverwriteReports;
        }

        private static void LoadFtpServerLocationSettings(IAutomatedTransferProfile atp)
        {
            // FTP and email locations both turn the PC location off explicitly, while the
            // local-drive helper turns it on.
            atp.TransferReportSettingsNew.IsToSaveReportOnPcLocaton = false;
            atp.TransferReportSettingsNew.IsToUploadReportOnFtpServer = true;

            atp.TransferReportSettingsNew.FtpConnectionSettingsEx.FtpPath = atp.TransferReportSettings.FtpPath;
            atp.TransferReportSettingsNew.FtpConnectionSettingsEx.IsToOverwriteReports = atp.TransferReportSettings.IsToOverwriteReports;
            atp.TransferReportSettingsNew.FtpConnectionSettingsEx.FtpConnectionSettings = atp.TransferReportSettings.FtpConnectionSettings;
        }

        private static void LoadEmailSettings(IAutomatedTransferProfile atp)
        {
            atp.TransferReportSettingsNew.IsToSaveReportOnPcLocaton = false;
            atp.TransferReportSettingsNew.IsToSendReportAsEmail = true;

            atp.TransferReportSettingsNew.EmailSettings = atp.TransferReportSettings.EmailSettings;
        }

        #endregion
    }
}
