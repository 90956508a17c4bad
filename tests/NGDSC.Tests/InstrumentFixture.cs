using System;
using System.Globalization;
using System.IO;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Instruments;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.Utils;
using Xunit;

// The tests share the host window, the instrument and the simulated device, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NGDSC.Tests
{
    /// <summary>
    /// The host's part, once per test run: a host window, and the DSC instrument made through the
    /// plug-in's factory (online, against the simulated instrument) and handed to the window.
    /// </summary>
    public class InstrumentFixture : IDisposable
    {
        public InstrumentFixture()
        {
            DataRoot = Path.Combine(Path.GetTempPath(), "ngdsc-host-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("CALROVEX_HOST_DATA", DataRoot);
            TAMessageBox.Answer = (caption, text) => System.Windows.Forms.DialogResult.OK;
            KeepFileDialogsInTempFolder();
            Window = new HostWindow();
            MainApp.App = Window;
            Instrument = (DSCInstrument)new InstrumentFactory().CreateInstrument(Access("ThermalNG_DSC"));
            Window.SetInstrument(Instrument);
        }

        public string DataRoot { get; }

        public HostWindow Window { get; }

        public DSCInstrument Instrument { get; }

        /// <summary>
        /// Mono's file dialog opens in the folder it last used and spins when that folder is gone (tests
        /// delete theirs): every test that meets a file dialog points it at the temporary folder first.
        /// </summary>
        public static void KeepFileDialogsInTempFolder()
        {
            typeof(System.Windows.Forms.Form).Assembly.GetType("System.Windows.Forms.MWFConfig")?
                .GetMethod("SetValue", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?
                .Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetTempPath() });
        }

        public static INST_ACCESS Access(string type)
        {
            return new INST_ACCESS { type = type, connected = true, name = "DSC", dotIP = "localhost", portNo = 8080, instSerialNo = CalroVex.Instrument.SimulatedInstrument.Serial, instVersion = "1.0", userLevel = 3 };
        }

        /// <summary>Runs a step under a comma-decimal culture (de-DE), restoring the current culture after it.</summary>
        public static void InCommaDecimalCulture(Action step)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                step();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        public void Dispose()
        {
            Window.Dispose();
        }
    }

    [CollectionDefinition("Instrument")]
    public class InstrumentCollection : ICollectionFixture<InstrumentFixture>
    {
    }
}
