using System.Linq;
using FtpTransferCore.ClientSettings;
using OldDataImporter.Calvefen5XAndOlderDataImporter;
using TransferProfiles;
using Xunit;

namespace OldDataImporter.Tests
{
    public class Calvefen5XDatabaseReaderTests
    {
        [Fact]
        public void ReadProfiles_QuickConnectProfile()
        {
            using (new Database5X(@"
INSERT INTO PROFILES VALUES (1, 'Quick', 2);
INSERT INTO CLIENT_SETTINGS VALUES (10, 1, 1, 0, '/home/me', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO CLIENT_SETTINGS VALUES (11, 1, 2, 1, '/pub', 'ftp.example.org', 'me', '" + Database5X.Encrypt("secret") + @"', 2121, 0, 1, 3);
"))
            {
                var reader = new Calvefen5XDatabaseReader();
                try
                {
                    var profile = Assert.IsType<QuickConnectProfile>(reader.ReadProfiles().Single());
                    Assert.Equal("Quick", profile.Name);
                    var ftp = Assert.IsType<FtpClientSettings>(profile.RightFileManagerSettings);
                    Assert.Equal("secret", ftp.FtpConnectionSettings.Password);
                }
                finally
                {
                    reader.Dispose();
                }
            }
        }
    }
}
