/*
 * Exercises loading, saving, cloning and binary serialization of thermal results files, checking
 * that each input ends up as the expected results type with the expected values. xUnit makes a new
 * instance for every test, so each test gets its own temporary directory from the constructor, and
 * Dispose removes it afterwards. Write puts text fixtures into that directory. Load sends them
 * through the loader factory, which picks a results type by reading the content. The tests then
 * check header fields, data columns, save refusals, type ids and round trips.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.Instruments;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.Utils;
using Xunit;

namespace NGDSC.Tests
{
    public class ResultsFileTests : IDisposable
    {
        /// <summary>
        /// A small instrument export with header sections and a raw data table whose last row is
        /// short. The assertions expect "$s" to come out as a space, so "Indium$s1" becomes "Indium
        /// 1".
        /// </summary>
        private const string SeikoText =
            "<<<MAS-7000 START>>>\n\n<COMMENT>\nTest$sDSC file\n\n<MODULE>\nDSC6200\n\n<SAMPLE NAME>\nIndium$s1\n\n" +
            "<REFERENCE>\nstandard:0mg\n250\n\n<SAMPLE GEOMETRY>\n12.5mg\n\n<TEMPERATURE PROGRAM>\nsteps 2\n  heat 10/min\n  to 200\n  hold 5\n\n" +
            "<Raw Data>\nNO DSC TEMP TIME TG\nNo. DSC TEMP TIME TG\n" +
            "1 1341440 25.5 16.0 5830130000\n2 1341000 26.5 26.0 5830000000\nshort row\n\n<<<MAS-7000 END>>>\n";

        /// <summary>
        /// A GUID suffix keeps parallel test instances from sharing files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ngdsc-results-" + Guid.NewGuid().ToString("N"));

        public ResultsFileTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes the saved and exported files that the tests leave
            // behind.
            Directory.Delete(dir, true);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Each call uses a new loader from the factory, and a fresh log when the caller passes
        /// none.
        /// </summary>
        private static ResultsFile Load(string path, FastSerializationLog log = null)
        {
            return new ResultsFileLoaderFactory().CreateResultsFileLoader().LoadResultsFile(path, log ?? new FastSerializationLog());
        }

        [Fact]
        public void SeikoExportLoadsWithHeaderFieldsAndDataColumns()
        {
            // The export's numbers are read the same under a comma-decimal culture.
            ResultsFile rf = null;
            InstrumentFixture.InCommaDecimalCulture(() => rf = Load(Write("run.txt", SeikoText)));

            Assert.IsType<ResultsFileDSCSeiko>(rf);
            Assert.Equal(InstrumentType.DSCSeiko, rf.InstrumentType);
            SampleThermal sample = (SampleThermal)rf.Sample;
            Assert.Equal("Indium 1", sample.Name);
            Assert.Equal("Test DSC file", sample.Notes);
            Assert.Equal(250, sample.ReferenceSize);
            Assert.Equal(12.5, sample.SampleSize);
            List<string[]> pairs = rf.GetListOfParameters(null);
            Assert.Contains(pairs, p => p[0] == "MODULE" && p[1] == "DSC6200");
            Assert.Contains(pairs, p => p[0] == "\tStep 1" && p[1] == "to 200");
            // Assert.Single fails unless the export yields exactly one zone.
            ResultsMatrix m = Assert.Single(rf.Zones).Matrix;
            // Two rows and the short one; the end marker line is no row.
            Assert.Equal(3, m.PointCount);
            // The short row still counts as a point, but its temperature is NaN.
            Assert.True(double.IsNaN(m.GetValue(VariableConstants.Temperature, 2)));
            // Raw columns are expected to be rescaled. For example, 1341440 becomes a heat flow of
            // 1.34144, 16.0 becomes 1.6 seconds and 5830130000 becomes a weight of 5.83013, each
            // compared to 9 places.
            Assert.Equal(1.34144, m.GetValue(VariableConstants.HeatFlow, 0), 9);
            Assert.Equal(26.5, m.GetValue(VariableConstants.Temperature, 1));
            Assert.Equal(1.6, m.GetValue(VariableConstants.ExperimentTimeSeconds, 0), 9);
            Assert.Equal(5.83013, m.GetValue(ThermalVariableConstants.Weight, 0), 9);
        }

        [Fact]
        public void FormatChecksPickTheLoaderByContent()
        {
            string text = Write("plain.txt", "Time\tTemperature (°C)\tHeat Flow\n0\t25.0\t0.5\n60\t26.0\t0.75\n");
            short version;
            // Both files end in .txt, so only the content can tell them apart. The tab-separated
            // table is rejected and the export is accepted.
            Assert.False(ResultsFileLoaderDSCSeiko.IsSeikoFile(text, out version));
            Assert.True(ResultsFileLoaderDSCSeiko.IsSeikoFile(Write("s.txt", SeikoText), out version));
            // The out parameter reports the detected format version, 1 for this export.
            Assert.Equal(1, version);

            ResultsFile rf = Load(text);
            // A plain tab-separated table with a header row falls back to the generic thermal
            // type.
            Assert.IsType<ResultsFileThermalQS>(rf);
            Assert.Equal(0.75, rf.Zones[0].Matrix.GetValue(VariableConstants.HeatFlow, 1));

            FastSerializationLog log = new FastSerializationLog();
            // Unrecognised binary content gives null instead of throwing, and the reason goes into
            // the log.
            Assert.Null(Load(Write("junk.bin", "\0\u0001 not results"), log));
            Assert.NotEmpty(log.Entries);
        }

        [Fact]
        public void SavedResultsOpenAgainAndProgressIsReported()
        {
            ResultsFile text = Load(Write("plain.txt", "Time,Temperature,Heat Flow\n0,25,0.5\n60,26,0.75\n"));
            // The saver factory's product is cast so that the same object can both save and
            // reload.
            ResultsFileFactory factory = (ResultsFileFactory)new ResultsFileSaverFactory().CreateResultsFileSaver();
            ResultsDocument doc = new ResultsDocument(Path.Combine(dir, "plain.txt"), text);
            foreach (string name in new[] { "saved.ua", "saved.tga" })
            {
                string saved = Path.Combine(dir, name);
                Assert.True(factory.SaveResultsFile(doc, saved, new FastSerializationLog()));
                // The saved copy is expected to take the source file's last-write time, within a
                // millisecond.
                Assert.True(Math.Abs((File.GetLastWriteTime(doc.FileName) - File.GetLastWriteTime(saved)).TotalMilliseconds) < 1);

                List<int> progress = new List<int>();
                factory.LoadProgressChanged += (s, e) => progress.Add(e.Percentage);
                // The load must raise the progress event, since the subscription above records
                // each percentage.
                ResultsFile again = factory.LoadResultsFile(saved, new FastSerializationLog());
                Assert.IsType<ResultsFileThermalQS>(again);
                Assert.Equal(26, again.Zones[0].Matrix.GetValue(VariableConstants.Temperature, 1));
                // Whatever the steps in between, the load must report completion at 100.
                Assert.Contains(100, progress);
            }

            string ng = Path.Combine(dir, "run.ng");
            // A thermal data file written directly must load back with its instrument type
            // unchanged.
            NGDataFileInfo.WriteDataFile(ng, new ResultsFileThermalNG(InstrumentType.ThermalNG_DSC) { Sample = new SampleThermal() });
            Assert.Equal(InstrumentType.ThermalNG_DSC, Assert.IsType<ResultsFileThermalNG>(Load(ng)).InstrumentType);
        }

        [Fact]
        public void ResultsThatCannotBeSavedAsUAAreRefused()
        {
            string source = Write("run.txt", SeikoText);
            ResultsDocument doc = new ResultsDocument(source, Load(source));
            string target = Path.Combine(dir, "refused.ua");
            // The count is taken first so that the notification raised by this save can be found
            // at index before.
            int before = MainAppNotify.Notifications.Count;

            Assert.False(new ResultsFileFactory().SaveResultsFile(doc, target, new FastSerializationLog()));

            // A refused save must not leave a partial target file behind.
            Assert.False(File.Exists(target));
            NotificationEventArgs n = MainAppNotify.Notifications[before];
            Assert.Equal(NotificationLevel.Fatal, n.Level);
            Assert.Equal(1159, n.Code);
            // The message names the source file, so the user can tell which document could not be
            // saved.
            Assert.Contains("run.txt", n.Message);
        }

        [Fact]
        public void CreateResultsFileGivesTheTypeOfEachId()
        {
            ResultsFileFactory factory = new ResultsFileFactory();
            bool requires;
            InstrumentType type;
            // Each known id maps to a concrete results type. For the first id, the instrument type
            // is also set.
            Assert.Equal(InstrumentType.ThermalNG_DSC, Assert.IsType<ResultsFileThermalNG>(factory.CreateResultsFile(12289, out requires, out type)).InstrumentType);
            Assert.IsType<ResultsFileThermalQS>(factory.CreateResultsFile(12544, out requires, out type));
            Assert.IsType<ResultsFileDSCSeiko>(factory.CreateResultsFile(12552, out requires, out type));
            Assert.Equal(InstrumentRange.ThermalAnalysis, Assert.IsType<ResultsFileDataImport>(factory.CreateResultsFile(12553, out requires, out type)).InstrumentRange);
            // An unknown id gives null and resets both out values to their defaults.
            Assert.Null(factory.CreateResultsFile(1, out requires, out type));
            Assert.False(requires);
            Assert.Equal(InstrumentType.Unknown, type);
        }

        [Fact]
        public void SeikoResultsSurviveBinaryRoundTripAndClone()
        {
            ResultsFile rf = Load(Write("run.txt", SeikoText));
            // The clone must carry both the sample metadata and the data matrix.
            ResultsFileDSCSeiko copy = (ResultsFileDSCSeiko)rf.Clone();
            Assert.Equal("Indium 1", ((SampleThermal)copy.Sample).Name);
            Assert.Equal(25.5, copy.Zones[0].Matrix.GetValue(VariableConstants.Temperature, 0));

            using (MemoryStream stream = new MemoryStream())
            {
                // The stream is written first and then rewound, so the read starts at the block
                // header.
                rf.FastWrite(new BinaryWriter(stream), null);
                stream.Position = 0;
                ResultsFileDSCSeiko read = new ResultsFileDSCSeiko();
                Assert.True(read.FastRead(new BinaryReader(stream), new FastSerializationLog(), null));
                Assert.Equal(3, Assert.Single(read.Zones).Matrix.PointCount);
            }
            using (MemoryStream stream = new MemoryStream())
            {
                // A block of another type is refused and the position left at its start.
                new ResultsFileThermalQS().FastWrite(new BinaryWriter(stream), null);
                stream.Position = 0;
                FastSerializationLog log = new FastSerializationLog();
                Assert.False(new ResultsFileDSCSeiko().FastRead(new BinaryReader(stream), log, null));
                // A position of 0 shows that the refused read rewound, leaving the stream free for
                // another reader.
                Assert.Equal(0, stream.Position);
                Assert.NotEmpty(log.Entries);
            }
        }
    }
}
