/*
 * Holds application-wide preferences: password display, startup and tray behaviour, and where the
 * temporary working folder is created.
 */
using System.IO;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
	/// <summary>
	/// * domain class
	/// </summary>
	public class GeneralAppSettings
	{
		public bool ShowPassword { get; set; }
		public string ParentFolderOfTempWorkingFolder { get; set; }
		
		public bool LaunchOnWindowsStart { get; set; }
		public bool OnLaunchMinimizeAppInSysTray { get; set; }
		public bool OnCloseMinimizeAppInSysTray { get; set; }

		public GeneralAppSettings()
		{
			// Starts from the current user's system temp path, so a new instance has a usable
			// folder.
			ParentFolderOfTempWorkingFolder = Path.GetTempPath();
		}
	}
}
