// Stand-in for the host program's embedded-software upgrade helper (CalroVex.ThermalGeneral.EmbeddedUpgrade),
// the part the service view uses: after the instrument's serial number changed, the host is told to
// clear what it cached of the instrument and to shut down. The stand-in records the request, raises
// an event a host (or a test) may act on, and posts a notification; it does not close the window.
using System;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    public static partial class EmbeddedUpgrade
    {
        /// <summary>Times the host was told to clear its instrument cache and shut down.</summary>
        public static int ClearCacheAndShutdownCount { get; private set; }

        /// <summary>The host was told to clear its instrument cache and shut down.</summary>
        public static event EventHandler ClearCacheAndShutdownRequested;

        /// <summary>Tells the host to clear its instrument cache and shut down.</summary>
        public static void NotifyClearCacheAndShutdown()
        {
            ClearCacheAndShutdownCount++;
            MainAppNotify.NotifyNoDialog(NotificationLevel.Information, 0, "The instrument changed: its cached data is cleared and the program must be restarted.");
            ClearCacheAndShutdownRequested?.Invoke(null, EventArgs.Empty);
        }
    }
}
