/*
 * Tests for the instrument's calibration documents and their views, run against the shared
 * simulated instrument and the host window. The constructor snapshots the device values the tests
 * change: bias values, serial numbers, list selections and the temperature table. It also saves
 * the host's active document, visibility, instrument serial and culture. Message boxes answer Yes
 * and record their text, and the host window is shown. Dispose removes the tabs of opened
 * documents and writes every snapshot back. Open goes through the instrument's private document
 * manager and pumps messages so the view exists before it is checked. F and Raise reach private
 * fields and protected On* methods, and AnswerFileDialog answers a modal file dialog from a timer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalroVex.Instrument;
using CalroVex.Misc.CustomControls;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.ThermalControls;
using CalroVex.ThermalInstruments.NGDSC.Calibrations;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;

namespace NGDSC.Tests
{
    /// <summary>
    /// The calibration documents of the instrument's calibration pane, the views the DSC view factory
    /// makes for them, and the service, temperature and verification views against the simulated
    /// instrument.
    /// </summary>
    [Collection("Instrument")]
    public class CalibrationViewsTests : IDisposable
    {
        private readonly InstrumentFixture host;
        /// <summary>
        /// One simulated instrument shared by all tests, which is why its values are saved here and
        /// restored in Dispose.
        /// </summary>
        private readonly SimulatedInstrument device = SimulatedInstrument.Current;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ngdsc-calviews-" + Guid.NewGuid().ToString("N"));
        private readonly Func<string, string, DialogResult> answer = TAMessageBox.Answer;
        private readonly IAppDoc active;
        private readonly bool shown;
        private readonly string serial;
        /// <summary>
        /// Saved because the temperature test switches the thread to de-DE.
        /// </summary>
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Keyed by device value name; each value is a double, string or int[] depending on the
        /// kind of set, and Dispose writes it back by that kind.
        /// </summary>
        private readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        /// <summary>
        /// The table object and its original arrays are kept so Dispose can reattach the arrays and
        /// point count.
        /// </summary>
        private readonly TADoubleArraySet table;
        private readonly TADoubleSet[] measured, correct;
        private readonly int points;
        private readonly List<ThermalCalibrationBaseDoc> opened = new List<ThermalCalibrationBaseDoc>();
        private readonly List<string> messages = new List<string>();

        public CalibrationViewsTests(InstrumentFixture host)
        {
            this.host = host;
            Directory.CreateDirectory(dir);
            active = host.Window.ActiveDoc;
            shown = host.Window.Visible;
            serial = host.Instrument.Accessor.Startup.InstSerial;
            // Both the user and the factory bias of every bias part.
            foreach (string name in SimulatedInstrument.BiasParts.SelectMany(p => new[] { SimulatedInstrument.UserBiasName(p), SimulatedInstrument.FactoryBiasName(p) }))
            {
                saved[name] = ((TADoubleSet)device.Values[name]).value;
            }
            foreach (string name in new[] { SimulatedInstrument.CellSerialNumberName, SimulatedInstrument.TransducerSerialNumberName })
            {
                saved[name] = ((TAStringSet)device.Values[name]).value;
            }
            foreach (string name in new[] { SimulatedInstrument.CellTypeName, SimulatedInstrument.ThermocoupleTypeName })
            {
                // List values keep their chosen indices.
                saved[name] = ((TAListSet<string>)device.Values[name]).selections;
            }
            table = (TADoubleArraySet)device.Values[SimulatedInstrument.TemperatureTableName];
            measured = table.Measured;
            correct = table.Correct;
            points = table.Points.value;
            // Answers Yes to every prompt and records its text, so tests can assert which messages
            // appeared and how many.
            TAMessageBox.Answer = (caption, text) => { messages.Add(text); return DialogResult.Yes; };
            // The window is shown for the views the tests open; Dispose restores the earlier
            // visibility.
            host.Window.Show();
        }

        public void Dispose()
        {
            // Pages are collected first, because removing one changes the Controls collection
            // being enumerated.
            foreach (TabPage page in All(host.Window).OfType<TabPage>().Where(p => opened.Contains(p.Tag)).ToList())
            {
                page.Parent.Controls.Remove(page);
                page.Dispose();
            }
            host.Window.ActiveDoc = active;
            host.Window.Visible = shown;
            host.Instrument.Accessor.Startup.InstSerial = serial;
            Thread.CurrentThread.CurrentCulture = culture;
            foreach (KeyValuePair<string, object> value in saved)
            {
                object set = device.Values[value.Key];
                // Chooses the setter by the set's runtime type, matching the three kinds saved in
                // the constructor.
                if (set is TADoubleSet d) d.value = (double)value.Value;
                else if (set is TAStringSet s) s.value = (string)value.Value;
                else ((TAListSet<string>)set).selections = (int[])value.Value;
            }
            table.Measured = measured;
            table.Correct = correct;
            table.Points.value = points;
            TAMessageBox.Answer = answer;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Reads a private instance field by name, for the controls and manager the views do not
        /// expose.
        /// </summary>
        private static object F(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Every descendant, depth-first, including controls inside nested containers.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        /// <summary>Raises a control's event as the user's action does (OnClick).</summary>
        private static void Raise(Control control, string on)
        {
            // Only On* overloads taking plain EventArgs, such as OnClick.
            control.GetType().GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The calibration pane found on a page of one of the window's top-level tab controls;
        /// Single requires exactly one.
        /// </summary>
        private CalibrationsListPanel Pane => host.Window.Controls.OfType<TabControl>().SelectMany(t => t.TabPages.Cast<TabPage>())
            .SelectMany(p => p.Controls.OfType<CalibrationsListPanel>()).Single();

        /// <summary>Opens a calibration document through the instrument's document manager (the pane's); gives its view.</summary>
        private T Open<T>(ThermalCalibrationDocumentType type) where T : DocTabBase
        {
            // The instrument's private manager opens the document as the pane would; DoEvents lets
            // queued window messages run so the view is created before it is read.
            ThermalCalibrationBaseDoc doc = ((CalibrationDocumentsManager)F(host.Instrument, "calibrationManager")).OpenDocument(type);
            opened.Add(doc);
            Application.DoEvents();
            // Fails unless the document's active view is exactly of type T.
            return Assert.IsType<T>(doc.ActivePhysicalView);
        }

        private double Value(string name) => ((TADoubleSet)device.Values[name]).value;

        [Fact]
        public void ViewFactoryMakesTheViewOfEachCalibrationDocumentAndDefaultSettings()
        {
            IAppViewFactory factory = host.Instrument.AppViewFactory;

            Assert.IsType<GeneralCalibrationViewSettings>(Open<GeneralCalibrationTab>(ThermalCalibrationDocumentType.General).Settings);
            Assert.IsType<ExperimentCalibrationViewSettings>(Open<ExperimentCalibrationTab>(ThermalCalibrationDocumentType.ExperimentList).Settings);
            Assert.IsType<ServiceCalibrationViewSettings>(Open<ServiceCalibrationTab>(ThermalCalibrationDocumentType.Service).Settings);
            Assert.IsType<TemperatureCalibrationViewSettings>(Open<TemperatureCalibrationTab>(ThermalCalibrationDocumentType.Temperature).Settings);
            Assert.IsType<VerificationViewSettings>(Open<VerificationTab>(ThermalCalibrationDocumentType.Verification).Settings);
            // History and parameter views are made from default settings with no document.
            Assert.IsType<ThermalHistoryTab>(factory.CreateView(null, factory.CreateViewSettings(AppViewType.HistoryView)));
            Assert.IsType<CalroVex.ThermalCommonUI.Views.ParameterViewTab>(factory.CreateView(null, factory.CreateViewSettings(AppViewType.ParameterView)));
            Assert.IsType<TZeroViewSettings>(factory.CreateViewSettings(AppViewType.TZeroView));
            Assert.IsType<HeatCapCalSettings>(factory.CreateViewSettings(AppViewType.HeatCapView));
            Assert.IsType<TempCalSetViewSettings>(factory.CreateViewSettings(AppViewType.TempCalSetView));

            // Raw short ids are accepted too, and each gives one of the three results settings
            // types.
            Assert.IsType<TZeroViewSettings>(factory.CreateViewSettings((short)12545));
            Assert.IsType<HeatCapCalSettings>(factory.CreateViewSettings((short)12546));
            Assert.IsType<TempCalSetViewSettings>(factory.CreateViewSettings((short)12547));
        }

        [Fact]
        public void SavedResultsViewSettingsComeBackFromTheirObjectTypeId()
        {
            IAppViewFactory factory = host.Instrument.AppViewFactory;
            foreach (AppViewType type in new[] { AppViewType.TZeroView, AppViewType.HeatCapView, AppViewType.TempCalSetView })
            {
                AppViewSettingsBase settings = (AppViewSettingsBase)factory.CreateViewSettings(type);
                if (settings is TempCalSetViewSettings set)
                {
                    set.CalSet = new List<tempCalItem>();
                }
                MemoryStream stream = new MemoryStream();
                // FastWrite begins with the settings' Int16 type id; BitConverter reads those
                // first two bytes to choose the factory type.
                settings.FastWrite(new BinaryWriter(stream), null);
                // ToArray does not move Position, so FastRead reads the whole record from the
                // start, id included.
                stream.Position = 0;
                AppViewSettingsBase read = (AppViewSettingsBase)factory.CreateViewSettings(BitConverter.ToInt16(stream.ToArray(), 0));
                Assert.IsType(settings.GetType(), read);
                Assert.True(read.FastRead(new BinaryReader(stream), host.Window.Log, null));
            }
            // An id outside the three does not give TZeroViewSettings.
            Assert.IsNotType<TZeroViewSettings>(factory.CreateViewSettings((short)12544));
        }

        [Fact]
        public void CalibrationDocumentsOfferedFollowLevelAndRightEachOnItsOwn()
        {
            // With the fixture's user, the pane lists these three documents by title in this
            // order.
            Assert.Equal(new[] { GeneralCalibrationDoc.DocumentTitle, ExperimentCalibrationDoc.DocumentTitle, ServiceCalibrationDoc.DocumentTitle },
                         Pane.List.Items.Cast<ListViewItem>().Select(i => i.Text));
            UserLevel level = host.Window.UserLevel;
            // A new manager each time, so the offered list is worked out again from the current
            // level and rights.
            Func<ThermalCalibrationDocumentType[]> offered = () => new CalibrationDocumentsManager().DocumentSettings.Select(s => (ThermalCalibrationDocumentType)s.Type).ToArray();
            try
            {
                // Without the calibrate right only ExperimentList drops out; at Standard level
                // only Service drops out, and Service level brings it back.
                host.Window.Guardian.CurrentUser.Disabled.Add(SettingConstants.CalibrateInstrumentSettingGuid);
                Assert.Equal(new[] { ThermalCalibrationDocumentType.General, ThermalCalibrationDocumentType.Service }, offered());
                host.Window.Guardian.CurrentUser.Disabled.Remove(SettingConstants.CalibrateInstrumentSettingGuid);
                host.Window.UserLevel = UserLevel.Standard;
                Assert.Equal(new[] { ThermalCalibrationDocumentType.General, ThermalCalibrationDocumentType.ExperimentList }, offered());
                host.Window.UserLevel = UserLevel.Service;
                Assert.Contains(ThermalCalibrationDocumentType.Service, offered());
            }
            finally
            {
                // Level and right are restored even when an assert fails.
                host.Window.UserLevel = level;
                host.Window.Guardian.CurrentUser.Disabled.Remove(SettingConstants.CalibrateInstrumentSettingGuid);
            }
        }

        [Fact]
        public void ServiceViewShowsAndWritesTheCellSettings()
        {
            ((TAStringSet)device.Values[SimulatedInstrument.CellSerialNumberName]).value = "C-77";
            ((TAListSet<string>)device.Values[SimulatedInstrument.CellTypeName]).selections = new[] { 1 };
            ((TAListSet<string>)device.Values[SimulatedInstrument.ThermocoupleTypeName]).selections = new[] { 1 };
            ((TADoubleSet)device.Values[SimulatedInstrument.UserBiasName("T0")]).value = 1.25;
            ((TADoubleSet)device.Values[SimulatedInstrument.UserBiasName("DeltaT")]).value = -0.5;
            ((TAStringSet)device.Values[SimulatedInstrument.TransducerSerialNumberName]).value = "HUB-1";

            // Device values are set before the view opens, since the view reads them when it
            // opens.
            ServiceCalibrationTab tab = Open<ServiceCalibrationTab>(ThermalCalibrationDocumentType.Service);

            Assert.Equal("C-77", ((Label)F(tab, "labelEcalSerial")).Text);
            // Selection index 1 shows as "Standard" for the cell type and "TypeK" for the
            // thermocouple.
            Assert.Equal("Standard", ((Label)F(tab, "ecalCellTypeLabel")).Text);
            ComboBox thermocouple = (ComboBox)F(tab, "ecalThermocoupleTypeLabel");
            Assert.Equal("TypeK", thermocouple.SelectedItem);
            Assert.Equal(new[] { "1.25", "-0.5", "0", "0", "0" }, new[] { "editT0", "editDeltaT", "editDeltaT0", "editFlange", "editHeater" }.Select(n => ((TextBox)F(tab, n)).Text));
            Assert.Equal("HUB-1", ((TextBox)F(tab, "txtInstrumentSerialNo")).Text);
            // Opening the view copies the transducer serial into the startup serial; the
            // constructor saved the old one for Dispose.
            Assert.Equal("HUB-1", host.Instrument.Accessor.Startup.InstSerial);
            // Send stays hidden until an edit changes a bias value.
            Assert.False(((Button)F(tab, "buttonSendValues")).Visible);
            Assert.Equal("TransducerSerialNumber: HUB-1", ((HubControl)F(tab, "hubControl1")).ValueTexts.Values.Single());
            Assert.StartsWith("LN2PumpState: ", ((LNP)F(tab, "lpn1")).PumpStateText);
            Assert.All(new[] { "gdm1", "lpn1", "hubControl1", "autoSampler1" }, n => Assert.True(((Control)F(tab, n)).Visible));

            thermocouple.SelectedIndex = 2;
            // A new combo selection is written to the device at once, with no Send.
            Assert.Equal(new[] { 2 }, ((TAListSet<string>)device.Values[SimulatedInstrument.ThermocoupleTypeName]).selections);

            ((ControlExpander)F(tab, "controlExpanderECalValues")).ExpandedState = true;
            ((TextBox)F(tab, "editHeater")).Text = "-2.5";
            Assert.True(((Button)F(tab, "buttonSendValues")).Visible);
            Raise((Button)F(tab, "buttonSendValues"), "OnClick");
            Assert.Equal(-2.5, Value(SimulatedInstrument.UserBiasName("Heater")));
            // Sending writes the user bias and sets the factory biases of T0, DeltaT and Heater to
            // their user values.
            Assert.Equal(new[] { 1.25, -0.5, -2.5 }, new[] { "T0", "DeltaT", "Heater" }.Select(p => Value(SimulatedInstrument.FactoryBiasName(p))));
            Assert.False(((Button)F(tab, "buttonSendValues")).Visible);

            // Counter of clear-cache-and-shutdown requests; applying a new serial must add exactly
            // one.
            int shutdowns = EmbeddedUpgrade.ClearCacheAndShutdownCount;
            ((TextBox)F(tab, "txtInstrumentSerialNo")).Text = "HUB-2";
            Assert.True(((Button)F(tab, "btnApplyTransducerSerialNo")).Visible);
            Raise((Button)F(tab, "btnApplyTransducerSerialNo"), "OnClick");
            Assert.Equal("HUB-2", ((TAStringSet)device.Values[SimulatedInstrument.TransducerSerialNumberName]).value);
            Assert.Equal("HUB-2", host.Instrument.Accessor.Startup.InstSerial);
            Assert.Equal(shutdowns + 1, EmbeddedUpgrade.ClearCacheAndShutdownCount);
        }

        [Fact]
        public void ServiceViewLoadsBiasValuesFromXmlOrCsvFiles()
        {
            ServiceCalibrationTab tab = Open<ServiceCalibrationTab>(ThermalCalibrationDocumentType.Service);
            string xml = Path.Combine(dir, "ecal.xml"), csv = Path.Combine(dir, "ecal.csv"), none = Path.Combine(dir, "none.csv");
            // XML rows give a Name and an Adjusted value: HeaterBias maps to Heater and
            // DeltaTIntercept to DeltaT factory biases.
            File.WriteAllText(xml, "<root><ECAL><table><x Name=\"HeaterBias\" Adjusted=\"0.3\"/><x Name=\"DeltaTIntercept\" Adjusted=\"0.2\"/></table></ECAL></root>");
            // CSV rows are name,a,b,value with the value in the fourth field; the "DeltaT0,short"
            // row has fewer fields.
            File.WriteAllText(csv, "T0Bias,a,b,0.75\nFlangeBias,a,b,-1.5\nDeltaT0,short\n");
            // A file with no recognised name must change nothing and show the invalid-file
            // message.
            File.WriteAllText(none, "T0Offset,a,b,-4\n");

            AnswerFileDialog(xml);
            // The button opens a file dialog, which AnswerFileDialog fills in from its timer.
            Raise((Button)F(tab, "button5"), "OnClick");
            Assert.Equal(new[] { 0.3, 0.2 }, new[] { "Heater", "DeltaT" }.Select(p => Value(SimulatedInstrument.FactoryBiasName(p))));
            Assert.Equal("0.3", ((TextBox)F(tab, "editHeater")).Text);

            AnswerFileDialog(csv);
            Raise((Button)F(tab, "button5"), "OnClick");
            // After the CSV load, user T0 is 0.75, Flange is −1.5 and Heater is still 0.3.
            Assert.Equal(new[] { 0.75, -1.5, 0.3 }, new[] { "T0", "Flange", "Heater" }.Select(p => Value(SimulatedInstrument.UserBiasName(p))));
            Assert.Equal("0.75", ((TextBox)F(tab, "editT0")).Text);

            AnswerFileDialog(none);
            Raise((Button)F(tab, "button5"), "OnClick");
            // T0 keeps the 0.75 from the CSV load, so the unreadable file wrote nothing.
            Assert.Equal(0.75, Value(SimulatedInstrument.UserBiasName("T0")));
            Assert.Contains(CalroVex.ThermalResources.Properties.Resources.InvalidServiceCalibrationfile, messages);
        }

        [Fact]
        public void ServiceViewSendsNothingOutOfRangeOrUnreadable()
        {
            ServiceCalibrationTab tab = Open<ServiceCalibrationTab>(ThermalCalibrationDocumentType.Service);
            Button send = (Button)F(tab, "buttonSendValues");
            ((ControlExpander)F(tab, "controlExpanderECalValues")).ExpandedState = true;
            // Values before the edits, to show later that rejected entries were not written.
            double t0 = Value(SimulatedInstrument.UserBiasName("T0")), heater = Value(SimulatedInstrument.UserBiasName("Heater"));
            double factoryFlange = Value(SimulatedInstrument.FactoryBiasName("Flange"));

            ((TextBox)F(tab, "editFlange")).Text = "2";
            ((TextBox)F(tab, "editT0")).Text = "12";
            // Flange 2 is written, T0 12 is not; the factory Flange value stays as it was; the
            // message names the rejected T0 value.
            Raise(send, "OnClick");
            Assert.Equal(2, Value(SimulatedInstrument.UserBiasName("Flange")));
            Assert.Equal(t0, Value(SimulatedInstrument.UserBiasName("T0")));
            Assert.Equal(factoryFlange, Value(SimulatedInstrument.FactoryBiasName("Flange")));
            Assert.Contains(messages, m => m.Contains(SimulatedInstrument.UserBiasName("T0")));

            ((TextBox)F(tab, "editT0")).Text = "1,5";
            ((TextBox)F(tab, "editHeater")).Text = "3";
            // With T0 "1,5" unreadable, nothing is sent, not even Heater 3, and Send stays visible
            // for another try.
            Raise(send, "OnClick");
            Assert.Equal(heater, Value(SimulatedInstrument.UserBiasName("Heater")));
            Assert.True(send.Visible);
        }

        [Fact]
        public void TemperatureViewShowsAndWritesTheCorrectionTableInAnyCulture()
        {
            // Loads a two-point table through the device's Set call before the view opens.
            device.Call(SimulatedInstrument.TemperatureTableName, typeof(TADoubleArraySet), TACommandType.Set,
                        new TADoubleArraySet { Points = { value = 2 }, Measured = new[] { new TADoubleSet(156.6), new TADoubleSet(231.9) }, Correct = new[] { new TADoubleSet(156.2), new TADoubleSet(232.0) } });
            // Under de-DE the decimal separator is a comma, yet the grid below shows and takes
            // points.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");

            TemperatureCalibrationTab tab = Open<TemperatureCalibrationTab>(ThermalCalibrationDocumentType.Temperature);
            DataGridView grid = (DataGridView)F(tab, "dataGridViewTemperature");

            // The grid has Points.max rows, not counting the new-row line; rows past the data stay
            // empty.
            Assert.Equal(table.Points.max, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            Assert.Equal(new object[] { "156.6", "156.2", "231.9", "232" }, new[] { grid[0, 0].Value, grid[1, 0].Value, grid[0, 1].Value, grid[1, 1].Value });
            Assert.Null(grid[0, 2].Value);

            // Row 3 is filled and row 2 left empty; the sent table skips the empty row, giving 3
            // points.
            grid[0, 3].Value = "300.5";
            grid[1, 3].Value = "301";
            Raise((Button)F(tab, "calibrateButton"), "OnClick");

            Assert.Equal(3, table.Points.value);
            Assert.Equal(new[] { 156.6, 231.9, 300.5 }, table.Measured.Select(p => p.value));
            Assert.Equal(new[] { 156.2, 232.0, 301 }, table.Correct.Select(p => p.value));
        }

        [Fact]
        public void TemperatureViewSendsNoTableWithAHalfRowOrANonNumber()
        {
            TemperatureCalibrationTab tab = Open<TemperatureCalibrationTab>(ThermalCalibrationDocumentType.Temperature);
            DataGridView grid = (DataGridView)F(tab, "dataGridViewTemperature");
            int before = table.Points.value;

            // Row 1 has a measured value but no correct one.
            grid[0, 0].Value = "100";
            grid[1, 0].Value = "101";
            grid[0, 1].Value = "200";
            Raise((Button)F(tab, "calibrateButton"), "OnClick");
            Assert.Equal(before, table.Points.value);
            // Nothing is sent and the half-filled row is selected for the user.
            Assert.True(grid.Rows[1].Selected);

            // Completes row 1 with a non-number; this is rejected as well.
            grid[1, 1].Value = "abc";
            Raise((Button)F(tab, "calibrateButton"), "OnClick");
            Assert.Equal(before, table.Points.value);
            // One message per rejected attempt.
            Assert.Equal(2, messages.Count);
        }

        [Fact]
        public void VerificationViewOpensAndNamesItsDocumentActive()
        {
            VerificationTab tab = Open<VerificationTab>(ThermalCalibrationDocumentType.Verification);

            Assert.True(tab.Visible);
            // The static active-document name is the verification document's file name.
            Assert.Equal(((IAppDocMain)tab.Doc).FileName, ThermalCalibrationBaseDoc.ActiveDocumentName);
        }

        /// <summary>
        /// Answers the next file dialog as a person does: types the path as its file name and presses its
        /// accept button. A dialog still open on a later tick is cancelled, so no test waits on it.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            InstrumentFixture.KeepFileDialogsInTempFolder();
            // Counts ticks with no dialog found; after 50 ticks of 200 ms (about 10 s) the timer
            // gives up.
            int ticks = 0;
            Form answered = null;
            // A Windows Forms timer ticks on the UI thread, so it still fires while the modal
            // dialog runs its own message loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The dialog is taken to be the first modal form that is visible.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (answered == null && dialog != null)
                {
                    answered = dialog;
                    // Only the plain ComboBox in DropDown style, the editable file-name box, gets
                    // the path; Single requires exactly one.
                    All(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    ((Button)dialog.AcceptButton).PerformClick();
                    InstrumentFixture.KeepFileDialogsInTempFolder();
                }
                else if (answered != null || ++ticks > 50)
                {
                    // On a later tick, the same dialog still open means the accept did not close
                    // it, so it is cancelled.
                    if (answered != null && dialog == answered)
                    {
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                    // Stops the timer after an answer, or after too many ticks with no dialog.
                    timer.Dispose();
                }
            };
            timer.Start();
        }
    }
}
