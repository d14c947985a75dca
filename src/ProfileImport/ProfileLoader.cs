/*
 * Reads every stored transfer profile through stored procedures and rebuilds each one as an
 * ITransferProfile object. LoadProfiles fetches the profile list, ReadGeneralProfileDetails turns
 * each row into an id, a type and a name, and ConvertProfile uses the type to pick the kind of
 * profile to build. An automated profile then makes further queries by profile id: folder
 * settings, rule and conflict settings, four filters, excluded items and schedules. Each query has
 * its own procedure call, and its parameters are named with the same column lookups that later
 * read the returned rows. Schedules become scheduler triggers or startup schedules, and any run-as
 * password is checked against the current Windows user. Several lookups throw on unknown codes,
 * and no exception is caught here, so one bad row ends the whole load.
 */
using FtpTransferCore;
using OldDataImporter.Calvefen5XAndOlderDataImporter;
using Calvefen5XAndOlderDataImporter = OldDataImporter.Calvefen5XAndOlderDataImporter;
using Scheduler;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using TransferProfiles.Schedules;
using TransferProfiles.TransferFilters;
using TransferProfiles;
using Microsoft.Win32.TaskScheduler;
namespace ProfileImport
{
    internal static partial class ProfileLoader
    {
        /// <summary>
        /// Public entry point. It runs the profile-list procedure once and converts the rows in
        /// order, so the result keeps the row order. An empty or missing result set gives an empty
        /// list, never null. No error is caught for a single row, so a bad row, or a failed
        /// follow-up query for one profile, throws out of the whole call and no partial list is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<ITransferProfile> LoadProfiles()
        {
            List<ITransferProfile> list = new List<ITransferProfile>();
            // The command is disposed when the block ends, including on the early return. The
            // per-profile queries in ConvertProfile run while this command is still open, and each
            // of them creates and disposes its own command.
            using (DbCommand dbCommand = Database.ConnectionManager.GetProviderFactory().CreateCommand())
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                // The procedure name comes from the string table, and this call adds no
                // parameters, so every profile is listed.
                dbCommand.CommandText = StringResources.StringTable.GetProfilesProcedure();
                DataSet dataSet = Database.ConnectionManager.FillDataSet(dbCommand);
                // Guards the Tables[0] indexing below. A null set, a set with no table, or a table
                // with zero rows all end here.
                if (!HasRows(dataSet))
                {
                    return list;
                }
                DataRowCollection rows = dataSet.Tables[0].Rows;
                for (int i = 0; i < rows.Count; i++)
                {
                    Calvefen5XAndOlderDataImporter.GeneralProfileDetails oldDetails = ReadGeneralProfileDetails(rows[i]);
                    // Each row is read and then converted at once, so the detail queries for one
                    // profile finish before the next row is read.
                    list.Add(ConvertProfile(oldDetails));
                }
            }
            return list;
        }
        /// <summary>
        /// True only when the set exists, has a first table, and that table has at least one row.
        /// Only Tables[0] is checked, so any later tables are ignored. Callers use it before
        /// indexing Tables[0] or Rows[0].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasRows(DataSet dataset)
        {
            return dataset != null && dataset.Tables.Count > 0 && dataset.Tables[0].Rows != null && dataset.Tables[0].Rows.Count > 0;
        }
        /// <summary>
        /// Builds the minimal details (id, type, name) that ConvertProfile and the Create methods
        /// need. Only these three columns are read from the list row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Calvefen5XAndOlderDataImporter.GeneralProfileDetails ReadGeneralProfileDetails(DataRow row)
        {
            Calvefen5XAndOlderDataImporter.GeneralProfileDetails generalProfileDetails = new Calvefen5XAndOlderDataImporter.GeneralProfileDetails();
            // Unboxing needs the exact type, so the id column must come back boxed as a long.
            // Convert.ToInt32 then throws OverflowException for an id above Int32.MaxValue instead
            // of wrapping to a wrong id.
            long profileId = (long)row[AppSettings.AppConfig.LookupProfileIdColumn()];
            generalProfileDetails.ProfileId = Convert.ToInt32(profileId);
            generalProfileDetails.ProfileType = ReadProfileType(row);
            object name = row[AppSettings.AppConfig.LookupNameColumn()];
            // A DBNull name becomes an empty string rather than the text of DBNull.
            generalProfileDetails.Name = (name.Equals(DBNull.Value) ? string.Empty : name.ToString());
            return generalProfileDetails;
        }
        /// <summary>
        /// The type column must be boxed as a short. Code 1 maps to Auto and 2 to Quick. Any other
        /// value, including 0, maps to None, which ConvertProfile turns into an empty recorded
        /// profile instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Calvefen5XAndOlderDataImporter.ProfileType ReadProfileType(DataRow profileRow)
        {
            short profileType = (short)profileRow[AppSettings.AppConfig.LookupProfileTypeColumn()];
            switch (profileType)
            {
                case 1:
                    return Calvefen5XAndOlderDataImporter.ProfileType.Auto;
                case 2:
                    return Calvefen5XAndOlderDataImporter.ProfileType.Quick;
                default:
                    return Calvefen5XAndOlderDataImporter.ProfileType.None;
            }
        }
        /// <summary>
        /// None yields a RecordedTransferProfile built without the id or name. Quick reads only
        /// folder settings. Auto, and any other enum value, falls to the default branch and gets
        /// the full automated load, which runs several more queries for that profile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ITransferProfile ConvertProfile(Calvefen5XAndOlderDataImporter.GeneralProfileDetails oldDetails)
        {
            switch (oldDetails.ProfileType)
            {
                case Calvefen5XAndOlderDataImporter.ProfileType.None:
                    return new RecordedTransferProfile();
                case Calvefen5XAndOlderDataImporter.ProfileType.Quick:
                    return CreateQuickConnectProfile(oldDetails);
                default:
                    return CreateAutomatedTransferProfile(oldDetails);
            }
        }
        /// <summary>
        /// A quick profile carries only the name and the left and right folder settings. No rules,
        /// filters or schedules are read for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ITransferProfile CreateQuickConnectProfile(Calvefen5XAndOlderDataImporter.GeneralProfileDetails details)
        {
            FolderSettingsData folderSettings = ReadFolderSettings(details.ProfileId);
            return new QuickConnectProfile(details.Name, folderSettings.LeftFolderSettings, folderSettings.RightFolderSettings);
        }
        /// <summary>
        /// Creates a new persister for each call and returns the stored left and right folder
        /// settings, together with the excluded-item lists that LoadExcludedItems uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FolderSettingsData ReadFolderSettings(int profileId)
        {
            return new FolderSettingsImport.FolderSettingsDatabasePersister().Read(profileId);
        }
        /// <summary>
        /// Folder settings are read once and used twice: by the constructor and for the excluded
        /// items. The remaining steps each fill one part of the same profile object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ITransferProfile CreateAutomatedTransferProfile(Calvefen5XAndOlderDataImporter.GeneralProfileDetails details)
        {
            FolderSettingsData folderSettings = ReadFolderSettings(details.ProfileId);
            AutomatedTransferProfile automatedTransferProfile = new AutomatedTransferProfile(details.Name, folderSettings.LeftFolderSettings, folderSettings.RightFolderSettings);
            // This assumes the settings procedure returns a row for every automated profile. See
            // LoadAutomatedTransferSettings.
            LoadAutomatedTransferSettings(automatedTransferProfile, details.ProfileId);
            LoadFilters(automatedTransferProfile, details.ProfileId);
            // Must come after LoadFilters. LoadFilters assigns a fresh FilterCollection, and this
            // call stores its settings inside that collection. In the reverse order the
            // excluded-item settings would be replaced.
            LoadExcludedItems(automatedTransferProfile, folderSettings);
            LoadSchedules(automatedTransferProfile, details.ProfileId);
            return automatedTransferProfile;
        }
        /// <summary>
        /// Takes the first row of the first table with no HasRows check. The procedure must
        /// therefore return at least one row, or the indexing throws and the whole load fails. The
        /// rule settings and the conflict resolution both come from that one row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadAutomatedTransferSettings(IAutomatedTransferProfile profile, int profileId)
        {
            DataSet dataSet = GetAutomatedTransferSettingsData(profileId);
            DataRow dataRow = dataSet.Tables[0].Rows[0];
            profile.AutomatedTransferSettings = ReadAutomatedTransferSettings(dataRow);
            profile.FileConflictResolution = ReadFileConflictResolution(dataRow);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataSet GetAutomatedTransferSettingsData(int profileId)
        {
            // Same command pattern as the other Get methods: a disposed provider command, a
            // stored-procedure name from the string table, and a filled DataSet as the result.
            using (DbCommand dbCommand = Database.ConnectionManager.GetProviderFactory().CreateCommand())
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandText = StringResources.StringTable.GetAutomatedSettingsProcedure();
                dbCommand.Parameters.AddRange(CreateAutomatedTransferSettingsParameters(profileId));
                return Database.ConnectionManager.FillDataSet(dbCommand);
            }
        }
        /// <summary>
        /// The profile id goes in as Int64 even though it is held as an int. The five output
        /// parameters use the same column lookups that ReadAutomatedTransferSettings, both Apply
        /// action methods and ReadFileConflictResolution later use on the returned row. The return
        /// type is Array so the result can go straight to AddRange.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Array CreateAutomatedTransferSettingsParameters(int profileId)
        {
            DbParameter[] parameters = new DbParameter[6];
            parameters[0] = Database.ConnectionManager.CreateValueParameter(AppSettings.AppConfig.LookupProfileIdColumn(), DbType.Int64, profileId);
            parameters[1] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupRuleFlagsColumn(), DbType.Int32, ParameterDirection.Output);
            parameters[2] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupTransferSettingsColumn(), DbType.Int32, ParameterDirection.Output);
            parameters[3] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupConflictResolutionColumn(), DbType.Int32, ParameterDirection.Output);
            parameters[4] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupLeftMoveLocationColumn(), DbType.String, ParameterDirection.Output);
            parameters[5] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupRightMoveLocationColumn(), DbType.String, ParameterDirection.Output);
            return parameters;
        }
        /// <summary>
        /// Matches the whole flag value exactly, so only the seven listed combinations are handled
        /// here. A value with any extra bit, such as LeftToRight with MoveAfterTransferFromLeft,
        /// misses every case and goes to ApplyTransferRuleFlags. Example: LeftToRight |
        /// DeleteUniqueFromRight sets the rule to LeftToRight and turns on deleting unique files on
        /// the right. Both directions with nothing else give Bidirectional.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static AutomatedTransferSettings ReadAutomatedTransferSettings(DataRow row)
        {
            AutomatedTransferSettings automatedTransferSettings = new AutomatedTransferSettings();
            ProfileLoader.AutomatedRuleFlags ruleFlags = (ProfileLoader.AutomatedRuleFlags)row[AppSettings.AppConfig.LookupRuleFlagsColumn()];
            switch (ruleFlags)
            {
                case ProfileLoader.AutomatedRuleFlags.LeftToRight:
                    automatedTransferSettings.TransferRule = TransferRule.LeftToRight;
                    break;
                case ProfileLoader.AutomatedRuleFlags.RightToLeft:
                    automatedTransferSettings.TransferRule = TransferRule.RightToLeft;
                    break;
                case ProfileLoader.AutomatedRuleFlags.LeftToRight | ProfileLoader.AutomatedRuleFlags.RightToLeft:
                    automatedTransferSettings.TransferRule = TransferRule.Bidirectional;
                    break;
                case ProfileLoader.AutomatedRuleFlags.LeftToRight | ProfileLoader.AutomatedRuleFlags.DeleteUniqueFromRight:
                    automatedTransferSettings.TransferRule = TransferRule.LeftToRight;
                    automatedTransferSettings.IsToDeleteUniqueFilesFromRight = true;
                    break;
                case ProfileLoader.AutomatedRuleFlags.RightToLeft | ProfileLoader.AutomatedRuleFlags.DeleteUniqueFromLeft:
                    automatedTransferSettings.TransferRule = TransferRule.RightToLeft;
                    automatedTransferSettings.IsToDeleteUniqueFilesFromLeft = true;
                    break;
                // The delete-only cases set just the delete flag, so TransferRule keeps whatever
                // value a new AutomatedTransferSettings starts with.
                case ProfileLoader.AutomatedRuleFlags.DeleteUniqueFromLeft:
                    automatedTransferSettings.IsToDeleteUniqueFilesFromLeft = true;
                    break;
                case ProfileLoader.AutomatedRuleFlags.DeleteUniqueFromRight:
                    automatedTransferSettings.IsToDeleteUniqueFilesFromRight = true;
                    break;
                // This branch handles every value not listed above, including values with
                // after-transfer move or delete bits. The row is handed over so the move location
                // columns can be read.
                default:
                    ApplyTransferRuleFlags(automatedTransferSettings, row);
                    break;
            }
            return automatedTransferSettings;
        }
        /// <summary>
        /// Reached only for flag values that matched no exact case. The direction bits decide the
        /// rule. With both set, the rule is TransferRule.Both and the after-transfer actions of
        /// both sides are applied. With one set, only that side is applied. With neither set,
        /// ArgumentOutOfRangeException is thrown. The unique-file delete flags are not read on this
        /// path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplyTransferRuleFlags(IAutomatedTransferSettings automatedTransferSettings, DataRow row)
        {
            ProfileLoader.AutomatedRuleFlags ruleFlags = (ProfileLoader.AutomatedRuleFlags)row[AppSettings.AppConfig.LookupRuleFlagsColumn()];
            // Example: LeftToRight | RightToLeft | DeleteAfterTransferFromRight gives Both. The
            // left action stays unset because no left action bit is present, and the right action
            // becomes Delete.
            if (ruleFlags.HasFlag(ProfileLoader.AutomatedRuleFlags.LeftToRight) && ruleFlags.HasFlag(ProfileLoader.AutomatedRuleFlags.RightToLeft))
            {
                automatedTransferSettings.TransferRule = TransferRule.Both;
                ApplyLeftActionAfterTransfer(automatedTransferSettings, row);
                ApplyRightActionAfterTransfer(automatedTransferSettings, row);
            }
            else if (ruleFlags.HasFlag(ProfileLoader.AutomatedRuleFlags.LeftToRight))
            {
                automatedTransferSettings.TransferRule = TransferRule.LeftToRight;
                ApplyLeftActionAfterTransfer(automatedTransferSettings, row);
            }
            else
            {
                // A value with no direction bit cannot give a rule. This is also how an
                // unrecognised flag value surfaces as an error.
                if (!ruleFlags.HasFlag(ProfileLoader.AutomatedRuleFlags.RightToLeft))
                {
                    throw new ArgumentOutOfRangeException();
                }
                automatedTransferSettings.TransferRule = TransferRule.RightToLeft;
                ApplyRightActionAfterTransfer(automatedTransferSettings, row);
            }
        }
        /// <summary>
        /// Move wins over Delete when both bits are set, because of the else-if. On Move, the left
        /// move location is cast to string, so a DBNull in that column throws InvalidCastException.
        /// With neither bit set, ActionAfterTransferFromLeft is left as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplyLeftActionAfterTransfer(IAutomatedTransferSettings automatedTransferSettings, DataRow row)
        {
            ProfileLoader.AutomatedRuleFlags ruleFlags = (ProfileLoader.AutomatedRuleFlags)row[AppSettings.AppConfig.LookupRuleFlagsColumn()];
            if (ruleFlags.HasFlag(ProfileLoader.AutomatedRuleFlags.MoveAfterTransferFromLeft))
            {
                automatedTransferSettings.ActionAfterTransferFromLeft = ActionAfterTransfer.Move;
                automatedTransferSettings.LeftMoveLocation = (string)row[AppSettings.AppConfig.LookupLeftMoveLocationColumn()];
            }
            else if (ruleFlags.HasFlag(ProfileLoader.AutomatedRuleFlags.DeleteAfterTransferFromLeft))
            {
                automatedTransferSettings.ActionAfterTransferFromLeft = ActionAfterTransfer.Delete;
            }
        }
        /// <summary>
        /// Mirror of the left-side method for the right side. Move again wins over Delete, and the
        /// move location column must not be DBNull when Move is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplyRightActionAfterTransfer(IAutomatedTransferSettings automatedTransferSettings, DataRow row)
        {
            ProfileLoader.AutomatedRuleFlags ruleFlags = (ProfileLoader.AutomatedRuleFlags)row[AppSettings.AppConfig.LookupRuleFlagsColumn()];
            if (ruleFlags.HasFlag(ProfileLoader.AutomatedRuleFlags.MoveAfterTransferFromRight))
            {
                automatedTransferSettings.ActionAfterTransferFromRight = ActionAfterTransfer.Move;
                automatedTransferSettings.RightMoveLocation = (string)row[AppSettings.AppConfig.LookupRightMoveLocationColumn()];
            }
            else if (ruleFlags.HasFlag(ProfileLoader.AutomatedRuleFlags.DeleteAfterTransferFromRight))
            {
                automatedTransferSettings.ActionAfterTransferFromRight = ActionAfterTransfer.Delete;
            }
        }
        /// <summary>
        /// Exact match on the stored conflict code. Any value other than the five listed, known or
        /// not, yields LeftNewer, so an unlisted code does not throw here, unlike the filter and
        /// schedule lookups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FtpTransferCore.TransferRequest.FileConflictResolution ReadFileConflictResolution(DataRow row)
        {
            ProfileLoader.ConflictFlags conflictFlags = (ProfileLoader.ConflictFlags)row[AppSettings.AppConfig.LookupConflictResolutionColumn()];
            switch (conflictFlags)
            {
                case ProfileLoader.ConflictFlags.LeftOlder:
                    return FtpTransferCore.TransferRequest.FileConflictResolution.LeftOlder;
                case ProfileLoader.ConflictFlags.RightNewer:
                    return FtpTransferCore.TransferRequest.FileConflictResolution.RightNewer;
                case ProfileLoader.ConflictFlags.RightOlder:
                    return FtpTransferCore.TransferRequest.FileConflictResolution.RightOlder;
                case ProfileLoader.ConflictFlags.LeftAlways:
                    return FtpTransferCore.TransferRequest.FileConflictResolution.LeftAlways;
                case ProfileLoader.ConflictFlags.RightAlways:
                    return FtpTransferCore.TransferRequest.FileConflictResolution.RightAlways;
                default:
                    return FtpTransferCore.TransferRequest.FileConflictResolution.LeftNewer;
            }
        }
        /// <summary>
        /// Replaces the profile's whole FilterCollection. Anything stored in the old collection
        /// before this call is dropped, which is why excluded items are loaded afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadFilters(IAutomatedTransferProfile profile, int profileId)
        {
            profile.FilterCollection = ReadFilterCollection(profileId);
        }
        /// <summary>
        /// Runs four separate procedure calls, in the order type, size, name, date. A filter with
        /// no rows, or a disabled one, gives a default-constructed settings object rather than
        /// null, so every property of the collection is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FilterCollection ReadFilterCollection(int profileId)
        {
            return new FilterCollection
            {
                FileTypeFilterSettings = ReadFileTypeFilterSettings(profileId),
                FileSizeFilterSettings = ReadFileSizeFilterSettings(profileId),
                FileNameFilterSettings = ReadFileNameFilterSettings(profileId),
                ModificationDateFilterSettings = ReadModificationDateFilterSettings(profileId)
            };
        }
        /// <summary>
        /// Unlike the size, name and date filters, the file-type filter uses all returned rows, one
        /// extension each. No rows gives a default FileTypeFilterSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileTypeFilterSettings ReadFileTypeFilterSettings(int profileId)
        {
            DataSet dataSet = GetFileTypeFilterData(profileId);
            if (!HasRows(dataSet))
            {
                return new FileTypeFilterSettings();
            }
            return CreateFileTypeFilterSettings(dataSet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataSet GetFileTypeFilterData(int profileId)
        {
            using (DbCommand dbCommand = Database.ConnectionManager.GetProviderFactory().CreateCommand())
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandText = StringResources.StringTable.GetFileTypeFilterProcedure();
                dbCommand.Parameters.AddRange(CreateFileTypeFilterParameters(profileId));
                return Database.ConnectionManager.FillDataSet(dbCommand);
            }
        }
        /// <summary>
        /// Outputs: selection type (Int32), extension (String) and the disabled flag (Int16). These
        /// match the columns read in CreateFileTypeFilterSettings and IsFilterEnabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Array CreateFileTypeFilterParameters(int profileId)
        {
            DbParameter[] parameters = new DbParameter[4];
            parameters[0] = Database.ConnectionManager.CreateValueParameter(AppSettings.AppConfig.LookupProfileIdColumn(), DbType.Int64, profileId);
            parameters[1] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupSelectionTypeColumn(), DbType.Int32, ParameterDirection.Output);
            parameters[2] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupExtensionColumn(), DbType.String, ParameterDirection.Output);
            parameters[3] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupIsDisabledColumn(), DbType.Int16, ParameterDirection.Output);
            return parameters;
        }
        /// <summary>
        /// Each row is one extension with its own include or exclude choice and its own disabled
        /// flag. The IncludedExtensions and ExcludedExtensions collections are used as a new
        /// FileTypeFilterSettings provides them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileTypeFilterSettings CreateFileTypeFilterSettings(DataSet dataset)
        {
            FileTypeFilterSettings fileTypeFilterSettings = new FileTypeFilterSettings();
            foreach (DataRow row in dataset.Tables[0].Rows)
            {
                // Disabled rows are skipped before the selection type is read, so a disabled row
                // with a bad selection code does not throw.
                if (IsFilterEnabled(row))
                {
                    // The extension is cast to string, so a DBNull extension on an enabled row
                    // throws InvalidCastException.
                    string extension = (string)row[AppSettings.AppConfig.LookupExtensionColumn()];
                    if (ReadSelectionType(row) == SelectionType.Include)
                    {
                        fileTypeFilterSettings.IncludedExtensions.Add(extension);
                    }
                    else
                    {
                        fileTypeFilterSettings.ExcludedExtensions.Add(extension);
                    }
                }
            }
            // The filter counts as enabled only if at least one extension survives. Example: three
            // rows that are all disabled leave both lists empty, so the filter is off even though
            // rows came back.
            fileTypeFilterSettings.IsEnabled = (fileTypeFilterSettings.IncludedExtensions.Any() || fileTypeFilterSettings.ExcludedExtensions.Any());
            return fileTypeFilterSettings;
        }
        /// <summary>
        /// The column holds a disabled flag, so only exactly 1 disables. 0 or any other short
        /// counts as enabled. The value must be boxed as a short, and DBNull fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsFilterEnabled(DataRow row)
        {
            return (short)row[AppSettings.AppConfig.LookupIsDisabledColumn()] != 1;
        }
        /// <summary>
        /// Shared by all four filters. 1 means Include and 2 means Exclude. Any other code throws
        /// ArgumentException with a message from the resource table. The column must be boxed as an
        /// int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SelectionType ReadSelectionType(DataRow row)
        {
            int selectionType = (int)row[AppSettings.AppConfig.LookupSelectionTypeColumn()];
            switch (selectionType)
            {
                case 1:
                    return SelectionType.Include;
                case 2:
                    return SelectionType.Exclude;
                default:
                    throw new ArgumentException(ResourceStrings.StringTable.GetString(732));
            }
        }
        /// <summary>
        /// Only the first row is read, and any further rows are ignored. A missing row or a
        /// disabled first row gives default settings, and CreateFileSizeFilterSettings is not
        /// called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileSizeFilterSettings ReadFileSizeFilterSettings(int profileId)
        {
            DataSet dataset = GetFileSizeFilterData(profileId);
            if (!HasRows(dataset))
            {
                return new FileSizeFilterSettings();
            }
            DataRow row = dataset.Tables[0].Rows[0];
            if (!IsFilterEnabled(row))
            {
                return new FileSizeFilterSettings();
            }
            return CreateFileSizeFilterSettings(row);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataSet GetFileSizeFilterData(int profileId)
        {
            using (DbCommand dbCommand = Database.ConnectionManager.GetProviderFactory().CreateCommand())
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandText = StringResources.StringTable.GetFileSizeFilterProcedure();
                dbCommand.Parameters.AddRange(CreateFileSizeFilterParameters(profileId));
                return Database.ConnectionManager.FillDataSet(dbCommand);
            }
        }
        /// <summary>
        /// Outputs: selection type, filter mode, lower and upper limits in bytes (Int64), and the
        /// disabled flag. The mode and limit columns share their lookup names with the
        /// modification-date filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DbParameter[] CreateFileSizeFilterParameters(int profileId)
        {
            DbParameter[] parameters = new DbParameter[6];
            parameters[0] = Database.ConnectionManager.CreateValueParameter(AppSettings.AppConfig.LookupProfileIdColumn(), DbType.Int64, profileId);
            parameters[1] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupSelectionTypeColumn(), DbType.Int32, ParameterDirection.Output);
            parameters[2] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupFilterModeColumn(), DbType.Int16, ParameterDirection.Output);
            parameters[3] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupLowerLimitColumn(), DbType.Int64, ParameterDirection.Output);
            parameters[4] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupUpperLimitColumn(), DbType.Int64, ParameterDirection.Output);
            parameters[5] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupIsDisabledColumn(), DbType.Int16, ParameterDirection.Output);
            return parameters;
        }
        /// <summary>
        /// Each limit picks its own unit from its own byte count and is then divided down, so the
        /// two limits can end up in different units. Example: a lower limit of 512,000 bytes gives
        /// KiB and 500, and an upper limit of 3,221,225,472 bytes gives GiB and 3. Both limit
        /// columns must be boxed as long.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileSizeFilterSettings CreateFileSizeFilterSettings(DataRow row)
        {
            FileSizeFilterSettings fileSizeFilterSettings = new FileSizeFilterSettings();
            long lowerLimitBytes = (long)row[AppSettings.AppConfig.LookupLowerLimitColumn()];
            long upperLimitBytes = (long)row[AppSettings.AppConfig.LookupUpperLimitColumn()];
            FileSizeUnit lowerLimitUnit = GetFileSizeUnit(lowerLimitBytes);
            FileSizeUnit upperLimitUnit = GetFileSizeUnit(upperLimitBytes);
            // Only reached for an enabled row, so IsEnabled is set to true directly.
            fileSizeFilterSettings.IsEnabled = true;
            fileSizeFilterSettings.SelectionType = ReadSelectionType(row);
            fileSizeFilterSettings.ComparisonMode = ReadFileSizeComparisonMode(row);
            fileSizeFilterSettings.LowerLimitUnit = lowerLimitUnit;
            fileSizeFilterSettings.UpperLimitUnit = upperLimitUnit;
            fileSizeFilterSettings.LowerLimit = ConvertToUnit(lowerLimitUnit, lowerLimitBytes);
            fileSizeFilterSettings.UpperLimit = ConvertToUnit(upperLimitUnit, upperLimitBytes);
            return fileSizeFilterSettings;
        }
        /// <summary>
        /// Below 1,048,576 bytes (1 MiB) gives KiB. 1,073,741,824 bytes (1 GiB) or more gives GiB.
        /// Anything in between gives MiB. Zero and negative counts fall into KiB.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileSizeUnit GetFileSizeUnit(long bytes)
        {
            if (bytes < 1048576)
            {
                return FileSizeUnit.KiB;
            }
            if (bytes >= 1073741824)
            {
                return FileSizeUnit.GiB;
            }
            return FileSizeUnit.MiB;
        }
        /// <summary>
        /// Codes 1 to 4 map to Ignore, Equal, GreaterThan and LessThan. Anything else throws
        /// ArgumentException with a resource message. The filter-mode column is shared with the
        /// name and date filters, and each of them reads its own set of codes from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileSizeComparisonMode ReadFileSizeComparisonMode(DataRow row)
        {
            int comparisonMode = (int)row[AppSettings.AppConfig.LookupFilterModeColumn()];
            switch (comparisonMode)
            {
                case 1:
                    return FileSizeComparisonMode.Ignore;
                case 2:
                    return FileSizeComparisonMode.Equal;
                case 3:
                    return FileSizeComparisonMode.GreaterThan;
                case 4:
                    return FileSizeComparisonMode.LessThan;
                default:
                    throw new ArgumentException(ResourceStrings.StringTable.GetString(778));
            }
        }
        /// <summary>
        /// Integer division truncates, so fractional sizes round down. For example, 1,500 bytes in
        /// KiB is 1, and 1,572,864 bytes (1.5 MiB) in MiB is 1. Any unit other than KiB and MiB is
        /// treated as GiB. With units from GetFileSizeUnit, the result is at least 1 for counts of
        /// 1,024 bytes or more, and counts under 1,024 give 0 KiB.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int ConvertToUnit(FileSizeUnit unit, long fileSizeInBytes)
        {
            if (unit == FileSizeUnit.KiB)
            {
                return (int)(fileSizeInBytes / 1024);
            }
            if (unit == FileSizeUnit.MiB)
            {
                return (int)(fileSizeInBytes / 1048576);
            }
            return (int)(fileSizeInBytes / 1073741824);
        }
        /// <summary>
        /// Same shape as the size filter: the first row only, and a missing or disabled row gives
        /// default settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileNameFilterSettings ReadFileNameFilterSettings(int profileId)
        {
            DataSet dataset = GetFileNameFilterData(profileId);
            if (!HasRows(dataset))
            {
                return new FileNameFilterSettings();
            }
            DataRow row = dataset.Tables[0].Rows[0];
            if (!IsFilterEnabled(row))
            {
                return new FileNameFilterSettings();
            }
            return CreateFileNameFilterSettings(row);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataSet GetFileNameFilterData(int profileId)
        {
            using (DbCommand dbCommand = Database.ConnectionManager.GetProviderFactory().CreateCommand())
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandText = StringResources.StringTable.GetFileNameFilterProcedure();
                dbCommand.Parameters.AddRange(CreateFileNameFilterParameters(profileId));
                return Database.ConnectionManager.FillDataSet(dbCommand);
            }
        }
        /// <summary>
        /// Outputs: selection type, filter mode (the matching mode here), match text and the
        /// disabled flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Array CreateFileNameFilterParameters(int profileId)
        {
            DbParameter[] parameters = new DbParameter[5];
            parameters[0] = Database.ConnectionManager.CreateValueParameter(AppSettings.AppConfig.LookupProfileIdColumn(), DbType.Int64, profileId);
            parameters[1] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupSelectionTypeColumn(), DbType.Int32, ParameterDirection.Output);
            parameters[2] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupFilterModeColumn(), DbType.Int16, ParameterDirection.Output);
            parameters[3] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupMatchTextColumn(), DbType.String, ParameterDirection.Output);
            parameters[4] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupIsDisabledColumn(), DbType.Int16, ParameterDirection.Output);
            return parameters;
        }
        /// <summary>
        /// Selection type is read before the matching mode, so a row with both codes bad reports
        /// the selection error. The match text is cast to string, so DBNull throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileNameFilterSettings CreateFileNameFilterSettings(DataRow row)
        {
            FileNameFilterSettings fileNameFilterSettings = new FileNameFilterSettings();
            fileNameFilterSettings.IsEnabled = true;
            fileNameFilterSettings.SelectionType = ReadSelectionType(row);
            fileNameFilterSettings.FileNameMatchingMode = ReadFileNameMatchingMode(row);
            fileNameFilterSettings.MatchText = (string)row[AppSettings.AppConfig.LookupMatchTextColumn()];
            return fileNameFilterSettings;
        }
        /// <summary>
        /// Codes 1 to 4 map to WildCards, RegularExpression, EntireFilename and
        /// FilenameWithoutExtension. Anything else throws ArgumentException with a resource
        /// message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileNameMatchingMode ReadFileNameMatchingMode(DataRow row)
        {
            int matchingMode = (int)row[AppSettings.AppConfig.LookupFilterModeColumn()];
            switch (matchingMode)
            {
                case 1:
                    return FileNameMatchingMode.WildCards;
                case 2:
                    return FileNameMatchingMode.RegularExpression;
                case 3:
                    return FileNameMatchingMode.EntireFilename;
                case 4:
                    return FileNameMatchingMode.FilenameWithoutExtension;
                default:
                    throw new ArgumentException(ResourceStrings.StringTable.GetString(872));
            }
        }
        /// <summary>
        /// Same shape as the size and name filters: the first row only, and a missing or disabled
        /// row gives default settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ModificationDateFilterSettings ReadModificationDateFilterSettings(int profileId)
        {
            DataSet dataset = GetModificationDateFilterData(profileId);
            if (!HasRows(dataset))
            {
                return new ModificationDateFilterSettings();
            }
            DataRow row = dataset.Tables[0].Rows[0];
            if (!IsFilterEnabled(row))
            {
                return new ModificationDateFilterSettings();
            }
            return CreateModificationDateFilterSettings(row);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataSet GetModificationDateFilterData(int profileId)
        {
            using (DbCommand dbCommand = Database.ConnectionManager.GetProviderFactory().CreateCommand())
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandText = StringResources.StringTable.GetModificationDateFilterProcedure();
                dbCommand.Parameters.AddRange(CreateModificationDateFilterParameters(profileId));
                return Database.ConnectionManager.FillDataSet(dbCommand);
            }
        }
        /// <summary>
        /// The parameter layout matches the size filter. Here the filter-mode column carries the
        /// duration range, and the lower-limit column carries a day count rather than bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Array CreateModificationDateFilterParameters(int profileId)
        {
            DbParameter[] parameters = new DbParameter[6];
            parameters[0] = Database.ConnectionManager.CreateValueParameter(AppSettings.AppConfig.LookupProfileIdColumn(), DbType.Int64, profileId);
            parameters[1] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupSelectionTypeColumn(), DbType.Int32, ParameterDirection.Output);
            parameters[2] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupFilterModeColumn(), DbType.Int16, ParameterDirection.Output);
            parameters[3] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupLowerLimitColumn(), DbType.Int64, ParameterDirection.Output);
            parameters[4] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupUpperLimitColumn(), DbType.Int64, ParameterDirection.Output);
            parameters[5] = Database.ConnectionManager.CreateOutputParameter(AppSettings.AppConfig.LookupIsDisabledColumn(), DbType.Int16, ParameterDirection.Output);
            return parameters;
        }
        /// <summary>
        /// NumberOfDays comes from the lower-limit column through Convert.ToInt32. Unlike the
        /// direct casts, this accepts any numeric boxing, and it throws OverflowException for
        /// values outside the int range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ModificationDateFilterSettings CreateModificationDateFilterSettings(DataRow row)
        {
            return new ModificationDateFilterSettings
            {
                IsEnabled = true,
                SelectionType = ReadSelectionType(row),
                DurationRange = ReadDurationRange(row),
                NumberOfDays = Convert.ToInt32(row[AppSettings.AppConfig.LookupLowerLimitColumn()])
            };
        }
        /// <summary>
        /// 1 maps to AnyTime, 2 to LastXDays and 3 to OverXDays. Any other code throws
        /// ArgumentException with a resource message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DurationRange ReadDurationRange(DataRow row)
        {
            int durationRange = (int)row[AppSettings.AppConfig.LookupFilterModeColumn()];
            switch (durationRange)
            {
                case 1:
                    return DurationRange.AnyTime;
                case 2:
                    return DurationRange.LastXDays;
                case 3:
                    return DurationRange.OverXDays;
                default:
                    throw new ArgumentException(ResourceStrings.StringTable.GetString(962));
            }
        }
        /// <summary>
        /// The filter is enabled when either side has at least one excluded item. The home
        /// directories are copied from the profile's file manager settings as they stand at this
        /// point. The result is written into profile.FilterCollection, so LoadFilters must already
        /// have run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadExcludedItems(IAutomatedTransferProfile profile, FolderSettingsData oldFolderSettings)
        {
            ExcludeFilesAndFoldersFilterSettings excludeFilesAndFoldersFilterSettings = new ExcludeFilesAndFoldersFilterSettings
            {
                ExcludedFilesAndFoldersOnLeft = oldFolderSettings.LeftExcludedItemList,
                ExcludedFilesAndFoldersOnRight = oldFolderSettings.RightExcludedItemList,
                IsEnabled = (oldFolderSettings.LeftExcludedItemList.Any() || oldFolderSettings.RightExcludedItemList.Any()),
                LeftHomeDir = profile.LeftFileManagerSettings.CurrentWorkingDirectory,
                RightHomeDir = profile.RightFileManagerSettings.CurrentWorkingDirectory
            };
            profile.FilterCollection.ExcludeFilesAndFoldersFilterSettings = excludeFilesAndFoldersFilterSettings;
        }
        /// <summary>
        /// A null from ReadSchedules means no schedule rows, and the profile is left without
        /// schedules. Otherwise each schedule is added through AddSchedule in row order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadSchedules(AutomatedTransferProfile profile, int profileId)
        {
            IEnumerable<ITransferSchedule> enumerable = ReadSchedules(profileId);
            if (enumerable == null)
            {
                return;
            }
            foreach (ITransferSchedule item in enumerable)
            {
                profile.AddSchedule(item);
            }
        }
        /// <summary>
        /// Returns null rather than an empty list when there are no rows, and LoadSchedules checks
        /// for that. CreateSchedule builds the kind-specific part, and this method then sets the
        /// name and the automated-transfer flag for every kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<ITransferSchedule> ReadSchedules(int profileId)
        {
            DataSet dataSet = GetScheduleData(profileId);
            if (!HasRows(dataSet))
            {
                return null;
            }
            List<ITransferSchedule> list = new List<ITransferSchedule>();
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                ITransferSchedule transferSchedule = CreateSchedule(row);
                // The name is cast to string, so a DBNull schedule name throws and ends the load.
                transferSchedule.Name = (string)row[AppSettings.AppConfig.LookupScheduleNameColumn()];
                transferSchedule.IsToPerformAutomatedTransfer = IsAutomatedTransferEnabled(row);
                list.Add(transferSchedule);
            }
            return list;
        }
        /// <summary>
        /// Unlike the other queries, this one passes only the profile id and declares no output
        /// parameters, so Add is used instead of AddRange.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataSet GetScheduleData(int profileId)
        {
            using (DbCommand dbCommand = Database.ConnectionManager.GetProviderFactory().CreateCommand())
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandText = StringResources.StringTable.GetSchedulesProcedure();
                dbCommand.Parameters.Add(Database.ConnectionManager.CreateValueParameter(AppSettings.AppConfig.LookupProfileIdColumn(), DbType.Int64, profileId));
                return Database.ConnectionManager.FillDataSet(dbCommand);
            }
        }
        /// <summary>
        /// The five calendar and interval kinds become a WindowsTaskSchedule built from the row.
        /// ApplicationStartup becomes an ApplicationStartupSchedule that reads nothing from the
        /// row. Any other kind throws ArgumentOutOfRangeException with a resource message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ITransferSchedule CreateSchedule(DataRow row)
        {
            switch (ReadScheduleKind(row))
            {
                case ProfileLoader.ScheduleKind.OneTime:
                case ProfileLoader.ScheduleKind.Daily:
                case ProfileLoader.ScheduleKind.Weekly:
                case ProfileLoader.ScheduleKind.Monthly:
                case ProfileLoader.ScheduleKind.Interval:
                    return CreateWindowsTaskSchedule(row);
                case ProfileLoader.ScheduleKind.ApplicationStartup:
                    return CreateStartupSchedule();
                default:
                    throw new ArgumentOutOfRangeException(ResourceStrings.StringTable.GetString(1054));
            }
        }
        /// <summary>
        /// Reads the kind through AppConfig.ScheduleType rather than a Lookup method.
        /// Convert.ToInt32 accepts any numeric boxing of the column. For Windows task schedules it
        /// is called twice, once here and once in AddTrigger.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProfileLoader.ScheduleKind ReadScheduleKind(DataRow row)
        {
            return (ProfileLoader.ScheduleKind)Convert.ToInt32(row[AppSettings.AppConfig.ScheduleType]);
        }
        /// <summary>
        /// Each schedule gets exactly one trigger, and the run-as settings are applied afterwards
        /// on the same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WindowsTaskSchedule CreateWindowsTaskSchedule(DataRow row)
        {
            WindowsTaskSchedule windowsTaskSchedule = new WindowsTaskSchedule();
            AddTrigger(windowsTaskSchedule, row);
            ApplyRunAsSettings(windowsTaskSchedule, row);
            return windowsTaskSchedule;
        }
        /// <summary>
        /// Builds the single trigger for the kind and sets the schedule's ScheduleType to match.
        /// CreateSchedule has already rejected other kinds for the same row, and this default
        /// throws the same exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddTrigger(WindowsTaskSchedule schedule, DataRow row)
        {
            Scheduler.Trigger newTrigger;
            switch (ReadScheduleKind(row))
            {
                case ProfileLoader.ScheduleKind.OneTime:
                    newTrigger = CreateOnetimeTrigger(row);
                    schedule.ScheduleType = TransferProfiles.Schedules.ScheduleType.Onetime;
                    break;
                case ProfileLoader.ScheduleKind.Daily:
                    newTrigger = CreateDailyTrigger(row);
                    schedule.ScheduleType = TransferProfiles.Schedules.ScheduleType.Daily;
                    break;
                case ProfileLoader.ScheduleKind.Weekly:
                    newTrigger = CreateWeeklyTrigger(row);
                    schedule.ScheduleType = TransferProfiles.Schedules.ScheduleType.Weekly;
                    break;
                case ProfileLoader.ScheduleKind.Interval:
                    newTrigger = CreateIntervalTrigger(row);
                    // The interval type is decided from the finished trigger, so
                    // CreateIntervalTrigger must have set RepeatEveryNMinute first.
                    schedule.ScheduleType = GetIntervalScheduleType(newTrigger);
                    break;
                case ProfileLoader.ScheduleKind.Monthly:
                    newTrigger = CreateMonthlyTrigger(row);
                    schedule.ScheduleType = TransferProfiles.Schedules.ScheduleType.Monthly;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(ResourceStrings.StringTable.GetString(1054));
            }
            schedule.Triggers.Add(newTrigger);
        }
        /// <summary>
        /// A one-time trigger needs only the start moment. No expiry is set on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Scheduler.Trigger CreateOnetimeTrigger(DataRow row)
        {
            Scheduler.Trigger onetimeTrigger = TriggerFactory.Instance.GetOnetimeTrigger();
            onetimeTrigger.StartDateTime = ReadStartDateTime(row);
            return onetimeTrigger;
        }
        /// <summary>
        /// Adds the hour and minute columns to the stored date value. Example: a stored date at
        /// midnight with hour 14 and minute 30 gives 14:30 on that day. If the stored value already
        /// has a time of day, the offsets add on top of it, and 24 hours or more roll into later
        /// days. Both offset columns must be boxed as short.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DateTime ReadStartDateTime(DataRow row)
        {
            DateTime dateTime = (DateTime)row[AppSettings.AppConfig.LookupStartDateColumn()];
            short hours = (short)row[AppSettings.AppConfig.LookupStartHourColumn()];
            short minutes = (short)row[AppSettings.AppConfig.LookupStartMinuteColumn()];
            dateTime = dateTime.AddHours(hours);
            dateTime = dateTime.AddMinutes(minutes);
            return dateTime;
        }
        /// <summary>
        /// Here the day-number column gives the repeat interval in days. In CreateMonthlyTrigger
        /// the same column gives the day of the month. The expiry is set one year from now but
        /// switched off by EnableExpireDate = false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Daily CreateDailyTrigger(DataRow row)
        {
            short repetitionDays = (short)row[AppSettings.AppConfig.LookupDayNumberColumn()];
            Daily dailyTrigger = (Daily)TriggerFactory.Instance.GetDailyTrigger(repetitionDays);
            dailyTrigger.StartDateTime = ReadStartDateTime(row);
            dailyTrigger.ExpireDateTime = DateTime.Now.AddYears(1);
            dailyTrigger.EnableExpireDate = false;
            return dailyTrigger;
        }
        /// <summary>
        /// Repeats every week (interval 1) on the days decoded by ReadWeekdays. The expiry is
        /// handled the same way as for daily triggers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Weekly CreateWeeklyTrigger(DataRow row)
        {
            Weekdays weekdays = ReadWeekdays(row);
            Weekly weeklyTrigger = (Weekly)TriggerFactory.Instance.GetWeeklyTrigger(weekdays, 1);
            weeklyTrigger.StartDateTime = ReadStartDateTime(row);
            weeklyTrigger.ExpireDateTime = DateTime.Now.AddYears(1);
            weeklyTrigger.EnableExpireDate = false;
            return weeklyTrigger;
        }
        /// <summary>
        /// Copies each day bit from the stored DaysOfTheWeek mask to the scheduler's Weekdays mask
        /// by name, so the result does not depend on the numeric values of either enum. The checks
        /// are ORed, so their order does not matter. A mask with no day bits gives an empty
        /// Weekdays value. The column must be boxed as a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Weekdays ReadWeekdays(DataRow row)
        {
            DaysOfTheWeek daysOfTheWeek = (DaysOfTheWeek)(short)row[AppSettings.AppConfig.LookupDaysOfWeekColumn()];
            Weekdays weekdays = (Weekdays)0;
            if (daysOfTheWeek.HasFlag(DaysOfTheWeek.Wednesday))
            {
                weekdays |= Weekdays.Wednesday;
            }
            if (daysOfTheWeek.HasFlag(DaysOfTheWeek.Thursday))
            {
                weekdays |= Weekdays.Thursday;
            }
            if (daysOfTheWeek.HasFlag(DaysOfTheWeek.Friday))
            {
                weekdays |= Weekdays.Friday;
            }
            if (daysOfTheWeek.HasFlag(DaysOfTheWeek.Saturday))
            {
                weekdays |= Weekdays.Saturday;
            }
            if (daysOfTheWeek.HasFlag(DaysOfTheWeek.Sunday))
            {
                weekdays |= Weekdays.Sunday;
            }
            if (daysOfTheWeek.HasFlag(DaysOfTheWeek.Tuesday))
            {
                weekdays |= Weekdays.Tuesday;
            }
            if (daysOfTheWeek.HasFlag(DaysOfTheWeek.Monday))
            {
                weekdays |= Weekdays.Monday;
            }
            return weekdays;
        }
        /// <summary>
        /// Built as a trigger that runs every day and repeats every intervalMinutes within a window
        /// of 23 h 59 min 50 s. That window is just under one day, so one day's repetitions end
        /// before the next daily start. Example: 15 in the column gives a run every 15 minutes from
        /// the stored start time through that day. The column must be boxed as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Daily CreateIntervalTrigger(DataRow row)
        {
            int intervalMinutes = (int)row[AppSettings.AppConfig.LookupIntervalMinutesColumn()];
            Daily dailyTrigger = (Daily)TriggerFactory.Instance.GetDailyTrigger(1);
            dailyTrigger.RepetitionDuration = new TimeSpan(0, 23, 59, 50);
            dailyTrigger.RepeatEveryNMinute = intervalMinutes;
            dailyTrigger.StartDateTime = ReadStartDateTime(row);
            dailyTrigger.ExpireDateTime = DateTime.Now.AddYears(1);
            dailyTrigger.EnableExpireDate = false;
            dailyTrigger.EnableRepeat = true;
            return dailyTrigger;
        }
        /// <summary>
        /// An interval of 60 minutes or more is labelled IntervalHours, and anything shorter is
        /// labelled IntervalMinutes. Example: 90 gives IntervalHours, 60 gives IntervalHours, and
        /// 45 gives IntervalMinutes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TransferProfiles.Schedules.ScheduleType GetIntervalScheduleType(Scheduler.Trigger trigger)
        {
            if (!IsHourlyInterval(trigger))
            {
                return TransferProfiles.Schedules.ScheduleType.IntervalMinutes;
            }
            return TransferProfiles.Schedules.ScheduleType.IntervalHours;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsHourlyInterval(Scheduler.Trigger trigger)
        {
            return trigger.RepeatEveryNMinute >= 60;
        }
        /// <summary>
        /// Uses the Days subtype, so the trigger runs on dayOfMonth in each month selected by
        /// ReadMonths. The week and weekday arguments are passed as FirstWeek and an empty weekday
        /// mask. The expiry is handled as for daily triggers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Monthly CreateMonthlyTrigger(DataRow row)
        {
            Months months = ReadMonths(row);
            short dayOfMonth = (short)row[AppSettings.AppConfig.LookupDayNumberColumn()];
            Monthly monthlyTrigger = (Monthly)TriggerFactory.Instance.GetMonthlyTrigger(months, MonthlySubtype.Days, dayOfMonth, Weeks.FirstWeek, (Weekdays)0);
            monthlyTrigger.StartDateTime = ReadStartDateTime(row);
            monthlyTrigger.ExpireDateTime = DateTime.Now.AddYears(1);
            monthlyTrigger.EnableExpireDate = false;
            return monthlyTrigger;
        }
        /// <summary>
        /// Same by-name bit copy as ReadWeekdays, with twelve checks, one for each month. No month
        /// bits gives an empty Months value. The column must be boxed as a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Months ReadMonths(DataRow row)
        {
            MonthsOfTheYear monthsOfTheYear = (MonthsOfTheYear)(short)row[AppSettings.AppConfig.LookupMonthsOfYearColumn()];
            Months months = (Months)0;
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.January))
            {
                months |= Months.January;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.February))
            {
                months |= Months.February;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.March))
            {
                months |= Months.March;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.April))
            {
                months |= Months.April;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.May))
            {
                months |= Months.May;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.June))
            {
                months |= Months.June;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.July))
            {
                months |= Months.July;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.August))
            {
                months |= Months.August;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.September))
            {
                months |= Months.September;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.October))
            {
                months |= Months.October;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.November))
            {
                months |= Months.November;
            }
            if (monthsOfTheYear.HasFlag(MonthsOfTheYear.December))
            {
                months |= Months.December;
            }
            return months;
        }
        /// <summary>
        /// Acts only when the run-as column is nonzero, because Convert.ToBoolean maps any nonzero
        /// short to true. Otherwise the user, password and logon settings are left as they are. The
        /// stored password is decrypted and checked against the current Windows user. If the check
        /// passes, the task may run without a logon; if it fails, that option is turned off and the
        /// password is blanked. On this path the user name is the account running the import, not a
        /// value from the row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplyRunAsSettings(Scheduler.Schedule schedulerSchedule, DataRow row)
        {
            bool runAsUser = Convert.ToBoolean((short)row[AppSettings.AppConfig.LookupRunAsUserColumn()]);
            if (!runAsUser)
            {
                return;
            }
            string password = ReadPassword(row);
            if (ValidateCredentials(password))
            {
                schedulerSchedule.RunEvenIfNotLoggedOn = true;
            }
            else
            {
                schedulerSchedule.RunEvenIfNotLoggedOn = false;
                password = string.Empty;
            }
            schedulerSchedule.UserName = GetCurrentUserName();
            schedulerSchedule.Password = password;
        }
        /// <summary>
        /// A DBNull password gives an empty string, and that empty string is still passed to the
        /// credential check. Any other value must be a string and goes through Decryptor before
        /// use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadPassword(DataRow row)
        {
            if (row[AppSettings.AppConfig.LookupRunAsPasswordColumn()] != DBNull.Value)
            {
                return new Decryptor().Decrypt((string)row[AppSettings.AppConfig.LookupRunAsPasswordColumn()]);
            }
            return string.Empty;
        }
        /// <summary>
        /// Passes the check to the scheduler library for the current Windows user. Its result
        /// decides between running without logon and the blanked-password case in
        /// ApplyRunAsSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ValidateCredentials(string password)
        {
            return Scheduler.Schedule.ValidateCurrentWinUserCredentials(password);
        }
        /// <summary>
        /// Joins the domain name and the user name of the running process, with a resource string
        /// between them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetCurrentUserName()
        {
            return Environment.UserDomainName + ResourceStrings.StringTable.GetString(1082) + Environment.UserName;
        }
        /// <summary>
        /// Nothing is read from the row: the start is now, and the expiry is one year after today's
        /// date with expiry switched off. ReadSchedules sets the name and the automated-transfer
        /// flag afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ApplicationStartupSchedule CreateStartupSchedule()
        {
            return new ApplicationStartupSchedule
            {
                EnableExpireDate = false,
                ExpireDate = DateTime.Now.Date.AddYears(1),
                StartDate = DateTime.Now
            };
        }
        /// <summary>
        /// Only exactly 1 turns automated transfer on. This is the opposite of IsFilterEnabled,
        /// where only 1 disables. The column must be boxed as a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsAutomatedTransferEnabled(DataRow row)
        {
            return (short)row[AppSettings.AppConfig.LookupIsAutomatedTransferColumn()] == 1;
        }
    }
}
