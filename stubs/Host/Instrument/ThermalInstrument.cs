// Stand-in for the host program's thermal instrument base (CalroVex.ThermalGeneral.ThermalInstrument):
// what every thermal instrument plug-in inherits: its start-up data, run state, status value hooks, the
// virtual members the host calls, and the results-manager calibration transformations.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    /// <summary>The run state of the instrument, ordered from idle through running to the idle outcomes.</summary>
    public enum RunState
    {
        Idling,
        IdlingSuccess,
        Running,
        Pausing,
        Paused,
        Stopping,
        IdlingStopped,
        IdlingIncomplete,
    }

    public partial class RunStateEventArgs
    {
        public RunStateEventArgs(RunState oldRunState, RunState newRunState)
        {
            OldRunState = oldRunState;
            NewRunState = newRunState;
        }

        public RunState OldRunState { get; }
        public RunState NewRunState { get; }
    }

    public abstract partial class ThermalInstrument : IInstrument, IThermalInstrument, IOwnerDrawInstrument
    {
        private RunState runState = RunState.Idling;

        /// <summary>The run document, made by the instrument when it creates its experiment documents.</summary>
        protected ThermalRunDoc runDoc;

        public InstStartupInfo Startup { get; set; }

        /// <summary>The instrument type of the access type the instrument was connected with (the NG DSC family's is DSC).</summary>
        public InstrumentType InstrumentType => Startup?.InstType == nameof(InstrumentType.ThermalNG_DSC) ? InstrumentType.DSC : InstrumentType.Unknown;

        public event EventHandler<RunStateEventArgs> RunStateChanged;

        /// <summary>The run state; a change raises <see cref="RunStateChanged"/>.</summary>
        public RunState RunState
        {
            get { return runState; }
            set
            {
                RunState old = runState;
                runState = value;
                if (old != value)
                {
                    RunStateChanged?.Invoke(this, new RunStateEventArgs(old, value));
                }
            }
        }

        public bool IsRunning => RunState == RunState.Running || RunState == RunState.Pausing || RunState == RunState.Paused;

        public bool LastRunSucceeded { get; set; }

        public IStatusBarLabel StatusbarStatusLabel { get; set; }

        public IStatusBarProgress StatusbarProgress { get; set; }

        public HistoryInfoToolWindow HistoryToolWindow { get; set; }

        /// <summary>
        /// Hooks the status value (or real-time signal) of that name: a change calls the instrument's public
        /// OnInstrumentStatusValueChanged overload for the value's type where it has one, and SetStatusValue,
        /// which refreshes the value's panel.
        /// </summary>
        protected void HookupStatusValueChangedEvent(string name)
        {
            object set = iiAccessor.GetStatusObject(name);
            TADataSet<double> signal;
            if (set == null && Instrument.SimulatedInstrument.Current.Signals.TryGetValue(name, out signal))
            {
                set = signal;
            }
            EventInfo valueChanged = set?.GetType().GetEvent("ValueChanged");
            if (valueChanged == null)
            {
                return;
            }
            Type argsType = valueChanged.EventHandlerType.GetMethod("Invoke").GetParameters()[1].ParameterType;
            MethodInfo target = GetType().GetMethod("OnInstrumentStatusValueChanged", new[] { typeof(object), argsType });
            Delegate forward = Delegate.CreateDelegate(valueChanged.EventHandlerType, new StatusForwarder(this, name), typeof(StatusForwarder).GetMethod("Forward").MakeGenericMethod(argsType));
            foreach (Delegate handler in target != null ? new[] { Delegate.CreateDelegate(valueChanged.EventHandlerType, this, target), forward } : new[] { forward })
            {
                valueChanged.RemoveEventHandler(set, handler);
                valueChanged.AddEventHandler(set, handler);
            }
            // The value the instrument has now is shown at once.
            SetStatusValue(name);
        }

        private class StatusForwarder
        {
            private readonly ThermalInstrument instrument;
            private readonly string name;

            public StatusForwarder(ThermalInstrument instrument, string name)
            {
                this.instrument = instrument;
                this.name = name;
            }

            public void Forward<T>(object sender, T e)
            {
                instrument.SetStatusValue(name);
            }

            public override bool Equals(object obj)
            {
                return obj is StatusForwarder f && f.instrument == instrument && f.name == name;
            }

            public override int GetHashCode()
            {
                return name.GetHashCode();
            }
        }

        /// <summary>The host's automation interface: loads a sequence file into the instrument and runs it.</summary>
        public void AutomationLoadAndRun(string fileName)
        {
            AutomationLoadAndRunSequence(fileName);
        }

        /// <summary>Resumes a paused run.</summary>
        protected void ResumeTest()
        {
            Instrument.SimulatedInstrument.Current.Call("Instrument.Sequences.ExperimentQueue.Resume", null, TACommandType.TACommandType_SetMethod, null);
        }

        #region Virtual members the plug-in overrides

        protected virtual void SetStatusValue(string itemName) { }
        public virtual IAppViewFactory AppViewFactory => null;
        public virtual bool CanCreateExperiments => false;
        public virtual bool CanRun => false;
        public virtual void CloseConnection() { }
        public virtual string ConnectionPoint => string.Empty;
        public virtual ResultsFile CreateExperiment() { return null; }
        public virtual object GetUIRequest() { return null; }
        public virtual string InstrumentTypeName => string.Empty;
        public virtual iiAccessor Accessor { get; set; }
        public virtual TAMethodForm MethodForm => null;
        public virtual DictionarySr<string, SampleStandardItem> StandardsItems => null;
        public virtual void LoadPostAdvancedForm(Panel container) { }
        public virtual void GetAllPostAdvancedData(iiAccessor accessor) { }
        public virtual void ClearAllPostAdvancedData() { }
        public virtual void ValidateAndSaveAllPostAdvancedControls() { }
        public virtual void LoadUserStandards() { }
        public virtual bool HandleCmd(string command, string options) { return false; }
        public virtual bool HandleCmd(MenuItemWrapper mi) { return false; }
        public virtual bool TweakMenuItem(MenuItemWrapper mi) { return false; }
        public virtual bool CanCloseToolWindow(IDockCntrl control) { return true; }
        public virtual bool HandlesToolWindow(string key) { return false; }
        public virtual IDockCntrl CreateToolWindow(string key) { return null; }
        public virtual bool ShouldRestoreToolWindow(string key) { return false; }
        public virtual object CreateInstrumentObject(Control parentControl, string nameOfObject, out Type retType, object[] arguments) { retType = null; return null; }
        public virtual object GetObjectProperty(object obj, Type objType, string propertyName, out Type propertyType) { propertyType = null; return null; }
        public virtual List<NotifyRecord> QueryNotificationsToStream(DateTime timeStart, DateTime timeEnd, int limit, string filter) { return new List<NotifyRecord>(); }
        public virtual ReadOnlyCollection<PaneContents> GetPanes() { return new ReadOnlyCollection<PaneContents>(new List<PaneContents>()); }
        public virtual RealTimePanes GetVisiblePanes() { return null; }
        public virtual Panel CalibrationFilePanel => null;
        public virtual void SetInstrumentVariablePreferences(IVariablePreferences preferences) { }
        public virtual ILimitsPool Limits => null;
        public virtual void ProcedureScalarChanged(ScalarBucket scalarBucket, Guid scalarId, int scalarIndex) { }
        public virtual void OnFileLoaded(IResultsDoc document) { }
        public virtual IResultsXmlExporter GetResultsExporter() { return null; }
        public virtual bool SupportsIUPACSchema => false;
        public virtual List<Guid> AllowedVariablesForImport => new List<Guid>();
        public virtual ResultsFile CreateResultsFileForImport() { return null; }
        public virtual void SetProcedureAndRampTypeForImport(ResultsZone step, List<Guid> variables) { }
        protected virtual void AutomationLoadAndRunSequence(string fileName) { }

        #endregion
    }

    /// <summary>An instrument that draws its own objects (forms, panels) into the host.</summary>
    public partial interface IOwnerDrawInstrument
    {
    }
}
