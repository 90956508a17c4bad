// Stand-in for the host program's expander (CalroVex.Misc.CustomControls.ControlExpander), the part the
// sample-info panel uses: the event of its open state.
using System;

namespace CalroVex.Misc.CustomControls
{
    public partial class ControlExpander
    {
        /// <summary>Raised when the expander opens or closes.</summary>
        public event EventHandler ExpandedStateChanged;
    }
}
