// Stand-in for the DSC instrument's calibration set (a device): the five slots (TZero, temperature,
// heat capacity, reversing heat capacity, cell constant) the instrument runs with, each a calibration
// guid or a marker (latest, none); read and written through the named calls below.
using System;
using System.Linq;

namespace CalroVex.Instrument
{
    public partial class SimulatedInstrument
    {
        /// <summary>The call that gives the calibration set.</summary>
        public const string GetCalibrationSetCommand = "Instrument.Calibration.GetCalibrationSet";

        /// <summary>The call that takes a calibration set and gives the set the instrument then holds.</summary>
        public const string SetCalibrationSetCommand = "Instrument.Calibration.SetCalibrationSet";

        /// <summary>The number of slots of the calibration set.</summary>
        public const int CalibrationSetSize = 5;

        private string[] calibrationSet = Enumerable.Repeat("Common.Strings.CalGuidNone", CalibrationSetSize).ToArray();

        /// <summary>The calibration set the instrument runs with (a new instrument has none).</summary>
        public string[] CalibrationSet
        {
            get { return (string[])calibrationSet.Clone(); }
        }

        /// <summary>Registers the calibration set calls (once).</summary>
        public void SetupCalibration()
        {
            if (Commands.ContainsKey(GetCalibrationSetCommand))
            {
                return;
            }
            Commands[GetCalibrationSetCommand] = argument => CalibrationSet;
            Commands[SetCalibrationSetCommand] = argument =>
            {
                string[] set = argument as string[];
                if (set == null || set.Length != CalibrationSetSize)
                {
                    throw new ArgumentException("A calibration set has " + CalibrationSetSize + " slots.");
                }
                calibrationSet = set.Select(s => string.IsNullOrEmpty(s) ? "Common.Strings.CalGuidNone" : s).ToArray();
                return CalibrationSet;
            };
        }
    }
}
