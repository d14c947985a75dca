using FtpTransferCore.ClientSettings;

namespace TransferProfiles
{
    /// <summary>
    /// What every kind of transfer profile holds: its name and the settings of its left and right folders.
    /// </summary>
    public abstract class TransferProfile : ITransferProfile
    {
        protected TransferProfile(string name, IClientSettings leftFileManagerSettings, IClientSettings rightFileManagerSettings)
        {
            Name = name;
            LeftFileManagerSettings = leftFileManagerSettings;
            RightFileManagerSettings = rightFileManagerSettings;
        }

        public string Name { get; }

        public IClientSettings LeftFileManagerSettings { get; }

        public IClientSettings RightFileManagerSettings { get; }
    }
}
