/*
    <<<MAS-7000 START>>>

    Thu Dec 14 08:58:05 2017>>
    Method:meas(Temp)

    <COMMENT>
    Test DSC file 2

    <MEASURE DATE>
    Wed Dec 13 09:15:45 2017

    <UPDATE DATE>
    Fri Oct  4 11:34:15 2019

    <MODULE>
    DSC6200

    <CHANNEL>
    DTA&DSC

    <SAMPLE NAME>
    Test_sample

    <REFERENCE>
    standard:0mg
    250

    <Raw Data>
    NO     NO        NO      NO  DSC      DTA         TEMP  TIME       TG
    55012  33663292  0  1341440 -0.13670 -0.13219 2622.30 16.0019  5.83013

    No.  TIME   DTA   TEMP  TG
        55012 33663292  0  1341440 -0.136706 -0.132185 2622.3 16.0019 5.83013

    <<<MAS-7000 END>>> 
*/
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalCommon;

namespace CalroVex.ThermalInstruments.NGDSC
{
    /// <summary>
    /// Reads a text export whose first line starts with the MAS marker into a ResultsFileDSCSeiko:
    /// bracketed header blocks become sample properties and parameters, and the rows after "&lt;Raw
    /// Data&gt;" become one physical zone.
    /// </summary>
    internal class ResultsFileLoaderDSCSeiko
    {
        #region Private Constants

        /// <summary>
        /// Only the start of the first line is compared with this marker; a data row containing it
        /// also ends the data.
        /// </summary>
        private const string SeikoMarker = "<<<MAS-";

        #endregion

        // Raw Data Header Constants
        #region Private Constants
        private const string DSC = "DSC";
        /// <summary>
        /// Column names are matched against the upper-cased raw data header; a column with any
        /// other name, such as NO, gets no variable and its values are ignored.
        /// </summary>
        private const string DTA = "DTA";
        private const string TEMP = "TEMP";
        private const string TIME = "TIME";
        private const string TG = "TG";
        #endregion

        #region Parameter Header Constants
        /// <summary>
        /// Block names are written between angle brackets and compared after ToUpper, so
        /// "&lt;Sample Name&gt;" and "&lt;SAMPLE NAME&gt;" both match.
        /// </summary>
        private const string Comment = "COMMENT";
        private const string Channel = "CHANNEL";
        private const string MeasureDate = "MEASURE DATE";
        private const string Module = "MODULE";
        private const string Reference = "REFERENCE";
        private const string SampleGeometry = "SAMPLE GEOMETRY";
        private const string SampleName = "SAMPLE NAME";
        private const string TemperatureProgram = "TEMPERATURE PROGRAM";
        private const string UpdateDate = "UPDATE DATE";

        #endregion

        #region Public(Static) Methods
        /// <summary>Load file</summary>
        /// <param name="fileName"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public static ResultsFile LoadFile(string fileName, IFastSerializationLog log)
        {
            // Returns null when the first line lacks the marker.
            return Read(fileName, log);
        }

        /// <summary>
        /// Opens the file, reads only its first line and closes it again; version is 1 for a match
        /// and 0 otherwise, and an empty file gives false.
        /// </summary>
        public static bool IsSeikoFile(string fileName, out short thisVersion)
        {
            bool result = false;
            thisVersion = 0;
            using (StreamReader r = new StreamReader(fileName))
            {
                string line = r.ReadLine();
                if (line != null && line.StartsWith(SeikoMarker))
                {
                    result = true;
                    thisVersion = 1;
                }
            }
            return result;
        }
        #endregion

        private static ResultsFile Read(string fileName, IFastSerializationLog log)
        {
            short thisVersion;
            if (IsSeikoFile(fileName, out thisVersion))
            {
                FileStream fileStream = null;
                StreamReader reader = null;
                // Rows are kept as text until all are read, so the point count is known before the
                // matrix is sized; the column list stays empty if no line follows "<Raw Data>".
                List<string> physicalData = new List<string>();
                string[] groupedVariables = new string[0];

                ResultsFileDSCSeiko rf = new ResultsFileDSCSeiko();
                rf.CreateDefaultSample();
                // The cast gives a SampleThermal because CreateDefaultSample assigns
                // GetDefaultSample, which returns one.
                SampleThermal sampleThermal = rf.Sample as SampleThermal;

                try
                {
                    // FileShare.ReadWrite lets the file open even while another process still has
                    // it open for writing.
                    fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    reader = new StreamReader(fileStream);
                    string line = reader.ReadLine();
                    // The header scan stops at the exact line "<Raw Data>" or at end of file; a
                    // file without that line yields a zone with no points.
                    while (line != null && line != @"<Raw Data>")
                    {
                        //Header
                        if (line.IndexOf("<", StringComparison.Ordinal) == 0 && line.LastIndexOf(">", StringComparison.Ordinal) == line.Length - 1)
                        {
                            // Every angle bracket is stripped, so the marker line itself becomes a
                            // name that no case matches and is skipped.
                            string variableName = line.Replace("<", null).Replace(">", null);
                            // The original spelling of the name is kept as the parameter key, and
                            // only the switch compares upper case; each case reads its value from
                            // the next line into line, so that value line is not examined again as
                            // a header.
                            switch (variableName.ToUpper()) 
                            {
                                case Channel:
                                    {
                                        if ((line = reader.ReadLine()) != null)
                                        {
                                            // Each "$s" in the value becomes a space and each "$n"
                                            // a newline.
                                            sampleThermal.AddQSParameter(variableName, line.Replace("$s", " ").Replace("$n", "\n"));
                                        }
                                        break;
                                    }
                                case Comment:
                                    {
                                        if ((line = reader.ReadLine()) != null)
                                        {
                                            // The comment text becomes both the sample notes and a
                                            // parameter.
                                            sampleThermal.Notes = line.Replace("$s", " ").Replace("$n", "\n");
                                            sampleThermal.AddQSParameter(variableName, sampleThermal.Notes);
                                        }
                                        break;
                                    }
                                case MeasureDate:
                                {
                                    if ((line = reader.ReadLine()) != null)
                                    {
                                        sampleThermal.AddQSParameter(variableName, line.Replace("$s", " ").Replace("$n", "\n"));
                                    }
                                    break;
                                }
                                // Module and update date share one handler that stores the decoded
                                // value line.
                                case Module:
                                case UpdateDate:
                                    {
                                        if ((line = reader.ReadLine()) != null)
                                        {
                                            sampleThermal.AddQSParameter(variableName, line.Replace("$s", " ").Replace("$n", "\n"));
                                        }
                                        break;
                                    }
                                case Reference:
                                    {
                                        // Reference has two value lines; the first is read and
                                        // dropped, and the number is taken from the second.
                                        if (reader.ReadLine() != null)
                                        {
                                            if ((line = reader.ReadLine()) != null)
                                            {
                                                double referenceSize;
                                                // Takes the first run of digits with an optional
                                                // decimal part, so a line "250" gives 250; a line
                                                // with no digits gives 0.
                                                sampleThermal.ReferenceSize = double.TryParse(Regex.Match(line, @"\d+(\.\d+)?").Value, NumberStyles.Float, CultureInfo.InvariantCulture, out referenceSize) ? referenceSize : 0;
                                                sampleThermal.AddQSParameter(variableName, sampleThermal.ReferenceSize.ToString());
                                            }
                                        }
                                        break;
                                    }
                                case SampleGeometry:
                                    {
                                        if ((line = reader.ReadLine()) != null)
                                        {
                                            double sampleSize;
                                            // Same extraction as for the reference: a line "12.5
                                            // mg" gives 12.5.
                                            sampleThermal.SampleSize = double.TryParse(Regex.Match(line, @"\d+(\.\d+)?").Value, NumberStyles.Float, CultureInfo.InvariantCulture, out sampleSize) ? sampleSize : 0;
                                            sampleThermal.AddQSParameter(variableName, sampleThermal.SampleSize.ToString());
                                        }
                                        break;
                                    } 
                                case SampleName:
                                    {
                                        if ((line = reader.ReadLine()) != null)
                                        {
                                            sampleThermal.Name = line.Replace("$s", " ").Replace("$n", "\n");
                                            sampleThermal.AddQSParameter(variableName, sampleThermal.Name);
                                        }
                                        break;
                                    }
                                case TemperatureProgram:
                                    {
                                        //read programs count
                                        if ((line = reader.ReadLine()) != null)
                                        {
                                            // The program count is the last two characters of the
                                            // line, so a line ending in "03" gives 3.
                                            if (int.TryParse(line.Substring(line.Length - 2, 2), out int pCount))
                                            {
                                                // Runs pCount + 1 times; with a count of 3 it reads
                                                // four lines, the first stored under the block name
                                                // and the rest as tab-indented "Step 1" to "Step 3".
                                                for (int p = 0; p <= pCount; p++)
                                                {
                                                    if ((line = reader.ReadLine()) != null)
                                                    {
                                                        // The first two characters of each program line are
                                                        // dropped.
                                                        sampleThermal.AddQSParameter((p == 0 ? variableName : "\tStep " + p), line.Substring(2));
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    }
                            }
                        }
                        // Moves past the current line, or past the value line a case has just
                        // used.
                        line = reader.ReadLine();
                    }

                    // The line after "<Raw Data>" names the columns; for the sample header at the
                    // top, splitting on spaces, tabs and dots gives nine tokens: four NO, then
                    // DSC, DTA, TEMP, TIME and TG.
                    if ((line = reader.ReadLine()) != null)
                    {
                        groupedVariables = line.ToUpper().Split(new[] {' ', '\t', '.'}, StringSplitOptions.RemoveEmptyEntries);
                        // One more line is read and discarded, so it never reaches the data rows.
                        reader.ReadLine(); // Read No. line
                    }

                    // Data ends at end of file, at a line containing "<<SEIKO" or at the MAS end
                    // marker line; blank lines are dropped so the point count matches real rows.
                    while ((line = reader.ReadLine()) != null && !line.Contains("<<SEIKO") && !line.Contains(SeikoMarker))
                    {
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            physicalData.Add(line);
                        }
                    }

                    #region Physical Data
                    //Physical Data
                    int dataPointCount = physicalData.Count;
                    // The zone is created even when no rows were read, so a completed read always
                    // returns a physical zone.
                    ResultsZone physicalZone = rf.AddZone(
                        ProcedureType.Physical,
                        ResultsFile.AddDefaultVariables.Current,
                        false, 
                        false 
                    );
                    // Every column is checked, so a variable in the last column is added too.
                    for (int gv = 0; gv < groupedVariables.Length; gv++)
                    {
                        switch (groupedVariables[gv])
                        {
                            case DSC:
                                physicalZone.Matrix.AddVariable(VariableConstants.HeatFlow);
                                break;
                            case DTA:
                                physicalZone.Matrix.AddVariable(ThermalVariableConstants.SampleTemperatureV);
                                break;
                            case TEMP:
                                physicalZone.Matrix.AddVariable(VariableConstants.Temperature);
                                break;
                            case TIME:
                                physicalZone.Matrix.AddVariable(VariableConstants.ExperimentTimeSeconds);
                                break;
                            case TG:
                                physicalZone.Matrix.AddVariable(ThermalVariableConstants.Weight);
                                break;
                        }
                    }
                    // All rows are allocated at once, so a row that is skipped below still holds
                    // its index.
                    physicalZone.Matrix.AddPoint(dataPointCount);
                    for (int p = 0; p < dataPointCount; p++)
                        {
                            // Rows are split on spaces and tabs only, unlike the header, so
                            // decimal points stay inside the numbers.
                            string[] strData = physicalData[p].Split(new[] {' ', '\t'}, StringSplitOptions.RemoveEmptyEntries);
                            // A row is used only when its token count equals the header's, since
                            // token d is matched to column d by position; with the sample header a
                            // row needs nine tokens.
                            if (groupedVariables.Length > 0 && strData.Length == groupedVariables.Length)
                            {
                                for (int d = 0; d < strData.Length; d++)
                                {
                                    switch (groupedVariables[d])
                                    {
                                        case DSC:
                                            // DSC is divided by 10^6, so -0.13670 becomes
                                            // -1.367e-7; a token that is not a number makes
                                            // double.Parse throw FormatException, which leaves the
                                            // method through the finally block.
                                            double heatFlow = double.Parse(strData[d], CultureInfo.InvariantCulture) / Math.Pow(10, 6);
                                            physicalZone.Matrix.SetValue(VariableConstants.HeatFlow, p, heatFlow, FromExperiment.No);
                                            break;
                                        case DTA:
                                            // Parsing uses the invariant culture, so decimal points
                                            // read the same on systems that use a comma as the
                                            // decimal separator.
                                            double temperature = double.Parse(strData[d], CultureInfo.InvariantCulture);
                                            physicalZone.Matrix.SetValue(ThermalVariableConstants.SampleTemperatureV, p, temperature, FromExperiment.No);
                                            break;
                                        case TEMP:
                                            // TEMP, like DTA, is stored unscaled: 2622.30 stays
                                            // 2622.3.
                                            double tempRamp = double.Parse(strData[d], CultureInfo.InvariantCulture);
                                            physicalZone.Matrix.SetValue(VariableConstants.Temperature, p, tempRamp, FromExperiment.No);
                                            break;
                                        case TIME:
                                            // TIME is divided by 10, so 16.0019 becomes 1.60019.
                                            double expTimeSec = double.Parse(strData[d], CultureInfo.InvariantCulture) / 10;
                                            physicalZone.Matrix.SetValue(VariableConstants.ExperimentTimeSeconds, p, expTimeSec, FromExperiment.No);
                                            break;
                                        case TG:
                                            // TG is divided by 10^9, so 5.83013 becomes
                                            // 5.83013e-9.
                                            double weight = double.Parse(strData[d], CultureInfo.InvariantCulture) / Math.Pow(10, 9);
                                            physicalZone.Matrix.SetValue(ThermalVariableConstants.Weight, p, weight, FromExperiment.No);
                                            break;
                                    }
                                }
                            }
                        }
                    #endregion
                }
                finally
                {
                    // Closing the reader also closes the stream it wraps; the stream close still
                    // runs when the reader was never created.
                    reader?.Close();
                    fileStream?.Close();
                }
                // Reached only after a full read; any exception propagates after the finally block
                // instead.
                return rf;
            }
            // Null tells the caller the file is not in this format.
            return null;
        }
    }
}
