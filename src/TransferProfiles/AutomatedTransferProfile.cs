/*
 * Adds what an automated transfer needs to the base profile: rule settings, conflict resolution,
 * filters, both old and new report settings, and a list of schedules. The settings properties stay
 * null until a caller sets them, and FileConflictResolution starts at LeftNewer. Schedules grows
 * only through AddSchedule, because the property hands the list out as a read-only sequence.
 */
using System.Collections.Generic;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.TransferRequest;
using TransferProfiles.Schedules;
using TransferProfiles.TransferFilters;

namespace TransferProfiles
{
    public class AutomatedTransferProfile : TransferProfile, IAutomatedTransferProfile
    {
        /// <summary>
        /// The list is created with the profile, so Schedules is empty rather than null.
        /// AddSchedule keeps duplicates and nulls as given.
        /// </summary>
        readonly List<ITransferSchedule> schedules = new List<ITransferSchedule>();

        public AutomatedTransferProfile(string name, IClientSettings leftFileManagerSettings, IClientSettings rightFileManagerSettings)
            : base(name, leftFileManagerSettings, rightFileManagerSettings)
        {
        }

        public AutomatedTransferSettings AutomatedTransferSettings { get; set; }

        public FileConflictResolution FileConflictResolution { get; set; }

        public FilterCollection FilterCollection { get; set; }

        public TransferReportSettings TransferReportSettings { get; set; }

        public TransferReportSettingsNew TransferReportSettingsNew { get; set; }

        public IEnumerable<ITransferSchedule> Schedules
        {
            get { return schedules; }
        }

        public void AddSchedule(ITransferSchedule schedule)
        {
            schedules.Add(schedule);
        }
    }
}
