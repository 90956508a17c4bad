/*
 * Builds a docked instrument panel that shows live cell temperature, flange temperature, cell and
 * base purge flow, cooler type and gas status. From it the user can set the standby temperature,
 * the purge flow rate and the gas channel, and can toggle lid, event, air cooling, LNP pump, fill
 * and shutter. When online, the constructor hooks real-time signals and named status values, then
 * calls each handler once so the controls show current values before any change arrives.
 * InitLayout then loads the data-linked fields and gas selection. Load reads the flow rate,
 * subscribes to PCA status and restacks the top panel's sections. The SelectedCoolerType property
 * is the shared state that decides which status drives the gas label and what the gas toggle
 * button does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using CalroVex.Limits;
using CalroVex.CommonUI;
using CalroVex.EnumMapping;
using CalroVex.EnumStructs;
using CalroVex.InstComp.Cell.GDM;
using CalroVex.InstComp.Powercom;
using CalroVex.Misc;
using CalroVex.Misc.CustomControls;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGDSC.LNP;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.ThermalCommon.PwrSetup;
using CalroVex.InstComp.Powercom.HeatFlux;
using CalroVex.PowercompWrapper;

namespace CalroVex.ThermalInstruments.NGDSC.ControlPanels
{
    /// <summary>
    /// A dockable control panel whose controls are kept in step with the instrument through status
    /// events, real-time signal events and XML-RPC get/set calls made with accessor.Startup.
    /// </summary>
    public sealed class DSCGeneral : DockCntrlBase
    {
        /// <summary>
        /// Source of the offline flag, the real-time block, the custom data object and the startup
        /// context passed to every remote call in this class.
        /// </summary>
        private readonly iiAccessor accessor;
        private System.Windows.Forms.ToolStripButton btnToggleLNPPump;
        private System.Windows.Forms.ToolStripButton btnToggleFill;
        private System.Windows.Forms.ToolStripButton toolStripButtonShutter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ComboBox comboBoxGasSelector;
        private CalroVex.Utils.ToolStripNoDrag toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonLid;
        private System.Windows.Forms.ToolStripButton btnToggleEvent;
        private System.Windows.Forms.ToolStripButton toolStripButtonAirCool;
        private System.Windows.Forms.ToolStripButton toolStripButtonOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TextBox Link_TempCntrlCmd_E;
        private System.Windows.Forms.Button buttonSetTemperature;
        private System.Windows.Forms.Panel panelPurgeGas;
        private CalroVex.Misc.CustomControls.ControlExpander expanderPurgeGas;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox Link_FlowRate_E;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private CalroVex.ThermalGeneral.TARpcDataLink CustomDataLink;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lblLink_FlowRate_E;
        private System.Windows.Forms.Label lblLink_TempCntrlCmd_E;
        private CalroVex.Misc.CustomControls.ControlExpander expanderTemperature;
        private System.Windows.Forms.Panel panelTemperature;
        private System.Windows.Forms.Label labelGasStatus;
        private System.Windows.Forms.Button buttonGasToggle;
        private System.Windows.Forms.Label labelFlangeTemp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelBasePurgeValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelCoolerType;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Derived from the SelectedCoolerType status string by substring match; Unknown hides the
        /// gas status label and the gas toggle button.
        /// </summary>
        private enum CoolerTypes { Unknown, RCS, LNP };
        /// <summary>
        /// Backing field only; assign through SelectedCoolerType so the dependent controls are
        /// updated together with the value.
        /// </summary>
        private CoolerTypes selectedCoolerType;
        /// <summary>
        /// Written and read only inside PCAStatusChanged, which overwrites it before using it, so
        /// the -1 start value never reaches the shutter button.
        /// </summary>
        private int PcaStatus = -1;

        #region initialize
        /// <summary>
        /// Offline, nothing is hooked and the controls keep their designer state; online, every
        /// status is hooked and then pushed through its handler once.
        /// </summary>
        public DSCGeneral(iiAccessor accessor)
        {
            this.accessor = accessor;
            InitializeComponent();
            // Load runs later, once the control is first shown, so the remote flow-rate read and
            // the layout pass happen after construction.
            Load += DSCGeneral_Load;
            Dock = DockStyle.Fill;

            // identify the unique Id, otherwise "control panel" will open up twice
            toolStripButtonOptions.Tag = "ToolsOptions" + MenuItemWrapper.ParameterSeperator +
                Options.OptionGlobal.panelName;

            // Hook up real time signal changing events
            if (!accessor.Startup.InstOffline)
            {
                // Real-time signals are hooked before the status values; signal handlers only
                // touch the expander headers and value labels.
                HookupRealtimeSignalEvents();
                HookupStatusValueChangedEvent("Gas1");
                // The synthetic arguments are never read: the string, bool and int handlers take
                // the value from the sender itself, so this call just copies the current Gas1 text
                // into combo item 0.
                DSCGeneral_StringValueChanged(iiAccessor.GetStatusObject("Gas1"), new TADataSet<string>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, "", "", null));
                HookupStatusValueChangedEvent("Gas2");
                DSCGeneral_StringValueChanged(iiAccessor.GetStatusObject("Gas2"), new TADataSet<string>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, "", "", null));
                // This status can be absent, in which case the property setter never runs and the
                // gas label and toggle keep their designer settings.
                if (iiAccessor.GetStatusObject("SelectedCoolerType") != null)
                {
                    HookupStatusValueChangedEvent("SelectedCoolerType");
                    // Hooked after Gas1 and Gas2, so the combo items rebuilt by each hookup
                    // already exist when the cooler type sets the gas status label.
                    DSCGeneral_StringValueChanged(iiAccessor.GetStatusObject("SelectedCoolerType"), new TADataSet<string>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, "", "", null));
                }
                HookupStatusValueChangedEvent("LidOpen");
                // For LidOpen this only refreshes the lid button tooltip, since the bool handler
                // changes the gas label just for Event1State or LN2PumpState.
                DSCGeneral_BoolValueChanged(iiAccessor.GetStatusObject("LidOpen"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, true, true, null));
                HookupStatusValueChangedEvent("Event1State");
                DSCGeneral_BoolValueChanged(iiAccessor.GetStatusObject("Event1State"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, true, true, null));
                // LN2PumpState may not exist; when missing, the pump tooltip is never set and the
                // LNP gas status falls back to OFF in the hookup code.
                if (iiAccessor.GetStatusObject("LN2PumpState") != null)
                {
                    HookupStatusValueChangedEvent("LN2PumpState");
                    DSCGeneral_BoolValueChanged(iiAccessor.GetStatusObject("LN2PumpState"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, true, true, null));
                }
                HookupStatusValueChangedEvent("AirCoolState");
                DSCGeneral_BoolValueChanged(iiAccessor.GetStatusObject("AirCoolState"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, true, true, null));
                HookupStatusValueChangedEvent("GDMDeviceEnable");
                DSCGeneral_BoolValueChanged(iiAccessor.GetStatusObject("GDMDeviceEnable"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, true, true, null));
                HookupStatusValueChangedEvent("PCAStatus");
                // This handler only sets the shutter tooltip; the shutter button's visibility is
                // handled by PCAStatusChanged, which Load subscribes to the same status object.
                DSCGeneral_IntValueChanged(iiAccessor.GetStatusObject("PCAStatus"), new TADataSet<int>.DataSetValueChangedEventArgs(changTypes.twoValuesExchanged, 0, 0, null));
            }

        }

        //For some reason, the setting of the flow rate control is not taking place during baseline workflow. But the value is getting
        //set fine after the experiment workflow edit activity is run. So moving the code below to Load (after fixing the tabindex issues that
        //are causing the load to get called again & again. This fixes an issue where after editing an experiment (this workflow is shared between
        //baseline & experiment), the edit conditions would not have the correct flow rate.
        private void DSCGeneral_Load(object sender, System.EventArgs e)
        {
            // Reads the GDM flow rate and shows it in the current culture, which is also the
            // culture Double.TryParse uses in OnApplyPurge, so the shown text parses back cleanly.
            object xmlRpcObj = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.Flow2Rate", typeof(TADoubleSet), accessor.Startup,
                    TACommandType.Get, null);
            if (xmlRpcObj != null && xmlRpcObj is TADoubleSet)
            {
                // Assigning only when the text differs avoids needless TextChanged events; the
                // fetched object is not stored in the Tag, which OnApplyPurge fetches on its own.
                if ((xmlRpcObj as TADoubleSet).value.ToString(CultureInfo.CurrentCulture) != Link_FlowRate_E.Text)
                    Link_FlowRate_E.Text = (xmlRpcObj as TADoubleSet).value.ToString(CultureInfo.CurrentCulture);
            }
            // PCA status values 1 and 2 show the shutter button; any other value, or a missing
            // status, hides it.
            TAIntSet status = iiAccessor.GetStatusObject("PCAStatus") as TAIntSet;
            if (status != null)
            {
                status.ValueChanged += PCAStatusChanged;
                toolStripButtonShutter.Visible = status.value > 0 && status.value < 3;
            }
            else
            {
                toolStripButtonShutter.Visible = false;
            }

            // HACK: the right way to handle it would be to override the zOrderHasChanged event in the TableLayoutPanel and relocate, but ... no.
            for (int ctrlIndex = 0; ctrlIndex < panelTop.Controls.Count - 1; ctrlIndex++)
            {
                Control control = panelTop.Controls[ctrlIndex];
                Control nextControl = panelTop.Controls[ctrlIndex + 1];

                nextControl.Location = new Point(nextControl.Location.X, control.Location.Y + control.Height);
            }
        }

        /// <summary>
        /// Shows the shutter button only for raw values 1 or 2. The tooltip is chosen by comparing
        /// against the PCA enum: Opened, Closed, or the disabled text for anything else.
        /// </summary>
        private void PCAStatusChanged(object sender, TADataSet<int>.DataSetValueChangedEventArgs e)
        {
            PcaStatus = e.NewValue;
            toolStripButtonShutter.Visible = PcaStatus > 0 && PcaStatus < 3;
            toolStripButtonShutter.ToolTipText = PcaStatus == (int)PublicDefs.PCAStatusEnum.PCAOpened ?
                Resources.String_Open_shutter : PcaStatus == (int)PublicDefs.PCAStatusEnum.PCAClosed ?
                Resources.String_Close_shutter : Resources.String_Shutter_disabled;
        }

        /// <summary>
        /// Called with the SelectedCoolerType status as sender. A value containing "RCS" wins over
        /// "LNP", and a null value leaves the cooler type unchanged. The gas label then shows the
        /// pump state for LNP or the Event1 state otherwise, keeping the setter's "Unknown" text
        /// when that status is not a bool.
        /// </summary>
        private void CoolerType_SelectionChanged(object sender, TAListSelectChangedEventArgs e)
        {
            TADataSet<string> st = sender as TADataSet<string>;
            labelCoolerType.Text = accessor.GetInstString(st.GetDataSetValue() as string);
            string coolerType = st.GetDataSetValue() as string;
            if (coolerType != null)
            {
                SelectedCoolerType = coolerType.Contains("RCS") ? CoolerTypes.RCS :
                    coolerType.Contains("LNP") ? CoolerTypes.LNP : CoolerTypes.Unknown;
            }
            if (SelectedCoolerType == CoolerTypes.LNP)
            {
                object LN2PumpStateObj = iiAccessor.GetActualStatusValue("LN2PumpState");
                if (LN2PumpStateObj is bool) labelGasStatus.Text = (bool)LN2PumpStateObj ? Resources.String_ON : Resources.String_OFF;
            }
            else
            {
                object Event1StateObj = iiAccessor.GetActualStatusValue("Event1State");
                if (Event1StateObj is bool) labelGasStatus.Text = (bool)Event1StateObj ? Resources.String_ON : Resources.String_OFF;
            }
            // Runs after the property setter so the fill and LNP pump toolbar buttons end up shown
            // only for LNP coolers.
            btnToggleFill.Visible = btnToggleLNPPump.Visible = SelectedCoolerType == CoolerTypes.LNP;
        }

        /// <summary>
        /// Reads the public SignalList field by reflection. Each signal's Data.Name is set to its
        /// signal name so the shared InstrumentSignalChanged handler can tell the signals apart.
        /// Removing the handler before adding it keeps repeated calls from subscribing twice.
        /// </summary>
        private void HookupRealtimeSignalEvents()
        {
            FieldInfo signalTable = accessor.RealTimeBlock.GetType().GetField("SignalList"); // assume non-null
            TAList<RealTimeSignal> signals = signalTable.GetValue(accessor.RealTimeBlock) as TAList<RealTimeSignal>;
            if (signals == null) return;

            // Hook up real time signal changing events
            int idx = signals.Contains("Signal.DSC.CellPurgeFlow");
            // Contains returns -1 when the DSC-specific signal is missing, so the common
            // purge-flow signal is used instead; both names are also accepted by the handler.
            if (idx == -1) idx = signals.Contains("Signal.Common.CellPurgeFlow");
            if (idx >= 0)
            {
                signals[idx].Data.Name = signals[idx].signalName;
                signals[idx].Data.ValueChanged -= InstrumentSignalChanged;
                signals[idx].Data.ValueChanged += InstrumentSignalChanged;
            }

            idx = signals.Contains("Signal.Common.Temperature");
            if (idx >= 0)
            {
                signals[idx].Data.Name = signals[idx].signalName;
                signals[idx].Data.ValueChanged -= InstrumentSignalChanged;
                signals[idx].Data.ValueChanged += InstrumentSignalChanged;
            }

            // Flange temperature has no common fallback; without it labelFlangeTemp keeps its
            // designer text.
            idx = signals.Contains("Signal.DSC.FlangeC");
            if (idx >= 0)
            {
                signals[idx].Data.Name = signals[idx].signalName;
                signals[idx].Data.ValueChanged -= InstrumentSignalChanged;
                signals[idx].Data.ValueChanged += InstrumentSignalChanged;
            }

            // Same DSC-first, common-fallback lookup as the cell purge flow.
            idx = signals.Contains("Signal.DSC.BasePurgeFlow");
            if (idx == -1) idx = signals.Contains("Signal.Common.BasePurgeFlow");
            if (idx >= 0)
            {
                signals[idx].Data.Name = signals[idx].signalName;
                signals[idx].Data.ValueChanged -= InstrumentSignalChanged;
                signals[idx].Data.ValueChanged += InstrumentSignalChanged;
            }
        }

        //receives real time signal changing event
        private void InstrumentSignalChanged(object sender, TADoubleSet.DataSetValueChangedEventArgs e)
        {
            // Dispatches on the Name that HookupRealtimeSignalEvents stamped on the data set. With
            // no gas selected (index -1), the purge header shows the generic purge-gas text;
            // otherwise colons are stripped from the selected item. An item "A: B" therefore gives
            // "A B:" followed by spaces and the signal's value text.
            TADoubleSet theSignal = sender as TADoubleSet;
            if (theSignal.Name == "Signal.DSC.CellPurgeFlow" || theSignal.Name == "Signal.Common.CellPurgeFlow")
            {
                if (comboBoxGasSelector.SelectedIndex < 0)
                    expanderPurgeGas.ExpanderText = Resources.String_Purge_Gas;
                else
                    expanderPurgeGas.ExpanderText = comboBoxGasSelector.SelectedItem.ToString().Replace(":", "") + ":             " + theSignal.ValueText;
            }
            else if (theSignal.Name == "Signal.Common.Temperature")
            {
                // The fixed spacing in the resource string and literal lines the value up within
                // the expander header.
                expanderTemperature.ExpanderText = Resources.String_Temperature______________ + "      " + theSignal.ValueText;
            }
            else if (theSignal.Name == "Signal.DSC.FlangeC")
            {
                labelFlangeTemp.Text = theSignal.ValueText;
            }
            else if (theSignal.Name == "Signal.DSC.BasePurgeFlow" || theSignal.Name == "Signal.Common.BasePurgeFlow")
            {
                labelBasePurgeValue.Text = theSignal.ValueText;
            }
        }

        //hook up the event on object validity changed
        public bool HookupStatusValueChangedEvent([Localizable(false)] string statusName)
        {
            // Returns false offline or when the named status does not exist, and true once a
            // handler is attached. The status struct is read from StatusBlock's StatusParameters
            // field by reflection, and the handler is picked by the status object's runtime type.
            // A type other than string, bool or int throws NotImplementedException, which escapes
            // the constructor.
            if (accessor.Startup.InstOffline)
                return false;

            FieldInfo StatusTable = iiAccessor.StatusBlock.GetType().GetField("StatusParameters");
            object structInstance = StatusTable.GetValue(iiAccessor.StatusBlock);

            //the status property doesnt not exist, most likely because the GDM status is disabled (since SelectedCoolerType is soft enabled)
            if (!iiAccessor.IsObjectExist(statusName, structInstance, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField))
                return false;

            // Remove-then-add keeps a single subscription per status, and the Name assignment lets
            // the shared handlers distinguish statuses.
            object status = iiAccessor.GetObjectField(statusName, structInstance);
            if (status is TADataSet<string>)
            {
                ((TADataSet<string>)status).ValueChanged -= DSCGeneral_StringValueChanged;
                ((TADataSet<string>)status).ValueChanged += DSCGeneral_StringValueChanged;
                ((TADataSet<string>)status).Name = statusName;
            }
            else if (status is TABoolSet)
            {
                ((TADataSet<bool>)status).ValueChanged -= DSCGeneral_BoolValueChanged;
                ((TADataSet<bool>)status).ValueChanged += DSCGeneral_BoolValueChanged;
                ((TADataSet<bool>)status).Name = statusName;
            }
            else if (status is TAIntSet)
            {
                ((TADataSet<int>)status).ValueChanged -= DSCGeneral_IntValueChanged;
                ((TADataSet<int>)status).ValueChanged += DSCGeneral_IntValueChanged;
                ((TADataSet<int>)status).Name = statusName;
            }
            else throw new System.NotImplementedException(Resources.DSCGeneral_HookupStatusValueChangedEvent_Unimplemented_data_type);

            //update if any of the gas status changed---------------------------
            comboBoxGasSelector.Items.Clear();
            // Every successful hookup rebuilds both items, with index 0 always gas 1 and index 1
            // gas 2. DSCGeneral_StringValueChanged relies on this order, and the combo index is
            // what is sent as GasSelectorSetting.
            comboBoxGasSelector.Items.Add(Resources.String_Gas_1__ + accessor.GetInstString(iiAccessor.GetStatusValue("Gas1")));
            comboBoxGasSelector.Items.Add(Resources.String_Gas_2__ + accessor.GetInstString(iiAccessor.GetStatusValue("Gas2")));

            // Uses whichever cooler type is known at this point; a missing or false status shows
            // OFF.
            if (SelectedCoolerType == CoolerTypes.LNP)
            {
                TADataSet<bool> LN2PumpStatus = iiAccessor.GetStatusObject("LN2PumpState") as TADataSet<bool>;
                labelGasStatus.Text = LN2PumpStatus != null && LN2PumpStatus.value ? Resources.String_ON : Resources.String_OFF;
            }
            else
            {
                TADataSet<bool> EventStatus = iiAccessor.GetStatusObject("Event1State") as TADataSet<bool>;
                labelGasStatus.Text = EventStatus != null && EventStatus.value ? Resources.String_ON : Resources.String_OFF;
            }
            //------------------------------------------------------------------
            return true;
        }

        /// <summary>
        /// The gas label follows LN2PumpState only for LNP coolers and Event1State only for other
        /// cooler types. Other bool statuses update just their tooltip. &amp;&amp; binds tighter
        /// than ||, so each name is paired with its own cooler test.
        /// </summary>
        private void DSCGeneral_BoolValueChanged(object sender, TADataSet<bool>.DataSetValueChangedEventArgs e)
        {
            TADataSet<bool> bs = sender as TADataSet<bool>;
            if (bs != null)
            {
                if (bs.Name == "LN2PumpState" && SelectedCoolerType == CoolerTypes.LNP ||
                    bs.Name == "Event1State" && SelectedCoolerType != CoolerTypes.LNP)
                {
                    labelGasStatus.Text = bs.value ? Resources.String_ON : Resources.String_OFF;
                }
                SetTooltipText(bs.Name);
            }
        }

        /// <summary>
        /// Int statuses only affect tooltips; shutter visibility is handled by PCAStatusChanged.
        /// </summary>
        private void DSCGeneral_IntValueChanged(object sender, TADataSet<int>.DataSetValueChangedEventArgs e)
        {
            TADataSet<int> ss = sender as TADataSet<int>;
            if (ss != null) SetTooltipText(ss.Name);
        }

        /// <summary>
        /// Gas names replace their combo item in place, guarded by Count so an unfilled combo is
        /// left alone. A cooler type change is forwarded with placeholder selection arguments that
        /// CoolerType_SelectionChanged does not read.
        /// </summary>
        private void DSCGeneral_StringValueChanged(object sender, TADataSet<string>.DataSetValueChangedEventArgs e)
        {
            TADataSet<string> ss = sender as TADataSet<string>;
            if (ss != null)
            {
                if (ss.Name == "Gas1" && comboBoxGasSelector.Items.Count > 0)
                    comboBoxGasSelector.Items[0] = Resources.String_Gas_1__ + accessor.GetInstString(ss.value);
                else if (ss.Name == "Gas2" && comboBoxGasSelector.Items.Count > 1)
                    comboBoxGasSelector.Items[1] = Resources.String_Gas_2__ + accessor.GetInstString(ss.value);
                else if (ss.Name == "SelectedCoolerType") CoolerType_SelectionChanged(ss, new TAListSelectChangedEventArgs(-1, 0));
            }
        }

        #endregion

        //retrieve variable value from backend
        private void InitialDataLinks()
        {
            // make sure we have an offline CustomControlDataObj to work with
            if (accessor.Startup.InstOffline
                && accessor.CustomDataObj == null)
            {
                accessor.CustomDataObj = accessor.CreateTypedExperimentObject("CustomDataObjects",
                    new object[] { accessor.Startup.InstOffline,
                                   accessor.Instance });
            }
            // Fills every data-linked control from the custom data object.
            // buttonSetTemperature_Click needs a TADoubleSet in the standby text box's Tag, and
            // treats the input as invalid without one.
            if (accessor.CustomDataObj != null)
            {
                //load data into control panel
                CustomDataLink.GetAllDataFromAccessor(accessor, accessor.CustomDataObj, true); //load data from backend
            }

            // make extra sure we have a valid Preferences object to work with
            if (accessor.Startup.InstOffline
                && accessor.InstrumentPreferences == null)
            {
                accessor.InstrumentPreferences = accessor.CreateTypedExperimentObject("Preferences",
                    new object[] { accessor.Startup.InstOffline,
                                   Helpers.CloneObjectBin(accessor.OfflineInstrumentPreferences) });
            }


            //getting gas setting from backend and set the selection
            object xmlRpcObj = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.GasSelectorSetting", typeof(TAIntSet), accessor.Startup,
                TACommandType.Get, null);

            // Setting SelectedIndex raises OnGasSelectedChanged, which reads the backend again,
            // finds the same value and sends no Set. The returned value must lie within the
            // combo's item range.
            if (xmlRpcObj != null && xmlRpcObj is TAIntSet && (xmlRpcObj as TAIntSet).value != this.comboBoxGasSelector.SelectedIndex)
                this.comboBoxGasSelector.SelectedIndex = (xmlRpcObj as TAIntSet).value;

            //getting gas flow rate from backend and set text filed (moved to Load)

            // make a stab at constructing the shared GDM object if we need one
            if (accessor.Startup.InstOffline
                && accessor.GDM == null)
            {
                accessor.GDM = accessor.CreateTypedExperimentObject("GDM",
                    new object[] { accessor.Startup.InstOffline,
                                   Helpers.CloneObjectBin(accessor.OfflineGDM) });
            }
        }

        /// <summary>
        /// InitLayout runs when the panel is added to a parent, after the constructor has hooked
        /// the status events and filled the gas items.
        /// </summary>
        protected override void InitLayout()
        {
            base.InitLayout();

            if (!accessor.Startup.InstOffline)
            {
                InitialDataLinks();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires the handlers: buttonGasToggle to OnToggleCoolerType,
        /// buttonSetTemperature and button1 to the set methods, the combo to OnGasSelectedChanged,
        /// and the six toolbar buttons to OnButtonClick with distinct Tags.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSCGeneral));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.panelTop = new System.Windows.Forms.Panel();
            this.expanderTemperature = new CalroVex.Misc.CustomControls.ControlExpander();
            this.panelTemperature = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelCoolerType = new System.Windows.Forms.Label();
            this.labelFlangeTemp = new System.Windows.Forms.Label();
            this.lblLink_TempCntrlCmd_E = new System.Windows.Forms.Label();
            this.labelGasStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonGasToggle = new System.Windows.Forms.Button();
            this.buttonSetTemperature = new System.Windows.Forms.Button();
            this.Link_TempCntrlCmd_E = new System.Windows.Forms.TextBox();
            this.expanderPurgeGas = new CalroVex.Misc.CustomControls.ControlExpander();
            this.panelPurgeGas = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.labelBasePurgeValue = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.Link_FlowRate_E = new System.Windows.Forms.TextBox();
            this.lblLink_FlowRate_E = new System.Windows.Forms.Label();
            this.comboBoxGasSelector = new System.Windows.Forms.ComboBox();
            this.toolStrip1 = new CalroVex.Utils.ToolStripNoDrag();
            this.toolStripButtonLid = new System.Windows.Forms.ToolStripButton();
            this.btnToggleEvent = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAirCool = new System.Windows.Forms.ToolStripButton();
            this.btnToggleLNPPump = new System.Windows.Forms.ToolStripButton();
            this.btnToggleFill = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonShutter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.CustomDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelTemperature.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelPurgeGas.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.SystemColors.Window;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelTop);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Controls.Add(this.expanderTemperature);
            this.panelTop.Controls.Add(this.panelTemperature);
            this.panelTop.Controls.Add(this.expanderPurgeGas);
            this.panelTop.Controls.Add(this.panelPurgeGas);
            this.panelTop.Name = "panelTop";
            // 
            // expanderTemperature
            // 
            resources.ApplyResources(this.expanderTemperature, "expanderTemperature");
            this.expanderTemperature.AttachedPanel = this.panelTemperature;
            this.expanderTemperature.BackColor = System.Drawing.Color.Transparent;
            this.expanderTemperature.ExclusiveOpen = false;
            this.expanderTemperature.ExpandedState = true;
            this.expanderTemperature.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.expanderTemperature.ForwardFocus = false;
            this.expanderTemperature.Name = "expanderTemperature";
            this.expanderTemperature.SimpleExpander = false;
            // 
            // panelTemperature
            // 
            resources.ApplyResources(this.panelTemperature, "panelTemperature");
            this.panelTemperature.Controls.Add(this.tableLayoutPanel1);
            this.panelTemperature.Name = "panelTemperature";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblLink_TempCntrlCmd_E, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelFlangeTemp, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelGasStatus, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelCoolerType, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonGasToggle, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonSetTemperature, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.Link_TempCntrlCmd_E, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelCoolerType
            // 
            resources.ApplyResources(this.labelCoolerType, "labelCoolerType");
            this.tableLayoutPanel1.SetColumnSpan(this.labelCoolerType, 2);
            this.labelCoolerType.Name = "labelCoolerType";
            // 
            // labelFlangeTemp
            // 
            resources.ApplyResources(this.labelFlangeTemp, "labelFlangeTemp");
            this.tableLayoutPanel1.SetColumnSpan(this.labelFlangeTemp, 2);
            this.labelFlangeTemp.Name = "labelFlangeTemp";
            // 
            // lblLink_TempCntrlCmd_E
            // 
            resources.ApplyResources(this.lblLink_TempCntrlCmd_E, "lblLink_TempCntrlCmd_E");
            this.lblLink_TempCntrlCmd_E.Name = "lblLink_TempCntrlCmd_E";
            // 
            // labelGasStatus
            // 
            resources.ApplyResources(this.labelGasStatus, "labelGasStatus");
            this.labelGasStatus.Name = "labelGasStatus";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // buttonGasToggle
            // 
            resources.ApplyResources(this.buttonGasToggle, "buttonGasToggle");
            this.buttonGasToggle.BackColor = System.Drawing.SystemColors.Control;
            this.buttonGasToggle.Name = "buttonGasToggle";
            this.buttonGasToggle.UseVisualStyleBackColor = true;
            this.buttonGasToggle.Click += new System.EventHandler(this.OnToggleCoolerType);
            // 
            // buttonSetTemperature
            // 
            resources.ApplyResources(this.buttonSetTemperature, "buttonSetTemperature");
            this.buttonSetTemperature.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSetTemperature.Name = "buttonSetTemperature";
            this.buttonSetTemperature.UseVisualStyleBackColor = true;
            this.buttonSetTemperature.Click += new System.EventHandler(this.buttonSetTemperature_Click);
            // 
            // Link_TempCntrlCmd_E
            // 
            resources.ApplyResources(this.Link_TempCntrlCmd_E, "Link_TempCntrlCmd_E");
            this.Link_TempCntrlCmd_E.Name = "Link_TempCntrlCmd_E";
            this.CustomDataLink.SetRpcFieldName(this.Link_TempCntrlCmd_E, "Instrument.CustomDataObjs.Cell_USBSetting_StandbyTemp [TADoubleSet]");
            // 
            // expanderPurgeGas
            // 
            resources.ApplyResources(this.expanderPurgeGas, "expanderPurgeGas");
            this.expanderPurgeGas.AttachedPanel = this.panelPurgeGas;
            this.expanderPurgeGas.BackColor = System.Drawing.Color.Transparent;
            this.expanderPurgeGas.ExclusiveOpen = false;
            this.expanderPurgeGas.ExpandedState = true;
            this.expanderPurgeGas.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.expanderPurgeGas.ForwardFocus = false;
            this.expanderPurgeGas.Name = "expanderPurgeGas";
            this.expanderPurgeGas.SimpleExpander = false;
            // 
            // panelPurgeGas
            // 
            resources.ApplyResources(this.panelPurgeGas, "panelPurgeGas");
            this.panelPurgeGas.Controls.Add(this.flowLayoutPanel2);
            this.panelPurgeGas.Controls.Add(this.flowLayoutPanel1);
            this.panelPurgeGas.Controls.Add(this.comboBoxGasSelector);
            this.panelPurgeGas.Name = "panelPurgeGas";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.label4);
            this.flowLayoutPanel2.Controls.Add(this.labelBasePurgeValue);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelBasePurgeValue
            // 
            resources.ApplyResources(this.labelBasePurgeValue, "labelBasePurgeValue");
            this.labelBasePurgeValue.Name = "labelBasePurgeValue";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Controls.Add(this.Link_FlowRate_E);
            this.flowLayoutPanel1.Controls.Add(this.lblLink_FlowRate_E);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Name = "button1";
            this.button1.Tag = "SetGap";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnApplyPurge);
            // 
            // Link_FlowRate_E
            // 
            resources.ApplyResources(this.Link_FlowRate_E, "Link_FlowRate_E");
            this.Link_FlowRate_E.Name = "Link_FlowRate_E";
            // 
            // lblLink_FlowRate_E
            // 
            resources.ApplyResources(this.lblLink_FlowRate_E, "lblLink_FlowRate_E");
            this.lblLink_FlowRate_E.Name = "lblLink_FlowRate_E";
            // 
            // comboBoxGasSelector
            // 
            this.comboBoxGasSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGasSelector.FormattingEnabled = true;
            this.comboBoxGasSelector.Items.AddRange(new object[] {
            resources.GetString("comboBoxGasSelector.Items"),
            resources.GetString("comboBoxGasSelector.Items1")});
            resources.ApplyResources(this.comboBoxGasSelector, "comboBoxGasSelector");
            this.comboBoxGasSelector.Name = "comboBoxGasSelector";
            this.comboBoxGasSelector.SelectedIndexChanged += new System.EventHandler(this.OnGasSelectedChanged);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonLid,
            this.btnToggleEvent,
            this.toolStripButtonAirCool,
            this.btnToggleLNPPump,
            this.btnToggleFill,
            this.toolStripButtonShutter,
            this.toolStripSeparator1,
            this.toolStripButtonOptions});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonLid
            // 
            this.toolStripButtonLid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonLid, "toolStripButtonLid");
            this.toolStripButtonLid.Name = "toolStripButtonLid";
            this.toolStripButtonLid.Tag = "LidAction";
            this.toolStripButtonLid.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // btnToggleEvent
            // 
            this.btnToggleEvent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnToggleEvent, "btnToggleEvent");
            this.btnToggleEvent.Name = "btnToggleEvent";
            this.btnToggleEvent.Tag = "DSCEvent";
            this.btnToggleEvent.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripButtonAirCool
            // 
            this.toolStripButtonAirCool.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAirCool, "toolStripButtonAirCool");
            this.toolStripButtonAirCool.Name = "toolStripButtonAirCool";
            this.toolStripButtonAirCool.Tag = "DSCAirCool";
            this.toolStripButtonAirCool.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // btnToggleLNPPump
            // 
            this.btnToggleLNPPump.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnToggleLNPPump, "btnToggleLNPPump");
            this.btnToggleLNPPump.Name = "btnToggleLNPPump";
            this.btnToggleLNPPump.Tag = "DSCToggleLNPPump";
            this.btnToggleLNPPump.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // btnToggleFill
            // 
            this.btnToggleFill.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnToggleFill, "btnToggleFill");
            this.btnToggleFill.Name = "btnToggleFill";
            this.btnToggleFill.Tag = "DSCToggleLNPFill";
            this.btnToggleFill.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripButtonShutter
            // 
            this.toolStripButtonShutter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShutter.Image = Resources.shutter;
            resources.ApplyResources(this.toolStripButtonShutter, "toolStripButtonShutter");
            this.toolStripButtonShutter.Name = "toolStripButtonShutter";
            this.toolStripButtonShutter.Tag = "DSCShutter";
            this.toolStripButtonShutter.ToolTipText = Resources.String_Shutter_disabled;
            this.toolStripButtonShutter.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonOptions
            // 
            this.toolStripButtonOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonOptions, "toolStripButtonOptions");
            this.toolStripButtonOptions.Name = "toolStripButtonOptions";
            this.toolStripButtonOptions.Click += new System.EventHandler(this.toolStripButtonOptions_Click);
            // 
            // CustomDataLink
            // 
            this.CustomDataLink.accessor = null;
            this.CustomDataLink.AutoApplyData = true;
            this.CustomDataLink.AutoGetData = true;
            this.CustomDataLink.ClientInterface = "TAInstInterface";
            this.CustomDataLink.IncludeUnitInTextBox = false;
            this.CustomDataLink.InstObjNamespace = "Instrument.CustomDataObjs";
            this.CustomDataLink.InstType = "NGDSC";
            this.CustomDataLink.MainAssembly = "InstrumentControl";
            this.CustomDataLink.ParentForm = null;
            this.CustomDataLink.Tag = null;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DSCGeneral
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "DSCGeneral";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelTemperature.ResumeLayout(false);
            this.panelTemperature.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelPurgeGas.ResumeLayout(false);
            this.panelPurgeGas.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Passes the Options button, whose Tag the constructor set to a unique panel id, to the
        /// application's command handler; does nothing if the app is not an ICmdConsumer.
        /// </summary>
        private void toolStripButtonOptions_Click(object sender, EventArgs e)
        {
            ICmdConsumer cmdTarget = MainApp.App as ICmdConsumer;
            if (cmdTarget != null)
            {
                cmdTarget.HandleCmd(new MenuItemWrapper(sender));
            }
        }

        /// <summary>
        /// Shared by the lid, event, air cool, LNP pump, fill and shutter buttons; the clicked
        /// button is wrapped and passed on, and the buttons differ by their Tag strings.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            ICmdConsumer cmdTarget = MainApp.App as ICmdConsumer;
            if (cmdTarget != null)
            {
                cmdTarget.HandleCmd(new MenuItemWrapper(sender));
            }
        }

        /// <summary>
        /// Parses the text in the current culture and accepts it only inside the inclusive min/max
        /// of the TADoubleSet in the Tag. For example, with min 0 and max 100, "150" is rejected
        /// with an error icon and the text selected. A remote failure, either no reply or a value
        /// not exactly equal to the request, raises notification 2509 instead of the error icon.
        /// </summary>
        private void buttonSetTemperature_Click(object sender, EventArgs e)
        {

            bool pass = false;
            double temp;
            // send Standby to stop logging, for some reason Cell.USBSetting.StandbyTemp will enter logging mode
            if (Double.TryParse(Link_TempCntrlCmd_E.Text, out temp)
                && Link_TempCntrlCmd_E.Tag is TADoubleSet)
            {
                TADoubleSet RefTemp = Link_TempCntrlCmd_E.Tag as TADoubleSet;
                if (temp >= RefTemp.min && temp <= RefTemp.max)
                {
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cmd.Standby", accessor.Startup);

                    // The Tag's data set itself is changed and keeps the new value even if the Set
                    // fails.
                    RefTemp.value = temp;
                    object xmlRpcObj = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.USBSetting.StandbyTemp",
                            typeof(TADoubleSet), accessor.Startup, TACommandType.Set, RefTemp);
                    if (xmlRpcObj != null && xmlRpcObj is TADoubleSet)
                    {
                        if ((xmlRpcObj as TADoubleSet).value.Equals(temp))
                            pass = true;
                    }

                    if (!pass)
                    {
                        MainAppNotify.NotifyNoDialog(NotificationLevel.SYS_ERROR, 2509,
                                            Resources.String_Failed_to_set_Standby_Temperature_);
                        pass = true; //suppress duplicated notify
                    }
                }
            }
            // pass is false here only for unparsable or out-of-range input, or a missing Tag; a
            // failed remote Set has already been reported.
            errorProvider1.SetError(Link_TempCntrlCmd_E, pass ? string.Empty :
                Resources.String_The_value_is_out_of_range_or_invalid);
            if (!pass)
            {
                Link_TempCntrlCmd_E.Focus();
                Link_TempCntrlCmd_E.SelectAll();
            }
        }

        /// <summary>
        /// Same flow as the standby temperature, but the range comes from the Flow2Rate data set,
        /// fetched into the Tag on first use. If that fetch returns null, the Tag stays null, the
        /// click is treated as invalid and the next click fetches again. A remote failure raises
        /// notification 2510.
        /// </summary>
        private void OnApplyPurge(object sender, EventArgs e)
        {
            bool pass = false;
            double purge;
            if (Link_FlowRate_E.Tag == null)
                Link_FlowRate_E.Tag = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.Flow2Rate", typeof(TADoubleSet), accessor.Startup,
                    TACommandType.Get, null);
            if (Double.TryParse(Link_FlowRate_E.Text, out purge)
                && Link_FlowRate_E.Tag is TADoubleSet)
            {
                TADoubleSet RefFlow = Link_FlowRate_E.Tag as TADoubleSet;
                if (purge >= RefFlow.min && purge <= RefFlow.max)
                {
                    RefFlow.value = purge;
                    object xmlRpcObj = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.Flow2Rate", typeof(TADoubleSet), accessor.Startup,
                            TACommandType.Set, RefFlow);
                    if (xmlRpcObj != null && xmlRpcObj is TADoubleSet)
                    {
                        if ((xmlRpcObj as TADoubleSet).value.Equals(purge))
                            pass = true;
                    }

                    if (!pass)
                    {
                        MainAppNotify.NotifyNoDialog(NotificationLevel.SYS_ERROR, 2510,
                                                    Resources.String_Failed_to_set_gas_flow_);
                        pass = true; //suppress duplicated notify
                    }
                }
            }

            errorProvider1.SetError(Link_FlowRate_E, pass ? string.Empty :
                Resources.String_The_value_is_out_of_range_or_invalid);
            if (!pass)
            {
                Link_FlowRate_E.Focus();
                Link_FlowRate_E.SelectAll();
            }
        }

        /// <summary>
        /// Maps a status name to its toolbar button and on/off tooltip texts; unlisted names leave
        /// the button null and change nothing. The current value is read again from the status
        /// block rather than taken from event arguments.
        /// </summary>
        private void SetTooltipText(string commandText)
        {
            ToolStripButton toolStripButton = null;
            string toolTipTextOn = string.Empty;
            string toolTipTextOff = string.Empty;
            switch (commandText)
            {
                case "LidOpen": toolStripButton = toolStripButtonLid; toolTipTextOn = Resources.String_Close_Lid; toolTipTextOff = Resources.String_Open_Lid; break;
                case "LN2PumpState": toolStripButton = btnToggleLNPPump; toolTipTextOn = Resources.String_Disable_LN2P; toolTipTextOff = Resources.String_Enable_LN2P; break;
                case "Event1State":
                    toolStripButton = btnToggleEvent;
                    commandText = "Event1State";
                    toolTipTextOn = Resources.Disable_Disable_Event;
                    toolTipTextOff = Resources.String_Enable_Event;
                    break;
                case "AirCoolState": toolStripButton = toolStripButtonAirCool; toolTipTextOn = Resources.String_Disable_Air; toolTipTextOff = Resources.String_Enable_Air; break;
                case "GDMDeviceEnable": toolStripButton = btnToggleFill; toolTipTextOn = Resources.String_Disable_Gas; toolTipTextOff = Resources.String_Enable_Gas; break;
                case "PCAStatus": toolStripButton = toolStripButtonShutter; toolTipTextOn = Resources.String_Open_shutter; toolTipTextOff = Resources.String_Close_shutter; break;
            } // switch

            if (!string.IsNullOrEmpty(commandText) && toolStripButton != null)
            {
                object newValue = iiAccessor.GetActualStatusValue(commandText);

                // Bool statuses pick the on text for true. Integer values are handled only for the
                // shutter: Opened uses the "on" text, Closed the "off" text, and Disabled or any
                // other value the disabled text.
                if (newValue is bool) toolStripButton.ToolTipText = (bool)newValue ? toolTipTextOn : toolTipTextOff;
                else if (newValue is int && toolStripButton.Name == "toolStripButtonShutter") // i.e. PCA status
                    switch ((PublicDefs.PCAStatusEnum)(int)newValue)
                    {
                        case PublicDefs.PCAStatusEnum.PCAOpened: toolStripButton.ToolTipText = toolTipTextOn; break;
                        case PublicDefs.PCAStatusEnum.PCAClosed: toolStripButton.ToolTipText = toolTipTextOff; break;
                        case PublicDefs.PCAStatusEnum.PCADisabled: default: toolStripButton.ToolTipText = Resources.String_Shutter_disabled; break;
                    }
            }
        }

        /// <summary>
        /// The setter first resets the controls: label and gas toggle visible, LNP pump button
        /// hidden, label text "Unknown". It then applies the type: LNP sets "LN2P" and shows the
        /// pump button, RCS sets "RCS", Unknown hides the label and toggle. Callers set the real
        /// gas status text afterwards.
        /// </summary>
        private CoolerTypes SelectedCoolerType
        {
            get
            {
                return selectedCoolerType;
            }
            set
            {
                selectedCoolerType = value;
                labelGasStatus.Visible = buttonGasToggle.Visible = true;
                btnToggleLNPPump.Visible = false;
                labelGasStatus.Text = Resources.Unknown;
                if (value == CoolerTypes.LNP)
                {
                    buttonGasToggle.Text = "LN2P";
                    // OnToggleCoolerType branches on the property, not on this Tag.
                    buttonGasToggle.Tag = "DSCToggleLNPPump";
                    btnToggleLNPPump.Visible = true;
                }
                else if (value == CoolerTypes.RCS)
                {
                    buttonGasToggle.Text = "RCS";
                    buttonGasToggle.Tag = "DSCEvent";
                }
                else // unknown cooler type
                {
                    labelGasStatus.Visible = buttonGasToggle.Visible = false;
                    buttonGasToggle.Tag = "DSCEvent";
                }
            }
        }

        //Online mode: toggle the event for RCS coolers or the pump for LNP coolers
        private void OnToggleCoolerType(object sender, EventArgs e)
        {
            // RCS routes through the app command handler as if the event toolbar button were
            // clicked. LNP sends the pump toggle command directly. Unknown does nothing; its
            // button is hidden anyway.
            if (SelectedCoolerType == CoolerTypes.RCS)
            {
                ICmdConsumer cmdTarget = MainApp.App as ICmdConsumer;
                if (cmdTarget != null)
                {
                    cmdTarget.HandleCmd(new MenuItemWrapper(btnToggleEvent));
                }
            }
            else if (SelectedCoolerType == CoolerTypes.LNP)
            {
                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.LNP.Cmd.PumpToggle", accessor.Startup);
            }
        }

        //Online mode: changing the current gas channel
        private void OnGasSelectedChanged(object sender, EventArgs e)
        {
            // Reads the backend selection first and sends a Set only when it differs from the
            // combo. This keeps the programmatic update in InitialDataLinks from echoing back, and
            // sends nothing when the Get returns null.
            object xmlRpcObj = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.GasSelectorSetting", typeof(TAIntSet), accessor.Startup,
                TACommandType.Get, null);

            if (xmlRpcObj != null && xmlRpcObj is TAIntSet && (xmlRpcObj as TAIntSet).value != this.comboBoxGasSelector.SelectedIndex)
            {
                (xmlRpcObj as TAIntSet).value = this.comboBoxGasSelector.SelectedIndex;
                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.GasSelectorSetting", typeof(TAIntSet), accessor.Startup,
                  TACommandType.Set, xmlRpcObj);
            }
        }
    }
}
