// Stand-in for the host program's instrument accessor (CalroVex.ThermalGeneral.iiAccessor), the part the
// calibration data view uses: opening a calibration's source data files in the host.
using System.Windows.Forms;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        /// <summary>Opens the first <paramref name="count"/> data files in the host's results area (missing ones are skipped).</summary>
        public static void OpenDataFilesInResultsPane(string[] files, int count, Control owner)
        {
            if (files == null)
            {
                return;
            }
            for (int i = 0; i < count && i < files.Length; i++)
            {
                if (!string.IsNullOrEmpty(files[i]) && System.IO.File.Exists(files[i]))
                {
                    MainApp.App?.OpenResultsFile(files[i]);
                }
            }
        }
    }
}
