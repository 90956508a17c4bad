using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// View settings of the TZero calibration results tab.
    /// </summary>
    public class TZeroViewSettings : ThermalViewSettingsBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TZeroViewSettings()
            : base(AppViewType.TZeroView)
        {
            // This fixed type id tags these settings in fast serialization; the view factory
            // maps it back to the TZero tab.
            this.objTypeId = 12545;
        }
    }
}
