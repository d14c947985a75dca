/*
 * Looks up the importer's messages by number in a fixed table, built once when the class is first
 * used.
 */
using System.Collections.Generic;

namespace ResourceStrings
{
    /// <summary>
    /// The messages of the 5.x importer, by number.
    /// </summary>
    internal static class StringTable
    {
        static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            { 732, "The selection type of a filter is unknown." },
            { 778, "The file size comparison mode of a filter is unknown." },
            { 872, "The file name matching mode of a filter is unknown." },
            { 962, "The modification date range of a filter is unknown." },
            { 1054, "The type of a schedule is unknown." },
            { 1082, "\\" }
        };

        /// <summary>
        /// An id that is not in the table makes the indexer throw KeyNotFoundException instead of
        /// returning null.
        /// </summary>
        public static string GetString(int id)
        {
            return strings[id];
        }
    }
}
