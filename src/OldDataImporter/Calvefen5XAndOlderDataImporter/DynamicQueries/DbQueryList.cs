namespace OldDataImporter.Calvefen5XAndOlderDataImporter.DynamicQueries
{
    /// <summary>
    /// Fixed names matched against 5.x database values and the registry. Changing them stops
    /// existing values from matching.
    /// </summary>
    internal static class DbQueryList
    {
        /// <summary>
        /// What a 5.x database holds as the temporary folder when the system's one is meant.
        /// </summary>
        public const string TempFolderNode = "TempFolder";

        /// <summary>
        /// The registry key of the programs that start with Windows.
        /// </summary>
        public const string RunPath = @"Software\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// The name that 5.x writes under <see cref="RunPath"/>.
        /// </summary>
        public const string StartupAppName = "SystemCentre";
    }
}
