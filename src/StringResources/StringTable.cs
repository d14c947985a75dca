namespace StringResources
{
    /// <summary>
    /// The names of the 5.x database's stored procedures.
    /// </summary>
    internal static class StringTable
    {
        public static string GetText5706() { return "GET_PROFILES"; }
        public static string GetText5868() { return "GET_EXCLUDED_ITEMS"; }
        public static string GetText5912() { return "GET_FILE_NAME_FILTER"; }
        public static string GetText5962() { return "GET_FILE_SIZE_FILTER"; }
        public static string GetText6002() { return "GET_FILE_TYPE_FILTER"; }
        public static string GetText6052() { return "GET_CLIENT_SETTINGS"; }
        public static string GetText6082() { return "GET_PROXY_SETTINGS"; }
        public static string GetText6134() { return "GET_MODIFICATION_DATE_FILTER"; }
        public static string GetText6258() { return "GET_AUTOMATED_SETTINGS"; }
        public static string GetText6690() { return "GET_SCHEDULES"; }
        public static string GetText6748() { return "GET_TRANSFER_MODE"; }
        public static string GetText6806() { return "GET_CONNECTION_SETTINGS"; }
        public static string GetText6860() { return "GET_GENERAL_SETTINGS"; }
    }
}
