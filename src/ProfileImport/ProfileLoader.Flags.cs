using System;

namespace ProfileImport
{
    internal static partial class ProfileLoader
    {
        /// <summary>
        /// The transfer rule and after-transfer actions of a 5.x automated profile, as stored.
        /// </summary>
        [Flags]
        internal enum AutomatedRuleFlags
        {
            LeftToRight = 1,
            RightToLeft = 2,
            DeleteUniqueFromLeft = 4,
            DeleteUniqueFromRight = 8,
            MoveAfterTransferFromLeft = 16,
            DeleteAfterTransferFromLeft = 32,
            MoveAfterTransferFromRight = 64,
            DeleteAfterTransferFromRight = 128
        }

        /// <summary>
        /// The conflict resolution of a 5.x automated profile, as stored.
        /// </summary>
        internal enum ConflictFlags
        {
            LeftNewer = 1,
            LeftOlder = 2,
            RightNewer = 3,
            RightOlder = 4,
            LeftAlways = 5,
            RightAlways = 6
        }

        /// <summary>
        /// The kind of a 5.x schedule, as stored.
        /// </summary>
        internal enum ScheduleKind
        {
            OneTime = 1,
            Daily = 2,
            Weekly = 3,
            Monthly = 4,
            Interval = 5,
            ApplicationStartup = 6
        }
    }
}
