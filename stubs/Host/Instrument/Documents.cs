// Stand-in for the host program's instrument documents, views and forms (CalroVex.ThermalGeneral,
// CalroVex.ThermalGeneral.ExperimentHistory, CalroVex.ThermalCommonUI.Views): the run, table and
// schedule documents with their tabs, the sequence, running-method, real-time signals and history
// forms, the tool windows and the thermal view factory. Each is a plain form or control with the
// members the plug-in calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    /// <summary>A document of an instrument whose view the host makes when it is first shown.</summary>
    public abstract class ThermalInstrumentDoc : IAppDocMain
    {
        public Guid Id { get; } = Guid.NewGuid();

        private IDocTab view;

        protected ThermalInstrumentDoc(ThermalInstrument instrument)
        {
            Instrument = instrument;
        }

        public ThermalInstrument Instrument { get; }

        public string FileName { get; set; }

        public Image TabImage { get; set; }

        /// <summary>The document's view, made at first use.</summary>
        public IDocTab ActivePhysicalView => view ?? (view = CreateView());

        protected abstract IDocTab CreateView();
    }

    /// <summary>The run document: its view holds the experiment form.</summary>
    public class ThermalRunDoc : ThermalInstrumentDoc
    {
        public ThermalRunDoc(ThermalInstrument instrument) : base(instrument)
        {
        }

        protected override IDocTab CreateView()
        {
            ThermalRunTab tab = new ThermalRunTab { Dock = DockStyle.Fill };
            Type retType;
            tab.ViewObject = Instrument.CreateInstrumentObject(tab, "NGExperimentForm", out retType, null);
            return tab;
        }
    }

    /// <summary>A table document: the design view or the running queue.</summary>
    public class ThermalTableDoc : ThermalInstrumentDoc
    {
        public enum TableViewType { Design, RunningQueue }

        public ThermalTableDoc(ThermalInstrument instrument, TableViewType tableViewType) : base(instrument)
        {
            ViewType = tableViewType;
        }

        public TableViewType ViewType { get; }

        /// <summary>Whether the table may load its rows.</summary>
        public bool AllowLoadTableRows { get; set; }

        protected override IDocTab CreateView()
        {
            iiAccessor accessor = ViewType == TableViewType.Design
                ? iiAccessor.GetDesignAccessor(Instrument.Startup)
                : iiAccessor.GetInstAccessor(Instrument.Startup);
            ThermalTableTab tab = new ThermalTableTab { Dock = DockStyle.Fill };
            TATableViewForm form = new TATableViewForm { Accessor = accessor, TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill, Visible = true };
            tab.Controls.Add(form);
            tab.ViewObject = form;
            return tab;
        }
    }

    /// <summary>The schedule document.</summary>
    public class ThermalScheduleDoc : ThermalInstrumentDoc
    {
        public ThermalScheduleDoc(ThermalInstrument instrument) : base(instrument)
        {
        }

        protected override IDocTab CreateView()
        {
            return new DocTabBase { Dock = DockStyle.Fill };
        }
    }

    /// <summary>The tab of the run document.</summary>
    public class ThermalRunTab : DocTabBase
    {
        public object ViewObject { get; set; }
    }

    /// <summary>The tab of a table document.</summary>
    public class ThermalTableTab : DocTabBase
    {
        public object ViewObject { get; set; }
    }

    /// <summary>A list of a sequence's procedures.</summary>
    public class TAProcedureListForm : Form
    {
        public ListView LvProcedures { get; } = new ListView { Dock = DockStyle.Fill, View = View.Details };

        public TAProcedureListForm()
        {
            Controls.Add(LvProcedures);
        }
    }

    /// <summary>
    /// The sequence view: a list of the instrument's sequences (running queue, incomplete runs) and the
    /// design sequences; choosing one selects it.
    /// </summary>
    public class TASequenceViewForm : Form
    {
        private readonly iiAccessor accessor;
        private readonly ListView sequences = new ListView { Dock = DockStyle.Fill, View = View.List, MultiSelect = false, HideSelection = false };
        private string selectedGuid;

        public static Dictionary<string, TAProcedureListForm> DicSequenceForms { get; } = new Dictionary<string, TAProcedureListForm>();

        public TASequenceViewForm(Control parent, iiAccessor accessor)
        {
            this.accessor = accessor;
            Text = "Sequences";
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            foreach (iiAccessor owner in Owners)
            {
                foreach (Sequence sequence in owner.Sequences.Sequences)
                {
                    sequences.Items.Add(new ListViewItem(sequence.Name) { Name = sequence.SequenceGuid });
                }
            }
            sequences.SelectedIndexChanged += (s, e) =>
            {
                if (sequences.SelectedItems.Count > 0 && sequences.SelectedItems[0].Name != selectedGuid)
                {
                    SelectProcedureForm(selectedGuid, sequences.SelectedItems[0].Name);
                }
            };
            Controls.Add(sequences);
            parent?.Controls.Add(this);
        }

        /// <summary>The accessors whose sequences the view lists: the instrument's, then the design view's.</summary>
        private IEnumerable<iiAccessor> Owners => new[] { accessor, iiAccessor.GetDesignAccessor(accessor?.Startup) }.Where(a => a != null);

        /// <summary>Raised with the accessor as sender when another procedure form is selected.</summary>
        public event EventHandler<GUIDChangedEventArgs> ProcFormChanged;

        /// <summary>Selects the sequence on the accessor that holds it and raises <see cref="ProcFormChanged"/> with that accessor.</summary>
        public void SelectProcedureForm(string previousGuid, string currentGuid)
        {
            iiAccessor owner = Owners.FirstOrDefault(a => a.Sequences.Find(currentGuid) != null) ?? accessor;
            owner.SelectedSequenceGuid = currentGuid;
            selectedGuid = currentGuid;
            ProcFormChanged?.Invoke(owner, new GUIDChangedEventArgs(previousGuid, currentGuid));
        }

        public void UpdateButtonStates(Control procedureList)
        {
            procedureList?.Refresh();
        }

        public static void UpdateProcedureListRunImages(string sequenceGuid)
        {
            TAProcedureListForm list;
            if (sequenceGuid != null && DicSequenceForms.TryGetValue(sequenceGuid, out list))
            {
                list.LvProcedures.Refresh();
            }
        }
    }

    /// <summary>The running method pane: the procedure that runs now.</summary>
    public class TARunningMethodForm : Form
    {
        private readonly iiAccessor accessor;
        private readonly Label state = new Label { Dock = DockStyle.Top, AutoSize = true };

        public TARunningMethodForm(Control parent, object owner, iiAccessor accessor)
        {
            this.accessor = accessor;
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            Controls.Add(state);
            parent?.Controls.Add(this);
            UpdateRunningState();
        }

        public void UpdateRunningState()
        {
            state.Text = iiAccessor.GetStatusValue("ProcedureStatus");
        }
    }

    /// <summary>The real-time signals pane: each signal with its value.</summary>
    public class RealTimeSignalsForm : Form
    {
        public RealTimeSignalsForm(Control parent, iiAccessor accessor)
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details };
            list.Columns.Add("Signal", 200);
            list.Columns.Add("Value", 100);
            foreach (KeyValuePair<string, TADataSet<double>> signal in Instrument.SimulatedInstrument.Current.Signals)
            {
                list.Items.Add(new ListViewItem(new[] { signal.Key, signal.Value.ToString() }));
            }
            Controls.Add(list);
            parent?.Controls.Add(this);
        }
    }

    /// <summary>The post-test advanced settings panel of the experiment form.</summary>
    public static class PostAdvancedForm
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void LoadPostAdvancedForm(Panel container)
        {
        }

        public static void GetAllData(iiAccessor accessor)
        {
        }

        public static void ClearAllData()
        {
            values.Clear();
        }

        public static void ValidateAndSaveAllControls()
        {
        }
    }

    /// <summary>The host's thermal settings.</summary>
    public static class ThermalProperties
    {
        /// <summary>The touch-screen program: CALROVEX_TOUCHSCREEN, unset by default.</summary>
        public static string TouchScreenAirPath => Environment.GetEnvironmentVariable("CALROVEX_TOUCHSCREEN");
    }

    /// <summary>Starts a program once, or brings it to the front.</summary>
    public static class SingleInstanceLaunch
    {
        public static void ShowApplication(string path, string arguments)
        {
            System.Diagnostics.Process.Start(path, arguments);
        }
    }

    /// <summary>Checks the instrument's firmware and upgrades it when the plug-in carries a newer one; the simulated instrument is always current.</summary>
    public static partial class EmbeddedUpgrade
    {
        public static void UpgradeEmbeddedIfNecessary(InstStartupInfo startup)
        {
        }
    }

    /// <summary>Waits for the instrument to come back after a restart.</summary>
    public class WaitForInstrumentRestart : Form
    {
        public WaitForInstrumentRestart(InstStartupInfo startup, bool restart)
        {
            Text = "Waiting for the instrument";
            Shown += (s, e) =>
            {
                DialogResult = Instrument.SimulatedInstrument.Current.LoggedIn || restart ? DialogResult.OK : DialogResult.Cancel;
            };
        }
    }

    /// <summary>Makes the views the host knows of; instruments add their own.</summary>
    public class ThermalAppViewFactory : IAppViewFactory
    {
        public virtual IDocTab CreateView(IAppDoc doc, IAppViewSettings settings)
        {
            return new DocTabBase();
        }

        public virtual IAppViewSettings CreateViewSettings(AppViewType type)
        {
            return new AppViewSettingsBase((int)type);
        }

        public virtual IAppViewSettings CreateViewSettings(short objectTypeId)
        {
            return new AppViewSettingsBase(0);
        }
    }
}

namespace CalroVex.ThermalGeneral.ExperimentHistory
{
    /// <summary>The documents of the experiment history.</summary>
    public class HistoryDocumentManager
    {
        public List<IAppDoc> Documents { get; } = new List<IAppDoc>();
    }

    /// <summary>The history navigator: the data files of the instrument's history.</summary>
    public class HistoryNaviForm : Form
    {
        public HistoryNaviForm(Control parent, iiAccessor accessor, HistoryDocumentManager manager)
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            parent?.Controls.Add(this);
        }
    }

    /// <summary>The tool window with the properties of the selected history entry.</summary>
    public class HistoryInfoToolWindow : UserControl, IDockCntrl
    {
        public HistoryInfoToolWindow(string key)
        {
            Key = key;
        }

        public string Key { get; }

        /// <summary>Unhooks the window from the history selection.</summary>
        public void RemoveEvent()
        {
        }
    }

    /// <summary>The history view of a document.</summary>
    public class ThermalHistoryTab : DocTabBase
    {
        public ThermalHistoryTab(IAppDoc doc, IAppViewSettings settings)
        {
        }

        public static IAppViewSettings CreateDefaultViewSettings(AppViewType type)
        {
            return new AppViewSettingsBase((int)type);
        }
    }
}

namespace CalroVex.ThermalCommonUI.Views
{
    /// <summary>The parameter view of a document.</summary>
    public class ParameterViewTab : DocTabBase
    {
        public ParameterViewTab(IAppDoc doc, IAppViewSettings settings)
        {
        }

        public static IAppViewSettings CreateDefaultViewSettings()
        {
            return new AppViewSettingsBase((int)AppViewType.ParameterView);
        }
    }
}

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    /// <summary>The tool window with the properties of the procedure selected in a table view.</summary>
    public class ProcedureInfoToolWindow : UserControl, IDockCntrl
    {
        public ProcedureInfoToolWindow(iiAccessor accessor, string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
