/*
 * Holds, as compile-time constants, the exact names of the parameters and result columns of the
 * 5.x database's stored procedures. Each value must match the database's own spelling, and the C#
 * name of a constant does not always repeat its value. Being const, each value is copied into the
 * code that uses it when that code is compiled.
 */
namespace SEDSynchronization.OldDataImport.StringResources
{
    /// <summary>
    /// The names of the parameters and columns of the 5.x database's stored procedures.
    /// </summary>
    internal static class Strings
    {
        public const string ServerUser = "SERVER_USER";
        public const string AuthenticationRequired = "AUTHENTICATION_REQUIRED";
        public const string UserName = "USER_NAME";
        /// <summary>
        /// The constant is SelectDatabase but its value is DATABASE_NAME; search by the value when
        /// matching against the database.
        /// </summary>
        public const string SelectDatabase = "DATABASE_NAME";
        public const string ExportDir = "EXPORT_DIR";
        /// <summary>
        /// Unlike ExportDir above it, SelectExportDir names EXPORT_DIR_SELECTED, a separate name.
        /// </summary>
        public const string SelectExportDir = "EXPORT_DIR_SELECTED";
        public const string LoadWait = "LOAD_WAIT";
        public const string FilterMode = "FILTER_MODE";
        public const string ConflictResolution = "CONFLICT_RESOLUTION";
        public const string TransferSettings = "TRANSFER_SETTINGS";
        public const string ProxyProtocol = "PROXY_PROTOCOL";
        public const string IsDisabled = "IS_DISABLED";
        public const string IsAutomatedTransfer = "IS_AUTOMATED_TRANSFER";
        public const string Extension = "EXTENSION";
        public const string MatchText = "MATCH_TEXT";
        public const string SelectionType = "SELECTION_TYPE";
        /// <summary>
        /// Folder1 is LEFT_FOLDER and Folder2 is RIGHT_FOLDER, the same left-then-right order as
        /// FolderLocation, where Left is 1 and Right is 2.
        /// </summary>
        public const string Folder1 = "LEFT_FOLDER";
        public const string Folder2 = "RIGHT_FOLDER";
        public const string StoredFTP = "STORED_FTP";
        public const string HostId = "HOST_ID";
        public const string FolderType = "FOLDER_TYPE";
        public const string Location = "LOCATION";
        public const string FtpPassword = "FTP_PASSWORD";
        public const string FtpUserName = "FTP_USER_NAME";
        public const string ProxyPassword = "PROXY_PASSWORD";
        public const string Host = "HOST";
        public const string ProxyHost = "PROXY_HOST";
        public const string ClientSettingsId = "CLIENT_SETTINGS_ID";
        public const string UploadTimeout = "UPLOAD_TIMEOUT";
        public const string ItemType = "ITEM_TYPE";
        /// <summary>
        /// EnterSecondFTPPassword and FTPWrongPasswordMessage have values that drop the verb and
        /// the FTP part of their names.
        /// </summary>
        public const string EnterSecondFTPPassword = "SECOND_PASSWORD";
        public const string FTPWrongPasswordMessage = "WRONG_PASSWORD_MESSAGE";
        public const string InvalidSourceDir = "INVALID_SOURCE_DIR";
        public const string UpperLimit = "UPPER_LIMIT";
        public const string LowerLimit = "LOWER_LIMIT";
        public const string ScheduledStatus = "SCHEDULED_STATUS";
        public const string RightMoveLocation = "RIGHT_MOVE_LOCATION";
        public const string LeftMoveLocation = "LEFT_MOVE_LOCATION";
        public const string Name = "NAME";
        public const string Profile = "PROFILE";
        public const string Port = "PORT";
        /// <summary>
        /// PROFILE, PROFILE_ID and PROFILE_TYPE are three different names, so a lookup has to use
        /// the full value.
        /// </summary>
        public const string ProfileId = "PROFILE_ID";
        public const string ProfileType = "PROFILE_TYPE";
        public const string Protocol = "PROTOCOL";
        public const string SslMode = "SSL_MODE";
        /// <summary>
        /// FileSizeToSend names FILE_SIZE and SizeSecondFolderAndSendRequire names
        /// SECOND_FOLDER_SIZE; neither value follows its constant's name.
        /// </summary>
        public const string FileSizeToSend = "FILE_SIZE";
        public const string SizeSecondFolderAndSendRequire = "SECOND_FOLDER_SIZE";
        public const string RuleFlags = "RULE_FLAGS";
        public const string ScheduleType = "SCHEDULE_TYPE";
        public const string ScheduleName = "SCHEDULE_NAME";
        public const string StartDate = "START_DATE";
        public const string StartHour = "START_HOUR";
        public const string StartMinute = "START_MINUTE";
        public const string MonthsOfYear = "MONTHS_OF_YEAR";
        public const string DaysOfWeek = "DAYS_OF_WEEK";
        public const string DayNumber = "DAY_NUMBER";
        public const string IntervalMinutes = "INTERVAL_MINUTES";
        public const string RunAsUser = "RUN_AS_USER";
        public const string RunAsPassword = "RUN_AS_PASSWORD";
        public const string ShowPassword = "SHOW_PASSWORD";
        /// <summary>
        /// TEMP_FOLDER is a column name, unlike DbQueryList.TempFolderNode, which is the value 5.x
        /// stores in place of a folder.
        /// </summary>
        public const string TempFolder = "TEMP_FOLDER";
        public const string TransferChannels = "TRANSFER_CHANNELS";
        public const string ResponseTimeout = "RESPONSE_TIMEOUT";
        public const string RetryCount = "RETRY_COUNT";
        public const string RetryDelay = "RETRY_DELAY";
        public const string KeepAlive = "KEEP_ALIVE";
        public const string KeepAliveInterval = "KEEP_ALIVE_INTERVAL";
        public const string KeepAliveCommand = "KEEP_ALIVE_COMMAND";
        public const string AsciiExtension = "ASCII_EXTENSION";
        public const string MinimizeOnClose = "MINIMIZE_ON_CLOSE";
        public const string MinimizeOnLaunch = "MINIMIZE_ON_LAUNCH";
        public const string TransferMode = "TRANSFER_MODE";
        /// <summary>
        /// Mode names FTP_MODE and is a separate name from TransferMode, TRANSFER_MODE, right above
        /// it.
        /// </summary>
        public const string Mode = "FTP_MODE";
    }
}
