/*
 * Supplies one page of the NGDSC options dialog, chosen by the option name given at construction.
 * That name picks the header text, the header image and which option class fills the page. The
 * page panel is built on the first OptionForm access and reused after that, and DialogClosed
 * disposes it so the next opening builds a fresh one. Only the information page receives the
 * instrument, while the other pages receive the accessor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.Utils;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    class NGDSCOptions : IOptionSubForm
    {
        /// <summary>
        /// Compared against resource strings to choose the page; the parameterless constructor
        /// leaves it null, which matches none of them.
        /// </summary>
        private readonly string name;
        protected Panel BasePanel;
        protected iiAccessor accessor;
        protected DSCInstrument instrument;

        public NGDSCOptions(string OptionName, iiAccessor accessor, DSCInstrument theInstrument = null)
        {
            this.accessor = accessor;
            name = OptionName;
            instrument = theInstrument;
        }

        public NGDSCOptions()
        {
        }

    #region IOptionSubForm Members

        string IOptionSubForm.ComboListString
        {
            get { return name; }
        }

        void IOptionSubForm.DialogClosed()
        {
            if (BasePanel != null)
            {
                BasePanel.Dispose();
                BasePanel = null;
            }
        }

        string IOptionSubForm.LabelHeader
        {
            get
            {
                if (name == Resources.DSCOptionAutoSampler)
                    return Resources.DSCOptionAutoSamplerText;
                if (name == Resources.DSCOptionCooler)
                    return Resources.DSCOptionCoolerText;
                if (name == Resources.DSCOptionDSC)
                    return Resources.DSCOptionDSCText;
                if (name == Resources.DSCOptionInformation)
                    return Resources.DSCOptionInformationText;
                // A name matching no known page gives an empty header here and a null image in
                // PictureHeader.
                return "";
            }
        }

        Panel IOptionSubForm.OptionForm
        {
            get
            {
                if (BasePanel == null)
                {
                    BasePanel = new ThermalOptionBasePanel();
                    // The created object is not kept and only BasePanel is returned, so whatever
                    // an option class shows has to be placed on the panel passed to it.
                    if (name == Resources.DSCOptionDSC)
                        Activator.CreateInstance(typeof (OptionGlobal), new object[] {BasePanel, accessor});
                    else
                    {
                        if (name == Resources.DSCOptionCooler)
                            Activator.CreateInstance(typeof (OptionCooler), new object[] {BasePanel, accessor});
                        else
                        {
                            if (name == Resources.DSCOptionAutoSampler)
                                Activator.CreateInstance(typeof (OptionAutoSampler), new object[] {BasePanel, accessor});
                            else
                            {
                                // The information page is built from the instrument, so it
                                // receives null when this object was constructed without one.
                                if (name == Resources.DSCOptionInformation)
                                    Activator.CreateInstance(typeof (ThermalGeneral.OptionInformation),
                                        new object[] {BasePanel, instrument});
                                else throw new Exception(Resources.NGDSCOptions_OptionForm_Unknown_option);
                            }
                        }
                    }
                }
                // These sizing settings are reapplied on every access, including when the cached
                // panel is returned.
                BasePanel.AutoSize = true;
                BasePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                return BasePanel;
            }
        }

        Image IOptionSubForm.PictureHeader
        {
            get
            {
                if (name == Resources.DSCOptionAutoSampler)
                    return Resources.AutoSamplerImage;
                if (name == Resources.DSCOptionCooler)
                    return Resources.CoolerImage;
                if (name == Resources.DSCOptionDSC)
                    return Resources.GlobalSettingsImage;
                if (name == Resources.DSCOptionInformation)
                    return Resources.Computer;
                return null;
            }
        }

    #endregion
    }
}
