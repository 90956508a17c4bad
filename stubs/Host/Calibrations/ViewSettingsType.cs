// Stand-in for the host program's kinds of view settings (TA.Ranger.Utils.ViewSettingsType). The host
// numbers them in the same range as its view kinds (CalroVex.Utils.AppViewType): settings of a kind
// open the view of the same number.
namespace TA.Ranger.Utils
{
    /// <summary>Kinds of view settings that are not tied to one view type.</summary>
    public enum ViewSettingsType
    {
        /// <summary>Settings of the calibration verification view.</summary>
        Calibration = (int)CalroVex.Utils.AppViewType.VerificationView,
    }
}
