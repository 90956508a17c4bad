// Stand-in for the host program's instrument accessor (CalroVex.ThermalGeneral.iiAccessor): the
// plug-in's way to the instrument (here the in-process simulated instrument), its objects, status
// values and strings, and the host's folders. One accessor stands for the connected instrument,
// one for the offline design view; other parts of the stand-in add members in partial files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CalroVex.Instrument;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        public enum AccessorKind { Instrument, Design, DataFile }

        private static iiAccessor instAccessor;
        private static iiAccessor designAccessor;

        public iiAccessor(AccessorKind kind, InstStartupInfo startup)
        {
            Kind = kind;
            Startup = startup;
        }

        public AccessorKind Kind { get; }

        public InstStartupInfo Startup { get; set; }

        public bool IsInstAccessor() { return Kind == AccessorKind.Instrument; }

        public bool IsDesignAccessor() { return Kind == AccessorKind.Design; }

        public bool IsDataFileAccessor() { return Kind == AccessorKind.DataFile; }

        #region Connection

        public static string InstVersion { get; set; }

        public static INST_ACCESS ConnectInfoFromMainApp { get; set; }

        /// <summary>Connects to the (simulated) instrument and makes its accessors.</summary>
        public static bool ConnectToInstrument(InstStartupInfo si)
        {
            SimulatedInstrument.Current.LoggedIn = !si.InstOffline;
            if (si.InstOffline)
            {
                designAccessor = new iiAccessor(AccessorKind.Design, si);
            }
            else
            {
                instAccessor = new iiAccessor(AccessorKind.Instrument, si);
                designAccessor = new iiAccessor(AccessorKind.Design, si);
            }
            return true;
        }

        /// <summary>The accessor for that start-up: the instrument's when online, the design view's when offline.</summary>
        public static iiAccessor GetAccessorFromDictionary(InstStartupInfo si)
        {
            return si.InstOffline ? designAccessor : instAccessor;
        }

        public static iiAccessor GetInstAccessor(InstStartupInfo si = null)
        {
            return instAccessor;
        }

        public static iiAccessor GetDesignAccessor(InstStartupInfo si)
        {
            return designAccessor;
        }

        #endregion

        #region Status values

        /// <summary>The status object of that name (a TA*Set), the same object each time.</summary>
        public static object GetStatusObject(string name)
        {
            object value;
            return SimulatedInstrument.Current.Status.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>The status value's value, boxed (bool, int, double or string), or null.</summary>
        public static object GetActualStatusValue(string name)
        {
            object set = GetStatusObject(name);
            return set?.GetType().GetProperty("value")?.GetValue(set);
        }

        public static string GetStatusValue(string name)
        {
            object value = GetActualStatusValue(name);
            return value == null ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion

        #region Strings

        /// <summary>The display text of an instrument string id, as the instrument's string table gives it.</summary>
        public static string GetInstString(string id, InstStartupInfo si = null)
        {
            return SimulatedInstrument.Current.GetString(id);
        }

        public string GetInstString(string id)
        {
            return SimulatedInstrument.Current.GetString(id);
        }

        #endregion

        #region Instrument objects

        public static object GetObjectField(string name, object obj)
        {
            return obj == null ? null : FindField(obj.GetType(), name)?.GetValue(obj);
        }

        public static void SetObjectField(string name, object obj, object[] values)
        {
            FindField(obj.GetType(), name)?.SetValue(obj, values[0]);
        }

        public static object GetObjectProperty(string name, object obj)
        {
            return obj?.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(obj);
        }

        public static void SetObjectProperty(string name, object obj, object[] values)
        {
            obj?.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(obj, values[0]);
        }

        private static FieldInfo FindField(Type type, string name)
        {
            return type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? type.GetField("_" + name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        #endregion

        #region Folders

        /// <summary>The host's data folder: CALROVEX_HOST_DATA, or a folder in the user's application data.</summary>
        public static string DataRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("CALROVEX_HOST_DATA");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CalroVexHost");
                }
                return root;
            }
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string LocalMiscPath => Folder("Misc");

        public static string LocalCalTemplatePath => Folder(Path.Combine("Templates", "Calibration"));

        public static string LocalStdTemplatePath => Folder(Path.Combine("Templates", "Standard"));

        public static string LocalModTemplatePath => Folder(Path.Combine("Templates", "Modulated"));

        #endregion
    }
}
