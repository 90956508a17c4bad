// Stand-in for the host program's thermal results types (CalroVex.ThermalCommon, CalroVex.ThermalGeneral,
// CalroVex.ThermalCommon.Legacy, CalroVex.TextImport): the thermal sample and variables, the thermal
// results files, the UA saver and the loaders of UA/QS, NG and plain text files.
//
// File layouts of the stand-in: a UA (QS) file is "CVXUA", a flag for the event table and the
// results content; an NG data file is "CVXNG", the instrument type, the results content and, after a
// flag, the data file information (the procedure as the XML of a sequence file holding it, the start
// time and the preferences, binary serialized); a text file is a header line of variable names
// separated by tabs, commas or semicolons, then rows of numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.Utils;

namespace CalroVex.ThermalCommon
{
    public static class ThermalVariableConstants
    {
        public static readonly Guid HeatCapacityCalFactor = new Guid("5e1f0c02-0000-4000-8000-000000000006");
        public static readonly Guid SampleTemperatureV = new Guid("5e1f0c02-0000-4000-8000-000000000001");
        public static readonly Guid Weight = new Guid("5e1f0c02-0000-4000-8000-000000000002");
        public static readonly Guid NormalizedHeatFlow = new Guid("5e1f0c02-0000-4000-8000-000000000003");
        public static readonly Guid DirectHeatCapacity = new Guid("5e1f0c02-0000-4000-8000-000000000004");
        public static readonly Guid NormalizedDirectHeatCapacity = new Guid("5e1f0c02-0000-4000-8000-000000000005");
        public static readonly Guid HeatCapacitySapphire = new Guid("5e1f0c02-0000-4000-8000-000000000006");
        public static readonly Guid HeatCapacityPolystyrene = new Guid("5e1f0c02-0000-4000-8000-000000000007");
    }

    /// <summary>Registers the thermal variables with the variable registry, once.</summary>
    public class ThermalVariablesLoader
    {
        private bool loaded;

        public static ThermalVariablesLoader Instance { get; } = new ThermalVariablesLoader();

        public void EnsureLoaded()
        {
            lock (this)
            {
                if (loaded)
                {
                    return;
                }
                VariablesManager m = VariablesManager.Instance;
                m.Register(new Variable(ThermalVariableConstants.SampleTemperatureV, "Sample Temperature", "µV"));
                m.Register(new Variable(ThermalVariableConstants.Weight, "Weight", "mg"));
                m.Register(new Variable(ThermalVariableConstants.NormalizedHeatFlow, "Normalized Heat Flow", "W/g"));
                m.FindVariable(VariableConstants.HeatFlow).AddRelatedVariable(Variable.HeatFlowRelationship, ThermalVariableConstants.NormalizedHeatFlow);
                m.Register(new Variable(ThermalVariableConstants.DirectHeatCapacity, "Heat Capacity", "J/°C"));
                m.Register(new Variable(ThermalVariableConstants.NormalizedDirectHeatCapacity, "Normalized Heat Capacity", "J/(g·°C)"));
                loaded = true;
            }
        }

        /// <summary>The instrument types whose results-manager transformations are registered.</summary>
        public System.Collections.Generic.HashSet<InstrumentType> TransformationsRegistered { get; } = new System.Collections.Generic.HashSet<InstrumentType>();

        /// <summary>Registers the calibration transformations of an instrument type with the results manager.</summary>
        public void RegisterTransformations(InstrumentType instrumentType)
        {
            TransformationsRegistered.Add(instrumentType);
        }
    }

    /// <summary>The sample of a thermal results file: its fields and the parameter pairs of QS files.</summary>
    public class SampleThermal : Sample
    {
        private readonly List<string[]> qsParameters = new List<string[]>();

        public override short ObjectTypeId => 12368;

        public string Name { get; set; } = "";
        public string Notes { get; set; } = "";
        public int SamplePanNumber { get; set; }
        public int ReferencePanNumber { get; set; }
        public string Operator { get; set; } = "";
        public string Project { get; set; } = "";
        public string FileName { get; set; } = "";
        public string PanType { get; set; } = "";
        public double SampleSize { get; set; }
        public double ReferenceSize { get; set; }
        public double SamplePanMass { get; set; }
        public double ReferencePanMass { get; set; }

        public List<string[]> QSParametersAsPairs => qsParameters;

        public void AddQSParameter(string name, string value)
        {
            qsParameters.Add(new[] { name, value });
        }

        public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            Name = reader.ReadString();
            Notes = reader.ReadString();
            SamplePanNumber = reader.ReadInt32();
            ReferencePanNumber = reader.ReadInt32();
            Operator = reader.ReadString();
            Project = reader.ReadString();
            FileName = reader.ReadString();
            PanType = reader.ReadString();
            SampleSize = reader.ReadDouble();
            ReferenceSize = reader.ReadDouble();
            SamplePanMass = reader.ReadDouble();
            ReferencePanMass = reader.ReadDouble();
            int count = reader.ReadInt32();
            qsParameters.Clear();
            for (int i = 0; i < count; i++)
            {
                AddQSParameter(reader.ReadString(), reader.ReadString());
            }
            return true;
        }

        public override void FastWrite(BinaryWriter writer, object o)
        {
            writer.Write(Name ?? "");
            writer.Write(Notes ?? "");
            writer.Write(SamplePanNumber);
            writer.Write(ReferencePanNumber);
            writer.Write(Operator ?? "");
            writer.Write(Project ?? "");
            writer.Write(FileName ?? "");
            writer.Write(PanType ?? "");
            writer.Write(SampleSize);
            writer.Write(ReferenceSize);
            writer.Write(SamplePanMass);
            writer.Write(ReferencePanMass);
            writer.Write(qsParameters.Count);
            foreach (string[] pair in qsParameters)
            {
                writer.Write(pair[0] ?? "");
                writer.Write(pair[1] ?? "");
            }
        }
    }

    public class ResultsMatrixCalculatorThermal : ResultsMatrixCalculator
    {
        public ResultsMatrixCalculatorThermal(ResultsMatrix matrix) : base(matrix)
        {
        }
    }

    /// <summary>Results read from a UA (QS) file.</summary>
    public class ResultsFileThermalQS : ResultsFile
    {
        public ResultsFileThermalQS()
        {
            ThermalVariablesLoader.Instance.EnsureLoaded();
        }

        public override bool CanSaveAsUA => true;

        public override Sample GetDefaultSample()
        {
            return new SampleThermal();
        }

        public override List<string[]> GetListOfParameters(IAppDoc doc)
        {
            return (Sample as SampleThermal)?.QSParametersAsPairs;
        }

        public override object Clone()
        {
            ResultsFileThermalQS rf = new ResultsFileThermalQS();
            rf.CopyFrom(this);
            return rf;
        }
    }

    /// <summary>Reads the content of a UA or NG file into a results file, reporting progress.</summary>
    public abstract class ResultsFileLoaderThermal
    {
        public event EventHandler<ProgressChangeEventArgs> ProgressChanged;

        protected abstract string Magic { get; }

        protected abstract ResultsFile CreateResultsFile(BinaryReader reader);

        public ResultsFile LoadFile(string filename, IFastSerializationLog log)
        {
            ReportProgress(0);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(filename)))
            {
                byte[] magic = reader.ReadBytes(Magic.Length);
                if (Encoding.ASCII.GetString(magic) != Magic)
                {
                    log?.Add(string.Format("{0} is not a {1} file", filename, Magic), FastSerializationLogEventType.Error, this);
                    return null;
                }
                ResultsFile rf = CreateResultsFile(reader);
                ReportProgress(10);
                rf.ReadContent(reader, log);
                ReadAfterContent(rf, reader, filename);
                ReportProgress(100);
                return rf;
            }
        }

        /// <summary>Reads what the file holds after the results content; the results know the file they came from.</summary>
        protected virtual void ReadAfterContent(ResultsFile rf, BinaryReader reader, string filename)
        {
        }

        protected void ReportProgress(int percentage)
        {
            ProgressChanged?.Invoke(this, new ProgressChangeEventArgs(percentage));
        }
    }

    public class ResultsFileLoaderThermalQS : ResultsFileLoaderThermal
    {
        protected override string Magic => "CVXUA";

        protected override ResultsFile CreateResultsFile(BinaryReader reader)
        {
            reader.ReadBoolean(); // event table present
            return new ResultsFileThermalQS();
        }
    }
}

namespace CalroVex.ThermalGeneral
{
    using CalroVex.ThermalCommon;
    using CalroVex.ThermalGeneral.TAMethodEditor;
    using CalroVex.ThermalGeneral.XmlExport;

    /// <summary>Results of an NG instrument's data file.</summary>
    public class ResultsFileThermalNG : ResultsFile, IThermalResultsFile
    {
        public ResultsFileThermalNG(InstrumentType instrumentType)
        {
            ThermalVariablesLoader.Instance.EnsureLoaded();
            InstrumentType = instrumentType;
        }

        /// <summary>What the data file says of its procedure, test and segments; null for a file without one.</summary>
        public NGDataFileInfo DatafileInfo { get; set; }

        /// <summary>The procedure the data file was run with (the data file information's).</summary>
        public object Procedure => DatafileInfo?.Procedure;

        /// <summary>The name the instrument type shows: its enum name with a space before the model letters.</summary>
        public string InstrumentTypeName => System.Text.RegularExpressions.Regex.Replace(
            InstrumentType == InstrumentType.DSC ? nameof(InstrumentType.DiscoveryDSC) : InstrumentType.ToString(), "([a-z])([A-Z])", "$1 $2");

        /// <summary>The file the results were loaded from.</summary>
        public string OriginalFileName { get; set; }

        /// <summary>Makes the default sample and data file information of a new experiment.</summary>
        public void CreateDefaultObjects()
        {
            CreateDefaultSample();
            DatafileInfo = new NGDataFileInfo { ExperimentStartTime = DateTime.Now };
        }

        /// <summary>The sample is the one the file was written with; the stand-in does not refresh it from the procedure.</summary>
        public void UpdateSample()
        {
        }

        public override bool CanSaveAsUA => true;

        public override Sample GetDefaultSample()
        {
            return new SampleThermal();
        }

        /// <summary>Adds the points that the loader computes beside the stored ones; the stand-in stores all.</summary>
        public static void FillAdditionalDataPoints(ResultsFileLoaderThermalNG loader, ResultsFileThermalNG resultsFile, bool fill)
        {
        }

        public override object Clone()
        {
            ResultsFileThermalNG rf = new ResultsFileThermalNG(InstrumentType);
            rf.CopyFrom(this);
            return rf;
        }
    }

    public class ResultsFileLoaderThermalNG : ResultsFileLoaderThermal
    {
        protected override string Magic => NGDataFileInfo.Magic;

        protected override ResultsFile CreateResultsFile(BinaryReader reader)
        {
            return new ResultsFileThermalNG((InstrumentType)reader.ReadInt32());
        }

        /// <summary>Keeps the file's name and reads its data file information, when it holds one.</summary>
        protected override void ReadAfterContent(ResultsFile rf, BinaryReader reader, string filename)
        {
            ResultsFileThermalNG results = (ResultsFileThermalNG)rf;
            results.OriginalFileName = filename;
            results.DatafileInfo = reader.ReadBoolean() ? NGDataFileInfo.Read(reader) : null;
        }
    }

    /// <summary>A segment of a procedure's method: its kind and its values.</summary>
    public class SegmentInfo
    {
        public string Name { get; set; }
        public List<double> Values { get; set; } = new List<double>();
    }

    /// <summary>Information from an NG data file's header; a data-file accessor reads the file through it.</summary>
    public class NGDataFileInfo
    {
        internal const string Magic = "CVXNG";

        /// <summary>The thread that receives live data, and its receiver; none while no data is received.</summary>
        public static System.Threading.Thread LvThread { get; set; }

        public static DataReceiverInfo DataReceiver { get; set; }

        public class DataReceiverInfo
        {
            public bool StopThread { get; set; }
        }

        /// <summary>The procedure the file was run with, or null.</summary>
        public object Procedure { get; set; }

        /// <summary>The test information object of the procedure.</summary>
        public object TestInfo => (Procedure as Procedure)?.TestInfo;

        /// <summary>The name of the procedure's test.</summary>
        public string MethodName => (Procedure as Procedure)?.TestInfo.Name.value;

        /// <summary>The segments of the procedure: each its type and its parameter values.</summary>
        public List<SegmentInfo> MethodSegments => (Procedure as Procedure)?.Test.Segments.List
            .Select(s => new SegmentInfo { Name = s.Type, Values = s.Parameters.Select(p => p.value).ToList() }).ToList() ?? new List<SegmentInfo>();

        /// <summary>The instrument preferences in force when the file was run (an instrument preferences object).</summary>
        public object Preferences { get; set; }

        /// <summary>When the file's experiment started.</summary>
        public DateTime ExperimentStartTime { get; set; }

        /// <summary>Whether the file's experiment has ended: a file read back has.</summary>
        public bool IsClosed { get; set; }

        public SegmentInfo GetMethodSegmentInfo(int index)
        {
            return MethodSegments[index];
        }

        /// <summary>A segment as one line: its name followed by its values.</summary>
        public static string GetSegmentDisplayString(SegmentInfo segment)
        {
            List<string> parts = new List<string> { segment.Name };
            foreach (double v in segment.Values)
            {
                parts.Add(v.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(" ", parts);
        }

        /// <summary>The instrument type in the file's NG header, or Unknown for a file without one.</summary>
        public InstrumentType GetFileInstrumentType(string filename, out int productLine, out bool productUsesFirmware)
        {
            productLine = 0;
            productUsesFirmware = false;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(filename)))
            {
                if (reader.BaseStream.Length < Magic.Length + 4 || Encoding.ASCII.GetString(reader.ReadBytes(Magic.Length)) != Magic)
                {
                    return InstrumentType.Unknown;
                }
                productUsesFirmware = true;
                return (InstrumentType)reader.ReadInt32();
            }
        }

        /// <summary>Writes results as an NG data file, as the instrument's data storage does.</summary>
        public static void WriteDataFile(string filename, ResultsFile results)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(filename)))
            {
                writer.Write(Encoding.ASCII.GetBytes(Magic));
                writer.Write((int)results.InstrumentType);
                results.WriteContent(writer);
                NGDataFileInfo info = (results as ResultsFileThermalNG)?.DatafileInfo;
                writer.Write(info != null);
                info?.Write(writer);
            }
        }

        /// <summary>Writes the procedure (as a sequence file holds it: a sequence of it, or of none), the start time, and the preferences or else those in force.</summary>
        private void Write(BinaryWriter writer)
        {
            Sequence sequence = new Sequence();
            if (Procedure != null)
            {
                sequence.Procedures.Add(Procedure);
            }
            StringWriter xml = new StringWriter();
            Sequence.FileSerializer.Serialize(xml, sequence);
            writer.Write(xml.ToString());
            writer.Write(ExperimentStartTime.ToBinary());
            new BinaryFormatter().Serialize(writer.BaseStream, Preferences ?? new InstrumentPreferencesObject(true, null));
        }

        /// <summary>Reads what <see cref="Write"/> wrote, as the information of a closed file.</summary>
        internal static NGDataFileInfo Read(BinaryReader reader)
        {
            Sequence sequence = (Sequence)Sequence.FileSerializer.Deserialize(new StringReader(reader.ReadString()));
            return new NGDataFileInfo
            {
                Procedure = sequence.Procedures.FirstOrDefault(),
                ExperimentStartTime = DateTime.FromBinary(reader.ReadInt64()),
                Preferences = new BinaryFormatter().Deserialize(reader.BaseStream),
                IsClosed = true
            };
        }
    }
}

namespace CalroVex.ThermalCommon.Legacy
{
    /// <summary>Writes results in the UA format, optionally with the event table.</summary>
    public class ResultsFileSaverUA
    {
        private readonly string filename;
        private readonly ResultsFile results;
        private readonly bool includeEvents;

        public ResultsFileSaverUA(string filename, ResultsFile results, IVariablePreferences preferences, bool includeEvents)
        {
            this.filename = filename;
            this.results = results;
            this.includeEvents = includeEvents;
        }

        /// <summary>The time stamp the saved file gets.</summary>
        public DateTime FileTime { get; set; }

        /// <summary>Saves the file; returns an error text, or null when it was saved.</summary>
        public string Save()
        {
            try
            {
                using (BinaryWriter writer = new BinaryWriter(File.Create(filename)))
                {
                    writer.Write(Encoding.ASCII.GetBytes("CVXUA"));
                    writer.Write(includeEvents);
                    results.WriteContent(writer);
                }
                File.SetLastWriteTime(filename, FileTime);
                return null;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return e.Message;
            }
        }
    }
}

namespace CalroVex.TextImport
{
    using CalroVex.ThermalCommon;

    /// <summary>Loads a text file whose header names known variables and whose rows hold their values.</summary>
    public static class ResultsFileLoaderText
    {
        private static readonly char[] Separators = { '\t', ',', ';' };

        public static bool IsTextFile(string filename)
        {
            return HeaderVariables(filename) != null;
        }

        public static ResultsFile LoadFile(string filename, IFastSerializationLog log)
        {
            List<Guid> variables = HeaderVariables(filename);
            if (variables == null)
            {
                log?.Add(filename + " is not a text data file", FastSerializationLogEventType.Error, null);
                return null;
            }
            ResultsFileThermalQS rf = new ResultsFileThermalQS();
            rf.CreateDefaultSample();
            ResultsZone zone = rf.AddZone(ProcedureType.Physical, ResultsFile.AddDefaultVariables.Current, false, false);
            variables.ForEach(zone.Matrix.AddVariable);
            string[] lines = File.ReadAllLines(filename);
            for (int l = 1; l < lines.Length; l++)
            {
                string[] fields = lines[l].Split(Separators, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length != variables.Count)
                {
                    continue;
                }
                int point = zone.Matrix.PointCount;
                zone.Matrix.AddPoint(1);
                for (int v = 0; v < fields.Length; v++)
                {
                    double value;
                    if (double.TryParse(fields[v], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        zone.Matrix.SetValue(variables[v], point, value, FromExperiment.No);
                    }
                }
            }
            return rf;
        }

        /// <summary>The variables the first line names, or null when it is not such a header.</summary>
        private static List<Guid> HeaderVariables(string filename)
        {
            ThermalVariablesLoader.Instance.EnsureLoaded();
            string header;
            using (StreamReader reader = new StreamReader(filename))
            {
                header = reader.ReadLine();
            }
            if (header == null || header.IndexOf('\0') >= 0)
            {
                return null;
            }
            string[] names = header.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            List<Guid> variables = new List<Guid>();
            foreach (string name in names)
            {
                int unit = name.IndexOf('(');
                Variable v = VariablesManager.Instance.FindVariableByName(unit > 0 ? name.Substring(0, unit) : name);
                if (v == null)
                {
                    return null;
                }
                variables.Add(v.Id);
            }
            return names.Length >= 2 ? variables : null;
        }
    }
}
