// Stand-in for the host program's thermal instrument (CalroVex.ThermalGeneral.ThermalInstrument), the
// part the calibration report uses: the instrument's name and network address.
namespace CalroVex.ThermalGeneral
{
    public abstract partial class ThermalInstrument
    {
        /// <summary>The instrument's name, as its connection gives it.</summary>
        public string NameOnly => Startup?.InstName ?? string.Empty;

        /// <summary>The instrument's network address, as its connection gives it.</summary>
        public string IPAddress => Startup?.InstDotIP ?? string.Empty;
    }
}
