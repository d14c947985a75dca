/*
 * Rebuilds a Firebird database from an old backup file into a fixed folder under the system temp
 * path, then loads transfer profiles from it. ReadAll first empties that folder, then calls
 * Restore, and only after a successful restore opens a persister factory on the restored file. The
 * factory is disposed in a finally block once ProfileLoader.LoadProfiles returns or throws.
 */
using System.Collections.Generic;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters;
using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters.Fbdb;
using ProfileImport;
using TransferProfiles;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
	public static class OldProfilesReader
	{
		/// <summary>
		/// This folder is computed once per process and shared by every call, so each call deletes
		/// what the previous call restored.
		/// </summary>
		private static readonly string _tempBackupDir;

		static OldProfilesReader()
		{
			_tempBackupDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "OldDataImporter");
		}

		public static IList<ITransferProfile> ReadAll(string fileNameToRestore)
		{
			// Despite its .fbk extension, this path is the target database that Restore creates,
			// not a backup.
			var tempBackupFileName = Path.Combine(_tempBackupDir, "Backup.fbk");

			if (Directory.Exists(_tempBackupDir))
				Directory.Delete(_tempBackupDir, true);
			Directory.CreateDirectory(_tempBackupDir);

			if (Restore(fileNameToRestore, tempBackupFileName))
			{
				IPersisterFactory oldPersisterFactory = FbdbFactory.GetInstance(tempBackupFileName);
				try
				{
					return ProfileLoader.LoadProfiles();
				}
				finally
				{
					oldPersisterFactory.Dispose();
				}
			}

			return new List<ITransferProfile>();
		}

		private static bool Restore(string backupFileName, string restoreToFileName)
		{
			string connectionString = FbdbFactory.GetConnectionString(restoreToFileName);

			try
			{
				FbRestore restore = new FbRestore();
				// FbRestoreFlags.Create builds a new database at the connection string's path from
				// this backup. Only FbException is wrapped as BackupFileCorruptedException; other
				// exceptions propagate unchanged.
				restore.BackupFiles.Add(new FbBackupFile(backupFileName, 2048));
				restore.Verbose = true;

				restore.PageSize = 4096;
				restore.Options = FbRestoreFlags.Create;
				restore.ConnectionString = connectionString;
				restore.Execute();
			}
			catch (FbException ex)
			{
				throw new BackupFileCorruptedException(ex);
			}

			return true;
		}

	}
}
