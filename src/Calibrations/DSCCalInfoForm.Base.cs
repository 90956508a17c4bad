using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;

using CalroVex.ThermalGeneral;
using CalroVex.UIComponents;
using CalroVex.Utils;
using CalroVex.ThermalInstruments.NGDSC.Properties;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.Calibrations;


namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// Summary description for DSCCalInfoForm.
    /// </summary>
    [Localizable(false)]
    public sealed partial class DSCCalInfoForm :Form
    {
        /// <summary>
        /// Event handler delegate from GeneralCalibrationTab.tzeroView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void TZeroSelectionChanged(object sender, EventArgs e);
        private dbBaseCalData calDataObj = null;
        readonly iiAccessor accessor = null;
        internal Control parentCtrl = null;
        private string selectedCalGuid = "";
        private string tzeroCalGuid = "";
        /// <summary>
        /// True only while the panel is open because the cursor entered the title. This keeps enter
        /// and leave in pairs.
        /// </summary>
        private bool infocusExpend = false;	//whether it is expended due to focus
        /// <summary>
        /// One row per calibration: column 0 is the guid, and columns 1 and 2 are display text used
        /// by the menu and the tooltip.
        /// </summary>
        private string[,] calGuids = null;
        /// <summary>
        /// Number of dots per page in pnlNavIndex. All paging arithmetic divides indexes by this
        /// value.
        /// </summary>
        private const int pageSize = 10;
        #region Public property
        /// <summary>
        /// Return the selected calibration guid
        /// </summary>
        public string SelectedCalGuid
        {
            get { return selectedCalGuid; }
        }

        /// <summary>
        /// Get the TZero calibration guid.
        /// </summary>
        public string TZeroCalGuid
        {
            get
            {
                // For a TZero form the TZero guid always follows the current selection.
                if (this.CalType == "DSC.CalibrationTypes.TZero")
                    tzeroCalGuid = selectedCalGuid;
                return tzeroCalGuid;
            }
        }

        /// <summary>
        /// Get the headed calibration data object
        /// </summary>
        public dbBaseCalData DataObject
        {
            get { return calDataObj; }
        }

        /// <summary>
        /// Get the currently enveloped calibration data's GUID
        /// </summary>
        public string CalObjGuid
        {
            get
            {
                if (calDataObj != null)
                    return calDataObj.calibrationGuid;
                return null;
            }
        }

        /// <summary>
        /// Get the currently eveloped calibration data's Type
        /// </summary>
        public string CalType
        {
            get
            {
                if (calDataObj != null)
                    return calDataObj.calibrationType;
                else
                    return null;
            }
        }

        /// <summary>
        /// Event handler delegate
        /// </summary>
        public event TZeroSelectionChanged tzeroSelectionChanged;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="calDatObject">dbBaseCalData</param>
        /// <param name="accessor">iiAccessor</param>
        /// <param name="container">a container panel to host this form</param>
        public DSCCalInfoForm(dbBaseCalData calDatObject, iiAccessor accessor, Control container)
        {
            this.accessor = accessor;
            calDataObj = calDatObject;
            this.parentCtrl = container;

            InitializeComponent();

            //Redirect the container to this form
            chkUseLatest.Checked = false;	//Update the calibration panel to what's been used for run
            if (container != null)
            {
                // A Form must stop being top-level before it can be added to another control's
                // Controls. Otherwise Add throws ArgumentException.
                this.TopLevel = false;
                container.Controls.Add(this);
                this.Width = container.Width;
                if (calDataObj != null)
                    this.Name = accessor.GetInstString(calDataObj.calibrationType);
            }
            else
                FormBorderStyle = FormBorderStyle.Sizable;

            //register calibration selection change event if it is not TZero
            if (!(calDataObj is dbTZeroCalData))
            {
                // Forms other than TZero follow the TZero selection made in tzeroView so that
                // their record lists can be filtered by it.
                GeneralCalibrationTab.tzeroView.tzeroSelectionChanged += new TZeroSelectionChanged(tzeroView_tzeroSelectionChanged);
            }

            this.Dock = DockStyle.Top;
            this.BringToFront();
            this.Visible = true;

            ShowHidePanels(true);
        }
        #endregion

        #region Event handler

        #region UI Events
        /// <summary>
        /// Edit the pre-define filter for each type of instrument calibration type
        /// Save the change to local application settings (for user level only)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditFilter_Click(object sender, EventArgs e)
        {
            if (calDataObj != null)
            {
                string calType = calDataObj.calibrationType;
                string existingFilter = GetAdditionalFilter(calType);

                CalFilterSelectionForm form = new CalFilterSelectionForm(calType, existingFilter);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    SaveAdditionalFilter(calType, form.Filter);

                    // The chosen filter is copied to the four non-TZero types, so those types
                    // always share one filter. The TZero filter changes only from a TZero form.
                    SaveAdditionalFilter("DSC.CalibrationTypes.Temperature", form.Filter);
                    SaveAdditionalFilter("DSC.CalibrationTypes.KCell", form.Filter);
                    SaveAdditionalFilter("DSC.CalibrationTypes.StdHeatCapacity", form.Filter);
                    SaveAdditionalFilter("DSC.ModulatedTypes.RevHeatCapacity", form.Filter);

                    // The list is queried again with the new filter, and the dots are rebuilt
                    // around the current selection.
                    calGuids = GetTypedCalibrationGuids(calType, tzeroCalGuid);
                    fillDotPanel(calGuids, selectedCalGuid, pnlNavIndex);
                }
            }
        }

        /// <summary>
        /// Export TZero calibration data to a comma deliminated text file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calDataObj is dbTZeroCalData)
            {
                SaveFileDialog dialog = new SaveFileDialog()
                {
                    Filter = ThermalResources.Properties.Resources.ExportFileOpenFilter,
                    DefaultExt = "txt",
                    FileName = "*.txt",
                    Title = ThermalResources.Properties.Resources.EnterFileNameForExportedData,
                    CheckFileExists = false
                };

                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                FileInfo info = new FileInfo(dialog.FileName);
                // CreateText creates or overwrites the file and writes UTF-8.
                StreamWriter sw = info.CreateText();

                dbTZeroCalData tzeroObj = calDataObj as dbTZeroCalData;
                int rowCount = tzeroObj.csrs.GetLength(0);
                int colCount = tzeroObj.csrs.GetLength(1);
                for (int i = 0; i < rowCount; i++)
                {
                    for (int j = 0; j < colCount; j++)
                    {
                        // Each csrs row becomes one line with its values separated by commas. A 2
                        // x 3 array gives "a,b,c" and "d,e,f".
                        sw.Write(tzeroObj.csrs[i, j]);
                        if (j == colCount - 1)
                            sw.WriteLine();
                        else
                            sw.Write(",");
                    }
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Keep the index panel along the center line 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlNavigation_SizeChanged(object sender, EventArgs e)
        {
            //The dot panel should no be fill the panel width, make sure it always display at the center of the 
            //navigation panel
            pnlNavIndex.Location = new Point((this.pnlNavigation.Width - pnlNavIndex.Width) / 2, pnlNavIndex.Top);
            // The dot panel is centered; with a navigation width of 400 and a dot panel of 160 it
            // sits at x = 120. The filter button follows 4 pixels to its right.
            btnEditFilter.Location = new Point(pnlNavIndex.Right + 4, btnEditFilter.Top);
        }

        /// <summary>
        /// Copy the calibration template to data path and open it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNewCalibration_Click(object sender, EventArgs e)
        {
            // The template file is "<dir>\<CalType>.tmp". Reversing heat capacity reads from the
            // modulated template folder and every other type from the calibration template folder.
            string tmpFileName = string.Format("{0}\\{1}.tmp",
                CalType == "DSC.ModulatedTypes.RevHeatCapacity" ?
                iiAccessor.LocalModTemplatePath :
                iiAccessor.LocalCalTemplatePath,
                this.CalType);

            object doc = iiAccessor.OpenTemplateFile(tmpFileName);

            //If no template file was opened, stop here
            if (doc == null)
                return;

            //Suspend instrument control panel host
            parentCtrl?.SuspendLayout();

            //Hide all cal panel controls
            clpPanel.Visible = false;
            pnlNavigation.Visible = false;

            // The panels hidden above stay hidden until template_FormClosed shows them again.
            ProcedureTemplate template = new ProcedureTemplate(doc,CalType,this);

            template.FormClosed += new FormClosedEventHandler(template_FormClosed);
            template.Resize += new EventHandler(template_Resize);

            template.Show();

            //Resume instrument host original display
            parentCtrl?.ResumeLayout();
        }

        /// <summary>
        /// The calibration template window resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void template_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The window of the procdure template is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void template_FormClosed(object sender, FormClosedEventArgs e)
        {
            ProcedureTemplate form = sender as ProcedureTemplate;
            if (form != null)
            {
                // Detaching both handlers releases the closed template's references to this form.
                form.FormClosed -= new FormClosedEventHandler(template_FormClosed);
                form.Resize -= new EventHandler(template_Resize);
            }

            //Show all cal panel controls
            clpPanel.Visible = true;
            pnlNavigation.Visible = true;

            AddjustFormHeight();
        }

        /// <summary>
        /// Calibration applied
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butApply_Click(object sender, System.EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            SuspendLayout();

            //Now update the calibration guid on the instrument
            string[] guids = GeneralCalibrationTab.GetSelectedSetGuids();
            // Applies the selection set read from all calibration tabs, not only this form's.
            setCalibrationSetToInstrument(guids);
            
            ResumeLayout();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sends a calibration set to the instrument; a set the instrument does not take is reported.
        /// </summary>
        /// <param name="guids">the set's guids, in slot order</param>
        private void setCalibrationSetToInstrument(string[] guids)
        {
            try
            {
                GeneralCalibrationTab.SetClibrationSettoInstrument(accessor, guids, parentCtrl as Panel);
            }
            catch (CalroVex.XmlRpc.TAXmlRpcException)
            {
                TAMessageBox.Show(this, ThermalResources.Properties.Resources.FailedToSetCalibrationTitle,
                    ThermalResources.Properties.Resources.CalibrationNotSetCorrectly, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Retore calibration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butCancel_Click(object sender, System.EventArgs e)
        {
            // Restores the set the instrument already holds (InstCalSetGuids), which undoes any
            // unapplied selection.
            Cursor = Cursors.WaitCursor;

            SuspendLayout();
            //Now update the calibration guid on the instrument
           setCalibrationSetToInstrument(GeneralCalibrationTab.InstCalSetGuids);
           
           ResumeLayout();
           Cursor = Cursors.Default;
        }



        #endregion
        #region Bar Events
        /// <summary>
        /// Context menu handler (to apply which calibration) for the title bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string tag = e.ClickedItem.Tag as string;
            // Menu items carry either one of two resource keys or a calibration guid in Tag.
            if (tag == "Common.Strings.CalGuidLatest")
                chkUseLatest.Checked = true;
            else if (tag == "Common.Strings.CalGuidNone")
            {
                chkUseLatest.Checked = false;
                // Replaying a click on the selected dot triggers the toggle in
                // pnlNavIndex_DotClicked, which clears the selection. With no selected dot nothing
                // happens.
                pnlNavIndex_DotClicked(pnlNavIndex.SelectedDot, EventArgs.Empty);
            }
            else
            {
                // Any other tag is a calibration guid. The view moves to its page and loads it.
                selectedCalGuid = e.ClickedItem.Tag as string;
                int index = getGuidIndex(calGuids, selectedCalGuid);
                UpdateNavigationPanel(index);
            }
        }

        /// <summary>
        /// Mark the calibration usage currently in effect in the context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            foreach (ToolStripItem item in contextMenuStrip1.Items)
            {
                if (item.Tag == null)
                    continue;

                // Separators have no Tag and were skipped above. A guid item is checked only when
                // use-latest is off.
                string tag = item.Tag as string;
                if (tag == "Common.Strings.CalGuidNone")
                    item.Image = string.IsNullOrEmpty(selectedCalGuid) ? ThermalResources.Properties.Resources.check : null;
                else if (tag == "Common.Strings.CalGuidLatest")
                    item.Image = chkUseLatest.Checked ? ThermalResources.Properties.Resources.check : null;
                else
                    item.Image = (tag == selectedCalGuid && !chkUseLatest.Checked) ? ThermalResources.Properties.Resources.check : null;
            }
        }

        /// <summary>
        /// Update the popup位置 contenxt menu's location
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            //Update the location of the popup list
            Point pt = new Point(0, lblTitle.Bottom);
            // The menu is moved to the screen point just under the title's left edge.
            pt = lblTitle.PointToScreen(pt);
            contextMenuStrip1.Left = pt.X;
            contextMenuStrip1.Top = pt.Y;
        }
        #endregion

        /// <summary>
        /// use latest calibration applied because the instrument is ocupied by other running methods
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkUseLatest_CheckedChanged(object sender, EventArgs e)
        {
            if (calGuids == null || calGuids.GetLength(0) == 0)
            {
                UpdateApplyCancelButtons();
                return;
            }

            // Row 0 of calGuids is taken as the latest record, both here and in UpdateView.
            calDataObj = calGuids == null || string.IsNullOrEmpty(calGuids[0, 0]) ? null : (dbBaseCalData)CalibrationAccessor.GetCalibrationResultsFromHistory(accessor.Startup.InstSerial, calGuids[0, 0])
                ?? Activator.CreateInstance(calDataObj.GetType(), new object[] { "" }) as dbBaseCalData;


            if (chkUseLatest.Checked)
            {
                if (calDataObj != null)
                    selectedCalGuid = calDataObj == null ? "" : calDataObj.calibrationGuid;
            }
            else
                selectedCalGuid = pnlNavIndex.SelectedDot != null ? pnlNavIndex.SelectedDot.Name : null;

            UpdateView(calDataObj);

            // Switching the TZero form to or from latest changes the TZero record the other
            // calibration forms filter by, so they are notified through the shared tzeroView
            // event.
            if ((calDataObj is dbTZeroCalData) && (GeneralCalibrationTab.tzeroView.tzeroSelectionChanged != null))
                GeneralCalibrationTab.tzeroView.tzeroSelectionChanged(GeneralCalibrationTab.tzeroView.calDataObj, EventArgs.Empty);
        }

        /// <summary>
        /// If the tzero calibration has changed (in View Data Calibration Tab), update the tzero set
        /// panel in all other calibration tabs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tzeroView_tzeroSelectionChanged(object sender, EventArgs e)
        {
            dbTZeroCalData tzobject = sender as dbTZeroCalData;

            //Ignore the notification that comes from this very tzero object
            if (calDataObj as dbTZeroCalData == tzobject)
                return;

            if (tzobject != null)
            {
                // The record is rebuilt as a new object of its own type from the TZero guid. Its
                // type therefore needs a public constructor that takes one string, or Activator
                // throws MissingMethodException.
                calDataObj = Activator.CreateInstance(calDataObj.GetType(), new object[] { tzobject.tzeroguid }) as dbBaseCalData;
            }

            UpdateView(calDataObj);
        }

        private void DSCCalInfoForm_Load(object sender, EventArgs e)
        {
            // Users at the "Normal" level cannot edit the filter.
            btnEditFilter.Visible = (accessor.Startup.UserLevel != "Normal");
            lblTitle.BackgroundImageLayout = ImageLayout.Stretch;
            lblTitle.BackgroundImage = ThermalResources.Properties.Resources.subtitleinactive;

            UpdateView(calDataObj);

            // The title Tag records that the panel starts expanded.
            lblTitle.Tag = "down";	//Initially, the panel is expanded
            OnTitleClicked(null, EventArgs.Empty);
        }

        private void linkSourceFiles_Click(object sender, EventArgs e)
        {
            //Get experiment guids
            if (!TAHistoryView.IsLocal)
            {
                // The field holds experiment guids separated by '|'.
                string[] experimentGuids = experimentguid__.Text.Split(new char[] { '|' });

                if (experimentGuids.Length == 0)
                    return;

                string[] files = ProcedureHistoryAccessor.GetPathFromLocationTable(experimentGuids);
                iiAccessor.OpenDataFilesInResultsPane(files, experimentGuids.Length, this);
            }
        }

        /// <summary>
        /// Automatically expend the control when the cursor enter the title bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseEnterTitleBar(object sender, EventArgs e)
        {
            // Auto-expansion opens the panel only once per entry. OnMouseLeaveTitleBar closes it
            // again.
            if (GeneralCalibrationTab.AutoExpend && !infocusExpend)
            {
                ShowHidePanels(true);
                infocusExpend = true;
            }
        }

        /// <summary>
        /// shrink the control when the cursor leaves the title bar area
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseLeaveTitleBar(object sender, EventArgs e)
        {
            if (GeneralCalibrationTab.AutoExpend && infocusExpend)
            {
                infocusExpend = false;
                ShowHidePanels(false);
            }
        }

        /// <summary>
        /// Show or hide the usage context menu below the title bar when the title bar is clicked
        /// </summary>
        /// <param name="sender">Title bar or the context menu item that clicked</param>
        /// <param name="e"></param>
        private void OnTitleClicked(object sender, EventArgs e)
        {
            Control senderCtrl = sender as Control;
            if (senderCtrl != null)
            {
                //show the context menu
                if (contextMenuStrip1.Visible)
                    contextMenuStrip1.Hide();
                else
                    contextMenuStrip1.Show(lblTitle, new Point(0, lblTitle.Height));
            }
        }
        /// <summary>
        /// Display previous page of the data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrevPage_Click(object sender, EventArgs e)
        {
            //Find out the selected index
            int selectedIndex = getGuidIndex(calGuids, pnlNavIndex.Controls[0].Name);

            //Get the beginning index of the previous page
            int index = ((selectedIndex / pageSize) - 1) * pageSize;

            //Display the previous page of calibration
            string theCalGuid = calGuids[index,0];
            // The first dot on the current page gives the page start, so this index is always a
            // multiple of pageSize. With dots 10..19 shown, 10 / 10 = 1 and (1 - 1) * 10 = 0, so
            // the guid at row 0 opens page 1.
            fillDotPanel(calGuids, theCalGuid, pnlNavIndex);

            //retain the seleciton status
            pnlNavIndex.SelectDotByGuid(selectedCalGuid);

            //Set the previous/next page button status
            btnPrevPage.Enabled = (index > (pageSize - 1));
            // Next stays enabled while this page is before the last one. With 25 records the last
            // page is (25 - 1) / 10 = 2, so index 10 (page 1) enables it and index 20 disables it.
            btnNextPage.Enabled = (index / pageSize) < ((calGuids.GetLength(0) - 1) / pageSize);
        }

        /// <summary>
        /// Display next page of the data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            //Find out the selected index
            int selectedIndex = getGuidIndex(calGuids,pnlNavIndex.Controls[0].Name);

            //Get the beginning index of the next page
            int index = ((selectedIndex / pageSize) + 1) * pageSize;

            //Display the next page of calibration
            string theCalGuid = calGuids[index, 0];
            // Same paging rule as the previous page: from dots 10..19, (1 + 1) * 10 = 20 opens the
            // page that holds rows 20..29.
            fillDotPanel(calGuids, theCalGuid, pnlNavIndex);
            
            //retain the seleciton status 
            pnlNavIndex.SelectDotByGuid(selectedCalGuid);

            //Set the previous/next page button status
            btnPrevPage.Enabled = (index > (pageSize - 1));
            btnNextPage.Enabled = (index / pageSize) < ((calGuids.GetLength(0) - 1) / pageSize);
        }

        /// <summary>
        /// Delete the calibration record chosen from the dot's context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlNavIndex_DotContextClick(object sender, EventArgs e)
        {
            DialogResult confirm = TAMessageBox.Show(this, ThermalResources.Properties.Resources.DeleteCalibrationRecords,
                ThermalResources.Properties.Resources.AreYouSureDeleteCalibration,
                MessageBoxButtons.YesNo, MessageBoxIcon.Information);

            if (confirm != DialogResult.Yes)
                return;

            // The delete menu passes ToolStripItemClickedEventArgs, and the clicked item's Tag
            // holds the record ID.
            ToolStripItemClickedEventArgs clickArgs = e as ToolStripItemClickedEventArgs;

            //1) perform the deletion operation in database
            dbBaseTCalData dbCalData = calDataObj as dbBaseTCalData;
            if (dbCalData == null)
                return;

            string calibrationType = dbCalData.calibrationType;
            // The filter is read before deleting and saved again afterwards for this type and the
            // four non-TZero types.
            string selectionString = GetAdditionalFilter(calibrationType);

            if (dbCalData != null)
            {
                this.Cursor = Cursors.WaitCursor;

                try
                {
                    // The table comes from the calibration type. Types outside GetCalTableName
                    // throw NotSupportedException and are reported below.
                    string sqlString = GetDeletionSQLString(clickArgs.ClickedItem.Tag as string, dbCalData);
                    CalibrationAccessor.DeleteCalibrationRecord(sqlString);

                    TAMessageBox.Show(this, ThermalResources.Properties.Resources.DeleteCalibrationRecords,
                        ThermalResources.Properties.Resources.CalibrationRecordDeleted,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch(Exception ex)
                {
                    MainAppNotify.NotifyNoDialog(PublicInterfaces.Utils.Enums.NotificationLevel.UserError , 10711, ex.Message, ex, false);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            
            //Set the inherent calibration type filter back
            SaveAdditionalFilter(calibrationType, selectionString);

            SaveAdditionalFilter("DSC.CalibrationTypes.Temperature", selectionString);
            SaveAdditionalFilter("DSC.CalibrationTypes.KCell", selectionString);
            SaveAdditionalFilter("DSC.CalibrationTypes.StdHeatCapacity", selectionString);
            SaveAdditionalFilter("DSC.ModulatedTypes.RevHeatCapacity", selectionString);

            //2)get the latest calibration list from db, and refresh the panel
            calGuids = GetTypedCalibrationGuids(calibrationType, tzeroCalGuid);
            // After the list is reloaded, a deleted selection is no longer found, so fillDotPanel
            // clears it.
            fillDotPanel(calGuids, selectedCalGuid, pnlNavIndex);
        }

        /// <summary>
        /// A calibration data object circle is clicked --
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlNavIndex_DotClicked(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            PictureBox dot = sender as PictureBox;

            //When the selected dot is clicked again, unselect the calibration
            if (dot != null && selectedCalGuid == dot.Name)
                if (!string.IsNullOrEmpty(selectedCalGuid))
                {
                    UnselectCalibration();
                    return;
                }
            
            //continue to the regular refresh routine
            if (dot != null)
            {
                // On the TZero form the TZero guid follows the clicked dot.
                if (calDataObj is dbTZeroCalData)
                    tzeroCalGuid = dot.Name;
                int index = getGuidIndex(calGuids, dot.Name);
                UpdateNavigationPanel(index);
            }

            UpdateApplyCancelButtons();
        }

        //Clear the dot panel and the current selection
        private void UnselectCalibration()
        {
            selectedCalGuid = "";
            if (calDataObj is dbTZeroCalData)
            {
                tzeroCalGuid = "";
            }

            // The cleared selection is a new object of the same type built from the empty guid, so
            // the type, and with it the panel and title, stay the same.
            calDataObj = Activator.CreateInstance(calDataObj.GetType(), new object[] { selectedCalGuid }) as dbBaseCalData;

            fillContent(calDataObj);

            if (calDataObj is dbTZeroCalData && GeneralCalibrationTab.tzeroView != null && GeneralCalibrationTab.tzeroView.tzeroSelectionChanged != null)
            {
                GeneralCalibrationTab.tzeroView.tzeroSelectionChanged(GeneralCalibrationTab.tzeroView.calDataObj, EventArgs.Empty);
            }

            pnlNavIndex.SelectDotByGuid(selectedCalGuid);
            UpdateApplyCancelButtons();
        }

        /// <summary>
        /// Show a balloon tip about the specified calibration data object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pnlNavIndex_DotMouseHover(object sender, EventArgs e)
        {
            PictureBox dot = sender as PictureBox;
            if (dot != null)
            {
                int index = getGuidIndex(calGuids, dot.Name);
                pnlNavIndex.ToolTip1.ToolTipTitle = string.Format("({0}) {1}", index + 1, calGuids[index, 1]);
                pnlNavIndex.ToolTip1.ToolTipIcon = ToolTipIcon.Info;

                // Hovering loads the hovered record into calDataObj, so after a hover calDataObj
                // holds that record and not necessarily the selected one.
                calDataObj = CalibrationAccessor.GetCalibrationResultsFromHistory<dbBaseCalData>(accessor.Startup.InstSerial, dot.Name);

                if (calDataObj != null)
                {
                    //Show tooltips
                    string message = GetCalObjectTooltip(calDataObj);

                    pnlNavIndex.ToolTip1.SetToolTip(dot, message);
                }
            }
        }

        private string GetCalObjectTooltip(dbBaseCalData calObj)
        {
            if (calObj == null)
                return string.Empty;

            StringBuilder message = new StringBuilder();

            // GetFields with NonPublic and Instance returns the runtime type's non-public fields.
            // Private fields declared on base classes are not included, and the order of the
            // fields is not guaranteed.
            FieldInfo[] fields = calObj.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);

            foreach (FieldInfo field in fields)
            {
                Control fieldControl = getControlByName(field.Name);

                // The experiment guid is left out of the tooltip.
                if (field.Name == "experimentGuid")
                    continue;

                //Temorally write the codes herein, later should move to the cal objects.
                if (field.Name == "cellConstant")
                {
                    // Needs at least three values, shown as T1, T2 and T3 with four decimals. For
                    // example 1.23456 becomes "1.2346".
                    float[] cellconstant = field.GetValue(calObj) as float[];
                    message.AppendFormat("T1 = {0}, T2 = {1}, T3 = {2}\n", cellconstant[0].ToString("F4"),
                        cellconstant[1].ToString("F4"), cellconstant[2].ToString("F4"));
                }
                else if (field.Name == "temperatureTable")
                {
                    //Temorally, write the codes herein later should move to the cal objects
                    dbTempCalData.tempTableStruct tempTable = field.GetValue(calObj) as dbTempCalData.tempTableStruct;
                    if (tempTable != null)
                    {
                        // Negative alignment pads each column to the left, 17 characters for the
                        // name and 16 for each value, so the rows line up under this header.
                        message.AppendFormat("{0,-17}\t{1,-16}\t{2,-16}\t{3,-16}\t{4,-16}\n", "Sample", "Known", "Measured T1", 
                            "Measured T4", "Measured T4P");

                        // tempValues is indexed as [series, standard, column]. Series 0 column 0
                        // is the known value, and column 1 of series 0, 1 and 2 gives the three
                        // measured values. Standards with no name are skipped.
                        for (int i = 0; i < tempTable.tempValues.GetLength(1); i++)
                        {
                            if (string.IsNullOrEmpty(tempTable.standardNames[0, i]))
                                continue;

                            message.AppendFormat("{0,-17}\t{1,-16:N2}\t{2,-16:N2}\t{3,-16:N2}\t{4,-16:N2}\n",
                                accessor.GetInstString(tempTable.standardNames[0, i]), tempTable.tempValues[0, i, 0],
                                tempTable.tempValues[0, i, 1], tempTable.tempValues[1, i, 1], tempTable.tempValues[2, i, 1]);
                        }
                    }
                }

                if (fieldControl != null)
                {
                    object value = field.GetValue(calObj);
                    // Only the first letter is raised, so "heatingRate" is listed as
                    // "HeatingRate".
                    string name = (char.ToUpper(field.Name[0]).ToString() + field.Name.Substring(1)).Trim();
                    message.AppendFormat("{0,-17}\t{1,-40}\n", name, getValueDisplayString(value));
                }
            }

            return message.ToString();
        }

        /// <summary>
        /// Get the calibration table name in the database for the spcified type for
        /// deletion query string 
        /// </summary>
        /// <param name="calType"></param>
        /// <returns></returns>
        [Localizable(false)]
        private static string GetCalTableName(string calType)
        {
            // All five DSC types share one table, and each TGA type has its own.
            switch (calType)
            {
                case "DSC.CalibrationTypes.TZero":
                case "DSC.CalibrationTypes.Temperature":
                case "DSC.CalibrationTypes.KCell":
                case "DSC.CalibrationTypes.StdHeatCapacity":
                case "DSC.ModulatedTypes.RevHeatCapacity":
                    return "dsccalibration";

                case "TGA.CalibrationTypes.Weight":
                    return "tgaweightcalibration";

                case "TGA.CalibrationTypes.CuriePoint":
                    return "tgacalibration";

                // Types not listed cannot be deleted.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Get the pre-defined filter of the given calibration type
        /// </summary>
        /// <param name="calType"></param>
        /// <returns></returns>
        private static string GetAdditionalFilter(string calType)
        {
            switch (calType)
            {
                case "DSC.CalibrationTypes.TZero":
                    return Settings.Default.DBFilterTZeroCal;

                case "DSC.CalibrationTypes.Temperature":
                    return Settings.Default.DBFilterTempCal;

                case "DSC.CalibrationTypes.KCell":
                    return Settings.Default.DBFilterKCellCal;

                case "DSC.CalibrationTypes.StdHeatCapacity":
                    return Settings.Default.DBFilterHCCal;

                case "DSC.ModulatedTypes.RevHeatCapacity":
                    return Settings.Default.DBFilterRHCCal;

                // Unknown types have no filter.
                default:
                    return null;
            }
        }

        private void SaveAdditionalFilter(string calType,string filter)
        {
            switch (calType)
            {
                case "DSC.CalibrationTypes.TZero":
                    Settings.Default.DBFilterTZeroCal = filter;
                    break;

                case "DSC.CalibrationTypes.Temperature":
                    Settings.Default.DBFilterTempCal = filter;
                    break;

                case "DSC.CalibrationTypes.KCell":
                    Settings.Default.DBFilterKCellCal = filter;
                    break;
                case "DSC.CalibrationTypes.StdHeatCapacity":
                    Settings.Default.DBFilterHCCal = filter;
                    break;

                case "DSC.ModulatedTypes.RevHeatCapacity":
                    Settings.Default.DBFilterRHCCal = filter;
                    break;
            }
            // Settings are always saved, even when calType matched nothing.
            Settings.Default.Save();

        }
        #endregion
        #region public interface
        /// <summary>
        /// Update the GUI with new calibration data object
        /// </summary>
        /// <param name="calDatObject"></param>
        public void UpdateView(dbBaseCalData calDatObject)
        {
            // The list is queried for the type of the object held before calDatObject replaces it.
            dbBaseTCalData currentCalObj = calDataObj;
            if (currentCalObj == null)
                return;

            //Get all queried calibration guids from the database for the specific calibration type
            //When the calibration occupied by the instrument, use it for the leading calibration record
            if (currentCalObj.calibrationType == "DSC.CalibrationTypes.TZero")
                calGuids = GetTypedCalibrationGuids(currentCalObj.calibrationType, "");
            else
            {
                tzeroCalGuid = GeneralCalibrationTab.tzeroView.TZeroCalGuid;
                // Types other than TZero list only records tied to the TZero calibration chosen in
                // tzeroView. TZero itself is queried with an empty guid.
                calGuids = GetTypedCalibrationGuids(currentCalObj.calibrationType, tzeroCalGuid);
            }

            this.calDataObj = calDatObject;

            if (!chkUseLatest.Checked || calGuids.Length == 0)
                fillContent(calDatObject);

            //If the user chooses to use the latest calibration, update the view with the first 
            //entry in the calibration list, and put latest calibration guid in the cal title bar
            else if (chkUseLatest.Checked && calGuids.Length > 0)
            {
                // With use-latest on, row 0 is selected and shown in place of calDatObject.
                selectedCalGuid = calGuids[0, 0];
                UpdateNavigationPanel(0);
            }

            //Fill the context menu to select which calibration to view
            contextMenuStrip1.Items.Clear();
            ToolStripItem item;
            if (!(calDataObj is dbTZeroCalData))
            {
                // TZero gets no "None" item, so a TZero calibration cannot be deselected from the
                // menu.
                item = contextMenuStrip1.Items.Add(iiAccessor.GetInstString("Common.Strings.CalGuidNone",
                    accessor.Startup));
                item.Tag = "Common.Strings.CalGuidNone";
                contextMenuStrip1.Items.Add("-");
            }

            item = contextMenuStrip1.Items.Add(iiAccessor.GetInstString("Common.Strings.CalGuidLatest",
                accessor.Startup));
            item.Tag = "Common.Strings.CalGuidLatest";
            contextMenuStrip1.Items.Add("-");

            for (int i = 0; i < calGuids.GetLength(0); i++)
            {
                //The guid is shown in [], since "&" is not displayed, change the format to what it is shown
                item = contextMenuStrip1.Items.Add(string.Format("{0} - [{1}]",calGuids[i,2],calGuids[i,1]));
                // The guid goes in Tag so that ItemClicked can find the row.
                item.Tag = calGuids[i, 0];
            }

            int selectedIndex = getGuidIndex(calGuids, selectedCalGuid);

            //Fill the panel with any matched calibration histories
            if (currentCalObj.calibrationType != "DSC.CalibrationTypes.TZero")
                pnlNavIndex.SelectDotByGuid(selectedCalGuid);

            if (currentCalObj.calibrationType != "DSC.CalibrationTypes.TZero")
            {
                fillDotPanel(calGuids, selectedCalGuid, pnlNavIndex);

                //Set the previous/next page button status
                btnPrevPage.Enabled = (selectedIndex > (pageSize - 1));
                btnNextPage.Enabled = (selectedIndex / pageSize) < ((calGuids.GetLength(0) - 1) / pageSize);
            }
            else if (accessor.Startup.UserLevel != "Normal")
            {
                fillDotPanel(calGuids, selectedCalGuid, pnlNavIndex);

                //Set the previous/next page button status
                btnPrevPage.Enabled = (selectedIndex > (pageSize - 1));
                btnNextPage.Enabled = (selectedIndex / pageSize) < ((calGuids.GetLength(0) - 1) / pageSize);
            }
            else
            {
                // TZero at the "Normal" level shows no navigation at all.
                btnPrevPage.Hide();
                btnNextPage.Hide();

                //Hide the filter button too, TZero has to be found in all cases
                btnEditFilter.Hide();

                lblPageNo.Hide();
                pnlNavIndex.Visible = false;
            }
        }

        #endregion

        /// <summary>
        /// Get the index of the given calibration guid in the guid string array
        /// </summary>
        /// <param name="guids"></param>
        /// <param name="selectedGuid"></param>
        /// <returns></returns>
        private static int getGuidIndex(string[,] guids, string selectedGuid)
        {
            // Matches on column 0. Returns -1 when the guid is absent.
            for (int i = 0; i < guids.GetLength(0); i++)
            {
                if (guids[i, 0] == selectedGuid)
                    return i;
            }

            return -1;
        }

        private void fillDotPanel(string[,] calGuidsIn, string theCalGuid, TADotPanel dotPanel)
        {
            int maxItems = calGuidsIn.GetLength(0);
            // A guid not in the list gives index -1. Integer division truncates toward zero, so -1
            // / 10 is page 0 and the first page is shown before the selection is cleared below.
            int selectedIndex = getGuidIndex(calGuidsIn, theCalGuid);

            //display only ten calibration records per page
            int pageIndex = selectedIndex / pageSize;

            //display the page number
            this.lblPageNo.Text = (pageIndex + 1).ToString(CultureInfo.InvariantCulture);

            //Display the navigation panel only when there is more items to display
            ShowHideNavigationControls();

            List<string> dotguids = new List<string>();
            for (int i = pageIndex * pageSize; i < (pageIndex + 1) * pageSize; i++)
            {
                // The last page may hold fewer than 10 dots: 23 records give 3 dots on page 2.
                if (i >= maxItems)
                    break;

                dotguids.Add(calGuidsIn[i, 0]);
            }

            dotPanel.UpdateDotPanel(dotguids, selectedIndex);

            // A guid that is not in the list clears the selection.
            if (selectedIndex < 0)
            {
                UnselectCalibration();
            }
        }

        private void UpdateNavigationPanel(int newIndex)
        {
            // newIndex must be a valid row. A row of -1 or a row past the end throws.
            selectedCalGuid = calGuids[newIndex, 0];

            fillDotPanel(calGuids, selectedCalGuid, pnlNavIndex);
            pnlNavIndex.SelectDotByGuid(selectedCalGuid);

            // A record no longer in the history shows as an empty record of this form's type.
            calDataObj = CalibrationAccessor.GetCalibrationResultsFromHistory<dbBaseCalData>(accessor.Startup.InstSerial, selectedCalGuid)
                ?? Activator.CreateInstance(calDataObj.GetType(), new object[] { "" }) as dbBaseCalData;
            fillContent(calDataObj);

            //Set the previous/next page button status
            btnPrevPage.Enabled = (newIndex > (pageSize - 1));
            btnNextPage.Enabled = (newIndex / pageSize) < ((calGuids.GetLength(0) - 1) / pageSize);

            // Choosing a TZero record notifies the other forms through tzeroView.
            if (calDataObj is dbTZeroCalData)
            {
                tzeroCalGuid = calDataObj.tzeroguid;
                if (GeneralCalibrationTab.tzeroView.tzeroSelectionChanged != null)
                    GeneralCalibrationTab.tzeroView.tzeroSelectionChanged(GeneralCalibrationTab.tzeroView.calDataObj, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Get a control by the calibration object's property name
        /// </summary>
        /// <param name="ctrlName"></param>
        /// <returns></returns>
        private Control getControlByName(string ctrlName)
        {
            // Record fields map to display controls by naming convention: the field name plus "__"
            // is the control name, so the field "mass" fills "mass__". The ControlCollection
            // string indexer ignores case, so the field "experimentGuid" still finds the control
            // "experimentguid__".
            ctrlName = ctrlName + "__";
            foreach (Control ctrl in clpPanel.Controls)
            {
                //Find the panel for the calibration panel
                //In this loop, find the exact child control under the panel
                if (!(ctrl is Panel))
                    continue;

                dbBaseTCalData calObj = calDataObj;
                // The active data panel is searched first, and there a name with one extra
                // underscore is also accepted. Windows Forms needs distinct control names, so a
                // field shown on two panels (deltaT_Offset__ and deltaT_Offset___) can still
                // resolve on either.
                if (ctrl.Name == "pnlHolder" && calObj != null && calObj.dataPanel != null)
                {
                    //try to find the expanded panel first

                    Control dataPanelCtrl = calObj.dataPanel.Controls[ctrlName] ??
                                    calObj.dataPanel.Controls[ctrlName + "_"];

                    //If found it, return it, or go to next inner control's loop
                    if (dataPanelCtrl != null)
                        return dataPanelCtrl;

                    //If control is not found in panel, go to each observers panel children
                    //for the saught control
                    foreach (Control containerCtrl in ctrl.Controls)
                    {
                        if (containerCtrl is Panel)
                        {
                            Panel pn = containerCtrl as Panel;

                            foreach (Control innerCtrl in pn.Controls)
                            {
                                if (innerCtrl is FlowLayoutPanel)
                                {
                                    FlowLayoutPanel layoutPanel = innerCtrl as FlowLayoutPanel;
                                    if (layoutPanel.Controls[ctrlName] != null)
                                        return layoutPanel.Controls[ctrlName];
                                }

                                if (innerCtrl is TableLayoutPanel)
                                {
                                    TableLayoutPanel layoutPanel = innerCtrl as TableLayoutPanel;
                                    if (layoutPanel.Controls[ctrlName] != null)
                                        return layoutPanel.Controls[ctrlName];
                                }
                            }
                        }
                    }
                }

                //In the case the panel is not expended, the controls directly go to collaps panel
                //In this loop, find the exact child control under the panel
                if (ctrl.Controls[ctrlName] != null)
                    return ctrl.Controls[ctrlName];

                //If control is not found in panel, go to each observers panel children
                //for the saught control
                foreach (Control containerCtrl in ctrl.Controls)
                {
                    if (containerCtrl is FlowLayoutPanel)
                    {
                        FlowLayoutPanel layoutPanel = containerCtrl as FlowLayoutPanel;
                        if (layoutPanel.Controls[ctrlName] != null)
                            return layoutPanel.Controls[ctrlName];
                    }

                    if (containerCtrl is TableLayoutPanel)
                    {
                        TableLayoutPanel layoutPanel = containerCtrl as TableLayoutPanel;
                        if (layoutPanel.Controls[ctrlName] != null)
                            return layoutPanel.Controls[ctrlName];
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Put the data panel that matches the calibration object into the holder panel
        /// </summary>
        private void initializePanels(dbBaseTCalData calObj)
        {
            //If there is no cal object available, ignore it.  
            if (calObj == null)
                return;

            //Remove the degin window for the tzero since that height is gone
            if (calDataObj != null && calDataObj is dbTZeroCalData)
            {
                // For TZero the base content panel is removed for good. ShowHidePanels only walks
                // clpPanel.Controls, so it no longer resizes that panel afterwards.
                pnlBaseContent.Height = 0;
                clpPanel.Controls.Remove(pnlBaseContent);
            }

            Panel panel;
            // TZero and T1 records share pnlT0. Any other record type throws.
            if (calObj is dbTZeroCalData)
                panel = pnlT0;
            else if (calObj is dbTempCalData)
                panel = pnlTemp;
            else if (calObj is dbKCellCalData)
                panel = pnlKCell;
            else if (calObj is dbT1CalData)
                panel = pnlT0;
            else if (calObj is dbStdHCCalData)
                panel = pnlStdHC;
            else if (calObj is dbRevHCCalData)
                panel = pnlRevHC;
            else
                throw new NotSupportedException("No such calibration object in assignPanelToBody function.");

            // The panel is opened to its full designed height before it is placed, because
            // collapsing sets heights to 0.
            panel.Height = panel.MaximumSize.Height;

            calObj.dataPanel = panel;

            // The holder keeps only one data panel at a time.
            pnlHolder.Controls.Clear();
            pnlHolder.Controls.Add(panel);
            ShowHidePanels(true);
        }

        /// <summary>
        /// show the Temperature calibration table
        /// </summary>
        /// <param name="tempTable"></param>
        private void fillTemperatureTable(dbTempCalData.tempTableStruct tempTable)
        {
            if (tempTable == null)
                return;

            lvTempTable.Items.Clear();

            for (int i = 0; i < tempTable.tempValues.GetLength(1); i++)
            {
                if (string.IsNullOrEmpty(tempTable.standardNames[0, i]))
                    continue;

                // Rows without a standard name are skipped. Values are shown with two decimals.
                ListViewItem item = new ListViewItem(accessor.GetInstString(tempTable.standardNames[0, i]));
                item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] 
                { 
                    new ListViewItem.ListViewSubItem(item, tempTable.tempValues[0, i, 0].ToString("F2")),
                    new ListViewItem.ListViewSubItem(item, tempTable.tempValues[0, i, 1].ToString("F2")),
                    new ListViewItem.ListViewSubItem(item, tempTable.tempValues[1, i, 1].ToString("F2")),
                    new ListViewItem.ListViewSubItem(item, tempTable.tempValues[2, i, 1].ToString("F2")),
                });
                lvTempTable.Items.Add(item);
            }
        }

        /// <summary>
        /// Get the calibration guids with the specified type, further refined by tzero guid
        /// </summary>
        /// <param name="calType"></param>
        /// <param name="tzeroGuid"></param>
        /// <returns></returns>
        private static string[,] GetTypedCalibrationGuids(string calType, string tzeroGuid)
        {
            // Any query failure propagates to the caller.
            string selectionString = GetAdditionalFilter(calType);
            return CalibrationAccessor.GetCalibrationGuidsByType(iiAccessor.GetInstAccessor(null).Startup.InstSerial, 
                calType, tzeroGuid, selectionString);
        }

        /// <summary>
        /// querry the calibration information
        /// </summary>
        /// <param name="calType"></param>
        /// <returns></returns>
        private static string[,] GetTypedCalibrationGuids(string calType)
        {
            string[,] calGuids = null;

            if (iiAccessor.GetInstAccessor(null) != null)
            {
                try
                {
                    string selectionString = GetAdditionalFilter(calType);
                    calGuids = CalibrationAccessor.GetCalibrationGuidsByType(iiAccessor.GetInstAccessor(null).Startup.InstSerial,
                        calType, selectionString);
                }
                catch
                {
                    // On any failure, or without an instrument accessor, the result is null.
                    calGuids = null;
                }
            }

            return calGuids;
        }
        #region utilities
        /// <summary>
        /// fill the content of the calibration panel with the content from an currently activated calibration object
        /// </summary>
        /// <param name="obj">the calibration object</param>
        private void fillContent(dbBaseCalData obj)
        {
            dbBaseTCalData calObj = obj ?? Activator.CreateInstance(obj.GetType(), new object[] { "" }) as dbBaseTCalData;

            if (calObj == null)
                return;

            // A record whose datetime is DateTime.MinValue counts as empty, and this form keeps an
            // empty selectedCalGuid for it.
            selectedCalGuid = calObj.datetime == DateTime.MinValue
                ? ""
                : calObj.calibrationGuid;

            initializePanels(calObj);

            // Only a record with a date fills the title and the fields. An empty record shows "not
            // selected".
            if (calObj.datetime > DateTime.MinValue)
            {
                lblTitle.Text = string.Format("{0} [{1} {2}]",
                    accessor.GetInstString(calObj.calibrationType), calObj.datetime.ToShortDateString(),
                    calObj.datetime.ToLongTimeString());

                FieldInfo[] fields = calObj.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                //if this field corresponds to a control having the same name, plus a "__" suffix, then fill it in

                foreach (FieldInfo field in fields)
                {
                    Control fieldControl = getControlByName(field.Name);

                    if (field.Name == "cellConstant")
                    {
                        float[] comp = field.GetValue(calObj) as float[];
                        // The three text boxes are filled only when exactly three values exist.
                        if (comp != null && comp.Length == 3)
                        {
                            cellconstantT1.Text = comp[0].ToString("F4");
                            cellconstantT4.Text = comp[1].ToString("F4");
                            cellConstantT4p.Text = comp[2].ToString("F4");
                        }
                    }
                    else if (field.Name == "temperatureTable")
                    {
                        fillTemperatureTable(field.GetValue(calObj) as dbTempCalData.tempTableStruct);
                    }

                    if (fieldControl != null)
                    {
                        object val = field.GetValue(calObj);
                        fieldControl.Text = getValueDisplayString(val);
                    }
                }
            }
            else
            {
                lblTitle.Text = string.Format("{0} [{1}]",
                    accessor.GetInstString(calObj.calibrationType), ThermalResources.Properties.Resources.CalibrationNotSelected);

                if (string.IsNullOrEmpty(selectedCalGuid))
                {
                    name__.Text = "";
                    description__.Text = ThermalResources.Properties.Resources.CalibrationNotImplemented;
                }
            }

            UpdateApplyCancelButtons();
        }

        /// <summary>
        /// Enable/Disable Apply & Cancel buttons, based on whether the calibration has 
        /// changed the existing calibration application.
        /// </summary>
        public void UpdateApplyCancelButtons()
        {
            // An empty selection compares as the "None" key.
            string selectedGuid = string.IsNullOrEmpty(selectedCalGuid) ? "Common.Strings.CalGuidNone" : selectedCalGuid;
            int calIndex = CalibrationAccessor.GetIndexByCalType(calDataObj.GetType().ToString(), accessor.Startup.InstType);

            // The buttons count as unchanged only when both the selected guid and the use-latest
            // flag match what the instrument holds for this calibration type.
            // "Common.Strings.CalGuidNone" stands for no selection in InstCalSetGuids.
            bool firstOpen =
                GeneralCalibrationTab.InstCalSetGuids[calIndex] == selectedGuid &&
                chkUseLatest.Checked == GeneralCalibrationTab.UseLatest[calIndex];

            if (calDataObj is dbTZeroCalData)
            {
                butCancel.Visible = false;
                butApply.Visible = false;
            }
            else
            {
                butCancel.Visible = !firstOpen;
                butApply.Visible = !firstOpen;
            }

            //Apply is only possible while the instrument is stopped
            butApply.Enabled = (accessor.Startup.InstrumentState == XmlRpc.BaseInterface.ProcedureState.Stopped);

            // Apply and the use-latest switch are enabled only while the instrument is stopped,
            // whatever was selected.
            chkUseLatest.Enabled = accessor.Startup.InstrumentState == XmlRpc.BaseInterface.ProcedureState.Stopped;
        }

        /// <summary>
        /// Get the value displayed in the control, which is translated if the object to display is
        /// a string
        /// </summary>
        /// <param name="valueObj"></param>
        /// <returns></returns>
        private string getValueDisplayString(object valueObj)
        {
            if (valueObj == null)
                return "";

            // Strings are translated through GetInstString. Other values use ToString in the
            // current culture.
            string valueText = valueObj.ToString();

            if (valueObj is string)
                return accessor.GetInstString(valueText);
            else
                return valueText;
        }

        /// <summary>
        /// Expand/collapse the panel that holds the calibration picture and info. 
        /// </summary>
        /// <param name="show">if true, show the bottom panels</param>
        private void ShowHidePanels(bool show)
        {
            SuspendLayout();
            foreach (Control childContainer in clpPanel.Controls)
            {
                if (childContainer is Panel && (childContainer.Name == "pnlBaseContent" || childContainer.Name == "pnlBaseBody"))
                {
                    // Each panel opens to its MaximumSize height or closes to 0. The form height
                    // is recomputed after each change.
                    childContainer.Height = show ? childContainer.MaximumSize.Height : 0;
                    AddjustFormHeight();
                }
            }

            ResumeLayout();
        }

        /// <summary>
        /// Show the navigation controls only when there are calibrations to navigate
        /// </summary>
        private void ShowHideNavigationControls()
        {
            int count = calGuids.GetLength(0);

            pnlNavIndex.Visible = count >= 1;
            // Paging appears only above one page: 10 records hide it and 11 show it. The dots show
            // for one record or more.
            btnNextPage.Visible = count > pageSize;
            btnPrevPage.Visible = count > pageSize;
            lblPageNo.Visible = count > pageSize;
        }

        /// <summary>
        /// To get the closest height to hold all the object contains.
        /// </summary>
        private void AddjustFormHeight()
        {
            dbBaseTCalData calObj = calDataObj;
            if (calObj == null || calDataObj == null ||
                calObj.dataPanel == null)
                return;

            pnlName.Height = description__.Bottom + 6;

            // A data panel that holds only its GroupBox, or any data panel while nothing is
            // selected, is collapsed to 0.
            if (calObj.dataPanel.Controls.Count == 1 && calObj.dataPanel.Controls[0] is GroupBox
                || string.IsNullOrEmpty(selectedCalGuid))
                calObj.dataPanel.Height = 0;

            if (string.IsNullOrEmpty(selectedCalGuid))
                pnlBaseBody.Height = 0;

            // The form height is the sum of the visible parts plus 8. With a title of 20, a name
            // panel of 50, a data panel of 100, base panels of 0 and navigation of 30, the height
            // is 208.
            Height = lblTitle.Height + pnlName.Height + calObj.dataPanel.Height + pnlBaseContent.Height + pnlBaseBody.Height + pnlNavigation.Height + 8;
        }

        private string GetDeletionSQLString(string calibrationID, dbBaseTCalData calObj)
        {
            if (calObj != null)
            {
                string calType = calObj.calibrationType;


                //Get the calibration type's database table name

                string tableName = GetCalTableName(calType);

                // Each single quote in the ID is doubled so the ID stays inside one quoted SQL
                // literal.
                string safeID = calibrationID == null ? null : calibrationID.Replace("'", "''");

                string sqlString = string.Format("delete from {0} where calibrationguid = '{1}'", tableName, safeID);
                // This table is matched on the record's timestamp text, not on its guid. For it,
                // calibrationID must be that timestamp written in exactly this to_char pattern.
                if (tableName == "tgaweightcalibration")
                    sqlString = string.Format("delete from {0} where (to_char(datetime, 'FMMM/FMDD/YYYY FMHH12:FMMI:FMSS AM') = '{1}')", tableName, safeID);
                return sqlString;
            }
            return "";
        }
        #endregion
    }
}
