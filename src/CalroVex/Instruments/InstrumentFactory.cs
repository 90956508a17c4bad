/*
 * Maps an instrument access record to an instrument: only a type string exactly equal,
 * case-sensitive, to the ThermalNG_DSC enum name gives a DSCInstrument, and anything else gives
 * null.
 */
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
namespace CalroVex.Instruments
{
    public class InstrumentFactory : IInstrumentFactory
    {
        public IInstrument CreateInstrument(CalroVex.Utils.INST_ACCESS instAccess)
        {
            if (string.CompareOrdinal(InstrumentType.ThermalNG_DSC.ToString(), instAccess.type) == 0)
            {
                return new ThermalInstruments.NGDSC.DSCInstrument(instAccess);
            }
            else
            {
                return null;
            }
        }
    }
}
