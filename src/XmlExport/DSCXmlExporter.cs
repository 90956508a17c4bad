/*
 * Builds the NGDSC dataset for XML export, using XmlSerializer types for a TA dataset and an
 * exporter that fills them from the run's results. CreateTaDataset fills the Source, Sample,
 * Equipment and Data sections only when Results and ZonesToExport are both set. CreateTaEquipment
 * reads a SampleThermal sample, converts its masses from grams to µg and adds the heat-flow
 * selection from the data file preferences. CreateIupacEquipment builds a smaller equipment
 * section from the same sample. AddFactors gives HeatFlow and its related variables the same scale
 * factor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler.InstrumentCommon;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.ResultsHandler.XmlExport;
using CalroVex.CommonComponents.Variables;
using CalroVex.PublicInterfaces;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalGeneral.XmlExport;

namespace CalroVex.ThermalInstruments.NGDSC.XmlExport
{
    #region NGDSC
    #region NGDSC - template classes

    /// <summary>
    /// Serialized as the root element with an empty namespace. Each Data entry becomes its own
    /// repeated "Data" element with no wrapping array element, and Type is written as an attribute
    /// of the root.
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)]
    [Serializable()]
    [XmlType(AnonymousType = true)]
    public class ThermalTaDataset
    {
        public TA_DatasetSource Source {get;set;}

        public TA_DatasetSample Sample {get;set;}

        public ThermalTA_DatasetEquipment Equipment {get;set;}

        [XmlElement("Data")]
        public XmlExportDatasetDataFromResults[] Data {get;set;}

        [XmlAttribute]
        public DatasetType Type {get;set;}
    }

    [XmlType(AnonymousType = true)]
    [Serializable()]
    public class ThermalTA_DatasetEquipment
    {
        public string EquipmentName {get;set;}

        /// <summary>
        /// The XML element names EquipmentSN and EquipmentSWVersion differ from the property names,
        /// so renaming the properties leaves the output unchanged.
        /// </summary>
        [XmlElement("EquipmentSN")]
        public string EquipmentSerialNumber {get;set;}
        public string EquipmentType {get;set;}

        [XmlElement("EquipmentSWVersion")]
        public string EquipmentSoftwareVersion {get;set;}
        public string EnvironmentalController {get;set;}
        public string ProcedureType {get;set;}
        public string MeasurementAtmosphere {get;set;}
        public string MeasurementStandard {get;set;}

        /// <summary>
        /// The runtime type of Item picks the element name: CVM, DMA or DSC. XmlSerializer rejects
        /// an object of any other type. CreateTaEquipment always stores a TaDatasetEquipmentDsc, so
        /// its output has a DSC element.
        /// </summary>
        [XmlElement("CVM", typeof(TaDatasetEquipmentCvm))]
        [XmlElement("DMA", typeof(TaDatasetEquipmentDma))]
        [XmlElement("DSC", typeof(TaDatasetEquipmentDsc))]
        public object Item {get;set;}
    }

    [XmlType(AnonymousType = true)]
    [Serializable()]
    public class TaDatasetEquipmentDsc
    {
        public double SampleWeight {get;set;}
        public AtmosphereType Atmosphere {get;set;}
        /// <summary>
        /// XmlSerializer writes Atmosphere only when this is true; the TA export sets it with the
        /// atmosphere.
        /// </summary>
        [XmlIgnore]
        public bool AtmosphereSpecified {get;set;}
        /// <summary>
        /// Serialized as xs:time, which keeps only the time of day. It is written only when
        /// DSCCommentSpecified is true, and CreateTaEquipment never sets that flag, so this element
        /// is left out of its output.
        /// </summary>
        [XmlElement(DataType = "time")]
        public DateTime DSCComment {get;set;}
        [XmlIgnore]
        public bool DSCCommentSpecified {get;set;}

        public string PanType {get;set;}

        public string SelectedHeatFlow {get;set;}

        /// <summary>
        /// Values expressed in µg
        /// </summary>
        public double SamplePanMass {get;set;}

        /// <summary>
        /// Values expressed in µg
        /// </summary>
        public double RefPanMass {get;set;}
    }

    #endregion

    /// <summary>
    /// Custom IUPAC/TA exporter for NGDSC
    /// </summary>
    public class DSCXmlExporter : ThermalXmlExporter
    {
        #region implement base members

        /// <summary>
        /// Also used as the root Type attribute in CreateTaDataset, including when the dataset is
        /// otherwise empty.
        /// </summary>
        protected override DatasetType IupacDatasetType
        {
            get
            {
                return DatasetType.DSC;
            }
        }

        protected override TA_DatasetExperimentalDataDataType TaDatasetType
        {
            get
            {
                return TA_DatasetExperimentalDataDataType.DSC;
            }
        }

        protected override String IupacValueTypeName
        {
            get
            {
                return "DSC";
            }
        }
        #endregion

        #region XmlProcessor Methods

        /// <summary>
        /// Determines whether the given procedure, ramp and schema are supported for export to IUPAC.
        /// </summary>
        /// <param name="schema">The IUPAC schema used to describe the variables to be exported.</param>
        /// <param name="procedureType">The procedure type (e.g. ramp, MTMDSC, ...) under consideration.</param>
        /// <param name="rampType">The ramp type (e.g. temperature, time, ...) under consideration.</param>
        public override Boolean CanExport(String schema, ProcedureType procedureType, Int32 rampType)
        {
            // schema and rampType are ignored. Every procedure type except ThermalConditioning is
            // accepted.
            return procedureType != ProcedureType.ThermalConditioning;
        }

        /// <summary>
        /// Gets a custom-ordered list of Variable masters to be exported.
        /// </summary>
        public override List<VariableExportDefinition> GetIUPACVariables(ProcedureType procedureType)
        {
            // The list is copied, so a caller can reorder or trim the result without changing the
            // shared IUPACDSCValues.
            return new List<VariableExportDefinition>(XmlExportDatasetDataFromResults.IUPACDSCValues);
        }

        #endregion

        #region XmlExporter Factory Methods

        /// <summary>
        /// This method should be overrone in "sublcass" and create a Dataset_Type object.
        /// </summary>
        /// <returns> Object of Dataset_Type</returns>
        protected override object CreateTaDataset()
        {
            var taDataset = new ThermalTaDataset { Type = IupacDatasetType };

            // If either is missing, an empty dataset is returned with only its Type, and no
            // sections are filled.
            if (Results != null && ZonesToExport != null)
            {
                taDataset.Source = CreateTaSource();
                taDataset.Sample = CreateTaSample();
                taDataset.Equipment = CreateTaEquipment();
                taDataset.Data = CreateTaData();
            }

            return taDataset;
        }

        /// <summary>
        /// Returns null when Results is null. When the sample is not a SampleThermal, it returns an
        /// equipment object with every field empty.
        /// </summary>
        protected ThermalTA_DatasetEquipment CreateTaEquipment()
        {
            ThermalTA_DatasetEquipment taDatasetEquipment = null;
            if (Results != null)
            {
                taDatasetEquipment = new ThermalTA_DatasetEquipment();
                if (ThermalResults != null)
                {
                    // Runs before Results.Sample is read, so the cast below sees whatever this
                    // update changes.
                    ThermalResults.UpdateSample();
                }
                var sampleThermal = Results.Sample as SampleThermal;
                if (sampleThermal != null)
                {
                    taDatasetEquipment.EquipmentName = MakeEquipmentName();
                    AtmosphereType atmosphere;
                    // GetAtmosphere gives both a display string for MeasurementAtmosphere and an
                    // enum value. The enum goes into the DSC section with AtmosphereSpecified set,
                    // so that it gets written.
                    taDatasetEquipment.MeasurementAtmosphere = GetAtmosphere(out atmosphere);
                    taDatasetEquipment.EquipmentSerialNumber = GetInstrumentSerialNumber();
                    taDatasetEquipment.EquipmentSoftwareVersion = GetInstrumentSoftwareVersion();
                    taDatasetEquipment.EnvironmentalController = GetEnvironmentalController();
                    Int32 rampType;
                    // The procedure type is exported as its enum name. The ramp type is discarded.
                    taDatasetEquipment.ProcedureType = GetProcedureAndRampType(out rampType).ToString();
                    // SampleSize is in grams and the export is in µg, so 0.005 g becomes 0.005 ×
                    // 1E6 = 5000 µg.
                    var taDatasetEquipmentDsc = new TaDatasetEquipmentDsc
                    {
                        SampleWeight = sampleThermal.SampleSize * 1E6, // Export in µg, internally in g
                        Atmosphere = atmosphere,
                        AtmosphereSpecified = true,
                        PanType = sampleThermal.PanType,                        
                    };

                    object prefs = null;
                    if (ThermalResults != null)
                    {
                        if (ThermalResults.DatafileInfo != null)
                        {
                            prefs = ThermalResults.DatafileInfo.Preferences;
                            if (prefs != null)
                            {
                                try
                                {
                                    // A preferences object without this field throws
                                    // MissingFieldException, which is caught. SelectedHeatFlow
                                    // then stays null, and XmlSerializer leaves it out. An empty
                                    // selection is also skipped.
                                    var heatFlowRaw = GetSelection("SelectHeatFlow", prefs);
                                    if (!string.IsNullOrEmpty(heatFlowRaw))
                                    {
                                        taDatasetEquipmentDsc.SelectedHeatFlow = GetTextForDisplay(heatFlowRaw);
                                    }                                    
                                }
                                catch (MissingFieldException)
                                {
                                    // ignored
                                }
                            }
                        }
                    }
                    // The pan masses use the same grams-to-µg factor, so 0.0125 g becomes 12500
                    // µg.
                    taDatasetEquipmentDsc.SamplePanMass = sampleThermal.SamplePanMass * 1E6;
                    taDatasetEquipmentDsc.RefPanMass = sampleThermal.ReferencePanMass * 1E6;
                    taDatasetEquipment.Item = taDatasetEquipmentDsc;
                }
            }
            return taDatasetEquipment;
        }

        /// <summary>
        /// Creates the IUPAC_DatasetEquipment object.
        /// </summary>
        /// <returns> Object of IUPAC_DatasetEquipment</returns>
        protected override IUPAC_DatasetEquipment CreateIupacEquipment()
        {
            // Unlike CreateTaEquipment, this does not refresh the sample and fills only the name,
            // the atmosphere and the DSC sample weight. It returns null when Results is null.
            IUPAC_DatasetEquipment iupacDatasetEquipment = null;
            if (Results != null)
            {
                iupacDatasetEquipment = new IUPAC_DatasetEquipment();
                var sampleThermal = Results.Sample as SampleThermal;
                if (sampleThermal != null)
                {
                    iupacDatasetEquipment.EquipmentName = MakeEquipmentName();
                    AtmosphereType atmosphere;
                    iupacDatasetEquipment.MeasurementAtmosphere = GetAtmosphere(out atmosphere);
                    iupacDatasetEquipment.Item = new IUPAC_DatasetEquipmentDSC
                    {
                        SampleWeight = sampleThermal.SampleSize * 1E6, // Export in µg, internally in g
                        Atmosphere = atmosphere
                    };
                }
            }
            return iupacDatasetEquipment;
        }

        #endregion
        
        /// <summary>
        /// Adjust Y variables to their corresponding export values (e.g. mW/g)
        /// </summary>
        protected override void AddFactors(XmlExportDatasetDataFromResults data)
        {
            // HeatFlow gets the factor 1000 first. If the HeatFlow variable cannot be found, it is
            // the only one that gets it.
            data.AddFactor(VariableConstants.HeatFlow, 1000);

            // HeatFlow variants need to be converted the same way
            var heatFlow = VariablesManager.Instance.FindVariable(VariableConstants.HeatFlow);
            if (heatFlow != null)
            {
                // Each variable linked to HeatFlow through HeatFlowRelationship gets the same
                // factor, so all heat-flow variants are scaled alike.
                foreach (var variableId in heatFlow.GetRelatedVariables(Variable.HeatFlowRelationship))
                {
                    data.AddFactor(variableId, 1000);
                }
            }
        }
        
        /// <summary>
        /// Gets the type of the environmental controller.
        /// </summary>
        protected override string GetEnvironmentalController()
        {
            // With null here, EnvironmentalController stays unset, and XmlSerializer omits that
            // element.
            return null;
        }

    }
}
#endregion
