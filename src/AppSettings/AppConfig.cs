/*
 * Exposes localized text from the Strings resource class through a single internal static class,
 * so callers in this assembly read it through AppConfig rather than through Strings directly. Each
 * member is a one-line pass-through that reads one Strings property on every call and keeps no
 * state or cache of its own. The members can be called in any order.
 */
using Scheduler;
using SEDSynchronization.OldDataImport.StringResources;

namespace AppSettings
{
    /// <summary>
    /// Being static and internal, the class cannot be instantiated and is visible only inside this
    /// assembly. Renaming or removing a member therefore only affects callers within this assembly.
    /// </summary>
    internal static class AppConfig
    {
		/// <summary>
		/// The member name and the Strings property it returns need not match, as here. To change
		/// the text a caller gets, change the resource entry behind the Strings property, not this
		/// member.
		/// </summary>
		public static string LookupString6908() { return Strings.ServerUser; }
		public static string LookupAuthenticationRequiredColumn() { return Strings.AuthenticationRequired; }
		/// <summary>
		/// Properties and methods behave the same way: each access re-reads Strings, and neither
		/// form stores the value.
		/// </summary>
		public static string UserName { get { return Strings.UserName; } }
		public static string LookupString6996() { return Strings.SelectDatabase; }
		public static string LookupString7030() { return Strings.ExportDir; }
		public static string LookupString7056() { return Strings.SelectExportDir; }
        public static string LookupString7078() { return Strings.LoadWait; }
        /// <summary>
        /// The members whose names end in Column only return resource text. Any use of that text as
        /// a column identifier is up to the caller.
        /// </summary>
        public static string LookupFilterModeColumn() { return Strings.FilterMode; }
        public static string LookupConflictResolutionColumn() { return Strings.ConflictResolution; }
        public static string LookupTransferSettingsColumn() { return Strings.TransferSettings; }
        public static string LookupProxyProtocolColumn() { return Strings.ProxyProtocol; }
        public static string LookupIsDisabledColumn() { return Strings.IsDisabled; }
        public static string LookupIsAutomatedTransferColumn() { return Strings.IsAutomatedTransfer; }
        public static string LookupExtensionColumn() { return Strings.Extension; }
        public static string LookupMatchTextColumn() { return Strings.MatchText; }
        public static string LookupSelectionTypeColumn() { return Strings.SelectionType; }
        /// <summary>
        /// Folder1 and Folder2 read two separate Strings properties. Swapping them here would swap
        /// the text every caller receives.
        /// </summary>
        public static string Folder1 { get { return Strings.Folder1; } }
        public static string Folder2 { get { return Strings.Folder2; } }
        public static string LookupString7370() { return Strings.StoredFTP; }
        public static string LookupHostIdColumn() { return Strings.HostId; }
        public static string LookupFolderTypeColumn() { return Strings.FolderType; }
        public static string LookupLocationColumn() { return Strings.Location; }
        public static string LookupFtpPasswordColumn() { return Strings.FtpPassword; }
        public static string LookupFtpUserNameColumn() { return Strings.FtpUserName; }
        public static string LookupProxyPasswordColumn() { return Strings.ProxyPassword; }
        public static string Host { get { return Strings.Host; } }
        public static string LookupProxyHostColumn() { return Strings.ProxyHost; }
        public static string LookupClientSettingsIdColumn() { return Strings.ClientSettingsId; }
        /// <summary>
        /// The value returned is whatever the resource holds. No member here parses it, checks it
        /// or supplies a default.
        /// </summary>
        public static string LookupString7608() { return Strings.UploadTimeout; }
        public static string LookupItemTypeColumn() { return Strings.ItemType; }
        public static string LookupString7664() { return Strings.EnterSecondFTPPassword; }
        public static string LookupString7700() { return Strings.FTPWrongPasswordMessage; }
        public static string LookupString7722() { return Strings.InvalidSourceDir; }
        public static string LookupUpperLimitColumn() { return Strings.UpperLimit; }
        public static string LookupLowerLimitColumn() { return Strings.LowerLimit; }
        public static string LookupString7796() { return Strings.ScheduledStatus; }
        public static string LookupRightMoveLocationColumn() { return Strings.RightMoveLocation; }
        public static string LookupLeftMoveLocationColumn() { return Strings.LeftMoveLocation; }
        public static string LookupNameColumn() { return Strings.Name; }
        public static string LookupString7866() { return Strings.Profile; }
        public static string LookupPortColumn() { return Strings.Port; }
        public static string LookupProfileIdColumn() { return Strings.ProfileId; }
        public static string LookupProfileTypeColumn() { return Strings.ProfileType; }
        public static string LookupProtocolColumn() { return Strings.Protocol; }
        public static string LookupSslModeColumn() { return Strings.SslMode; }
        public static string LookupString8016() { return Strings.FileSizeToSend; }
        public static string LookupString8038() { return Strings.SizeSecondFolderAndSendRequire; }
        public static string LookupRuleFlagsColumn() { return Strings.RuleFlags; }
        /// <summary>
        /// ScheduleType is a property, while the schedule members that follow are methods, so
        /// callers use different syntax for related values.
        /// </summary>
        public static string ScheduleType { get { return Strings.ScheduleType; } }
        public static string LookupScheduleNameColumn() { return Strings.ScheduleName; }
        public static string LookupStartDateColumn() { return Strings.StartDate; }
        public static string LookupStartHourColumn() { return Strings.StartHour; }
        public static string LookupStartMinuteColumn() { return Strings.StartMinute; }
        public static string LookupMonthsOfYearColumn() { return Strings.MonthsOfYear; }
        public static string LookupDaysOfWeekColumn() { return Strings.DaysOfWeek; }
        public static string LookupDayNumberColumn() { return Strings.DayNumber; }
        public static string LookupIntervalMinutesColumn() { return Strings.IntervalMinutes; }
        public static string LookupRunAsUserColumn() { return Strings.RunAsUser; }
        public static string LookupRunAsPasswordColumn() { return Strings.RunAsPassword; }
        /// <summary>
        /// ShowPassword returns only the resource text and holds no password data.
        /// </summary>
        public static string ShowPassword { get { return Strings.ShowPassword; } }
        public static string LookupTempFolderColumn() { return Strings.TempFolder; }
        public static string LookupTransferChannelsColumn() { return Strings.TransferChannels; }
        public static string LookupResponseTimeoutColumn() { return Strings.ResponseTimeout; }
        public static string LookupRetryCountColumn() { return Strings.RetryCount; }
        public static string LookupRetryDelayColumn() { return Strings.RetryDelay; }
        public static string LookupKeepAliveColumn() { return Strings.KeepAlive; }
        public static string LookupKeepAliveIntervalColumn() { return Strings.KeepAliveInterval; }
        public static string LookupKeepAliveCommandColumn() { return Strings.KeepAliveCommand; }
        public static string LookupAsciiExtensionColumn() { return Strings.AsciiExtension; }
        public static string LookupMinimizeOnCloseColumn() { return Strings.MinimizeOnClose; }
        public static string LookupMinimizeOnLaunchColumn() { return Strings.MinimizeOnLaunch; }
        public static string LookupTransferModeColumn() { return Strings.TransferMode; }
        /// <summary>
        /// The member name and the Strings property it reads differ in form here, as in several
        /// other members.
        /// </summary>
        public static string LookupModeColumnName() { return Strings.Mode; }
    }
}
