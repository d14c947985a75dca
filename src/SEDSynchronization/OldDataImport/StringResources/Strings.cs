namespace SEDSynchronization.OldDataImport.StringResources
{
    /// <summary>
    /// The names of the parameters and columns of the 5.x database's stored procedures.
    /// </summary>
    internal static class Strings
    {
        public const string ServerUser = "SERVER_USER";
        public const string ServerPassword = "AUTHENTICATION_REQUIRED";
        public const string UserName = "USER_NAME";
        public const string SelectDatabase = "DATABASE_NAME";
        public const string ExportDir = "EXPORT_DIR";
        public const string SelectExportDir = "EXPORT_DIR_SELECTED";
        public const string LoadWait = "LOAD_WAIT";
        public const string ImportOnStart = "FILTER_MODE";
        public const string ServerProfile = "CONFLICT_RESOLUTION";
        public const string SaveProfile_Name = "TRANSFER_SETTINGS";
        public const string ChangeMind = "PROXY_PROTOCOL";
        public const string HideMainWindow = "IS_DISABLED";
        public const string StartTime = "IS_AUTOMATED_TRANSFER";
        public const string SelectLogDir = "EXTENSION";
        public const string SelectLogDir_Description = "MATCH_TEXT";
        public const string CreateNewFolderInThePath = "SELECTION_TYPE";
        public const string Folder1 = "LEFT_FOLDER";
        public const string Folder2 = "RIGHT_FOLDER";
        public const string StoredFTP = "STORED_FTP";
        public const string ServerProfile_Enable = "HOST_ID";
        public const string DownloadFilesFromServer = "FOLDER_TYPE";
        public const string ErrAfterFTPAuth = "LOCATION";
        public const string ErrOnFTPAuth = "FTP_PASSWORD";
        public const string FTPAuthTimeousExceeded = "FTP_USER_NAME";
        public const string GetConfigThroughFTPRunning = "PROXY_PASSWORD";
        public const string Host = "HOST";
        public const string ServerProfile_Host = "PROXY_HOST";
        public const string SendProfileToServerFTP = "CLIENT_SETTINGS_ID";
        public const string UploadTimeout = "UPLOAD_TIMEOUT";
        public const string ApplyConfigTimeoutExceeded = "ITEM_TYPE";
        public const string EnterSecondFTPPassword = "SECOND_PASSWORD";
        public const string FTPWrongPasswordMessage = "WRONG_PASSWORD_MESSAGE";
        public const string InvalidSourceDir = "INVALID_SOURCE_DIR";
        public const string SendConfigBackThroughFTPRunningForExternal = "UPPER_LIMIT";
        public const string SyncFilesFromUTA__Caption = "LOWER_LIMIT";
        public const string ScheduledStatus = "SCHEDULED_STATUS";
        public const string ConfigStorageService_BasedOn = "RIGHT_MOVE_LOCATION";
        public const string SynchronizationTaskService_BasedOn = "LEFT_MOVE_LOCATION";
        public const string TaskName = "NAME";
        public const string Profile = "PROFILE";
        public const string AddFilesToTheQueue = "PORT";
        public const string FileTypeToProceed = "PROFILE_ID";
        public const string FileTypeToProceed_Description = "PROFILE_TYPE";
        public const string FileTypeToIgnore = "PROTOCOL";
        public const string FileTypeToIgnore_Description = "SSL_MODE";
        public const string FileSizeToSend = "FILE_SIZE";
        public const string SizeSecondFolderAndSendRequire = "SECOND_FOLDER_SIZE";
        public const string UploadConfValue = "RULE_FLAGS";
        public const string ScheduleType = "SCHEDULE_TYPE";
        public const string SendReportBackThroughFTPRunningForExternal = "SCHEDULE_NAME";
        public const string InvalidSettingsFile = "START_DATE";
        public const string SendImportReport_Capt = "START_HOUR";
        public const string SendImportReportFTP = "START_MINUTE";
        public const string LoggingDir = "MONTHS_OF_YEAR";
        public const string MaxSizeOfLogFile = "DAYS_OF_WEEK";
        public const string LogFileLivingTime = "DAY_NUMBER";
        public const string MaxReportFileSize = "INTERVAL_MINUTES";
        public const string SendReportToServerFTP = "RUN_AS_USER";
        public const string TransferOnlyNewFiles = "RUN_AS_PASSWORD";
        public const string ShowPassword = "SHOW_PASSWORD";
        public const string InputAdressFTP_External = "TEMP_FOLDER";
        public const string LastConfigSyncReceiveTime = "TRANSFER_CHANNELS";
        public const string LastConfigSetting = "RESPONSE_TIMEOUT";
        public const string LastConfigSetting_Fail = "RETRY_COUNT";
        public const string FTPFilesSimbolicLinkMessage = "RETRY_DELAY";
        public const string TimeAfterErrorLifted = "KEEP_ALIVE";
        public const string LastReportSendingTime = "KEEP_ALIVE_INTERVAL";
        public const string LastReportCanBeSendTime = "KEEP_ALIVE_COMMAND";
        public const string LastConfigCanBeGetTimeNotificationMessage = "ASCII_EXTENSION";
        public const string LastConfigCanBeGetTime = "MINIMIZE_ON_CLOSE";
        public const string ConfigReceiveTime = "MINIMIZE_ON_LAUNCH";
        public const string TransferMode = "TRANSFER_MODE";
        public const string Mode = "FTP_MODE";
    }
}
