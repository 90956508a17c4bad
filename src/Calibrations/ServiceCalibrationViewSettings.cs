using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// View settings of the service calibration tab: the cell's bias values, serial numbers and
    /// service panels.
    /// </summary>
    public class ServiceCalibrationViewSettings : ThermalViewSettingsBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceCalibrationViewSettings()
            : base(AppViewType.IstServiceCalibration)
        {
        }
    }
}
