using System;

namespace TransferProfiles.Schedules
{
    public interface ITransferSchedule
    {
        string Name { get; set; }

        bool IsToPerformAutomatedTransfer { get; set; }
    }

    /// <summary>
    /// A schedule that runs through a Windows task and its triggers.
    /// </summary>
    public class WindowsTaskSchedule : Scheduler.Schedule, ITransferSchedule
    {
        public string Name { get; set; }

        public bool IsToPerformAutomatedTransfer { get; set; }

        public ScheduleType ScheduleType { get; set; }
    }

    /// <summary>
    /// A schedule that runs when the application starts.
    /// </summary>
    public class ApplicationStartupSchedule : ITransferSchedule
    {
        public string Name { get; set; }

        public bool IsToPerformAutomatedTransfer { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime ExpireDate { get; set; }

        public bool EnableExpireDate { get; set; }
    }

    public enum ScheduleType
    {
        Onetime,
        Daily,
        Weekly,
        Monthly,
        IntervalMinutes,
        IntervalHours
    }
}
