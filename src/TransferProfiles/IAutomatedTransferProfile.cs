/*
 * Gives code that holds an ITransferProfile the automated-profile settings. It keeps the legacy
 * and the new report settings side by side, so one can be read into the other.
 */
using FtpTransferCore.TransferRequest;
using TransferProfiles.TransferFilters;

namespace TransferProfiles
{
    public interface IAutomatedTransferProfile : ITransferProfile
    {
        AutomatedTransferSettings AutomatedTransferSettings { get; set; }

        FileConflictResolution FileConflictResolution { get; set; }

        FilterCollection FilterCollection { get; set; }

        TransferReportSettings TransferReportSettings { get; set; }

        TransferReportSettingsNew TransferReportSettingsNew { get; set; }
    }
}
