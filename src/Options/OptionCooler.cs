/*
 * Options page for cooler preferences: cooler type, auto-fill with its percentage, leaving the
 * cooler on between runs, and secondary purge. Each is bound through InstPreferencesDataLink to an
 * instrument preference field. The page sits inside a parent panel or opens standalone, and it
 * loads the fields on Load. It tracks edits through Modified and writes them back in
 * SaveDataChanges only when online and the instrument is Idle or Calibrating. The auto-fill
 * percentage box is enabled only while the auto-fill checkbox is ticked.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using CalroVex.Utils;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.XmlRpc;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    /// <summary>
    /// options dialog
    /// </summary>
    public sealed partial class OptionCooler : Form, IOptionsPanel
    {
        private readonly iiAccessor accessor;


        public bool Modified { get; set; }


        public OptionCooler(Control parent, iiAccessor accessor)
        {
            this.accessor = accessor;

            // A ThermalOptionBasePanel parent is told about this page before the controls are
            // built.
            if(parent is ThermalOptionBasePanel)
                (parent as ThermalOptionBasePanel).DerivedOptionPanel = this;

            this.ParentControl = parent;

            InitializeComponent();

            if(parent != null)
            {
                // embedding form into Options Box
                this.SetTopLevel(false);
                // WinForms refuses to add a top-level Form to another control, so
                // SetTopLevel(false) must come first.
                parent.Controls.Add(this);
                this.FormBorderStyle = FormBorderStyle.None;
            }
            else
            {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            }

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);


            this.Visible = true;
        }

        private void InitialDataLinks()
        {
            if(accessor.Startup.InstOffline && accessor.InstrumentPreferences == null)
            {
                // When offline with no preferences object yet, one is built from
                // Helpers.CloneObjectBin of the offline preferences.
                accessor.InstrumentPreferences = accessor.CreateTypedExperimentObject("Preferences", new object[] { accessor.Startup.InstOffline, Helpers.CloneObjectBin(accessor.OfflineInstrumentPreferences) });
            }
            // get data from instrument
            if(accessor.InstrumentPreferences != null)
            {               
                // No exception handling here, so a data link failure leaves the Load handler.
                InstPreferencesDataLink.GetAllDataFromAccessor(this.accessor, this.accessor.InstrumentPreferences, true);
            }
        }

        #region Events Handlers

        /// <summary>
        /// Keeps the percentage box usable only while auto-fill is ticked, and marks the page
        /// changed.
        /// </summary>
        private void OnCheckLNCSAutoFill(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if(chk != null)
            {
                txtAutoFillTemp.Enabled = chk.Checked;
            }
            this.Modified = true;
        }

        // form Load event handler
        private void OnFormLoad(object sender, EventArgs e)
        {
            this.InitialDataLinks();
            // CheckedChanged fires only when the loaded value differs from the current one, so the
            // text box state is set directly from the loaded checkbox.
            this.txtAutoFillTemp.Enabled = this.chkLNCSAutoFill.Checked;

            // Clears the flag that loading set through the change handlers.
            this.Modified = false;
        }

        [Localizable(false)]
        public static string panelName = "NGDSCOptionsCooler";

        public string PanelName
        {
            get { return panelName; }
        }

        public Control ParentControl { get; set; }

        #endregion

        #region OptionsControlPanel members

        public bool SaveDataChanges(bool allPanelsBeforeSucceeded)
        {
            bool retVal = true;

            // if instrument online save data
            if(!accessor.Startup.InstOffline && Modified)
            {
                // In any other state a warning is shown, Modified stays true and true is still
                // returned.
                if(!accessor.Startup.InstrumentState.Equals(ProcedureState.Idle)
                        && !accessor.Startup.InstrumentState.Equals(ProcedureState.Calibrating))
                {
                    TAMessageBox.Show(MainApp.App.MainForm, Resources.NotAllowedAccessToInstrument, Resources.CannotSaveChangeToInstrumentWhileNotIdle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    retVal = InstPreferencesDataLink.ValidateAndSaveAllControls();
                    // A failed validation or save leaves Modified true, so a later save call tries
                    // again.
                    this.Modified = !retVal;
                }
            }

            return retVal;
        }

        #endregion

        #region detect the changes in the form

        // the options have changed
        private void ControlValueChanged(object sender, EventArgs e)
        {
            // Shared by the percentage box, two checkboxes and the cooler combo box.
            this.Modified = true;
        }

        #endregion
    }
}
