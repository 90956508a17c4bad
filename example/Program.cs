using System;
using System.Windows.Forms;
using CalroVex.Instruments;
using CalroVex.Utils;

namespace NGDSC.Example
{
    /// <summary>
    /// Does the host program's part with the plug-in: creates the host window, hands it the
    /// plug-in's results-file factories and opens the results file named on the command line.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            HostWindow window = new HostWindow
            {
                ResultsFileLoaderFactory = new ResultsFileLoaderFactory(),
                ResultsFileSaverFactory = new ResultsFileSaverFactory()
            };
            MainApp.App = window;
            if (args.Length > 0)
            {
                window.OpenResultsFile(args[0]);
            }
            Application.Run(window);
        }
    }
}
