/*
 * Checks Calvefen5XDatabaseReader against a 5.x database that each test builds from SQL INSERT
 * rows with Database5X. The tests cover how profiles, folders, proxies, automated rules, filters
 * and schedules are read back. They also check how the general, connection and transfer mode
 * settings come from one settings row and the registry. The rest check which exceptions a missing
 * file, an unknown code or a disposed reader give. Passwords are written with Database5X.Encrypt
 * and expected back as plain text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract.Enums;
using FtpTransferCore.TransferRequest;
using Microsoft.Win32;
using OldDataImporter.Calvefen5XAndOlderDataImporter;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters.Fbdb;
using Scheduler;
using TransferProfiles;
using TransferProfiles.Schedules;
using TransferProfiles.TransferFilters;
using Xunit;

namespace OldDataImporter.Tests
{
    public class Calvefen5XDatabaseReaderTests
    {
        /// <summary>
        /// The shared settings row. Its last value, {0}, is the transfer mode code that
        /// GetTransferModeSettings reads as 0 Ascii, 1 Binary and 2 ColumnLoad, as in
        /// TransferModeFlag. The connection test expects 4 channels, 180 as a timeout of 3, 5
        /// retries, a delay of 20, an interval of 40 and keep-alive code 0 as STAT.
        /// </summary>
        const string SettingsRow = "INSERT INTO APP_SETTINGS VALUES (0, 1, 0, '/var/tmp/work', 4, 180, 5, 20, 1, 40, 0, {0});";

        /// <summary>
        /// Profile type 2 is a quick connect profile. Folder 10 is the local left side (location 1,
        /// type 0), folder 11 the remote right side (location 2, type 1), and the proxy row is
        /// keyed by 11, the folder it serves.
        /// </summary>
        static readonly string QuickProfileRows = @"
INSERT INTO PROFILES VALUES (1, 'Quick', 2);
INSERT INTO CLIENT_SETTINGS VALUES (10, 1, 1, 0, '/home/me', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO CLIENT_SETTINGS VALUES (11, 1, 2, 1, '/pub', 'ftp.example.org', 'me', '" + Database5X.Encrypt("secret") + @"', 2121, 0, 2, 3);
INSERT INTO PROXY_SETTINGS VALUES (11, 2, 'proxy.example.org', 8080, 1, 'proxyuser', '" + Database5X.Encrypt("proxypass") + @"');
";

        /// <summary>
        /// The database must exist before the reader is made, and the reader is disposed in finally
        /// before the database is, even when read throws.
        /// </summary>
        static T Read<T>(string rows, Func<Calvefen5XDatabaseReader, T> read)
        {
            using (new Database5X(rows))
            {
                var reader = new Calvefen5XDatabaseReader();
                try
                {
                    return read(reader);
                }
                finally
                {
                    reader.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds an automated profile with two local folders to the given rows and expects it to be
        /// the only profile read.
        /// </summary>
        static AutomatedTransferProfile ReadAutomatedProfile(string rows)
        {
            var profiles = Read(@"
INSERT INTO PROFILES VALUES (3, 'Automated', 1);
INSERT INTO CLIENT_SETTINGS VALUES (30, 3, 1, 0, '/data', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO CLIENT_SETTINGS VALUES (31, 3, 2, 0, '/backup', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
" + rows, reader => reader.ReadProfiles().ToList());
            return Assert.IsType<AutomatedTransferProfile>(Assert.Single(profiles));
        }

        [Fact]
        public void ReadProfiles_ReadsQuickConnectAndAutomatedProfiles_AndLeavesOutRecordedOnes()
        {
            // Profile 2 has type 0, which the reader leaves out, so only two profiles come back,
            // Quick then Automated.
            var profiles = Read(QuickProfileRows + @"
INSERT INTO PROFILES VALUES (2, 'Recorded', 0);
INSERT INTO PROFILES VALUES (3, 'Automated', 1);
INSERT INTO CLIENT_SETTINGS VALUES (30, 3, 1, 0, '/data', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO CLIENT_SETTINGS VALUES (31, 3, 2, 0, '/backup', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO EXCLUDED_ITEMS VALUES (30, '/data/tmp');
INSERT INTO AUTOMATED_SETTINGS VALUES (3, 147, 5, '/data/sent', NULL);
", reader => reader.ReadProfiles().ToList());

            Assert.Equal(new[] { "Quick", "Automated" }, profiles.Select(p => p.Name));

            var quick = Assert.IsType<QuickConnectProfile>(profiles[0]);
            Assert.Equal("/home/me", Assert.IsType<LocalClientSettings>(quick.LeftFileManagerSettings).CurrentWorkingDirectory);
            var ftp = Assert.IsType<FtpClientSettings>(quick.RightFileManagerSettings);
            Assert.Equal("/pub", ftp.CurrentWorkingDirectory);
            var connection = ftp.FtpConnectionSettings;
            // The password comes back as the plain text that was encrypted into the row.
            Assert.Equal(("ftp.example.org", 2121, "me", "secret"), (connection.Host, connection.Port, connection.UserName, connection.Password));
            // The row's last three codes, 0, 2 and 3, give these; the anonymous test's 1, 1 and 1
            // give SslV3, Passive and Ftp.
            Assert.Equal((SslMode.None, FtpMode.Active, TransferProtocol.Sftp, false),
                (connection.SslMode, connection.Mode, connection.Protocol, connection.UseAnonymousCredential));
            var proxy = Assert.IsType<ProxySettings>(connection.ProxySetting);
            Assert.Equal(("proxy.example.org", 8080, "proxyuser", "proxypass", true),
                (proxy.HostAddress, proxy.Port, proxy.UserName, proxy.Password, proxy.IsAuthenticationRequired));

            var automated = Assert.IsType<AutomatedTransferProfile>(profiles[1]);
            var settings = automated.AutomatedTransferSettings;
            // Flags 147 are 128 + 16 + 2 + 1: both directions, a move after transfer from the left
            // to /data/sent and a delete after transfer from the right. Conflict code 5 is the
            // fifth ConflictFlags value, LeftAlways.
            Assert.Equal(TransferRule.Both, settings.TransferRule);
            Assert.Equal((ActionAfterTransfer.Move, "/data/sent"), (settings.ActionAfterTransferFromLeft, settings.LeftMoveLocation));
            Assert.Equal(ActionAfterTransfer.Delete, settings.ActionAfterTransferFromRight);
            Assert.Equal(FileConflictResolution.LeftAlways, automated.FileConflictResolution);
            // The one EXCLUDED_ITEMS row is keyed by folder 30, the left folder, so it lands on
            // the left list and turns the filter on.
            var excluded = automated.FilterCollection.ExcludeFilesAndFoldersFilterSettings;
            Assert.True(excluded.IsEnabled);
            Assert.Equal(new[] { "/data/tmp" }, excluded.ExcludedFilesAndFoldersOnLeft);
            Assert.Equal(("/data", "/backup"), (excluded.LeftHomeDir, excluded.RightHomeDir));
            Assert.Empty(automated.Schedules);
        }

        [Fact]
        public void ReadProfiles_AnonymousAccount_UsesAnonymousCredential()
        {
            var profile = Read(@"
INSERT INTO PROFILES VALUES (1, 'Anonymous', 2);
INSERT INTO CLIENT_SETTINGS VALUES (11, 1, 2, 1, '/', 'ftp.example.org', 'anonymous', '" + Database5X.Encrypt("anonymous") + @"', 21, 1, 1, 1);
", reader => reader.ReadProfiles().Single());

            var connection = Assert.IsType<FtpClientSettings>(profile.RightFileManagerSettings).FtpConnectionSettings;
            // An anonymous account clears both the user name and the password to empty and sets
            // UseAnonymousCredential.
            Assert.Equal((true, "", ""), (connection.UseAnonymousCredential, connection.UserName, connection.Password));
            Assert.Equal((SslMode.SslV3, FtpMode.Passive, TransferProtocol.Ftp), (connection.SslMode, connection.Mode, connection.Protocol));
            // A profile with no left CLIENT_SETTINGS row gets a null left side.
            Assert.Null(profile.LeftFileManagerSettings);
        }

        /// <summary>
        /// Worked flags: 1 is left to right only; 3 sets both direction bits; 9 is 8 + 1, left to
        /// right with delete unique from right; 6 is 4 + 2, right to left with delete unique from
        /// left.
        /// </summary>
        [Theory]
        [InlineData(1, TransferRule.LeftToRight, false, false)]
        [InlineData(3, TransferRule.Bidirectional, false, false)]
        [InlineData(9, TransferRule.LeftToRight, false, true)]
        [InlineData(6, TransferRule.RightToLeft, true, false)]
        public void ReadProfiles_TransferRuleFlags(int flags, TransferRule rule, bool deleteUniqueFromLeft, bool deleteUniqueFromRight)
        {
            var settings = ReadAutomatedProfile($"INSERT INTO AUTOMATED_SETTINGS VALUES (3, {flags}, 1, NULL, NULL);").AutomatedTransferSettings;

            Assert.Equal((rule, deleteUniqueFromLeft, deleteUniqueFromRight),
                (settings.TransferRule, settings.IsToDeleteUniqueFilesFromLeft, settings.IsToDeleteUniqueFilesFromRight));
        }

        [Fact]
        public void ReadProfiles_RightToLeftWithMove_AndNoDirection_Throws()
        {
            // 66 is 64 + 2: right to left with a move after transfer from the right to /moved, the
            // row's fifth column. Conflict code 4 is RightOlder.
            var settings = ReadAutomatedProfile("INSERT INTO AUTOMATED_SETTINGS VALUES (3, 66, 4, NULL, '/moved');");
            Assert.Equal((TransferRule.RightToLeft, ActionAfterTransfer.Move, "/moved"),
                (settings.AutomatedTransferSettings.TransferRule, settings.AutomatedTransferSettings.ActionAfterTransferFromRight,
                 settings.AutomatedTransferSettings.RightMoveLocation));
            Assert.Equal(FileConflictResolution.RightOlder, settings.FileConflictResolution);

            // 16 sets only MoveAfterTransferFromLeft with no direction bit, which the reader
            // refuses.
            Assert.Throws<ArgumentOutOfRangeException>(() =>
                ReadAutomatedProfile("INSERT INTO AUTOMATED_SETTINGS VALUES (3, 16, 1, NULL, NULL);"));
        }

        [Fact]
        public void ReadProfiles_ReadsTheFourFilters()
        {
            // Each FILTERS row holds the profile, the filter kind (1 type, 2 size, 3 name, 4
            // date), the selection (1 include, 2 exclude), a mode code, the match text, a lower
            // and an upper limit, and a disabled flag.
            var filters = ReadAutomatedProfile(@"
INSERT INTO AUTOMATED_SETTINGS VALUES (3, 1, 1, NULL, NULL);
INSERT INTO FILTERS VALUES (3, 1, 1, NULL, 'txt', NULL, NULL, 0);
INSERT INTO FILTERS VALUES (3, 1, 2, NULL, 'bak', NULL, NULL, 0);
INSERT INTO FILTERS VALUES (3, 1, 1, NULL, 'off', NULL, NULL, 1);
INSERT INTO FILTERS VALUES (3, 2, 2, 3, NULL, 2048, 3145728, 0);
INSERT INTO FILTERS VALUES (3, 3, 1, 2, '^a.*', NULL, NULL, 0);
INSERT INTO FILTERS VALUES (3, 4, 1, 2, NULL, 7, NULL, 0);
").FilterCollection;

            Assert.True(filters.FileTypeFilterSettings.IsEnabled);
            // The 'off' row has its disabled flag set to 1 and is dropped, so only txt is
            // included.
            Assert.Equal(new[] { "txt" }, filters.FileTypeFilterSettings.IncludedExtensions);
            Assert.Equal(new[] { "bak" }, filters.FileTypeFilterSettings.ExcludedExtensions);

            var size = filters.FileSizeFilterSettings;
            Assert.Equal((true, SelectionType.Exclude, FileSizeComparisonMode.GreaterThan), (size.IsEnabled, size.SelectionType, size.ComparisonMode));
            // The byte limits come back as 2 KiB and 3 MiB, since 2048 = 2 × 1024 and 3145728 = 3
            // × 1048576.
            Assert.Equal((2, FileSizeUnit.KiB, 3, FileSizeUnit.MiB), (size.LowerLimit, size.LowerLimitUnit, size.UpperLimit, size.UpperLimitUnit));

            var name = filters.FileNameFilterSettings;
            Assert.Equal((true, SelectionType.Include, FileNameMatchingMode.RegularExpression, "^a.*"),
                (name.IsEnabled, name.SelectionType, name.FileNameMatchingMode, name.MatchText));

            var date = filters.ModificationDateFilterSettings;
            Assert.Equal((true, DurationRange.LastXDays, 7), (date.IsEnabled, date.DurationRange, date.NumberOfDays));
        }

        [Fact]
        public void ReadProfiles_DisabledOrMissingFilters_AreOff()
        {
            // The only filter row is a size filter marked disabled, and there is no EXCLUDED_ITEMS
            // row, so all four filters checked below are off.
            var filters = ReadAutomatedProfile(@"
INSERT INTO AUTOMATED_SETTINGS VALUES (3, 1, 1, NULL, NULL);
INSERT INTO FILTERS VALUES (3, 2, 2, 3, NULL, 2048, 3145728, 1);
").FilterCollection;

            Assert.False(filters.FileTypeFilterSettings.IsEnabled);
            Assert.False(filters.FileSizeFilterSettings.IsEnabled);
            Assert.False(filters.FileNameFilterSettings.IsEnabled);
            Assert.False(filters.ExcludeFilesAndFoldersFilterSettings.IsEnabled);
        }

        [Fact]
        public void ReadProfiles_UnknownFilterCode_Throws()
        {
            // Name filter mode 9 is not a known code, so reading fails with ArgumentException and
            // this exact message.
            var error = Assert.Throws<ArgumentException>(() => ReadAutomatedProfile(@"
INSERT INTO AUTOMATED_SETTINGS VALUES (3, 1, 1, NULL, NULL);
INSERT INTO FILTERS VALUES (3, 3, 1, 9, 'x', NULL, NULL, 0);
"));
            Assert.Equal("The file name matching mode of a filter is unknown.", error.Message);
        }

        [Fact]
        public void ReadProfiles_ReadsEveryKindOfSchedule()
        {
            // SCHEDULES columns: profile, name, automated-transfer flag, kind code as in
            // ProfileLoader.ScheduleKind, start date, hour, minute, day count or day of month,
            // weekdays, months, interval minutes, a run-as-user flag and its encrypted password.
            var schedules = ReadAutomatedProfile(@"
INSERT INTO AUTOMATED_SETTINGS VALUES (3, 1, 1, NULL, NULL);
INSERT INTO SCHEDULES VALUES (3, 'once', 1, 1, '2026-01-02', 10, 30, NULL, NULL, NULL, NULL, 0, NULL);
INSERT INTO SCHEDULES VALUES (3, 'daily', 0, 2, '2026-01-02', 8, 0, 3, NULL, NULL, NULL, 1, '" + Database5X.Encrypt("userpass") + @"');
INSERT INTO SCHEDULES VALUES (3, 'weekly', 1, 3, '2026-01-02', 8, 0, NULL, 34, NULL, NULL, 0, NULL);
INSERT INTO SCHEDULES VALUES (3, 'monthly', 1, 4, '2026-01-02', 8, 0, 15, NULL, 5, NULL, 0, NULL);
INSERT INTO SCHEDULES VALUES (3, 'interval', 1, 5, '2026-01-02', 8, 0, NULL, NULL, NULL, 90, 0, NULL);
INSERT INTO SCHEDULES VALUES (3, 'startup', 1, 6, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, NULL);
").Schedules.ToList();

            Assert.Equal(new[] { "once", "daily", "weekly", "monthly", "interval", "startup" }, schedules.Select(s => s.Name));
            Assert.Equal(new[] { true, false, true, true, true, true }, schedules.Select(s => s.IsToPerformAutomatedTransfer));
            var windows = schedules.Take(5).Cast<WindowsTaskSchedule>().ToList();
            // Kind 5 becomes IntervalHours rather than IntervalMinutes, with a Daily trigger that
            // repeats every 90 minutes.
            Assert.Equal(new[] { ScheduleType.Onetime, ScheduleType.Daily, ScheduleType.Weekly, ScheduleType.Monthly, ScheduleType.IntervalHours },
                windows.Select(s => s.ScheduleType).ToArray());
            Assert.Equal(new DateTime(2026, 1, 2, 10, 30, 0), windows[0].Triggers.Single().StartDateTime);
            Assert.Equal(3, Assert.IsType<Daily>(windows[1].Triggers.Single()).RepeatEveryNDays);
            // The weekly row's 34 is expected back as Monday and Friday, and the monthly row's 5
            // as January and March.
            Assert.Equal(Weekdays.Monday | Weekdays.Friday, Assert.IsType<Weekly>(windows[2].Triggers.Single()).Weekdays);
            var monthly = Assert.IsType<Monthly>(windows[3].Triggers.Single());
            Assert.Equal((Months.January | Months.March, (short)15), (monthly.Months, monthly.DayOfMonth));
            var interval = Assert.IsType<Daily>(windows[4].Triggers.Single());
            Assert.Equal((true, 90), (interval.EnableRepeat, interval.RepeatEveryNMinute));
            // Kind 6 has no start date or time and becomes an ApplicationStartupSchedule, not a
            // Windows task.
            Assert.IsType<ApplicationStartupSchedule>(schedules[5]);

            // Run as user: the stand-in refuses every password, so the schedule runs only while the user is logged on.
            Assert.Equal((false, Environment.UserDomainName + "\\" + Environment.UserName, ""),
                (windows[1].RunEvenIfNotLoggedOn, windows[1].UserName, windows[1].Password));
            // The once schedule's run-as flag is 0, so no account is set.
            Assert.Null(windows[0].UserName);
        }

        [Fact]
        public void ReadGeneralAppSettings_ReadsTheRowAndTheRunKey()
        {
            // Writes a real value under the current user's Run key, named as
            // DbQueryList.StartupAppName, so this test needs Windows; the finally removes it even
            // when an assert fails.
            RegistryKey run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            run.SetValue("SystemCentre", "SystemCentre.exe");
            try
            {
                var settings = Read(string.Format(SettingsRow, 0), reader => reader.ReadGeneralAppSettings());

                Assert.Equal((true, false, true, "/var/tmp/work", true),
                    (settings.ShowPassword, settings.OnLaunchMinimizeAppInSysTray, settings.OnCloseMinimizeAppInSysTray,
                     settings.ParentFolderOfTempWorkingFolder, settings.LaunchOnWindowsStart));
            }
            finally
            {
                run.DeleteValue("SystemCentre");
            }
            // Once the value is gone, the same row reads LaunchOnWindowsStart as false, so that
            // setting comes from the registry and not from the row.
            Assert.False(Read(string.Format(SettingsRow, 0), reader => reader.ReadGeneralAppSettings()).LaunchOnWindowsStart);
        }

        [Fact]
        public void ReadGeneralConnectionSettings_ReadsTheRow()
        {
            var settings = Read(string.Format(SettingsRow, 0), reader => reader.ReadGeneralConnectionSettings());

            Assert.Equal((NumberOfTransferChannels.Four, 3, (short)5, (short)20), (settings.NoOfTransferChannels, settings.ServerResponseTimeout, settings.RetryCount, settings.RetryDelay));
            Assert.Equal((false, 40, KeepAliveCommands.STAT), (settings.IsKeepAliveEnabled, settings.KeepAliveInterval, settings.KeepAliveCommand));
        }

        [Fact]
        public void GetTransferModeSettings_AsciiWithItsExtensions_BinaryWithNone()
        {
            var ascii = Read(string.Format(SettingsRow, 0) + "INSERT INTO ASCII_EXTENSIONS VALUES ('txt'); INSERT INTO ASCII_EXTENSIONS VALUES ('csv');",
                reader => reader.GetTransferModeSettings());
            Assert.Equal(TransferModes.Ascii, ascii.TransferMode);
            // The extensions are sorted before comparing, because the reader's order is not part
            // of the check.
            Assert.Equal(new[] { "csv", "txt" }, ascii.FileExtensionsToTransferInAscii.OrderBy(e => e));

            var binary = Read(string.Format(SettingsRow, 1) + "INSERT INTO ASCII_EXTENSIONS VALUES ('txt');", reader => reader.GetTransferModeSettings());
            Assert.Equal(TransferModes.Binary, binary.TransferMode);
            // In binary mode the ASCII_EXTENSIONS row is ignored and the list is empty.
            Assert.Empty(binary.FileExtensionsToTransferInAscii);

            Assert.Equal(TransferModes.ColumnLoad, Read(string.Format(SettingsRow, 2), reader => reader.GetTransferModeSettings()).TransferMode);
        }

        [Fact]
        public void NoDatabaseFile_ThrowsFileNotFound()
        {
            using (var database = new Database5X())
            {
                // Deleting the file that Database5X made shows that the reader's constructor opens
                // the database at once and throws FileNotFoundException when the file is missing.
                System.IO.File.Delete(database.FilePath);
                Assert.Throws<System.IO.FileNotFoundException>(() => new Calvefen5XDatabaseReader());
            }
        }

        [Fact]
        public void ReaderUsedAfterDispose_ThrowsConnectionNotOpened()
        {
            // Read's finally disposes the reader a second time after this delegate has, so a
            // second Dispose must not throw, or it would replace the expected exception.
            var error = Assert.Throws<ConnectionNotOpenedException>(() => Read("", reader =>
            {
                reader.Dispose();
                return reader.ReadGeneralAppSettings();
            }));
            Assert.Equal("The connection to the database is not opened.", error.Message);
        }
    }
}
