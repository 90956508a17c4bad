// Stand-in for the host program's resource assembly (CalroVex.ThermalResources.Properties.Resources):
// the strings the plug-in asks for, written from their names; images are blank placeholders.
using System.Drawing;

namespace CalroVex.ThermalResources.Properties
{
    public static class Resources
    {
        public static string ResultsFileFactory_SaveResultsFile_The_file__0__is_not_a_thermal_results_file_and_cannot_be_saved_to_UA_format_ => "The file {0} is not a thermal results file and cannot be saved to UA format.";
        public static string FailSaveQSFile => "Failed to save {0} as {1}: {2}";
    }
}
