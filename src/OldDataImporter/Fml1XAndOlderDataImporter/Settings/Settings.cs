/*
 * Describes how an FML 1.x profile reached an FTP server, with read-only, cloneable settings, the
 * FML 1.x enums for SSL, connection mode and protocol, and the messages for an empty host or user
 * name. SslType has no SslV3 member, unlike the current SslMode. These enums are separate types
 * from the current ones of the same names, so a value moving across needs an explicit mapping.
 */
using System;

namespace OldDataImporter.Fml1XAndOlderDataImporter.Settings
{
    /// <summary>
    /// How an FML 1.x profile reached an FTP server.
    /// </summary>
    public interface IFtpConnectionSettings : ICloneable
    {
        string Host { get; }

        int Port { get; }

        string UserName { get; }

        string Password { get; }

        bool UseAnonymous { get; }

        SslType SslType { get; }

        FtpMode Mode { get; }

        TransferProtocol Protocol { get; }
    }

    public enum SslType
    {
        None,
        Explicit,
        Implicit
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

    public enum DataTransferMode
    {
    }

    public enum KeepAliveCommand
    {
    }

    public static class Constants
    {
        public static class FtpSettings
        {
            public const string HostCannotBeEmpty = "The host can't be empty.";

            public const string UsernameCannotBeEmpty = "The user name can't be empty.";
        }
    }
}
