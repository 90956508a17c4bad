// Stand-in for the host program's results exporter interface (CalroVex.CommonComponents.ResultsHandler.IResultsXmlExporter):
// what the host asks of an instrument's XML exporter.
using System.IO;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;

namespace CalroVex.CommonComponents.ResultsHandler
{
    public partial interface IResultsXmlExporter
    {
        /// <summary>Whether zones of that procedure and ramp type can be exported in the schema ("TA" or "IUPAC").</summary>
        bool CanExport(string schema, ProcedureType procedureType, int rampType);

        /// <summary>Writes the exportable zones of a results file as XML of the schema ("TA" or "IUPAC").</summary>
        void Export(ResultsFile results, string schema, TextWriter writer);
    }
}
