/*
 * Groups the NGDSC option pages under one title, building the list of page objects from a
 * DSCInstrument.
 */
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.ThermalGeneral;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    class NGDSCOptionsParameters : IOptionItem
    {

        public NGDSCOptionsParameters(DSCInstrument dsc)
        {
            // The array always has six slots; slot 3 stays null when no autosampler is connected,
            // so consumers of OptionItems must allow a null entry.
            OptionItems = new IOptionSubForm[6];
            OptionItems[0] = new NGDSCOptions(Resources.DSCOptionInformation, dsc.Accessor, dsc);
            OptionItems[1] = new NGDSCOptions(Resources.DSCOptionDSC, dsc.Accessor);
            OptionItems[2] = new NGDSCOptions(Resources.DSCOptionCooler, dsc.Accessor);
            if ( dsc.Accessor.IsAutoSamplerConnected)
            {
                OptionItems[3] = new NGDSCOptions(Resources.DSCOptionAutoSampler, dsc.Accessor);
            }

            OptionItems[4] = new OptionDSCStandards(dsc);
            OptionItems[5] = new OptionCpStandards(dsc);
        }

        public IOptionSubForm[] OptionItems { get; set; }

        public string Title
        {
            get { return Resources.DSCOptionsTitle; }
        }

    }
}
