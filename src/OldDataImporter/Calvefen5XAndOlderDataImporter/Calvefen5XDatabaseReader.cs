using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml;
using AppSettings;
using Database;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract.Enums;
using Microsoft.Win32;
using OldDataImporter.Calvefen5XAndOlderDataImporter.DynamicQueries;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters.Fbdb;
using ProfileImport;
using StringResources;
using TransferProfiles;
using Windows = System.Windows;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
    public partial class Calvefen5XDatabaseReader
    {
        readonly IPersisterFactory persisterFactory;

        public Calvefen5XDatabaseReader()
        {
            // The factory for the local database is opened here and stays open until Dispose.
            persisterFactory = FbdbFactory.GetInstance(GetAppDatabasePath());
        }

        static string GetAppDatabasePath()
        {
            var parentDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(parentDataDirectory, "SystemCentre.fdb");
        }

        /// <summary>
        /// Recorded profiles are left out; every other loaded profile is returned.
        /// </summary>
        public IEnumerable<ITransferProfile> ReadProfiles()
        {
            IList<ITransferProfile> allProfiles = ProfileLoader.LoadProfiles();
            return allProfiles.Where(profile => !(profile is RecordedTransferProfile));
        }

        public GeneralAppSettings ReadGeneralAppSettings()
        {
            // When no row comes back, callers get a settings object with its own defaults rather
            // than an exception.
            DataSet generalAppSettingsDataSet = ReadFromDb(StringTable.GetGeneralSettingsProcedure());
            if (!IsDataAvailable(generalAppSettingsDataSet))
                return new GeneralAppSettings();

            return GetSettingsFromADataSet(generalAppSettingsDataSet);
        }

        static GeneralAppSettings GetSettingsFromADataSet(DataSet dataset)
        {
            // Only the first row is read. Each flag column must hold an Int16, and a stored 0 maps
            // to true. A DBNull or another type throws InvalidCastException.
            var firstRow = dataset.Tables[0].Rows[0];
            var generalAppSettings = new GeneralAppSettings();
            generalAppSettings.ShowPassword = (Int16)firstRow[AppConfig.ShowPassword] == 0;
            generalAppSettings.OnLaunchMinimizeAppInSysTray = (Int16)firstRow[AppConfig.LookupMinimizeOnLaunchColumn()] == 0;
            generalAppSettings.OnCloseMinimizeAppInSysTray = (Int16)firstRow[AppConfig.LookupMinimizeOnCloseColumn()] == 0;
            generalAppSettings.ParentFolderOfTempWorkingFolder = GetTempFolderValue(firstRow);
            // This comes from the registry, not from the database row.
            generalAppSettings.LaunchOnWindowsStart = IsLaunchOnWindowsStart();
            return generalAppSettings;
        }

        static DataSet ReadFromDb(string storedProcedureName)
        {
            // Each read builds and disposes its own command, so no command object outlives a call.
            using (DbCommand cmd = ConnectionManager.GetProviderFactory().CreateCommand())
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = storedProcedureName;
                return ConnectionManager.FillDataSet(cmd);
            }
        }

        /// <summary>
        /// This is false for a null set, a set without tables, or an empty first table.
        /// </summary>
        static bool IsDataAvailable(DataSet dataSet)
        {
            return dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows != null && dataSet.Tables[0].Rows.Count > 0;
        }

        static string GetTempFolderValue(DataRow row)
        {
            // "as string" turns DBNull into null, so a missing value and the placeholder both fall
            // back to the system temp path.
            string temp = row[AppConfig.LookupTempFolderColumn()] as string;
            if (string.IsNullOrEmpty(temp) || temp.Equals(DbQueryList.TempFolderNode))
                return Path.GetTempPath();
            return temp;
        }

        /// <summary>
        /// Any non-blank value under the startup name counts as enabled. Registry errors, such as a
        /// missing key or denied access, are swallowed and read as false.
        /// </summary>
        static bool IsLaunchOnWindowsStart()
        {
            try
            {
                using (RegistryKey rkApp = Registry.CurrentUser.OpenSubKey(DbQueryList.RunPath))
                {
                    if (rkApp != null)
                    {
                        // Convert.ToString turns a missing value into an empty string, so Trim
                        // cannot meet null.
                        string autoName = Convert.ToString(rkApp.GetValue(DbQueryList.StartupAppName));
                        if (autoName.Trim().Length > 0)
                            return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// returns Window State
        /// </summary>
        public Windows.WindowState ReadWindowState()
        {
            var settingsFilePath = GetSettingsFilePath();
            try
            {
                if (File.Exists(settingsFilePath))
                {
                    var xDoc = new XmlDocument();
                    // With no resolver, external entities and DTDs named in the file are not
                    // fetched.
                    xDoc.XmlResolver = null;
                    xDoc.Load(settingsFilePath);
                    // Only the first WindowState element counts, compared without regard to case.
                    // Any other text, a missing file or a parse error gives Maximized.
                    XmlNodeList nodelist = xDoc.GetElementsByTagName("WindowState");
                    XmlNode node = nodelist.Item(0);
                    if (node != null)
                    {
                        String windowState = node.InnerText;
                        if (windowState.Equals("Normal", StringComparison.InvariantCultureIgnoreCase))
                            return Windows.WindowState.Normal;
                        if (windowState.Equals("Minimized", StringComparison.InvariantCultureIgnoreCase))
                            return Windows.WindowState.Minimized;
                    }
                }
            }
            catch
            {
            }
            return Windows.WindowState.Maximized;
        }

        static string GetSettingsFilePath()
        {
            string parentDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(parentDataDirectory, "SystemCentreSettings.xml");
        }

        public GeneralConnectionSettings ReadGeneralConnectionSettings()
        {
            DataSet generalConnectionSettingDataSet = ReadFromDb(StringTable.GetConnectionSettingsProcedure());

            if (!IsDataAvailable(generalConnectionSettingDataSet))
                return new GeneralConnectionSettings();

            return GetConnectionSettingsFromADataSet(generalConnectionSettingDataSet);
        }

        static GeneralConnectionSettings GetConnectionSettingsFromADataSet(DataSet dataset)
        {
            DataRow firstRow = dataset.Tables[0].Rows[0];
            var generalConnectionSetting = new GeneralConnectionSettings();
            generalConnectionSetting.NoOfTransferChannels = (NumberOfTransferChannels)(short)firstRow[AppConfig.LookupTransferChannelsColumn()];
            // The stored value is divided by 60 with integer division, so 300 becomes 5 and 90
            // becomes 1.
            generalConnectionSetting.ServerResponseTimeout = (int)(firstRow[AppConfig.LookupResponseTimeoutColumn()]) / 60;
            // Convert.ToInt16 throws OverflowException for values above 32767 or below -32768.
            generalConnectionSetting.RetryCount = Convert.ToInt16((int)firstRow[AppConfig.LookupRetryCountColumn()]);
            generalConnectionSetting.RetryDelay = Convert.ToInt16((int)firstRow[AppConfig.LookupRetryDelayColumn()]);
            generalConnectionSetting.IsKeepAliveEnabled = (Int16)firstRow[AppConfig.LookupKeepAliveColumn()] == 0;
            generalConnectionSetting.KeepAliveInterval = (int)firstRow[AppConfig.LookupKeepAliveIntervalColumn()];
            generalConnectionSetting.KeepAliveCommand = GetKeepAliveCommand(firstRow);
            return generalConnectionSetting;
        }

        static KeepAliveCommands GetKeepAliveCommand(DataRow row)
        {
            var keepAliveCommandInCALVEFEN5X = (KeepAliveCommandInCALVEFEN5X)row[AppConfig.LookupKeepAliveCommandColumn()];
            // Only Default maps to STAT; every other stored value becomes NOOP.
            return keepAliveCommandInCALVEFEN5X == KeepAliveCommandInCALVEFEN5X.Default ? KeepAliveCommands.STAT : KeepAliveCommands.NOOP;
        }

        public TransferModeSettings GetTransferModeSettings()
        {
            DataSet transferModeDataSet = ReadFromDb(StringTable.GetTransferModeProcedure());

            if (!IsDataAvailable(transferModeDataSet))
                return new TransferModeSettings();

            return GetTransferModeSettingsFromADataSet(transferModeDataSet);
        }

        static TransferModes GetTransferMode(DataRow row)
        {
            // Binary and Pattern map explicitly; any other stored flag is treated as Ascii.
            TransferModeFlag transferModeInCALVEFEN5X = (TransferModeFlag)(int)row[AppConfig.LookupTransferModeColumn()];
            if (transferModeInCALVEFEN5X == TransferModeFlag.Binary)
                return TransferModes.Binary;
            if (transferModeInCALVEFEN5X == TransferModeFlag.Pattern)
                return TransferModes.ColumnLoad;
            return TransferModes.Ascii;
        }

        static List<string> GetFileExtensionsToTransferInAscii(DataSet dataset)
        {
            var fileExtensionsToTransferInAscii = new List<string>();
            // Every row of the first table is scanned. Empty values are skipped and duplicates are
            // kept.
            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                string extension = (string)dr[AppConfig.LookupAsciiExtensionColumn()];
                if (!string.IsNullOrEmpty(extension))
                {
                    fileExtensionsToTransferInAscii.Add(extension);
                }
            }
            return fileExtensionsToTransferInAscii;
        }

        static TransferModeSettings GetTransferModeSettingsFromADataSet(DataSet dataset)
        {
            DataRow firstRow = dataset.Tables[0].Rows[0];
            var transferModeSetting = new TransferModeSettings
            {
                TransferMode = GetTransferMode(firstRow),
            };

            // The extension list is filled only for Ascii; for other modes it keeps the default
            // from TransferModeSettings.
            if (transferModeSetting.TransferMode == TransferModes.Ascii)
                transferModeSetting.FileExtensionsToTransferInAscii = GetFileExtensionsToTransferInAscii(dataset);

            return transferModeSetting;
        }

        public void Dispose()
        {
            if (persisterFactory != null)
            {
                persisterFactory.Dispose();
            }
        }
    }
}
