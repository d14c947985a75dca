using System;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
	public class BackupFileCorruptedException : Exception
	{
	}
}
