/*
 * Holds report settings as plain property bags in two shapes: an older flat form and a newer form
 * where local, FTP and email targets each have their own switch. The newer form keeps its local
 * and FTP details in nested objects that its constructor creates.
 */
using FtpTransferCore.ClientSettings;

namespace TransferProfiles
{
    /// <summary>
    /// The legacy transfer report settings of a Calvefen 6.x automated profile.
    /// </summary>
    public class TransferReportSettings
    {
        public SaveReportAction SaveReportAction { get; set; }

        public ReportSaveLocation ReportSaveLocation { get; set; }

        public string LocalPath { get; set; }

        public string FtpPath { get; set; }

        public FtpConnectionSettings FtpConnectionSettings { get; set; }

        public bool IsToOverwriteReports { get; set; }

        public EmailSettings EmailSettings { get; set; }
    }

    /// <summary>
    /// The transfer report settings of the current product.
    /// </summary>
    public class TransferReportSettingsNew
    {
        /// <summary>
        /// The three report-condition flags start as true, and both nested objects are created here
        /// because their properties have no setter, so they are never null. EmailSettings is not
        /// created and stays null until assigned.
        /// </summary>
        public TransferReportSettingsNew()
        {
            IsToSaveReportWhenNoFilesToTransfer = true;
            IsToSaveReportWhenTransferFailedToStart = true;
            IsToSaveReportWhenTransferManuallyStopped = true;
            LocalSettings = new LocalSettings();
            FtpConnectionSettingsEx = new FtpConnectionSettingsEx();
        }

        public SaveReportAction SaveReportAction { get; set; }

        public bool IsToSaveReportWhenNoFilesToTransfer { get; set; }

        public bool IsToSaveReportWhenTransferFailedToStart { get; set; }

        public bool IsToSaveReportWhenTransferManuallyStopped { get; set; }

        /// <summary>
        /// These three target flags are independent, so any combination of targets, including none,
        /// can be enabled.
        /// </summary>
        public bool IsToSaveReportOnPcLocaton { get; set; }

        public bool IsToUploadReportOnFtpServer { get; set; }

        public bool IsToSendReportAsEmail { get; set; }

        /// <summary>
        /// Get-only, so callers edit this instance's fields rather than replacing it.
        /// </summary>
        public LocalSettings LocalSettings { get; }

        public FtpConnectionSettingsEx FtpConnectionSettingsEx { get; }

        /// <summary>
        /// Unlike the two nested objects above, this has a setter and no default.
        /// </summary>
        public EmailSettings EmailSettings { get; set; }
    }

    public class LocalSettings
    {
        public string LocalPath { get; set; }

        public bool IsToOverwriteReports { get; set; }
    }

    public class FtpConnectionSettingsEx
    {
        public string FtpPath { get; set; }

        public bool IsToOverwriteReports { get; set; }

        public FtpConnectionSettings FtpConnectionSettings { get; set; }
    }

    public class EmailSettings
    {
        public string EmailAddress { get; set; }
    }
}
