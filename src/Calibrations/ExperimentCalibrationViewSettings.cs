using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// View settings of the calibration experiment list tab, where calibration procedures are set
    /// up from templates and run, queued or scheduled.
    /// </summary>
    public class ExperimentCalibrationViewSettings : ThermalViewSettingsBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExperimentCalibrationViewSettings()
            : base(AppViewType.ExperimentCalibration)
        {
        }
    }
}
