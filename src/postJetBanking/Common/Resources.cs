namespace postJetBanking.Common
{
    /// <summary>
    /// The resources that the 5.x proxy settings persister reads.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// What follows each byte of an encrypted password.
        /// </summary>
        public const string SETTINGS_SPACE_DELIMITER = "-";
    }
}
