using Scheduler;
using SEDSynchronization.OldDataImport.StringResources;

namespace AppSettings
{
    internal static class AppConfig
    {
		public static string LookupString6908() { return Strings.ServerUser; }
		public static string LookupString6938() { return Strings.ServerPassword; }
		public static string UserName { get { return Strings.UserName; } }
		public static string LookupString6996() { return Strings.SelectDatabase; }
		public static string LookupString7030() { return Strings.ExportDir; }
		public static string LookupString7056() { return Strings.SelectExportDir; }
        public static string LookupString7078() { return Strings.LoadWait; }
        public static string LookupString7100() { return Strings.ImportOnStart; }
        public static string LookupString7122() { return Strings.ServerProfile; }
        public static string LookupString7156() { return Strings.SaveProfile_Name; }
        public static string LookupString7194() { return Strings.ChangeMind; }
        public static string LookupString7226() { return Strings.HideMainWindow; }
        public static string LookupString7244() { return Strings.StartTime; }
        public static string LookupString7260() { return Strings.SelectLogDir; }
        public static string LookupString7282() { return Strings.SelectLogDir_Description; }
        public static string LookupString7304() { return Strings.CreateNewFolderInThePath; }
        public static string Folder1 { get { return Strings.Folder1; } }
        public static string Folder2 { get { return Strings.Folder2; } }
        public static string LookupString7370() { return Strings.StoredFTP; }
        public static string LookupString7392() { return Strings.ServerProfile_Enable; }
        public static string LookupString7412() { return Strings.DownloadFilesFromServer; }
        public static string LookupString7446() { return Strings.ErrAfterFTPAuth; }
        public static string LookupString7472() { return Strings.ErrOnFTPAuth; }
        public static string LookupString7500() { return Strings.FTPAuthTimeousExceeded; }
        public static string LookupString7530() { return Strings.GetConfigThroughFTPRunning; }
        public static string Host { get { return Strings.Host; } }
        public static string LookupString7570() { return Strings.ServerProfile_Host; }
        public static string LookupString7600() { return Strings.SendProfileToServerFTP; }
        public static string LookupString7608() { return Strings.UploadTimeout; }
        public static string LookupString7644() { return Strings.ApplyConfigTimeoutExceeded; }
        public static string LookupString7664() { return Strings.EnterSecondFTPPassword; }
        public static string LookupString7700() { return Strings.FTPWrongPasswordMessage; }
        public static string LookupString7722() { return Strings.InvalidSourceDir; }
        public static string LookupString7752() { return Strings.SendConfigBackThroughFTPRunningForExternal; }
        public static string LookupString7774() { return Strings.SyncFilesFromUTA__Caption; }
        public static string LookupString7796() { return Strings.ScheduledStatus; }
        public static string LookupString7808() { return Strings.ConfigStorageService_BasedOn; }
        public static string LookupString7832() { return Strings.SynchronizationTaskService_BasedOn; }
        public static string LookupString7854() { return Strings.TaskName; }
        public static string LookupString7866() { return Strings.Profile; }
        public static string LookupString7896() { return Strings.AddFilesToTheQueue; }
        public static string LookupString7908() { return Strings.FileTypeToProceed; }
        public static string LookupString7932() { return Strings.FileTypeToProceed_Description; }
        public static string LookupString7960() { return Strings.FileTypeToIgnore; }
        public static string LookupString7980() { return Strings.FileTypeToIgnore_Description; }
        public static string LookupString8016() { return Strings.FileSizeToSend; }
        public static string LookupString8038() { return Strings.SizeSecondFolderAndSendRequire; }
        public static string LookupString8060() { return Strings.UploadConfValue; }
        public static string ScheduleType { get { return Strings.ScheduleType; } }
        public static string LookupString8102() { return Strings.SendReportBackThroughFTPRunningForExternal; }
        public static string LookupString8132() { return Strings.InvalidSettingsFile; }
        public static string LookupString8156() { return Strings.SendImportReport_Capt; }
        public static string LookupString8192() { return Strings.SendImportReportFTP; }
        public static string LookupString8232() { return Strings.LoggingDir; }
        public static string LookupString8262() { return Strings.MaxSizeOfLogFile; }
        public static string LookupString8296() { return Strings.LogFileLivingTime; }
        public static string LookupString8324() { return Strings.MaxReportFileSize; }
        public static string LookupString8358() { return Strings.SendReportToServerFTP; }
        public static string LookupString8394() { return Strings.TransferOnlyNewFiles; }
        public static string ShowPassword { get { return Strings.ShowPassword; } }
        public static string LookupString8464() { return Strings.InputAdressFTP_External; }
        public static string LookupString8488() { return Strings.LastConfigSyncReceiveTime; }
        public static string LookupString8514() { return Strings.LastConfigSetting; }
        public static string LookupString8544() { return Strings.LastConfigSetting_Fail; }
        public static string LookupString8572() { return Strings.FTPFilesSimbolicLinkMessage; }
        public static string LookupString8596() { return Strings.TimeAfterErrorLifted; }
        public static string LookupString8632() { return Strings.LastReportSendingTime; }
        public static string LookupString8670() { return Strings.LastReportCanBeSendTime; }
        public static string LookupString8706() { return Strings.LastConfigCanBeGetTimeNotificationMessage; }
        public static string LookupString8726() { return Strings.LastConfigCanBeGetTime; }
        public static string LookupString8760() { return Strings.ConfigReceiveTime; }
        public static string LookupTransferModeColumn() { return Strings.TransferMode; }
        public static string LookupModeColumnName() { return Strings.Mode; }
    }
}
