// Stand-in for the host program's instrument connection (CalroVex.XmlRpc, CalroVex.XmlRpc.BaseInterface):
// the start-up information of an instrument and the remote calls, which all go to the one in-process
// simulated instrument (stubs/Instrument). No network is used.
using System;
using System.Collections.Generic;
using CalroVex.Instrument;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.XmlRpc.BaseInterface
{
    /// <summary>How the host reached an instrument, and its state.</summary>
    public partial class InstStartupInfo
    {
        public bool BeMaster { get; set; }
        public bool Connected { get; set; }
        public int InstAccy { get; set; }
        public string InstDotIP { get; set; }
        public string InstLanguage { get; set; }
        public string InstLocation { get; set; }
        public string InstName { get; set; }
        public bool InstOffline { get; set; }
        public int InstPortNo { get; set; }
        public string InstSerial { get; set; }
        public string InstType { get; set; }
        public bool MyFavorite { get; set; }
        public InstUserLevel UserLevel { get; set; }
        public bool EnableCallback { get; set; }
        public string InstVersion { get; set; }
        public string CabinetSerialNumber { get; set; }

        /// <summary>The state of the instrument's procedure, as the simulated instrument reports it.</summary>
        public ProcedureState InstrumentState => SimulatedInstrument.Current.ProcedureState;

        public Uri GetUrl()
        {
            return new Uri("http://" + (InstDotIP ?? "localhost") + ":" + InstPortNo + "/");
        }
    }

    /// <summary>
    /// The user level of an instrument connection: a number (as the connection list keeps it) that
    /// also reads as its name: the host's user levels (Developer, Factory, Service, Advanced), with
    /// Standard and Operator read as "Normal".
    /// </summary>
    public struct InstUserLevel
    {
        private static readonly string[] Names = { "Developer", "Factory", "Service", "Advanced", "Normal", "Normal" };
        private readonly int level;

        public InstUserLevel(int level)
        {
            this.level = level;
        }

        public static implicit operator InstUserLevel(int level) => new InstUserLevel(level);

        public static implicit operator int(InstUserLevel userLevel) => userLevel.level;

        public static implicit operator string(InstUserLevel userLevel) => userLevel.ToString();

        public override string ToString() => level >= 0 && level < Names.Length ? Names[level] : level.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The connection to one instrument.</summary>
    public class ConnectionInfo
    {
        public ConnectionProxy Proxy { get; } = new ConnectionProxy();
    }

    public class ConnectionProxy
    {
        public bool InstOffline { get; set; }
    }
}

namespace CalroVex.XmlRpc
{
    /// <summary>Remote calls to the instrument, by the name of the instrument object or command.</summary>
    public static partial class TAXmlRpcProxyBase
    {
        public const string QUITINGAPP = "Quitting the application: the instrument could not be connected.";

        public static bool RecordXmlRpcMethodCalls { get; set; }

        public static bool UseInstrumentShare { get; set; }

        public static IDictionary<Uri, ConnectionInfo> ConnInfo { get; } = new Dictionary<Uri, ConnectionInfo>();

        /// <summary>Runs a command that takes and gives nothing.</summary>
        public static object CallRemoteMethod(string name, InstStartupInfo si)
        {
            return SimulatedInstrument.Current.Call(name, null, TACommandType.TACommandType_SetMethod, null);
        }

        public static object CallRemoteMethod(string name, Type type, InstStartupInfo si, TACommandType commandType)
        {
            return SimulatedInstrument.Current.Call(name, type, commandType, null);
        }

        public static object CallRemoteMethod(string name, Type type, InstStartupInfo si, TACommandType commandType, object argument)
        {
            return SimulatedInstrument.Current.Call(name, type, commandType, argument);
        }

        /// <summary>The form whose arguments are the command type followed by the value.</summary>
        public static object CallRemoteMethod(string name, Type type, InstStartupInfo si, object[] arguments)
        {
            TACommandType commandType = arguments != null && arguments.Length > 0 && arguments[0] is TACommandType t ? t : TACommandType.Get;
            object argument = arguments != null && arguments.Length > 1 ? arguments[1] : null;
            return SimulatedInstrument.Current.Call(name, type, commandType, argument);
        }

        public static void LogoutFromInstrument(Uri url)
        {
            SimulatedInstrument.Current.LoggedIn = false;
        }
    }
}
