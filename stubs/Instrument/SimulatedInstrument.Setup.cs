// Stand-in for the DSC instrument (a device): the state it has when switched on (status values,
// settings, preferences, string table) and what a write of a setting changes in its status values
// (gas selector and gas preferences → Gas1/Gas2/CurrentGas, air-cool valve → AirCoolState, cooler
// and lid preferences → SelectedCoolerType and the standby temperature's limits, standby
// temperature → the temperature the cell is held at).
using System;
using System.Reflection;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.Instrument
{
    public partial class SimulatedInstrument
    {
        #region Names

        /// <summary>
        /// Sets up a simulated instrument's starting state. Setup makes a new status block and
        /// files every public field of its status parameters in Status under the field's name,
        /// which it also writes into that object's Name. It then adds the preferences, settings,
        /// signals, commands and strings, and only after that derives the gas, cooler and limit
        /// status and the target temperature from the values now held. The Add helpers file each
        /// set in Values under its name. Watch stores an action in Written and hooks it to the
        /// set's change events. The Update methods then read the sets back through Selected, Int
        /// and DoubleSet and write the results into the status parameters.
        /// </summary>
        public const string PreferencesPrefix = "Instrument.Preferences.";
        public const string StandbyTempName = "Instrument.Cell.USBSetting.StandbyTemp";
        /// <summary>The standby temperature as the control panel's data link names it; the same set as <see cref="StandbyTempName"/>.</summary>
        public const string CustomStandbyTempName = "Instrument.CustomDataObjs.Cell_USBSetting_StandbyTemp";
        public const string Flow2RateName = "Instrument.GDM.USBSetting.Flow2Rate";
        public const string GasSelectorName = "Instrument.GDM.USBSetting.GasSelectorSetting";
        public const string AirCoolValveName = "Instrument.GDM.USBSetting.AirCoolShutOffValve";
        public const string AutoSamplerCalModeName = "Instrument.AutoSampler.USBSetting.AutoSamplerCalMode";
        public const string ArmPositionName = "Instrument.AutoSampler.ArmPosition";
        public const string ReferenceSettingsName = "Instrument.AutoSampler.ReferenceSettings";
        public const string TemperatureTableName = "Instrument.Cell.Calibration.Table";
        public const string CellSerialNumberName = "Instrument.Cell.USBSetting.CellSerialNumber";
        public const string CellTypeName = "Instrument.Cell.Type";
        public const string ThermocoupleTypeName = "Instrument.Cell.T0Type";
        public const string TransducerSerialNumberName = "Instrument.Hub.USBSetting.TransducerSerialNumber";
        public const string ErrorsAndWarningsName = "Instrument.StatusBlock.ErrorsAndWarnings";

        /// <summary>The instrument's serial number, as its hub answers it and as the host connects to it.</summary>
        public const string Serial = "DSC1-0001";

        /// <summary>The parts of the cell with a user bias ("Instrument.Cell.USBSetting.X.Bias") and a factory bias ("Instrument.Cell.FactorySetting.X.Bias").</summary>
        public static readonly string[] BiasParts = { "DeltaT", "DeltaT0", "Flange", "Heater", "T0" };

        public static string UserBiasName(string part) { return "Instrument.Cell.USBSetting." + part + ".Bias"; }

        public static string FactoryBiasName(string part) { return "Instrument.Cell.FactorySetting." + part + ".Bias"; }

        #endregion

        /// <summary>The temperature of the room the instrument stands in, °C.</summary>
        public const double AmbientTemperature = 25.0;

        /// <summary>The instrument's status block; its fields are the objects of <see cref="Status"/>.</summary>
        public InstrumentStatusBlock StatusBlock { get; private set; }

        private InstrumentStatusParameters Parameters => StatusBlock.StatusParameters;

        partial void Setup()
        {
            StatusBlock = new InstrumentStatusBlock();
            foreach (FieldInfo field in typeof(InstrumentStatusParameters).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object set = field.GetValue(Parameters);
                set.GetType().GetProperty("Name").SetValue(set, field.Name);
                Status[field.Name] = set;
            }
            SetupPreferences();
            SetupSettings();
            SetupSignals();
            SetupCommands();
            SetupStrings();

            UpdateGasStatus();
            UpdateCoolerStatus();
            TargetTemperature = Double(StandbyTempName);
            UpdateStatusSignals();
        }

        #region Initial values

        private void SetupPreferences()
        {
            AddList(PreferencesPrefix + "SelectLidType", 0, "DSC.LidType.StandardLid", "DSC.LidType.HighTempLid");
            AddList(PreferencesPrefix + "SelectHeatFlow", 1, "Signal.DSC.HeatFlowT1", "Signal.DSC.HeatFlowT4", "Signal.DSC.HeatFlowT4P");
            AddBool(PreferencesPrefix + "ExothermDown", false);
            AddDouble(PreferencesPrefix + "SampleRate", 0.1, 0.01, 100, "s/pt");
            AddBool(PreferencesPrefix + "StopOnFlowError", false);
            string[] gases = { "Common.Gas.Nitrogen", "Common.Gas.Helium", "Common.Gas.Argon", "Common.Gas.Air", "Common.Gas.Oxygen" };
            AddList(PreferencesPrefix + "Gas1Type", 0, gases);
            AddList(PreferencesPrefix + "Gas2Type", 1, gases);
            AddBool(PreferencesPrefix + "AutoAdvanceToNextRun", true);
            AddBool(PreferencesPrefix + "HaltOnError", false);
            AddBool(PreferencesPrefix + "LeaveCoolerOnAfterSequence", false);
            AddBool(PreferencesPrefix + "AutoUnloadPansSequenceEnd", false);
            AddDouble(PreferencesPrefix + "AutoFillPercent", 50, 0, 100, "%");
            AddBool(PreferencesPrefix + "AutoFillCooler", false);
            AddBool(PreferencesPrefix + "LeaveCoolerOnBetweenRuns", true);
            AddBool(PreferencesPrefix + "SecondaryPurgeEnabled", false);
            AddList(PreferencesPrefix + "CoolerType", 0, "DSC.CoolerType.RCS90Cooler", "DSC.CoolerType.RCS40Cooler",
                    "DSC.CoolerType.LNPCooler", "DSC.CoolerType.QuenchCooler", "DSC.CoolerType.FinnedCooler");

            Watch(PreferencesPrefix + "Gas1Type", UpdateGasStatus);
            Watch(PreferencesPrefix + "Gas2Type", UpdateGasStatus);
            Watch(PreferencesPrefix + "CoolerType", UpdateCoolerStatus);
            Watch(PreferencesPrefix + "SelectLidType", UpdateTemperatureLimits);
        }

        private void SetupSettings()
        {
            // The limits of the standby temperature follow the cooler and lid (UpdateTemperatureLimits).
            TADoubleSet standbyTemp = AddDouble(StandbyTempName, 40, -90, 400, "°C");
            Values[CustomStandbyTempName] = standbyTemp;
            AddDouble(Flow2RateName, 50, 0, 1000, "mL/min");
            AddInt(GasSelectorName, 0, 0, 1);
            AddInt(AirCoolValveName, 0, 0, 1);
            AddInt(AutoSamplerCalModeName, 0, 0, 1);
            AddText(ArmPositionName, "Home");
            Values[ReferenceSettingsName] = new ReferenceSettings();

            foreach (string part in BiasParts)
            {
                AddDouble(UserBiasName(part), 0, -10, 10, "°C");
                AddDouble(FactoryBiasName(part), 0, -10, 10, "°C");
            }
            AddText(CellSerialNumberName, "C0001");
            AddList(CellTypeName, 0, "DSC.CellType.Tzero", "DSC.CellType.Standard");
            AddList(ThermocoupleTypeName, 0, "DSC.ThermocoupleType.TypeE", "DSC.ThermocoupleType.TypeK", "DSC.ThermocoupleType.TypeT");
            TADoubleArraySet table = new TADoubleArraySet { Name = TemperatureTableName };
            table.Points.max = 10;
            Values[TemperatureTableName] = table;
            AddText(TransducerSerialNumberName, Serial);
            Values[ErrorsAndWarningsName] = new TAListSet<string> { Name = ErrorsAndWarningsName };

            Watch(StandbyTempName, () =>
            {
                if (Parameters.InstrumentMode.value == "Standby")
                {
                    TargetTemperature = Double(StandbyTempName);
                }
            });
            Watch(GasSelectorName, UpdateGasStatus);
            Watch(AirCoolValveName, () => Parameters.AirCoolState.value = Int(AirCoolValveName) != 0);
            Watch(AutoSamplerCalModeName, UpdateStatusSignals);
        }

        private void SetupStrings()
        {
            Strings["System.Resource.VersionBuildNo"] = "1.0.0.1";
            Strings["Common.Strings.CalGuidNone"] = "None";
            Strings["Common.Strings.CalGuidLatest"] = "Latest";
            Strings["Common.Strings.CalGuidDefault"] = "Default";
            Strings["DSC.CalibrationTypes.TZero"] = "Tzero Calibration";
            Strings["DSC.CalibrationTypes.Temperature"] = "Temperature Calibration";
            Strings["DSC.CalibrationTypes.KCell"] = "Cell Constant Calibration";
            Strings["DSC.CalibrationTypes.StdHeatCapacity"] = "Heat Capacity Calibration";
            Strings["DSC.CalibrationTypes.T1"] = "T1 Calibration";
            Strings["DSC.ModulatedTypes.RevHeatCapacity"] = "Reversing Heat Capacity Calibration";
            Strings["DSC.StandardTypes.VerifyTemp"] = "Temperature Verification";
            Strings["DSC.StandardTypes.VerifyTzero"] = "Tzero Verification";
            Strings["DSC.StandardTypes.Conditioning"] = "Cell Conditioning";
            Strings["DSC.CoolerType.RCS90Cooler"] = "RCS90";
            Strings["DSC.CoolerType.RCS40Cooler"] = "RCS40";
            Strings["DSC.CoolerType.LNPCooler"] = "LNP";
            Strings["DSC.CoolerType.QuenchCooler"] = "Quench Cooler";
            Strings["DSC.CoolerType.FinnedCooler"] = "Finned Air Cooler";
            Strings["DSC.LidType.StandardLid"] = "Standard Lid";
            Strings["DSC.LidType.HighTempLid"] = "High Temperature Lid";
            Strings["Signal.DSC.HeatFlowT1"] = "Heat Flow (T1)";
            Strings["Signal.DSC.HeatFlowT4"] = "Heat Flow (T4)";
            Strings["Signal.DSC.HeatFlowT4P"] = "Heat Flow (T4P)";
            Strings["DSC.ThermocoupleType.TypeE"] = "Type E";
            Strings["DSC.ThermocoupleType.TypeK"] = "Type K";
            Strings["DSC.ThermocoupleType.TypeT"] = "Type T";
        }

        private TADoubleSet AddDouble(string name, double value, double min, double max, string units)
        {
            TADoubleSet set = new TADoubleSet(value) { Name = name, min = min, max = max, units = units };
            Values[name] = set;
            return set;
        }

        private TAIntSet AddInt(string name, int value, int min, int max)
        {
            TAIntSet set = new TAIntSet(value) { Name = name, min = min, max = max };
            Values[name] = set;
            return set;
        }

        private void AddBool(string name, bool value)
        {
            Values[name] = new TABoolSet(value) { Name = name };
        }

        private void AddText(string name, string value)
        {
            Values[name] = new TAStringSet(value) { Name = name };
        }

        private void AddList(string name, int selected, params string[] items)
        {
            Values[name] = new TAListSet<string>(items, selected) { Name = name };
        }

        /// <summary>
        /// Runs <paramref name="action"/> whenever the named value changes: written through a call,
        /// or changed in place in the set the instrument holds (its value or its selection).
        /// </summary>
        private void Watch(string name, Action action)
        {
            Written[name] = action;
            object set = Values[name];
            if (set is TADataSet<int> i) i.ValueChanged += (s, e) => action();
            else if (set is TADataSet<double> d) d.ValueChanged += (s, e) => action();
            else if (set is TADataSet<bool> b) b.ValueChanged += (s, e) => action();
            if (set is TAListSet<string> list) list.SelectionChanged += (s, e) => action();
            else if (set is TADataSet<string> t) t.ValueChanged += (s, e) => action();
        }

        #endregion

        #region Held values

        private double Double(string name)
        {
            object set;
            return Values.TryGetValue(name, out set) && set is TADataSet<double> d ? d.value : double.NaN;
        }

        private TADoubleSet DoubleSet(string name)
        {
            object set;
            return Values.TryGetValue(name, out set) ? set as TADoubleSet : null;
        }

        private int Int(string name)
        {
            object set;
            return Values.TryGetValue(name, out set) && set is TADataSet<int> i ? i.value : 0;
        }

        private bool Bool(string name)
        {
            object set;
            return Values.TryGetValue(name, out set) && set is TADataSet<bool> b && b.value;
        }

        /// <summary>The selected item of the named list, or null.</summary>
        private string Selected(string name)
        {
            object set;
            TAListSet<string> list = Values.TryGetValue(name, out set) ? set as TAListSet<string> : null;
            return list != null && list.selections != null && list.selections.Length > 0 &&
                   list.selections[0] >= 0 && list.selections[0] < list.items.Length
                ? list.items[list.selections[0]]
                : null;
        }

        #endregion

        #region What settings change

        /// <summary>Gas1 and Gas2 from the gas preferences; CurrentGas from the gas selector.</summary>
        private void UpdateGasStatus()
        {
            Parameters.Gas1.value = Selected(PreferencesPrefix + "Gas1Type");
            Parameters.Gas2.value = Selected(PreferencesPrefix + "Gas2Type");
            Parameters.CurrentGas.value = Int(GasSelectorName) == 0 ? Parameters.Gas1.value : Parameters.Gas2.value;
        }

        /// <summary>SelectedCoolerType from the cooler preference, and the limits that go with it.</summary>
        private void UpdateCoolerStatus()
        {
            Parameters.SelectedCoolerType.value = Selected(PreferencesPrefix + "CoolerType");
            UpdateTemperatureLimits();
        }

        /// <summary>
        /// The cell's temperature range for the cooler and lid in the preferences: the standby
        /// temperature's limits, its value kept inside them.
        /// </summary>
        private void UpdateTemperatureLimits()
        {
            bool highTempLid = Selected(PreferencesPrefix + "SelectLidType") == "DSC.LidType.HighTempLid";
            double low = -90, high = 400;
            switch (Parameters.SelectedCoolerType.value)
            {
                case "DSC.CoolerType.RCS90Cooler": low = -90; high = highTempLid ? 550 : 400; break;
                case "DSC.CoolerType.RCS40Cooler": low = -40; high = 400; break;
                case "DSC.CoolerType.LNPCooler": low = -180; high = highTempLid ? 550 : 400; break;
                case "DSC.CoolerType.QuenchCooler": low = -180; high = 400; break;
                case "DSC.CoolerType.FinnedCooler": low = 20; high = highTempLid ? 725 : 400; break;
            }
            TADoubleSet standbyTemp = DoubleSet(StandbyTempName);
            if (standbyTemp != null)
            {
                standbyTemp.min = low;
                standbyTemp.max = high;
                standbyTemp.value = Math.Min(high, Math.Max(low, standbyTemp.value));
            }
        }

        #endregion
    }
}
