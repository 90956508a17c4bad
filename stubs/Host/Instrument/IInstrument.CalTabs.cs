// Stand-in for the host program's instrument interface (CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral.IInstrument),
// the part the calibration views use: the run-state event.
using System;
using CalroVex.ThermalGeneral;

namespace CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral
{
    public partial interface IInstrument
    {
        /// <summary>The instrument's run state changed.</summary>
        event EventHandler<RunStateEventArgs> RunStateChanged;
    }
}
