using System.Collections.Generic;

namespace Scheduler
{
    /// <summary>
    /// A scheduled task: its triggers and the account it runs as.
    /// </summary>
    public partial class Schedule
    {
        public Schedule()
        {
            Triggers = new List<Trigger>();
        }

        public List<Trigger> Triggers { get; }

        public bool RunEvenIfNotLoggedOn { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
