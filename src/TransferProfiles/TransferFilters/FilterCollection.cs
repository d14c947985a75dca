/*
 * Groups the five filters of an automated profile. Each filter has its own IsEnabled switch, and
 * most also say whether matching files are kept or left out. A new collection has all five filters
 * null. Each filter's enums start at their first member: Include, Ignore, KiB, WildCards and
 * AnyTime.
 */
using System.Collections.Generic;

namespace TransferProfiles.TransferFilters
{
    public class FilterCollection
    {
        public FileTypeFilterSettings FileTypeFilterSettings { get; set; }

        public FileSizeFilterSettings FileSizeFilterSettings { get; set; }

        public FileNameFilterSettings FileNameFilterSettings { get; set; }

        public ModificationDateFilterSettings ModificationDateFilterSettings { get; set; }

        public ExcludeFilesAndFoldersFilterSettings ExcludeFilesAndFoldersFilterSettings { get; set; }
    }

    public class FileTypeFilterSettings
    {
        /// <summary>
        /// Both lists are made here and have no setter, so they are never null and are filled in
        /// place.
        /// </summary>
        public FileTypeFilterSettings()
        {
            IncludedExtensions = new List<string>();
            ExcludedExtensions = new List<string>();
        }

        public bool IsEnabled { get; set; }

        public List<string> IncludedExtensions { get; }

        public List<string> ExcludedExtensions { get; }
    }

    public class FileSizeFilterSettings
    {
        public bool IsEnabled { get; set; }

        public SelectionType SelectionType { get; set; }

        public FileSizeComparisonMode ComparisonMode { get; set; }

        /// <summary>
        /// Each limit is read together with its unit, so LowerLimit 5 with LowerLimitUnit MiB
        /// describes 5 MiB.
        /// </summary>
        public int LowerLimit { get; set; }

        public FileSizeUnit LowerLimitUnit { get; set; }

        public int UpperLimit { get; set; }

        public FileSizeUnit UpperLimitUnit { get; set; }
    }

    public class FileNameFilterSettings
    {
        public bool IsEnabled { get; set; }

        public SelectionType SelectionType { get; set; }

        public FileNameMatchingMode FileNameMatchingMode { get; set; }

        public string MatchText { get; set; }
    }

    public class ModificationDateFilterSettings
    {
        public bool IsEnabled { get; set; }

        public SelectionType SelectionType { get; set; }

        public DurationRange DurationRange { get; set; }

        public int NumberOfDays { get; set; }
    }

    public class ExcludeFilesAndFoldersFilterSettings
    {
        public bool IsEnabled { get; set; }

        public string LeftHomeDir { get; set; }

        public string RightHomeDir { get; set; }

        /// <summary>
        /// Unlike the file type lists, these have setters and no constructor, so they stay null
        /// until assigned.
        /// </summary>
        public List<string> ExcludedFilesAndFoldersOnLeft { get; set; }

        public List<string> ExcludedFilesAndFoldersOnRight { get; set; }
    }

    public enum SelectionType
    {
        Include,
        Exclude
    }

    public enum FileSizeComparisonMode
    {
        Ignore,
        Equal,
        GreaterThan,
        LessThan
    }

    public enum FileSizeUnit
    {
        KiB,
        MiB,
        GiB
    }

    public enum FileNameMatchingMode
    {
        WildCards,
        RegularExpression,
        EntireFilename,
        FilenameWithoutExtension
    }

    public enum DurationRange
    {
        AnyTime,
        LastXDays,
        OverXDays
    }
}
