/*
 * Holds the proxy an FTP connection goes through. IProxySettings declares no members, so a value
 * read from FtpConnectionSettings.ProxySetting must be cast to this class to reach them.
 * ConnectionType starts at None.
 */
namespace FtpTransferCore.ClientSettings
{
    public interface IProxySettings
    {
    }

    /// <summary>
    /// The proxy an FTP connection goes through.
    /// </summary>
    public class ProxySettings : IProxySettings
    {
        public string HostAddress { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool IsAuthenticationRequired { get; set; }

        public ProxyConnectionType ConnectionType { get; set; }

        public string[] ProxyLoginSequenceTemplate { get; set; }
    }

    public enum ProxyConnectionType
    {
        None,
        Socks5,
        HttpProxy11
    }
}
