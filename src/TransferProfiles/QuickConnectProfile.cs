/*
 * A quick-connect profile carries only a name and its two folder settings, adding nothing to
 * TransferProfile.
 */
using FtpTransferCore.ClientSettings;

namespace TransferProfiles
{
    public class QuickConnectProfile : TransferProfile
    {
        public QuickConnectProfile(string name, IClientSettings leftFileManagerSettings, IClientSettings rightFileManagerSettings)
            : base(name, leftFileManagerSettings, rightFileManagerSettings)
        {
        }
    }
}
