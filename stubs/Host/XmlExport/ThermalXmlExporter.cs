// Stand-in for the host program's XML exporter of thermal results (CalroVex.ThermalGeneral.XmlExport.ThermalXmlExporter):
// the base an instrument's exporter derives from. It picks the zones to export, builds the dataset
// through the instrument's factory methods and writes it with XmlSerializer, in the TA or the IUPAC schema.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.ResultsHandler.XmlExport;
using CalroVex.ThermalCommon;

namespace CalroVex.ThermalGeneral.XmlExport
{
    /// <summary>A thermal results file that keeps its data-file information and can refresh its sample from it.</summary>
    public interface IThermalResultsFile
    {
        NGDataFileInfo DatafileInfo { get; }

        void UpdateSample();
    }

    public abstract class ThermalXmlExporter : IResultsXmlExporter
    {
        /// <summary>The results file being exported.</summary>
        public ResultsFile Results { get; set; }

        /// <summary>The zones of <see cref="Results"/> that are exported.</summary>
        public List<ResultsZone> ZonesToExport { get; set; }

        /// <summary>The results as a thermal results file with data-file information, or null.</summary>
        protected IThermalResultsFile ThermalResults => Results as IThermalResultsFile;

        protected abstract DatasetType IupacDatasetType { get; }

        protected abstract TA_DatasetExperimentalDataDataType TaDatasetType { get; }

        protected abstract string IupacValueTypeName { get; }

        public abstract bool CanExport(string schema, ProcedureType procedureType, int rampType);

        public abstract List<VariableExportDefinition> GetIUPACVariables(ProcedureType procedureType);

        /// <summary>Makes the TA dataset object that is serialized.</summary>
        protected abstract object CreateTaDataset();

        protected abstract IUPAC_DatasetEquipment CreateIupacEquipment();

        /// <summary>Sets the export factors of the data's variables.</summary>
        protected virtual void AddFactors(XmlExportDatasetDataFromResults data)
        {
        }

        protected virtual string GetEnvironmentalController()
        {
            return null;
        }

        /// <summary>Writes the exportable zones of <paramref name="results"/> as XML of the schema ("TA" or "IUPAC").</summary>
        public void Export(ResultsFile results, string schema, TextWriter writer)
        {
            Results = results;
            ZonesToExport = results?.Zones.Where(z => CanExport(schema, z.ProcedureType, z.RampType)).ToList();
            object dataset;
            if (string.Equals(schema, "IUPAC", StringComparison.OrdinalIgnoreCase))
            {
                dataset = new IUPAC_Dataset { Type = IupacDatasetType, Equipment = CreateIupacEquipment(), Data = CreateData(GetIUPACVariables) };
            }
            else
            {
                dataset = CreateTaDataset();
            }
            new XmlSerializer(dataset.GetType()).Serialize(writer, dataset);
        }

        protected TA_DatasetSource CreateTaSource()
        {
            return new TA_DatasetSource
            {
                FileName = ResultsFileName,
                ExportDate = DateTime.Now.ToString("s", CultureInfo.InvariantCulture),
                Software = GetInstrumentSoftwareVersion()
            };
        }

        /// <summary>The file the results came from, when the host set it.</summary>
        public string ResultsFileName { get; set; }

        protected TA_DatasetSample CreateTaSample()
        {
            SampleThermal sample = Results?.Sample as SampleThermal;
            if (sample == null)
            {
                return null;
            }
            return new TA_DatasetSample { Name = sample.Name, Notes = sample.Notes, Size = sample.SampleSize * 1000 };
        }

        /// <summary>The experimental data: one entry per zone to export, with every exported variable the zone holds.</summary>
        protected XmlExportDatasetDataFromResults[] CreateTaData()
        {
            return CreateData(p => XmlExportDatasetDataFromResults.IUPACDSCValues);
        }

        private XmlExportDatasetDataFromResults[] CreateData(Func<ProcedureType, List<VariableExportDefinition>> variables)
        {
            List<XmlExportDatasetDataFromResults> data = new List<XmlExportDatasetDataFromResults>();
            foreach (ResultsZone zone in ZonesToExport ?? new List<ResultsZone>())
            {
                XmlExportDatasetDataFromResults zoneData = new XmlExportDatasetDataFromResults(zone, variables(zone.ProcedureType), TaDatasetType);
                AddFactors(zoneData);
                data.Add(zoneData);
            }
            return data.ToArray();
        }

        protected string MakeEquipmentName()
        {
            string serial = GetInstrumentSerialNumber();
            return IupacValueTypeName + (string.IsNullOrEmpty(serial) ? string.Empty : " " + serial);
        }

        /// <summary>The atmosphere named in the results' parameters ("Purge gas" or "Atmosphere"), as text and as a kind.</summary>
        protected string GetAtmosphere(out AtmosphereType atmosphere)
        {
            string gas = Parameter("Purge gas") ?? Parameter("Atmosphere") ?? string.Empty;
            if (!Enum.TryParse(gas.Trim(), true, out atmosphere))
            {
                atmosphere = AtmosphereType.Other;
            }
            return gas;
        }

        protected string GetInstrumentSerialNumber()
        {
            return Parameter("Serial number") ?? iiAccessor.GetInstAccessor()?.Startup?.InstSerial ?? string.Empty;
        }

        protected string GetInstrumentSoftwareVersion()
        {
            return Parameter("Software version") ?? iiAccessor.InstVersion ?? string.Empty;
        }

        /// <summary>The procedure and ramp type of the first zone exported.</summary>
        protected ProcedureType GetProcedureAndRampType(out int rampType)
        {
            ResultsZone zone = ZonesToExport?.FirstOrDefault();
            rampType = zone?.RampType ?? 0;
            return zone?.ProcedureType ?? ProcedureType.Physical;
        }

        /// <summary>The selected item of the list field <paramref name="name"/> of an instrument object; throws MissingFieldException when it has no such field.</summary>
        protected string GetSelection(string name, object instrumentObject)
        {
            object field = iiAccessor.GetObjectField(name, instrumentObject);
            if (field == null)
            {
                throw new MissingFieldException(instrumentObject.GetType().Name, name);
            }
            CalroVex.XmlRpc.BaseInterface.TAListSet<string> list = field as CalroVex.XmlRpc.BaseInterface.TAListSet<string>;
            if (list == null)
            {
                return Convert.ToString(field, CultureInfo.InvariantCulture);
            }
            return list.selections.Length > 0 && list.selections[0] >= 0 && list.selections[0] < list.items.Length ? list.items[list.selections[0]] : string.Empty;
        }

        /// <summary>The display text of an instrument string id.</summary>
        protected string GetTextForDisplay(string id)
        {
            return iiAccessor.GetInstString(id, null);
        }

        private string Parameter(string name)
        {
            List<string[]> parameters = Results?.GetListOfParameters(null);
            return parameters?.FirstOrDefault(p => p.Length > 1 && string.Equals(p[0], name, StringComparison.OrdinalIgnoreCase))?[1];
        }
    }
}
