/*
 * Exception type that passes no message of its own, either bare or wrapping the exception that
 * caused it.
 */
using System;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
	public class BackupFileCorruptedException : Exception
	{
		public BackupFileCorruptedException()
		{
		}

		public BackupFileCorruptedException(Exception innerException)
			: base(null, innerException)
		{
		}
	}
}
