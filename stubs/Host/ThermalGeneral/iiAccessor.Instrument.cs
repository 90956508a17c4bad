// Stand-in for the host program's instrument accessor (CalroVex.ThermalGeneral.iiAccessor), the part the
// instrument class uses: the real-time signal block, the run state, the live data, the experiment
// automation calls and the host navigation, all against the simulated instrument.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalroVex.Instrument;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    /// <summary>A list whose Contains gives the index of the item of that name, or -1.</summary>
    public class TAList<T> : List<T> where T : INamedItem
    {
        public int Contains(string name)
        {
            return FindIndex(item => item.ItemName == name);
        }
    }

    public interface INamedItem
    {
        string ItemName { get; }
    }

    /// <summary>A real-time signal of the instrument: its name and its value set.</summary>
    public class RealTimeSignal : INamedItem
    {
        public RealTimeSignal(string name, TADataSet<double> data)
        {
            signalName = name;
            Data = data;
        }

        public string signalName;

        public TADataSet<double> Data { get; }

        public string ItemName => signalName;
    }

    /// <summary>The instrument's real-time signals.</summary>
    public class RealTimeBlock
    {
        /// <summary>The signals; a public field, as the control panel finds it by reflection.</summary>
        public TAList<RealTimeSignal> SignalList = new TAList<RealTimeSignal>();
    }

    /// <summary>The data file the instrument stores now.</summary>
    public class LiveDataInfo
    {
        public string ResulvedDataFileName { get; set; }
    }

    public partial class iiAccessor
    {
        private RealTimeBlock realTimeBlock;

        /// <summary>The status block of the instrument, once its status values have been read.</summary>
        public static object StatusBlock => SimulatedInstrument.Current.StatusBlock;

        /// <summary>The live data file, while one is stored.</summary>
        public static LiveDataInfo LiveData { get; set; }

        /// <summary>Whether the live procedure is the last of the running queue.</summary>
        public static bool IsLiveProcedureLastGuid { get; set; }

        /// <summary>Procedures queued by an automatic calibration.</summary>
        public static List<object> autoCalProcList { get; } = new List<object>();

        /// <summary>The procedure the instrument runs now (the running queue's scheduled procedure).</summary>
        public string ScheduledProcGuid => Convert.ToString(SimulatedInstrument.Current.GetValue("Instrument.Sequences.ExperimentQueue.ScheduledProcGuid", typeof(TAStringSet)));

        /// <summary>The instrument's real-time signals, as one block.</summary>
        public RealTimeBlock RealTimeBlock
        {
            get
            {
                if (realTimeBlock == null && IsInstAccessor())
                {
                    realTimeBlock = new RealTimeBlock();
                    foreach (KeyValuePair<string, TADataSet<double>> signal in SimulatedInstrument.Current.Signals)
                    {
                        realTimeBlock.SignalList.Add(new RealTimeSignal(signal.Key, signal.Value));
                    }
                }
                return realTimeBlock;
            }
        }

        public bool IsAutoSamplerConnected => IsInstAccessor() && GetStatusObject("AutoSamplerDeviceEnable") != null;

        public double GetRealTimeValue(string signalName)
        {
            TADataSet<double> signal;
            return SimulatedInstrument.Current.Signals.TryGetValue(signalName, out signal) ? signal.value : double.NaN;
        }

        /// <summary>Reads the instrument's status values; they are the simulated instrument's own objects.</summary>
        public void GetStatusBlockFromInstrument(InstStartupInfo si)
        {
            SimulatedInstrument.Current.Call("Instrument.StatusBlock", null, TACommandType.Get, null);
        }

        /// <summary>The run state the instrument's procedure status stands for.</summary>
        public static RunState GetTrioRunState()
        {
            switch (SimulatedInstrument.Current.ProcedureState)
            {
                case ProcedureState.Running:
                case ProcedureState.Calibrating:
                    return RunState.Running;
                case ProcedureState.Paused:
                    return RunState.Paused;
                default:
                    return RunState.Idling;
            }
        }

        /// <summary>Tells the instrument the user level of this connection.</summary>
        public static void SetInstrumentUserLevel(InstStartupInfo si)
        {
            SimulatedInstrument.Current.SetValue("Instrument.UserLevel", new TAIntSet(si.UserLevel));
        }

        public static string GetGuardianTmpFileName(string fileName)
        {
            return fileName + ".guardian.tmp";
        }

        /// <summary>Sends the pending edits of the selected procedure to the instrument.</summary>
        public static void ApplyProcedureChanges()
        {
        }

        /// <summary>The accessor whose table view is shown: the instrument's running queue or the design view.</summary>
        public static iiAccessor GetAccessorWithActiveTableView()
        {
            iiAccessor inst = GetInstAccessor();
            if (inst?.LinkedTableView != null && inst.LinkedTableView.Visible)
            {
                return inst;
            }
            iiAccessor design = GetDesignAccessor(null);
            return design?.LinkedTableView != null && design.LinkedTableView.Visible ? design : null;
        }

        public static void ShowHideProcedureToolbarButtons(Control view, string sequenceGuid)
        {
        }

        /// <summary>The window that shows a document in the host (the tab that holds its view), or null.</summary>
        public static object FindDocumentWindow(IAppDoc doc)
        {
            return DocumentView(doc) is Control control ? control.Parent : null;
        }

        /// <summary>The view a document shows (its ActivePhysicalView), or null.</summary>
        internal static object DocumentView(IAppDoc doc)
        {
            return doc?.GetType().GetProperty("ActivePhysicalView")?.GetValue(doc);
        }

        /// <summary>The navigation context of the host the user is taken to.</summary>
        public static string NavigationContext { get; private set; }

        public static void ShowNavigationContext(string context)
        {
            NavigationContext = context;
        }

        /// <summary>Puts the instrument's calibration set into a sequence's procedures.</summary>
        public static void SetCalibrationSetInSequence(object sequence, iiAccessor accessor)
        {
        }

        /// <summary>Runs the daily maintenance check program, which the simulated instrument does not have.</summary>
        public static void RunTADmc(Form owner, InstStartupInfo si)
        {
        }

        /// <summary>Hooks the host's navigation bar so that the accessor follows the selected context.</summary>
        public void HookAppNavigationBarSelectionChangeEvent()
        {
        }

        /// <summary>The notifications of the instrument in the time range, newest last, at most <paramref name="limit"/> (0: all).</summary>
        public List<NotifyRecord> QueryNotifications(ref DateTime timeStart, ref DateTime timeEnd, int limit, string filter)
        {
            DateTime start = timeStart, end = timeEnd;
            List<NotifyRecord> records = SimulatedInstrument.Current.Notifications
                .Where(n => n.Time >= start && n.Time <= end && (string.IsNullOrEmpty(filter) || n.Text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0))
                .Select(n => new NotifyRecord { Time = n.Time, Level = n.Level, Message = n.Text })
                .ToList();
            return limit > 0 ? records.Skip(Math.Max(0, records.Count - limit)).ToList() : records;
        }
    }
}
