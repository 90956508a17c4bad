// Stand-in for the host program's main window (CalroVex.Utils.MainApp), the part the sample-info panel
// uses: the host's preferences, such as where data files are saved and how they are named.
using System;
using System.Collections.Generic;
using System.IO;

namespace CalroVex.Utils
{
    /// <summary>The host's preferences by name.</summary>
    public class HostPreferences
    {
        /// <summary>The preference values; a test or the user may change them.</summary>
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "savepath", Path.Combine(ThermalGeneral.iiAccessor.DataRoot, "Data") },
            { "savefilenametemplate", "<samplename>" },
            { "runNumber", 1 },
        };

        /// <summary>The value of a preference, or null.</summary>
        public object GetPreferenceValue(string name)
        {
            object value;
            return Values.TryGetValue(name, out value) ? value : null;
        }
    }

    public partial interface IDocViewApp
    {
        HostPreferences Settings { get; }
    }

    public partial class HostWindow
    {
        public HostPreferences Settings { get; } = new HostPreferences();
    }
}
