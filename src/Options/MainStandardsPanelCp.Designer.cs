namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    using CalroVex.ThermalInstruments.Options;
    using CalroVex.ThermalCommon.Analysis;
    using TAUtils.TAMsgBox;
    using CalroVex.Utils;
    using ThermalResources;
    using System.Collections.Generic;
    using CalroVex.BaseInterface;
    using CalroVex.ThermalGeneral;


    public partial class MainStandardsPanelCp : System.Windows.Forms.Panel, IOptionsPanel
    {
        [System.ComponentModel.Localizable(false)]
        public static string panelName = "OptionCpStandards";
        public string PanelName
        {
            get
            {
                return panelName;
            }
        }

        public DSCInstrument DSC { get; set; }
        
        public bool SaveDataChanges( bool allPanelsBeforeSucceeded )
        {
            checkRenameKey();

            DSC.HeatCapacityStandards.Dirty = true;
            DSC.HeatCapacityStandards.FlushToFile();

            foreach ( HeatCapacityItem item in  DSC.HeatCapacityStandardsItems.Values )
            {
                string instName = item.NameId == "UserTestVar" ? item.NameId : item.NameId.GetInstString();
                CpStandardVariableFactory.Instance.CreateCpUserVariables( item, instName );
            }

            return true;
        }

        public void Dump()
        {
            foreach ( string stdKey in this.DSC.HeatCapacityStandardsItems.Keys )
            {
                HeatCapacityItem item = this.DSC.HeatCapacityStandardsItems[stdKey];

                System.Diagnostics.Trace.WriteLine( stdKey + " = " + item.NameId  + " Tlower: "
                    + item.UserLowLimit.ToString() + " TUpper: " + item.UserHighLimit.ToString() );

                int count = item.TmpTable.Count;
                
                if ( count > 10 )   //only want to dump out 10 values
                    count = 10;

                for ( int i = 0; i < count; ++i )
                    System.Diagnostics.Trace.WriteLine( item.TmpTable[i].ToString( "F3" ) + "  " + item.HtcTable[i].ToString( "F3" ) );
            }
        }

        private void checkRenameKey()
        {
            List<HeatCapacityItem> renameList = new List<HeatCapacityItem>();
            List<string> removeList = new List<string>();

            foreach ( string key in DSC.HeatCapacityStandardsItems.Keys )
            {
                HeatCapacityItem item = DSC.HeatCapacityStandardsItems[key];

                if ( item != null && item.NameId != key )
                {
                    removeList.Add( key );
                    renameList.Add( item );
                }
            }

            foreach ( string key in removeList )
                DSC.HeatCapacityStandardsItems.Remove( key );

            foreach ( HeatCapacityItem item in renameList )
                DSC.HeatCapacityStandardsItems.Add( item.NameId, item );
        }
    }
}
