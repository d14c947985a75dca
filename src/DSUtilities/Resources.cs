namespace DSUtilities
{
    /// <summary>
    /// Shared string constants for the FTP import code.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The user name and password that stand for an anonymous FTP account.
        /// </summary>
        public const string Anonymous = "anonymous";
    }
}
