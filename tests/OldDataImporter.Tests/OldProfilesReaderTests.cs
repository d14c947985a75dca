/*
 * Checks that OldProfilesReader reads profiles from a Firebird backup of a 5.x database. The test
 * builds the database with Database5X and its own rows, writes a backup beside it with FbBackup,
 * and reads that file back. A second test hands the reader a text file to show that a file that is
 * not a backup is rejected.
 */
using System.IO;
using System.Linq;
using FirebirdSql.Data.Services;
using OldDataImporter.Calvefen5XAndOlderDataImporter;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters.Fbdb;
using TransferProfiles;
using Xunit;

namespace OldDataImporter.Tests
{
    public class OldProfilesReaderTests
    {
        [Fact]
        public void ReadAll_RestoresTheBackupAndReadsItsProfiles()
        {
            // These rows are appended to the shipped script: a quick-connect profile with one
            // client setting, and an automated profile with two client settings and one
            // automated-settings row. Disposing the database afterwards restores XDG_DATA_HOME.
            using (var database = new Database5X(@"
INSERT INTO PROFILES VALUES (1, 'Quick', 2);
INSERT INTO CLIENT_SETTINGS VALUES (10, 1, 1, 0, '/home/me', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO PROFILES VALUES (2, 'Automated', 1);
INSERT INTO CLIENT_SETTINGS VALUES (20, 2, 1, 0, '/data', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO CLIENT_SETTINGS VALUES (21, 2, 2, 0, '/backup', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO AUTOMATED_SETTINGS VALUES (2, 2, 3, NULL, NULL);
"))
            {
                string backupFile = Path.Combine(database.Folder, "SystemCentre.fbk");
                // Verbose: Execute returns once the backup is written.
                var backup = new FbBackup(FbdbFactory.GetConnectionString(database.FilePath)) { Verbose = true };
                backup.BackupFiles.Add(new FbBackupFile(backupFile));
                backup.Execute();

                var profiles = OldProfilesReader.ReadAll(backupFile);

                Assert.Equal(new[] { "Quick", "Automated" }, profiles.Select(p => p.Name));
                Assert.Equal("/home/me", Assert.IsType<QuickConnectProfile>(profiles[0]).LeftFileManagerSettings.CurrentWorkingDirectory);
                Assert.Equal(TransferRule.RightToLeft, Assert.IsType<AutomatedTransferProfile>(profiles[1]).AutomatedTransferSettings.TransferRule);
            }
        }

        [Fact]
        public void ReadAll_FileThatIsNoBackup_ThrowsBackupFileCorrupted()
        {
            // The database here only provides the temporary folder for the text file.
            using (var database = new Database5X())
            {
                string textFile = Path.Combine(database.Folder, "notes.txt");
                File.WriteAllText(textFile, "no backup");

                Assert.Throws<BackupFileCorruptedException>(() => OldProfilesReader.ReadAll(textFile));
            }
        }
    }
}
