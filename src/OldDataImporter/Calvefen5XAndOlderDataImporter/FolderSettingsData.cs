/*
 * Pairs client settings for a left and a right folder, each with its own list of excluded item
 * names. All four properties start null.
 */
using FtpTransferCore.ClientSettings;
using System.Collections.Generic;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
	public class FolderSettingsData
	{
		public IClientSettings LeftFolderSettings { get; set; }
		public IClientSettings RightFolderSettings { get; set; }

		public List<string> LeftExcludedItemList { get; set; }
		public List<string> RightExcludedItemList { get; set; }
	}
}
