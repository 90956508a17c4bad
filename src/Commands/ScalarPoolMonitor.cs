using System;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;

namespace CalroVex.ThermalInstruments.NGDSC.Commands
{
    /// <summary>
    /// Tells the experiment tokens when a value of the watched scalar pool changes.
    /// </summary>
    public class ScalarPoolMonitor : IParametersChange
    {
        public ScalarPoolMonitor(ScalarPool scalarPool)
        {
            scalarPool.ScalarChanged += (sender, e) => ParametersChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ParametersChanged;
    }
}
