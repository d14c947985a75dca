using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters.Fbdb;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OldDataImporter.Tests
{
    /// <summary>
    /// A 5.x database built from the shipped script and a test's own rows, in a folder of its own
    /// that the local application data folder points at while the test runs.
    /// </summary>
    public sealed class Database5X : IDisposable
    {
        /// <summary>
        /// The value from before the constructor changed it; Dispose puts it back, and a null here
        /// removes the variable again.
        /// </summary>
        readonly string previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public Database5X(string rows = "")
        {
            // A new GUID-named folder per instance, so no test opens another test's database file.
            Folder = Path.Combine(Path.GetTempPath(), "OldDataImporter.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // This changes the variable for the whole process, which is why the assembly turns off
            // parallel test runs.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
            FilePath = Path.Combine(Folder, "SystemCentre.fdb");
            // Without pooling, closing the connection also closes the file, so a later backup or
            // restore can open it.
            string connectionString = FbdbFactory.GetConnectionString(FilePath) + ";Pooling=false";
            FbConnection.CreateDatabase(connectionString);
            // The test's rows come after the schema script so they go into tables it has just
            // created; an empty string gives the schema alone.
            var script = new FbScript(File.ReadAllText("SystemCentre.sql") + rows);
            script.Parse();
            using (var connection = new FbConnection(connectionString))
            {
                connection.Open();
                var batch = new FbBatchExecution(connection);
                batch.AppendSqlStatements(script);
                batch.Execute();
            }
        }

        public string Folder { get; }

        public string FilePath { get; }

        /// <summary>
        /// A password as 5.x stores it: "$", then each 3DES byte in decimal followed by "-".
        /// </summary>
        public static string Encrypt(string password)
        {
            using (var des = new TripleDESCryptoServiceProvider())
            {
                des.Key = Encoding.ASCII.GetBytes("REPLACE_WITH_24_CHAR_KEY");
                des.IV = Encoding.ASCII.GetBytes("IV_PLACE");
                byte[] plain = Encoding.ASCII.GetBytes(password);
                // Default PKCS7 padding makes the output a whole number of 8-byte blocks, e.g. a
                // 5-character password gives 8 bytes.
                byte[] encrypted = des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                var text = new StringBuilder("$");
                // Bytes 12 and 200 give "$12-200-", with a "-" after the last byte too.
                foreach (byte b in encrypted)
                    text.Append(b).Append('-');
                return text.ToString();
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", previousDataHome);
        }
    }
}
