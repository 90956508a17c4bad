using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Analysis
{
    /// <summary>
    /// The limits applicable to this instrument's procedures.
    /// </summary>
    public class LimitsPool : ILimitsPool
    {
    }
}
