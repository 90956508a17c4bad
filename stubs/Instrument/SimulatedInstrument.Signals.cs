// Stand-in for the DSC instrument (a device): its real-time signals and how they move with time.
// Tick() advances them: the instrument clock, the flange temperature towards the cooler's (or the
// room's) temperature, the cell temperature towards the temperature it is held at, the purge flows
// towards their set rates, the running procedure through its segments, and the part status signals
// (0 good, 1 warning, 2 fault) from the status values.
using System;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.Instrument
{
    public partial class SimulatedInstrument
    {
        private const double SecondsPerDay = 24 * 60 * 60;
        private const double CellTimeConstant = 60;
        private const double FlangeTimeConstant = 120;
        private const double FilterTimeConstant = 2;
        private const double FlowTimeConstant = 5;

        private TADoubleSet clockTime;
        private TADoubleSet cellTemperature;
        private TADoubleSet t0Filtered;
        private TADoubleSet flangeTemperature;
        private TADoubleSet cellPurgeFlow;
        private TADoubleSet basePurgeFlow;
        private TADoubleSet autoSamplerStatus;
        private TADoubleSet gdmStatus;
        private TADoubleSet cellStatus;
        private TADoubleSet lidStatus;
        private TADoubleSet powerSupplyStatus;

        /// <summary>The temperature the heater holds the cell at while the mode is Standby or Standard, °C.</summary>
        public double TargetTemperature { get; private set; }

        /// <summary>The base purge rate the gas delivery module gives while it is on, mL/min.</summary>
        public double BasePurgeRate { get; set; } = 50;

        private void SetupSignals()
        {
            clockTime = AddSignal("Signal.Common.ClockTime", DateTime.Now.TimeOfDay.TotalSeconds, "s");
            cellTemperature = AddSignal("Signal.Common.Temperature", AmbientTemperature, "°C");
            t0Filtered = AddSignal("Signal.DSC.T0CFilt", AmbientTemperature, "°C");
            flangeTemperature = AddSignal("Signal.DSC.FlangeC", AmbientTemperature, "°C");
            cellPurgeFlow = AddSignal("Signal.DSC.CellPurgeFlow", Double(Flow2RateName), "mL/min");
            basePurgeFlow = AddSignal("Signal.DSC.BasePurgeFlow", BasePurgeRate, "mL/min");
            autoSamplerStatus = AddSignal("Signal.DSC.AutoSamplerStatus", 0, null);
            gdmStatus = AddSignal("Signal.DSC.GDMStatus", 0, null);
            cellStatus = AddSignal("Signal.DSC.CellStatus", 0, null);
            lidStatus = AddSignal("Signal.DSC.LidStatus", 0, null);
            powerSupplyStatus = AddSignal("Signal.Common.PowerSupplyStatus", 0, null);
        }

        private TADoubleSet AddSignal(string name, double value, string units)
        {
            TADoubleSet signal = new TADoubleSet(value) { Name = name, units = units, Streamed = true };
            Signals[name] = signal;
            return signal;
        }

        /// <summary>Advances the instrument by one second (the host calls this on a one-second timer, on the UI thread).</summary>
        public void Tick()
        {
            Tick(1.0);
        }

        /// <summary>Advances the instrument by <paramref name="seconds"/>; a shut-down instrument stands still.</summary>
        public void Tick(double seconds)
        {
            if (!PoweredOn || seconds <= 0)
            {
                return;
            }
            clockTime.value = (clockTime.value + seconds) % SecondsPerDay;

            flangeTemperature.value = Approach(flangeTemperature.value, CoolerRunning ? CoolerTemperature : AmbientTemperature, seconds, FlangeTimeConstant);
            // The flange is the cell's heat sink: the heater can hold the cell above it, never below.
            double cellGoal = Parameters.InstrumentMode.value == "Off" ? flangeTemperature.value : Math.Max(TargetTemperature, flangeTemperature.value);
            cellTemperature.value = Approach(cellTemperature.value, cellGoal, seconds, CellTimeConstant);
            t0Filtered.value = Approach(t0Filtered.value, cellTemperature.value, seconds, FilterTimeConstant);

            bool gasOn = Parameters.GDMDeviceEnable.value;
            cellPurgeFlow.value = Approach(cellPurgeFlow.value, gasOn ? Double(Flow2RateName) : 0, seconds, FlowTimeConstant);
            basePurgeFlow.value = Approach(basePurgeFlow.value, gasOn ? BasePurgeRate : 0, seconds, FlowTimeConstant);

            AdvanceRun(seconds);
            UpdateStatusSignals();
        }

        /// <summary>True while the fitted cooler runs: event 1 for a refrigerated cooler, the pump for an LNP.</summary>
        public bool CoolerRunning
        {
            get
            {
                string cooler = Parameters.SelectedCoolerType.value ?? string.Empty;
                return cooler.Contains("RCS") ? Parameters.Event1State.value :
                       cooler.Contains("LNP") ? Parameters.LN2PumpState.value : false;
            }
        }

        /// <summary>The temperature the running cooler pulls the flange to, °C.</summary>
        private double CoolerTemperature
        {
            get
            {
                switch (Parameters.SelectedCoolerType.value)
                {
                    case "DSC.CoolerType.RCS90Cooler": return -90;
                    case "DSC.CoolerType.RCS40Cooler": return -40;
                    case "DSC.CoolerType.LNPCooler": return -180;
                    default: return AmbientTemperature;
                }
            }
        }

        /// <summary>The part status signals from the status values: 0 good, 1 warning, 2 fault.</summary>
        private void UpdateStatusSignals()
        {
            if (lidStatus == null)
            {
                return;
            }
            lidStatus.value = Parameters.LidOpen.value ? 1 : 0;
            gdmStatus.value = Parameters.GDMDeviceEnable.value ? 0 : 1;
            autoSamplerStatus.value = Parameters.AutoSamplerDeviceEnable.value && Int(AutoSamplerCalModeName) == 0 ? 0 : 1;
            TADoubleSet standbyTemp = DoubleSet(StandbyTempName);
            cellStatus.value = standbyTemp != null && cellTemperature.value > standbyTemp.max ? 2 : 0;
            powerSupplyStatus.value = Parameters.InstrumentMode.value == "Off" ? 1 : 0;
        }

        /// <summary>Moves <paramref name="value"/> towards <paramref name="goal"/> as a first-order lag of time constant <paramref name="tau"/> seconds.</summary>
        private static double Approach(double value, double goal, double seconds, double tau)
        {
            double next = goal + (value - goal) * Math.Exp(-seconds / tau);
            return Math.Abs(next - goal) < 0.001 ? goal : next;
        }
    }
}
