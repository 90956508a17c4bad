/*
 * Turns a thermal NG results file into name/value parameter lists describing the sample and the
 * test procedure. The file is cast once in the constructor; any other IResultsFile type leaves it
 * null, which makes HasSample false and both lists empty. Sample rows come from a SampleThermal,
 * with masses scaled by 1E6 and labelled mg. Procedure rows come from the data-file info: mode,
 * test name, test, then a section with one row per method segment. All rows are built through the
 * AppendParameter overloads.
 */
using System.Collections.Generic;
using System.Globalization;
using CalroVex.Utils;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.ThermalCommon;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.ThermalResources.Validation;
using CalroVex.ThermalInstruments.NGDSC.Commands;
using CalroVex.ThermalResources;

namespace CalroVex.ThermalInstruments.NGDSC
{
    class DSCExperimentTokens : IExperimentTokensHelper
    {
        /// <summary>
        /// Null when the constructor argument is not a ResultsFileThermalNG; each member that reads
        /// it guards against that.
        /// </summary>
        ResultsFileThermalNG ResultsFile { get; set; }
        public DSCExperimentTokens(IResultsFile resultsFile)
        {
            ResultsFile = resultsFile as ResultsFileThermalNG;
        }
        #region IExperimentSampleParameters Members

        /// <summary>
        /// True only when both the results file and its Sample exist.
        /// </summary>
        public bool HasSample
        {
            get
            {
                // have to return true/false even if no sample, to indicate that data has been 
                // determined
                if (ResultsFile?.Sample != null)
                {
                    return true;
                }
                return false;
            }
        }

        public List<CalroVex.Utils.IParameterInformation> SampleParameters
        {
            get
            {
                if (HasSample)
                {
                    List<CalroVex.Utils.IParameterInformation> parameters = new List<IParameterInformation>();
                    // HasSample can be true while Sample is not a SampleThermal; the list then
                    // comes back empty.
                    SampleThermal sample = ResultsFile.Sample as SampleThermal;
                    if (sample != null)
                    {
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.SampleName, sample.Name);
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.SSamplePanNumber, sample.SamplePanNumber);
                        // Masses are scaled by 1E6 before display, so a stored 0.000005 shows as
                        // about 5 followed by the mg text; InvariantCulture keeps a dot as the
                        // decimal separator whatever the current culture.
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.SampleSize,
                            (sample.SampleSize * 1E6).ToString(CultureInfo.InvariantCulture), CalroVex.ThermalResources.Properties.Resources.mg);
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.SamplePanMass,
                            (sample.SamplePanMass * 1E6).ToString(CultureInfo.InvariantCulture), CalroVex.ThermalResources.Properties.Resources.mg);
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.ReferencePanNumber, sample.ReferencePanNumber);
                        // The ReferenceSize row is filled from ReferencePanMass with the same
                        // scaling.
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.ReferenceSize,
                            (sample.ReferencePanMass * 1E6).ToString(CultureInfo.InvariantCulture), CalroVex.ThermalResources.Properties.Resources.mg);
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.Operator, sample.Operator);
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.project, sample.Project);
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.Notes, sample.Notes);
                        string defFileName = sample.FileName;
                        if (string.IsNullOrEmpty(defFileName)) defFileName = ResultsFile.OriginalFileName;
                        AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.FileName, defFileName);
                    }
                    return parameters;
                }
                // No sample gives an empty list, never null, so callers can enumerate without a
                // check.
                return new List<IParameterInformation>();
            }
        }

        public IParametersChange GetSampleMonitor()
        {
            if (HasSample)
            {
                // The monitor wraps the sample's ScalarPool; with no sample the method returns
                // null, so callers must handle a missing monitor.
                return new ScalarPoolMonitor(ResultsFile.Sample.ScalarPool);
            }
            return null;
        }

        #endregion

        #region IExperimentProcedureParameters Members

        public bool HasProcedure
        {
            // True even when ResultsFile is null; ProcedureParameters then returns an empty list.
            get { return true; }
        }

        public List<CalroVex.Utils.IParameterInformation> ProcedureParameters
        {
            get
            {
                List<IParameterInformation> parameters = new List<IParameterInformation>();
                var file = ResultsFile;
                if (file != null && file.DatafileInfo != null)
                {
                    AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.Mode, GetTemplateType(file.DatafileInfo.TestInfo));
                    AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.TestName, file.DatafileInfo.MethodName);
                    AppendParameter(parameters, CalroVex.ThermalResources.Properties.Resources.Test, GetTemplateName(file.DatafileInfo.TestInfo));

                    // add segments
                    parameters.Add(new ParameterInformation() { Name = CalroVex.ThermalResources.Properties.Resources.Segments, IsSection = true });
                    // After the section row, each segment gets its own row numbered from 1, so
                    // index 0 is shown through the SegmentNumber format with the value 1.
                    for (int i = 0; i < file.DatafileInfo.MethodSegments.Count; i++)
                    {
                        // NGDataFileInfo turns the segment at index i into the row's display text.
                        SegmentInfo si = file.DatafileInfo.GetMethodSegmentInfo(i);
                        string value = NGDataFileInfo.GetSegmentDisplayString(si);
                        parameters.Add(new ParameterInformation()
                        {
                            Name = string.Format(CultureInfo.CurrentCulture, CalroVex.ThermalResources.Properties.Resources.SegmentNumber, i + 1),
                            Value = value
                        });
                    }

                }
                return parameters;

            }
        }

        public IParametersChange GetProcedureMonitor()
        {
               return null;
        }

        /// <summary>
        /// Reads the _InstrumentMode property by name through iiAccessor; a null testInfo gives an
        /// empty string, and a value that is not a string gives null through the as-cast.
        /// </summary>
        public string GetTemplateType(object testInfo)
        {
            if (testInfo == null) return "";
            return iiAccessor.GetObjectProperty("_InstrumentMode", testInfo) as string;
        }
        /// <summary>
        /// Same lookup as GetTemplateType, but for the _TestType property.
        /// </summary>
        public string GetTemplateName(object testInfo)
        {
            if (testInfo == null) return "";
            return iiAccessor.GetObjectProperty("_TestType", testInfo) as string;
        }
        /// <summary>
        /// Ints use the current culture here, whereas the sample masses above are formatted with
        /// InvariantCulture.
        /// </summary>
        protected void AppendParameter(List<IParameterInformation> parameters, string name, int value
               )
        {
            parameters.Add(new ParameterInformation()
            {
                Name = name,
                Value=value.ToString(CultureInfo.CurrentCulture)
            });
        }
        /// <summary>
        /// Bools become the localized Yes or No resource text.
        /// </summary>
        protected void AppendParameter(List<IParameterInformation> parameters, string name, bool value
       )
        {
            parameters.Add(new ParameterInformation()
            {
                Name = name,
                Value = value ? CalroVex.ThermalResources.Properties.Resources.Yes : CalroVex.ThermalResources.Properties.Resources.No
            });
        }

        protected void AppendParameter(List<IParameterInformation> parameters, string name, string value
                )
        {
            parameters.Add(new ParameterInformation()
            {
                Name = name,
                Value = value
            });
        }
        /// <summary>
        /// Joins value and unit with one space; the value is used exactly as given, so callers must
        /// format numbers beforehand.
        /// </summary>
        protected void AppendParameter(List<IParameterInformation> parameters, string name, string value, string units
            )
        { 
            parameters.Add(new ParameterInformation()
            {
                Name = name,
                Value = string.Format("{0} {1}", value, units)
            });
        }
        #endregion

    }

}
