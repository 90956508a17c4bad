// Stand-in for the host program's results framework (CalroVex.CommonComponents.ResultsHandler):
// results files made of zones, each zone a matrix of variables by points, with a sample, a name and
// scalars, saved and read through the fast binary serialization.
using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Utils;

namespace CalroVex.CommonComponents.ResultsHandler
{
    public enum FromExperiment { No, Yes }

    /// <summary>The values of a zone: one column of doubles for each variable, all of one length.</summary>
    public class ResultsMatrix
    {
        private readonly Dictionary<Guid, List<double>> columns = new Dictionary<Guid, List<double>>();

        public List<Guid> Variables { get; } = new List<Guid>();

        public int PointCount
        {
            get { return pointCount; }
            set
            {
                if (value > pointCount)
                {
                    AddPoint(value - pointCount);
                }
                else
                {
                    foreach (List<double> column in columns.Values)
                    {
                        column.RemoveRange(value, column.Count - value);
                    }
                    pointCount = value;
                }
            }
        }

        private int pointCount;

        public bool ContainsVariable(Guid id)
        {
            return columns.ContainsKey(id);
        }

        /// <summary>The column index of the variable, -1 when the matrix has none.</summary>
        public int GetVariableIndex(Guid id)
        {
            return Variables.IndexOf(id);
        }

        public double GetDouble(int column, int point)
        {
            return columns[Variables[column]][point];
        }

        public double GetDouble(Guid id, int point)
        {
            return columns[id][point];
        }

        public bool HasVariable(Guid id)
        {
            return columns.ContainsKey(id);
        }

        public void AddVariable(Guid id)
        {
            if (!columns.ContainsKey(id))
            {
                Variables.Add(id);
                List<double> column = new List<double>();
                for (int i = 0; i < PointCount; i++)
                {
                    column.Add(double.NaN);
                }
                columns[id] = column;
            }
        }

        /// <summary>Adds <paramref name="count"/> points, each value NaN until it is set.</summary>
        public void AddPoint(int count)
        {
            foreach (List<double> column in columns.Values)
            {
                for (int i = 0; i < count; i++)
                {
                    column.Add(double.NaN);
                }
            }
            pointCount += count;
        }

        public void SetValue(Guid id, int point, double value, FromExperiment fromExperiment)
        {
            columns[id][point] = value;
        }

        public double GetValue(Guid id, int point)
        {
            return columns[id][point];
        }

        internal void Write(BinaryWriter writer)
        {
            writer.Write(Variables.Count);
            writer.Write(PointCount);
            foreach (Guid id in Variables)
            {
                writer.Write(id.ToByteArray());
                foreach (double v in columns[id])
                {
                    writer.Write(v);
                }
            }
        }

        internal void Read(BinaryReader reader)
        {
            int variableCount = reader.ReadInt32();
            int pointCount = reader.ReadInt32();
            AddPoint(pointCount);
            for (int i = 0; i < variableCount; i++)
            {
                Guid id = new Guid(reader.ReadBytes(16));
                AddVariable(id);
                for (int p = 0; p < pointCount; p++)
                {
                    columns[id][p] = reader.ReadDouble();
                }
            }
        }
    }

    public class ResultsMatrixCalculator
    {
        public ResultsMatrixCalculator(ResultsMatrix matrix)
        {
            Matrix = matrix;
        }

        public ResultsMatrix Matrix { get; }
    }

    public class ResultsZone
    {
        public ResultsZone(ProcedureType procedureType)
        {
            ProcedureType = procedureType;
        }

        public ProcedureType ProcedureType { get; set; }

        public int RampType { get; set; }

        /// <summary>The zone's id.</summary>
        public Guid Id { get; } = Guid.NewGuid();

        /// <summary>The results file the zone belongs to.</summary>
        public ResultsFile File { get; internal set; }

        public ResultsMatrix Matrix { get; } = new ResultsMatrix();
    }

    /// <summary>The sample of a results file; kinds of sample add their own fields.</summary>
    public class Sample
    {
        /// <summary>The sample's scalar values.</summary>
        public ScalarPool ScalarPool { get; } = new ScalarPool();

        public virtual short ObjectTypeId => 12367;

        public virtual bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            return true;
        }

        public virtual void FastWrite(BinaryWriter writer, object o)
        {
        }
    }

    public abstract class ResultsFile : ICloneable, IResultsFile
    {
        public enum AddDefaultVariables { None, Current }

        public object Key { get; } = new object();

        public InstrumentType InstrumentType { get; set; }

        public virtual InstrumentRange InstrumentRange => InstrumentRange.ThermalAnalysis;

        public Sample Sample { get; set; }

        public List<ResultsZone> Zones { get; } = new List<ResultsZone>();

        /// <summary>The results' name (the run's name).</summary>
        public string Name { get; set; } = "";

        public int Count => Zones.Count;

        public ResultsZone this[int index] => Zones[index];

        /// <summary>The results' scalar values (calibration values, run settings, ...).</summary>
        public ScalarPool ScalarPool { get; } = new ScalarPool();

        /// <summary>The document that holds the results, or null.</summary>
        public IResultsDoc Doc { get; set; }

        /// <summary>Whether the results can be written in the UA format: only thermal results can.</summary>
        public virtual bool CanSaveAsUA => false;

        public virtual void CreateDefaultSample()
        {
            Sample = GetDefaultSample();
        }

        public virtual Sample GetDefaultSample()
        {
            return new Sample();
        }

        public virtual void SetDefaults()
        {
            Zones.Clear();
            Sample = null;
            InstrumentType = InstrumentType.Unknown;
        }

        public virtual bool ShouldAddView(ResultsZone zone)
        {
            return true;
        }

        public virtual List<string[]> GetListOfParameters(IAppDoc doc)
        {
            return null;
        }

        public virtual ResultsMatrixCalculator CreateCalculator(ResultsMatrix matrix)
        {
            return new ResultsMatrixCalculator(matrix);
        }

        public ResultsZone AddZone(ProcedureType procedureType, AddDefaultVariables addDefaultVariables, bool isCalibration, bool isReference)
        {
            ResultsZone zone = new ResultsZone(procedureType) { File = this };
            Zones.Add(zone);
            return zone;
        }

        /// <summary>Reads what <see cref="FastWrite"/> wrote: instrument type, sample, zones.</summary>
        public virtual bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            ReadContent(reader, log);
            return true;
        }

        public virtual void FastWrite(BinaryWriter writer, object o)
        {
            WriteContent(writer);
        }

        internal void ReadContent(BinaryReader reader, IFastSerializationLog log)
        {
            object o = null;
            SetDefaults();
            InstrumentType = (InstrumentType)reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                Sample = LoadSample(reader.ReadInt16(), reader, log, o);
            }
            int zoneCount = reader.ReadInt32();
            for (int z = 0; z < zoneCount; z++)
            {
                ResultsZone zone = new ResultsZone((ProcedureType)reader.ReadInt32()) { File = this };
                zone.RampType = reader.ReadInt32();
                zone.Matrix.Read(reader);
                Zones.Add(zone);
            }
            Name = reader.ReadString();
            int scalarCount = reader.ReadInt32();
            for (int i = 0; i < scalarCount; i++)
            {
                Guid id = new Guid(reader.ReadBytes(16));
                ScalarPool.MainBucket.Set(id, reader.ReadBoolean() ? (object)reader.ReadString() : reader.ReadDouble());
            }
        }

        internal void WriteContent(BinaryWriter writer)
        {
            object o = null;
            writer.Write((int)InstrumentType);
            writer.Write(Sample != null);
            if (Sample != null)
            {
                writer.Write(Sample.ObjectTypeId);
                Sample.FastWrite(writer, o);
            }
            writer.Write(Zones.Count);
            foreach (ResultsZone zone in Zones)
            {
                writer.Write((int)zone.ProcedureType);
                writer.Write(zone.RampType);
                zone.Matrix.Write(writer);
            }
            // the run's name and its scalars (a text, or else a number)
            writer.Write(Name ?? string.Empty);
            writer.Write(ScalarPool.MainBucket.Count);
            foreach (Scalar scalar in ScalarPool.MainBucket)
            {
                writer.Write(scalar.Id.ToByteArray());
                writer.Write(scalar.Value is string);
                if (scalar.Value is string)
                {
                    writer.Write((string)scalar.Value);
                }
                else
                {
                    writer.Write(scalar.GetNumericValue());
                }
            }
        }

        protected virtual Sample LoadSample(short objectTypeId, BinaryReader reader, IFastSerializationLog log, object o)
        {
            Sample sample = GetDefaultSample();
            sample.FastRead(reader, log, o);
            return sample;
        }

        /// <summary>Copies the other file's content through its serialized form.</summary>
        public virtual void CopyFrom(ResultsFile other)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                other.FastWrite(new BinaryWriter(stream), null);
                stream.Position = 0;
                FastRead(new BinaryReader(stream), null, null);
            }
        }

        public abstract object Clone();
    }

    /// <summary>Results made by importing data from a text file.</summary>
    public class ResultsFileDataImport : ResultsFile
    {
        private readonly InstrumentRange range;

        public ResultsFileDataImport(InstrumentRange range, InstrumentType instrumentType, short objectTypeId)
        {
            this.range = range;
            InstrumentType = instrumentType;
            ObjectTypeId = objectTypeId;
        }

        public short ObjectTypeId { get; }

        public override InstrumentRange InstrumentRange => range;

        public override object Clone()
        {
            ResultsFileDataImport rf = new ResultsFileDataImport(range, InstrumentType, ObjectTypeId);
            rf.CopyFrom(this);
            return rf;
        }
    }

    /// <summary>A document that holds a results file.</summary>
    public interface IResultsDoc
    {
        /// <summary>The file the document is saved to.</summary>
        string FileName { get; set; }

        /// <summary>Whether the document holds results.</summary>
        bool Valid { get; }

        /// <summary>Saves the document to its file; true when it was saved.</summary>
        bool Save(object options);

        ResultsFile Results { get; }
        IVariablePreferences VariablePreferences { get; }
        string DisplayFileName();
    }

    public interface IResultsFileLoader
    {
        ResultsFile LoadResultsFile(string filename, IFastSerializationLog log);
        event EventHandler<ProgressChangeEventArgs> LoadProgressChanged;
    }

    public interface IResultsFileLoaderFactory
    {
        IResultsFileLoader CreateResultsFileLoader();
    }

    public interface IResultsFileSaver
    {
        bool SaveResultsFile(IResultsDoc document, string filename, IFastSerializationLog log);
    }

    public interface IResultsFileSaverFactory
    {
        IResultsFileSaver CreateResultsFileSaver();
    }

    public interface IResultsFileFactory
    {
        ResultsFile CreateResultsFile(short objectTypeId, out bool requiresInstrumentForResultsLoad, out InstrumentType instrumentType);
    }
}

namespace CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral
{
    /// <summary>
    /// The kinds of instrument. ThermalNG_DSC is the access type of the NG DSC family; DSC is the
    /// instrument type of its DSC, known under three names.
    /// </summary>
    public enum InstrumentType { Unknown, ThermalNG_DSC, DSCSeiko, DSC, DISC = DSC, DiscoveryDSC = DSC }

    /// <summary>The product ids of the instruments.</summary>
    public enum ProductEnum : short { Unknown = 0, DiscoveryDSC = 2 }

    public enum ProcedureType { Physical, MeasureQuasistatic, ThermalConditioning, Calibration, EditVariables }

    public enum InstrumentRange { ThermalAnalysis, Micro, Q }
}

namespace CalroVex.CommonComponents.General
{
    /// <summary>Scalar values by id; setting one raises <see cref="ScalarChanged"/>.</summary>
    public class ScalarPool
    {
        private readonly System.Collections.Generic.Dictionary<System.Guid, double> values = new System.Collections.Generic.Dictionary<System.Guid, double>();

        public event System.EventHandler ScalarChanged;

        /// <summary>The scalars of the results' main bucket.</summary>
        public ScalarBucket MainBucket { get; } = new ScalarBucket();

        public void SetValue(System.Guid id, double value)
        {
            values[id] = value;
            ScalarChanged?.Invoke(this, System.EventArgs.Empty);
        }

        public double GetValue(System.Guid id)
        {
            double v;
            return values.TryGetValue(id, out v) ? v : double.NaN;
        }
    }
}
