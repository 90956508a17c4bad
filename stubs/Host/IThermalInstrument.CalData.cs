// Stand-in for the host program's thermal instrument interface (CalroVex.ThermalGeneral.IThermalInstrument),
// the part the temperature calibration set uses: the melting-point standards.
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    public partial interface IThermalInstrument
    {
        /// <summary>The instrument's melting-point standards, by standard id.</summary>
        DictionarySr<string, SampleStandardItem> StandardsItems { get; }
    }
}
