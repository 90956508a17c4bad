// Stand-in for the host program's main window, its data import and XML export (CalroVex.Utils.MainApp):
// a text file of columns is imported into the results file the instrument makes for imports, and an
// open results file is exported as XML through the instrument's exporter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.TextImport;
using CalroVex.ThermalGeneral;

namespace CalroVex.Utils
{
    public partial class HostWindow
    {
        /// <summary>
        /// Imports a text file of columns: the columns of the variables the instrument allows go into a
        /// zone of the instrument's import results file, whose procedure and ramp type the instrument sets.
        /// </summary>
        public ResultsDocument ImportDataFile(string fileName)
        {
            ThermalInstrument thermal = (ThermalInstrument)Instrument;
            ResultsFile text = ResultsFileLoaderText.LoadFile(fileName, Log);
            if (text == null)
            {
                return null;
            }
            ResultsMatrix source = text.Zones[0].Matrix;
            List<Guid> variables = source.Variables.Intersect(thermal.AllowedVariablesForImport).ToList();
            ResultsFile results = thermal.CreateResultsFileForImport();
            results.CreateDefaultSample();
            ResultsZone zone = results.AddZone(ProcedureType.Physical, ResultsFile.AddDefaultVariables.Current, false, false);
            variables.ForEach(zone.Matrix.AddVariable);
            zone.Matrix.AddPoint(source.PointCount);
            foreach (Guid id in variables)
            {
                for (int p = 0; p < source.PointCount; p++)
                {
                    zone.Matrix.SetValue(id, p, source.GetValue(id, p), FromExperiment.No);
                }
            }
            thermal.SetProcedureAndRampTypeForImport(zone, variables);
            return ShowResults(fileName, results);
        }

        /// <summary>Writes a results document as XML of the schema ("TA" or "IUPAC") through the instrument's exporter.</summary>
        public void ExportXml(ResultsDocument doc, string fileName, string schema)
        {
            IResultsXmlExporter exporter = ((ThermalInstrument)Instrument).GetResultsExporter();
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                exporter.Export(doc.Results, schema, writer);
            }
        }

        private void ImportWithDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ImportDataFile(dialog.FileName);
                }
            }
        }

        private void ExportWithDialog()
        {
            ResultsDocument doc = documents.SelectedTab?.Tag as ResultsDocument;
            if (doc == null || Instrument == null)
            {
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "XML files|*.xml" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ExportXml(doc, dialog.FileName, "TA");
                }
            }
        }
    }
}
