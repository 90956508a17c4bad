// Stand-in for the DSC instrument (a device): its running queue of procedures, the run of the
// procedure at its head (segment by segment, in simulated time), the run status values that follow
// the procedure state, and its notification log.
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.Instrument
{
    /// <summary>One entry of the instrument's notification log.</summary>
    public class InstrumentNotification
    {
        public InstrumentNotification(DateTime time, string level, string text)
        {
            Time = time;
            Level = level;
            Text = text;
        }

        /// <summary>When it was logged, in UTC.</summary>
        public DateTime Time { get; }

        /// <summary>Information, Warning or Error.</summary>
        public string Level { get; }

        /// <summary>What happened.</summary>
        public string Text { get; }
    }

    public partial class SimulatedInstrument
    {
        public const string Information = "Information";
        public const string Warning = "Warning";
        public const string Error = "Error";

        #region Running queue

        /// <summary>The procedures sent to run, in order (Procedure objects, or any object as a one-segment run); the head is the one running while a run is on.</summary>
        public List<object> RunningQueue { get; } = new List<object>();

        /// <summary>The procedures whose run was stopped before it completed, oldest first.</summary>
        public List<object> IncompleteRuns { get; } = new List<object>();

        /// <summary>The name of the value that holds the GUID of the procedure the queue runs.</summary>
        public const string ScheduledProcGuidName = "Instrument.Sequences.ExperimentQueue.ScheduledProcGuid";

        /// <summary>
        /// The GUID of the procedure the queue runs, as the host schedules it (held as the value
        /// <see cref="ScheduledProcGuidName"/>); segment commands for another GUID are refused.
        /// </summary>
        public string ScheduledProcedureGuid
        {
            get { return (GetValue(ScheduledProcGuidName, typeof(TAStringSet)) as TAStringSet)?.value; }
            set { SetValue(ScheduledProcGuidName, new TAStringSet(value)); }
        }

        /// <summary>How long one segment runs, in simulated seconds.</summary>
        public double SegmentSeconds { get; set; } = 60;

        /// <summary>True when the queue is to stop once the running procedure ends.</summary>
        public bool StopAfterCurrentRun { get; private set; }

        /// <summary>How long the running procedure has run, in simulated seconds (pauses not counted).</summary>
        public double RunSeconds { get; private set; }

        /// <summary>The procedure that is running or paused, or null.</summary>
        public object RunningProcedure => ProcedureState != ProcedureState.Idle && RunningQueue.Count > 0 ? RunningQueue[0] : null;

        /// <summary>Starts the procedure at the head of the queue; false when the instrument is not idle or the queue is empty.</summary>
        public bool Start()
        {
            if (!PoweredOn || ProcedureState != ProcedureState.Idle || RunningQueue.Count == 0)
            {
                return false;
            }
            StopAfterCurrentRun = false;
            BeginRun();
            return true;
        }

        /// <summary>Stops the running or paused procedure; it leaves the queue and the queue stops.</summary>
        public bool Stop()
        {
            if (ProcedureState == ProcedureState.Idle)
            {
                return false;
            }
            EndRun("stopped", false);
            return true;
        }

        public bool Pause()
        {
            if (ProcedureState != ProcedureState.Running)
            {
                return false;
            }
            ProcedureState = ProcedureState.Paused;
            Notify(Information, "Run paused");
            return true;
        }

        public bool Resume()
        {
            if (ProcedureState != ProcedureState.Paused)
            {
                return false;
            }
            ProcedureState = ProcedureState.Running;
            Notify(Information, "Run resumed");
            return true;
        }

        private void BeginRun()
        {
            // A queued Procedure brings its GUID and its segments; anything else runs as one segment.
            Procedure procedure = RunningQueue[0] as Procedure;
            if (!string.IsNullOrEmpty(procedure?.ProcedureGuid))
            {
                ScheduledProcedureGuid = procedure.ProcedureGuid;
            }
            RunSeconds = 0;
            Parameters.NumberOfSegments.value = Math.Max(1, procedure?.Test?.Segments?.List?.Count ?? 1);
            Parameters.SegmentNumber.value = 1;
            ProcedureState = ProcedureState.Running;
            Notify(Information, "Run started (" + RunningQueue.Count + " in the queue)");
        }

        /// <summary>
        /// Ends the run at the head of the queue: it leaves the queue (for the incomplete runs when it
        /// did not complete); the next one starts when
        /// <paramref name="continueQueue"/> and there is one, otherwise the instrument goes idle.
        /// An emptied queue ends the sequence: the cooler is switched off and the pans unloaded
        /// when the preferences say so.
        /// </summary>
        private void EndRun(string how, bool continueQueue)
        {
            if (how != "completed")
            {
                IncompleteRuns.Add(RunningQueue[0]);
            }
            RunningQueue.RemoveAt(0);
            Notify(Information, "Run " + how);
            if (continueQueue && RunningQueue.Count > 0)
            {
                BeginRun();
                return;
            }
            StopAfterCurrentRun = false;
            Parameters.SegmentNumber.value = 0;
            Parameters.NumberOfSegments.value = 0;
            RunSeconds = 0;
            ProcedureState = ProcedureState.Idle;
            if (RunningQueue.Count == 0)
            {
                if (!Bool(PreferencesPrefix + "LeaveCoolerOnAfterSequence"))
                {
                    Parameters.Event1State.value = false;
                    Parameters.LN2PumpState.value = false;
                }
                if (Bool(PreferencesPrefix + "AutoUnloadPansSequenceEnd") && Parameters.AutoSamplerDeviceEnable.value)
                {
                    Parameters.SamplePanNumber.value = 0;
                    Parameters.ReferencePanNumber.value = 0;
                }
                Notify(Information, "Sequence ended");
            }
        }

        /// <summary>Runs the procedure through its segments; past the last one the run completes.</summary>
        private void AdvanceRun(double seconds)
        {
            if (ProcedureState != ProcedureState.Running)
            {
                return;
            }
            RunSeconds += seconds;
            int segment = 1 + (int)(RunSeconds / SegmentSeconds);
            if (segment > Parameters.NumberOfSegments.value)
            {
                CompleteRun();
            }
            else
            {
                Parameters.SegmentNumber.value = segment;
            }
        }

        /// <summary>The running procedure has done its last segment: the queue goes on unless told to stop after it or not to advance.</summary>
        private void CompleteRun()
        {
            EndRun("completed", !StopAfterCurrentRun && Bool(PreferencesPrefix + "AutoAdvanceToNextRun"));
        }

        /// <summary>True when a segment command names the procedure that is running (or no procedure is scheduled by GUID).</summary>
        private bool IsRunningProcedure(string guid)
        {
            return ProcedureState != ProcedureState.Idle && RunningQueue.Count > 0 &&
                   (string.IsNullOrEmpty(ScheduledProcedureGuid) || string.Equals(guid, ScheduledProcedureGuid, StringComparison.OrdinalIgnoreCase));
        }

        partial void ProcedureStateChanged()
        {
            ProcedureState state = ProcedureState;
            string text = state == ProcedureState.Running ? "Running" :
                          state == ProcedureState.Paused ? "Paused" :
                          state == ProcedureState.Calibrating ? "Calibrating" : "Idle";
            Parameters.InstrumentMode.value = state == ProcedureState.Idle ? "Standby" : "Standard";
            if (state == ProcedureState.Idle)
            {
                TargetTemperature = Double(StandbyTempName);
            }
            Parameters.DataStorageState.value = state == ProcedureState.Running || state == ProcedureState.Paused;
            Parameters.StartButton.value = (int)(state == ProcedureState.Idle ? ProcedureButtonState.Enable : ProcedureButtonState.Disable);
            Parameters.ResumeButton.value = (int)(state == ProcedureState.Paused ? ProcedureButtonState.Enable : ProcedureButtonState.Disable);
            Parameters.InstrumentState.value = text;
            Parameters.ProcedureStatus.value = text;
        }

        #endregion

        #region Notifications

        /// <summary>The instrument's notification log, oldest first.</summary>
        public List<InstrumentNotification> Notifications { get; } = new List<InstrumentNotification>();

        /// <summary>Logs a notification now; warnings and errors also go into the instrument's list of errors and warnings.</summary>
        public void Notify(string level, string text)
        {
            Notifications.Add(new InstrumentNotification(DateTime.UtcNow, level, text));
            object set;
            if (level != Information && Values.TryGetValue(ErrorsAndWarningsName, out set) && set is TAListSet<string> list)
            {
                list.items = list.items.Concat(new[] { level + ": " + text }).ToArray();
            }
        }

        /// <summary>The notifications logged from <paramref name="start"/> to <paramref name="end"/> (UTC), newest first, at most <paramref name="limit"/> (0 for all).</summary>
        public List<InstrumentNotification> QueryNotifications(DateTime start, DateTime end, int limit)
        {
            IEnumerable<InstrumentNotification> found = Notifications.Where(n => n.Time >= start && n.Time <= end).Reverse();
            return (limit > 0 ? found.Take(limit) : found).ToList();
        }

        #endregion
    }
}
