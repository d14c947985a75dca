using FtpTransferCore.ClientSettings;

namespace TransferProfiles
{
    /// <summary>
    /// A transfer profile of the current product: a name and the settings of its left and right folders.
    /// </summary>
    public interface ITransferProfile
    {
        string Name { get; }

        IClientSettings LeftFileManagerSettings { get; }

        IClientSettings RightFileManagerSettings { get; }
    }
}
