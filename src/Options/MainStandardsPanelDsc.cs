namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using CalroVex.Utils;

    /// <summary>
    /// The panel of the melting-point standards page; saving the page writes the instrument's
    /// standards file when a standard was changed.
    /// </summary>
    public class MainStandardsPanelDsc : Panel, IOptionsPanel
    {
        [Localizable(false)]
        public static string panelName = "OptionDSCStandards";

        public string PanelName
        {
            get { return panelName; }
        }

        public DSCInstrument DSC { get; set; }

        public bool SaveDataChanges(bool allPanelsBeforeSucceeded)
        {
            DSC.Standards.FlushToFile();
            return true;
        }
    }
}
