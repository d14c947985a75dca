namespace FtpTransferCore.TransferRequest
{
    /// <summary>
    /// Which file wins when a file stands on both sides.
    /// </summary>
    public enum FileConflictResolution
    {
        LeftNewer,
        LeftOlder,
        RightNewer,
        RightOlder,
        LeftAlways,
        RightAlways
    }
}
