namespace FtpTransferCore.ClientSettings
{
    /// <summary>
    /// The settings of one side of a transfer: the folder it starts in.
    /// </summary>
    public interface IClientSettings
    {
        string CurrentWorkingDirectory { get; }
    }

    /// <summary>
    /// A folder on this computer or its network.
    /// </summary>
    public class LocalClientSettings : IClientSettings
    {
        public string CurrentWorkingDirectory { get; set; }
    }

    /// <summary>
    /// A folder on an FTP server.
    /// </summary>
    public class FtpClientSettings : IClientSettings
    {
        public string CurrentWorkingDirectory { get; set; }

        public FtpConnectionSettings FtpConnectionSettings { get; set; }
    }

    public enum TransferModes
    {
        Binary,
        Ascii,
        ColumnLoad
    }
}
