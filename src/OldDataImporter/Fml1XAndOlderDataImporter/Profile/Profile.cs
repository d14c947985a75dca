using System;
using System.Runtime.Serialization;

namespace OldDataImporter.Fml1XAndOlderDataImporter.Profile
{
    /// <summary>
    /// A transfer profile of FML 1.x.
    /// </summary>
    public interface ITransferProfile : ISerializable
    {
        string Name { get; }

        IFolderSettings SourceFolder { get; }

        IFolderSettings DestinationFolder { get; }
    }

    /// <summary>
    /// One folder of an FML 1.x profile: on this computer, or on an FTP server.
    /// </summary>
    public interface IFolderSettings : ICloneable
    {
        long Id { get; }

        Location Location { get; }

        string Path { get; }

        FolderType Type { get; }

        Settings.IFtpConnectionSettings FtpSettings { get; }
    }

    public interface IFileManagerFactory
    {
    }

    public enum FolderType
    {
        System,
        Ftp
    }

    public enum Location
    {
    }

    public enum UpdatedProfileProperty
    {
    }
}
