/*
 * Shows and edits an instrument cell's calibration settings: a cell serial number, a cell type, a
 * T0 type choice, five bias values and the hub transducer serial number. Every read and write goes
 * through TAXmlRpcProxyBase.CallRemoteMethod, with a dotted setting key and a GetValue or SetValue
 * command, against the thermal instrument's Startup accessor. Reads are skipped while the
 * instrument is offline. RefreshValuesOnForm fills the controls from the instrument. The bias
 * values can be sent to the instrument either from the edit boxes or from a loaded XML or
 * comma-separated file, and UserToFactory is issued after the bias writes. Several handlers fire
 * because code sets control text or selection, so the order in which fields and controls are set
 * matters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.InstrumentGeneralUI;
using CalroVex.Misc.CustomControls;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalGeneral.ThermalControls;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    public class ServiceCalibrationTab : DocTabBase
    {
        /// <summary>
        /// Maximum number of calibration points.
        /// </summary>
        private const int MAXPOINTS = 10;
        /// <summary>
        /// Cached hub transducer serial number. It stays null until the hub returns one, and it
        /// drives the visibility of btnApplyTransducerSerialNo in OnInstrumentSerialChanged.
        /// </summary>
        private string instrumentSerialNumber;
        /// <summary>
        /// Null when the settings passed to the constructor are not a
        /// ServiceCalibrationViewSettings, so every use is null-checked.
        /// </summary>
        private readonly ServiceCalibrationViewSettings viewSettings;

        private TriosHeaderControl triosHeaderControl1;
        private OptionsBorderBox optionsBorderBox5;
        private OptionsBorderBox optionsBorderBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelEcalSerial;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label ecalCellTypeLabel;
        private System.Windows.Forms.Label ecalThermocoupleCorrectionLabel;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// A ComboBox, despite its name, that lists the T0 types. Changing its selection writes the
        /// choice to the instrument through OnCoupleTypeSelectedChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox ecalThermocoupleTypeLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label ecalTimeOverTempLabel;
        private System.Windows.Forms.Label labelUnder100;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelOver400;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label labelOver600;
        private System.Windows.Forms.Label labelUnder50;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private ControlExpander controlExpanderECalValues;
        private System.Windows.Forms.Panel panelECalValues;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox editDeltaT;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox editT0;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox editHeater;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox editFlange;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox editDeltaT0;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button buttonSendValues;
        private System.Windows.Forms.Label labelT0Units;
        private System.Windows.Forms.Label labelHeaterUnits;
        private System.Windows.Forms.Label labelFlangeUnits;
        private System.Windows.Forms.Label labelDeltaT0Units;
        private System.Windows.Forms.Label labelDeltaTUnits;
        private GDM gdm1;
        private OptionsBorderBox optionsBorderBox2;
        private LNP lpn1;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.TextBox txtInstrumentSerialNo;
        private System.Windows.Forms.Button btnApplyTransducerSerialNo;
        private OptionsBorderBox optionsBorderBox3;
        private HubControl hubControl1;
        private System.Windows.Forms.Button btnShowInstError;
        private OptionsBorderBox optionsBorderBox4;
        private AutoSampler autoSampler1;

        /// <summary>
        /// Order matters here. The view settings are connected first, and InitializeComponent must
        /// run before any code touches a control. Values are refreshed only after the controls and
        /// event handlers exist.
        /// </summary>
        public ServiceCalibrationTab(IAppDoc doc, IAppViewSettings settings)
            : base(doc, settings)
        {
            Title = ThermalResources.Properties.Resources.CalibrationTabName;
            viewSettings = settings as ServiceCalibrationViewSettings;
            if (viewSettings != null) viewSettings.ConnectView(this);

            InitializeComponent();
            ShowOrHideSections();

            ConnectEvents();
            VisibleChanged += ServiceCalibrationTab_VisibleChanged;
            RefreshValuesOnForm();

            // Setting txtInstrumentSerialNo.Text fires OnInstrumentSerialChanged. At this point
            // instrumentSerialNumber is still null, so that handler fetches the hub serial number
            // and writes it back into the box. That second change fires the handler again, and
            // this time it only compares values.
            var iApp = MainApp.App as IHasInstrument;
            if (iApp != null)
            {
                var iTherm = iApp.Instrument as IThermalInstrument;
                if (iTherm != null)
                {
                    txtInstrumentSerialNo.Text = iTherm.Accessor.Startup.InstSerial;
                }
            }
            // The designer sets ExpandedState to true, so the ECal values panel starts open. This
            // line collapses it once setup is complete.
            controlExpanderECalValues.ExpandedState = false;
        }


        /// <summary>
        /// Reads each cell setting from the instrument and copies it into its control. Each control
        /// is updated only when the response has the expected type, so an unexpected response
        /// leaves that control as it was. Nothing happens when there is no thermal instrument or
        /// the instrument is offline.
        /// </summary>
        private void RefreshValuesOnForm()
        {
            var iApp = MainApp.App as IHasInstrument;
            if (iApp != null)
            {
                var iTherm = iApp.Instrument as IThermalInstrument;
                if (iTherm != null && !iTherm.Accessor.Startup.InstOffline)
                {
                    const string cmd = "Instrument.Cell.USBSetting.CellSerialNumber";
                    var respCellSN =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmd, typeof(TAStringSet), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });
                    var cellSN = respCellSN as TAStringSet;
                    if (cellSN != null)
                    {
                        labelEcalSerial.Text = cellSN.value;
                    }

                    const string cmdCellType = "Instrument.Cell.Type";

                    var respCellType =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdCellType, typeof(TAListSet<string>), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });

                    // The cell type is shown only when the first selection index lies within
                    // items. The label gets the text after the last dot of the selected item, so
                    // "Cell.Kind.Standard" shows "Standard". An item with no dot is shown whole,
                    // because LastIndexOf returns -1 and adding 1 gives 0.
                    if ((respCellType is TAListSet<string>) && (respCellType as TAListSet<string>).selections != null && (respCellType as TAListSet<string>).selections.Length>0 && (respCellType as TAListSet<string>).selections[0] >= 0 && (respCellType as TAListSet<string>).items.Length > (respCellType as TAListSet<string>).selections[0])
                        ecalCellTypeLabel.Text = (respCellType as TAListSet<string>).items[(respCellType as TAListSet<string>).selections[0]].Substring((respCellType as TAListSet<string>).items[(respCellType as TAListSet<string>).selections[0]].LastIndexOf(".", StringComparison.Ordinal) + 1);

                    const string cmdT0sType = "Instrument.Cell.T0Type";
                    var respT0sType =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdT0sType, typeof(TAListSet<string>), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });
                    if (respT0sType is TAListSet<string>)
                    {
                        // Items are rebuilt from the instrument's list each time, trimmed after
                        // the last dot in the same way as the cell type. Setting SelectedIndex
                        // fires OnCoupleTypeSelectedChanged. That handler writes only when the
                        // instrument's selection differs, so a refresh does not send the same
                        // value back.
                        ecalThermocoupleTypeLabel.Items.Clear();
                        foreach (var item in (respT0sType as TAListSet<string>).items)
                            ecalThermocoupleTypeLabel.Items.Add(item.Substring(item.LastIndexOf(".", StringComparison.Ordinal) + 1));

                        if ((respT0sType as TAListSet<string>).selections != null &&
                            (respT0sType as TAListSet<string>).selections.Length > 0 &&
                            ecalThermocoupleTypeLabel.Items.Count > (respT0sType as TAListSet<string>).selections[0] &&
                            (respT0sType as TAListSet<string>).selections[0] > -1)
                            ecalThermocoupleTypeLabel.SelectedIndex = (respT0sType as TAListSet<string>).selections[0];
                    }

                    const string cmdDeltaT = "Instrument.Cell.USBSetting.DeltaT.Bias";
                    var respDeltaT =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdDeltaT, typeof(TADoubleSet), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });
                    if (respDeltaT is TADoubleSet)
                    {
                        // Invariant culture keeps "." as the decimal separator whatever the
                        // locale. This matches the invariant parsing in buttonSendValues_Click, so
                        // a refreshed value parses back unchanged.
                        editDeltaT.Text = (respDeltaT as TADoubleSet).value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        labelDeltaTUnits.Text = (respDeltaT as TADoubleSet).units;
                    }

                    const string cmdDeltaT0 = "Instrument.Cell.USBSetting.DeltaT0.Bias";
                    var respDeltaT0 =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdDeltaT0, typeof(TADoubleSet), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });
                    if (respDeltaT0 is TADoubleSet)
                    {
                        editDeltaT0.Text = (respDeltaT0 as TADoubleSet).value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        labelDeltaT0Units.Text = (respDeltaT0 as TADoubleSet).units.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }

                    const string cmdFlange = "Instrument.Cell.USBSetting.Flange.Bias";
                    var respFlange =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdFlange, typeof(TADoubleSet), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });
                    if (respFlange is TADoubleSet)
                    {
                        editFlange.Text = (respFlange as TADoubleSet).value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        labelFlangeUnits.Text = (respFlange as TADoubleSet).units;
                    }

                    const string cmdHeater = "Instrument.Cell.USBSetting.Heater.Bias";
                    var respHeater =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdHeater, typeof(TADoubleSet), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });
                    if (respHeater is TADoubleSet)
                    {
                        editHeater.Text = (respHeater as TADoubleSet).value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        labelHeaterUnits.Text = (respHeater as TADoubleSet).units;
                    }

                    const string cmdT0 = "Instrument.Cell.USBSetting.T0.Bias";
                    var respT0 =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdT0, typeof(TADoubleSet), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });
                    if (respT0 is TADoubleSet)
                    {
                        editT0.Text = (respT0 as TADoubleSet).value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        labelT0Units.Text = (respT0 as TADoubleSet).units;
                    }

                    // Each Text assignment above fires OnValueTextChanged, which shows the send
                    // button. Hiding it here, after all five assignments, leaves it visible only
                    // once the user edits a value.
                    buttonSendValues.Visible = false;
                }
            }
        }

        private enum TemperatureSystemsCalibrationSection
        {
            Unknown = -1,
            UHPZeroHeatFlow = 0,
            AutoAsphalt,

        }

        /// <summary>
        /// Clears the grid and adds Points.max rows, then fills only the first Points.value rows,
        /// so any rows after those stay empty. The columns hold measured, correct and measured
        /// minus correct, each with two decimals. For example, measured 100.5 and correct 100.0
        /// give "100.50", "100.00" and "0.50".
        /// </summary>
        private void SetTableWithData(DataGridView dgv, TADoubleArraySet arraySet)
        {
            dgv.Rows.Clear();
            if (arraySet != null && arraySet.Points.max > 0)
            {
                dgv.Rows.Add(arraySet.Points.max);
                for (int i = 0; i < arraySet.Points.value; i++)
                {
                    dgv.Rows[i].Cells[0].Value = String.Format("{0:F2}", arraySet.Measured[i].value);
                    dgv.Rows[i].Cells[1].Value = String.Format("{0:F2}", arraySet.Correct[i].value);
                    dgv.Rows[i].Cells[2].Value = String.Format("{0:F2}", (arraySet.Measured[i].value - arraySet.Correct[i].value));
                }
            }
        }

        /// <summary>
        /// When this tab becomes visible, it records its document's file name in the static
        /// ThermalCalibrationBaseDoc.ActiveDocumentName. The most recently shown tab therefore
        /// defines the active document.
        /// </summary>
        void ServiceCalibrationTab_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                var thisTab = sender as DocTabBase;
                if (thisTab != null)
                {
                    CalroVex.ThermalGeneral.Calibrations.ThermalCalibrationBaseDoc.ActiveDocumentName = thisTab.Doc.FileName;
                }
            }
        }
        void VariablePreferences_PreferenceChanged(object sender, VariablePreferenceEventArgs e)
        {
            RefreshPageValues();
        }

        private void RefreshPageValues()
        {
        }

        /// <summary>
        /// Subscribes to the instrument's RunStateChanged event. DisconnectEvents removes this
        /// subscription during disposal, so the instrument stops calling into a disposed tab.
        /// </summary>
        private void ConnectEvents()
        {
            var iApp = MainApp.App as IHasInstrument;
            if (iApp != null)
            {
                iApp.Instrument.RunStateChanged += Instrument_RunStateChanged;
            }
        }

        private void DisconnectEvents()
        {
            var iApp = MainApp.App as IHasInstrument;
            if (iApp != null)
            {
                iApp.Instrument.RunStateChanged -= Instrument_RunStateChanged;
            }
        }

        /// <summary>
        /// Declared with new to hide the base class's static factory. It supplies the view-settings
        /// type that the constructor casts to.
        /// </summary>
        new public static IAppViewSettings CreateDefaultViewSettings()
        {
            return new ServiceCalibrationViewSettings();
        }

        public override void RefreshFromSettings()
        {
        }

        private void ShowOrHideSections()
        {
        }

        private delegate void NoParametersDelegate();

        /// <summary>
        /// RunStateChanged can be raised on a thread other than the UI thread. In that case the
        /// handler is queued with BeginInvoke, which does not wait; otherwise it runs inline.
        /// </summary>
        private void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
            }
            else
                OnRunStateChanged();
        }

        private void OnRunStateChanged()
        {
        }

        /// <summary>
        /// The instrument error button appears only when the user level string is exactly
        /// "Service", matched case-sensitively.
        /// </summary>
        private void ServiceCalibrationTab_Load(object sender, EventArgs e)
        {
            var iApp = MainApp.App as IHasInstrument;
            if (iApp != null)
            {
                var iTherm = iApp.Instrument as IThermalInstrument;
                if (iTherm != null)
                {
                    btnShowInstError.Visible = iTherm.Accessor.Startup.UserLevel == "Service";
                }
            }

            if (DesignMode)
                return;
        }

        /// <summary>
        /// Called from the Dispose override only. When disposing is true, it unsubscribes from the
        /// instrument and releases the view-settings link. When disposing is false, it does
        /// nothing.
        /// </summary>
        public void SpecialDispose(bool disposing)
        {
            if (disposing)
            {
                DisposeForm();
                DisconnectEvents();
                viewSettings?.DisconnectView();
            }
        }

        private void DisposeForm()
        {
        }

        private void OnViewTables(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a plain-text table. Each header is right-padded with spaces to at least 20
        /// characters and followed by "| ", and a fixed underline follows the header row. Each row
        /// then gives one entry per non-null cell followed by a newline, so a null cell adds
        /// nothing to its row.
        /// </summary>
        private string TableToText(DataGridView dgv)
        {
            string retVal = "";

            //  Compute the header
            foreach (DataGridViewTextBoxColumn c in dgv.Columns)
            {
                string headerText = c.HeaderText;
                while (headerText.Length < 20)
                    headerText += " ";
                retVal += headerText + "| ";
            }

            retVal += "\n_____________________________________________________________\n";

            //  Now the contents
            foreach (DataGridViewRow r in dgv.Rows)
            {
                foreach (DataGridViewCell c in r.Cells)
                    if (c.Value != null)
                        retVal += String.Format("{0:-####.##}           |", c.Value);
                retVal += "\n";
            }

            return retVal;
        }

        /// <summary>
        /// Loads bias values from a file chosen by the user and sends each value that was found to
        /// the instrument, then refreshes the form. A name ending in ".xml", in any case, is read
        /// as XML, and any other file is read as comma-separated lines.
        /// </summary>
        private void OnLoadECalValues(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog {
                DefaultExt = ".xml",
                Filter = ThermalResources.Properties.Resources.XMLOpenDialogTemplateString
            })
            {

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // -999.99 marks a value as not found in the file. A file value of exactly
                    // -999.99 therefore counts as absent and is never sent.
                    double deltaT = -999.99;
                    double deltaT0 = -999.99;
                    double flange = -999.99;
                    double heater = -999.99;
                    double t0 = -999.99;
                    if (dialog.SafeFileName != null && dialog.SafeFileName.ToLower().EndsWith(".xml"))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // With a null XmlResolver, Load does not fetch external DTDs or entities
                        // that the document refers to.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Load(dialog.FileName);

                        // Only the first ECAL element is read. With no ECAL element, the indexer
                        // returns null, nothing is parsed, and the invalid-file warning follows.
                        XmlNodeList ecalNodes = xmlDoc.GetElementsByTagName("ECAL");
                        XmlNode calDataNode = ecalNodes[0];
                        if (calDataNode != null)
                        {
                            foreach (XmlNode calNode in calDataNode.ChildNodes)
                            {
                                if (calNode.Name == "table")
                                {
                                    foreach (XmlNode valNode in calNode.ChildNodes)
                                    {
                                        double val;
                                        // Each entry under a "table" element supplies its value in
                                        // the "Adjusted" attribute and its key in "Name". An entry
                                        // whose Adjusted text is missing or does not parse is skipped.
                                        if (valNode.Attributes != null && double.TryParse(valNode.Attributes.GetNamedItem("Adjusted")?.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val))
                                        {
                                            switch (valNode.Attributes.GetNamedItem("Name")?.Value)
                                            {
                                                // Both "DeltaT" and "DeltaTIntercept" set deltaT, so
                                                // whichever entry comes later in the file wins.
                                                case "DeltaT":
                                                    deltaT = val;
                                                    break;

                                                case "DeltaTIntercept":
                                                    deltaT = val;
                                                    break;

                                                case "DeltaT0":
                                                    deltaT0 = val;
                                                    break;

                                                case "FlangeBias":
                                                    flange = val;
                                                    break;

                                                case "HeaterBias":
                                                    heater = val;
                                                    break;

                                                case "T0Bias":
                                                    t0 = val;
                                                    break;

                                                default:
                                                    break;

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each line is split on commas. The setting name is taken from field 0 and
                        // the value from field 3, so a line needs at least four fields. For
                        // example, "FlangeBias,a,b,0.25" sets flange to 0.25. Lines with an
                        // unknown name or an unparseable field 3 are ignored.
                        StreamReader streamReader = new StreamReader(dialog.FileName);
                        string line;

                        while ((line = streamReader.ReadLine()) != null)
                        {
                            string[] lineValue = line.Split(new[] { ',' });
                            if (lineValue.Length > 3)
                            {
                                double val;
                                if (double.TryParse(lineValue[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val))
                                {
                                    switch (lineValue[0])
                                    {
                                        case "DeltaT":
                                            deltaT = val;
                                            break;

                                        case "DeltaTIntercept":
                                            deltaT = val;
                                            break;

                                        case "DeltaT0":
                                            deltaT0 = val;
                                            break;

                                        case "FlangeBias":
                                            flange = val;
                                            break;

                                        case "HeaterBias":
                                            heater = val;
                                            break;

                                        case "T0Bias":
                                            t0 = val;
                                            break;

                                        default:
                                            break;

                                    }
                                }

                            }
                        }

                        streamReader.Close();
                    }

                    // The file is accepted only if it holds at least one value. A file without any
                    // gets the invalid-file warning and sends nothing.
                    if ((deltaT != -999.99) || (deltaT0 != -999.99) || (flange != -999.99) || (heater != -999.99) || (t0 != -999.99))
                    {
                        // Values are sent only when a thermal instrument is online. Otherwise the
                        // file is accepted but nothing is written, and RefreshValuesOnForm changes
                        // nothing.
                        IThermalInstrument iTherm = ((IHasInstrument)(MainApp.App)).Instrument as IThermalInstrument;
                        if (iTherm != null && !iTherm.Accessor.Startup.InstOffline)
                        {
                            // A single TADoubleSet is reused for all five writes, with only its
                            // value changed each time. Unlike CheckAndSendValueToInstrument, this
                            // path does not check values against the instrument's min and max.
                            TADoubleSet value = new TADoubleSet() { value = deltaT };
                            if (value.value != -999.99)
                                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.USBSetting.DeltaT.Bias",
                                                                    typeof(TADoubleSet), iTherm.Accessor.Startup, new object[] { TACommandType.SetValue, value });

                            value.value = deltaT0;
                            if (value.value != -999.99)
                                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.USBSetting.DeltaT0.Bias",
                                                                   typeof(TADoubleSet), iTherm.Accessor.Startup, new object[] { TACommandType.SetValue, value });

                            value.value = flange;
                            if (value.value != -999.99)
                                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.USBSetting.Flange.Bias",
                                                                    typeof(TADoubleSet), iTherm.Accessor.Startup, new object[] { TACommandType.SetValue, value });

                            value.value = heater;
                            if (value.value != -999.99)
                                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.USBSetting.Heater.Bias",
                                                                   typeof(TADoubleSet), iTherm.Accessor.Startup, new object[] { TACommandType.SetValue, value });

                            value.value = t0;
                            if (value.value != -999.99)
                                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.USBSetting.T0.Bias",
                                                                   typeof(TADoubleSet), iTherm.Accessor.Startup, new object[] { TACommandType.SetValue, value });

                            // Issued once, after all the bias writes, including when only some of
                            // the values were present in the file.
                            TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.Cmd.UserToFactory", iTherm.Accessor.Startup);
                        }
                        // RefreshValuesOnForm hides the send button only when the instrument is
                        // online. Hiding it again here covers the offline case as well.
                        RefreshValuesOnForm();
                        buttonSendValues.Visible = false;
                    }
                    else
                    {
                        TAMessageBox.Show(MainApp.App.MainForm, ThermalResources.Properties.Resources.Warning, ThermalResources.Properties.Resources.InvalidServiceCalibrationfile, MessageBoxButtons.OK,
                                          MessageBoxIcon.Warning, "");
                    }
                }
            }

        }

        /// <summary>
        /// Handles TextChanged for all five bias edit boxes. Any change, including one made by
        /// code, shows the send button.
        /// </summary>
        private void OnValueTextChanged(object sender, EventArgs e)
        {
            buttonSendValues.Visible = true;
        }

        /// <summary>
        /// The send button hides once all five fields parse, whether or not the instrument was
        /// online or a value was rejected. If any field is blank or does not parse, nothing is sent
        /// and the button stays visible.
        /// </summary>
        private void buttonSendValues_Click(object sender, EventArgs e)
        {
            bool close = false;
            var style = System.Globalization.NumberStyles.Float;
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            // Parsing uses NumberStyles.Float with invariant culture, so "0.5" and "1e-3" parse,
            // but "0,5" fails because Float does not allow group separators.
            if (!String.IsNullOrEmpty(editDeltaT.Text) && double.TryParse(editDeltaT.Text, style, culture, out var deltaT) &&
                !String.IsNullOrEmpty(editDeltaT0.Text) && double.TryParse(editDeltaT0.Text, style, culture, out var deltaT0) &&
                !String.IsNullOrEmpty(editFlange.Text) && double.TryParse(editFlange.Text, style, culture, out var flange) &&
                !String.IsNullOrEmpty(editHeater.Text) && double.TryParse(editHeater.Text, style, culture, out var heater) &&
                !String.IsNullOrEmpty(editT0.Text) && double.TryParse(editT0.Text, style, culture, out var t0))
            {
                var iApp = MainApp.App as IHasInstrument;
                if (iApp != null)
                {
                    var iTherm = iApp.Instrument as IThermalInstrument;
                    if (iTherm != null && !iTherm.Accessor.Startup.InstOffline)
                        if (CheckAndSendValueToInstrument(iTherm, "Instrument.Cell.USBSetting.DeltaT.Bias", deltaT) &&
                        CheckAndSendValueToInstrument(iTherm, "Instrument.Cell.USBSetting.DeltaT0.Bias", deltaT0) &&
                        CheckAndSendValueToInstrument(iTherm, "Instrument.Cell.USBSetting.Flange.Bias", flange) &&
                        CheckAndSendValueToInstrument(iTherm, "Instrument.Cell.USBSetting.Heater.Bias", heater) &&
                        CheckAndSendValueToInstrument(iTherm, "Instrument.Cell.USBSetting.T0.Bias", t0))
                        TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.Cmd.UserToFactory", iTherm.Accessor.Startup);
                }
                close = true;
            }
            buttonSendValues.Visible = !(close);
        }

        /// <summary>
        /// Reads the setting first to get its current value and its min and max. If the value is
        /// exactly equal, nothing is written. If the value lies within min and max, inclusive, it
        /// is written back on the fetched object, so the other fields of that object are sent back
        /// as read. Otherwise a warning is shown and false is returned. For example, with min 0 and
        /// max 10, a value of 12 is rejected.
        /// </summary>
        private bool CheckAndSendValueToInstrument(IThermalInstrument iInstrument, string key, double value)
        {
            bool isSuccess = false;
            TADoubleSet currentValue = (TADoubleSet)TAXmlRpcProxyBase.CallRemoteMethod(key,
                                                               typeof(TADoubleSet), iInstrument.Accessor.Startup, new object[] { TACommandType.GetValue, null });

            if (currentValue.value.Equals(value))
            {
                isSuccess = true;
            }
            else if ((currentValue.min <= value) && (currentValue.max >= value))
            {
                currentValue.value = value;
                TAXmlRpcProxyBase.CallRemoteMethod(key, typeof(TADoubleSet), iInstrument.Accessor.Startup, new object[] { TACommandType.SetValue, currentValue });
                isSuccess = true;
            }
            else
            {
                TAMessageBox.Show(MainApp.App.MainForm, ThermalResources.Properties.Resources.Warning, String.Format(ThermalResources.Properties.Resources.ServiceCalibrationTab_CheckAndSendValueToInstrument_The_value_for__0__is_out_of_range_at__1__Min_is__2__Max_is__3__, key, value, currentValue.min, currentValue.max), MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
            }
            return isSuccess;
        }

        /// <summary>
        /// Fetches the current T0 type list and writes back the combo's SelectedIndex only when the
        /// instrument has no selection or a different one. This prevents a redundant write when
        /// RefreshValuesOnForm sets the index.
        /// </summary>
        private void OnCoupleTypeSelectedChanged(object sender, EventArgs e)
        {
            IHasInstrument iApp = MainApp.App as IHasInstrument;
            if (iApp != null)
            {
                IThermalInstrument iTherm = iApp.Instrument as IThermalInstrument;
                if (iTherm != null && !iTherm.Accessor.Startup.InstOffline)
                {
                    const string cmdT0sType = "Instrument.Cell.T0Type";
                    var respT0sType =
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdT0sType, typeof(TAListSet<string>), iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.GetValue, null });

                    if ((respT0sType is TAListSet<string>) && ((respT0sType as TAListSet<string>).selections.Length == 0 || (respT0sType as TAListSet<string>).selections[0] != ecalThermocoupleTypeLabel.SelectedIndex))
                    {
                        (respT0sType as TAListSet<string>).selections = new int[] { ecalThermocoupleTypeLabel.SelectedIndex };
                        TAXmlRpcProxyBase.CallRemoteMethod(cmdT0sType, typeof(TAListSet<string>),
                                                           iTherm.Accessor.Startup,
                                                           new object[] { TACommandType.SetValue, respT0sType });
                    }
                }
            }
        }

        /// <summary>
        /// After the user confirms, writes the text box value as the hub transducer serial number.
        /// The serial number returned by that call is cached and copied into Startup.InstSerial and
        /// the text box. NotifyClearCacheAndShutdown runs whenever the user answers Yes, even if no
        /// instrument was found.
        /// </summary>
        private void btnApplyInstSerialNo_Click(object sender, EventArgs e)
        {
            if (TAMessageBox.Show(MainApp.App.MainForm, ThermalResources.Properties.Resources.Warning, ThermalResources.Properties.Resources.ChangeInstSerialNumberWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question, "") == DialogResult.Yes)
            {
                IHasInstrument iApp = MainApp.App as IHasInstrument;
                if (iApp != null)
                {
                    var instrument = iApp.Instrument as IThermalInstrument;
                    var value = new TAStringSet() { value = txtInstrumentSerialNo.Text };
                    if (instrument != null)
                    {
                        instrumentSerialNumber =
                            ((TAStringSet)(TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Hub.USBSetting.TransducerSerialNumber",
                                                                              typeof(TAStringSet),
                                                                              instrument.Accessor.Startup,
                                                                              new object[] {TACommandType.SetValue, value}))).value;
                        if (instrumentSerialNumber != null)
                        {
                            instrument.Accessor.Startup.InstSerial = instrumentSerialNumber;
                            // This assignment fires OnInstrumentSerialChanged. The cache is now
                            // set, so the handler only compares the values, and the apply button
                            // is hidden when they match.
                            txtInstrumentSerialNo.Text = instrumentSerialNumber;
                        }
                    }
                }
                EmbeddedUpgrade.NotifyClearCacheAndShutdown();
            }
        }

        /// <summary>
        /// On the first change, with no cached serial number, the handler fetches it from the hub
        /// instead of comparing. If the hub returns null, the cache stays null and the next change
        /// fetches again.
        /// </summary>
        private void OnInstrumentSerialChanged(object sender, EventArgs e)
        {
            if (instrumentSerialNumber == null)
            {
                IHasInstrument iApp = MainApp.App as IHasInstrument;
                if (iApp != null)
                {
                    var instrument = iApp.Instrument as IThermalInstrument;
                    if (instrument != null)
                    {
                        instrumentSerialNumber =
                            ((TAStringSet)(TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Hub.USBSetting.TransducerSerialNumber",
                                                                              typeof(TAStringSet),
                                                                              instrument.Accessor.Startup,
                                                                              new object[] {TACommandType.GetValue, null}))).value;
                        if (instrumentSerialNumber != null)
                        {
                            instrument.Accessor.Startup.InstSerial = instrumentSerialNumber;
                            txtInstrumentSerialNo.Text = instrumentSerialNumber;
                        }
                    }
                }
            }
            else
                btnApplyTransducerSerialNo.Visible = instrumentSerialNumber.ToLower() != txtInstrumentSerialNo.Text.ToLower();
        }

        private void btnShowInstError_Click(object sender, EventArgs e)
        {
            CalroVex.ThermalGeneral.iiAccessor.ShowInstrumentErrorAndWarning();
        }

        private void lpn1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// SpecialDispose runs before base.Dispose, so events are unhooked while the controls still
        /// exist.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            SpecialDispose(disposing);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, applies their localized layout from the form's resources and
        /// adds them to their containers. It also wires the handlers, including TextChanged on the
        /// five bias boxes and the serial box, the combo's SelectedIndexChanged, the button clicks
        /// and the tab's Load event.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceCalibrationTab));
            this.triosHeaderControl1 = new TriosHeaderControl();
            this.optionsBorderBox5 = new OptionsBorderBox();
            this.optionsBorderBox1 = new OptionsBorderBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelEcalSerial = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ecalCellTypeLabel = new System.Windows.Forms.Label();
            this.ecalThermocoupleCorrectionLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ecalThermocoupleTypeLabel = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ecalTimeOverTempLabel = new System.Windows.Forms.Label();
            this.labelUnder100 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelOver400 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.labelOver600 = new System.Windows.Forms.Label();
            this.labelUnder50 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.controlExpanderECalValues = new ControlExpander();
            this.panelECalValues = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelT0Units = new System.Windows.Forms.Label();
            this.labelHeaterUnits = new System.Windows.Forms.Label();
            this.labelFlangeUnits = new System.Windows.Forms.Label();
            this.labelDeltaT0Units = new System.Windows.Forms.Label();
            this.labelDeltaTUnits = new System.Windows.Forms.Label();
            this.buttonSendValues = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.editT0 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.editHeater = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.editFlange = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.editDeltaT0 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.editDeltaT = new System.Windows.Forms.TextBox();
            this.label66 = new System.Windows.Forms.Label();
            this.txtInstrumentSerialNo = new System.Windows.Forms.TextBox();
            this.btnApplyTransducerSerialNo = new System.Windows.Forms.Button();
            this.gdm1 = new GDM();
            this.optionsBorderBox2 = new OptionsBorderBox();
            this.lpn1 = new LNP();
            this.optionsBorderBox3 = new OptionsBorderBox();
            this.hubControl1 = new HubControl();
            this.btnShowInstError = new System.Windows.Forms.Button();
            this.optionsBorderBox4 = new OptionsBorderBox();
            this.autoSampler1 = new AutoSampler();
            this.groupBox1.SuspendLayout();
            this.panelECalValues.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = ThermalResources.Properties.Resources.toolbox;
            this.triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // optionsBorderBox5
            // 
            resources.ApplyResources(this.optionsBorderBox5, "optionsBorderBox5");
            this.optionsBorderBox5.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox5.Name = "optionsBorderBox5";
            // 
            // optionsBorderBox1
            // 
            resources.ApplyResources(this.optionsBorderBox1, "optionsBorderBox1");
            this.optionsBorderBox1.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox1.Name = "optionsBorderBox1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelEcalSerial
            // 
            resources.ApplyResources(this.labelEcalSerial, "labelEcalSerial");
            this.labelEcalSerial.Name = "labelEcalSerial";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ecalCellTypeLabel
            // 
            resources.ApplyResources(this.ecalCellTypeLabel, "ecalCellTypeLabel");
            this.ecalCellTypeLabel.Name = "ecalCellTypeLabel";
            // 
            // ecalThermocoupleCorrectionLabel
            // 
            resources.ApplyResources(this.ecalThermocoupleCorrectionLabel, "ecalThermocoupleCorrectionLabel");
            this.ecalThermocoupleCorrectionLabel.Name = "ecalThermocoupleCorrectionLabel";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // ecalThermocoupleTypeLabel
            // 
            resources.ApplyResources(this.ecalThermocoupleTypeLabel, "ecalThermocoupleTypeLabel");
            this.ecalThermocoupleTypeLabel.Name = "ecalThermocoupleTypeLabel";
            this.ecalThermocoupleTypeLabel.SelectedIndexChanged += new System.EventHandler(this.OnCoupleTypeSelectedChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // ecalTimeOverTempLabel
            // 
            resources.ApplyResources(this.ecalTimeOverTempLabel, "ecalTimeOverTempLabel");
            this.ecalTimeOverTempLabel.Name = "ecalTimeOverTempLabel";
            // 
            // labelUnder100
            // 
            resources.ApplyResources(this.labelUnder100, "labelUnder100");
            this.labelUnder100.Name = "labelUnder100";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // labelOver400
            // 
            resources.ApplyResources(this.labelOver400, "labelOver400");
            this.labelOver400.Name = "labelOver400";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // labelOver600
            // 
            resources.ApplyResources(this.labelOver600, "labelOver600");
            this.labelOver600.Name = "labelOver600";
            // 
            // labelUnder50
            // 
            resources.ApplyResources(this.labelUnder50, "labelUnder50");
            this.labelUnder50.Name = "labelUnder50";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.labelUnder100);
            this.groupBox1.Controls.Add(this.ecalTimeOverTempLabel);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.labelUnder50);
            this.groupBox1.Controls.Add(this.labelOver400);
            this.groupBox1.Controls.Add(this.labelOver600);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label12);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // controlExpanderECalValues
            // 
            this.controlExpanderECalValues.AttachedPanel = this.panelECalValues;
            this.controlExpanderECalValues.BackColor = System.Drawing.Color.Transparent;
            this.controlExpanderECalValues.ExclusiveOpen = true;
            this.controlExpanderECalValues.ExpandedState = true;
            resources.ApplyResources(this.controlExpanderECalValues, "controlExpanderECalValues");
            this.controlExpanderECalValues.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.controlExpanderECalValues.ForwardFocus = false;
            this.controlExpanderECalValues.Name = "controlExpanderECalValues";
            this.controlExpanderECalValues.SimpleExpander = true;
            // 
            // panelECalValues
            // 
            this.panelECalValues.Controls.Add(this.groupBox2);
            this.panelECalValues.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panelECalValues, "panelECalValues");
            this.panelECalValues.Name = "panelECalValues";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelT0Units);
            this.groupBox2.Controls.Add(this.labelHeaterUnits);
            this.groupBox2.Controls.Add(this.labelFlangeUnits);
            this.groupBox2.Controls.Add(this.labelDeltaT0Units);
            this.groupBox2.Controls.Add(this.labelDeltaTUnits);
            this.groupBox2.Controls.Add(this.buttonSendValues);
            this.groupBox2.Controls.Add(this.button5);
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.editT0);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.editHeater);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.editFlange);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.editDeltaT0);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.editDeltaT);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // labelT0Units
            // 
            resources.ApplyResources(this.labelT0Units, "labelT0Units");
            this.labelT0Units.Name = "labelT0Units";
            // 
            // labelHeaterUnits
            // 
            resources.ApplyResources(this.labelHeaterUnits, "labelHeaterUnits");
            this.labelHeaterUnits.Name = "labelHeaterUnits";
            // 
            // labelFlangeUnits
            // 
            resources.ApplyResources(this.labelFlangeUnits, "labelFlangeUnits");
            this.labelFlangeUnits.Name = "labelFlangeUnits";
            // 
            // labelDeltaT0Units
            // 
            resources.ApplyResources(this.labelDeltaT0Units, "labelDeltaT0Units");
            this.labelDeltaT0Units.Name = "labelDeltaT0Units";
            // 
            // labelDeltaTUnits
            // 
            resources.ApplyResources(this.labelDeltaTUnits, "labelDeltaTUnits");
            this.labelDeltaTUnits.Name = "labelDeltaTUnits";
            // 
            // buttonSendValues
            // 
            resources.ApplyResources(this.buttonSendValues, "buttonSendValues");
            this.buttonSendValues.Name = "buttonSendValues";
            this.buttonSendValues.UseVisualStyleBackColor = true;
            this.buttonSendValues.Click += new System.EventHandler(this.buttonSendValues_Click);
            // 
            // button5
            // 
            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.OnLoadECalValues);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // editT0
            // 
            resources.ApplyResources(this.editT0, "editT0");
            this.editT0.Name = "editT0";
            this.editT0.TextChanged += new System.EventHandler(this.OnValueTextChanged);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // editHeater
            // 
            resources.ApplyResources(this.editHeater, "editHeater");
            this.editHeater.Name = "editHeater";
            this.editHeater.TextChanged += new System.EventHandler(this.OnValueTextChanged);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // editFlange
            // 
            resources.ApplyResources(this.editFlange, "editFlange");
            this.editFlange.Name = "editFlange";
            this.editFlange.TextChanged += new System.EventHandler(this.OnValueTextChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // editDeltaT0
            // 
            resources.ApplyResources(this.editDeltaT0, "editDeltaT0");
            this.editDeltaT0.Name = "editDeltaT0";
            this.editDeltaT0.TextChanged += new System.EventHandler(this.OnValueTextChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // editDeltaT
            // 
            resources.ApplyResources(this.editDeltaT, "editDeltaT");
            this.editDeltaT.Name = "editDeltaT";
            this.editDeltaT.TextChanged += new System.EventHandler(this.OnValueTextChanged);
            // 
            // label66
            // 
            resources.ApplyResources(this.label66, "label66");
            this.label66.Name = "label66";
            // 
            // txtInstrumentSerialNo
            // 
            resources.ApplyResources(this.txtInstrumentSerialNo, "txtInstrumentSerialNo");
            this.txtInstrumentSerialNo.Name = "txtInstrumentSerialNo";
            this.txtInstrumentSerialNo.TextChanged += new System.EventHandler(this.OnInstrumentSerialChanged);
            // 
            // btnApplyTransducerSerialNo
            // 
            resources.ApplyResources(this.btnApplyTransducerSerialNo, "btnApplyTransducerSerialNo");
            this.btnApplyTransducerSerialNo.Name = "btnApplyTransducerSerialNo";
            this.btnApplyTransducerSerialNo.UseVisualStyleBackColor = true;
            this.btnApplyTransducerSerialNo.Click += new System.EventHandler(this.btnApplyInstSerialNo_Click);
            // 
            // gdm1
            // 
            this.gdm1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.gdm1, "gdm1");
            this.gdm1.Name = "gdm1";
            // 
            // optionsBorderBox2
            // 
            resources.ApplyResources(this.optionsBorderBox2, "optionsBorderBox2");
            this.optionsBorderBox2.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox2.Name = "optionsBorderBox2";
            // 
            // lpn1
            // 
            this.lpn1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lpn1, "lpn1");
            this.lpn1.Name = "lpn1";
            this.lpn1.Load += new System.EventHandler(this.lpn1_Load);
            // 
            // optionsBorderBox3
            // 
            resources.ApplyResources(this.optionsBorderBox3, "optionsBorderBox3");
            this.optionsBorderBox3.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox3.Name = "optionsBorderBox3";
            // 
            // hubControl1
            // 
            this.hubControl1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.hubControl1, "hubControl1");
            this.hubControl1.Name = "hubControl1";
            // 
            // btnShowInstError
            // 
            resources.ApplyResources(this.btnShowInstError, "btnShowInstError");
            this.btnShowInstError.Name = "btnShowInstError";
            this.btnShowInstError.UseVisualStyleBackColor = true;
            this.btnShowInstError.Click += new System.EventHandler(this.btnShowInstError_Click);
            // 
            // optionsBorderBox4
            // 
            resources.ApplyResources(this.optionsBorderBox4, "optionsBorderBox4");
            this.optionsBorderBox4.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox4.Name = "optionsBorderBox4";
            // 
            // autoSampler1
            // 
            resources.ApplyResources(this.autoSampler1, "autoSampler1");
            this.autoSampler1.Name = "autoSampler1";
            // 
            // ServiceCalibrationTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.autoSampler1);
            this.Controls.Add(this.optionsBorderBox4);
            this.Controls.Add(this.btnShowInstError);
            this.Controls.Add(this.hubControl1);
            this.Controls.Add(this.optionsBorderBox3);
            this.Controls.Add(this.lpn1);
            this.Controls.Add(this.optionsBorderBox2);
            this.Controls.Add(this.gdm1);
            this.Controls.Add(this.label66);
            this.Controls.Add(this.txtInstrumentSerialNo);
            this.Controls.Add(this.btnApplyTransducerSerialNo);
            this.Controls.Add(this.panelECalValues);
            this.Controls.Add(this.controlExpanderECalValues);
            this.Controls.Add(this.ecalThermocoupleTypeLabel);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.ecalThermocoupleCorrectionLabel);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.ecalCellTypeLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.optionsBorderBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelEcalSerial);
            this.Controls.Add(this.triosHeaderControl1);
            this.Controls.Add(this.optionsBorderBox5);
            this.Name = "ServiceCalibrationTab";
            this.Load += new System.EventHandler(this.ServiceCalibrationTab_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelECalValues.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
