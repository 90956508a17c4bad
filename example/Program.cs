using System;
using System.Threading;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Instruments;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;

namespace NGDSC.Example
{
    /// <summary>
    /// Does the host program's part with the plug-in: creates the host window, creates the DSC
    /// instrument through the plug-in's factory (online, against the simulated instrument), hands the
    /// window the instrument and the results-file factories, and, once the window is up, opens the results file
    /// named on the command line, or with --run loads a sequence file into the instrument and runs it.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // As the host does: an exception in a handler is shown, and the program goes on.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            ThreadExceptionEventHandler report = (s, e) => TAMessageBox.Show(MainApp.App, e.Exception.GetType().Name, e.Exception.Message);
            Application.ThreadException += report;
            HostWindow window = new HostWindow
            {
                ResultsFileLoaderFactory = new ResultsFileLoaderFactory(),
                ResultsFileSaverFactory = new ResultsFileSaverFactory()
            };
            MainApp.App = window;
            INST_ACCESS access = new INST_ACCESS
            {
                type = "ThermalNG_DSC",
                offline = false,
                connected = true,
                beMaster = true,
                name = "DSC",
                dotIP = Environment.GetEnvironmentVariable("CALROVEX_INSTRUMENT_HOST") ?? "localhost",
                portNo = 8080,
                instSerialNo = CalroVex.Instrument.SimulatedInstrument.Serial,
                instVersion = "1.0",
                userLevel = (int)UserLevel.Advanced,
                language = "en-US"
            };
            IInstrument instrument = new InstrumentFactory().CreateInstrument(access);
            window.SetInstrument(instrument);
            if (args.Length > 1 && args[0] == "--run")
            {
                // Automation: the instrument loads the sequence file and runs it.
                ((ThermalInstrument)instrument).AutomationLoadAndRun(args[1]);
            }
            else if (args.Length > 0)
            {
                // As a host opens the files it is started with: once its window is up, a failure shown as a handler's is.
                window.Shown += (s, e) => window.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        window.OpenResultsFile(args[0]);
                    }
                    catch (Exception ex)
                    {
                        report(window, new ThreadExceptionEventArgs(ex));
                    }
                }));
            }
            Application.Run(window);
            instrument.CloseConnection();
        }
    }
}
