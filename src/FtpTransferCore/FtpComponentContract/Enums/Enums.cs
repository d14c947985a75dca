/*
 * Lists the SSL modes, data connection modes, protocols and keep-alive commands the FTP component
 * works with; the first member of each is its default.
 */
namespace FtpTransferCore.FtpComponentContract.Enums
{
    public enum SslMode
    {
        None,
        Explicit,
        Implicit,
        SslV3
    }

    public enum FtpMode
    {
        Active,
        Passive
    }

    public enum TransferProtocol
    {
        Ftp,
        Ftps,
        Sftp
    }

    public enum KeepAliveCommands
    {
        NOOP,
        STAT
    }
}
