/*
 * A document tab for verification, showing a header control and a flow layout panel whose layout
 * comes from the form's resources, titled with the calibration tab name. The constructor links the
 * tab to its settings object when that object is a VerificationViewSettings, builds the controls,
 * and subscribes to the instrument's run-state changes. Those changes are handed to the UI thread
 * before they are handled. Whenever the tab becomes visible it publishes its document's file name
 * as the shared active document name. SpecialDispose undoes the instrument subscription and the
 * settings link, so it must run once the tab is no longer used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TA.Ranger.Utils;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.Variables;
using CalroVex.InstrumentGeneralUI;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommonUI.Widgets;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalResources;
using CalroVex.ThermalResources.Controls;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalInstruments.NGDSC.Controls;
using CalroVex.ThermalInstruments.NGDSC.CalibrationVariables;
using TAUtils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    public class VerificationTab : DocTabBase
    {
        #region Data
        private readonly VerificationViewSettings viewSettings;
        private FlowLayoutPanel flowLayoutPanel1;
        private TriosHeaderControl triosHeaderControl1;
        #endregion

        #region Constructor

        public VerificationTab(IAppDoc doc, IAppViewSettings settings)
            : base(doc, settings)            
        {
            Title = Resources.CalibrationTabName;

            // The `as` cast yields null for any other settings type, in which case no view link is
            // made and SpecialDispose skips the unlink.
            viewSettings = settings as VerificationViewSettings;

            if (viewSettings != null)
                viewSettings.ConnectView(this);

            InitializeComponent();
            ShowOrHideSections();
            ConnectEvents();

            // Only the change to visible is acted on, so hiding a tab leaves the last published
            // name in place.
            VisibleChanged += VerificationTab_VisibleChanged;
        }


        /// <summary>
        /// Update the name of the current Document
        /// </summary>
        void VerificationTab_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                DocTabBase tabDoc = sender as DocTabBase;
                if (tabDoc != null)
                {
                    // ActiveDocumentName is static, so whichever tab was shown last wins; the
                    // direct cast requires the tab's document to implement IAppDocMain.
                    ThermalCalibrationBaseDoc.ActiveDocumentName = ((IAppDocMain)tabDoc.Doc).FileName;
                }
            }
        }
        #endregion

        #region Internal Methods

        private void VariablePreferences_PreferenceChanged(object sender, VariablePreferenceEventArgs e)
        {
            RefreshPageValues();
        }

        private void RefreshPageValues()
        {
        }

        private void ConnectEvents()
        {
            // When the application does not hold an instrument, no handler is attached and
            // DisconnectEvents likewise does nothing.
            IHasInstrument instrumentHolder = MainApp.App as IHasInstrument;
            if (instrumentHolder != null)
            {
                // The instrument keeps this tab reachable through the handler until
                // DisconnectEvents removes it.
                instrumentHolder.Instrument.RunStateChanged += Instrument_RunStateChanged;
            }
        }


        private void DisconnectEvents()
        {
            IHasInstrument instrumentHolder = MainApp.App as IHasInstrument;
            if (instrumentHolder != null)
            {
                instrumentHolder.Instrument.RunStateChanged -= Instrument_RunStateChanged;
            }
        }

        /// <summary>
        /// Static factory giving settings of the type the constructor looks for.
        /// </summary>
        public static IAppViewSettings CreateDefaultViewSettings()
        {
            return new VerificationViewSettings();
        }

        public override void RefreshFromSettings()
        {
        }

        void ShowOrHideSections()
        {
        }
        #endregion

        #region Event Handlers
        private delegate void NoParametersDelegate();

        /// <summary>
        /// The instrument may raise this on a non-UI thread; BeginInvoke queues OnRunStateChanged
        /// on the control's thread without blocking the caller.
        /// </summary>
        private void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
            }
            else
            {
                OnRunStateChanged();
            }
        }

        private void OnRunStateChanged()
        {
        }
        #endregion

        private void VerificationTab_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
            }
        }

        /// <summary>
        /// Nothing is released when disposing is false.
        /// </summary>
        public void SpecialDispose(bool disposing)
        {
            if (disposing)
            {
                DisposeForm();
                DisconnectEvents();
                // viewSettings is null if the tab was built with settings that were not
                // VerificationViewSettings.
                viewSettings?.DisconnectView();
            }
        }

        private void DisposeForm()
        {
        }

        /// <summary>
        /// Designer layout; ApplyResources sets size, position and text for each control from the
        /// resources by the given name.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerificationTab));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.triosHeaderControl1 = new TriosHeaderControl();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = Resources.General24;
            this.triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // VerificationTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.triosHeaderControl1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "VerificationTab";
            this.Load += new EventHandler(this.VerificationTab_Load);
            this.ResumeLayout(false);
        }

    }
}
