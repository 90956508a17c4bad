/*
 * Shows and edits the sample information of the selected procedure, such as name, operator,
 * project, notes, pan masses, sizes, pan type and reference pan number, and builds the path the
 * experiment file is saved to. Two TARpcDataLink components connect designer controls to server
 * fields through the field paths set in InitializeComponent: one for SampleInfo fields and one for
 * the TestInfo name. The constructor, OnFormLoad and the visibility handlers subscribe to
 * procedure-status, selected-procedure, accessor-changed and heat-flow events. Those handlers
 * reload data through the links and then call SetFormControlsReadOnly, which decides what is
 * editable. When a load completes, the stored "folder;template" path is split into its two boxes,
 * and ResolveFileName rebuilds the full name and writes it back. DisposeMain removes the
 * subscriptions when the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;

using CalroVex.CommonComponents.General;

using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;

using CalroVex.PublicInterfaces.Guardian;

using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.TAMethodEditor;

using CalroVex.Utils;

using CalroVex.UIComponents;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGDSC
{
    /// <summary>
    /// Implementing ITATableViewEvents lets a table view attach OnTableViewDataChanged through
    /// HookTableViewEvent and forward its save-button clicks to BarButtonClicked.
    /// </summary>
    public class SampleInfoForm : Form, ITATableViewEvents
    {
        /// <summary>
        /// The accessor the form currently reads from. Several handlers replace it with the event
        /// sender, so later calls use the accessor that last raised an event, not necessarily the
        /// one passed to the constructor.
        /// </summary>
        iiAccessor accessor = null;
        /// <summary>
        /// True only during the bulk reload in OnSelectedProcedureChanged. While it is set,
        /// OnTokenEditChanged ignores the TextChanged and Validated events that loading fires, so
        /// the file name is resolved once after the reload instead of once per field.
        /// </summary>
        private bool gettingAllData = false;
        /// <summary>
        /// Snapshot of controls changed by SetLayout. Null or empty means no layout is applied.
        /// SetLayout refuses to run while it holds entries, so ResetLayout must restore and clear
        /// it before a new layout can be applied.
        /// </summary>
        List<ControlObj> orgLayout = null;
        /// <summary>
        /// The reference-pan popup. It is non-null only while the popup is open, which lets a
        /// second click on cmbRefPanInfo close the popup instead of opening another.
        /// </summary>
        ReferencePanForm refPaneForm = null;
        /// <summary>
        /// Only a DSCInstrument supplies the standards lists used by the standard combo box. Any
        /// other instrument type leaves that combo box unfilled.
        /// </summary>
        private readonly IThermalInstrument instrument = null;
        private System.ComponentModel.IContainer components = null;

        #region Constructor =============================================
        /// <summary>
        /// Constructor
        /// </summary>
        public SampleInfoForm(Panel parent, Form mainExpForm, iiAccessor accessor, IThermalInstrument instrument)
        {
            this.accessor = accessor;
            this.instrument = instrument;
            // mainExpForm is only checked for null. No reference to it is kept, and later access
            // to the hosting form goes through ParentForm.
            if (mainExpForm == null)
            {
                throw new ArgumentNullException("mainExpForm");
            }
            InitializeComponent();
            // With a parent panel, the form is embedded as a child control; TopLevel must be false
            // before a Form can be added to a Controls collection. Without a parent panel, it
            // becomes its own resizable window.
            if (parent != null)
            {
                this.TopLevel = false;
                parent.Controls.Add(this);
            }
            else
                this.FormBorderStyle = FormBorderStyle.Sizable;

            // Double buffering and painting everything in WM_PAINT, with a repaint on every
            // resize, keep the embedded form from flickering. SupportsTransparentBackColor permits
            // the transparent expander background set in the designer.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The folder button finds its target box through Tag. buttonPathDialog_Click writes
            // the chosen folder into whatever RichTextBox is stored here.
            buttonPathDialog.Tag = textBoxDefaultPath;
            buttonPathDialog.Click += buttonPathDialog_Click;

            this.textBoxDefaultTemplate.Text = "";

            // Only an instrument accessor listens to procedure status. Each status change re-runs
            // SetFormControlsReadOnly, so editability follows the run state.
            if (accessor.IsInstAccessor())
            {
                //Status is the instance we want.
                TAStringSet procedureStatus = iiAccessor.GetStatusObject("ProcedureStatus") as TAStringSet;
                if (procedureStatus != null)
                {
                    procedureStatus.ValueChanged += new TADataSet<string>.DataSetValueChangedHandler(status_ValueChanged);
                }
            }

            // Unless reading a data file, the form listens to both the instrument and the design
            // accessors. A selection in either view therefore reaches OnSelectedProcedureChanged,
            // which decides whether to follow it.
            if (!accessor.IsDataFileAccessor())
            {
                iiAccessor instTA = iiAccessor.GetInstAccessor(accessor.Startup);
                if (instTA != null)
                    instTA.SelectedProcedureChanged += new iiAccessor.CurSelProcedureChanged(OnSelectedProcedureChanged);

                instTA = iiAccessor.GetDesignAccessor(accessor.Startup);
                if (instTA != null)
                    instTA.SelectedProcedureChanged += new iiAccessor.CurSelProcedureChanged(OnSelectedProcedureChanged);

                // ParentForm is resolved through the panel added above. The accessor-changed
                // subscription is made only if that panel already sits inside an NGExperimentForm
                // when the constructor runs.
                if (this.ParentForm is NGExperimentForm)
                {
                    var expForm = this.ParentForm as NGExperimentForm;
                    expForm.InstAccessorChanged += SampleInfoForm_InstAccessorChanged;
                }
            }


            buttonTokens.Click += buttonTokens_Click;
            // When the current user lacks the file-path permission, the path row, the button row
            // and the path box are all disabled; otherwise their designer state is kept.
            if (MainApp.App.Guardian != null)
            {
                if (!MainApp.App.Guardian.CurrentUser.IsEnabled(SettingConstants.SetFilePathInExperimentFormSettingGuid))
                {
                    flowLayoutPanel2.Enabled = false;
                    flowLayoutPanel1.Enabled = false;
                    textBoxDefaultPath.Enabled = false;
                }
            }
        }

        private void status_ValueChanged(object sender, TADataSet<string>.DataSetValueChangedEventArgs e)
        {
            SetFormControlsReadOnly();
        }

        #endregion

        #region Properties =============================================

        /// <summary>
        /// GUID last applied by OnSelectedProcedureChanged. OnFormLoad and OnFormVisible compare it
        /// with the accessor's selection to catch changes made while the form was not handling
        /// them.
        /// </summary>
        public string procedureGuid { get; private set; }
        public ComboBox CmbStandard
        {
            get { return cmbStandard; }
        }

        /// <summary>
        /// Full save path built by ResolveFileName. UpdateFileNameTextBoxes may instead set it to
        /// the raw stored file path when that value contains no ';'.
        /// </summary>
        public string ResolvedFileName { get; set; }

        #endregion =============================================

        #region Events & Handlers =============================================

        /// <summary>
        /// Reads the selected heat-flow signal by index and shows the pan-mass label, both mass
        /// boxes and their labels only for that one signal. An index outside items yields an empty
        /// signal, which hides them. ckPanMass is set to match, then saved at once.
        /// </summary>
        private void OnPreferedHeatFlowChanged(object sender, TAListSelectChangedEventArgs e)
        {
            // Skipped while hidden. OnFormVisible re-subscribes and calls this again on show, so
            // the controls catch up then.
            if (!Visible)
                return;
            var selectHeatFlow = sender as TAListSet<string>;
            var signal = e.curIndex >= 0 && e.curIndex < selectHeatFlow.items.Length ? selectHeatFlow.items[e.curIndex] : string.Empty;
            bool showTpan = signal == "Signal.DSC.HeatFlowT4P";
            lblPanMass.Visible = showTpan;
            txSamplePanWeight.Visible = lblPanMass.Visible;
            txRefPanWeight.Visible = lblPanMass.Visible;
            lbltxRefPanWeight.Visible = lblPanMass.Visible;
            lbltxSamplePanWeight.Visible = lblPanMass.Visible;
            ckPanMass.Checked = lblPanMass.Visible;
            SampleInfoRpcDataLink.ValidateAndSave(ckPanMass, false);
        }

        /// <summary>
        /// Ignores changes to other procedures and changes made while experiment-view updates are
        /// suppressed. A reference pan number change only re-selects the combo when the value
        /// differs, which avoids saving the same number back. Any other change reloads all sample
        /// info.
        /// </summary>
        private void OnTableViewDataChanged(object sender, ProcedureContentChangedEventArgs e)
        {
            if (e.ProcGuid != accessor.SelectedProcedureGuid || iiAccessor.NoExperimentViewUpdate)
                return;
            // Follows the table view's accessor when it differs from the current one, so the
            // reload below reads from the source of the change.
            if (sender is iiAccessor && accessor != (sender as iiAccessor))
                accessor = sender as iiAccessor;
            if (e.MethodName.EndsWith("SampleInfo.ReferencePanNumber"))
            {
                // NewData is unboxed as int here, so this branch expects the reference pan number
                // to arrive as a boxed int.
                if ((int)e.NewData != cmbRefPanNo.SelectedIndex)
                    SetReferencePanNumber((int)e.NewData);
            }
            else if (accessor != null)
                SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
        }
        void buttonTokens_Click(object sender, EventArgs e)
        {
            // The token dialog edits textBoxDefaultTemplate directly. Its TextChanged event then
            // triggers OnTokenEditChanged, which re-resolves the file name.
            TokenDialog tokenDlg = new TokenDialog(textBoxDefaultTemplate, null);
            tokenDlg.ShowDialog(this);
        }

        void buttonPathDialog_Click(object sender, EventArgs e)
        {
            TAFolderBrowser tfd = new TAFolderBrowser();
            // Only OK acts. The folder is written into the Tag box, and the name is re-resolved so
            // the stored path follows. Cancel leaves everything unchanged.
            DialogResult dr = tfd.ShowDialog();
            switch (dr)
            {
                case DialogResult.OK:
                    {
                        if (sender is Control && (sender as Control).Tag is RichTextBox)
                        {
                            var rt = (sender as Control).Tag as RichTextBox;
                            if (rt != null)
                            {
                                rt.Text = tfd.SelectedDirectory;
                            }
                            ResolveFileName();
                        }
                        break;
                    }
            }
        }

        private void OnPanMassChecked(object sender, EventArgs e)
        {
        }

        private void OnFormShown(object sender, EventArgs e)
        {
            // Loads the current sample info before the first layout pass, so the boxes hold server
            // values when the form appears.
            if (accessor.CurrentSampleInfo != null)
            {
                SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
            }

            // The designer starts the expander expanded, so on first show the height reaches the
            // bottom of panelFileTemplate. For example, Y 300 plus height 80 gives 380. The next
            // line then collapses the expander.
            Size = new Size(Width, controlExpander.ExpandedState ? panelFileTemplate.Location.Y + panelFileTemplate.Height : controlExpander.Location.Y + controlExpander.Height);
            controlExpander.ExpandedState = false;
            // don't allow the user to change filePath, if level is supervisor or lower or PCA now
            if (MainApp.App.Guardian != null && ((IGuardianOverrides)MainApp.App.Guardian).Active && (int)MainApp.App.UserLevel > 4)
                controlExpander.Enabled = false;
            // Data files and forms with no selected procedure are made read-only immediately,
            // without waiting for a status event.
            if (accessor.IsDataFileAccessor() || string.IsNullOrEmpty(accessor.SelectedProcedureGuid)) SetFormControlsReadOnly();
        }

        /// <summary>
        /// called when the Adm server is connected or disConnected
        /// </summary>
        private void SampleInfoForm_InstAccessorChanged(object sender, EventArgs e)
        {
            // A sender that is not an iiAccessor leaves the field null and stops here, before any
            // reload.
            accessor = sender as iiAccessor;
            if (accessor == null)
                return;

            // With no current sequence, the first sequence GUID is selected so CurrentSampleInfo
            // can resolve to something.
            if ((accessor.CurrentSequence == null) && (accessor.sequenceGUIDs.Length > 0))
                accessor.SelectedSequenceGuid = accessor.sequenceGUIDs[0];


            if (accessor.CurrentSampleInfo != null)
            {
                SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
            }
            // With no procedures left, both links are cleared so no values from a previous
            // connection stay visible.
            if (accessor.procedureGUIDs.Length == 0) { SampleInfoRpcDataLink.ClearAllData(); TestInfoRpcDataLink.ClearAllData(); }

            setControlValues();

            SetFormControlsReadOnly();
            if (accessor.InstrumentPreferences != null)
            {
                if (iiAccessor.GetObjectField("SelectHeatFlow", accessor.InstrumentPreferences) is TAListSet<string> selectHeatFlow)
                {
                    // Removing the handler before adding it keeps exactly one subscription,
                    // however often this runs. The direct call then applies the current selection
                    // at once. The same pattern appears in OnSelectedProcedureChanged and
                    // OnFormVisible.
                    selectHeatFlow.SelectionChanged -= OnPreferedHeatFlowChanged;
                    selectHeatFlow.SelectionChanged += OnPreferedHeatFlowChanged;
                    OnPreferedHeatFlowChanged(selectHeatFlow, new TAListSelectChangedEventArgs(-1, selectHeatFlow.selections[0]));
                }
            }
        }

        private void OnSelectedProcedureChanged(object sender, GUIDChangedEventArgs e)
        {
            // when the method is in edit, don't show the procedure 
            Form tMethodForm = Application.OpenForms["TAMethodForm"];
            // Reads EditingMode from the open method form by name. While it is editing, selection
            // events from any accessor other than the current one are dropped.
            bool editing = tMethodForm != null && (bool)iiAccessor.GetObjectProperty("EditingMode", tMethodForm);
            // When the method form is in editing mode, changes from other accessors are ignored.
            if (editing && accessor != (sender as iiAccessor))
                return;

            if (sender is iiAccessor && accessor != (sender as iiAccessor))
                accessor = sender as iiAccessor;
            if (accessor == null)
                return;

            procedureGuid = e.currentGuid;
            // Without a current procedure, the selection is first cleared and then set again, so
            // the second assignment is a change rather than a repeat of the same GUID.
            if (accessor.CurrentProcedure == null)
            {
                accessor.SelectedProcedureGuid = "";
                accessor.SelectedProcedureGuid = procedureGuid;
            }

            // An empty GUID means nothing is selected, so both links are cleared and the form
            // becomes read-only.
            if (String.IsNullOrEmpty(e.currentGuid))
            {
                SampleInfoRpcDataLink.ClearAllData();
                TestInfoRpcDataLink.ClearAllData();
                SetFormControlsReadOnly();
            }
            else
            {
                try
                {
                    // Only when the selection is the first procedure and the insert flag is set,
                    // the procedure is re-fetched once. Clearing the flag first stops later events
                    // from re-fetching again.
                    if ((iiAccessor.GetIndexFromStringArray(accessor.procedureGUIDs, accessor.SelectedProcedureGuid) == 0) && iiAccessor.JustInsertProcedure)
                    {
                        iiAccessor.JustInsertProcedure = false;
                        //refresh the current procedure data;
                        accessor.GetProcedure(accessor.SelectedProcedureGuid, accessor.CurrentSequence, true);
                    }

                    // The reload, the reference-pan refresh and the standard text run with
                    // gettingAllData set. This prevents each field load from resolving the file
                    // name; the name is resolved once after the flag is reset.
                    gettingAllData = true;

                    SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
                    // Replays the reference-pan handler, so pan type, reference size and mass are
                    // refreshed for the reference pan number just loaded.
                    OnRefPanNumberSelectionChangeCommitted(cmbRefPanNo, EventArgs.Empty);
                    cmbStandard.Text = accessor.GetInstString(C_SampleInfo_Name.Text);
                    gettingAllData = false;
                    ResolveFileName();//also updates instrument file name
                }
                catch (Exception ex)
                {
                    // The flag is reset here too; otherwise later edits would never resolve the
                    // file name again. The error is reported without a dialog.
                    gettingAllData = false;
                    MainAppNotify.NotifyNoDialog(CalroVex.PublicInterfaces.Utils.Enums.NotificationLevel.NetworkOperationError, (ushort)Misc.TAError.NetworkOperationErrorCode.NetworkConnectTimeout,
                        ThermalResources.Properties.Resources.SampleInfoForm_OnSelectedProcedureChanged_OnSelectedProcedureChanged_function_threw_exception__ + ex.Message, ex);
                }

                if (accessor.InstrumentPreferences != null)
                {
                    if (iiAccessor.GetObjectField("SelectHeatFlow", accessor.InstrumentPreferences) is TAListSet<string> selectHeatFlow)
                    {
                        selectHeatFlow.SelectionChanged -= OnPreferedHeatFlowChanged;
                        selectHeatFlow.SelectionChanged += OnPreferedHeatFlowChanged;
                        OnPreferedHeatFlowChanged(selectHeatFlow, new TAListSelectChangedEventArgs(-1, selectHeatFlow.selections[0]));
                    }
                }

                // Lets the hosting experiment form refresh its run-state display for the new
                // procedure.
                var expForm = this.ParentForm as NGExperimentForm;
                if (expForm != null)
                {
                    expForm.RunStateChanged();
                }
                SetFormControlsReadOnly();
            }
        }
        private void OnButtonBrowseDataFile(object sender, EventArgs e)
        {
            // CheckFileExists is false, so a new file name can be typed. The chosen full path
            // replaces the path box text.
            OpenFileDialog ofd = new OpenFileDialog
            {
                Filter = ThermalResources.Properties.Resources.DatafileOpenFilterString,
                InitialDirectory = textBoxDefaultPath.Text,
                FileName = "",
                Title = ThermalResources.Properties.Resources.PleaseSelectOrEnterFileNameToSave,
                CheckFileExists = false
            };
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                textBoxDefaultPath.Text = ofd.FileName;
                // An editable box receives focus so the value can be adjusted and validated there.
                // A read-only box is saved at once instead.
                if( !textBoxDefaultPath.ReadOnly)
                  textBoxDefaultPath.Focus();
                else
                    SampleInfoRpcDataLink.ValidateAndSave(textBoxDefaultPath, false);
            }
        }

        private void OnClickPanMassCheckBox(object sender, EventArgs e)
        {
            SampleInfoRpcDataLink.ValidateAndSave(sender as Control, false);
        }
        private void OnReferanceInfoModified(object sender, EventArgs e)
        {
            // Compares pan type, reference mass and reference size with the stored entry for the
            // current reference pan number, and updates the entry where they differ. Only when
            // something changed and a table view is linked are the settings written back and
            // copied to every procedure of that sequence.
            bool valueModified = false;
            var panTypeObj = SampleInfoRpcDataLink.GetControlDataObject(cbPanType) as TAListSet<string>;
            var senderControl = sender as Control;
            if (senderControl != null && senderControl.Name == "cbPanType")
            {
                if (panTypeObj != null && panTypeObj.selections[0] != cbPanType.SelectedIndex)
                {
                    panTypeObj.selections[0] = cbPanType.SelectedIndex;
                    valueModified = true;

                }
            }

            var refSettings = iiAccessor.GetReferenceSettings(accessor);
            // The combo text is used directly as an array index; for example, "2" selects
            // Array[2]. This conversion is outside the try, so only the mass and size parsing
            // below is covered by the FormatException handler.
            int refPanNo = Convert.ToInt32(cmbRefPanNo.Text);
            ReferenceData currentRefInfo = refSettings.Array[refPanNo];
            try
            {
                // A FormatException from either parse skips the remaining numeric comparisons, but
                // the pan-type check below still runs.
                if (!currentRefInfo.ReferencePanMass.Equals(Convert.ToDouble(txRefPanWeight.Text)))
                {
                    currentRefInfo.ReferencePanMass = Convert.ToDouble(txRefPanWeight.Text);
                    valueModified = true;
                }

                if (!currentRefInfo.ReferenceSize.Equals(Convert.ToDouble(txRefSize.Text)))
                {
                    currentRefInfo.ReferenceSize = Convert.ToDouble(txRefSize.Text);
                    valueModified = true;
                }
            }
            catch (FormatException)
            {
                //do nothing
            }
            // Pan type is copied only for a single selection whose index lies inside items.
            if (panTypeObj != null && panTypeObj.selections.Length == 1 && panTypeObj.selections[0] < panTypeObj.items.Length
                && currentRefInfo.PanType != panTypeObj.items[panTypeObj.selections[0]])
            {
                currentRefInfo.PanType = panTypeObj.items[panTypeObj.selections[0]];
                valueModified = true;
            }

            if (valueModified && accessor.LinkedTableView != null)
            {
                iiAccessor.SetReferenceSettings(refSettings, accessor);
                iiAccessor.setPanRefToAllProcedures(currentRefInfo, accessor, accessor.LinkedTableView.SequenceGuid);
            }

            // Always ends by re-saving the reference mass through OnPanMassChanged, whether or not
            // anything changed.
            OnPanMassChanged(sender, e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Clearing the path makes ResolveFileName fall back to the "savepath" preference.
            // UpdateFileNameTextBoxes then re-applies the stored file path to the boxes.
            textBoxDefaultPath.Text = "";
            ResolveFileName();
            UpdateFileNameTextBoxes();
        }

        private void OnSetServerDataCompleted(object sender, EventArgs e)
        {
            // Announces that the selected procedure's content changed, so other views listening to
            // the accessor can reload it.
            accessor.InformProcedureContentChanged(this, "",
                                                   accessor.SelectedSequenceGuid,
                                                   accessor.SelectedProcedureGuid, null);
        }
        private void OnExpanderFileNameChanged(object sender, EventArgs e)
        {
            // The file template panel is shown only while the expander is expanded.
            panelFileTemplate.Visible = controlExpander.ExpandedState;
        }

        #endregion =============================================

        #region ITATableViewEvents ================================================
        public void HookTableViewEvent(TATableViewForm tableView)
        {
            // Null table views are ignored. Hook and unhook must be called with the same view so
            // the handler is not left attached.
            if (tableView != null)
                tableView.TableViewDataChanged += OnTableViewDataChanged;
        }

        public void UnhookTableViewEvent(TATableViewForm tableView)
        {
            if (tableView != null)
                tableView.TableViewDataChanged -= OnTableViewDataChanged;
        }
        #endregion ================================================

        private void OnRefSizeOrWeightValidated(object sender, EventArgs e)
        {
        }

        private void OnFormVisible(object sender, EventArgs e)
        {
            // Runs only on becoming visible. Every step below brings a form that missed events
            // while hidden up to date.
            if (!Visible)
                return;

            // after pasting, need re-positioning the selection
            if (accessor.procedureGUIDs.Length == 0)
            {
                SetFormControlsReadOnly();
            }
            else
            {
                // A missing or stale selection falls back to the first procedure. For example, an
                // empty GUID, or one whose index in procedureGUIDs is -1, becomes
                // procedureGUIDs[0].
                if (accessor.SelectedProcedureGuid == "" ||
                    iiAccessor.GetIndexFromStringArray(accessor.procedureGUIDs, accessor.SelectedProcedureGuid) < 0)
                    accessor.SelectedProcedureGuid = accessor.procedureGUIDs[0];


                // If the selection moved while the form was hidden, the procedure change is
                // replayed and the XML layout reapplied.
                if (procedureGuid != accessor.SelectedProcedureGuid)
                {
                    OnSelectedProcedureChanged(accessor, new GUIDChangedEventArgs(procedureGuid, accessor.SelectedProcedureGuid));
                    SetLayout();
                }
                if (String.IsNullOrEmpty(ResolvedFileName))
                    ResolveFileName();
                // Only an instrument accessor's heat-flow preference drives the pan-mass controls
                // here. Re-subscribing replaces the update skipped while the form was hidden.
                if (accessor.IsInstAccessor() && accessor.InstrumentPreferences != null)
                {
                    if (iiAccessor.GetObjectField("SelectHeatFlow", accessor.InstrumentPreferences) is TAListSet<string> selectHeatFlow)
                    {
                        selectHeatFlow.SelectionChanged -= OnPreferedHeatFlowChanged;
                        selectHeatFlow.SelectionChanged += OnPreferedHeatFlowChanged;
                        OnPreferedHeatFlowChanged(selectHeatFlow, new TAListSelectChangedEventArgs(-1, selectHeatFlow.selections[0]));
                    }
                }
                controlExpander.ExpandedState = false;
            }
        }
        public void OnRefPanNumberSelectionChangeCommitted(object sender, EventArgs e)
        {
            // Text that is not a number, or a number above 5, returns before anything is saved or
            // redrawn.
            int refPanNo;
            if (!int.TryParse(cmbRefPanNo.Text, out refPanNo))
            {
                return;
            }
            if (refPanNo > 5)
                return;
            // A data file only refreshes the controls from stored values. Nothing is written back.
            if (accessor.IsDataFileAccessor())
            // Reading from the Data File only
            {
                setControlValues();
            }
            else
            {
                // Saves the chosen number first, then copies that reference pan's stored pan type,
                // size and mass into the boxes, saving each one.
                SampleInfoRpcDataLink.ValidateAndSave(cmbRefPanNo, false);
                var refPanInfoArray = iiAccessor.GetReferncePanInfoArray(accessor);
                ReferenceData currentRefPanInfoData = refPanInfoArray[refPanNo];
                // The entry's own number must match its array index, and sample info must exist;
                // otherwise the boxes keep their values.
                if ((currentRefPanInfoData.ReferencePanNumber == refPanNo) && (accessor.CurrentSampleInfo != null))
                    {
                        var controlInfo = SampleInfoRpcDataLink.GetControlDataObject(cbPanType) as TAListSet<string>;
                        if (controlInfo != null)
                        {
                            // SetSingleSelection returns the index of the stored pan type, which
                            // becomes the combo selection.
                            cbPanType.SelectedIndex = controlInfo.SetSingleSelection(currentRefPanInfoData.PanType);
                        }
                        SampleInfoRpcDataLink.ValidateAndSave(cbPanType, false);

                        txRefSize.Text = currentRefPanInfoData.ReferenceSize.ToString(CultureInfo.CurrentCulture);
                        SampleInfoRpcDataLink.ValidateAndSave(txRefSize, false);
                        // Because && binds tighter than ||, this reads as (autosampler enabled and
                        // instrument accessor) or design accessor. The mass box is refreshed only
                        // in those cases, but it is saved in all of them.
                        if (accessor.IsASEnabled && accessor.IsInstAccessor() || accessor.IsDesignAccessor())
                        {
                            txRefPanWeight.Text = currentRefPanInfoData.ReferencePanMass.ToString(CultureInfo.CurrentCulture);
                        }
                        SampleInfoRpcDataLink.ValidateAndSave(txRefPanWeight, false);
                    }
                }

                // The info combo text and the read-only state are refreshed after every accepted
                // number, including the data-file path.
                SetRefPanInfoText();
                SetFormControlsReadOnly();
            
        }

        private void OnTokenEditChanged(object sender, EventArgs e)
        {
            // Suppressed during the bulk reload in OnSelectedProcedureChanged, which resolves the
            // name itself afterwards.
            if (gettingAllData)
                return;
            ResolveFileName();
        }
        /// <summary>
        /// After SampleInfo loads, the same procedure's TestInfo is loaded. The stored file path is
        /// then split into folder and template, and the name is resolved again.
        /// </summary>
        private void SampleInfoRpcDataLink_GetServerDataCompleted(object sender, EventArgs e)
        {
            // The material box shows the same procedure's TestInfo.Name.
            TestInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentTestInfo, true);
            UpdateFileNameTextBoxes();
            bool pathEnabled = textBoxDefaultPath.Enabled;
            // The path box is disabled while its text is replaced, and its previous Enabled state
            // is restored afterwards.
            textBoxDefaultPath.Enabled = false;
            if (!String.IsNullOrEmpty(textBoxInstrumentFilePath.Text))
            {
                // For example, "c:\data;<samplename>" gives the folder "c:\data" and the template
                // "<SAMPLENAME>"; only the template is upper-cased. An empty stored value clears
                // both boxes.
                var toks = textBoxInstrumentFilePath.Text.Split(';');
                textBoxDefaultPath.Text = toks[0];
                if (toks.Length > 1)
                    textBoxDefaultTemplate.Text = toks[1].ToUpper();
            }
            else
            {
                textBoxDefaultTemplate.Text = "";
                textBoxDefaultPath.Text = "";
            }
            textBoxDefaultPath.Enabled = pathEnabled;
            ResolveFileName();
        }
        public void cmbStandard_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var cb = sender as ComboBox;
            if (cb == null || cb.SelectedIndex < 0)
                return;

            // The test type picks which standards list applies. Temperature, KCell and VerifyTemp
            // use one list; heat capacity types use the other.
            string testType = iiAccessor.GetObjectProperty("_TestType", accessor.CurrentTestInfo) as string;

            string[] items = null;
            var instrumentDSC = instrument as DSCInstrument;
            if (instrumentDSC != null)
            {
                // If the link's cached name result belongs to a different sample info object, the
                // name is re-read before it is changed.
                if (!accessor.CurrentSampleInfo.Equals(SampleInfoRpcDataLink.ControlInfoDic[C_SampleInfo_Name].RpcMethodResult))
                    SampleInfoRpcDataLink.GetDataFromAccessor(accessor, accessor.CurrentSampleInfo, C_SampleInfo_Name, false, true);

                if (testType == "DSC.CalibrationTypes.Temperature" || testType == "DSC.CalibrationTypes.KCell" || testType=="DSC.StandardTypes.VerifyTemp")
                {
                    // The array is one slot longer than the dictionary, and CopyTo fills from
                    // index 0, so the last slot stays null.
                    items = new string[instrumentDSC.Standards.StandardsDic.Count + 1];
                    instrumentDSC.Standards.StandardsDic.Keys.CopyTo(items,0);
                }
                else if (testType == "DSC.CalibrationTypes.StdHeatCapacity" || testType == "DSC.ModulatedTypes.RevHeatCapacity" )
                {
                    items = new string[instrumentDSC.HeatCapacityStandards.StandardsDic.Count + 1];
                    instrumentDSC.HeatCapacityStandards.StandardsDic.Keys.CopyTo(items, 0);
                }

            }
            // Picking the setup entry does not change the name. The previous standard is
            // re-selected, and the options dialog for the matching list opens.
            if (cb.SelectedIndex >= 0 && cb.Items[cb.SelectedIndex] as string == ThermalResources.Properties.Resources.SetupStandards)
            {
                cb.Text = C_SampleInfo_Name.Text;
                cb.SelectedIndex = cb.FindStringExact(accessor.GetInstString(C_SampleInfo_Name.Text));
                if (testType == "DSC.CalibrationTypes.Temperature" || testType == "DSC.CalibrationTypes.KCell" || testType == "DSC.StandardTypes.VerifyTemp")
                {
                    iiAccessor.ShowOptionsDialog("OptionDSCStandards");
                }
                else if (testType == "DSC.CalibrationTypes.StdHeatCapacity" || testType == "DSC.ModulatedTypes.RevHeatCapacity")
                {
                    iiAccessor.ShowOptionsDialog("OptionCpStandards");
                }
            }
            else
            {
                if (items != null && items.Length > cb.SelectedIndex)
                {
                    iiAccessor.SetObjectProperty("value", C_SampleInfo_Name.Tag, items[cb.SelectedIndex]);
                    C_SampleInfo_Name.Text = items[cb.SelectedIndex];
                }
                iiAccessor.SetObjectProperty("value", C_SampleInfo_Name.Tag, "");   // once tag is set(Standard field data object)
                SampleInfoRpcDataLink.ValidateAndSave(C_SampleInfo_Name, false);
            }
        }
        /// <summary>
        /// Refills the list just before it opens, so standards edited in the options dialog appear.
        /// Non-DSC instruments leave it untouched.
        /// </summary>
        public void cmbStandard_DropDown(object sender, EventArgs e)
        {
            if (instrument != null)
            {
                DSCInstrument instrumentDSC = instrument as DSCInstrument;
                if (instrumentDSC == null)
                {
                    return;
                }

                string testType = iiAccessor.GetObjectProperty("_TestType", accessor.CurrentTestInfo) as string;
                if (testType == "DSC.CalibrationTypes.Temperature"|| testType == "DSC.CalibrationTypes.KCell" || testType=="DSC.StandardTypes.VerifyTemp")
                {
                    instrumentDSC.Standards.FillStandardsComboBox(cmbStandard);
                    cmbStandard.Text = accessor.GetInstString(C_SampleInfo_Name.Text);
                }
                else if (testType == "DSC.CalibrationTypes.StdHeatCapacity" || testType == "DSC.ModulatedTypes.RevHeatCapacity" )
                {
                    instrumentDSC.HeatCapacityStandards.FillStandardsComboBox(cmbStandard);
                    cmbStandard.Text = accessor.GetInstString(C_SampleInfo_Name.Text);
                }
            }
        }
        #region Dispose and Component Designer generated code ===================

        private void DisposeMain(bool disposing)
        {
            // Removes each subscription made by the constructor, OnFormLoad and the heat-flow
            // hookups, and detaches the sample link from this form.
            if (disposing)
            {
                SampleInfoRpcDataLink.ParentForm = null;
                TAStringSet procedureStatus = iiAccessor.GetStatusObject("ProcedureStatus") as TAStringSet;
                if (procedureStatus != null)
                    procedureStatus.ValueChanged -= status_ValueChanged;
                TABoolSet asStatus = iiAccessor.GetStatusObject("AutoSamplerDeviceEnable") as TABoolSet;
                if (asStatus != null)
                    asStatus.ValueChanged -= asStatus_ValueChanged;
                // Mirrors the constructor: only non-data-file accessors were subscribed. The
                // instrument and design accessors are looked up again through Startup.
                if (accessor != null && !accessor.IsDataFileAccessor())
                {
                    TAListSet<string> curPanHeatFlow = accessor.InstrumentPreferences != null ? iiAccessor.GetObjectField("SelectHeatFlow", accessor.InstrumentPreferences) as TAListSet<string> : null;
                    if (curPanHeatFlow != null)
                        curPanHeatFlow.SelectionChanged -= OnPreferedHeatFlowChanged;
                    iiAccessor instTA = iiAccessor.GetInstAccessor(accessor.Startup);
                    if (instTA != null)
                    {
                        instTA.SelectedProcedureChanged -= OnSelectedProcedureChanged;
                      
                    }

                    instTA = iiAccessor.GetDesignAccessor(accessor.Startup);
                    if (instTA != null)
                    {
                        instTA.SelectedProcedureChanged -= OnSelectedProcedureChanged;
                    }


                    // The accessor-changed handler is removed only if the form is still inside an
                    // NGExperimentForm at disposal.
                    if(this.ParentForm!=null)
                    {
                        var expForm = this.ParentForm as NGExperimentForm;
                        if (expForm != null)
                        {
                            expForm.InstAccessorChanged -= SampleInfoForm_InstAccessorChanged;
                        }
                    }
                }
            }
        }

        #endregion DisposeMain

        /// <summary>
        /// This  function is referenced (via ITATableViewEvents) by the TATableViewForm. It is to resolve
        /// the click of the save button to parent dialog (which this module is designed to go in)
        /// </summary>
        /// <param name="buttonIndex">0</param>
        public void BarButtonClicked(int buttonIndex)
        {
            // Only index 0 acts; it pushes the linked values back into the controls and reapplies
            // the layout.
            if (buttonIndex == 0)
            {
                setControlValues();
            }
        }
        private void SampleInfoRpcDataLink_SetServerDataCompleted(object sender, EventArgs e)
        {
            // Runs after the sample link saves, so listeners reload the changed procedure.
            accessor.InformProcedureContentChanged(this, "", accessor.SelectedSequenceGuid, accessor.SelectedProcedureGuid, null);
        }
        private void refPaneForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (refPaneForm == null)
                return;
            // The selected row index becomes the reference pan number. No selection gives -1,
            // which clears the combo selection without committing a number.
            var rowIndex = refPaneForm.DataGridView1.SelectedRows.Count == 0 ? -1 : refPaneForm.DataGridView1.SelectedRows[0].Index;
            SetReferencePanNumber(rowIndex);
            // The handler is removed before Close, so this method does not run again for the same
            // popup, and the field is cleared for the next open.
            refPaneForm.FormClosed -= refPaneForm_FormClosed;
            refPaneForm.Close();
            refPaneForm = null;
        }
        private void OnPanMassChanged(object sender, EventArgs e)
        {
            // Only an instrument accessor without the autosampler saves the reference mass here.
            // This handler also runs for sample-mass validation, and in that case too it saves the
            // reference mass.
            if (!accessor.IsASEnabled && accessor.IsInstAccessor())
            {
                SampleInfoRpcDataLink.ValidateAndSave(txRefPanWeight, true);
            }
        }
        private void cmbRefPanInfo_MouseClick(object sender, MouseEventArgs e)
        {
            // Without sample info, the popup is not offered.
            if (accessor.CurrentSampleInfo == null)
                return;

            var ctrl = sender as ComboBox;
            if (ctrl != null)
            {
                // Opens the popup just below the combo, converted to screen coordinates. A click
                // while it is open closes it and collapses the combo's own list instead.
                var loc = new Point(ctrl.Location.X, ctrl.Location.Y + ctrl.Height);
                if (refPaneForm != null)
                {
                    refPaneForm.FormClosed -= refPaneForm_FormClosed;
                    refPaneForm.Close();
                    refPaneForm = null;
                    cmbRefPanInfo.DroppedDown = false;
                    return;
                }
                refPaneForm = new ReferencePanForm(accessor, PointToScreen(loc), ParentForm);
            }
            refPaneForm.FormClosed += refPaneForm_FormClosed;
            refPaneForm.Show();
        }

        #region Private Methods ==========================================================================

        private void setControlValues()
        {
            // The layout is reset before values are pushed and reapplied afterwards, so the XML
            // layout always starts from the designer positions.
            ResetLayout();
            SampleInfoRpcDataLink.SetControlValues();
            SetLayout();
            // Without a selected procedure or sequence, the parent label is emptied. Otherwise it
            // shows the data-file text, or the run number with a suffix: design for non-instrument
            // accessors, running queue for the "ExperimentQueue" sequence, and incomplete
            // otherwise.
            if (string.IsNullOrEmpty(accessor.SelectedProcedureGuid) || string.IsNullOrEmpty(accessor.SelectedSequenceGuid))
            {
                var expForm = this.ParentForm as NGExperimentForm;
                if (expForm != null)
                {
                    expForm.lblNamespace.Text = "";
                }
            } 
            else
            {
                string incompleteString = !accessor.IsInstAccessor() ? ThermalResources.Properties.Resources.Design :
                  accessor.SelectedSequenceGuid == "ExperimentQueue" ? ThermalResources.Properties.Resources.RunningQueue : ThermalResources.Properties.Resources.StringIncomplete;
                var expForm = this.ParentForm as NGExperimentForm;
                if (expForm != null)
                {
                    expForm.lblNamespace.Text = accessor.IsDataFileAccessor()
                        ? ThermalResources.Properties.Resources.StringDataFile
                        : string.Format(ThermalResources.Properties.Resources.StringFormatRunNumber, iiAccessor.GetRunNoByProcGuid(accessor, accessor.SelectedProcedureGuid), incompleteString);
                }
            }
            // Rebuilds the info combo entry from the number and pan type just loaded.
            SetRefPanInfoText();
        }
        /// <summary>
        /// Resets the position and size of the controls to the standard type (and remove the Observer)
        /// </summary>
        public void ResetLayout()
        {
            if (orgLayout == null || orgLayout.Count == 0)
                return;

            // Restores text, location, size, visibility and TextBox read-only state.
            // Controls[name] searches only the form's direct children, so controls nested in
            // panels are never matched.
            foreach (var ctl in orgLayout)
            {
                var ctrlName = ctl.Name;
                var cc = this.Controls[ctrlName];
                if (cc != null)
                {
                    cc.Text = ctl.Text;
                    cc.Location = ctl.Location;
                    cc.Size = ctl.Size;
                    cc.Visible = ctl.Visible;
                    if (cc is TextBox)
                        (cc as TextBox).ReadOnly = ctl.ReadOnly;
                }
            }
            // Clearing the snapshot lets SetLayout apply a new layout next time.
            orgLayout.Clear();
        }
        /// <summary>
        /// If any field in current sample info is a XML string, move them to the right position (based on XML data)
        /// </summary>
        public void SetLayout()
        {
            // Hidden forms, and forms whose layout is already applied, are skipped. Once past this
            // check, orgLayout becomes an empty list even when no layout data exists.
            if (!Visible || orgLayout != null && orgLayout.Count > 0)
                return;
            orgLayout = new List<ControlObj>();

            if (accessor.CurrentSampleInfo == null)
                return;

            var layout = iiAccessor.GetObjectField("Layout", accessor.CurrentSampleInfo) as TAStringSet;
            if (layout == null)
                return;

            string strLayout = layout.value;
            if (string.IsNullOrEmpty(strLayout))
                return;

            // The Layout field holds XML for a list of ControlObj. Each named control found on the
            // form is snapshotted first, then only its visibility and read-only state are changed.
            var layoutObj = iiAccessor.DeserializeXmlStringToObject(typeof(List<ControlObj>), strLayout, accessor.Startup.InstType, accessor.IsDataFileAccessor()) as List<ControlObj>;
            if (layoutObj == null)
                return;

            foreach (var nameObj in layoutObj)
            {
                var ctrlName = nameObj.Name;
                var cc = this.Controls[ctrlName];
                if (cc != null)
                {
                    orgLayout.Add(new ControlObj(cc, toolTip1));
                    cc.Visible = nameObj.Visible;
                    if (cc is TextBox)
                        (cc as TextBox).ReadOnly = nameObj.ReadOnly;
                }
            }
        }
        private void OnFormLoad(object sender, EventArgs e)
        {
            UpdateFileNameTextBoxes();
            // Replays a procedure change if the selection moved between construction and load.
            if (!String.IsNullOrEmpty(procedureGuid) && procedureGuid != accessor.SelectedProcedureGuid)
            {
                OnSelectedProcedureChanged(accessor, new GUIDChangedEventArgs(procedureGuid, accessor.SelectedProcedureGuid));
                SetLayout();
            }

            var asStatus = iiAccessor.GetStatusObject("AutoSamplerDeviceEnable") as TABoolSet;
            if (asStatus != null)
            {
                // The autosampler status hook is made only for live accessors, and DisposeMain
                // removes it.
                if (!accessor.IsDataFileAccessor())
                {
                    asStatus.ValueChanged += asStatus_ValueChanged;
                }
            }
        }
        private void asStatus_ValueChanged(object sender, TABoolSet.DataSetValueChangedEventArgs e)
        {
            SetFormControlsReadOnly();
        }

        private void UpdateFileNameTextBoxes()
        {
            // Blank values leave the boxes as they are. A value without ';' is taken as a complete
            // file name and locks both boxes. Otherwise, for example, "d:\runs;<date>" fills the
            // path "d:\runs" and the template "<date>" and unlocks them.
            if (!String.IsNullOrEmpty(textBoxInstrumentFilePath.Text.Trim()))
            {
                if (!textBoxInstrumentFilePath.Text.Contains(";"))
                {
                    ResolvedFileName = textBoxInstrumentFilePath.Text;
                    textBoxDefaultPath.Enabled = false;
                    textBoxDefaultTemplate.Enabled = false;
                }
                else
                {
                    var toks = textBoxInstrumentFilePath.Text.Split(';');
                    textBoxDefaultPath.Text = toks[0];
                    if (toks.Length > 1)
                        textBoxDefaultTemplate.Text = toks[1];
                    textBoxDefaultPath.Enabled = true;
                    textBoxDefaultTemplate.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Creates the file name from the text boxes, template and masks that DViewXP uses.
        /// Sets the expander text to the file name.
        /// </summary>
        public void ResolveFileName()
        {

            // Needs sample info; otherwise nothing changes. The folder comes from the path box or,
            // if that is empty, from the "savepath" preference, and it always ends with a
            // backslash.
            if (accessor.CurrentSampleInfo != null)
            {
                IDocViewApp docViewApp = MainApp.App as IDocViewApp;
                if (docViewApp != null)
                {
                    ResolvedFileName = !string.IsNullOrEmpty(textBoxDefaultPath.Text) ? textBoxDefaultPath.Text : docViewApp.Settings.GetPreferenceValue("savepath").ToString();
                }
                if (ResolvedFileName.Length > 0 && ResolvedFileName[ResolvedFileName.Length - 1] != '\\')
                    ResolvedFileName += '\\';

                string nameTemplateString = null;
                // An empty template box falls back to the "savefilenametemplate" preference.
                if (!string.IsNullOrEmpty(textBoxDefaultTemplate.Text))
                    nameTemplateString = textBoxDefaultTemplate.Text;
                else
                {
                    IDocViewApp app = MainApp.App as IDocViewApp;
                    if (app != null)
                    {
                        nameTemplateString = app.Settings.GetPreferenceValue("savefilenametemplate").ToString();
                    }
                }

                // The folder is captured before the file name is appended, so the path box is
                // given only the folder, trailing backslash included; for example, "C:\Data"
                // becomes "C:\Data\".
                var path = ResolvedFileName;

                if (nameTemplateString != null)
                {
                    // Date tokens use the experiment start time for data files and the current
                    // time otherwise. A blank result becomes FileNamingHelper.DefaultFileName, and
                    // ".tri" is appended.
                    string savefilename = FileNamingHelper.ResolveTokensToString(nameTemplateString, accessor.CurrentProcedure,
                        accessor.IsDataFileAccessor() ? accessor.AttachedDataFileInfo.ExperimentStartTime : DateTime.Now);
                    savefilename = savefilename.Trim();
                    ResolvedFileName = ResolvedFileName + (!String.IsNullOrEmpty(savefilename) ? savefilename : FileNamingHelper.DefaultFileName) + ".tri";
                }

                controlExpander.ExpanderText = ThermalResources.Properties.Resources.FileNamePrefix + ResolvedFileName;
                textBoxDefaultPath.Text = path;
                // set the raw server side string that will be used by the data collection module to determine
                // where to save experiment file to.
                var fileInfoString = textBoxDefaultPath.Text.ToLower() + ";" + textBoxDefaultTemplate.Text.ToLower();
                // The stored value is the lower-cased "folder;template", for example
                // "c:\data\;<samplename>". If both parts are empty, the lone ";" is stored as
                // empty text. It is saved only when it differs, so unchanged names cause no server
                // write.
                if (fileInfoString != textBoxInstrumentFilePath.Text)
                {
                    textBoxInstrumentFilePath.Text = fileInfoString == ";" ? "" : fileInfoString;
                    SampleInfoRpcDataLink.ValidateAndSave(textBoxInstrumentFilePath, false);
                }
            }
        }

        private string ResolveTokensToString(string nameTemplateString)
        {
            // Repeats until no bracket remains. Each pass uses the first '<' and the first '>'.
            // When '>' follows '<', every occurrence of that "<token>" is replaced; for example,
            // "run<project>" with project P7 becomes "runP7". Unknown token names become empty.
            while (nameTemplateString.Contains("<") || nameTemplateString.Contains(">"))
            {
                int tokStart = nameTemplateString.IndexOf('<');
                int tokEnd = nameTemplateString.IndexOf('>');
                if (tokEnd != -1 && tokStart != -1 && tokEnd > tokStart) // we have a token
                {
                    var token = nameTemplateString.Substring(tokStart + 1, tokEnd - tokStart - 1);
                    var replaceStr = "";
                    switch (token.ToLower())
                    {
                        case "holder":
                            replaceStr = cbPanType.Text;
                            break;
                        case "istrumenttype":
                            replaceStr = instrument.InstrumentTypeName.ToString(CultureInfo.InvariantCulture);
                            break;
                        case "instrumentserialnumber":
                            replaceStr = instrument.SerialNumber.ToString(CultureInfo.InvariantCulture);
                            break;
                        case "operator":
                            replaceStr = txOperator.Text;
                            break;
                        case "project":
                            replaceStr = txProject.Text;
                            break;
                        case "samplename":
                            replaceStr = C_SampleInfo_Name.Text;
                            break;
                        case "date":
                            replaceStr = DateTime.Now.ToShortDateString();
                            break;
                        case "instrumentname":
                            replaceStr = instrument.Name.ToString(CultureInfo.InvariantCulture);
                            break;
                        case "runnumber":
                            replaceStr = ((MainApp.App as IDocViewApp).Settings.GetPreferenceValue("runNumber")).ToString();
                            break;

                    }
                    // Inserted values are cleaned of characters invalid in paths before
                    // replacement.
                    if (!string.IsNullOrEmpty(replaceStr))
                        replaceStr = FileUtils.RemoveInvalidPathChars(replaceStr, false);
                    nameTemplateString = nameTemplateString.Replace(nameTemplateString.Substring(tokStart, tokEnd - tokStart + 1), replaceStr);
                }
                else
                {
                    // A stray bracket removes every occurrence of that character; for example,
                    // "a>b<c" becomes "abc" in one pass.
                    if (tokEnd != -1)
                        nameTemplateString = nameTemplateString.Replace(nameTemplateString.Substring(tokEnd, 1), "");
                    if (tokStart != -1)
                        nameTemplateString = nameTemplateString.Replace(nameTemplateString.Substring(tokStart, 1), "");
                }
            }
            return nameTemplateString;
        }

        /// <summary>
        /// Calls override version for single data set field
        /// </summary>
        public void SetFormControlsReadOnly()
        {
            // The accessor decides the base state. For a closed data file, the listed fields and
            // the name stay editable although the rest is read-only.
            var state = accessor.ShouldFormReadOnly();
            var nameState = state;
            // enable some fields, when the file is closed, like SDC
            var subFormNameList = new List<string>();
            if (state)
            {
                if (accessor.IsDataFileAccessor() && accessor.AttachedDataFileInfo.IsClosed)
                {
                    subFormNameList.Add("Instrument.Sequences.Procedures.SampleInfo.ReferencePanMass");
                    subFormNameList.Add("Instrument.Sequences.Procedures.SampleInfo.SamplePanMass");
                    subFormNameList.Add("Instrument.Sequences.Procedures.SampleInfo.ReferenceSize");
                    subFormNameList.Add("Instrument.Sequences.Procedures.SampleInfo.SampleSize");
                    subFormNameList.Add("Instrument.Sequences.Procedures.SampleInfo.Operator");
                    subFormNameList.Add("Instrument.Sequences.Procedures.SampleInfo.Project");
                    subFormNameList.Add("Instrument.Sequences.Procedures.SampleInfo.Comments");
                    nameState = false;
                }
            }

            foreach (var ctrl in SampleInfoRpcDataLink.ControlInfoDic.Keys)
            {
                // Each linked control is enabled when the form is editable, or when its bound
                // field is one of the listed exceptions.
                bool subState = !state;
                Dictionary<string, FieldInfo> interDic = TAXmlRpcProxyBase.GetInterfaceFieldInfoDic(accessor.Startup.InstType, accessor.IsDataFileAccessor());
                if (state && interDic != null)
                {
                    foreach (string subFormName in subFormNameList)
                    {
                        FieldInfo fi = interDic[subFormName];
                        if (SampleInfoRpcDataLink.ControlInfoDic[ctrl].LinkedFieldInfo == fi)
                        {
                            subState = true;
                            break;
                        }
                    }
                }
                ctrl.Enabled = subState;
            }
            panelFileTemplate.Enabled = !state;
            cmbRefPanInfo.Enabled = !state;

            // The standard combo and name box follow the read-only state. The reference size is
            // shown only for the TZero test type and is never editable.
            ShowHideSampleStandardControls(state, nameState);
            var testType = "";
            if (accessor.CurrentTestInfo != null) testType = iiAccessor.GetObjectProperty("_TestType", accessor.CurrentTestInfo) as string;

            txRefSize.Visible = (testType == "DSC.CalibrationTypes.TZero");
            lbltxRefSize.Visible = (testType == "DSC.CalibrationTypes.TZero");

            txRefSize.ReadOnly = true;
            // The reference mass is read-only while the autosampler is enabled, except in the
            // design view.
            txRefPanWeight.ReadOnly = accessor.IsASEnabled && !accessor.IsDesignAccessor();

            // On a live instrument without the autosampler, with PCA installed, the reference pan
            // number is forced to 0. SetReferencePanNumber triggers a nested pass through this
            // method, so this pass returns early. The sample pan number is likewise forced to 0
            // and saved.
            if (accessor.IsInstAccessor() && !accessor.IsASEnabled && accessor.IsPCAInstalled && iiAccessor.IsStatusBlockInitialized)
            {
                if (cmbRefPanNo.SelectedIndex != 0)
                {
                    SetReferencePanNumber(0);
                    return;
                }
                int panNo;
                if (int.TryParse(textBoxSamplePanNo.Text, out panNo) && panNo != 0)
                {
                    textBoxSamplePanNo.Text = 0.ToString(CultureInfo.InvariantCulture);
                    SampleInfoRpcDataLink.ValidateAndSave(textBoxSamplePanNo, false);
                }
            }

            // When editable, the sample pan number box and the reference info combo are enabled
            // only with the autosampler or in the design view.
            if (!accessor.ShouldFormReadOnly())
            {
                textBoxSamplePanNo.Enabled = accessor.IsASEnabled || accessor.IsDesignAccessor();
                cmbRefPanInfo.Enabled = accessor.IsASEnabled || accessor.IsDesignAccessor();
            }

        }
        /// <summary>
        /// after the experiment is begun or stop or remove experiment, the controls on the form should be updated.
        /// </summary>
        public void RunStateChanged()
        {
            if (accessor != null)
            {
                // Calls from other threads are re-queued onto the UI thread, and the method runs
                // again there.
                if (MainApp.App.InvokeRequiredForUI)
                {
                    MainApp.App.BeginInvokeForUI(new NoParametersDelegate(RunStateChanged));
                }
                else
                {
                    SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
                    SetFormControlsReadOnly();
                }
            }
        }
        /// <summary>
        /// Matches RunStateChanged's signature, so that method can queue itself for the UI thread.
        /// </summary>
        private delegate void NoParametersDelegate();

        private void ShowHideSampleStandardControls(bool readOnly, bool nameReadOnly)
        {
            if (accessor.CurrentTestInfo != null)
            {

                var instrMode = iiAccessor.GetObjectProperty("_InstrumentMode", accessor.CurrentTestInfo) as string;

                var templSetObj = iiAccessor.GetObjectField("TemplateName", accessor.CurrentTestInfo) as TAStringSet;

                bool showStandardsName;
                // The standard-name mode applies for calibration instrument modes, or when the
                // template is VerifyTemp.
                if (templSetObj != null)
                    showStandardsName = (instrMode != null && (instrMode.EndsWith(".InstrumentMode.Calibration") || templSetObj.value == "DSC.StandardTypes.VerifyTemp"));
                else
                {
                    showStandardsName = instrMode != null && (instrMode.EndsWith(".InstrumentMode.Calibration"));
                    MainAppNotify.NotifyNoDialog(CalroVex.PublicInterfaces.Utils.Enums.NotificationLevel.Debug, (ushort)Misc.TAError.ErrorCodes.DebugNotifyNoErrorCode,
                        "Template Name is null, cannot determine template type.");
                }
                var testSetObj = iiAccessor.GetObjectField("_testType", accessor.CurrentTestInfo) as TATemplateListSet;
                // Data files without a TemplateName get one built from the selected _testType
                // item, and it is stored back on the test info.
                if (accessor.IsDataFileAccessor() && templSetObj == null && testSetObj != null)
                {
                    if (testSetObj.selections.Length > 0 && testSetObj.selections[0] < testSetObj.items.Length)
                    {
                        templSetObj = new TAStringSet(testSetObj.items[testSetObj.selections[0]]);
                        iiAccessor.SetObjectField("TemplateName", accessor.CurrentTestInfo, templSetObj);
                    }
                }

                // A missing template, TZero, or a value without '.' is treated as TZero, which
                // hides the standard combo.
                bool testingTZero = templSetObj == null || templSetObj.value == "DSC.CalibrationTypes.TZero" || !templSetObj.value.Contains(".");

                bool showStd = templSetObj != null;
                // For example, the template "DSC.ModulatedTypes.RevHeatCapacity" on an editable
                // form gives showStd true, so the combo replaces the name box.
                showStd = showStd && !readOnly && (showStandardsName || templSetObj.value == "DSC.ModulatedTypes.RevHeatCapacity") && !testingTZero;

                cmbStandard.Visible = showStd;
                C_SampleInfo_Name.Visible = !showStd;

                if (!showStd && !nameReadOnly && !showStandardsName)
                {
                    C_SampleInfo_Name.Enabled = true;
                }

                // make sure the when the sub form has been refreshed, the number of the items are up to date                    
                if (templSetObj != null && instrument is DSCInstrument
                    && ((templSetObj.value == "DSC.CalibrationTypes.Temperature" || templSetObj.value == "DSC.StandardTypes.VerifyTemp" || templSetObj.value == "DSC.CalibrationTypes.KCell")
                            && cmbStandard.Items.Count - 1 != (instrument as DSCInstrument).StandardsItems.Count
                        || (templSetObj.value == "DSC.CalibrationTypes.StdHeatCapacity" || templSetObj.value == "DSC.ModulatedTypes.RevHeatCapacity")
                            && cmbStandard.Items.Count - 1 != (instrument as DSCInstrument).HeatCapacityStandardsItems.Count))
                {
                    var instrumentDSC = instrument as DSCInstrument;
                    if (templSetObj.value == "DSC.CalibrationTypes.Temperature" || templSetObj.value == "DSC.StandardTypes.VerifyTemp" || templSetObj.value == "DSC.CalibrationTypes.KCell")
                    {
                        instrumentDSC.Standards.FillStandardsComboBox(cmbStandard);
                        cmbStandard.SelectedIndex =
                            cmbStandard.FindStringExact(accessor.GetInstString(C_SampleInfo_Name.Text));
                    }
                    else if (templSetObj.value == "DSC.CalibrationTypes.StdHeatCapacity" || templSetObj.value == "DSC.ModulatedTypes.RevHeatCapacity"  )
                    {
                        instrumentDSC.HeatCapacityStandards.FillStandardsComboBox(cmbStandard);
                        cmbStandard.SelectedIndex =
                            cmbStandard.FindStringExact(accessor.GetInstString(C_SampleInfo_Name.Text));
                    }
                }
                // The name box is read-only in standard-name mode even when the form itself is
                // editable.
                C_SampleInfo_Name.ReadOnly = nameReadOnly | showStandardsName;
            }
            else
            {
                cmbStandard.Visible = false;
                C_SampleInfo_Name.Visible = true;
                C_SampleInfo_Name.ReadOnly = nameReadOnly;            
            }
        }
        public void SetReferencePanNumber(int refPanNo)
        {
            // Values at or above the item count are ignored. A value of -1 clears the selection
            // without committing; other valid values commit through
            // OnRefPanNumberSelectionChangeCommitted.
            if (refPanNo < cmbRefPanNo.Items.Count)
            {
                cmbRefPanNo.SelectedIndex = refPanNo;
                if (refPanNo >= 0)
                    OnRefPanNumberSelectionChangeCommitted(cmbRefPanNo, EventArgs.Empty);
            }
        }
        private void SetRefPanInfoText()
        {
            // Replaces the designer items with a single entry, for example "2 - X" for pan number
            // 2 and pan type X, and selects it.
            cmbRefPanInfo.Items.Clear();
            cmbRefPanInfo.Items.Add(string.Format("{0} - {1}", cmbRefPanNo.Text, cbPanType.Text));
            cmbRefPanInfo.SelectedIndex = 0;
        }
        protected override void Dispose(bool disposing)
        {
            // components is the designer container given to the tooltip and both data links in
            // InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // DisposeMain removes the handlers added to long-lived accessors, status objects and
            // the parent form, so they no longer call into a disposed form.
            DisposeMain(disposing);
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the controls and binds each data field with SetRpcFieldName, using the server
        /// field path and its data-set type in brackets. Both links are configured here with the
        /// namespace they read and this form as parent, and the load, shown and visibility handlers
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label12;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleInfoForm));
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label9;
            this.lblSample = new System.Windows.Forms.Label();
            this.txNotes = new System.Windows.Forms.TextBox();
            this.textBoxSamplePanNo = new System.Windows.Forms.TextBox();
            this.panelFileTemplate = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxRestRunNumber = new System.Windows.Forms.CheckBox();
            this.textBoxInstrumentFilePath = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxDefaultTemplate = new System.Windows.Forms.RichTextBox();
            this.buttonTokens = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonPathDialog = new System.Windows.Forms.Button();
            this.textBoxDefaultPath = new System.Windows.Forms.RichTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txRefPanWeight = new System.Windows.Forms.TextBox();
            this.txSamplePanWeight = new System.Windows.Forms.TextBox();
            this.ckPanMass = new System.Windows.Forms.CheckBox();
            this.txRefSize = new System.Windows.Forms.TextBox();
            this.txSamleSize = new System.Windows.Forms.TextBox();
            this.cbPanType = new System.Windows.Forms.ComboBox();
            this.C_SampleInfo_Name = new System.Windows.Forms.TextBox();
            this.txOperator = new System.Windows.Forms.TextBox();
            this.txProject = new System.Windows.Forms.TextBox();
            this.lbltxRefPanWeight = new System.Windows.Forms.Label();
            this.lbltxSamplePanWeight = new System.Windows.Forms.Label();
            this.lbltxRefSize = new System.Windows.Forms.Label();
            this.lbltxSamleSize = new System.Windows.Forms.Label();
            this.cmbRefPanNo = new System.Windows.Forms.ComboBox();
            this.controlExpander = new CalroVex.Misc.CustomControls.ControlExpander();
            this.cmbStandard = new System.Windows.Forms.ComboBox();
            this.lblPanMass = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txMaterialName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbRefPanInfo = new System.Windows.Forms.ComboBox();
            this.SampleInfoRpcDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.TestInfoRpcDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            label12 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            this.panelFileTemplate.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // lblSample
            // 
            resources.ApplyResources(this.lblSample, "lblSample");
            this.lblSample.Name = "lblSample";
            // 
            // txNotes
            // 
            resources.ApplyResources(this.txNotes, "txNotes");
            this.txNotes.Name = "txNotes";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txNotes, "Instrument.Sequences.Procedures.SampleInfo.Comments [TAStringSet]");
            // 
            // textBoxSamplePanNo
            // 
            resources.ApplyResources(this.textBoxSamplePanNo, "textBoxSamplePanNo");
            this.textBoxSamplePanNo.Name = "textBoxSamplePanNo";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.textBoxSamplePanNo, "Instrument.Sequences.Procedures.SampleInfo.SamplePanNumber [TAIntSet]");
            // 
            // panelFileTemplate
            // 
            resources.ApplyResources(this.panelFileTemplate, "panelFileTemplate");
            this.panelFileTemplate.Controls.Add(this.flowLayoutPanel2);
            this.panelFileTemplate.Controls.Add(this.tableLayoutPanel1);
            this.panelFileTemplate.Name = "panelFileTemplate";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.checkBoxRestRunNumber);
            this.flowLayoutPanel2.Controls.Add(this.textBoxInstrumentFilePath);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // checkBoxRestRunNumber
            // 
            resources.ApplyResources(this.checkBoxRestRunNumber, "checkBoxRestRunNumber");
            this.checkBoxRestRunNumber.Name = "checkBoxRestRunNumber";
            this.checkBoxRestRunNumber.UseVisualStyleBackColor = true;
            // 
            // textBoxInstrumentFilePath
            // 
            resources.ApplyResources(this.textBoxInstrumentFilePath, "textBoxInstrumentFilePath");
            this.textBoxInstrumentFilePath.Name = "textBoxInstrumentFilePath";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.textBoxInstrumentFilePath, "Instrument.Sequences.Procedures.SampleInfo.FilePath [TAStringSet]");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.textBoxDefaultTemplate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonTokens, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxDefaultPath, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // textBoxDefaultTemplate
            // 
            resources.ApplyResources(this.textBoxDefaultTemplate, "textBoxDefaultTemplate");
            this.textBoxDefaultTemplate.Name = "textBoxDefaultTemplate";
            this.textBoxDefaultTemplate.TextChanged += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // buttonTokens
            // 
            resources.ApplyResources(this.buttonTokens, "buttonTokens");
            this.buttonTokens.Name = "buttonTokens";
            this.buttonTokens.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Controls.Add(this.buttonPathDialog);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonPathDialog
            // 
            resources.ApplyResources(this.buttonPathDialog, "buttonPathDialog");
            this.buttonPathDialog.Name = "buttonPathDialog";
            this.buttonPathDialog.UseVisualStyleBackColor = true;
            // 
            // textBoxDefaultPath
            // 
            resources.ApplyResources(this.textBoxDefaultPath, "textBoxDefaultPath");
            this.textBoxDefaultPath.Name = "textBoxDefaultPath";
            this.textBoxDefaultPath.ReadOnly = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txRefPanWeight
            // 
            resources.ApplyResources(this.txRefPanWeight, "txRefPanWeight");
            this.txRefPanWeight.Name = "txRefPanWeight";
            this.txRefPanWeight.ReadOnly = true;
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txRefPanWeight, "Instrument.Sequences.Procedures.SampleInfo.ReferencePanMass [TADoubleSet]");
            this.txRefPanWeight.TextChanged += new System.EventHandler(this.OnPanMassChanged);
            // 
            // txSamplePanWeight
            // 
            resources.ApplyResources(this.txSamplePanWeight, "txSamplePanWeight");
            this.txSamplePanWeight.Name = "txSamplePanWeight";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txSamplePanWeight, "Instrument.Sequences.Procedures.SampleInfo.SamplePanMass [TADoubleSet]");
            this.txSamplePanWeight.Validated += new System.EventHandler(this.OnPanMassChanged);
            // 
            // ckPanMass
            // 
            resources.ApplyResources(this.ckPanMass, "ckPanMass");
            this.ckPanMass.Checked = true;
            this.ckPanMass.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckPanMass.Name = "ckPanMass";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.ckPanMass, "Instrument.Sequences.Procedures.SampleInfo.EnablePanMass [TABoolSet]");
            this.ckPanMass.UseVisualStyleBackColor = true;
            this.SampleInfoRpcDataLink.SetValidateClientData(this.ckPanMass, false);
            this.ckPanMass.CheckedChanged += new System.EventHandler(this.OnPanMassChecked);
            this.ckPanMass.Click += new System.EventHandler(this.OnClickPanMassCheckBox);
            // 
            // txRefSize
            // 
            resources.ApplyResources(this.txRefSize, "txRefSize");
            this.txRefSize.Name = "txRefSize";
            this.txRefSize.ReadOnly = true;
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txRefSize, "Instrument.Sequences.Procedures.SampleInfo.ReferenceSize [TADoubleSet]");
            // 
            // txSamleSize
            // 
            resources.ApplyResources(this.txSamleSize, "txSamleSize");
            this.txSamleSize.Name = "txSamleSize";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txSamleSize, "Instrument.Sequences.Procedures.SampleInfo.SampleSize [TADoubleSet]");
            // 
            // cbPanType
            // 
            this.cbPanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPanType.FormattingEnabled = true;
            resources.ApplyResources(this.cbPanType, "cbPanType");
            this.cbPanType.Name = "cbPanType";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.cbPanType, "Instrument.Sequences.Procedures.SampleInfo.PanType [TAListSet`1]");
            this.cbPanType.TextChanged += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // C_SampleInfo_Name
            // 
            resources.ApplyResources(this.C_SampleInfo_Name, "C_SampleInfo_Name");
            this.C_SampleInfo_Name.Name = "C_SampleInfo_Name";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.C_SampleInfo_Name, "Instrument.Sequences.Procedures.SampleInfo.Name [TAStringSet]");
            this.C_SampleInfo_Name.Validated += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // txOperator
            // 
            resources.ApplyResources(this.txOperator, "txOperator");
            this.txOperator.Name = "txOperator";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txOperator, "Instrument.Sequences.Procedures.SampleInfo.Operator [TAStringSet]");
            this.txOperator.Validated += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // txProject
            // 
            resources.ApplyResources(this.txProject, "txProject");
            this.txProject.Name = "txProject";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txProject, "Instrument.Sequences.Procedures.SampleInfo.Project [TAStringSet]");
            this.txProject.Validated += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // lbltxRefPanWeight
            // 
            resources.ApplyResources(this.lbltxRefPanWeight, "lbltxRefPanWeight");
            this.lbltxRefPanWeight.Name = "lbltxRefPanWeight";
            // 
            // lbltxSamplePanWeight
            // 
            resources.ApplyResources(this.lbltxSamplePanWeight, "lbltxSamplePanWeight");
            this.lbltxSamplePanWeight.Name = "lbltxSamplePanWeight";
            // 
            // lbltxRefSize
            // 
            resources.ApplyResources(this.lbltxRefSize, "lbltxRefSize");
            this.lbltxRefSize.Name = "lbltxRefSize";
            // 
            // lbltxSamleSize
            // 
            resources.ApplyResources(this.lbltxSamleSize, "lbltxSamleSize");
            this.lbltxSamleSize.Name = "lbltxSamleSize";
            // 
            // cmbRefPanNo
            // 
            this.cmbRefPanNo.DropDownHeight = 80;
            this.cmbRefPanNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRefPanNo.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRefPanNo, "cmbRefPanNo");
            this.cmbRefPanNo.Name = "cmbRefPanNo";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.cmbRefPanNo, "Instrument.Sequences.Procedures.SampleInfo.ReferencePanNumber [TAIntSet]");
            this.cmbRefPanNo.SelectionChangeCommitted += new System.EventHandler(this.OnRefPanNumberSelectionChangeCommitted);
            // 
            // controlExpander
            // 
            this.controlExpander.AttachedPanel = this.panelFileTemplate;
            resources.ApplyResources(this.controlExpander, "controlExpander");
            this.controlExpander.BackColor = System.Drawing.Color.Transparent;
            this.controlExpander.ExclusiveOpen = false;
            this.controlExpander.ExpandedState = true;
            this.controlExpander.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.controlExpander.ForwardFocus = false;
            this.controlExpander.Name = "controlExpander";
            this.controlExpander.SimpleExpander = true;
            this.controlExpander.ExpandedStateChanged += new System.EventHandler(this.OnExpanderFileNameChanged);
            // 
            // cmbStandard
            // 
            this.cmbStandard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStandard.FormattingEnabled = true;
            resources.ApplyResources(this.cmbStandard, "cmbStandard");
            this.cmbStandard.Name = "cmbStandard";
            this.cmbStandard.DropDown += new System.EventHandler(this.cmbStandard_DropDown);
            this.cmbStandard.SelectionChangeCommitted += new System.EventHandler(this.cmbStandard_SelectionChangeCommitted);
            // 
            // lblPanMass
            // 
            resources.ApplyResources(this.lblPanMass, "lblPanMass");
            this.lblPanMass.Name = "lblPanMass";
            // 
            // txMaterialName
            // 
            resources.ApplyResources(this.txMaterialName, "txMaterialName");
            this.txMaterialName.Name = "txMaterialName";
            this.TestInfoRpcDataLink.SetRpcFieldName(this.txMaterialName, "Instrument.Sequences.Procedures.TestInfo.Name [TAStringSet]");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbRefPanInfo
            // 
            this.cmbRefPanInfo.DropDownHeight = 1;
            this.cmbRefPanInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRefPanInfo.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRefPanInfo, "cmbRefPanInfo");
            this.cmbRefPanInfo.Items.AddRange(new object[] {
            resources.GetString("cmbRefPanInfo.Items"),
            resources.GetString("cmbRefPanInfo.Items1"),
            resources.GetString("cmbRefPanInfo.Items2"),
            resources.GetString("cmbRefPanInfo.Items3"),
            resources.GetString("cmbRefPanInfo.Items4"),
            resources.GetString("cmbRefPanInfo.Items5")});
            this.cmbRefPanInfo.Name = "cmbRefPanInfo";
            this.cmbRefPanInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmbRefPanInfo_MouseClick);
            // 
            // SampleInfoRpcDataLink
            // 
            this.SampleInfoRpcDataLink.accessor = null;
            this.SampleInfoRpcDataLink.AutoApplyData = true;
            this.SampleInfoRpcDataLink.AutoGetData = true;
            this.SampleInfoRpcDataLink.ClientInterface = "TAInstInterface";
            this.SampleInfoRpcDataLink.IncludeUnitInTextBox = false;
            this.SampleInfoRpcDataLink.InstObjNamespace = "Instrument.Sequences.Procedures.SampleInfo";
            this.SampleInfoRpcDataLink.InstType = "NGDSC";
            this.SampleInfoRpcDataLink.MainAssembly = "InstrumentControl";
            this.SampleInfoRpcDataLink.ParentForm = this;
            this.SampleInfoRpcDataLink.Tag = "";
            this.SampleInfoRpcDataLink.GetServerDataCompleted += new System.EventHandler<System.EventArgs>(this.SampleInfoRpcDataLink_GetServerDataCompleted);
            this.SampleInfoRpcDataLink.SetServerDataCompleted += new System.EventHandler<System.EventArgs>(this.SampleInfoRpcDataLink_SetServerDataCompleted);
            // 
            // TestInfoRpcDataLink
            // 
            this.TestInfoRpcDataLink.accessor = null;
            this.TestInfoRpcDataLink.AutoApplyData = true;
            this.TestInfoRpcDataLink.AutoGetData = true;
            this.TestInfoRpcDataLink.ClientInterface = "TAInstInterface";
            this.TestInfoRpcDataLink.IncludeUnitInTextBox = false;
            this.TestInfoRpcDataLink.InstObjNamespace = "Instrument.Sequences.Procedures.TestInfo";
            this.TestInfoRpcDataLink.InstType = "NGDSC";
            this.TestInfoRpcDataLink.MainAssembly = "InstrumentControl";
            this.TestInfoRpcDataLink.ParentForm = this;
            this.TestInfoRpcDataLink.Tag = "";
            // 
            // SampleInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.txMaterialName);
            this.Controls.Add(this.cmbStandard);
            this.Controls.Add(this.lblPanMass);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelFileTemplate);
            this.Controls.Add(this.controlExpander);
            this.Controls.Add(this.cmbRefPanNo);
            this.Controls.Add(label9);
            this.Controls.Add(label2);
            this.Controls.Add(label12);
            this.Controls.Add(this.txNotes);
            this.Controls.Add(this.textBoxSamplePanNo);
            this.Controls.Add(this.txProject);
            this.Controls.Add(this.txOperator);
            this.Controls.Add(this.C_SampleInfo_Name);
            this.Controls.Add(this.cmbRefPanInfo);
            this.Controls.Add(this.cbPanType);
            this.Controls.Add(this.lblSample);
            this.Controls.Add(label4);
            this.Controls.Add(this.txRefPanWeight);
            this.Controls.Add(this.lbltxRefSize);
            this.Controls.Add(label6);
            this.Controls.Add(this.lbltxRefPanWeight);
            this.Controls.Add(label5);
            this.Controls.Add(this.txRefSize);
            this.Controls.Add(this.lbltxSamplePanWeight);
            this.Controls.Add(this.txSamleSize);
            this.Controls.Add(this.txSamplePanWeight);
            this.Controls.Add(this.ckPanMass);
            this.Controls.Add(this.lbltxSamleSize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SampleInfoForm";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.VisibleChanged += new System.EventHandler(this.OnFormVisible);
            this.panelFileTemplate.ResumeLayout(false);
            this.panelFileTemplate.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // for grabbing focus
        private void OnMouseClick(object sender, MouseEventArgs mouseEventArgs)
        {
            // Takes focus only when the form does not already have it.
            if (!this.Focused)
                this.Focus();
        }

        // controls needed from designer
        private System.Windows.Forms.TextBox textBoxSamplePanNo;
        private System.Windows.Forms.TextBox txNotes;
        private System.Windows.Forms.TextBox txRefPanWeight;
        private System.Windows.Forms.TextBox txSamplePanWeight;
        private System.Windows.Forms.CheckBox ckPanMass;
        private System.Windows.Forms.TextBox txRefSize;
        private System.Windows.Forms.TextBox txSamleSize;
        private System.Windows.Forms.ComboBox cbPanType;
        private System.Windows.Forms.TextBox C_SampleInfo_Name;
        private System.Windows.Forms.TextBox txOperator;
        private System.Windows.Forms.TextBox txProject;
        /// <summary>
        /// Holds the save folder. It is read-only in the designer, so it is filled by the folder
        /// dialog, the browse button or a load.
        /// </summary>
        private System.Windows.Forms.RichTextBox textBoxDefaultPath;
        /// <summary>
        /// Bound to fields under Instrument.Sequences.Procedures.SampleInfo. Its get-completed and
        /// set-completed events drive the file-path and notification logic.
        /// </summary>
        private TARpcDataLink SampleInfoRpcDataLink;
        private System.Windows.Forms.Label lbltxRefSize;
        private System.Windows.Forms.Label lbltxRefPanWeight;
        private System.Windows.Forms.Label lbltxSamplePanWeight;
        private System.Windows.Forms.Label lbltxSamleSize;
        private System.Windows.Forms.Button buttonPathDialog;
        private System.Windows.Forms.Button buttonTokens;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Holds the file name template. Its TextChanged event re-resolves the file name unless a
        /// bulk reload is running.
        /// </summary>
        private System.Windows.Forms.RichTextBox textBoxDefaultTemplate;
        private System.Windows.Forms.Panel panelFileTemplate;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBoxRestRunNumber;
        /// <summary>
        /// Its index and text both stand for the reference pan number. Several methods parse its
        /// text as that number.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbRefPanNo;
        /// <summary>
        /// Holds the raw stored "folder;template" value that ResolveFileName writes and the load
        /// handlers split.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxInstrumentFilePath;
        internal Misc.CustomControls.ControlExpander controlExpander;
        public Label lblSample;
        private System.Windows.Forms.ComboBox cmbStandard;
        private Label lblPanMass;        
        private ToolTip toolTip1;
        private TextBox txMaterialName;
        /// <summary>
        /// Bound only to the TestInfo name shown in the material box. It is loaded after each
        /// SampleInfo load.
        /// </summary>
        private TARpcDataLink TestInfoRpcDataLink;
        private Label label1;
        /// <summary>
        /// Shows one "number - pan type" entry. A click on it toggles the reference-pan popup.
        /// </summary>
        public ComboBox cmbRefPanInfo;
        
        
        #endregion =====================================

        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;        
    }
}
