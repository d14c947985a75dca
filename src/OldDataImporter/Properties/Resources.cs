namespace OldDataImporter.Properties
{
    /// <summary>
    /// Markers for the encrypted 5.x password format; proxy passwords reuse the same per-byte
    /// delimiter.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// What an encrypted 5.x password starts with.
        /// </summary>
        public const string XORKeyForFormat = "$";

        /// <summary>
        /// What follows each byte of an encrypted 5.x password.
        /// </summary>
        public const string SecureKeyForFormat = "-";

        /// <summary>
        /// What follows each byte of an encrypted 5.x proxy password: the same delimiter.
        /// </summary>
        public const string SETTINGS_SPACE_DELIMITER = SecureKeyForFormat;
    }
}
