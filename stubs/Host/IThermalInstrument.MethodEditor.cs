// Stand-in for the host program's thermal instrument interface (CalroVex.ThermalGeneral.IThermalInstrument),
// the part the sample-info panel uses: what the instrument is called.
namespace CalroVex.ThermalGeneral
{
    public partial interface IThermalInstrument
    {
        string InstrumentTypeName { get; }

        string SerialNumber { get; }

        string Name { get; }
    }
}
