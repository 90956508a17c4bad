// Stand-in for the instrument's procedure objects as the host program hands them out (the procedure,
// its test with segments and layout, its sample and test information, its calibration set ids, the
// sequences that hold procedures, and the reference pan table). The plug-in reaches them only by
// field name through iiAccessor.GetObjectField/SetObjectField and by reflection; the public fields are
// what it binds controls to. All are written and read as XML (XmlSerializer) in template files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    /// <summary>A procedure: the test (segments and layout), the sample and test information and the calibration set ids.</summary>
    [Serializable]
    public class Procedure
    {
        public Procedure()
        {
        }

        /// <summary>A copy of <paramref name="source"/> (a procedure), deep when <paramref name="deep"/> is true.</summary>
        public Procedure(bool deep, object source)
        {
            Procedure from = source as Procedure;
            if (from == null)
            {
                return;
            }
            if (deep)
            {
                from = (Procedure)XmlCopy.Clone(from);
            }
            ProcedureGuid = from.ProcedureGuid;
            Test = from.Test;
            SampleInfo = from.SampleInfo;
            TestInfo = from.TestInfo;
            CalibrationSetIDs = from.CalibrationSetIDs;
        }

        /// <summary>The procedure's GUID in its sequence; empty until it is added to one.</summary>
        public string ProcedureGuid = string.Empty;

        public Test Test = new Test();

        public SampleInfo SampleInfo = new SampleInfo();

        public TestInfo TestInfo = new TestInfo();

        public CalibrationSetIDs CalibrationSetIDs = new CalibrationSetIDs();
    }

    /// <summary>What a procedure does: its segments and the layout of its template controls.</summary>
    [Serializable]
    public class Test
    {
        public Segments Segments = new Segments();

        /// <summary>The template controls as XML of a List&lt;ControlObj&gt;.</summary>
        public TAStringSet Layout = new TAStringSet(string.Empty);
    }

    /// <summary>The segments of a procedure, in order.</summary>
    [Serializable]
    public class Segments
    {
        [XmlElement("Segment")]
        public List<Segment> List = new List<Segment>();
    }

    /// <summary>One step of a procedure: its type and its parameters (the values template control C_i_j shows for segment i, parameter j).</summary>
    [Serializable]
    public class Segment
    {
        /// <summary>The segment types with the name and unit of each parameter.</summary>
        public static readonly Dictionary<string, string[][]> Types = new Dictionary<string, string[][]>
        {
            { "DSC.Segment.Equilibrate", new[] { new[] { "Temperature", "°C" } } },
            { "DSC.Segment.Isothermal", new[] { new[] { "Time", "min" } } },
            { "DSC.Segment.Ramp", new[] { new[] { "Rate", "°C/min" }, new[] { "Temperature", "°C" } } },
            { "DSC.Segment.Jump", new[] { new[] { "Temperature", "°C" } } },
            { "DSC.Segment.Modulate", new[] { new[] { "Amplitude", "°C" }, new[] { "Period", "s" } } },
            { "DSC.Segment.DataStorage", new[] { new[] { "On", "" } } },
            { "DSC.Segment.MarkEndOfCycle", new[] { new[] { "Cycle", "" } } },
            { "DSC.Segment.Repeat", new[] { new[] { "Segment", "" }, new[] { "Times", "" } } },
        };

        public static IEnumerable<string> SegmentTypes => Types.Keys;

        public Segment()
        {
        }

        /// <summary>A segment of that type with the given parameter values (each limited to min..max).</summary>
        public Segment(string type, params double[] values)
        {
            Type = type;
            string[][] parameters = Types[type];
            for (int i = 0; i < parameters.Length; i++)
            {
                Parameters.Add(new TADoubleSet(i < values.Length ? values[i] : 0) { Name = parameters[i][0], units = parameters[i][1], min = -1000, max = 1000 });
            }
        }

        public string Type;

        [XmlElement("Parameter")]
        public List<TADoubleSet> Parameters = new List<TADoubleSet>();
    }

    /// <summary>The sample of a procedure.</summary>
    [Serializable]
    public class SampleInfo
    {
        /// <summary>The pan types the instrument knows.</summary>
        public static readonly string[] PanTypes = { "DSC.PanType.None", "DSC.PanType.Tzero", "DSC.PanType.TzeroHermetic", "DSC.PanType.Standard", "DSC.PanType.Hermetic", "DSC.PanType.Platinum" };

        public TAStringSet Name = new TAStringSet(string.Empty);
        public TAStringSet Comments = new TAStringSet(string.Empty);
        public TAStringSet Operator = new TAStringSet(string.Empty);
        public TAStringSet Project = new TAStringSet(string.Empty);
        public TADoubleSet SampleSize = new TADoubleSet(0) { min = 0, max = 1000 };
        public TAIntSet SamplePanNumber = new TAIntSet(1) { min = 0, max = 50 };
        public TADoubleSet SamplePanMass = new TADoubleSet(0) { min = 0, max = 1000 };
        public TAIntSet ReferencePanNumber = new TAIntSet(0) { min = 0, max = 5 };
        public TADoubleSet ReferencePanMass = new TADoubleSet(0) { min = 0, max = 1000 };
        public TADoubleSet ReferenceSize = new TADoubleSet(0) { min = 0, max = 1000 };
        public TAListSet<string> PanType = new TAListSet<string>(PanTypes, 1);
        public TABoolSet EnablePanMass = new TABoolSet(true);

        /// <summary>Where the data file goes: "path;template" or a full file name.</summary>
        public TAStringSet FilePath = new TAStringSet(string.Empty);

        /// <summary>The sample-panel controls as XML of a List&lt;ControlObj&gt;.</summary>
        public TAStringSet Layout = new TAStringSet(string.Empty);

        [XmlIgnore]
        public int _ReferencePanNumber
        {
            get { return ReferencePanNumber.value; }
            set { ReferencePanNumber.value = value; }
        }

        [XmlIgnore]
        public double _SampleSize
        {
            get { return SampleSize.value; }
            set { SampleSize.value = value; }
        }

        [XmlIgnore]
        public double _ReferenceSize
        {
            get { return ReferenceSize.value; }
            set { ReferenceSize.value = value; }
        }
    }

    /// <summary>What kind of test a procedure is: the template type, the instrument mode and the signals stored.</summary>
    [Serializable]
    public class TestInfo
    {
        /// <summary>The template types.</summary>
        public static readonly string[] TestTypes =
        {
            "DSC.StandardTypes.Custom", "DSC.StandardTypes.Conditioning", "DSC.StandardTypes.Cyclic", "DSC.StandardTypes.VerifyTemp",
            "DSC.StandardTypes.VerifyTzero", "DSC.CalibrationTypes.TZero", "DSC.CalibrationTypes.KCell", "DSC.CalibrationTypes.Temperature",
            "DSC.CalibrationTypes.StdHeatCapacity", "DSC.ModulatedTypes.RevHeatCapacity"
        };

        public static readonly string[] InstrumentModes = { "DSC.InstrumentMode.Standard", "DSC.InstrumentMode.Modulated", "DSC.InstrumentMode.Calibration" };

        public TATemplateListSet TestType = new TATemplateListSet(TestTypes, 0);
        public TAListSet<string> InstrumentMode = new TAListSet<string>(InstrumentModes, 0);
        public TAListSet<string> SignalList = new TAListSet<string>(new[] { "Signal.DSC.HeatFlow", "Signal.DSC.HeatFlowT4P", "Signal.DSC.Temperature", "Signal.DSC.Time" }, 0, 2, 3);
        public TAStringSet Name = new TAStringSet(string.Empty);

        /// <summary>The template type key the procedure was made from.</summary>
        public TAStringSet TemplateName = new TAStringSet(string.Empty);

        /// <summary>The selected template type; setting an unknown one adds it to the list.</summary>
        [XmlIgnore]
        public string _TestType
        {
            get { return Selected(TestType); }
            set
            {
                int index = Array.IndexOf(TestType.items, value);
                if (index < 0)
                {
                    List<string> items = new List<string>(TestType.items) { value };
                    TestType.items = items.ToArray();
                    index = items.Count - 1;
                }
                TestType.selections = new[] { index };
                TemplateName.value = value;
            }
        }

        /// <summary>The selected instrument mode.</summary>
        [XmlIgnore]
        public string _InstrumentMode => Selected(InstrumentMode);

        private static string Selected(TAListSet<string> list)
        {
            return list.selections.Length > 0 && list.selections[0] >= 0 && list.selections[0] < list.items.Length ? list.items[list.selections[0]] : null;
        }
    }

    /// <summary>The calibrations a procedure runs with, by GUID.</summary>
    [Serializable]
    public class CalibrationSetIDs
    {
        public TAStringSet TzeroCalGUID = new TAStringSet("Common.Strings.CalGuidDefault");
        public TAStringSet TempCalGUID = new TAStringSet("Common.Strings.CalGuidDefault");
        public TAStringSet CellConstantCalGUID = new TAStringSet("Common.Strings.CalGuidDefault");
    }

    /// <summary>A procedure saved as a procedure file: the procedure with the instrument it is for.</summary>
    [Serializable]
    public class ProcedureInfo
    {
        public string InstType;
        public string InstSerial;
        public bool Calibration;
        public Procedure Procedure;
    }

    /// <summary>A sequence of procedures, run in order.</summary>
    public class Sequence
    {
        /// <summary>Reads and writes a sequence file (a sequence with its Procedure objects).</summary>
        public static XmlSerializer FileSerializer { get; } = new XmlSerializer(typeof(Sequence), new[] { typeof(Procedure) });

        public string SequenceGuid = Guid.NewGuid().ToString();
        public string Name = string.Empty;

        /// <summary>The procedures (Procedure objects); for the running queue, the instrument's own queue.</summary>
        public List<object> Procedures = new List<object>();

        /// <summary>The procedure of that GUID, or null.</summary>
        public Procedure Find(string procedureGuid)
        {
            foreach (object item in Procedures)
            {
                if (item is Procedure procedure && procedure.ProcedureGuid == procedureGuid)
                {
                    return procedure;
                }
            }
            return null;
        }
    }

    /// <summary>The sequences of an instrument (or of the offline design view).</summary>
    public class SequenceList
    {
        /// <summary>The GUID of the instrument's running queue.</summary>
        public const string RunningQueueGuid = "ExperimentQueue";

        /// <summary>The GUID of the instrument's incomplete runs.</summary>
        public const string IncompleteViewGuid = "IncompleteView";

        public List<Sequence> Sequences = new List<Sequence>();

        public Sequence Find(string guid)
        {
            return Sequences.Find(s => s.SequenceGuid == guid);
        }
    }

    /// <summary>Deep copies of procedure objects through XmlSerializer.</summary>
    public static class XmlCopy
    {
        public static object Clone(object source)
        {
            if (source == null)
            {
                return null;
            }
            XmlSerializer serializer = new XmlSerializer(source.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, source);
                stream.Position = 0;
                return serializer.Deserialize(stream);
            }
        }
    }
}

namespace CalroVex.XmlRpc.BaseInterface
{
    /// <summary>A list of template types of which one is selected.</summary>
    public class TATemplateListSet : TAListSet<string>
    {
        public TATemplateListSet()
        {
        }

        public TATemplateListSet(string[] items, params int[] selections) : base(items, selections)
        {
        }
    }

    /// <summary>One reference pan of the instrument: its number, size, pan mass and pan type.</summary>
    [Serializable]
    public class ReferenceData
    {
        public int ReferencePanNumber { get; set; }

        public double ReferenceSize { get; set; }

        public double ReferencePanMass { get; set; }

        /// <summary>The pan type id, e.g. "DSC.PanType.Tzero".</summary>
        public string PanType { get; set; }
    }

    /// <summary>The instrument's reference pan table, one entry per pan number.</summary>
    public class ReferenceSettings
    {
        /// <summary>The number of reference pan positions (0 to 5).</summary>
        public const int PanCount = 6;

        public ReferenceSettings()
        {
            Array = new ReferenceData[PanCount];
            for (int i = 0; i < PanCount; i++)
            {
                Array[i] = new ReferenceData { ReferencePanNumber = i, PanType = "DSC.PanType.Tzero" };
            }
        }

        public ReferenceData[] Array { get; set; }
    }
}
