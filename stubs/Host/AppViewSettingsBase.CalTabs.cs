// Stand-in for the host program's view settings base (CalroVex.Utils.AppViewSettingsBase), the part the
// calibration views use: the constructors by view kind, the lock object, the connected view and the
// versioned binary read and write that the settings classes override.
using System.IO;
using CalroVex.CommonComponents.General.FastSerialization;
using TA.Ranger.Utils;

namespace CalroVex.Utils
{
    public partial class AppViewSettingsBase
    {
        public AppViewSettingsBase(AppViewType type) : this((int)type)
        {
        }

        public AppViewSettingsBase(ViewSettingsType type) : this((int)type)
        {
        }

        /// <summary>The object reads and writes of these settings lock on.</summary>
        public object Key { get; } = new object();

        /// <summary>The view the settings are connected to, or null.</summary>
        public IAppView PhysicalView { get; set; }

        /// <summary>Reads the settings from a stream; true when content was read.</summary>
        public virtual bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            return false;
        }

        /// <summary>Writes the settings to a stream.</summary>
        public virtual void FastWrite(BinaryWriter writer, object o)
        {
        }
    }
}
