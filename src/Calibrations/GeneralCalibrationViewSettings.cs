using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// View settings of the general calibration tab: the view of the instrument's calibration set
    /// and the calibration history.
    /// </summary>
    public class GeneralCalibrationViewSettings : ThermalViewSettingsBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public GeneralCalibrationViewSettings()
            : base(AppViewType.GeneralCalibrationView)
        {
        }
    }
}
