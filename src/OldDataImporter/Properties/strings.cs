/*
 * Holds the keys under which FML 1.x settings are looked up, and the folder names it used. Only
 * the string values reach the saved data, so a constant can be renamed but its value must stay
 * exactly as it is. TempFolder, for instance, holds "FML" rather than its own name.
 */
namespace OldDataImporter.Properties
{
    /// <summary>
    /// The keys under which FML 1.x saved its application settings, and the names of its folders.
    /// </summary>
    internal static class strings
    {
        public const string LaunchOnWindowsStart = "LaunchOnWindowsStart";
        public const string ShowPassword = "ShowPassword";
        public const string FileTransferMode = "FileTransferMode";
        public const string FolderTransferMode = "FolderTransferMode";
        public const string ResetMessages = "ResetMessages";
        public const string ApplicationTheme = "ApplicationTheme";
        public const string ApplicationState = "ApplicationState";
        public const string Language = "Language";
        public const string TemproryWorkingFolderPath = "TemproryWorkingFolderPath";
        public const string ApplicationSettingsDialogSize = "ApplicationSettingsDialogSize";
        public const string SelectedProfileGuid = "SelectedProfileGuid";
        public const string BackupFolder = "BackupFolder";
        public const string ProfileSequence = "ProfileSequence";
        public const string TempFolder = "FML";
        public const string XReports = "XReports";
        public const string Backups = "Backups";
    }
}
