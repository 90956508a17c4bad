// Stand-in for the host program's XML export data types (CalroVex.CommonComponents.ResultsHandler.XmlExport):
// the IUPAC and TA dataset parts an instrument's exporter fills (source, sample, equipment, experimental
// data), the kinds of dataset and atmosphere, and the variables exported with their factors.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.Variables;

namespace CalroVex.CommonComponents.ResultsHandler.XmlExport
{
    /// <summary>The kind of an IUPAC dataset.</summary>
    public enum DatasetType { CVM, DMA, DSC, TGA }

    /// <summary>The kind of the experimental data of a TA dataset.</summary>
    public enum TA_DatasetExperimentalDataDataType { CVM, DMA, DSC, TGA }

    /// <summary>The atmosphere a measurement ran in.</summary>
    public enum AtmosphereType { Other, Air, Nitrogen, Argon, Helium, Oxygen, Vacuum }

    /// <summary>Where a TA dataset comes from: the results file and when it was exported.</summary>
    [Serializable]
    public class TA_DatasetSource
    {
        public string FileName { get; set; }

        public string ExportDate { get; set; }

        public string Software { get; set; }
    }

    /// <summary>The sample of a TA dataset.</summary>
    [Serializable]
    public class TA_DatasetSample
    {
        public string Name { get; set; }

        public string Notes { get; set; }

        /// <summary>Sample size in mg.</summary>
        public double Size { get; set; }
    }

    /// <summary>The equipment section of an IUPAC dataset; Item is the technique's own part.</summary>
    [Serializable]
    public class IUPAC_DatasetEquipment
    {
        public string EquipmentName { get; set; }

        public string MeasurementAtmosphere { get; set; }

        [XmlElement("DSC", typeof(IUPAC_DatasetEquipmentDSC))]
        public object Item { get; set; }
    }

    /// <summary>The DSC part of an IUPAC equipment section.</summary>
    [Serializable]
    public class IUPAC_DatasetEquipmentDSC
    {
        /// <summary>Sample weight in µg.</summary>
        public double SampleWeight { get; set; }

        public AtmosphereType Atmosphere { get; set; }
    }

    /// <summary>The CVM part of a TA equipment section.</summary>
    [Serializable]
    public class TaDatasetEquipmentCvm
    {
    }

    /// <summary>The DMA part of a TA equipment section.</summary>
    [Serializable]
    public class TaDatasetEquipmentDma
    {
    }

    /// <summary>The IUPAC dataset: equipment and experimental data.</summary>
    [Serializable]
    [XmlRoot("Dataset", Namespace = "", IsNullable = false)]
    public class IUPAC_Dataset
    {
        [XmlAttribute]
        public DatasetType Type { get; set; }

        public IUPAC_DatasetEquipment Equipment { get; set; }

        [XmlElement("Data")]
        public XmlExportDatasetDataFromResults[] Data { get; set; }
    }

    /// <summary>A variable to export: its id, and the name and unit written for it.</summary>
    public class VariableExportDefinition
    {
        public VariableExportDefinition(Guid variableId, string name, string unit)
        {
            VariableId = variableId;
            Name = name;
            Unit = unit;
        }

        public Guid VariableId { get; }

        public string Name { get; }

        public string Unit { get; }
    }

    /// <summary>One exported column: its name, its unit and the factor its values were multiplied by.</summary>
    [Serializable]
    public class XmlExportVariable
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        [XmlAttribute]
        public double Factor { get; set; } = 1;
    }

    /// <summary>
    /// The experimental data of one zone of a results file: the exported variables (those the zone
    /// holds) and one point per row, each value multiplied by its variable's factor and written in
    /// invariant culture, separated by spaces.
    /// </summary>
    [Serializable]
    public class XmlExportDatasetDataFromResults
    {
        /// <summary>The variables a DSC export writes, in order: time, temperature, heat flow.</summary>
        public static readonly List<VariableExportDefinition> IUPACDSCValues = new List<VariableExportDefinition>
        {
            new VariableExportDefinition(VariableConstants.ExperimentTimeSeconds, "Time", "s"),
            new VariableExportDefinition(VariableConstants.Temperature, "Temperature", "°C"),
            new VariableExportDefinition(VariableConstants.HeatFlow, "HeatFlow", "mW"),
        };

        private readonly Dictionary<Guid, double> factors = new Dictionary<Guid, double>();
        private readonly ResultsZone zone;
        private readonly List<VariableExportDefinition> variables = new List<VariableExportDefinition>();

        public XmlExportDatasetDataFromResults()
        {
        }

        public XmlExportDatasetDataFromResults(ResultsZone zone, IEnumerable<VariableExportDefinition> variables, TA_DatasetExperimentalDataDataType type)
        {
            this.zone = zone;
            this.variables.AddRange(variables.Where(v => zone.Matrix.HasVariable(v.VariableId)));
            Type = type;
            ProcedureType = zone.ProcedureType.ToString();
        }

        [XmlAttribute]
        public TA_DatasetExperimentalDataDataType Type { get; set; }

        [XmlAttribute]
        public string ProcedureType { get; set; }

        /// <summary>Values of <paramref name="variableId"/> are multiplied by <paramref name="factor"/> on export.</summary>
        public void AddFactor(Guid variableId, double factor)
        {
            factors[variableId] = factor;
        }

        [XmlElement("Variable")]
        public XmlExportVariable[] Variables
        {
            get { return variables.Select(v => new XmlExportVariable { Name = v.Name, Unit = v.Unit, Factor = Factor(v.VariableId) }).ToArray(); }
            set { }
        }

        [XmlElement("Point")]
        public string[] Points
        {
            get
            {
                if (zone == null)
                {
                    return new string[0];
                }
                string[] points = new string[zone.Matrix.PointCount];
                for (int p = 0; p < points.Length; p++)
                {
                    points[p] = string.Join(" ", variables.Select(v =>
                        (zone.Matrix.GetValue(v.VariableId, p) * Factor(v.VariableId)).ToString("R", CultureInfo.InvariantCulture)));
                }
                return points;
            }
            set { }
        }

        private double Factor(Guid variableId)
        {
            double factor;
            return factors.TryGetValue(variableId, out factor) ? factor : 1;
        }
    }
}
