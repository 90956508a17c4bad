/*
 * Runs tests against the calibration history database. Each test builds calibration results
 * documents in memory, turns them into history records through DbCalFactory, saves them, and then
 * drives the General calibration document's panels by raising their events through reflection. The
 * constructor points the connection at the test database, answers every message box Yes, and
 * snapshots the instrument's calibration set, the window's visibility and the five DB filter
 * settings. Dispose restores all of these and deletes every guid that Save collected. Tests reach
 * the private controls by field name through F, View and Dots.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.Instrument;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.ThermalInstruments.NGDSC.Calibrations;
using CalroVex.ThermalInstruments.NGDSC.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;

namespace NGDSC.Tests
{
    /// <summary>
    /// The calibration history (PostgreSQL, database calrovex_cal_test): records built from results
    /// documents, and the General document the instrument's calibration pane opens, with its five panels.
    /// </summary>
    [Collection("Instrument")]
    public class CalibrationHistoryTests : IDisposable
    {
        /// <summary>
        /// Calibration type keys compared with DSCCalInfoForm.CalType to pick a panel.
        /// </summary>
        private const string TZero = "DSC.CalibrationTypes.TZero", Temp = "DSC.CalibrationTypes.Temperature";
        private const string StdHC = "DSC.CalibrationTypes.StdHeatCapacity", RevHC = "DSC.ModulatedTypes.RevHeatCapacity";
        /// <summary>
        /// Tags of the title menu items that choose no record or the latest record.
        /// </summary>
        private const string None = "Common.Strings.CalGuidNone", Latest = "Common.Strings.CalGuidLatest";
        private readonly InstrumentFixture host;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the value from before
        /// the override; Dispose writes it back, and a null value removes the variable.
        /// </summary>
        private readonly string database = Environment.GetEnvironmentVariable("CALROVEX_CAL_DB");
        /// <summary>
        /// Captured before the constructor replaces the hook, so Dispose can put the original
        /// delegate back.
        /// </summary>
        private readonly Func<string, string, DialogResult> answer = TAMessageBox.Answer;
        private static readonly string[] FilterSettings = { "DBFilterTZeroCal", "DBFilterTempCal", "DBFilterKCellCal", "DBFilterHCCal", "DBFilterRHCCal" };
        /// <summary>
        /// Snapshot of the five filter strings in FilterSettings order, compared and restored index
        /// by index in Dispose.
        /// </summary>
        private readonly string[] filters = FilterSettings.Select(name => (string)Settings.Default[name]).ToArray();
        private readonly bool shown;
        private readonly string[] instrumentSet;
        /// <summary>
        /// Every guid saved through Save, deleted in Dispose even when the test fails partway.
        /// </summary>
        private readonly List<string> added = new List<string>();
        /// <summary>
        /// A fresh directory per test instance; Doc names its document paths inside it and Dispose
        /// deletes it recursively.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ngdsc-calhistory-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set only by OpenGeneral; tests that never open the document leave it null, which Dispose
        /// handles with null-conditional calls.
        /// </summary>
        private GeneralCalibrationTab tab;

        /// <summary>
        /// xUnit builds a new instance for every Fact, so this setup and Dispose bracket each test.
        /// </summary>
        public CalibrationHistoryTests(InstrumentFixture host)
        {
            this.host = host;
            Directory.CreateDirectory(dir);
            // Only the Database key of the accessor's current connection string is replaced, so
            // host, user and other keys stay as they were.
            DbConnectionStringBuilder test = new DbConnectionStringBuilder { ConnectionString = CalibrationAccessor.ConnectionString };
            test["Database"] = "calrovex_cal_test";
            Environment.SetEnvironmentVariable("CALROVEX_CAL_DB", test.ConnectionString);
            // Confirmations during a test are answered Yes unless the test installs its own
            // delegate.
            TAMessageBox.Answer = (caption, text) => DialogResult.Yes;
            shown = host.Window.Visible;
            // Recorded so Dispose can send the set back after tests that apply a different one.
            instrumentSet = CalibrationAccessor.GetCalibrationSetFromInstrument();
        }

        public void Dispose()
        {
            // The page is read before the tab is disposed, because disposing a control detaches it
            // from its parent.
            TabPage page = tab?.Parent as TabPage;
            tab?.Dispose();
            page?.Parent?.Controls.Remove(page);
            page?.Dispose();
            // The finally block restores the environment, hooks, window and settings even if
            // restoring the set or deleting a record throws.
            try
            {
                CalibrationAccessor.SetCalibrationSetToInstrument(instrumentSet);
                foreach (string guid in added)
                {
                    // Records that a test already deleted are still listed here.
                    CalibrationAccessor.DeleteCalibrationRecord("delete from dsccalibration where calibrationguid = '" + guid + "'");
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("CALROVEX_CAL_DB", database);
                TAMessageBox.Answer = answer;
                // Cleared after every test, whether or not that test set a hook.
                CalFilterSelectionForm.Answer = null;
                host.Window.Visible = shown;
                Directory.Delete(dir, true);
                // Settings are saved only when some filter differs from the snapshot, so tests
                // that never touched a filter persist nothing.
                if (!FilterSettings.Select(name => (string)Settings.Default[name]).SequenceEqual(filters))
                {
                    for (int i = 0; i < filters.Length; i++)
                    {
                        Settings.Default[FilterSettings[i]] = filters[i];
                    }
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// The serial used as the key for saving and reading records, and written into every
        /// document's scalars.
        /// </summary>
        private static string Serial => iiAccessor.GetInstAccessor(null).Startup.InstSerial;

        /// <summary>
        /// Looks up a private instance field by exact name on the object's runtime type; an unknown
        /// name makes GetField return null, and GetValue then throws.
        /// </summary>
        private static object F(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>Raises a control's event as the user's action does (OnClick, OnMouseHover).</summary>
        private static void Raise(Control control, string on)
        {
            // The protected On… method raises the event to its subscribers, and DoEvents pumps
            // queued messages so the handlers finish before the assertions run.
            typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        private static void ClickMenu(ContextMenuStrip menu, string tag)
        {
            // Items are matched by Tag, which holds a record guid or the None or Latest key; First
            // throws if no item carries that tag.
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().First(i => i.Tag as string == tag);
            // Calling OnItemClicked raises the menu's ItemClicked event with this item, the same
            // path a real click takes.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
            Application.DoEvents();
        }

        /// <summary>The results document of a calibration run ("tzero", "cp", "mdsc" or other): scalars and a 3-row table.</summary>
        private CalibrationResultsDocument Doc(string kind, string tzeroGuid = "")
        {
            ResultsFileThermalNG rf = new ResultsFileThermalNG(InstrumentType.DSC) { Name = kind };
            rf.CreateDefaultSample();
            // "cp" and "mdsc" runs get an EditVariables zone and the others a Physical zone; the
            // ramp type is 2 for cp, 9 for mdsc and 0 otherwise.
            ResultsZone z = rf.AddZone(kind == "cp" || kind == "mdsc" ? ProcedureType.EditVariables : ProcedureType.Physical, ResultsFile.AddDefaultVariables.Current, true, false);
            z.RampType = kind == "cp" ? 2 : kind == "mdsc" ? 9 : 0;
            // A tzero document uses the factory's own table variables; every other kind uses
            // temperature and heat capacity calibration factor.
            Guid[] columns = kind == "tzero" ? TZeroCalResultsFactory.TableVariables : new[] { VariableConstants.Temperature, ThermalVariableConstants.HeatCapacityCalFactor };
            Array.ForEach(columns, z.Matrix.AddVariable);
            z.Matrix.AddPoint(3);
            for (int p = 0; p < 3; p++)
            {
                for (int c = 0; c < columns.Length; c++)
                {
                    // Column 0 gets 50·p, which gives 0, 50 and 100. Column c>0 gets 1+0.01·p+c,
                    // so column 1 reads 2, 2.01 and 2.02, which are the values the factory test
                    // expects.
                    z.Matrix.SetValue(columns[c], p, c == 0 ? 50 * p : 1 + 0.01 * p + c, FromExperiment.No);
                }
            }
            ScalarBucket sb = rf.ScalarPool.MainBucket;
            // A new experiment id for every document.
            sb.Set(ThermalScalarIds.ExperimentId, Guid.NewGuid().ToString());
            // Links the run to a TZero record; the default "" leaves it unlinked.
            sb.Set(ThermalScalarIds.TZereoCalId, tzeroGuid);
            sb.Set(ThermalScalarIds.CoolerTypeId, "DSC.CoolerType.RCS90Cooler");
            sb.Set(ThermalScalarIds.PanTypeId, "DSC.PanType.Tzero");
            sb.Set(ThermalScalarIds.GasTypeId, "Common.GasType.Nitrogen");
            sb.Set(ThermalScalarIds.SelectHeatFlow, "T4P");
            sb.Set(ThermalScalarIds.LowerTempLimit, -50.0);
            sb.Set(ThermalScalarIds.UpperTempLimit, 400.0);
            sb.Set(ThermalScalarIds.DeltaTCalSlope, 1.5e-6);
            sb.Set(ThermalScalarIds.DeltaTZeroCalOffset, 4.5e-6);
            sb.Set(ScalarIds.HeatingRate, 10.0 / 60);
            sb.Set(ScalarIds.Material, "Sapphire");
            sb.Set(ScalarIds.ThermalSampleSize, 5e-6);
            // Matches the serial under which Save stores the record.
            sb.Set(ScalarIds.InstrumentSerialNumber, Serial);
            // A "plain" document has no cell serial, and the fallback test expects
            // CalFactory_Missing in that case.
            if (kind != "plain")
            {
                sb.Set(ThermalScalarIds.CellSerialNumber, "CELL-7");
            }
            return new CalibrationResultsDocument(Path.Combine(dir, kind + ".ng"), rf);
        }

        private string Save(object record)
        {
            // The guid is recorded before the test continues, so the record is removed even if a
            // later assertion fails.
            string guid = CalibrationAccessor.SaveCalibrationResultsToHistory(Serial, record, false);
            added.Add(guid);
            return guid;
        }

        private string SaveTZero(string name) => Save(new DbCalFactory(Doc("tzero"), name, "").BuildTZeroCalibration());

        /// <summary>A TZero record and the four records linked to it, saved; their guids in the slot order of a calibration set.</summary>
        private string[] SaveSet(string name)
        {
            // The TZero record is saved first because the other four documents carry its guid as
            // their TZero link.
            string tz = SaveTZero(name);
            tempCalItem indium = new tempCalItem { Name = "Standards.Indium", UseTemp = true, UseKCell = true, TMeltRef = 156.6, SampleMass = 5e-6, MyHf = TempCalType.Both };
            indium.SetTm(156.9, TempCalType.Both);
            // This factory builds both the temperature record and the KCell record, so both are
            // named name + " temp".
            DbCalFactory factory = new DbCalFactory(Doc("temp", tz), name + " temp", "indium");
            int used;
            // The order TZero, temperature, std heat capacity, rev heat capacity, KCell is the
            // slot order used by SetCalibrationSetToInstrument.
            return new[]
            {
                tz,
                Save(factory.BuildTempCellConstCalibration(new List<tempCalItem> { indium }, out used)),
                Save(new DbCalFactory(Doc("cp", tz), name + " cp", "").BuildStdHeatCapCalibration()),
                Save(new DbCalFactory(Doc("mdsc", tz), name + " mdsc", "").BuildRevHeatCapCalibration()),
                Save(factory.BuildKCellCalibration(new List<tempCalItem> { indium }, out used)),
            };
        }

        /// <summary>Opens the General document from the instrument's calibration pane, as the user does, and shows it.</summary>
        private void OpenGeneral()
        {
            // Single requires exactly one CalibrationsListPanel across all tab pages of the main
            // window, and throws otherwise.
            CalibrationsListPanel pane = host.Window.Controls.OfType<TabControl>().SelectMany(t => t.TabPages.Cast<TabPage>())
                .SelectMany(p => p.Controls.OfType<CalibrationsListPanel>()).Single();
            // Opens the list entry whose settings type is General; the active view of the opened
            // document is the tab under test.
            tab = (GeneralCalibrationTab)pane.Open(pane.List.Items.Cast<ListViewItem>().Select(i => (CalibrationDocumentSettings)i.Tag)
                .Single(s => s.Type == (int)ThermalCalibrationDocumentType.General)).ActivePhysicalView;
            // Showing the window and pumping messages creates handles and runs the load events
            // before the tests query the controls.
            host.Window.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Depth-first enumeration of every descendant control, each one listed before its own
        /// children.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        /// <summary>
        /// Single throws unless exactly one panel has this calibration type.
        /// </summary>
        private DSCCalInfoForm View(string calType) => All(tab).OfType<DSCCalInfoForm>().Single(v => v.CalType == calType);

        /// <summary>
        /// The dots are the navigation panel's PictureBox children, and the tests find each one by
        /// a Name equal to its record guid.
        /// </summary>
        private static List<PictureBox> Dots(DSCCalInfoForm view) => ((Control)F(view, "pnlNavIndex")).Controls.Cast<PictureBox>().ToList();

        [Fact]
        public void CalibrationPaneOpensGeneralShowingTheInstrumentsSet()
        {
            string[] set = SaveSet("pane set");
            CalibrationAccessor.SetCalibrationSetToInstrument(set);

            OpenGeneral();

            // Each panel, taken in slot order, shows the guid that was applied to the instrument.
            Assert.Equal(set, new[] { TZero, Temp, StdHC, RevHC, "DSC.CalibrationTypes.KCell" }.Select(t => View(t).SelectedCalGuid));
            Assert.Equal("pane set temp", ((Control)F(View(Temp), "name__")).Text);
            // Apply stays hidden while the shown selection matches the instrument's set.
            Assert.False(((Button)F(View(Temp), "butApply")).Visible);
        }

        [Fact]
        public void FactoryRecordsReadBackAsTheirClassAndPrintFilledReports()
        {
            string[] set = SaveSet("factory");

            dbTZeroCalData tz = CalibrationAccessor.GetCalibrationResultsFromHistory<dbTZeroCalData>(Serial, set[0]);
            // The scalars 1.5e-6 and 4.5e-6 read back as 1.5 and 4.5, and the lower limit as -50.
            Assert.Equal(new object[] { "factory", 1.5f, 4.5f, -50f, "CELL-7" }, new object[] { tz.name, tz.deltaT_Slope, tz.deltaT0_Offset, tz.lowerTemp, tz.cellSerialNumber });
            // The stored rate of 10/60 per second reads back as 10, compared to 3 decimal places.
            Assert.Equal(10f, tz.heatingRate, 3);
            // Row 2 of csrs is the last table point: temperature 100 and factor 2.02.
            Assert.Equal(new float[] { 100, 2.02f }, new[] { tz.csrs[2, 0], tz.csrs[2, 1] });
            dbTempCalData temp = Assert.IsType<dbTempCalData>(CalibrationAccessor.GetCalibrationResultsFromHistory(Serial, set[1]));
            Assert.Equal(set[0], temp.tzeroguid);
            // Holds the melt temperature of 156.9 that SetTm gave the indium item.
            Assert.Equal(156.9f, temp.temperatureTable.tempValues[0, 0, 1], 3);
            dbStdHCCalData cp = Assert.IsType<dbStdHCCalData>(CalibrationAccessor.GetCalibrationResultsFromHistory(Serial, set[2]));
            // The three rows of temperature and factor that Doc wrote for the "cp" run.
            Assert.Equal(new float[,] { { 0, 2 }, { 50, 2.01f }, { 100, 2.02f } }, cp.directHeatCapacity);
            dbRevHCCalData rev = Assert.IsType<dbRevHCCalData>(CalibrationAccessor.GetCalibrationResultsFromHistory(Serial, set[3]));
            dbKCellCalData kcell = Assert.IsType<dbKCellCalData>(CalibrationAccessor.GetCalibrationResultsFromHistory(Serial, set[4]));
            // Each copy constructor keeps the compared field unchanged.
            Assert.Equal(new object[] { "CELL-7", temp.tzeroguid, cp.directHeatCapacity, rev.name, kcell.cellConstant, "T1" },
                new object[] { new dbTZeroCalData(tz).cellSerialNumber, new dbTempCalData(temp).tzeroguid, new dbStdHCCalData(cp).directHeatCapacity,
                    new dbRevHCCalData(rev).name, new dbKCellCalData(kcell).cellConstant, new dbT1CalData(new dbT1CalData { heatFlowType = "T1" }).heatFlowType });
            ThermalViewSettingsBase settings = new ThermalViewSettingsBase(AppViewType.TZeroView) { HeatFlowType = "T1" };
            // FillCalDetails copies the view settings' HeatFlowType "T1" onto the record.
            settings.FillCalDetails(kcell);
            Assert.Equal("T1", kcell.heatFlowType);
            foreach (string guid in set)
            {
                string report = CalibrationAccessor.GetCalibrationResultsFromHistory(Serial, guid).ToString();
                // No placeholder made of capitals and digits in angle brackets may remain in a
                // report.
                Assert.DoesNotMatch("<[A-Z0-9]+>", report);
                Assert.Contains("factory", report);
            }
        }

        [Fact]
        public void FactoryFallsBackForOtherRunsAndMissingValues()
        {
            // The "plain" document has a Physical zone, ramp type 0 and no cell serial.
            DbCalFactory factory = new DbCalFactory(Doc("plain"), "rules", "");
            dbStdHCCalData cp = factory.BuildStdHeatCapCalibration();
            // A run that is not "cp" yields the single row {0, 1}.
            Assert.Equal(new float[,] { { 0, 1 } }, cp.directHeatCapacity);
            Assert.Equal(Resources.CalFactory_Missing, cp.cellSerialNumber);
            Assert.Equal(Resources.CalFactory_Empty, cp.description);
            // With no standards, every cell constant defaults to 1 and none is counted as used.
            Assert.Equal(new float[] { 1, 1, 1 }, factory.BuildKCellCalibration(new List<tempCalItem>(), out int used).cellConstant);
            Assert.Equal(0, used);
            Assert.StartsWith("TZero Calibration [" + CalroVex.ThermalResources.Properties.Resources.NotSpecifiedHeader, new dbTZeroCalData().ToString());
            // A null document yields no record at all.
            Assert.Null(new DbCalFactory(null, "none", "").BuildTZeroCalibration());
        }

        [Fact]
        public void DotsPageThroughTheHistoryAndHoverShowsARecord()
        {
            // Twelve records is more than one page of ten dots, so a second page exists.
            List<string> guids = Enumerable.Range(0, 12).Select(i => SaveTZero("page " + i)).ToList();
            OpenGeneral();
            DSCCalInfoForm tzero = View(TZero);
            // The total comes from the rows of calGuids and includes records already in the table,
            // so page 2 holds min(10, total−10) dots.
            int total = ((string[,])F(tzero, "calGuids")).GetLength(0);

            Assert.Equal(10, Dots(tzero).Count);
            Raise((Button)F(tzero, "btnNextPage"), "OnClick");
            Assert.Equal(Math.Min(10, total - 10), Dots(tzero).Count);
            Assert.Equal("2", ((Label)F(tzero, "lblPageNo")).Text);
            Raise((Button)F(tzero, "btnPrevPage"), "OnClick");
            Assert.Equal("1", ((Label)F(tzero, "lblPageNo")).Text);

            PictureBox dot = Dots(tzero).Single(d => d.Name == guids[5]);
            Raise(dot, "OnMouseHover");
            // Hovering a dot puts the record's name into the navigation panel's tooltip.
            Assert.Contains("page 5", ((CalroVex.UIComponents.TADotPanel)F(tzero, "pnlNavIndex")).ToolTip1.GetToolTip(dot));
        }

        [Fact]
        public void TitleMenusPickTheTZeroAndNoneLatestOrALinkedRecord()
        {
            string[] set = SaveSet("menu");
            CalibrationAccessor.SetCalibrationSetToInstrument(set);
            // This newer cp is linked to the set's TZero; the next one is linked to an unrelated
            // guid and must not appear in the menu.
            string newer = Save(new DbCalFactory(Doc("cp", set[0]), "menu newer cp", "").BuildStdHeatCapCalibration());
            Save(new DbCalFactory(Doc("cp", Guid.NewGuid().ToString()), "cp of another TZero", "").BuildStdHeatCapCalibration());
            OpenGeneral();
            // Choosing the TZero in its title menu narrows the cp menu to records linked to that
            // TZero.
            ClickMenu((ContextMenuStrip)F(View(TZero), "contextMenuStrip1"), set[0]);
            DSCCalInfoForm cp = View(StdHC);
            ContextMenuStrip menu = (ContextMenuStrip)F(cp, "contextMenuStrip1");

            // Items without a string tag are skipped; the expected order is None, Latest, then the
            // newer record before the older one.
            Assert.Equal(new[] { None, Latest, newer, set[2] }, menu.Items.Cast<ToolStripItem>().Select(i => i.Tag as string).Where(t => t != null));
            ClickMenu(menu, None);
            // None clears the selection to "".
            Assert.Equal("", cp.SelectedCalGuid);
            ClickMenu(menu, set[2]);
            Assert.Equal(set[2], cp.SelectedCalGuid);
            Assert.Equal("menu cp", ((Control)F(cp, "name__")).Text);
            // Latest ticks chkUseLatest and selects the newest linked record.
            ClickMenu(menu, Latest);
            Assert.True(cp.chkUseLatest.Checked);
            Assert.Equal(newer, cp.SelectedCalGuid);
        }

        [Fact]
        public void ApplySendsTheChosenSetAndCancelRestoresItOnlyWhileStopped()
        {
            string[] set = SaveSet("apply");
            CalibrationAccessor.SetCalibrationSetToInstrument(set);
            string newer = Save(new DbCalFactory(Doc("mdsc", set[0]), "apply newer mdsc", "").BuildRevHeatCapCalibration());
            OpenGeneral();
            DSCCalInfoForm rev = View(RevHC);
            Button apply = (Button)F(rev, "butApply"), cancel = (Button)F(rev, "butCancel");

            // Clicking a record that differs from the applied one shows Apply and Cancel.
            Raise(Dots(rev).Single(d => d.Name == newer), "OnClick");
            Assert.True(apply.Visible && apply.Enabled && cancel.Visible);
            // Cancel puts the panel back to the instrument's record and sends nothing to the
            // instrument.
            Raise(cancel, "OnClick");
            Assert.Equal(set, CalibrationAccessor.GetCalibrationSetFromInstrument());
            Assert.Equal(set[3], rev.SelectedCalGuid);

            // While a procedure runs, Apply is shown but disabled; the finally block resets the
            // state to Idle even if the assertions fail.
            SimulatedInstrument.Current.ProcedureState = ProcedureState.Running;
            try
            {
                Raise(Dots(rev).Single(d => d.Name == newer), "OnClick");
                Assert.True(apply.Visible);
                Assert.False(apply.Enabled);
            }
            finally
            {
                SimulatedInstrument.Current.ProcedureState = ProcedureState.Idle;
            }
            // Called explicitly so the buttons reflect the Idle state before Apply is clicked.
            rev.UpdateApplyCancelButtons();
            Raise(apply, "OnClick");
            // Only the rev heat capacity slot changes to the newer record.
            Assert.Equal(new[] { set[0], set[1], set[2], newer, set[4] }, CalibrationAccessor.GetCalibrationSetFromInstrument());
        }

        [Fact]
        public void ARecordGoneFromTheHistoryShowsAsNotSelected()
        {
            string gone = SaveTZero("gone");
            OpenGeneral();
            DSCCalInfoForm tzero = View(TZero);
            // The record is deleted after the panel loaded its list, so its dot is still shown.
            CalibrationAccessor.DeleteCalibrationRecord("delete from dsccalibration where calibrationguid = '" + gone + "'");

            Raise(Dots(tzero).Single(d => d.Name == gone), "OnClick");

            Assert.Equal("", tzero.SelectedCalGuid);
            Assert.EndsWith("[" + CalroVex.ThermalResources.Properties.Resources.CalibrationNotSelected + "]", ((Label)F(tzero, "lblTitle")).Text);
        }

        [Fact]
        public void ASetThatTheInstrumentCannotTakeIsReported()
        {
            OpenGeneral();
            // Toggling use-all-latest while the instrument is shut down makes applying the set
            // fail.
            CheckBox all = (CheckBox)F(tab, "chkUseAllLatest");
            DSCCalInfoForm tzero = View(TZero);
            List<string> shown = new List<string>();
            // Collects every message text and answers OK.
            TAMessageBox.Answer = (caption, text) => { shown.Add(text); return DialogResult.OK; };
            SimulatedInstrument.Current.Commands["system.InstrumentShutDown"](null);
            try
            {
                all.Checked = !all.Checked;
                Raise((Button)F(tzero, "butApply"), "OnClick");
            }
            finally
            {
                // Powering on in the finally block leaves the simulated instrument usable for the
                // following tests.
                SimulatedInstrument.Current.PowerOn();
            }
            // The failure message appears twice, and both cursors are back to Default afterwards.
            Assert.Equal(2, shown.Count(text => text == CalroVex.ThermalResources.Properties.Resources.CalibrationNotSetCorrectly));
            Assert.Equal(Cursors.Default, tab.Cursor);
            Assert.Equal(Cursors.Default, tzero.Cursor);
        }

        [Fact]
        public void FilterButtonStoresTheFilterAndNarrowsTheList()
        {
            // An 8-character random mark keeps the filter from matching records from other runs.
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            SaveTZero("filtered " + mark + " one");
            SaveTZero("filtered " + mark + " two");
            SaveTZero("not in the filter");
            OpenGeneral();
            DSCCalInfoForm tzero = View(TZero);
            string edited = null;
            // This hook replaces the filter dialog; it records the type being edited and sets the
            // name condition.
            CalFilterSelectionForm.Answer = form =>
            {
                edited = form.CalType;
                form.NameContains = "filtered " + mark;
                return DialogResult.OK;
            };

            Raise((Button)F(tzero, "btnEditFilter"), "OnClick");

            Assert.Equal(TZero, edited);
            // The stored filter encodes the space as %20.
            Assert.Equal("name=filtered%20" + mark, Settings.Default.DBFilterTZeroCal);
            // The same filter string is also written to the KCell filter setting.
            Assert.Equal(Settings.Default.DBFilterTZeroCal, Settings.Default.DBFilterKCellCal);
            // Only the two names containing the mark remain as dots.
            Assert.Equal(2, Dots(tzero).Count);
        }

        [Fact]
        public void DotMenuDeletesTheRecordFromTheTableAfterConfirmation()
        {
            string guid = SaveTZero("to delete");
            OpenGeneral();
            DSCCalInfoForm tzero = View(TZero);

            // When the answer is No, the record stays in the table.
            TAMessageBox.Answer = (caption, text) => DialogResult.No;
            // The delete item on the dot's menu is tagged with that dot's record guid.
            ClickMenu(Dots(tzero).Single(d => d.Name == guid).ContextMenuStrip, guid);
            Assert.NotNull(CalibrationAccessor.GetCalibrationResultsFromHistory(Serial, guid));

            // When the answer is Yes, both the record and its dot are removed.
            TAMessageBox.Answer = (caption, text) => DialogResult.Yes;
            ClickMenu(Dots(tzero).Single(d => d.Name == guid).ContextMenuStrip, guid);
            Assert.Null(CalibrationAccessor.GetCalibrationResultsFromHistory(Serial, guid));
            Assert.DoesNotContain(Dots(tzero), d => d.Name == guid);
        }

        [Fact]
        public void NewCalibrationOpensTheTemplateOfItsType()
        {
            OpenGeneral();
            DSCCalInfoForm temp = View(Temp);

            Raise(temp.btnNewCalibration, "OnClick");

            // The template form opened most recently is the one just launched.
            ProcedureTemplate template = Application.OpenForms.OfType<ProcedureTemplate>().Last();
            try
            {
                Assert.Equal(Temp, template.TemplateName);
                // The panel is hidden while the template is open, and it shows again after the
                // template closes and messages are pumped.
                Assert.False(temp.clpPanel.Visible);
            }
            finally
            {
                template.Close();
                Application.DoEvents();
            }
            Assert.True(temp.clpPanel.Visible);
        }

        [Fact]
        public void ViewPrintsTheShownRecords()
        {
            string[] set = SaveSet("printed");
            CalibrationAccessor.SetCalibrationSetToInstrument(set);
            OpenGeneral();

            // The handled print command returns true, and the text it printed is stored in
            // PrintedReports.
            Assert.True(tab.HandleCmd(new MenuItemWrapper("FilePrint")));

            string report = PrintableDocTabFromStringBase.PrintedReports.Last();
            Assert.DoesNotMatch("<[A-Z0-9]+>", report);
            Assert.Contains(host.Instrument.SerialNumber, report);
            foreach (string guid in set)
            {
                // A record's ToString holds escaped \n and \t sequences, which appear in the
                // printed report as real newline and tab characters.
                Assert.Contains(CalibrationAccessor.GetCalibrationResultsFromHistory(Serial, guid).ToString().Replace("\\n", "\n").Replace("\\t", "\t"), report);
            }
        }
    }
}
