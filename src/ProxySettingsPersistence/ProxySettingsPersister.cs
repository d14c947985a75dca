/*
 * Reads one host's proxy configuration from the database by running a stored procedure keyed on
 * the host id and mapping the first returned row into a ProxySettings object. Read passes the id
 * to GetProxySettings, which gets the data set from GetProxyProfileDataSet, whose command
 * parameters come from CreateParameters. ReadSettings then copies each column, replacing database
 * nulls with empty strings, zero or false, and passes the stored password through the importer's
 * Decryptor. No state is kept between calls, so each Read queries the database again.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Globalization;
using OldDataImporter.Properties;
using System.Data;
using System.Data.Common;
using DSUtilities.Controls;
using Database;
using AppSettings;
using StringResources;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters;

namespace ProxySettingsPersistence
{
    //class for reading proxy settings from database
    class ProxySettingsPersister : IProxySettingsPersister
    {
        private readonly byte[] key = null;
        private readonly byte[] init = null;
        private readonly ASCIIEncoding ascii;
        
        //initialise the storage buffers
        public ProxySettingsPersister()
        {
            ascii = new ASCIIEncoding();
            key = ascii.GetBytes("559DE4B7");
            init = ascii.GetBytes("1017D360");
        }

        //read proxy settings from datastore
        public ProxySettings Read(int hostId)
        {
            // Only delegates, so callers get the same default-object behaviour described in
            // GetProxySettings.
            return GetProxySettings(hostId);
        }

       

        //read specified proxy settings profile
        private ProxySettings GetProxySettings(int hostId)
        {
           // The data set comes straight from the stored procedure call. It may be null or empty,
           // which the check below handles.
           DataSet ds = GetProxyProfileDataSet(hostId);
               
                // Each step is guarded in turn: null data set, no tables, null row collection and
                // zero rows. Only the first row of the first table is used, so any extra rows for
                // the same host are ignored.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    
                    // The host id is passed along with the row, though ReadSettings takes every
                    // value from the row itself.
                    return ReadSettings(hostId, ds.Tables[0].Rows[0]);
                   
                    
                }
                else
                {
                     
                    // An unknown host or an empty result yields a default ProxySettings instead of
                    // null, so callers can use the result without a null check.
                    return new ProxySettings();
                }            
        }

        /// <summary>
        /// Maps the stored numeric protocol code to the enum. Codes 0 and 1 and any unlisted value
        /// all give System, 2 gives Ftp and 3 gives Https. For example, a stored 3 becomes Https
        /// and a stored 7 falls back to System.
        /// </summary>
        private static ProxyProtocol GetProtocol(int protocol)
        {
            switch (protocol)
            {
                case 0: //none
                    return ProxyProtocol.System;
                case 1: //system
                    return ProxyProtocol.System;
                case 2: //Ftp
                    return ProxyProtocol.Ftp;
                case 3: //https
                    return ProxyProtocol.Https;
                default:
                    return ProxyProtocol.System;
            }
        }

        /// <summary>
        /// Builds seven parameters: the host id as input, then six outputs named after the same
        /// columns that ReadSettings reads from the returned row.
        /// </summary>
        private static Array CreateParameters(int hostId)
        {
            //Input parameters
            DbParameter[] parameters = new DbParameter[7];
            // The int host id is sent as Int64, so the procedure's key type can be wider than the
            // caller's.
            parameters[0] = ConnectionManager.CreateValueParameter(AppConfig.LookupHostIdColumn(), DbType.Int64, hostId);

            //Output parameters
            parameters[1] = ConnectionManager.CreateOutputParameter(AppConfig.LookupProxyProtocolColumn(),
                DbType.Int32, ParameterDirection.Output);
            parameters[2] = ConnectionManager.CreateOutputParameter(AppConfig.LookupProxyHostColumn(), DbType.String, ParameterDirection.Output);
            parameters[3] = ConnectionManager.CreateOutputParameter(AppConfig.LookupPortColumn(),
                DbType.Int32, ParameterDirection.Output);
            parameters[4] = ConnectionManager.CreateOutputParameter(AppConfig.LookupAuthenticationRequiredColumn(),
                DbType.Boolean, ParameterDirection.Output);
            parameters[5] = ConnectionManager.CreateOutputParameter(AppConfig.UserName,
                DbType.String, ParameterDirection.Output);
            parameters[6] = ConnectionManager.CreateOutputParameter(AppConfig.LookupProxyPasswordColumn(),
                DbType.String, ParameterDirection.Output);
            return parameters;
        }

        private ProxySettings ReadSettings(int hostId, DataRow row)
        {
            ProxySettings pSettings = new ProxySettings();

            
           object host = row[AppConfig.LookupProxyHostColumn()];
            // A database null becomes an empty string, so Host is never null for the caller.
            pSettings.Host = host.Equals(DBNull.Value) ? string.Empty : host.ToString();
            object password = row[AppConfig.LookupProxyPasswordColumn()];
            // Decryption runs only for non-null values, and a null column gives an empty password.
            pSettings.Password = password.Equals(DBNull.Value) ? string.Empty : new OldDataImporter.Calvefen5XAndOlderDataImporter.Decryptor().Decrypt(password.ToString());
            object username = row[AppConfig.UserName];
            pSettings.UserName = username.Equals(DBNull.Value) ? string.Empty : username.ToString();
            object port = row[AppConfig.LookupPortColumn()];
            // A null port becomes 0. Convert with the invariant culture accepts numeric or text
            // values, so "8080" and 8080 both become 8080.
            pSettings.Port = Convert.ToInt32(port.Equals(DBNull.Value) ? 0 : port, CultureInfo.InvariantCulture);
            
            

            object protocol = row[AppConfig.LookupProxyProtocolColumn()];
            // The code is narrowed to Int16 before the enum mapping, and a null column gives code
            // 0, which maps to System.
            pSettings.ProxyProtocol = GetProtocol(Convert.ToInt16(protocol.Equals(DBNull.Value) ?
                0 : protocol, CultureInfo.InvariantCulture));
            object authrequired = row[AppConfig.LookupAuthenticationRequiredColumn()];
            // Authentication counts as required only when the value converts to exactly 1. A
            // boolean true converts to 1 and is accepted, while null, 0 or false all give false.
            pSettings.AuthenticationRequired = Convert.ToInt16(authrequired.Equals(DBNull.Value) ?
                0 : authrequired, CultureInfo.InvariantCulture) == 1;


            return pSettings;
        }

         ///<summary>
        ///Decrypt a string
        ///</summary>
        ///<param name="password">String of characters to be decrypted</param>
        ///<returns>Decrypted string</returns>
        private string Decrypt(string password)
        {
            if (password == null) password = string.Empty;
            if (password.Length == 0) return password;

            TripleDESCryptoServiceProvider desCrypt = new TripleDESCryptoServiceProvider();
            try
            {
                //convert characters into a byte array
                byte[] transferArray = ToByteArray(password);
                desCrypt.Key = key; desCrypt.IV = init;

                //Create a DES decryptor from the DES instance
                ICryptoTransform desDecrypt = desCrypt.CreateDecryptor();
                
                //Create crypto stream set to write and do a 
                //DES decryption transform on outgoing bytes.
                MemoryStream msDecrypt = new MemoryStream();
                CryptoStream csDecrypt = new CryptoStream(msDecrypt, desDecrypt, CryptoStreamMode.Write);

                csDecrypt.Write(transferArray, 0, transferArray.Length);
                csDecrypt.FlushFinalBlock();

                //Read the decrypted bytes back from the buffer.
                msDecrypt.Position = 0;
                Byte[] returnByteArray = new Byte[Convert.ToInt32(msDecrypt.Length-1)+1];
                msDecrypt.Read(returnByteArray, 0, Convert.ToInt32(msDecrypt.Length));

                //Returns the unencrypted buffer data as an ASCII string           
                csDecrypt.Close();

                try
                {
                    desDecrypt.Dispose();
                    desCrypt.Clear();
                    csDecrypt.Dispose();
                }
                catch (Exception ){ }

                return System.Text.Encoding.ASCII.GetString(returnByteArray);
            }
            catch { return password; }
        }

        private static byte[] ToByteArray(string password)
        {
            int i = 0;
            password = password.Replace("$", "");
            var r = password.Split(Convert.ToChar(Resources.SETTINGS_SPACE_DELIMITER));
            byte[] transferArray = new Byte[r.Length - 1];
            foreach (string s in r.TakeWhile(s => !string.IsNullOrEmpty(s)))
            {
                transferArray[i] = Convert.ToByte(Convert.ToInt32(s));
                i++;
            }
            return transferArray;
        }

        private DataSet GetProxyProfileDataSet(int hostId)
        {
            // The command is disposed once the fill returns, and the filled data set outlives it.
            // The stored procedure name comes from StringTable and the parameters from
            // CreateParameters.
            using (DbCommand cmdSelect = ConnectionManager.GetProviderFactory().CreateCommand())
            {
                ConnectionManager.SetCommandParameters(cmdSelect, CommandType.StoredProcedure, StringTable.GetProxySettingsProcedure(), CreateParameters(hostId));
                return ConnectionManager.FillDataSet(cmdSelect);
            }
        }
    }
}
