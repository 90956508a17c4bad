/*
 * Options page for autosampler-related instrument preferences, shown either inside a parent
 * options panel or as a standalone resizable window. Three checkboxes are bound through
 * InstPreferencesDataLink to preference fields. They are loaded on Load and again each time the
 * page becomes visible. SaveDataChanges writes them back only when the instrument is online, the
 * page is modified and the instrument is Idle or Calibrating. The lid checkbox is not bound: its
 * enabled and checked state follow two status nodes subscribed in OnFormLoad and unsubscribed in
 * Dispose, and ticking it sends a remote command at once.
 */
using System;
using System.Windows.Forms;

using CalroVex.Utils;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    public sealed partial class OptionAutoSampler : Form, IOptionsPanel
    {
        public static string panelName = "OptionsAutoSampler";

        /// <summary>
        /// Returns the static panelName, so every instance reports the same name.
        /// </summary>
        public string PanelName
        {
            get { return panelName; }
        }

        private readonly iiAccessor accessor;
        /// <summary>
        /// Last known PCAStatus value. It stays -1 when the node is missing or the accessor is not
        /// an instrument accessor, and the lid rule treats -1 like any value below 1.
        /// </summary>
        private int pcaStatus;
        /// <summary>
        /// Last known AutoSamplerDeviceEnable value; UpdateASCheckBoxe copies it into the lid
        /// checkbox's Checked state.
        /// </summary>
        private bool asEnabled;

        /// <summary>
        /// Set by the change handlers and cleared after each load and after a save.
        /// </summary>
        public bool Modified { get; set; }

        public Control ParentControl { get; set; }

        public OptionAutoSampler(Control parent, iiAccessor accessor)
        {
            this.accessor = accessor;

            // A ThermalOptionBasePanel parent is told about this page before the controls are
            // built; any other parent is only stored in ParentControl.
            if(parent is ThermalOptionBasePanel)
                (parent as ThermalOptionBasePanel).DerivedOptionPanel = this;

            this.ParentControl = parent;

            InitializeComponent();

            if(parent != null)
            {
                // embedding form into Options Box
                this.SetTopLevel(false);
                // WinForms refuses to add a top-level Form to another control's Controls, so
                // SetTopLevel(false) must run first.
                parent.Controls.Add(this);
            }
            else
            {
                // Standalone, the page gets a resizable frame in place of the borderless style set
                // by the designer.
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            }

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.Visible = true;
        }

        private void InitialDataLinks()
        {
            // When offline with no preferences object yet, one is built from
            // Helpers.CloneObjectBin of the offline preferences so the data link has something to
            // read.
            if(accessor.Startup.InstOffline && accessor.InstrumentPreferences == null)
            {
                accessor.InstrumentPreferences = accessor.CreateTypedExperimentObject("Preferences", new object[] { accessor.Startup.InstOffline, Helpers.CloneObjectBin(accessor.OfflineInstrumentPreferences) });
            }

            if(accessor.InstrumentPreferences != null)
            {
                try
                {
                    // An XML-RPC failure is swallowed, so the page still opens with whatever
                    // values the controls already held.
                    InstPreferencesDataLink.GetAllDataFromAccessor(this.accessor, this.accessor.InstrumentPreferences, true);
                }
                catch(CalroVex.XmlRpc.TAXmlRpcException)
                {
                }
            }

            // Clears the flag that filling the bound checkboxes set through OnChecked, so only
            // later user edits count as changes.
            this.Modified = false;
        }

        #region Events Handlers

        // form Load event handler
        private void OnFormLoad(object sender, EventArgs e)
        {
            this.InitialDataLinks();

            // If a lookup returns null or another type, the as-cast gives null and that node is
            // ignored.
            var asNode = iiAccessor.GetStatusObject("AutoSamplerDeviceEnable") as TABoolSet;
            var pcaStatusNode = iiAccessor.GetStatusObject("PCAStatus") as TAIntSet;

            // Defaults for missing nodes or a non-instrument accessor. With pcaStatus -1 and
            // asEnabled false, the lid box is enabled exactly when an autosampler is connected.
            pcaStatus = -1;
            asEnabled = false;

            // Handlers are attached only for an instrument accessor; otherwise the defaults above
            // stay fixed.
            if(accessor.IsInstAccessor())
            {
                if(asNode != null)
                {
                    asNode.ValueChanged += asStatus_ValueChanged;
                    asEnabled = asNode.value;
                }

                if(pcaStatusNode != null)
                {
                    pcaStatusNode.ValueChanged += PCAStatus_ValueChanged;
                    pcaStatus = pcaStatusNode.value;
                }
            }

            this.UpdateASCheckBoxe();
        }

        private void UpdateASCheckBoxe()
        {
            // Example: connected, asEnabled false and pcaStatus 0 give enabled. The same with
            // pcaStatus 1 or 2 give disabled. pcaStatus 3 gives enabled even when disconnected or
            // already enabled.
            bool asConnected = accessor.IsAutoSamplerConnected;

            this.chkEnableAutosamplerLid.Enabled = (asConnected && !asEnabled && pcaStatus < 1)
                                    || (pcaStatus > 2);

            // Checked shows the instrument's status value, not the user's last click, whenever
            // this runs.
            this.chkEnableAutosamplerLid.Checked = asEnabled;
        }

        private void PCAStatus_ValueChanged(object sender, TADataSet<int>.DataSetValueChangedEventArgs e)
        {
            // Each status handler only stores the new value and reapplies the lid rule.
            pcaStatus = e.NewValue;
            this.UpdateASCheckBoxe();
        }

        private void asStatus_ValueChanged(object sender, TADataSet<bool>.DataSetValueChangedEventArgs e)
        {
            asEnabled = e.NewValue;
            this.UpdateASCheckBoxe();
        }

        #endregion

        #region OptionsControlPanel members

        public bool SaveDataChanges(bool allPanelsBeforeSucceeded)
        {
            bool retVal = true;
            // Offline edits are never sent, and true is returned.
            if(!accessor.Startup.InstOffline && Modified)
            {
                // In any other state a warning is shown, Modified stays true and true is still
                // returned.
                if(!accessor.Startup.InstrumentState.Equals(ProcedureState.Idle)
                        && !accessor.Startup.InstrumentState.Equals(ProcedureState.Calibrating))
                {
                    TAMessageBox.Show(MainApp.App.MainForm, Resources.NotAllowedAccessToInstrument, Resources.CannotSaveChangeToInstrumentWhileNotIdle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Modified is cleared whatever the save result is.
                    retVal = InstPreferencesDataLink.ValidateAndSaveAllControls();
                    this.Modified = false;
                }
            }
            return retVal;
        }

        #endregion

        // the options have changed
        private void OnChecked(object sender, EventArgs e)
        {
            // Shared by the three bound checkboxes.
            this.Modified = true;
        }

        private void OptionAutoSampler_VisibleChanged(object sender, EventArgs e)
        {
            // update the data
            if(this.Visible && this.accessor.InstrumentPreferences != null)
            {
                try
                {
                    InstPreferencesDataLink.GetAllDataFromAccessor(this.accessor, this.accessor.InstrumentPreferences, true);
                }
                catch(CalroVex.XmlRpc.TAXmlRpcException)
                {
                }
                // The reload raises the change handlers; the values shown are the instrument's.
                this.Modified = false;

                // Reapplies the lid rule after the reload.
                this.UpdateASCheckBoxe();
            }
        }

        // the autosampler options have changed
        private void OnEnableASChecked(object sender, EventArgs e)
        {
            this.Modified = true;

            // Wired to Click rather than CheckedChanged, so the Checked changes made by
            // UpdateASCheckBoxe send nothing. Only ticking the box sends
            // Instrument.Cmd.EnableAutoSamplerLid with Set and true; unticking it only marks the
            // page modified.
            CheckBox chk = sender as CheckBox;

            if(chk != null && chk.Checked)
            {
                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cmd.EnableAutoSamplerLid", typeof(bool),
                            this.accessor.Startup, new object[] { TACommandType.Set, true });
            }
        }

        #region Form Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            // The status nodes outlive the page, so its handlers are taken off them.
            if(disposing && iiAccessor.GetStatusObject("AutoSamplerDeviceEnable") is TABoolSet asNode)
                asNode.ValueChanged -= asStatus_ValueChanged;
            if(disposing && iiAccessor.GetStatusObject("PCAStatus") is TAIntSet pcaNode)
                pcaNode.ValueChanged -= PCAStatus_ValueChanged;
            base.Dispose(disposing);
        }

        #endregion
    }
}
