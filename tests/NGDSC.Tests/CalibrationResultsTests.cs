/*
 * Tests for the three calibration views of results files. Each test writes a made-up NG DSC run
 * into a private temp folder and opens it in the shared host window. It then fires a ribbon
 * command, drives the view's buttons through their protected On* methods, and checks the records
 * in the calibration history and the instrument's calibration set. The constructor points the
 * database variable at a test database, makes every message box answer OK and saves each global it
 * changes. Every run name ends in a per-instance tag, so Added finds only this test's records.
 * Dispose uses that tag to delete those records, then puts back the set, tabs, documents, files
 * and globals.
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
using CalroVex.Instruments;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalInstruments.NGDSC.Calibrations;
using CalroVex.Utils;
using Xunit;

namespace NGDSC.Tests
{
    /// <summary>
    /// The calibration results views, opened from the ribbon on a results file open in the host; the
    /// records go to the test database of the calibration history.
    /// </summary>
    [Collection("Instrument")]
    public class CalibrationResultsTests : IDisposable
    {
        private const string TZeroCmd = "ResultsManagerTZeroCalibrationTransformation";
        private const string TempCmd = "ResultsManagerTempCalSetTransformation";
        private const string HeatCapCmd = "ResultsManagerHeatCapCalTransformation";
        /// <summary>
        /// Calibration type ids used to look records up in the history by type; Dispose sweeps all
        /// five.
        /// </summary>
        private const string TZero = "DSC.CalibrationTypes.TZero", Temp = "DSC.CalibrationTypes.Temperature", KCell = "DSC.CalibrationTypes.KCell";
        private const string StdHC = "DSC.CalibrationTypes.StdHeatCapacity", RevHC = "DSC.ModulatedTypes.RevHeatCapacity";

        /// <summary>
        /// Shared through the "Instrument" collection, so these tests never run in parallel with
        /// others on the same host window.
        /// </summary>
        private readonly InstrumentFixture host;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ngdsc-cal-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The variable's value before the test, written back in Dispose; it may be null.
        /// </summary>
        private readonly string database = Environment.GetEnvironmentVariable("CALROVEX_CAL_DB");
        private readonly Func<string, string, DialogResult> answer = TAMessageBox.Answer;
        private readonly IResultsFileLoaderFactory loader;
        private readonly IAppDoc active;
        /// <summary>
        /// Saved so Dispose can write the static flag back whatever a view does to it.
        /// </summary>
        private readonly bool tempAndKcell = CalibrationAccessor.tempAndKcell;
        /// <summary>
        /// The instrument's calibration set (record guids by slot) as it was before the test;
        /// Dispose writes it back so an apply done by a test does not outlive it.
        /// </summary>
        private readonly string[] instrumentSet;
        /// <summary>Ends the names of this test's runs, and so of the records made from them.</summary>
        private readonly string tag = " #" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Every document Open created; Dispose finds their tabs by Tag, drops them from the host
        /// and deletes their .tri files.
        /// </summary>
        private readonly List<ResultsDocument> opened = new List<ResultsDocument>();

        public CalibrationResultsTests(InstrumentFixture host)
        {
            this.host = host;
            Directory.CreateDirectory(dir);
            // Copies the live connection string and changes only its Database key, so server and
            // credentials stay as they are and records land in the test database.
            DbConnectionStringBuilder test = new DbConnectionStringBuilder { ConnectionString = CalibrationAccessor.ConnectionString };
            test["Database"] = "calrovex_cal_test";
            Environment.SetEnvironmentVariable("CALROVEX_CAL_DB", test.ConnectionString);
            // Any message box a view raises answers OK at once, so no modal prompt blocks the
            // test.
            TAMessageBox.Answer = (caption, text) => DialogResult.OK;
            loader = host.Window.ResultsFileLoaderFactory;
            // Uses the host's factory if it has one, else a new one; the field keeps the original,
            // even null, for Dispose.
            host.Window.ResultsFileLoaderFactory = loader ?? new ResultsFileLoaderFactory();
            active = host.Window.ActiveDoc;
            instrumentSet = CalibrationAccessor.GetCalibrationSetFromInstrument();
        }

        public void Dispose()
        {
            // Added matches records of each type by this test's tag, so records made by other runs
            // or tests are left alone.
            foreach (string guid in new[] { TZero, Temp, KCell, StdHC, RevHC }.SelectMany(Added))
            {
                CalibrationAccessor.DeleteCalibrationRecord("delete from dsccalibration where calibrationguid = '" + guid + "'");
            }
            // Restored after the deletes, so slots that an apply pointed at now-deleted records
            // get their old guids back.
            CalibrationAccessor.SetCalibrationSetToInstrument(instrumentSet);
            // ToList first, because removing a page changes the Controls collection being
            // enumerated.
            foreach (TabPage page in Views<TabPage>(host.Window).Where(p => opened.Contains(p.Tag)).ToList())
            {
                page.Parent.Controls.Remove(page);
                page.Dispose();
            }
            host.Window.ResultsDocuments.RemoveAll(opened.Contains);
            // Only documents a commit resaved as .tri have files outside the temp folder; the .ng
            // files go with the folder below.
            opened.Where(d => d.FileName.EndsWith(".tri")).ToList().ForEach(d => File.Delete(d.FileName));
            host.Window.ActiveDoc = active;
            host.Window.ResultsFileLoaderFactory = loader;
            TAMessageBox.Answer = answer;
            CalibrationAccessor.tempAndKcell = tempAndKcell;
            Environment.SetEnvironmentVariable("CALROVEX_CAL_DB", database);
            Directory.Delete(dir, true);
        }

        private string Serial => host.Instrument.SerialNumber;

        /// <summary>
        /// Reads the set fresh on each call, so it sees an apply made during the test; the tests
        /// compare slots 0, 1, 2, 3 and 4 with TZero, temperature, standard heat capacity,
        /// reversing heat capacity and KCell records.
        /// </summary>
        private static string Slot(int index) => CalibrationAccessor.GetCalibrationSetFromInstrument()[index];

        /// <summary>The guids of the records of that type the test added (named after its runs).</summary>
        private List<string> Added(string type)
        {
            // Each row holds a record's guid in column 0 and its name in column 2.
            string[,] rows = CalibrationAccessor.GetCalibrationGuidsByType(Serial, type, "", "");
            // A record named "tzero run #1a2b3c4d" is kept only when this instance's tag is "
            // #1a2b3c4d".
            return Enumerable.Range(0, rows.GetLength(0)).Where(r => rows[r, 2].EndsWith(tag)).Select(r => rows[r, 0]).ToList();
        }

        /// <summary>
        /// Fails unless exactly one record of the type carries this test's tag, then loads that
        /// record from the history as T.
        /// </summary>
        private T Record<T>(string type) where T : class => CalibrationAccessor.GetCalibrationResultsFromHistory<T>(Serial, Assert.Single(Added(type)));

        /// <summary>Writes a calibration run (the scalars every calibration view reads, plus its own) and opens it in the host.</summary>
        private ResultsDocument Open(string name, Action<ResultsFile, ScalarBucket> fill)
        {
            // The tag goes into the run name, and from there into the names of records committed
            // from it.
            ResultsFileThermalNG rf = new ResultsFileThermalNG(InstrumentType.ThermalNG_DSC) { Name = name + tag };
            rf.CreateDefaultSample();
            // One physical zone with the default variables; fill writes its columns into rf[0].
            rf.AddZone(ProcedureType.Physical, ResultsFile.AddDefaultVariables.Current, true, false);
            ScalarBucket sb = rf.ScalarPool.MainBucket;
            // Scalars every calibration view reads; fill runs afterwards and may overwrite any of
            // them, as OpenIndiumRun does with TZereoCalId.
            sb.Set(ThermalScalarIds.ExperimentId, Guid.NewGuid().ToString());
            sb.Set(ThermalScalarIds.TZereoCalId, Guid.NewGuid().ToString());
            sb.Set(ThermalScalarIds.CellSerialNumber, "CELL-7");
            sb.Set(ThermalScalarIds.CoolerTypeId, "DSC.CoolerType.RCS90Cooler");
            sb.Set(ThermalScalarIds.PanTypeId, "DSC.PanType.Aluminum");
            sb.Set(ThermalScalarIds.GasTypeId, "Common.GasType.Nitrogen");
            sb.Set(ThermalScalarIds.LowerTempLimit, -50.0);
            sb.Set(ThermalScalarIds.UpperTempLimit, 400.0);
            // Heating rate per second: 10/60 is 10 °C/min.
            sb.Set(ScalarIds.HeatingRate, 10.0 / 60);
            sb.Set(ScalarIds.ThermalSampleSize, 5e-6);
            sb.Set(ScalarIds.InstrumentSerialNumber, Serial);
            // The delegate sees both the file and its main bucket, so a test can add columns and
            // scalars.
            fill(rf, sb);
            string path = Path.Combine(dir, name + ".ng");
            // Saved as a real .ng file and opened by path, the same way the host opens a user's
            // file.
            NGDataFileInfo.WriteDataFile(path, rf);
            ResultsDocument doc = host.Window.OpenResultsFile(path);
            opened.Add(doc);
            return doc;
        }

        /// <summary>
        /// Point count is set from each column, so all columns of one matrix must have the same
        /// length: 1200 in the indium run, 3 in the heat-capacity run.
        /// </summary>
        private static void Column(ResultsMatrix m, Guid id, IList<double> values)
        {
            m.AddVariable(id);
            m.PointCount = values.Count;
            for (int p = 0; p < values.Count; p++)
            {
                m.SetValue(id, p, values[p], FromExperiment.No);
            }
        }

        /// <summary>A run of the indium standard: a melting peak from its reference point + 0.3 °C, 2 % more enthalpy than the reference.</summary>
        private ResultsDocument OpenIndiumRun(string name, string tzero)
        {
            // The first standard whose key ends in ".Indium"; its reference temperature and
            // enthalpy shape the peak.
            string indium = host.Instrument.StandardsItems.Keys.First(k => k.EndsWith(".Indium"));
            SampleStandardItem std = host.Instrument.StandardsItems[indium];
            return Open(name, (rf, sb) =>
            {
                sb.Set(ScalarIds.Material, indium);
                sb.Set(ThermalScalarIds.TZereoCalId, tzero);
                // 10 °C/min; a triangle 2 °C wide whose area (W s) is the sample's enthalpy
                double peak = std.UserTemperature + 1.3, h = 5e-6 * std.UserHf * 1000 * 1.02 / 6;
                // 1200 points 0.1 s apart: 120 s, which sweeps from reference − 10 to reference +
                // 10 °C.
                List<double> t = Enumerable.Range(0, 1200).Select(p => p * 0.1).ToList();
                Column(rf[0].Matrix, VariableConstants.ExperimentTimeSeconds, t);
                Column(rf[0].Matrix, VariableConstants.Temperature, t.Select(s => std.UserTemperature - 10 + s / 6).ToList());
                // Math.Max clips the triangle to zero further than 1 °C from the peak, leaving a
                // flat baseline.
                Column(rf[0].Matrix, VariableConstants.HeatFlow, t.Select(s => Math.Max(0, h * (1 - Math.Abs(std.UserTemperature - 10 + s / 6 - peak)))).ToList());
            });
        }

        /// <summary>
        /// The tests pass rampType 2 for a standard heat-capacity record and RampType.DSCCAL for a
        /// reversing one.
        /// </summary>
        private ResultsDocument OpenHeatCapRun(string name, int rampType) => Open(name, (rf, sb) =>
        {
            rf[0].ProcedureType = ProcedureType.EditVariables;
            rf[0].RampType = rampType;
            sb.Set(ScalarIds.Material, "Sapphire");
            sb.Set(ThermalScalarIds.SelectHeatFlow, "T4P");
            Column(rf[0].Matrix, VariableConstants.Temperature, new double[] { 0, 100, 200 });
            // Three calibration factors at 0, 100 and 200 °C, which the records should hold as
            // float pairs.
            Column(rf[0].Matrix, ThermalVariableConstants.HeatCapacityCalFactor, new[] { 1.01, 1.02, 1.04 });
        });

        /// <summary>Clicks the ribbon item on the open file and gives the view it opened.</summary>
        private T Show<T>(ResultsDocument doc, string command) where T : DocTabBase
        {
            // Single fails if the command opened no view for this document or more than one.
            host.Window.HandleCmd(new MenuItemWrapper(command));
            return Views<T>(host.Window).Single(v => ((IAppView)v).Doc == doc);
        }

        /// <summary>
        /// Depth-first over child controls; once a control is a T, its own children are not
        /// searched.
        /// </summary>
        private static IEnumerable<T> Views<T>(Control parent) where T : Control =>
            parent.Controls.Cast<Control>().SelectMany(c => c is T t ? new[] { t } : Views<T>(c));

        /// <summary>Raises a control's event as the user does (the control need not be on screen).</summary>
        private static void Raise(Control control, string onEvent, EventArgs e)
        {
            // Looks up the protected On* overload that takes exactly e's runtime type, so
            // OnCellEndEdit gets its DataGridViewCellEventArgs; handlers run with no window on
            // screen and no user input.
            control.GetType().GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Searches all nested controls; Single requires the name to be unique in the owner.
        /// </summary>
        private static Control Find(Control owner, string name) => owner.Controls.Find(name, true).Single();

        private static void Click(Control owner, string name)
        {
            Control button = Find(owner, name);
            // Checked first, since Raise would otherwise fire a click a user could not make on a
            // disabled button.
            Assert.True(button.Enabled, name);
            Raise(button, "OnClick", EventArgs.Empty);
        }

        /// <summary>File > Print in the host, with the view shown in the selected tab.</summary>
        private string Print(PrintableDocTabFromStringBase view)
        {
            // HandleCmd returns whether the host handled the command; the view keeps the text it
            // printed last.
            Assert.True(host.Window.HandleCmd(new MenuItemWrapper("FilePrint")));
            return view.LastPrinted;
        }

        /// <summary>The .tri file the commit saved the document to: in the instrument's calibration folder, with the run.</summary>
        private void AssertSavedAsTri(ResultsDocument doc)
        {
            Assert.EndsWith(".tri", doc.FileName);
            Assert.Contains(Serial, doc.FileName);
            // Reloads the saved file with a fresh loader and compares run names, proving the file
            // on disk holds this run.
            Assert.Equal(doc.Results.Name, new ResultsFileLoaderFactory().CreateResultsFileLoader().LoadResultsFile(doc.FileName, null).Name);
        }

        [Fact]
        public void CalibrationItemsActOnlyOnAnOpenResultsFile()
        {
            OpenHeatCapRun("cp items", 2);
            foreach (string command in new[] { TZeroCmd, TempCmd, HeatCapCmd })
            {
                MenuItemWrapper mi = new MenuItemWrapper(command);
                host.Instrument.TweakMenuItem(mi);
                Assert.True(mi.Enabled && mi.Visible, command);
            }

            // With no active document, the item must switch itself off; Dispose restores the
            // document.
            host.Window.ActiveDoc = null;
            MenuItemWrapper none = new MenuItemWrapper(HeatCapCmd) { Enabled = true, Visible = true };
            host.Instrument.TweakMenuItem(none);
            Assert.False(none.Enabled || none.Visible);
            int views = Views<HeatCapCalTab>(host.Window).Count();
            // The command must open no view at all, so the count of heat-capacity tabs stays the
            // same.
            host.Window.HandleCmd(new MenuItemWrapper(HeatCapCmd));
            Assert.Equal(views, Views<HeatCapCalTab>(host.Window).Count());
        }

        [Fact]
        public void TZeroViewShowsTheRunCommitsItSavesAndPrints()
        {
            ResultsDocument doc = Open("tzero run", (rf, sb) =>
            {
                sb.Set(ThermalScalarIds.DeltaTCalSlope, 1.5e-6);
                sb.Set(ThermalScalarIds.DeltaTZeroCalOffset, -4.5e-6);
                for (int c = 0; c < 5; c++)
                {
                    // Five table columns with rows c, 100 + c, 200 + c; column 4 of row 2
                    // therefore holds 204.
                    Column(rf[0].Matrix, TZeroCalResultsFactory.TableVariables[c], new double[] { c, 100 + c, 200 + c });
                }
            });
            TZeroCalTab tab = Show<TZeroCalTab>(doc, TZeroCmd);
            TZeroPanel panel = Views<TZeroPanel>(tab).Single();
            Assert.Equal("tzero run" + tag, panel.calNameBox.Text);
            // The slope scalar 1.5e-6 is shown as 1.5; the offset −4.5e-6 is shown as −4.5.
            Assert.Equal(1.5, double.Parse(panel.deltaTSlopeBox.Text), 6);
            Assert.Equal(-4.5, double.Parse(panel.deltaTZeroOffsetBox.Text), 6);
            // Only opening the view must not add a record.
            Assert.Empty(Added(TZero));

            Click(panel, "commitBtn");

            dbTZeroCalData tz = Record<dbTZeroCalData>(TZero);
            Assert.Equal("tzero run" + tag, tz.name);
            Assert.Equal(1.5f, tz.deltaT_Slope);
            Assert.Equal(-4.5f, tz.deltaT0_Offset);
            Assert.Equal(3, tz.csrs.GetLength(0));
            Assert.Equal(204f, tz.csrs[2, 4]);
            // Commit alone saves to the history but does not put the record in the instrument's
            // TZero slot.
            Assert.NotEqual(tz.calibrationGuid, Slot(0));
            AssertSavedAsTri(doc);
            string report = Print(tab);
            Assert.Contains("tzero run" + tag, report);
            Assert.Contains(panel.deltaTSlopeBox.Text, report);
            Assert.Contains("CELL-7", report);
        }

        [Fact]
        public void TempCalSetViewShowsTheStandardsAveragesTheEditsAndCommits()
        {
            ResultsDocument doc = OpenIndiumRun("indium run", Guid.NewGuid().ToString());
            TempCalSetTab tab = Show<TempCalSetTab>(doc, TempCmd);
            TempCalSetPanel panel = Views<TempCalSetPanel>(tab).Single();
            DataGridView grid = Views<DataGridView>(panel).Single();
            TempCalSetViewSettings vs = (TempCalSetViewSettings)tab.Settings;
            SampleStandardItem std = host.Instrument.StandardsItems[vs.CalSet[0].Name];

            // Summary: one standard, a row per heat-flow type, the onset and cell constant of the run.
            Assert.Equal(new[] { "Both", "Heat", "Cool" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
            Assert.Equal(std.UserTemperature + 0.3, double.Parse((string)grid[3, 0].Value), 1);
            // The run's enthalpy is 1.02 times the reference, so the cell constant is 1/1.02 ≈
            // 0.980.
            Assert.Equal(1 / 1.02, double.Parse((string)grid[8, 0].Value), 2);

            // Details: append a second indium item, give it a measured onset; the summary averages both.
            ((RadioButton)Find(panel, "detailsRadio")).Checked = true;
            Assert.False(vs.ShowAvg);
            Click(panel, "appendBtn");
            // Details lists three rows (Both, Heat, Cool) per item: two items make 6, and row 3 is
            // the first row of the appended item.
            Assert.Equal(6, grid.Rows.Count);
            grid[3, 3].Value = (std.UserTemperature + 0.5).ToString();
            // Setting Value in code raises no end-edit event, so it is raised here as a user's
            // edit would.
            Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(3, 3));
            // Average of reference + 0.3 (the run) and reference + 0.5 (the edit) is reference +
            // 0.4.
            Assert.Equal(std.UserTemperature + 0.4, vs.AvgSet.Single().GetTm(TempCalType.Both), 1);
            ((RadioButton)Find(panel, "summaryRadio")).Checked = true;
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal(std.UserTemperature + 0.4, double.Parse((string)grid[3, 0].Value), 1);

            // Delete the appended (custom) item again: the average is the run's alone.
            ((RadioButton)Find(panel, "detailsRadio")).Checked = true;
            grid.Rows[3].Selected = true;
            // Deleting one selected row of the appended item removes the whole item, leaving 3
            // rows and one CalSet entry.
            Click(panel, "deleteBtn");
            Assert.Equal(3, grid.Rows.Count);
            Assert.Single(vs.CalSet);
            Assert.Equal(std.UserTemperature + 0.3, vs.AvgSet.Single().GetTm(TempCalType.Both), 1);

            // Commit (without applying) saves both records and leaves the instrument's set alone.
            Click(tab, "commitBtn");
            // Exactly one temperature record is saved, and it is not in the instrument's slot.
            Assert.NotEqual(Assert.Single(Added(Temp)), Slot(1));
            Assert.NotEqual(Assert.Single(Added(KCell)), Slot(4));
        }

        [Fact]
        public void TempCalSetCommitAndApplySavesBothRecordsToHistoryAndInstrument()
        {
            // Kept so the test can check that the temperature record takes its TZero id from the
            // run.
            string tzero = Guid.NewGuid().ToString();
            ResultsDocument doc = OpenIndiumRun("indium apply", tzero);
            TempCalSetTab tab = Show<TempCalSetTab>(doc, TempCmd);
            SampleStandardItem std = host.Instrument.StandardsItems[((TempCalSetViewSettings)tab.Settings).CalSet[0].Name];

            Click(tab, "commitApplyBtn");

            dbTempCalData temp = Record<dbTempCalData>(Temp);
            dbKCellCalData kcell = Record<dbKCellCalData>(KCell);
            Assert.Equal(tzero, temp.tzeroguid);
            Assert.EndsWith(".Indium", temp.temperatureTable.standardNames[0, 0]);
            // Index 0 of the last dimension holds the reference temperature, index 1 the measured
            // onset.
            Assert.Equal(std.UserTemperature, temp.temperatureTable.tempValues[0, 0, 0], 2);
            Assert.Equal(std.UserTemperature + 0.3, temp.temperatureTable.tempValues[0, 0, 1], 1);
            Assert.Equal(1 / 1.02, kcell.cellConstant[0], 2);
            Assert.Equal("Both", temp.heatFlowType);
            Assert.Equal("Both", kcell.heatFlowType);
            string[] set = CalibrationAccessor.GetCalibrationSetFromInstrument();
            Assert.Equal(temp.calibrationGuid, set[1]);
            Assert.Equal(kcell.calibrationGuid, set[4]);
            AssertSavedAsTri(doc);
            string report = Print(tab);
            Assert.Contains("indium apply" + tag, report);
            Assert.Contains("Both", report);
        }

        [Fact]
        public void TempCalSetWithoutTZeroCalibrationCannotBeCommitted()
        {
            // Neither by hand nor by an automatic calibration; an empty id is no TZero calibration either.
            foreach (string tzero in new[] { Guid.Empty.ToString(), "" })
            {
                ResultsDocument doc = OpenIndiumRun("indium no tzero" + tzero.Length, tzero);
                // Even with an automatic mode set, the view must neither commit nor offer to.
                AutoCalThermalFactory.SetAnalysisMode(doc, AutoCalAction.SAVE_LOAD_VERIFY);
                TempCalSetTab tab = Show<TempCalSetTab>(doc, TempCmd);
                Assert.False(Find(tab, "commitBtn").Enabled || Find(tab, "commitApplyBtn").Enabled);
                Assert.Equal(CalroVex.ThermalResources.Properties.Resources.TempCalSet_TZeroMismatch, Find(tab, "descriptionBox").Text);
            }
            // Checked after both runs, so neither case saved a temperature record.
            Assert.Empty(Added(Temp));
        }

        [Fact]
        public void HeatCapViewCommitsTheStandardRecordSavesAndPrints()
        {
            ResultsDocument doc = OpenHeatCapRun("cp run", 2);
            HeatCapCalTab tab = Show<HeatCapCalTab>(doc, HeatCapCmd);

            Click(tab, "commitBtn");

            dbStdHCCalData hc = Record<dbStdHCCalData>(StdHC);
            Assert.Equal("T4P", hc.heatFlowType);
            Assert.Equal(new float[,] { { 0, 1.01f }, { 100, 1.02f }, { 200, 1.04f } }, hc.directHeatCapacity);
            Assert.NotEqual(hc.calibrationGuid, Slot(2));
            // A standard heat-capacity run makes no reversing record.
            Assert.Empty(Added(RevHC));
            AssertSavedAsTri(doc);
            string report = Print(tab);
            Assert.Contains("cp run" + tag, report);
            Assert.Contains("CELL-7", report);
        }

        [Fact]
        public void ModulatedHeatCapRunCommitsAndAppliesTheReversingRecord()
        {
            // RampType.DSCCAL makes the view commit a reversing heat-capacity record instead of
            // the standard one.
            ResultsDocument doc = OpenHeatCapRun("mdsc cp run", (int)RampType.DSCCAL);
            HeatCapCalTab tab = Show<HeatCapCalTab>(doc, HeatCapCmd);

            Click(tab, "commitApplyBtn");

            dbRevHCCalData rev = Record<dbRevHCCalData>(RevHC);
            Assert.Equal(new float[,] { { 0, 1.01f }, { 100, 1.02f }, { 200, 1.04f } }, rev.reversingHeatCapacity);
            // Commit and apply puts the reversing record in slot 3.
            Assert.Equal(rev.calibrationGuid, Slot(3));
            Assert.Empty(Added(StdHC));
        }

        [Fact]
        public void AutomaticCalibrationCommitsAsItsModeSays()
        {
            // Only the slope is set; an Analyze mode is enough for the view to commit and apply
            // when it opens.
            ResultsDocument tz = Open("auto tzero", (rf, sb) => sb.Set(ThermalScalarIds.DeltaTCalSlope, 1e-6));
            AutoCalThermalFactory.SetAnalysisMode(tz, AutoCalAction.Analyze);
            Show<TZeroCalTab>(tz, TZeroCmd);
            Assert.Equal(Assert.Single(Added(TZero)), Slot(0));
            // Opening the view clears the mode, so it runs once per document.
            Assert.Equal(AutoCalAction.None, AutoCalThermalFactory.GetAnalysisMode(tz));

            ResultsDocument temp = OpenIndiumRun("auto indium", Guid.NewGuid().ToString());
            AutoCalThermalFactory.SetAnalysisMode(temp, AutoCalAction.SAVE_LOAD_VERIFY);
            Show<TempCalSetTab>(temp, TempCmd);
            Assert.Equal(Assert.Single(Added(Temp)), Slot(1));
            // The temperature run also adds exactly one KCell record on its own.
            Assert.Single(Added(KCell));

            ResultsDocument cp = OpenHeatCapRun("auto cp", 2);
            AutoCalThermalFactory.SetAnalysisMode(cp, AutoCalAction.SAVE_LOAD_VERIFY);
            Show<HeatCapCalTab>(cp, HeatCapCmd);
            // For heat capacity this mode saves a record but does not put it in slot 2.
            Assert.NotEqual(Assert.Single(Added(StdHC)), Slot(2));

            // Without a mode, opening the view commits nothing.
            Show<HeatCapCalTab>(OpenHeatCapRun("plain cp", 2), HeatCapCmd);
            // Still one record: the second view, opened with no mode, added none.
            Assert.Single(Added(StdHC));
        }
    }
}
