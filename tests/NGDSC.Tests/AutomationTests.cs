/*
 * Drives the instrument through the shared InstrumentFixture host to check several things:
 * experiment tokens built from a written results file, import of a tab-separated data file, XML
 * export, loading and starting a sequence file, notification queries, and variable preferences.
 * Each test instance gets its own temporary folder, created in the constructor and deleted with
 * its contents in Dispose, so files written by one test never reach another. Import writes a small
 * two-row data file there and hands it to the window's importer, and two tests build on the
 * document it returns. The simulated device is shared, so tests that start or queue runs stop it
 * and clear its queue afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.Instrument;
using CalroVex.Instruments;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalInstruments.NGDSC.Analysis;
using CalroVex.Utils;
using Xunit;

namespace NGDSC.Tests
{
    /// <summary>Experiment tokens, XML export, data import, automation and notifications through the instrument.</summary>
    [Collection("Instrument")]
    public class AutomationTests : IDisposable
    {
        /// <summary>
        /// Shared across the "Instrument" collection, so the window and instrument keep state
        /// between tests; each test removes what it adds to them.
        /// </summary>
        private readonly InstrumentFixture host;
        /// <summary>
        /// The GUID suffix gives every test instance a fresh folder, so leftovers from another
        /// instance never collide with this one.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ngdsc-automation-" + Guid.NewGuid().ToString("N"));

        public AutomationTests(InstrumentFixture host)
        {
            this.host = host;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // A recursive delete removes every file a test wrote here.
            Directory.Delete(dir, true);
        }

        private ResultsDocument Import()
        {
            string file = Path.Combine(dir, "run.txt");
            // Two rows, at 0 s and 60 s; the Weight column is written too, and the import test
            // checks that only time, temperature and heat flow are kept.
            File.WriteAllText(file, "Time\tTemperature\tHeat Flow\tWeight\n0\t25\t0.0025\t5\n60\t35\t0.0030\t5\n");
            return host.Window.ImportDataFile(file);
        }

        [Fact]
        public void ExperimentTokensListTheSampleAndProcedureOfAResultsFile()
        {
            // Writes a DSC results file with a named sample, a TZero procedure with one ramp
            // segment and the T1 heat flow selected, then opens it through the window.
            ResultsFileThermalNG written = new ResultsFileThermalNG(InstrumentType.DSC);
            written.CreateDefaultObjects();
            SampleThermal sample = (SampleThermal)written.Sample;
            sample.Name = "Indium";
            sample.SampleSize = 12.5e-6;
            Procedure run = new Procedure();
            run.TestInfo._TestType = "DSC.CalibrationTypes.TZero";
            run.TestInfo.Name.value = "TZero run";
            run.Test.Segments.List.Add(new Segment("DSC.Segment.Ramp", 10, 200));
            written.DatafileInfo.Procedure = run;
            InstrumentPreferencesObject preferences = new InstrumentPreferencesObject(true, null);
            // Selects the T1 heat flow signal by its index in the preference items; the pan mass
            // check below depends on that choice.
            preferences.SelectHeatFlow.selections = new[] { Array.IndexOf(preferences.SelectHeatFlow.items, "Signal.DSC.HeatFlowT1") };
            written.DatafileInfo.Preferences = preferences;
            string file = Path.Combine(dir, "run.tri");
            NGDataFileInfo.WriteDataFile(file, written);
            // The loader factory is set only for this open and is reset to null afterwards;
            // showing the window and pumping events lets it build the document's tabs.
            host.Window.ResultsFileLoaderFactory = new ResultsFileLoaderFactory();
            host.Window.Show();
            Application.DoEvents();
            ResultsDocument doc = host.Window.OpenResultsFile(file);
            ResultsFile rf = doc.Results;
            // The file's experiment tab follows the file's heat flow (T1): no pan masses.
            List<TabPage> pages = host.Window.Controls.OfType<TabControl>().SelectMany(t => t.TabPages.Cast<TabPage>()).Where(p => p.Tag == doc).ToList();
            Assert.False(((CheckBox)pages.Last().Controls.Find("ckPanMass", true).Single()).Checked);
            // Removes the document's tab pages and the document itself so later tests on the
            // shared window don't see them; only the ResultsFile is kept for the token checks.
            foreach (TabPage page in pages)
            {
                page.Parent.Controls.Remove(page);
                page.Dispose();
            }
            host.Window.ResultsDocuments.Remove(doc);
            host.Window.ResultsFileLoaderFactory = null;

            IExperimentTokensHelper tokens = host.Instrument.GetExperimentTokensHelper(rf);

            Assert.True(tokens.HasSample);
            Assert.Contains(tokens.SampleParameters, p => p.Value == "Indium");
            Assert.Contains(tokens.SampleParameters, p => p.Value.StartsWith("12.5 "));
            // The file path is always the last sample parameter.
            Assert.Equal(file, tokens.SampleParameters.Last().Value);
            List<IParameterInformation> procedure = tokens.ProcedureParameters;
            Assert.Contains(procedure, p => p.Value == "DSC.InstrumentMode.Standard");
            Assert.Contains(procedure, p => p.Value == "DSC.CalibrationTypes.TZero");
            Assert.Contains(procedure, p => p.Value == "TZero run");
            // Exactly one entry is a section header, and the single segment is listed last as its
            // type followed by its two numbers.
            Assert.Single(procedure, p => p.IsSection);
            Assert.Equal("DSC.Segment.Ramp 10 200", procedure.Last().Value);

            // A quasistatic results file yields no sample and no procedure entries.
            IExperimentTokensHelper none = host.Instrument.GetExperimentTokensHelper(new ResultsFileThermalQS());
            Assert.False(none.HasSample);
            Assert.Empty(none.ProcedureParameters);
        }

        [Fact]
        public void DataImportKeepsTheAllowedColumnsAsAQuasistaticZone()
        {
            ResultsFile rf = Import().Results;

            // Imported data is taken as the Q range, with a single quasistatic zone at the normal
            // ramp type.
            Assert.Equal(InstrumentRange.Q, rf.InstrumentRange);
            ResultsZone zone = Assert.Single(rf.Zones);
            Assert.Equal(ProcedureType.MeasureQuasistatic, zone.ProcedureType);
            Assert.Equal((int)DscRampType.Normal, zone.RampType);
            Assert.Equal(new[] { VariableConstants.ExperimentTimeSeconds, VariableConstants.Temperature, VariableConstants.HeatFlow }, zone.Matrix.Variables);
            // Row 1 is the 60 s row, so its heat flow is the 0.0030 written above.
            Assert.Equal(0.003, zone.Matrix.GetValue(VariableConstants.HeatFlow, 1));
        }

        [Fact]
        public void XmlExportWritesTheDscDatasetWithHeatFlowInMilliwatts()
        {
            Assert.IsType<CalroVex.ThermalInstruments.NGDSC.XmlExport.DSCXmlExporter>(host.Instrument.GetResultsExporter());
            string xml = Path.Combine(dir, "run.xml");

            ResultsDocument imported = Import();
            imported.Results.Sample = new SampleThermal { SampleSize = 5e-6 };
            host.Window.ExportXml(imported, xml, "TA");

            string text = File.ReadAllText(xml);
            Assert.Contains("Type=\"DSC\"", text);
            // The 60 s row is exported as time, temperature and heat flow, where the imported
            // 0.0030 comes out as 3 in milliwatts.
            Assert.Contains("<Point>60 35 3</Point>", text);
            Assert.Contains("<Atmosphere>Other</Atmosphere>", text);
        }

        [Fact]
        public void AutomationLoadsASequenceFileAndStartsIt()
        {
            // Writes a one-procedure sequence file with a fresh GUID so the queued entry can be
            // matched by it.
            SimulatedInstrument device = SimulatedInstrument.Current;
            Procedure procedure = new Procedure { ProcedureGuid = Guid.NewGuid().ToString() };
            string file = Path.Combine(dir, "run.seq");
            using (FileStream stream = File.Create(file))
            {
                Sequence.FileSerializer.Serialize(stream, new Sequence { Procedures = { procedure } });
            }
            try
            {
                host.Instrument.AutomationLoadAndRun(file);

                Assert.Equal(CalroVex.XmlRpc.BaseInterface.ProcedureState.Running, device.ProcedureState);
                Assert.Contains(device.RunningQueue, p => (p as Procedure)?.ProcedureGuid == procedure.ProcedureGuid);
            }
            finally
            {
                // Stopping the shared device and emptying its queue in finally leaves it idle for
                // later tests even when an assert fails.
                device.Stop();
                device.RunningQueue.Clear();
            }
        }

        [Fact]
        public void NotificationsAreQueriedByTimeRangeAndLimit()
        {
            SimulatedInstrument device = SimulatedInstrument.Current;
            // Taking start before notifying bounds the queries to the notifications raised here.
            DateTime start = DateTime.UtcNow;
            device.Notify(SimulatedInstrument.Warning, "first");
            device.Notify(SimulatedInstrument.Warning, "second");

            // A limit of 0 returns every notification in range, oldest first; a limit of 1 returns
            // only the newest, "second".
            List<NotifyRecord> all = host.Instrument.QueryNotificationsToStream(start, DateTime.UtcNow, 0, null);
            Assert.Equal(new[] { "first", "second" }, all.Select(n => n.Message));
            Assert.Equal("second", host.Instrument.QueryNotificationsToStream(start, DateTime.UtcNow, 1, null).Single().Message);
            // A window from two days to one day before start holds none of them.
            Assert.Empty(host.Instrument.QueryNotificationsToStream(start.AddDays(-2), start.AddDays(-1), 0, null));
        }

        [Fact]
        public void UserStandardsAndVariablePreferencesAreSet()
        {
            // Every loaded heat capacity standard must name a variable the VariablesManager can
            // find.
            host.Instrument.LoadUserStandards();
            foreach (HeatCapacityItem item in host.Instrument.HeatCapacityStandardsItems.Values)
            {
                Assert.NotNull(VariablesManager.Instance.FindVariable(item.VariableId));
            }

            Preferences preferences = new Preferences();
            // The instrument writes its preferred units into the dictionary-backed Preferences;
            // here time must be in minutes.
            host.Instrument.SetInstrumentVariablePreferences(preferences);
            Assert.Equal("minutes", preferences["Time"]);
        }

        /// <summary>
        /// Minimal IVariablePreferences over a dictionary; reading a name never set throws
        /// KeyNotFoundException, so the assert also proves that Time was written.
        /// </summary>
        private class Preferences : IVariablePreferences
        {
            private readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public string this[string name]
            {
                get { return values[name]; }
                set { values[name] = value; }
            }
        }
    }
}
