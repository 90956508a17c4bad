// Stand-in for the host program's embedded-software upgrade helper (CalroVex.ThermalGeneral.EmbeddedUpgrade),
// the part the service view uses: after the instrument's serial number changed, the host clears what
// it cached of the instrument and closes.
using System;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    public static partial class EmbeddedUpgrade
    {
        /// <summary>Times the host was told to clear its instrument cache and shut down.</summary>
        public static int ClearCacheAndShutdownCount { get; private set; }

        /// <summary>Tells the host to clear its instrument cache and shut down: the host window closes (from its message loop).</summary>
        public static void NotifyClearCacheAndShutdown()
        {
            ClearCacheAndShutdownCount++;
            if (MainApp.App != null && MainApp.App.IsHandleCreated && !MainApp.App.IsDisposed)
            {
                MainApp.App.BeginInvoke(new Action(MainApp.App.Close));
            }
        }
    }
}
