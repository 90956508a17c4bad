// Stand-in for the host program's typed instrument objects (CalroVex.ThermalGeneral): the instrument's
// preferences, the custom data objects of the control panel and the gas delivery module's settings,
// each an object whose public fields are named like the instrument's values. Online, each field is
// the simulated instrument's own value set, so a value written into it is the instrument's value;
// offline, the fields are copies that belong to the object alone. A copy made by serialization
// (Helpers.CloneObjectBin) is an offline object.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using CalroVex.Instrument;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    /// <summary>An instrument object: its fields are the values named "<see cref="Prefix"/> + field name".</summary>
    [Serializable]
    public abstract class InstrumentDataObject : ISerializable
    {
        protected InstrumentDataObject()
        {
        }

        /// <summary>An offline copy, from the values a serialization kept.</summary>
        protected InstrumentDataObject(SerializationInfo info, StreamingContext context)
        {
            foreach (FieldInfo field in Fields)
            {
                field.SetValue(this, ((SetSnapshot)info.GetValue(field.Name, typeof(SetSnapshot)))?.Make());
            }
        }

        /// <summary>The instrument's name of the object, with the dot before the field names.</summary>
        protected abstract string Prefix { get; }

        private FieldInfo[] Fields => GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (FieldInfo field in Fields)
            {
                info.AddValue(field.Name, SetSnapshot.Of(field.GetValue(this)));
            }
        }

        /// <summary>
        /// Fills the fields: with the simulated instrument's own sets when <paramref name="offline"/> is
        /// false; otherwise with copies of the template's fields, or of the instrument's sets when
        /// there is no template.
        /// </summary>
        protected void Bind(bool offline, InstrumentDataObject template)
        {
            foreach (FieldInfo field in Fields)
            {
                object set = template != null
                    ? field.GetValue(template)
                    : SimulatedInstrument.Current.GetValue(Prefix + field.Name, field.FieldType);
                field.SetValue(this, offline ? SetSnapshot.Of(set)?.Make() : set);
            }
        }

        /// <summary>A value set's type, value, name and public fields (limits, unit, list), without its event handlers.</summary>
        [Serializable]
        private class SetSnapshot
        {
            private string typeName;
            private object value;
            private string name;
            private string[] fieldNames;
            private object[] fieldValues;

            public static SetSnapshot Of(object set)
            {
                if (set == null)
                {
                    return null;
                }
                SetSnapshot snapshot = new SetSnapshot
                {
                    typeName = set.GetType().AssemblyQualifiedName,
                    value = set.GetType().GetProperty("value")?.GetValue(set),
                    name = set.GetType().GetProperty("Name")?.GetValue(set) as string,
                };
                List<string> names = new List<string>();
                List<object> values = new List<object>();
                foreach (FieldInfo f in set.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object fieldValue = f.GetValue(set);
                    if (fieldValue == null || fieldValue.GetType().IsSerializable)
                    {
                        names.Add(f.Name);
                        values.Add(fieldValue is Array array ? array.Clone() : fieldValue);
                    }
                }
                snapshot.fieldNames = names.ToArray();
                snapshot.fieldValues = values.ToArray();
                return snapshot;
            }

            public object Make()
            {
                Type type = Type.GetType(typeName);
                object set = Activator.CreateInstance(type);
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    type.GetField(fieldNames[i])?.SetValue(set, fieldValues[i] is Array array ? array.Clone() : fieldValues[i]);
                }
                type.GetProperty("value")?.SetValue(set, value);
                type.GetProperty("Name")?.SetValue(set, name);
                return set;
            }
        }
    }

    /// <summary>The instrument's preferences ("Instrument.Preferences.*").</summary>
    [Serializable]
    public class InstrumentPreferencesObject : InstrumentDataObject
    {
        public TAListSet<string> SelectLidType;
        public TAListSet<string> SelectHeatFlow;
        public TABoolSet ExothermDown;
        public TADoubleSet SampleRate;
        public TABoolSet StopOnFlowError;
        public TAListSet<string> Gas1Type;
        public TAListSet<string> Gas2Type;
        public TABoolSet AutoAdvanceToNextRun;
        public TABoolSet HaltOnError;
        public TABoolSet LeaveCoolerOnAfterSequence;
        public TABoolSet AutoUnloadPansSequenceEnd;
        public TADoubleSet AutoFillPercent;
        public TABoolSet AutoFillCooler;
        public TABoolSet LeaveCoolerOnBetweenRuns;
        public TABoolSet SecondaryPurgeEnabled;
        public TAListSet<string> CoolerType;

        public InstrumentPreferencesObject(bool offline, InstrumentPreferencesObject template)
        {
            Bind(offline, template);
        }

        protected InstrumentPreferencesObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override string Prefix => "Instrument.Preferences.";
    }

    /// <summary>The control panel's values ("Instrument.CustomDataObjs.*").</summary>
    [Serializable]
    public class CustomDataObjects : InstrumentDataObject
    {
        /// <summary>The standby temperature (the same set as "Instrument.Cell.USBSetting.StandbyTemp").</summary>
        public TADoubleSet Cell_USBSetting_StandbyTemp;

        public CustomDataObjects(bool offline, CustomDataObjects template)
        {
            Bind(offline, template);
        }

        protected CustomDataObjects(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override string Prefix => "Instrument.CustomDataObjs.";
    }

    /// <summary>The gas delivery module's settings ("Instrument.GDM.USBSetting.*").</summary>
    [Serializable]
    public class GDMObject : InstrumentDataObject
    {
        public TADoubleSet Flow2Rate;
        public TAIntSet GasSelectorSetting;

        public GDMObject(bool offline, GDMObject template)
        {
            Bind(offline, template);
        }

        protected GDMObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override string Prefix => "Instrument.GDM.USBSetting.";
    }
}
