// Stand-in for the host program's instrument accessor (CalroVex.ThermalGeneral.iiAccessor), the part the
// options pages and control panels use: the instrument's typed objects (preferences, custom data
// objects, gas delivery module), their offline templates and the look-up of an object's member by name.
using System.Reflection;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        private object instrumentPreferences;
        private object customDataObj;
        private object gdm;

        /// <summary>The instrument's preferences; for the instrument's accessor, the instrument's own at first use.</summary>
        public object InstrumentPreferences
        {
            get
            {
                if (instrumentPreferences == null && IsInstAccessor())
                {
                    instrumentPreferences = new InstrumentPreferencesObject(false, null);
                }
                return instrumentPreferences;
            }
            set { instrumentPreferences = value; }
        }

        /// <summary>The control panel's values; for the instrument's accessor, the instrument's own at first use.</summary>
        public object CustomDataObj
        {
            get
            {
                if (customDataObj == null && IsInstAccessor())
                {
                    customDataObj = new CustomDataObjects(false, null);
                }
                return customDataObj;
            }
            set { customDataObj = value; }
        }

        /// <summary>The gas delivery module's settings; for the instrument's accessor, the instrument's own at first use.</summary>
        public object GDM
        {
            get
            {
                if (gdm == null && IsInstAccessor())
                {
                    gdm = new GDMObject(false, null);
                }
                return gdm;
            }
            set { gdm = value; }
        }

        /// <summary>Preferences to start an offline object from: a copy of the instrument's present ones.</summary>
        public object OfflineInstrumentPreferences => new InstrumentPreferencesObject(true, null);

        /// <summary>Gas module settings to start an offline object from: a copy of the instrument's present ones.</summary>
        public object OfflineGDM => new GDMObject(true, null);

        /// <summary>The accessor's instrument object, which offline preferences may start from: a copy of the instrument's present preferences.</summary>
        public object Instance => OfflineInstrumentPreferences;

        /// <summary>Whether the object has a member (field or property) of that name.</summary>
        public static bool IsObjectExist(string name, object obj, BindingFlags flags)
        {
            if (obj == null)
            {
                return false;
            }
            return obj.GetType().GetField(name, flags | BindingFlags.Instance | BindingFlags.Public) != null
                || obj.GetType().GetProperty(name, (flags & ~BindingFlags.GetField) | BindingFlags.Instance | BindingFlags.Public) != null;
        }
    }
}
