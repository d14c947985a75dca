/*
 * Returns the names of the 5.x database's stored procedures, one literal per method; each call
 * takes no arguments and returns the same string.
 */
namespace StringResources
{
    /// <summary>
    /// The names of the 5.x database's stored procedures.
    /// </summary>
    internal static class StringTable
    {
        /// <summary>
        /// Each value is its method name without the Procedure suffix, in upper case with
        /// underscores between words, so a new entry can follow that pattern.
        /// </summary>
        public static string GetProfilesProcedure() { return "GET_PROFILES"; }
        public static string GetExcludedItemsProcedure() { return "GET_EXCLUDED_ITEMS"; }
        /// <summary>
        /// Four filter procedures follow, one for each filter kind: name, size, type and
        /// modification date.
        /// </summary>
        public static string GetFileNameFilterProcedure() { return "GET_FILE_NAME_FILTER"; }
        public static string GetFileSizeFilterProcedure() { return "GET_FILE_SIZE_FILTER"; }
        public static string GetFileTypeFilterProcedure() { return "GET_FILE_TYPE_FILTER"; }
        public static string GetClientSettingsProcedure() { return "GET_CLIENT_SETTINGS"; }
        public static string GetProxySettingsProcedure() { return "GET_PROXY_SETTINGS"; }
        public static string GetModificationDateFilterProcedure() { return "GET_MODIFICATION_DATE_FILTER"; }
        public static string GetAutomatedSettingsProcedure() { return "GET_AUTOMATED_SETTINGS"; }
        public static string GetSchedulesProcedure() { return "GET_SCHEDULES"; }
        public static string GetTransferModeProcedure() { return "GET_TRANSFER_MODE"; }
        public static string GetConnectionSettingsProcedure() { return "GET_CONNECTION_SETTINGS"; }
        public static string GetGeneralSettingsProcedure() { return "GET_GENERAL_SETTINGS"; }
    }
}
