// Stand-in for the host program's thermal instrument base (CalroVex.ThermalGeneral.ThermalInstrument), the
// part the sample-info panel uses: the instrument's serial number and name, as it started up with.
namespace CalroVex.ThermalGeneral
{
    public abstract partial class ThermalInstrument
    {
        public virtual string SerialNumber => Accessor?.Startup?.InstSerial ?? string.Empty;

        public virtual string Name => Accessor?.Startup?.InstName ?? string.Empty;
    }
}
