/*
 * Describes how to reach one FTP server. Host and Port are fixed at construction, while the
 * credentials, SSL mode, connection mode, protocol and proxy can change later. The four-argument
 * constructor chains to the two-argument one and then sets the user name and password.
 * IFtpConnectionSettings exposes only the credential part.
 */
using FtpTransferCore.FtpComponentContract.Enums;

namespace FtpTransferCore.ClientSettings
{
    public interface IFtpConnectionSettings
    {
        string UserName { get; set; }

        string Password { get; set; }

        bool UseAnonymousCredential { get; set; }
    }

    /// <summary>
    /// How to reach an FTP server.
    /// </summary>
    public class FtpConnectionSettings : IFtpConnectionSettings
    {
        public FtpConnectionSettings(string host, int port)
        {
            Host = host;
            Port = port;
        }

        public FtpConnectionSettings(string host, int port, string userName, string password)
            : this(host, port)
        {
            UserName = userName;
            Password = password;
        }

        public string Host { get; }

        public int Port { get; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool UseAnonymousCredential { get; set; }

        /// <summary>
        /// Unset, these three start at their first members: SslMode.None, FtpMode.Active and
        /// TransferProtocol.Ftp.
        /// </summary>
        public SslMode SslMode { get; set; }

        public FtpMode Mode { get; set; }

        public TransferProtocol Protocol { get; set; }

        public IProxySettings ProxySetting { get; set; }
    }
}
