// Stand-in for the host program's instrument connection (CalroVex.XmlRpc.TAXmlRpcProxyBase), the part
// the instrument class uses when it restarts, shuts down or records its calls.
using System.IO;
using CalroVex.Instrument;
using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.XmlRpc
{
    public static partial class TAXmlRpcProxyBase
    {
        /// <summary>Whether the instrument's callbacks reach the host.</summary>
        public static bool CallbackEnabled { get; private set; } = true;

        /// <summary>Writes the recorded calls to a file in the host's data folder.</summary>
        public static void SaveRpcObjectsCache(InstStartupInfo si)
        {
            File.WriteAllLines(Path.Combine(iiAccessor.DataRoot, "RpcCalls_" + si.InstSerial + ".txt"), SimulatedInstrument.Current.CallLog);
        }

        public static void ImplementCallback(bool enable, string address, int port)
        {
            CallbackEnabled = enable;
        }

        /// <summary>Connects again after the instrument came back; true when it answers.</summary>
        public static bool GoBackOnline(InstStartupInfo si)
        {
            si.InstOffline = false;
            SimulatedInstrument.Current.LoggedIn = true;
            CallbackEnabled = true;
            return true;
        }
    }
}
