using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AppSettings;
using Database;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract;
using FtpTransferCore.FtpComponentContract.Enums;
using OldDataImporter.Calvefen5XAndOlderDataImporter;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters;
using OldDataImporter.Properties;
using ProxySettingsPersistence;
using StringResources;
using TransferProfiles;

namespace FolderSettingsImport
{
    /// <summary>
    /// The DataReader for <see cref="FolderSettingsData"/>.
    /// </summary>
    internal sealed class FolderSettingsDatabasePersister : IFolderSettingsPersister
    {
        private readonly byte[] _encryptKey;
        private readonly byte[] _secretKey;
        readonly ASCIIEncoding _ascii;

        internal FolderSettingsDatabasePersister()
        {
            _ascii = new ASCIIEncoding();
            _encryptKey = _ascii.GetBytes(Resources.XORKeyForFormat);
            _secretKey = _ascii.GetBytes(Resources.SecureKeyForFormat);
        }

        /// <summary>
        /// Returns the folder settings and excluded items.
        /// </summary>
        /// <param name="clientId">The identifier of the client.</param>
        /// <returns>The new instance of <see cref="FolderSettingsData"/>.</returns>
        public FolderSettingsData Read(int clientId)
        {
            // Left is loaded before right, and each side is a separate client settings query plus
            // an exclusions query.
            var left = this.LoadFolderData(clientId, FolderLocation.Left);
            var right = this.LoadFolderData(clientId, FolderLocation.Right);

            // A side with no stored row yields null settings and a null exclusion list, not empty
            // ones.
            return new FolderSettingsData
            {
                LeftFolderSettings = left.GetClientSettings(),
                LeftExcludedItemList = left.GetExcludedItems(),
                RightFolderSettings = right.GetClientSettings(),
                RightExcludedItemList = right.GetExcludedItems()
            };
        }

        /// <summary>
        /// Loads the folder data from the database.
        /// </summary>
        /// <param name="clientId">The identifier of the client.</param>
        /// <param name="location">The folder location.</param>
        /// <returns>The new instance of <see cref="FolderSideSettings"/>.</returns>
        private FolderSideSettings LoadFolderData(int clientId, FolderLocation location)
        {
            using (var command = ConnectionManager.GetProviderFactory().CreateCommand())
            {
                // The command is created here so that the using block disposes it after the data
                // set is filled.
                var dataSet = ReadClientSettingsTables(clientId, location, command);
                if (!IsDataValid(dataSet))
                {
                    return new FolderSideSettings();
                }

                // Only the first row of the first table is used; further rows for the same client
                // and location are ignored.
                var row = dataSet.Tables[0].Rows[0];
                var folderData = new FolderSideSettings();
                folderData.SetClientSettings(this.ReadFolderSettings(row));
                // An unparseable settings id becomes -1 and is still used as the key for the
                // exclusions query.
                folderData.SetExcludedItems(ReadFileExclusions(GetClientSettingsIdFromRow(row)));
                return folderData;
            }
        }

        /// <summary>
        /// Returns the collection of excluded items.
        /// </summary>
        /// <param name="clientSettingsId">The identifier of client settings.</param>
        /// <returns>The new instance of <see cref="List{T}"/>.</returns>
        private static List<string> ReadFileExclusions(int clientSettingsId)
        {
            var exclusions = new List<string>();
            var dataSet = ReadExcludedItems(clientSettingsId);
            if (!IsDataValid(dataSet))
            {
                return exclusions;
            }

            // The name column is cast directly to string, so every excluded item row must have a
            // non-null name.
            var excludedItems = (from DataRow exclusionRow in dataSet.Tables[0].Rows
                                 let item = (string)exclusionRow[AppConfig.LookupNameColumn()]
                                 select item);
            exclusions.AddRange(excludedItems);
            return exclusions;
        }

        /// <summary>
        /// Returns the set of excluded items for the corresponding client settings.
        /// </summary>
        /// <param name="clientSettingsId">The identifier of the client settings.</param>
        /// <returns>The new instance of <see cref="DataSet"/>.</returns>
        private static DataSet ReadExcludedItems(int clientSettingsId)
        {
            using (var command = ConnectionManager.GetProviderFactory().CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = StringTable.GetExcludedItemsProcedure();

                command.Parameters.AddRange(CreateParametersArrayFromClientSettingsId(clientSettingsId));

                return ConnectionManager.FillDataSet(command);
            }
        }

        /// <summary>
        /// Creates the parameters array from client settings identifier.
        /// </summary>
        /// <param name="clientSettingsId">The identifier of the client settings.</param>
        /// <returns>An array of <see cref="DbParameter"/>.</returns>
        private static DbParameter[] CreateParametersArrayFromClientSettingsId(int clientSettingsId)
        {
            // The int id is bound as Int64. The output parameter names match the columns read from
            // the result rows.
            var parameters = new[]
            {
                ConnectionManager.CreateValueParameter(AppConfig.LookupClientSettingsIdColumn(), DbType.Int64, clientSettingsId),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupNameColumn(), DbType.String, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupItemTypeColumn(), DbType.Int16, ParameterDirection.Output)
            };
            return parameters;
        }

        /// <summary>
        /// Returns the data about client settings.
        /// </summary>
        /// <param name="clientId">The identifier of the client.</param>
        /// <param name="location">The location of the client.</param>
        /// <param name="sqlCommand">The instance of <see cref="DbCommand"/>.</param>
        /// <returns>The new instance of <see cref="DataSet"/></returns>
        private static DataSet ReadClientSettingsTables(int clientId, FolderLocation location,
            DbCommand sqlCommand)
        {
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = StringTable.GetClientSettingsProcedure();
            // The input parameters are added before the output fields, giving the order client id,
            // location, id, name, folder type, then the connection fields.
            sqlCommand.Parameters.AddRange(CreateParametersArrayFromClientId(clientId, location));
            sqlCommand.Parameters.AddRange(CreateOutputSqlParameterFields());

            return ConnectionManager.FillDataSet(sqlCommand);
        }

        /// <summary>
        /// Creates the parameters array from client identifier.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="location">The folder location.</param>
        /// <returns>An <see cref="Array"/> of <see cref="DbParameter"/>.</returns>
        private static Array CreateParametersArrayFromClientId(int clientId, FolderLocation location)
        {
            var parameters = new[]
            {
                ConnectionManager.CreateValueParameter(AppConfig.LookupProfileIdColumn(), DbType.Int64, clientId),
                ConnectionManager.CreateValueParameter(AppConfig.LookupLocationColumn(), DbType.Int16, location),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupClientSettingsIdColumn(), DbType.Int64, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupNameColumn(), DbType.String, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupFolderTypeColumn(), DbType.Int16, ParameterDirection.Output)
            };
            return parameters;
        }

        private static Array CreateOutputSqlParameterFields()
        {
            var parameters = new[]
            {
                ConnectionManager.CreateOutputParameter(AppConfig.Host, DbType.String, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupFtpUserNameColumn(), DbType.String, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupFtpPasswordColumn(), DbType.String, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupPortColumn(), DbType.Int32, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupModeColumnName(), DbType.Int32, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupProtocolColumn(), DbType.Int32, ParameterDirection.Output),
                ConnectionManager.CreateOutputParameter(AppConfig.LookupSslModeColumn(), DbType.Int32, ParameterDirection.Output)
            };
            return parameters;
        }

        /// <summary>
        /// Checks that the dataset contain valid entrance for the client.
        /// </summary>
        /// <param name="set">The dataset to validate. </param>
        /// <returns><c>True</c> - set is valid, otherwise is - <c>False</c>.</returns>
        private static bool IsDataValid(DataSet set)
        {
            // Treats a null set, no tables, or an empty first table as no data, and the caller
            // then returns empty settings.
            return set != null && set.Tables.Count > 0 &&
                   set.Tables[0].Rows != null && set.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Parses data row and load <see cref="IClientSettings"/>.
        /// </summary>
        /// <param name="dataRow">The <see cref="DataRow"/> to parse.</param>
        /// <returns>The new instance of <see cref="IClientSettings"/>.</returns>
        private IClientSettings ReadFolderSettings(DataRow dataRow)
        {
            var folderType = GetFolderTypeFromRow(dataRow);
            // Local folders carry only a working directory, taken from the Name column. Connection
            // columns are not read for them.
            if (folderType == FolderType.LocalFolder)
            {
                return new LocalClientSettings
                {
                    CurrentWorkingDirectory = GetWorkingDirectoryFromRow(dataRow)
                };
            }

            var clientSettings = new FtpClientSettings()
            {
                CurrentWorkingDirectory = GetWorkingDirectoryFromRow(dataRow)
            };

            var transferProtocolValue = GetProtocolFromRow(dataRow);
            // A protocol of zero, negative, or unparseable (-1) leaves the FTP settings without
            // connection settings.
            if (transferProtocolValue <= 0)
            {
                return clientSettings;
            }

            var connectionSettings = new FtpConnectionSettings(
                GetHostAddressFromRow(dataRow),
                GetPortFromRow(dataRow),
                GetUserNameFromRow(dataRow),
                GetPasswordFromRow(dataRow))
            {
                SslMode = GetSslModeFromRow(dataRow),
                Mode = GetModeFromRow(dataRow),
                Protocol = GetTransferProtocolFromRow(dataRow),
                ProxySetting = GetProxySettings(dataRow),
            };

            // The anonymous check runs on the decrypted password, after the row has been
            // converted.
            var clientAccount = connectionSettings.UserName;
            var password = connectionSettings.Password;
            // Only an exact, case-sensitive match of both user name and password against Anonymous
            // switches to anonymous login.
            if (IsAnonymousAccount(clientAccount, password))
            {
                SetAnonymousToConnection(connectionSettings);
            }
            clientSettings.FtpConnectionSettings = connectionSettings;
            return clientSettings;
        }

        /// <summary>
        /// Reads the working directory.
        /// </summary>
        /// <param name="row">The row containing the working directory.</param>
        /// <returns>The well-formatted working directory or empty string otherwise.</returns>
        private static string GetWorkingDirectoryFromRow(DataRow row)
        {
            var workingDirectory = row[AppConfig.LookupNameColumn()];
            // DBNull becomes an empty string; any other value is converted with ToString.
            return !workingDirectory.Equals(DBNull.Value)
                ? workingDirectory.ToString()
                : string.Empty;
        }

        /// <summary>
        /// Reads the client's <seealso cref="FolderType"/>.
        /// </summary>
        /// <param name="row">The row containing the folder type.</param>
        /// <returns>The <seealso cref="FolderType"/> Local or Remote.</returns>
        private static FolderType GetFolderTypeFromRow(DataRow row)
        {
            int folderTypeValue;
            // An unparseable value becomes -1 and is cast to FolderType with no range check.
            folderTypeValue = int.TryParse(
                row[AppConfig.LookupFolderTypeColumn()].ToString(), out folderTypeValue)
                ? folderTypeValue
                : -1;
            return (FolderType)folderTypeValue;
        }

        /// <summary>
        /// Reads the client's transfer external protocol.
        /// </summary>
        /// <param name="row">The row containing the external protocol.</param>
        /// <returns>The transfer protocol from the database or <c>-1</c> otherwise.</returns>
        private static int GetProtocolFromRow(DataRow row)
        {
            int transferProtocolValue;
            // Parsing goes through ToString, so DBNull gives an empty string and then -1.
            if (!int.TryParse(row[AppConfig.LookupProtocolColumn()].ToString(), out transferProtocolValue))
            {
                transferProtocolValue = -1;
            }
            return transferProtocolValue;
        }

        /// <summary>
        /// Reads the client's host address.
        /// </summary>
        /// <param name="row">The 'DataRow' object.</param>
        /// <returns>The client's host address or empty string otherwise</returns>
        private static string GetHostAddressFromRow(DataRow row)
        {
            var hostAddress = row[AppConfig.Host];
            return hostAddress.Equals(DBNull.Value)
                ? string.Empty
                : hostAddress.ToString();
        }

        /// <summary>
        /// Reads the client's port number.
        /// </summary>
        /// <param name="row">The 'DataRow' object.</param>
        /// <returns>The port number if it is formatted otherwise is - <c>-1</c></returns>
        private static int GetPortFromRow(DataRow row)
        {
            int port;
            // An unparseable or null port becomes -1 and is passed to FtpConnectionSettings as is.
            port = int.TryParse(
                row[AppConfig.LookupPortColumn()].ToString(), out port) ? port : -1;
            return port;
        }

        /// <summary>
        /// Reads the client's user name.
        /// </summary>
        /// <param name="row">The 'DataRow' object.</param>
        /// <returns>The client's user name or empty string otherwise</returns>
        private static string GetUserNameFromRow(DataRow row)
        {
            var userName = row[AppConfig.LookupFtpUserNameColumn()];
            return userName.Equals(DBNull.Value) ? string.Empty : userName.ToString();
        }

        /// <summary>
        /// Reads the client's password.
        /// </summary>
        /// <param name="row">The 'DataRow' object.</param>
        /// <returns>The client's decrypted password or empty string otherwise</returns>
        string GetPasswordFromRow(DataRow row)
        {
            var value = row[AppConfig.LookupFtpPasswordColumn()];
            // DBNull yields an empty password without calling the decryptor.
            return value.Equals(DBNull.Value) ? string.Empty : new Decryptor().Decrypt(value.ToString());
        }

        /// <summary>
        /// Ssl - security protocol.
        /// </summary>
        /// <param name="dataRow">Row with the data.</param>
        /// <returns>The current mode of ssl or default if unknown value.</returns>
        private static SslMode GetSslModeFromRow(DataRow dataRow)
        {
            int sslModeValue;
            sslModeValue = int.TryParse(
                dataRow[AppConfig.LookupSslModeColumn()].ToString(), out sslModeValue)
                ? sslModeValue
                : -1;
            // Stored codes 1 and 2 both map to SslV3, and only 3 maps to None. Any other value,
            // including a missing one (-1), also gives SslV3.
            switch (sslModeValue)
            {
                case 1:
                case 2:
                    return SslMode.SslV3;

                case 3:
                    return SslMode.None;

                default:
                    // Default ssl mode...
                    return SslMode.SslV3;
            }
        }

        /// <summary>
        /// Ftp connection's mode.
        /// </summary>
        /// <param name="dataRow">Row with the data.</param>
        /// <returns>The current ftp connection's mode or default if unknown value.</returns>
        private static FtpMode GetModeFromRow(DataRow dataRow)
        {
            int ftpModeValue;
            ftpModeValue = int.TryParse(
                dataRow[AppConfig.LookupModeColumnName()].ToString(), out ftpModeValue)
                ? ftpModeValue
                : -1;
            // The stored value is compared with the enum's own numeric values. Anything else,
            // including -1, falls back to Active.
            switch (ftpModeValue)
            {
                case (int)FtpMode.Active:
                    return FtpMode.Active;

                case (int)FtpMode.Passive:
                    return FtpMode.Passive;

                default:
                    // Default value...
                    return FtpMode.Active;
            }
        }

        /// <summary>
        /// Reads the ftp connection's protocol value.
        /// </summary>
        /// <param name="row">Row with the data.</param>
        /// <returns>The new instance <see cref="TransferProtocol"/>.</returns>
        private static TransferProtocol GetTransferProtocolFromRow(DataRow row)
        {
            var protocolValue = GetProtocolFromRow(row);
            // Only code 2 selects Sftp. This is reached only for values above zero, so every other
            // positive code means Ftp.
            switch (protocolValue)
            {
                case 1:
                    return TransferProtocol.Ftp;

                case 2:
                    return TransferProtocol.Sftp;

                default:
                    return TransferProtocol.Ftp;
            }
        }

        /// <summary>
        /// Reads the <see cref="ProxySettings"/> class instance.
        /// </summary>
        /// <param name="row">The 'DataRow' object.</param>
        /// <returns>The instance of the ftp proxy settings class.</returns>
        private static IProxySettings GetProxySettings(DataRow row)
        {
            // The proxy settings are a separate query keyed by the client settings id, so each FTP
            // side costs one more database call.
            var proxySettings = new ProxySettingsPersister().Read(GetClientSettingsIdFromRow(row));

            return ConvertProxySettings(proxySettings);
        }

        /// <summary>
        /// Initializes a new instance of the <seealso cref="ProxySettings" class./>
        /// </summary>
        /// <param name="proxySettings">The proxy settings to parse.</param>
        /// <returns>The new parsed ProxySettings object.</returns>
        private static ProxySettings ConvertProxySettings(
            DSUtilities.Controls.ProxySettings proxySettings)
        {
            // The login sequence template is always a single empty entry, since none is stored
            // with these settings.
            return new ProxySettings
                                    {
                                        HostAddress = proxySettings.Host,
                                        Port = proxySettings.Port,
                                        UserName = proxySettings.UserName,
                                        Password = proxySettings.Password,
                                        IsAuthenticationRequired = proxySettings.AuthenticationRequired,
                                        ConnectionType = ConvertProxyProtocol(proxySettings.ProxyProtocol),
                                        ProxyLoginSequenceTemplate = new[] { string.Empty }
                                    };
        }

        private static ProxyConnectionType ConvertProxyProtocol(DSUtilities.Controls.ProxyProtocol protocol)
        {
            // Protocols other than Socks5 and Http11 give ProxyConnectionType.None.
            switch (protocol)
            {
                case DSUtilities.Controls.ProxyProtocol.Socks5:
                    return ProxyConnectionType.Socks5;

                case DSUtilities.Controls.ProxyProtocol.Http11:
                    return ProxyConnectionType.HttpProxy11;

                default:
                    return ProxyConnectionType.None;
            }
        }

        /// <summary>
        /// Reads the client's row id.
        /// </summary>
        /// <param name="row">The 'DataRow' object.</param>
        /// <returns>The client's row id or -1 otherwise</returns>
        private static int GetClientSettingsIdFromRow(DataRow row)
        {
            int clientSettingsId;
            // Values that are stored as Int64 but exceed the int range fail to parse and give -1;
            // for example, 3000000000 becomes -1.
            clientSettingsId = int.TryParse(
                row[AppConfig.LookupClientSettingsIdColumn()].ToString(), out clientSettingsId)
                ? clientSettingsId
                : -1;
            return clientSettingsId;
        }

        // Tag for Encryption/Decryption
        private string Decrypt(string Text)
        {
            if (Text == null)
                Text = string.Empty;
            if (Text.Length == 0)
                return Text;

            var cryptob = new TripleDESCryptoServiceProvider();

            try
            {
                // Convert to Byte
                byte[] convTextBuffer = ConvertTextToByteArray(Text);

                cryptob.Key = _encryptKey;
                cryptob.IV = _secretKey;
                var cryptDecrypt = cryptob.CreateDecryptor();
                // Add CryptStram
                var msDecrypt = new MemoryStream();
                var csDecrypt = new CryptoStream(msDecrypt, cryptDecrypt, CryptoStreamMode.Write);
                csDecrypt.Write(convTextBuffer, 0, convTextBuffer.Length);
                csDecrypt.FlushFinalBlock();
                msDecrypt.Position = 0;

                // Buffer for Decrypted Data
                var decryptResult = new byte[Convert.ToInt32(msDecrypt.Length - 1) + 1];
                msDecrypt.Read(decryptResult, 0, Convert.ToInt32(msDecrypt.Length));

                // close the stream
                csDecrypt.Close();

                // Dispose the Config.
                try
                {
                    cryptDecrypt.Dispose();
                    cryptob.Clear();
                    csDecrypt.Dispose();
                }
                catch (Exception)
                {
                }

                return Encoding.ASCII.GetString(decryptResult);
            }
            catch
            {
                return Text;
            }
        }

        private byte[] ConvertTextToByteArray(string Text)
        {
            int convertIndex = 0;

            Text = Text.Replace(Resources.XORKeyForFormat, "");

            string[] array = Text.Split(Convert.ToChar(Resources.SecureKeyForFormat));
            var convertTextBuffer = new byte[array.Length - 1];

            foreach (string value in array.TakeWhile(value => !String.IsNullOrEmpty(value)))
            {
                convertTextBuffer[convertIndex] = Convert.ToByte(Convert.ToInt32(value));
                convertIndex++;
            }
            return convertTextBuffer;
        }

        private static bool IsAnonymousAccount(string userName, string password)
        {
            return string.CompareOrdinal(userName, DSUtilities.Resources.Anonymous) == 0 &&
                   string.CompareOrdinal(password, DSUtilities.Resources.Anonymous) == 0;
        }

        private static void SetAnonymousToConnection(IFtpConnectionSettings connectionParameters)
        {
            // The flag is set and both credentials are cleared, so the literal anonymous strings
            // are not kept as the account.
            connectionParameters.UseAnonymousCredential = true;
            connectionParameters.UserName = string.Empty;
            connectionParameters.Password = string.Empty;
        }

        /// <summary>
        /// The settings and excluded items of one folder side.
        /// </summary>
        private class FolderSideSettings
        {
            private IClientSettings _clientSettings;
            private List<string> _excludedItems;

            public IClientSettings GetClientSettings()
            {
                return _clientSettings;
            }

            public void SetClientSettings(IClientSettings clientSettings)
            {
                _clientSettings = clientSettings;
            }

            public List<string> GetExcludedItems()
            {
                return _excludedItems;
            }

            public void SetExcludedItems(List<string> excludedItems)
            {
                _excludedItems = excludedItems;
            }
        }
    }
}
