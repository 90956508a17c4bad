// Stand-in for the host program's thermal instrument interface (CalroVex.ThermalGeneral.IThermalInstrument),
// the part the calibration views use: the instrument's accessor.
namespace CalroVex.ThermalGeneral
{
    public partial interface IThermalInstrument
    {
        /// <summary>The accessor of the instrument (its start-up data and state).</summary>
        iiAccessor Accessor { get; }
    }
}
