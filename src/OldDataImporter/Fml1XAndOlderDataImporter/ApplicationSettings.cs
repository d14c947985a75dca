/*
 * Stores application-wide settings and round-trips them through .NET custom serialization. The
 * private serialization constructor first applies the same defaults as the public one, then reads
 * every value under the keys that GetObjectData writes, so the two lists must stay in step. Most
 * reads throw when a key is absent; only ProfileSequence goes through TryGetValue, which yields
 * null instead. Clone, Equals and GetHashCode all cover the same thirteen values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;
using DSUtilities.Controls.Themes;
using SettingsContract;
using SLanguage = OldDataImporter.Properties.strings;

namespace OldDataImporter.Fml1XAndOlderDataImporter
{
    /// <summary>
    /// Serializable together with the private SerializationInfo constructor lets a formatter
    /// rebuild instances through custom serialization.
    /// </summary>
    [Serializable]
    public sealed class ApplicationSettings : IApplicationSettings
    {
        #region Constants

        /// <summary>
        /// The keys come from the strings class when the type initializes, so changing one of those
        /// resource values changes the name stored and looked up.
        /// </summary>
        private static readonly string LaunchOnWindowsStartKey = SLanguage.LaunchOnWindowsStart;
        private static readonly string ShowPasswordKey = SLanguage.ShowPassword;
        private static readonly string FileTransferModeKey = SLanguage.FileTransferMode;
        private static readonly string FolderTransferModeKey = SLanguage.FolderTransferMode;
        private static readonly string ResetMessagesKey = SLanguage.ResetMessages;
        private static readonly string ApplicationThemeKey = SLanguage.ApplicationTheme;
        private static readonly string ApplicationStateKey = SLanguage.ApplicationState;
        private static readonly string LanguageKey = SLanguage.Language;
        private static readonly string TemproryWorkingFolderPathKey = SLanguage.TemproryWorkingFolderPath;
        private static readonly string ApplicationSettingsDialogSizeKey = SLanguage.ApplicationSettingsDialogSize;
        private static readonly string SelectedProfileGuidKey = SLanguage.SelectedProfileGuid;
        private static readonly string BackupFolderKey = SLanguage.BackupFolder;
        private static readonly string ProfileSequenceKey = SLanguage.ProfileSequence;
        #endregion

        #region Properties

        public bool LaunchOnWindowsStart { get; set; }

        public bool ShowPassword { get; set; }

        public FolderTransferMode FolderTransferMode { get; set; }

        public bool ResetMessages { get; set; }

        public ControlsTheme ApplicationTheme { get; set; }

        public IApplicationState ApplicationState { get; set; }

        public ApplicationLanguage Language { get; set; }

        public string TemproryWorkingFolderPath { get; set; }

        public string BackupFolderLocation { get; set; }

        public Size ApplicationSettingsDialogSize { get; set; }

        public FileTransferMode FileTransferMode { get; set; }

        public string SelectedProfileGuid { get; set; }

        /// <summary>
        /// May be null after deserialization when the stored data has no entry for its key.
        /// </summary>
        public Dictionary<string, int> ProfileSequence { get; set; }

        #endregion

        #region Methods

        public ApplicationSettings()
        {
            SetDefaults();
        }

        private ApplicationSettings(SerializationInfo serializationInfo, StreamingContext context)
        {
            // Each read below overwrites a default, including ProfileSequence, which ends up null
            // rather than empty when its key is missing.
            SetDefaults();

            // SetDefaults does not touch serializationInfo, so checking it after that call still
            // fails before any read.
            if (serializationInfo == null) throw new ArgumentNullException(nameof(serializationInfo));

            LaunchOnWindowsStart = (bool)serializationInfo.GetValue(LaunchOnWindowsStartKey, typeof(bool));
            ShowPassword = (bool)serializationInfo.GetValue(ShowPasswordKey, typeof(bool));
            FileTransferMode = (FileTransferMode)serializationInfo.GetValue(FileTransferModeKey, typeof(FileTransferMode));
            FolderTransferMode = (FolderTransferMode)serializationInfo.GetValue(FolderTransferModeKey, typeof(FolderTransferMode));
            ResetMessages = (bool)serializationInfo.GetValue(ResetMessagesKey, typeof(bool));
            ApplicationTheme = (ControlsTheme)serializationInfo.GetValue(ApplicationThemeKey, typeof(ControlsTheme));
            // Requested as the concrete ApplicationState type, then exposed through the interface.
            ApplicationState = (IApplicationState)serializationInfo.GetValue(ApplicationStateKey, typeof(ApplicationState));
            Language = (ApplicationLanguage)serializationInfo.GetValue(LanguageKey, typeof(ApplicationLanguage));
            TemproryWorkingFolderPath = serializationInfo.GetString(TemproryWorkingFolderPathKey);
            ApplicationSettingsDialogSize = (Size)serializationInfo.GetValue(ApplicationSettingsDialogSizeKey, typeof(Size));
            SelectedProfileGuid = (string)serializationInfo.GetValue(SelectedProfileGuidKey, typeof(string));
            BackupFolderLocation = (string)serializationInfo.GetValue(BackupFolderKey, typeof(string));
            // Read through TryGetValue so data written without this key still loads.
            ProfileSequence = (Dictionary<string, int>)TryGetValue(serializationInfo, ProfileSequenceKey, typeof(Dictionary<string, int>));
        }

        /// <summary>
        /// Any exception from the read, such as a missing key or a failed conversion, becomes null.
        /// </summary>
        private static object TryGetValue(SerializationInfo serializationInfo, string key, Type type)
        {
            try
            {
                return serializationInfo.GetValue(key, type);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// FileTransferMode and FolderTransferMode are not set here, so a new instance keeps their
        /// enum default of zero.
        /// </summary>
        public void SetDefaults()
        {
            LaunchOnWindowsStart = false;
            ShowPassword = false;
            ApplicationTheme = ControlsTheme.Blue;

            // Maximized, 500 by 500 at the origin, replacing what ApplicationState's own
            // constructor set.
            this.ApplicationState = new ApplicationState {MainWindowState = WindowState.Maximized, MainWindowLocation = new Point(0, 0), MainWindowSize = new Size(500, 500)};

            Language = ApplicationLanguage.English;
            // Plain concatenation works because Path.GetTempPath ends with a directory separator,
            // so the name becomes a subfolder of the user's temp directory.
            TemproryWorkingFolderPath = Path.GetTempPath() + SLanguage.TempFolder;

            ResetMessages = false;

            ApplicationSettingsDialogSize = new Size(710, 595);
            SelectedProfileGuid = string.Empty;

            // Two nested folders under the user's Personal (Documents) folder, both named from the
            // strings class.
            BackupFolderLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), SLanguage.XReports, SLanguage.Backups);

            ProfileSequence = new Dictionary<string, int>();
        }

        /// <summary>
        /// Shallow copy: ApplicationState and ProfileSequence are shared with the original, so
        /// changing either through the clone changes it here too.
        /// </summary>
        public object Clone()
        {
            ApplicationSettings settings = new ApplicationSettings();

            settings.LaunchOnWindowsStart = LaunchOnWindowsStart;
            settings.ShowPassword = ShowPassword;
            settings.FolderTransferMode = FolderTransferMode;
            settings.ResetMessages = ResetMessages;
            settings.ApplicationTheme = ApplicationTheme;
            settings.ApplicationState = this.ApplicationState;
            settings.Language = Language;
            settings.TemproryWorkingFolderPath = TemproryWorkingFolderPath;
            settings.ApplicationSettingsDialogSize = ApplicationSettingsDialogSize;
            settings.FileTransferMode = FileTransferMode;
            settings.SelectedProfileGuid = SelectedProfileGuid;
            settings.BackupFolderLocation = BackupFolderLocation;
            settings.ProfileSequence = ProfileSequence;

            return settings;
        }

        /// <summary>
        /// Each key written here must match the key read in the serialization constructor;
        /// ProfileSequence is the only value whose absence that constructor tolerates.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));

            info.AddValue(LaunchOnWindowsStartKey, LaunchOnWindowsStart);
            info.AddValue(ShowPasswordKey, ShowPassword);
            info.AddValue(FileTransferModeKey, FileTransferMode);
            info.AddValue(FolderTransferModeKey, FolderTransferMode);
            info.AddValue(ResetMessagesKey, ResetMessages);
            info.AddValue(ApplicationThemeKey, ApplicationTheme);
            info.AddValue(ApplicationStateKey, ApplicationState);
            info.AddValue(LanguageKey, Language);
            info.AddValue(TemproryWorkingFolderPathKey, TemproryWorkingFolderPath);
            info.AddValue(ApplicationSettingsDialogSizeKey, ApplicationSettingsDialogSize);
            info.AddValue(SelectedProfileGuidKey, SelectedProfileGuid);
            info.AddValue(BackupFolderKey, BackupFolderLocation);
            info.AddValue(ProfileSequenceKey, ProfileSequence);
        }

        #endregion

        /// <summary>
        /// Only another ApplicationSettings can be equal; any other ISettings implementation
        /// returns false.
        /// </summary>
        public bool Equals(ISettings obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is ApplicationSettings && Equals((ApplicationSettings)obj);
        }

        /// <summary>
        /// ApplicationState and ProfileSequence go through object.Equals; Dictionary does not
        /// override it, so two separate dictionaries with the same entries make the settings
        /// unequal, while a clone compares equal because it shares both references.
        /// </summary>
        private bool Equals(ApplicationSettings other)
        {
            return LaunchOnWindowsStart.Equals(other.LaunchOnWindowsStart) && ShowPassword.Equals(other.ShowPassword) &&
                   FolderTransferMode == other.FolderTransferMode && ResetMessages.Equals(other.ResetMessages) &&
                   ApplicationTheme == other.ApplicationTheme && Equals(ApplicationState, other.ApplicationState) &&
                   Language == other.Language && string.Equals(TemproryWorkingFolderPath, other.TemproryWorkingFolderPath) &&
                   string.Equals(BackupFolderLocation, other.BackupFolderLocation) &&
                   ApplicationSettingsDialogSize.Equals(other.ApplicationSettingsDialogSize) &&
                   FileTransferMode == other.FileTransferMode && string.Equals(SelectedProfileGuid, other.SelectedProfileGuid) &&
                   Equals(ProfileSequence, other.ProfileSequence);
        }

        /// <summary>
        /// Combines the same thirteen values as Equals by multiplying by 397 and XOR-ing each next
        /// hash; unchecked lets the products wrap instead of throwing. For example,
        /// LaunchOnWindowsStart false gives 0, then ShowPassword true gives 0 * 397 ^ 1 = 1.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = LaunchOnWindowsStart.GetHashCode();
                hashCode = (hashCode * 397) ^ ShowPassword.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)FolderTransferMode;
                hashCode = (hashCode * 397) ^ ResetMessages.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)ApplicationTheme;
                hashCode = (hashCode * 397) ^ (ApplicationState != null ? ApplicationState.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)Language;
                hashCode = (hashCode * 397) ^ (TemproryWorkingFolderPath != null ? TemproryWorkingFolderPath.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BackupFolderLocation != null ? BackupFolderLocation.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ApplicationSettingsDialogSize.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)FileTransferMode;
                hashCode = (hashCode * 397) ^ (SelectedProfileGuid != null ? SelectedProfileGuid.GetHashCode() : 0);
                // Uses the dictionary's reference-based hash, matching the reference comparison in
                // Equals.
                hashCode = (hashCode * 397) ^ (ProfileSequence != null ? ProfileSequence.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
