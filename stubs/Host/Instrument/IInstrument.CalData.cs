// Stand-in for the host program's instrument interface (CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral.IInstrument),
// the part the calibration records and results views use: the instrument's type.
namespace CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral
{
    public partial interface IInstrument
    {
        /// <summary>The kind of instrument.</summary>
        InstrumentType InstrumentType { get; }
    }
}
