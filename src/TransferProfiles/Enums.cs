/*
 * Lists the choices of an automated profile: direction, after-transfer action, channel count, and
 * where and when a report is saved.
 */
namespace TransferProfiles
{
    public enum TransferRule
    {
        LeftToRight,
        RightToLeft,
        Bidirectional,
        Both
    }

    public enum ActionAfterTransfer
    {
        None,
        Move,
        Delete
    }

    /// <summary>
    /// Each member equals its count, so (NumberOfTransferChannels)3 is Three. There is no zero
    /// member, yet an unset value is 0.
    /// </summary>
    public enum NumberOfTransferChannels
    {
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5
    }

    public enum ReportSaveLocation
    {
        LocalDrive,
        FtpServer,
        Email
    }

    /// <summary>
    /// Not saving is 0, the default of a new setting.
    /// </summary>
    public enum SaveReportAction
    {
        DontSaveTransferReport,
        SaveTransferReportWhenTransferCompleted,
        SaveTransferReportWhenTransferCompletedWithErrors,
        SaveTransferReportWhenTransferFailed
    }
}
