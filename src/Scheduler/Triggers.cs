/*
 * Models when a schedule runs. Trigger holds the start, an optional expiry and an optional
 * repetition, and it also serves as the one-time trigger. Daily, Weekly and Monthly add their own
 * recurrence fields. TriggerFactory, a stateless singleton, builds each kind with its recurrence
 * values filled and leaves the base fields at their defaults for the caller to set. Weekdays and
 * Months are bit flags, so one trigger can name several days or months.
 */
using System;

namespace Scheduler
{
    /// <summary>
    /// When a schedule runs: a one-time trigger, and the base of the repeating ones.
    /// </summary>
    public class Trigger
    {
        public DateTime StartDateTime { get; set; }

        public DateTime ExpireDateTime { get; set; }

        public bool EnableExpireDate { get; set; }

        public bool EnableRepeat { get; set; }

        public int RepeatEveryNMinute { get; set; }

        public TimeSpan RepetitionDuration { get; set; }
    }

    public class Daily : Trigger
    {
        public short RepeatEveryNDays { get; set; }
    }

    public class Weekly : Trigger
    {
        public Weekdays Weekdays { get; set; }

        public short RepeatEveryNWeeks { get; set; }
    }

    public class Monthly : Trigger
    {
        public Months Months { get; set; }

        public MonthlySubtype MonthlySubtype { get; set; }

        public short DayOfMonth { get; set; }

        public Weeks Weeks { get; set; }

        public Weekdays Weekdays { get; set; }
    }

    public sealed class TriggerFactory
    {
        public static readonly TriggerFactory Instance = new TriggerFactory();

        TriggerFactory()
        {
        }

        /// <summary>
        /// A one-time trigger is a plain Trigger, so it is told apart from the others only by being
        /// none of the subclasses.
        /// </summary>
        public Trigger GetOnetimeTrigger()
        {
            return new Trigger();
        }

        /// <summary>
        /// Every factory method returns the base type, so callers must cast to Daily, Weekly or
        /// Monthly to read the recurrence values back.
        /// </summary>
        public Trigger GetDailyTrigger(short repeatEveryNDays)
        {
            return new Daily { RepeatEveryNDays = repeatEveryNDays };
        }

        public Trigger GetWeeklyTrigger(Weekdays weekdays, short repeatEveryNWeeks)
        {
            return new Weekly { Weekdays = weekdays, RepeatEveryNWeeks = repeatEveryNWeeks };
        }

        public Trigger GetMonthlyTrigger(Months months, MonthlySubtype monthlySubtype, short dayOfMonth, Weeks weeks, Weekdays weekdays)
        {
            return new Monthly { Months = months, MonthlySubtype = monthlySubtype, DayOfMonth = dayOfMonth, Weeks = weeks, Weekdays = weekdays };
        }
    }

    /// <summary>
    /// Each day is its own bit: Monday | Friday is 1 + 16 = 17, and all seven days together make
    /// 127.
    /// </summary>
    [Flags]
    public enum Weekdays
    {
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64
    }

    /// <summary>
    /// Each month is its own bit: January | December is 1 + 2048 = 2049, and all twelve together
    /// make 4095.
    /// </summary>
    [Flags]
    public enum Months
    {
        January = 1,
        February = 2,
        March = 4,
        April = 8,
        May = 16,
        June = 32,
        July = 64,
        August = 128,
        September = 256,
        October = 512,
        November = 1024,
        December = 2048
    }

    /// <summary>
    /// Days is the only subtype and, being 0, also the default.
    /// </summary>
    public enum MonthlySubtype
    {
        Days
    }

    public enum Weeks
    {
        FirstWeek
    }
}
