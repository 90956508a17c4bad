/*
 * Presents the instrument preferences as an options page, a Form that embeds itself as a
 * borderless child when given a parent control. On load, InitialDataLinks fills the controls bound
 * in InitializeComponent through InstPreferencesDataLink, and a subscription to the autosampler
 * status node keeps the run-sequence checkbox's Enabled in step with AsEnabled. Edits to bound
 * controls set Modified, and SaveDataChanges writes backup settings from instBackupPanel1 and
 * control values through the data link. Each time the page is shown, the backup panel reloads.
 * Dispose removes the status-node subscription that OnFormLoad adds.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CalroVex;
using CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc.BaseInterface;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Xml.Serialization;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    public sealed partial class OptionGlobal : Form, CalroVex.Utils.IOptionsPanel
    {
        /// <summary>
        /// Static and public; PanelName returns this same string for every instance.
        /// </summary>
        [Localizable(false)] public static string panelName = "OptionsGlobal";
        #region field
        readonly CalroVex.ThermalGeneral.iiAccessor accessor;
        private TARpcDataLink InstPreferencesDataLink;
        private TextBox txtStandbyTemp;
        private ComboBox cmbLidType;
        private ComboBox cmbHeatFlows;
        private Label label4;
        private Label label5;
        private Label label3;
        private RadioButton rdExoUp;
        private RadioButton rdExoDown;
        private Button btnApply;
        private Label label1;
        private CalroVex.Utils.OptionsBorderBox optionsBorderBox1;
        private Label lbltxtStandbyTemp;
        private CheckBox chkStopWhenFlowChanged;
        private Label label2;
        private CalroVex.Utils.OptionsBorderBox optionsBorderBox2;
        private Label label6;
        private ComboBox cmbGas2;
        private ComboBox cmbGas1;
        private CalroVex.Utils.OptionsBorderBox optionsBorderBox3;
        private InstBackupPanel instBackupPanel1;
        private Label lblBackupPrompt;
        private CheckBox chkEnableRunSequence;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        public string PanelName { get { return panelName; } }
        public bool Modified { get; set; }
        public Control ParentControl { get; set; }
        public bool AsEnabled { get; set; }
        #endregion



        /// <summary>
        /// Registers itself with a ThermalOptionBasePanel parent before building its controls; a
        /// null parent leaves it a standalone window with a sizable border.
        /// </summary>
        public OptionGlobal(Control parent, CalroVex.ThermalGeneral.iiAccessor accessor)
        {
            this.accessor = accessor;
            if (parent is ThermalOptionBasePanel)
                (parent as ThermalOptionBasePanel).DerivedOptionPanel = this;
            ParentControl = parent;
            InitializeComponent();
            if (parent != null)
            {
                // WinForms refuses to add a top-level form to another control's Controls, so this
                // must come before the Add call.
                this.SetTopLevel(false);
                parent.Controls.Add(this);
                this.FormBorderStyle = FormBorderStyle.None;
            }
            else
                this.FormBorderStyle = FormBorderStyle.Sizable;
            
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.Visible = true;
        }

        /// <summary>
        /// In offline mode the preference and custom-data objects are created only when missing, so
        /// existing ones are kept; controls are filled only when a preferences object exists.
        /// </summary>
        private void InitialDataLinks()
        {
            if (accessor.Startup.InstOffline && accessor.InstrumentPreferences == null)
            {
                accessor.InstrumentPreferences = accessor.CreateTypedExperimentObject("Preferences", accessor.Startup.InstOffline,
                    accessor.Instance);
            }

            if (accessor.InstrumentPreferences != null)
            {
                InstPreferencesDataLink.GetAllDataFromAccessor(accessor, accessor.InstrumentPreferences, true);
            }

            if (accessor.Startup.InstOffline && accessor.CustomDataObj == null)
            {
                accessor.CustomDataObj = accessor.CreateTypedExperimentObject("CustomDataObjects", accessor.Startup.InstOffline,
                      accessor.Instance);
            }
            // rdExoUp has no binding of its own, so it is set from the loaded value of rdExoDown.
            rdExoUp.Checked = !rdExoDown.Checked;
        }

        void OnExothermalChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            InitialDataLinks();
            // Loading values into the controls can raise their change handlers, so the flag is
            // reset after loading to avoid reporting a change the user never made.
            Modified = false;
            AsEnabled = false;

            // AsEnabled stays false unless this is an instrument accessor with the status node,
            // which leaves the run-sequence checkbox disabled.
            if (accessor.IsInstAccessor())
            {
                TABoolSet asNode = iiAccessor.GetStatusObject("AutoSamplerDeviceEnable") as TABoolSet;
                if (asNode != null)
                {
                    asNode.ValueChanged += new TADataSet<bool>.DataSetValueChangedHandler(asStatus_ValueChanged);
                    AsEnabled = asNode.value;
                }
            }
            UpdateSequenceCheckBoxe();
        }

        void asStatus_ValueChanged(object sender, TADataSet<bool>.DataSetValueChangedEventArgs e)
        {
            AsEnabled = e.NewValue;
            UpdateSequenceCheckBoxe();
        }

        private void UpdateSequenceCheckBoxe()
        {
            chkEnableRunSequence.Enabled = AsEnabled;
        }

        /// <summary>
        /// Online with either flag set, backup settings are written first, whatever the instrument
        /// state. The preferences are then saved only in the idle or paused state; otherwise a
        /// warning is shown and succeed stays true. For example, online, running, with only the
        /// backup panel changed: the backup is saved, the warning appears and true is returned.
        /// Offline, only Modified leads to a save.
        /// </summary>
        public bool SaveDataChanges(bool allPanelsBeforeSucceeded)
        {
            bool succeed = true;
            // Offline, backup-panel changes alone never reach either save call.
            if (!accessor.Startup.InstOffline && (Modified || instBackupPanel1 .Modified))
            {
                if (instBackupPanel1.Modified)
                {
                    BackupSettings.SetBackupSettings(accessor.Startup.CabinetSerialNumber, instBackupPanel1.GetModifiedBackupSettings(), BackupSettings.NoBackupOnThisComputer);
                }
                if (!(accessor.Startup.InstrumentState == ProcedureState.TA_IDLE_STATE
                    || accessor.Startup.InstrumentState == ProcedureState.TA_PAUSED_STATE))
                    CalroVex.Utils.TAMessageBox.Show(CalroVex.Utils.MainApp.App.MainForm,
                        Resources.NotAllowedAccessToInstrument,
                        Resources.CannotSaveChangeToInstrumentWhileNotIdle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {
                    succeed = InstPreferencesDataLink.ValidateAndSaveAllControls();
                }
            }
            else if(Modified)
            {
                succeed = InstPreferencesDataLink.ValidateAndSaveAllControls();
            }

            // The flag is cleared in every branch but a failed save, a refused one included.
            Modified = !succeed;

            return succeed;
        }


        private void ControlValueChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Reloading on every show discards any unsaved edits in the backup panel and clears its
        /// flag, so hiding and reshowing the page loses them.
        /// </summary>
        private void OptionGlobal_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                instBackupPanel1.InitialBackupSettings();
                instBackupPanel1.Modified = false;
                instBackupPanel1.UpdateDisplay();
                UpdateSequenceCheckBoxe();
            }
        }
        /// <summary>
        /// When disabled is true the backup panel is hidden and disableText is shown in its place;
        /// when false the prompt is hidden and the panel shown.
        /// </summary>
        public void UpdateScheduleBackupTime(bool disabled, string borderBoxHeading, string disableText)
        {
            optionsBorderBox3.LabelText = borderBoxHeading;
            lblBackupPrompt.Text = disableText;
            lblBackupPrompt.Visible = disabled;
            instBackupPanel1.Visible = !disabled;
        }

        /// <summary>
        /// When called off the UI thread, the call is re-run through Invoke, which blocks until the
        /// UI thread has reset the cursor.
        /// </summary>
        public void SetCursor()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new BackupSettings.dResetCursor(SetCursor));
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
