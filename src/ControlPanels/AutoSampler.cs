/*
 * A docked WinForms panel for driving an auto sampler by hand: it loads and unloads sample and
 * reference pans and forwards lid, reset, park and options clicks to the main application. While
 * the instrument is online, the constructor finds the current pan numbers in the status block and
 * subscribes to their changes, so the two labels follow the instrument. Load and unload clicks
 * first make a remote call to confirm the instrument state contains "idle", then another to
 * confirm the auto sampler is not in calibration mode, and only then send the remote command. The
 * whole tool strip container follows the AutoSamplerDeviceEnable status, which is read when the
 * content panel loads, on every change of that value and whenever visibility changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGDSC.Options;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGDSC.ControlPanels
{
    /// <summary>
    /// Defines a form that can be used to manually control the functions of a auto sampler
    /// </summary>
    sealed public partial class AutoSampler : DockCntrlBase
    {
        #region Constructor
        public AutoSampler(iiAccessor accessor)
        {
            this.accessor = accessor;

            InitializeComponent();

            // Start on the first reference pan entry; ButtonApplyLoadPan adds this index to the
            // remote range minimum, so with a minimum of 1 index 0 means pan 1.
            comboBoxLoadReferencePanNumber.SelectedIndex = 0;

            // tools strip button options tag
	        toolStripButtonOptions.Tag = "ToolsOptions" + MenuItemWrapper.ParameterSeperator + OptionAutoSampler.panelName;

            // Fill whatever dock host the panel is placed in.
            Dock = DockStyle.Fill;

            // When the instrument is offline no status handlers are attached, and both pan labels
            // keep their designer text.
            if(!this.accessor.Startup.InstOffline)
            {
                // The StatusParameters field is looked up by name on the runtime type of the
                // shared status block, and its value is the object searched for the pan number
                // fields.
                var fi = iiAccessor.StatusBlock.GetType().GetField("StatusParameters");
                var statusObj = fi.GetValue(iiAccessor.StatusBlock);
                
                //update sample pan
                object samplePanNumber = iiAccessor.GetObjectField("SamplePanNumber", statusObj);
                // Only a TADataSet<int> is shown and subscribed; any other value leaves the sample
                // label unchanged and without live updates.
                if (samplePanNumber is TADataSet<int>)
                {
                    labelSamplePan.Text = (samplePanNumber as TADataSet<int>).value.ToString(CultureInfo.InvariantCulture);
                    (samplePanNumber as TADataSet<int>).Name = "SamplePanNumber";
                    (samplePanNumber as TADataSet<int>).ValueChanged += OnSamplePanChanged;
                }
                //update reference pan

                try
                {
                    // The reference pan lookup sits in a try with an empty catch, so any exception
                    // here leaves the reference label at its designer text while the sample pan
                    // updates still work.
                    object refPanNumber = iiAccessor.GetObjectField("ReferencePanNumber", statusObj);
                    if (refPanNumber is TADataSet<int>)
                    {
                        labelRefPan.Text = (refPanNumber as TADataSet<int>).value.ToString(CultureInfo.InvariantCulture);
                        (refPanNumber as TADataSet<int>).Name = "ReferencePanNumber";
                        (refPanNumber as TADataSet<int>).ValueChanged += OnRefPanChanged;
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Overrides / IiOperatable Interface
        //update sample pan
        private void OnSamplePanChanged(object sender, TADataSet<int>.DataSetValueChangedEventArgs e)
        {
            // Invariant culture keeps the digits unlocalised; the label shows the new value as
            // soon as the data set reports it.
            labelSamplePan.Text = e.NewValue.ToString(CultureInfo.InvariantCulture);
        }
        //update reference pan
        private void OnRefPanChanged(object sender, TADataSet<int>.DataSetValueChangedEventArgs e)
        {
            labelRefPan.Text = e.NewValue.ToString(CultureInfo.InvariantCulture);
        }
        
        private void InitialDataLinks()
        {
        }

        protected override void InitLayout()
        {
            base.InitLayout();
            InitialDataLinks();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// This method exists in order to support the Visual Studio Forms Designer.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoSampler));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.labelRefPan = new System.Windows.Forms.Label();
            this.labelSamplePan = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxLoadReferencePanNumber = new System.Windows.Forms.ComboBox();
            this.buttonLoadReferencePan = new System.Windows.Forms.Button();
            this.editLoadSamplePanNumber = new System.Windows.Forms.TextBox();
            this.buttonLoadSample = new System.Windows.Forms.Button();
            this.toolStrip1 = new CalroVex.Utils.ToolStripNoDrag();
            this.toolStripButtonLid = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPark = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonUnloadSample = new System.Windows.Forms.ToolStripButton();
            this.buttonUnloadReference = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.SystemColors.Window;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            this.toolStripContainer1.ContentPanel.Load += new System.EventHandler(this.toolStripContainer1_ContentPanel_Load);
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.VisibleChanged += new System.EventHandler(this.toolStripContainer1_VisibleChanged);
            // 
            // labelRefPan
            // 
            resources.ApplyResources(this.labelRefPan, "labelRefPan");
            this.labelRefPan.Name = "labelRefPan";
            // 
            // labelSamplePan
            // 
            resources.ApplyResources(this.labelSamplePan, "labelSamplePan");
            this.labelSamplePan.Name = "labelSamplePan";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxLoadReferencePanNumber
            // 
            resources.ApplyResources(this.comboBoxLoadReferencePanNumber, "comboBoxLoadReferencePanNumber");
            this.comboBoxLoadReferencePanNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLoadReferencePanNumber.FormattingEnabled = true;
            this.comboBoxLoadReferencePanNumber.Items.AddRange(new object[] {
            resources.GetString("comboBoxLoadReferencePanNumber.Items"),
            resources.GetString("comboBoxLoadReferencePanNumber.Items1"),
            resources.GetString("comboBoxLoadReferencePanNumber.Items2"),
            resources.GetString("comboBoxLoadReferencePanNumber.Items3"),
            resources.GetString("comboBoxLoadReferencePanNumber.Items4")});
            this.comboBoxLoadReferencePanNumber.Name = "comboBoxLoadReferencePanNumber";
            // 
            // buttonLoadReferencePan
            // 
            resources.ApplyResources(this.buttonLoadReferencePan, "buttonLoadReferencePan");
            this.buttonLoadReferencePan.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLoadReferencePan.Name = "buttonLoadReferencePan";
            this.buttonLoadReferencePan.UseVisualStyleBackColor = true;
            this.buttonLoadReferencePan.Click += new System.EventHandler(this.ButtonApplyLoadPan);
            // 
            // editLoadSamplePanNumber
            // 
            resources.ApplyResources(this.editLoadSamplePanNumber, "editLoadSamplePanNumber");
            this.editLoadSamplePanNumber.Name = "editLoadSamplePanNumber";
            // 
            // buttonLoadSample
            // 
            resources.ApplyResources(this.buttonLoadSample, "buttonLoadSample");
            this.buttonLoadSample.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLoadSample.Name = "buttonLoadSample";
            this.buttonLoadSample.Tag = "SetGap";
            this.buttonLoadSample.UseVisualStyleBackColor = true;
            this.buttonLoadSample.Click += new System.EventHandler(this.ButtonApplyLoadPan);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonLid,
            this.toolStripButtonReset,
            this.toolStripButtonPark,
            this.toolStripSeparator1,
            this.buttonUnloadSample,
            this.buttonUnloadReference,
            this.toolStripSeparator2,
            this.toolStripButtonOptions});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonLid
            // 
            this.toolStripButtonLid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLid.Image = global::CalroVex.ThermalResources.Properties.Resources.Lid16;
            resources.ApplyResources(this.toolStripButtonLid, "toolStripButtonLid");
            this.toolStripButtonLid.Name = "toolStripButtonLid";
            this.toolStripButtonLid.Tag = "LidAction";
            this.toolStripButtonLid.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripButtonReset
            // 
            this.toolStripButtonReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReset.Image = global::CalroVex.ThermalResources.Properties.Resources.Reset;
            resources.ApplyResources(this.toolStripButtonReset, "toolStripButtonReset");
            this.toolStripButtonReset.Name = "toolStripButtonReset";
            this.toolStripButtonReset.Tag = "ResetAutoSampler";
            this.toolStripButtonReset.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripButtonPark
            // 
            this.toolStripButtonPark.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPark.Image = global::CalroVex.ThermalResources.Properties.Resources.Park;
            resources.ApplyResources(this.toolStripButtonPark, "toolStripButtonPark");
            this.toolStripButtonPark.Name = "toolStripButtonPark";
            this.toolStripButtonPark.Tag = "ParkAutoSampler";
            this.toolStripButtonPark.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // buttonUnloadSample
            // 
            this.buttonUnloadSample.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonUnloadSample.Image = global::CalroVex.ThermalResources.Properties.Resources.s2;
            resources.ApplyResources(this.buttonUnloadSample, "buttonUnloadSample");
            this.buttonUnloadSample.Name = "buttonUnloadSample";
            this.buttonUnloadSample.Click += new System.EventHandler(this.ButtonApplyUnloadPan);
            // 
            // buttonUnloadReference
            // 
            this.buttonUnloadReference.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonUnloadReference.Image = global::CalroVex.ThermalResources.Properties.Resources.r2;
            resources.ApplyResources(this.buttonUnloadReference, "buttonUnloadReference");
            this.buttonUnloadReference.Name = "buttonUnloadReference";
            this.buttonUnloadReference.Click += new System.EventHandler(this.ButtonApplyUnloadPan);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonOptions
            // 
            this.toolStripButtonOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOptions.Image = global::CalroVex.ThermalResources.Properties.Resources.form_green;
            resources.ApplyResources(this.toolStripButtonOptions, "toolStripButtonOptions");
            this.toolStripButtonOptions.Name = "toolStripButtonOptions";
            this.toolStripButtonOptions.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxLoadReferencePanNumber, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelRefPan, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.editLoadSamplePanNumber, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelSamplePan, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonLoadSample, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonLoadReferencePan, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // AutoSampler
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "AutoSampler";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion


        #region Event Handlers
        /// <summary>
        /// Subscribes to the device enable flag and applies its current value; if the status object
        /// is missing, no handler is attached and the container keeps its current enabled state.
        /// </summary>
        private void toolStripContainer1_ContentPanel_Load(object sender, EventArgs e)
        {
            TABoolSet asStatus = iiAccessor.GetStatusObject("AutoSamplerDeviceEnable") as
                TABoolSet;
            if (asStatus != null)
            {
                asStatus.ValueChanged += asStatus_ValueChanged;
            }
            if (asStatus != null) toolStripContainer1.Enabled = asStatus.value;

        }

        /// <summary>
        /// Keeps the whole tool strip container, buttons and pan fields alike, enabled only while
        /// the device enable flag is true.
        /// </summary>
        void asStatus_ValueChanged(object sender, TADataSet<bool>.DataSetValueChangedEventArgs e)
        {
            toolStripContainer1.Enabled = e.NewValue;
        }

        // called when toolbar button was clicked
        private void OnButtonClick(object sender, EventArgs e)
        {
            // The sender is wrapped and handed to the application, which reads the button Tag, for
            // example "LidAction" or the options tag built in the constructor; if the application
            // is not an ICmdConsumer, the click does nothing.
            ICmdConsumer cmdConsumer = MainApp.App as ICmdConsumer;
            if (cmdConsumer != null)
                cmdConsumer.HandleCmd(new MenuItemWrapper(sender));
        }

        // called when Load button on the Sample/ReferencePan was clicked
        private void ButtonApplyLoadPan(object sender, EventArgs e)
        {
            // The idle check runs before the calibration check; the first one that fails shows its
            // message and returns, so no range query or load command is sent.
            if (!checkIdle())
            {
                notIdleMessage();
                return;
            }

            if (calMode())
            {
                calModeMessage();
                return;
            }


            int panNumber = 0;
            bool isInvalid = false;

            // The placeholder range is replaced by a Configuration call with argument -1, whose
            // reply supplies min and max; if that reply is not a TAIntSet, the range becomes null
            // and every range check below fails.
            TAIntSet panNumberRange = new TAIntSet(0);
            if (sender == buttonLoadReferencePan)
            {
                panNumberRange = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.LoadReferencePan", typeof(TAIntSet), accessor.Startup,
                                TACommandType.TACommandType_Configuration, -1) as TAIntSet;
                // Example: combo index 2 with a range minimum of 1 gives pan 3; with no range,
                // panNumber stays 0.
                if (panNumberRange != null) panNumber = comboBoxLoadReferencePanNumber.SelectedIndex + panNumberRange.min;
            }
            else if (sender == buttonLoadSample)
            {
                panNumberRange = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.LoadSamplePan", typeof(TAIntSet), accessor.Startup,
                                TACommandType.TACommandType_Configuration, -1) as TAIntSet;

                // Text that does not parse as an int marks the input invalid, and nothing is sent
                // to the instrument.
                isInvalid = !int.TryParse(editLoadSamplePanNumber.Text, out panNumber);
            }

            // This message covers parse failures; an out-of-range number replaces it with a range
            // message, but only when the range is known.
            string errMsg = Resources.AutoSampler_ButtonApplyLoadPan_The_value_in_the_pan_number_field_is_not_a_valid_number_;

            if (!isInvalid)
            {
                TAIntSet loadPanNumber = new TAIntSet(panNumber);

                if (sender == buttonLoadSample)
                {
                    // Both bounds are inclusive: with min 1 and max 50, pan 50 is sent and pan 51
                    // is rejected.
                    if (panNumberRange != null && (panNumber <= panNumberRange.max && panNumber >= panNumberRange.min))
                    {
                        // The SetMethod call returns the pan actually loaded; a different number
                        // triggers a warning, while a null reply shows nothing.
                        TAIntSet loadedSamplePan = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.LoadSamplePan", typeof(TAIntSet), accessor.Startup, TACommandType.TACommandType_SetMethod, loadPanNumber) as TAIntSet;
                        if (loadedSamplePan != null && loadedSamplePan.value != panNumber)
                            TAMessageBox.Show(MainApp.App.MainForm, Resources.Warning, Resources.FailedToLoadSamplePan, MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                    }
                    else
                    {
                        isInvalid = true;
                        if (panNumberRange != null)
                            errMsg = string.Format(Resources.AutoSampler_ButtonApplyLoadPan_The_value_for_sample_pan_must_be_in_the_range_from__0__to__1__, panNumberRange.min, panNumberRange.max);
                    }
                }
                else if (sender == buttonLoadReferencePan)
                {

                    // The same inclusive range rule applies to the reference pan, which is derived
                    // from the combo index.
                    if (panNumberRange != null && (panNumber <= panNumberRange.max && panNumber >= panNumberRange.min))
                    {
                        TAIntSet loadedRefPan = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.LoadReferencePan", typeof(TAIntSet), accessor.Startup, TACommandType.TACommandType_SetMethod, loadPanNumber) as TAIntSet;
                        if (loadedRefPan != null && loadedRefPan.value != panNumber)
                            TAMessageBox.Show(MainApp.App.MainForm, Resources.Warning, Resources.FailedToLoadRefPan, MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                    }
                    else
                    {
                        isInvalid = true;
                        if (panNumberRange != null)
                            errMsg = string.Format(Resources.AutoSampler_ButtonApplyLoadPan_The_value_for_reference_pan_must_be_in_the_range_from__0__to__1__, panNumberRange.min, panNumberRange.max);
                    }
                }
            }

            // The error indicator is only attached to the sample text box; an empty string clears
            // it, so a valid sample load removes an earlier error icon.
            if (sender == buttonLoadSample) errorProvider1.SetError(editLoadSamplePanNumber, isInvalid ? errMsg : "");
        }

        // called when Unload button on the Sample/ReferencePan was clicked
        private void ButtonApplyUnloadPan(object sender, EventArgs e)
        {
            if (!checkIdle())
            {
                notIdleMessage();
                return;
            }

            if (calMode())
            {
                calModeMessage();
                return;
            }

            // Any sender other than the sample unload button unloads the reference pan, and
            // neither unload call's result is checked.
            if (sender == buttonUnloadSample)
            {
                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.UnLoadSamplePan", accessor.Startup);
            }
            else
            {
                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.UnLoadReferencePan", accessor.Startup);
            }
        }

        private void ButtonApplyLoadPosition(object sender, EventArgs e)
        {
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Supplies Startup, which is passed to every remote call; its InstOffline flag decides
        /// whether the constructor subscribes to status values.
        /// </summary>
        private readonly iiAccessor accessor;

        private ToolStripNoDrag toolStrip1;
        private ToolStripButton toolStripButtonLid;
        private ToolStripButton toolStripButtonReset;
        private ToolStripButton toolStripButtonPark;
        private ToolStripButton toolStripButtonOptions;
        private ToolStripSeparator toolStripSeparator1;
        private Button buttonLoadSample;
        private TextBox editLoadSamplePanNumber;
        private ToolStripButton buttonUnloadSample;
        private ToolStripButton buttonUnloadReference;
        private Button buttonLoadReferencePan;
        private ToolStripSeparator toolStripSeparator2;
        private ErrorProvider errorProvider1;
        private IContainer components;

        private ComboBox comboBoxLoadReferencePanNumber;
        private Label label2;
        private Label label1;
        private Label labelRefPan;
        private Label labelSamplePan;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStripContainer toolStripContainer1;
        #endregion

        /// <summary>
        /// Unlike the content panel Load handler, a missing status object here disables the
        /// container.
        /// </summary>
        private void toolStripContainer1_VisibleChanged(object sender, EventArgs e)
        {
            // Check to see if instrument device is enabled.
            var asStatus = iiAccessor.GetStatusObject("AutoSamplerDeviceEnable") as TABoolSet;
            toolStripContainer1.Enabled = asStatus != null && asStatus.value;
        }

        // Check to see if in Autosampler is in Calibration mode.
        private bool calMode()
        {
            // A Configuration query with argument -1 returns the calibration flag as an integer.
            TAIntSet intSet = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode", typeof(TAIntSet), accessor.Startup,
                                                                 TACommandType.TACommandType_Configuration,
                                                                 -1) as TAIntSet;
            // Any nonzero value from the device counts as calibration mode, and so does no answer.
            return intSet == null || Convert.ToBoolean(intSet.value);
        }

        /// <summary>
        /// The message is parented to this panel, not to the main form.
        /// </summary>
        private void calModeMessage()
        {
            TAMessageBox.Show(this, Resources.Warning, Resources.CannotExecuteCommand, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                               Resources.AS_In_Cal_Mode);
        }

        // Check to see if in Instrument is in Idle state.
        private bool checkIdle()
        {
            // Reads the instrument state text through a Configuration query with no extra
            // argument.
            TAStringSet state = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.StatusBlock.StatusParameters.InstrumentState", typeof(TAStringSet), accessor.Startup,
                                                                   TACommandType.TACommandType_Configuration) as TAStringSet;

            // The check is a case-insensitive substring match, so any state text containing "idle"
            // is accepted; no answer counts as not idle.
            if (state == null || state.value == null || !state.value.ToLower().Contains("idle"))
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Shown when checkIdle fails, before any pan command is sent.
        /// </summary>
        private void notIdleMessage()
        {
            TAMessageBox.Show(this, Resources.InstrumentNotReadyTitle, Resources.CannotExecuteCommand,
                                     MessageBoxButtons.OK, MessageBoxIcon.Warning, Resources.InstrumentNotIdle);
        }
    }
}
