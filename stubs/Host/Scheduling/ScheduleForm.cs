// Stand-in for the host program's schedule (CalroVex.ThermalGeneral.Scheduling.ScheduleForm): the list of
// procedure sequences put on the instrument's schedule, each with the time it was scheduled.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalroVex.ThermalGeneral.Scheduling
{
    /// <summary>A sequence of procedures on the schedule.</summary>
    public class ScheduledSequence
    {
        public ScheduledSequence(List<object> procedures, DateTime scheduledAt)
        {
            Procedures = procedures;
            ScheduledAt = scheduledAt;
        }

        public List<object> Procedures { get; }

        public DateTime ScheduledAt { get; }
    }

    /// <summary>The schedule window; its static part keeps the sequences scheduled.</summary>
    public class ScheduleForm : Form
    {
        /// <summary>The sequences scheduled, in order.</summary>
        public static List<ScheduledSequence> Scheduled { get; } = new List<ScheduledSequence>();

        /// <summary>Puts a sequence of procedures on the schedule; an empty list schedules nothing.</summary>
        public static void ScheduleSequence(List<object> procedures)
        {
            if (procedures == null || procedures.Count == 0)
            {
                return;
            }
            Scheduled.Add(new ScheduledSequence(new List<object>(procedures), DateTime.Now));
        }
    }
}
