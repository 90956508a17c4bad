/*
 * Builds a tab where the user picks calibration and standard DSC procedures by checkbox, edits
 * each one in an embedded template form, and then sends the chosen set to the running queue,
 * starts it, or schedules it. The constructor fills templateDictionary with one key per procedure
 * type and asks whether to reuse the last-saved templates. InitializeCalibrationSet then loads
 * each template into a TabPage that hosts a ProcedureTemplate form, and links each checkbox and
 * its label to that page through Tag. SyncCheckBoxandForms keeps the tab control showing only the
 * pages whose box is checked. The run, queue and schedule buttons all call GetAllProceduresList,
 * which first runs the weight check, then collects procedures from the shown pages, adjusts their
 * layout objects and writes each layout back as XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CalroVex.InstrumentGeneralUI;
using CalroVex.Misc.CustomControls;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalGeneral.Scheduling;
using CalroVex.ThermalResources.Properties;
using CalroVex.UIComponents;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    public class ExperimentCalibrationTab : PrintableDocTabFromStringBase
    {
        /// <summary>
        /// Shared across instances; ResolveFileName and the folder dialog set it to the chosen save
        /// folder, and it is stored before any trailing backslash is added.
        /// </summary>
        public static string filePath = null;
        public static string tokens = null;

        public string ResolvedFileName { get; set; }

        /// <summary>
        /// Recomputed on each SyncCheckBoxandForms pass; it is true when at least one checkbox with
        /// a page is checked, and it decides whether the footer is shown.
        /// </summary>
        bool _checkedBox = false;
        /// <summary>
        /// Set only in the constructor from the user's Yes/No answer, before
        /// InitializeCalibrationSet reads it to choose between saved and fresh templates.
        /// </summary>
        bool useLastSaved = false;

        /// <summary>
        /// The third dot-separated segment of each key selects the tab caption in
        /// Add_CalibrationSetup. The middle segment ("StandardTypes", "CalibrationTypes" or
        /// "ModulatedTypes") selects which template folder is read.
        /// </summary>
        private const string ConditioningType = "DSC.StandardTypes.Conditioning";
        private const string CyclicType = "DSC.StandardTypes.Cyclic";
        private const string TzeroType = "DSC.CalibrationTypes.TZero";
        private const string TemperatureType = "DSC.CalibrationTypes.Temperature";
        public const string CellTemperatureType = "DSC.CalibrationTypes.KCell";
        private const string HeatCapType = "DSC.CalibrationTypes.StdHeatCapacity";
        private const string MdscHeatCapType = "DSC.ModulatedTypes.RevHeatCapacity";
        /// <summary>
        /// Assigned in the constructor to a per-user application-data folder that ends with the
        /// instrument serial number. Reuse of saved templates reads .tmp files from this folder,
        /// and the run and queue buttons empty it.
        /// </summary>
        public static string lastUsedTemplateRoot = "";

        private object _procedure;

        public object Procedure
        {
            get { return _procedure; }

            private set
            {
                // The value is not stored directly. A new object of the same runtime type is built
                // by calling its constructor with true and the incoming value, and that object is
                // stored. A null value, or one equal to the current procedure, is ignored.
                if (value != null && !value.Equals(_procedure))
                    _procedure = Activator.CreateInstance(value.GetType(), true, value);
            }
        }

        public object SampleInfo
        {
            // Read by reflection-style field access on Procedure; returns null when no procedure
            // has been set.
            get { return (Procedure == null) ? null : iiAccessor.GetObjectField("SampleInfo", Procedure); }
        }

        public object TestInfo
        {
            get { return (Procedure == null) ? null : iiAccessor.GetObjectField("TestInfo", Procedure); }
        }

        public static bool AutoExpend { get; set; }

        protected override string PrintString
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The order of steps matters here. The root folder has to be set before LastUsedFileExists
        /// checks it, useLastSaved has to be set before InitializeCalibrationSet runs, and every
        /// dictionary key has to exist before InitializeCalibrationSet iterates and indexes them.
        /// </summary>
        public ExperimentCalibrationTab(IAppDoc doc, IAppViewSettings settings)
            : base(doc, settings)
        {
            conditioningProcedure = null;
            baselinesProcedure = null;
            tzeroProcedure = null;
            tempCellProcedure = null;
            tempProcedure = null;
            heatCPProcedure = null;
            mdscProcedure = null;
            // Each value starts out null and is replaced with a real TabPage only when its
            // template loads in Add_CalibrationSetup.
            templateDictionary = new Dictionary<string, TabPage>();

            Title = Resources.CalExperimentListTitle;

            ExperimentCalibrationViewSettings viewSettings = settings as ExperimentCalibrationViewSettings;
            if (viewSettings != null)
                viewSettings.ConnectView(this);

            InitializeComponent();

            iiAccessor iiAccs = iiAccessor.GetInstAccessor();
            lastUsedTemplateRoot = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TA Instruments\\TRIOS\\Discovery DSC\\LastCalTemplates\\" + iiAccs.Startup.InstSerial;

            // Keys are inserted from modulated heat capacity through to conditioning.
            // InitializeCalibrationSet and GetAllProceduresList walk them in reverse, so
            // conditioning is handled first and modulated heat capacity last.
            templateDictionary.Add(MdscHeatCapType, mdscProcedure);
            templateDictionary.Add(HeatCapType, heatCPProcedure);
            templateDictionary.Add(TemperatureType, tempProcedure);
            templateDictionary.Add(CellTemperatureType, tempCellProcedure);
            templateDictionary.Add(TzeroType, tzeroProcedure);
            templateDictionary.Add(CyclicType, baselinesProcedure);
            templateDictionary.Add(ConditioningType, conditioningProcedure);

            //FilePathDialog
            buttonPathDialog.Tag = textBoxDefaultPath;
            buttonPathDialog.Click += buttonPathDialog_Click;

            //File Path Group
            controlExpander.ExpandedState = true;

            // The offline message label is taken out of the layout panel, so pnlLayout holds only
            // the procedure tabs.
            pnlLayout.Controls.Remove(lblOfflineMessage);

            #region LastUsedFileLoad

            // The question is asked only when the last-used folder holds at least one file in any
            // subfolder. Otherwise useLastSaved stays false and fresh templates are loaded.
            if (LastUsedFileExists())
            {
                DialogResult yesOrNo = TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationSetup, Resources.AutoCalUseLatest, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (yesOrNo == DialogResult.Yes)
                {
                    useLastSaved = true;
                }
            }
            #endregion

            InitializeCalibrationSet(iiAccs);
            VisibleChanged += ExperimentCalibrationTab_VisibleChanged;
        }

        TabPage conditioningProcedure;
        TabPage baselinesProcedure;
        TabPage tzeroProcedure;
        TabPage tempCellProcedure;
        TabPage tempProcedure;
        TabPage heatCPProcedure;
        TabPage mdscProcedure;
        public Dictionary<string, TabPage> templateDictionary;

        public void InitializeCalibrationSet(iiAccessor accessor)
        {
            // The folder is created here so that GetFiles does not fail the first time this runs
            // on a machine.
            if (!Directory.Exists(lastUsedTemplateRoot)) Directory.CreateDirectory(lastUsedTemplateRoot);

            DirectoryInfo di = new DirectoryInfo(lastUsedTemplateRoot);
            FileInfo[] files = di.GetFiles();
            // The keys are copied into a list before looping, because Add_CalibrationSetup writes
            // into templateDictionary through its ref parameter while the loop runs.
            List<string> templateKeys = new List<string>(templateDictionary.Keys.Reverse());
            foreach (string key in templateKeys)
            {
                var fileTypeExists = false;

                if (useLastSaved)
                {
                    // A saved file counts for a type when its name contains the full type key. For
                    // example, "DSC.CalibrationTypes.TZero.tmp" matches TzeroType, so the setup is
                    // rebuilt from the saved copy and its checkbox is pre-checked.
                    foreach (var file in files.Where(file => file.ToString().Contains(key)))
                    {
                        fileTypeExists = true;
                        Add_CalibrationSetup(pnlLayout, key, false, ref templateDictionary);
                        // These boxes are checked before the CheckedChanged handlers are attached
                        // further down, so none of these assignments trigger
                        // AnyCheckBox_CheckedChanged.
                        switch (key)
                        {
                            case ConditioningType:
                                condCheckBox.Checked = true;
                                break;

                            case CyclicType:
                                baselineCheckBox.Checked = true;
                                break;

                            case TzeroType:
                                tzeroCheckBox.Checked = true;
                                break;

                            case CellTemperatureType:
                                tempKCellCheckBox.Checked = true;
                                break;

                            case TemperatureType:
                                temperatureCheckBox.Checked = true;
                                break;

                            case HeatCapType:
                                heatCPCheckBox.Checked = true;
                                break;

                            case MdscHeatCapType:
                                mdscCheckBox.Checked = true;
                                break;
                        }
                    }
                    // When reuse was chosen but no saved file exists for this type, the fresh
                    // template is loaded and the box stays unchecked.
                    if (!fileTypeExists)
                        Add_CalibrationSetup(pnlLayout, key, true, ref templateDictionary);
                }
                else
                    Add_CalibrationSetup(pnlLayout, key, true, ref templateDictionary);
            }

            // Each checkbox and its label are linked to their TabPage through Tag. If a template
            // failed to load, its dictionary value is still null, so the Tag is null and
            // SyncCheckBoxandForms disables that control.
            condCheckBox.Tag = templateDictionary[ConditioningType];
            baselineCheckBox.Tag = templateDictionary[CyclicType];
            tzeroCheckBox.Tag = templateDictionary[TzeroType];
            tempKCellCheckBox.Tag = templateDictionary[CellTemperatureType];
            temperatureCheckBox.Tag = templateDictionary[TemperatureType];
            heatCPCheckBox.Tag = templateDictionary[HeatCapType];
            mdscCheckBox.Tag = templateDictionary[MdscHeatCapType];

            condCheckBoxLabel.Tag = templateDictionary[ConditioningType];
            baselineCheckBoxLabel.Tag = templateDictionary[CyclicType];
            tzeroCheckBoxLabel.Tag = templateDictionary[TzeroType];
            cellConstantCheckBoxLabel.Tag = templateDictionary[CellTemperatureType];
            temperatureCheckBoxLabel.Tag = templateDictionary[TemperatureType];
            heatKcpCheckBoxLabel.Tag = templateDictionary[HeatCapType];
            reversingCheckBoxLabel.Tag = templateDictionary[MdscHeatCapType];


            pnlCheckBoxes.SuspendLayout();
            // Add_CalibrationSetup added every loaded page to the tab control. This sync clears
            // them all again and leaves only the pre-checked ones.
            SyncCheckBoxandForms();
            pnlCheckBoxes.ResumeLayout();

            // The handlers are attached only after the initial sync, so user toggles are the only
            // thing that reach AnyCheckBox_CheckedChanged.
            condCheckBox.CheckedChanged += AnyCheckBox_CheckedChanged;
            tempKCellCheckBox.CheckedChanged += AnyCheckBox_CheckedChanged;
            temperatureCheckBox.CheckedChanged += AnyCheckBox_CheckedChanged;
            tzeroCheckBox.CheckedChanged += AnyCheckBox_CheckedChanged;
            baselineCheckBox.CheckedChanged += AnyCheckBox_CheckedChanged;
            heatCPCheckBox.CheckedChanged += AnyCheckBox_CheckedChanged;
            mdscCheckBox.CheckedChanged += AnyCheckBox_CheckedChanged;
            // Fills the save path box, either from its existing text or from the "savepath"
            // preference, and updates the expander caption.
            ResolveFileName();
        }

        /// <summary>
        /// When the tab becomes visible, this records the document file name as the active one;
        /// hiding the tab changes nothing.
        /// </summary>
        void ExperimentCalibrationTab_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                return;
            DocTabBase tab = sender as DocTabBase;
            if (tab != null)
            {
                ThermalCalibrationBaseDoc.ActiveDocumentName = tab.Doc.FileName;
            }
        }

        /// <summary>
        /// Rebuilds the visible pages, then brings the toggled box's page to the front when the box
        /// was just checked.
        /// </summary>
        void AnyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox c = sender as CheckBox;
            SyncCheckBoxandForms();
            SelectTab(c);

            pnlCheckBoxes.ResumeLayout();
        }

        /// <summary>
        /// Every page is cleared first, and the page of each checked box is added back in the order
        /// of the table's controls: conditioning, baseline, TZero, cell constant, temperature, heat
        /// capacity, modulated. The page added last ends up selected.
        /// </summary>
        private void SyncCheckBoxandForms()
        {
            _checkedBox = false;
            tabControl1.TabPages.Clear();
            foreach (Control control in tableLayoutPanelCheckBoxes.Controls)
            {
                // Controls with no page, such as the separator panel1 or the box for a template
                // that failed to load, are disabled so they cannot be used.
                if (control.Tag != null)
                {
                    if (control is CheckBox)
                    {
                        var alreadyExists = false;
                        foreach (TabPage page in tabControl1.TabPages)
                        {
                            // Pages are compared by caption text rather than by reference.
                            if (((TabPage)control.Tag).Text == page.Text)
                            {
                                alreadyExists = true;
                            }
                        }
                        if (((CheckBox)control).Checked)
                        {
                            _checkedBox = true;
                            if (!alreadyExists) tabControl1.TabPages.Add((TabPage)control.Tag);
                            tabControl1.SelectedTab = (TabPage)control.Tag;
                        }
                        else
                        {
                            if (alreadyExists) tabControl1.TabPages.Remove((TabPage)control.Tag);
                        }
                    }
                }
                else
                    control.Enabled = false;
            }

            // When nothing is checked, the border and the footer with the path and the run, queue
            // and schedule buttons are hidden.
            if (!_checkedBox)
            {
                pnlLayout.BorderStyle = BorderStyle.None;
                pnlFooter.Visible = false;
            }
            else
            {
                pnlLayout.BorderStyle = BorderStyle.FixedSingle;
                pnlFooter.Visible = true;
            }
        }

        /// <summary>
        /// A null sender is ignored. Unchecking a box leaves the selection that the sync chose.
        /// </summary>
        private void SelectTab(CheckBox selectedCheckBox)
        {
            if (selectedCheckBox == null) return;
            if (selectedCheckBox.Checked)
                tabControl1.SelectedTab = (TabPage)selectedCheckBox.Tag;
        }

        /// <summary>
        /// Searches all subfolders, so a file nested anywhere under the root is enough to trigger
        /// the reuse prompt.
        /// </summary>
        private static bool LastUsedFileExists()
        {
            return Directory.Exists(lastUsedTemplateRoot) && Directory.EnumerateFiles(lastUsedTemplateRoot, "*", SearchOption.AllDirectories).Any();
        }

        /// <summary>
        /// Loads one template and hosts it in a new TabPage. For example,
        /// "DSC.CalibrationTypes.KCell" splits so that tokens[2] is "KCell"; the caption becomes
        /// Resources.CellConstant and the fresh file read is
        /// LocalCalTemplatePath\DSC.CalibrationTypes.KCell.tmp.
        /// </summary>
        private void Add_CalibrationSetup(Control panel, string calType, bool newTemplate, ref Dictionary<string, TabPage> procedureDict)
        {
            // This local array shadows the static tokens field, and it assumes the key has at
            // least three dot-separated parts.
            string[] tokens = calType.Split('.');
            string procedureType = tokens[2];

            if (procedureType == "KCell") { procedureType = Resources.CellConstant; }
            if (procedureType == "StdHeatCapacity") { procedureType = Resources.DirHeatCapacity; }
            if (procedureType == "Temperature") { procedureType = Resources.Temperature; }
            if (procedureType == "TZero") { procedureType = Resources.TZeroCal_CalName; }
            if (procedureType == "RevHeatCapacity") { procedureType = Resources.HeatCapCalRev_CalName; }
            if (procedureType == "Cyclic") { procedureType = Resources.Cyclic; }
            if (procedureType == "Conditioning") { procedureType = Resources.CellConditioning; }

            //Read in respective template
            string templatePath;

            // "Modulated" is checked before "Calibration" to choose the folder. Any other key,
            // meaning the StandardTypes ones, uses the standard template folder.
            if (newTemplate)
            {
                if (calType.Contains("Modulated")) templatePath = iiAccessor.LocalModTemplatePath;
                else if (calType.Contains("Calibration")) templatePath = iiAccessor.LocalCalTemplatePath;
                else templatePath = iiAccessor.LocalStdTemplatePath;
            }
            else
                templatePath = lastUsedTemplateRoot;

            string fileName = string.Format(@"{0}\{1}.tmp", templatePath, calType);
            object procedure = iiAccessor.OpenTemplateFile(fileName);

            // If a saved template cannot be opened, the method calls itself once with newTemplate
            // true to fall back to the fresh template. If the fresh one also fails, the user gets
            // a message and the dictionary entry is left as it was.
            if (procedure == null)
            {
                if (!newTemplate)
                    Add_CalibrationSetup(panel, calType, true, ref procedureDict);
                else
                    TAMessageBox.Show(MainApp.App.MainForm, Resources.FailOpenTemplateTitle, string.Format(Resources.FailedOpenTemplate, procedureType));
            }
            else
            {
                // Saved templates are passed with false and fresh ones with the default argument,
                // so the two sources go through different limit handling.
                if (newTemplate)
                    procedure = iiAccessor.GetProcedureWithTempLimits(procedure);
                else
                    procedure = iiAccessor.GetProcedureWithTempLimits(procedure, false);
                procedureDict[calType] = new TabPage(procedureType);

                // The form is embedded as a child control, so it has to be non-top-level before it
                // can be added to the page.
                Form form = new ProcedureTemplate(procedure, calType, panel);
                form.TopLevel = false;
                form.Visible = true;
                procedureDict[calType].Controls.Add(form);
                tabControl1.TabPages.Add(procedureDict[calType]);
                // The page's Tag holds the type key string; the checkbox Tags later hold the page
                // itself.
                procedureDict[calType].Tag = calType;
            }
        }


        #region Viewsettings
        public static IAppViewSettings CreateDefaultViewSettings()
        {
            return new ExperimentCalibrationViewSettings();
        }
        #endregion // Viewsettings

        #region IAppView
        /// <summary>
        /// Enables File &gt; Print while this tab is active; every other command falls through to
        /// the base class.
        /// </summary>
        public override bool TweakMenuItem(MenuItemWrapper mi)
        {
            bool tweaked = false;
            switch (mi.MenuCmd)
            {
                case "FilePrint":
                    mi.Enabled = true;
                    tweaked = true;
                    break;
                default:
                    break;
            }

            if (!tweaked)
            {
                tweaked = base.TweakMenuItem(mi);
            }

            return tweaked;
        }

        /// <summary>
        /// Handles File &gt; Print through the base print routine; any other command goes to the
        /// base handler, and that result is returned.
        /// </summary>
        public override bool HandleCmd(MenuItemWrapper mi)
        {
            bool handled = false;
            switch (mi.MenuCmd)
            {
                case "FilePrint":
                    handled = true;
                    base.OnPrint();
                    break;

                default:
                    break;
            }

            if (!handled)
            {
                handled = base.HandleCmd(mi);
            }
            return handled;
        }
        #endregion // IAppView

        #region File_Path_Info
        private void button1_Click(object sender, EventArgs e)
        {
            // Clears the shown path. The next ResolveFileName call then falls back to the saved
            // "savepath" preference.
            textBoxDefaultPath.Text = "";
        }

        public void ResolveFileName()
        {
            IDocViewApp docViewApp = MainApp.App as IDocViewApp;
            if (docViewApp != null)
            {
                // Text the user has already chosen takes priority over the preference value.
                textBoxDefaultPath.Text = !string.IsNullOrEmpty(textBoxDefaultPath.Text) ? textBoxDefaultPath.Text : docViewApp.Settings.GetPreferenceValue("savepath").ToString();
                ResolvedFileName = textBoxDefaultPath.Text;
                filePath = ResolvedFileName;
            }

            // A trailing separator is added only to ResolvedFileName, so "C:\Data" becomes
            // "C:\Data\" there, while filePath keeps "C:\Data". An empty path is left empty.
            if (ResolvedFileName.Length > 0 && ResolvedFileName[ResolvedFileName.Length - 1] != '\\')
                ResolvedFileName += "\\";

            controlExpander.ExpanderText = Resources.FileNamePrefix + ResolvedFileName;
        }

        private void buttonPathDialog_Click(object sender, EventArgs e)
        {
            TAFolderBrowser taFolderBrowser = new TAFolderBrowser();
            DialogResult result = taFolderBrowser.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The target box is found through the sender's Tag. If that Tag is not a
                // RichTextBox, the chosen folder is dropped.
                if (!(sender is Control) || !((sender as Control).Tag is RichTextBox))
                    return;
                RichTextBox richTextBox = (sender as Control).Tag as RichTextBox;
                if (richTextBox != null)
                {
                    richTextBox.Text = taFolderBrowser.SelectedDirectory;
                }

                if (richTextBox != null) filePath = richTextBox.Text;
                ResolveFileName();
            }
        }
        #endregion

        /// <summary>
        /// Empties the top-level files of the last-used folder (subfolders are not touched), builds
        /// the procedure list, and adds it to the running queue.
        /// </summary>
        private void queueButton_Click(object sender, EventArgs e)
        {
            DirectoryInfo di = new DirectoryInfo(lastUsedTemplateRoot);
            foreach (FileInfo file in di.GetFiles())
                file.Delete();

            List<object> finalProcedures = GetAllProceduresList();

            // An empty list means either that nothing is checked or that the user declined the
            // weight warning, so nothing is queued.
            if (finalProcedures == null || finalProcedures.Count == 0)
                return;

            if (!iiAccessor.SendProceduresToRunningQueue(finalProcedures))
                return;

            int procedureCount = finalProcedures.Count;
            // The resource holds a singular and a plural format separated by '|'. For example, a
            // count of 1 uses tokens[0], and a count of 3 uses tokens[1] formatted with 3.
            string[] tokens = Resources.CalibrationSentToRunningQueueFormat.Split('|');
            if (TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationGeneratedTitle, String.Format(procedureCount == 1 ? tokens[0] : tokens[1], procedureCount), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                return;


            iiAccessor accs = iiAccessor.GetInstAccessor();
            // If the user accepts, the experiment view opens on the last queued procedure GUID in
            // the selected sequence.
            iiAccessor.GotoProcedureInExperimentView(accs.SelectedSequenceGuid, accs.procedureGUIDs[accs.procedureGUIDs.Length - 1], accs);
        }

        /// <summary>
        /// Works like queueButton_Click but passes false when queueing and starts the run instead
        /// of offering navigation.
        /// </summary>
        private void btnRunCalibration_Click(object sender, EventArgs e)
        {
            DirectoryInfo di = new DirectoryInfo(lastUsedTemplateRoot);
            foreach (FileInfo file in di.GetFiles())
                file.Delete();

            List<object> finalProcedures = GetAllProceduresList();
            if (finalProcedures == null || finalProcedures.Count == 0) return;
            if (!iiAccessor.SendProceduresToRunningQueue(finalProcedures, false)) return;
            var accessor = iiAccessor.GetInstAccessor();
            if (accessor != null)
            {
                // The run starts only when the instrument is online, at least one procedure GUID
                // exists and the instrument is STOPPED. Otherwise the procedures stay queued and
                // no message is shown.
                if (!accessor.Startup.InstOffline && accessor.procedureGUIDs.Length > 0)
                {
                    if (accessor.Startup.InstrumentState == ProcedureState.STOPPED)
                    {
                        // The first procedure GUID is scheduled so the sequence begins with the
                        // earliest queued procedure.
                        accessor.SetScheduledProcedure(accessor.procedureGUIDs[0]);

                        accessor.StartRunSequence(accessor.Startup);
                        TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationStartTitle, Resources.CalitionStartedMessage, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        List<object> GetAllProceduresList()
        {
            List<object> finalProcedures = new List<object>();

            // If the user declines the missing-weight warning, the list comes back empty and every
            // caller stops there.
            if (!CheckFormWeight()) return finalProcedures;

            // Walking the values in reverse gives conditioning, cyclic, TZero, cell constant,
            // temperature, heat capacity and then modulated. Procedures are collected in that
            // order, whatever the tab order is.
            foreach (var page in templateDictionary.Values.Reverse())
            {
                var alreadyExists = false;

                // A page is used only if its caption is currently shown in the tab control,
                // meaning its box is checked. Null pages never match.
                foreach (var item in tabControl1.TabPages.Cast<TabPage>().Where(tab => page != null && page.Text == tab.Text))
                {
                    alreadyExists = true;
                }

                if (!alreadyExists) continue;

                foreach (var control in page.Controls.OfType<Form>())
                {
                    // Each page is brought to the front before its form builds its procedures.
                    tabControl1.SelectedTab = page;
                    var procedureForm = control as ProcedureTemplate;
                    if (procedureForm == null) continue;
                    // One form can return several procedures, so they are added as a range.
                    List<object> procedures = procedureForm.CreatCalibrationProcedure();
                    finalProcedures.AddRange(procedures);
                }
            }
            foreach (object procedure in finalProcedures)
            {
                object test = iiAccessor.GetObjectField("Test", procedure);
                List<ControlObj> layoutObjects = TAMethodHelper.GetLayoutObjects(test);
                foreach (ControlObj control in layoutObjects)
                {
                    // The automatic calibration layout option is checked on every collected
                    // procedure.
                    if (control.Name == "C_DoAutoCal")
                    {
                        control.Checked = true;
                    }
                }

                object testInfo = iiAccessor.GetObjectField("TestInfo", procedure);
                object templateName = iiAccessor.GetObjectField("TemplateName", testInfo);
                // Only cyclic procedures are adjusted: C_8_1 is set to the repeat count minus one.
                // For example, a C_RepeatTimes of "5" writes "4". Nothing happens if either
                // control is missing.
                if (((TAStringSet)templateName).value == CyclicType)
                {
                    int index = layoutObjects.FindIndex(control => control.Name == "C_RepeatTimes");
                    if (index >= 0)
                    {
                        int index2 = layoutObjects.FindIndex(control => control.Name == "C_8_1");
                        if (index2 >= 0)
                        {
                            layoutObjects[index2].Text =
                                (Convert.ToInt32(layoutObjects[index].Text) - 1).ToString(
                                    CultureInfo.InvariantCulture);
                        }
                    }
                }



                //serialize layoutobjects list and store into Layout field.
                System.Xml.Serialization.XmlSerializer xml = new XmlSerializer(layoutObjects.GetType());
                MemoryStream ms = new MemoryStream();
                XmlTextWriter xmlText = new XmlTextWriter(ms, Encoding.UTF8);

                xml.Serialize(xmlText, layoutObjects);
                // The writer is closed before the stream is read so that all buffered XML is in
                // the byte array.
                xmlText.Close();

                string utf8text = new UTF8Encoding().GetString(ms.ToArray());

                iiAccessor.SetObjectField("Layout", test, new TAStringSet(utf8text));
            }

            return finalProcedures;
        }

        /// <summary>
        /// Checks the weight of every checked calibration page. Templates whose key contains
        /// "DSC.StandardTypes" (conditioning and cyclic) are skipped. Returns false only when
        /// something is missing and the user answers No.
        /// </summary>
        private bool CheckFormWeight()
        {
            List<string> emptyweights = new List<string>();
            foreach (var page in templateDictionary.Values.Reverse())
            {
                var alreadyExists = false;

                foreach (var item in tabControl1.TabPages.Cast<TabPage>().Where(tab => page != null && page.Text == tab.Text))
                {
                    alreadyExists = true;
                }

                if (!alreadyExists) continue;

                foreach (ProcedureTemplate control in page.Controls.OfType<Form>().Select(control => control as ProcedureTemplate).Where(procedureForm => !procedureForm.TemplateName.Contains("DSC.StandardTypes")))
                {
                    if (control.TemplateName == TzeroType)
                    {
                        // TZero needs both sample size and reference size to be above zero; if
                        // either is zero, "TZero" is added to the missing list.
                        var tzeroWeightsSet = (double)iiAccessor.GetObjectProperty("_SampleSize", control.SampleInfo) > 0 && (double)iiAccessor.GetObjectProperty("_ReferenceSize", control.SampleInfo) > 0;
                        if (!tzeroWeightsSet) emptyweights.Add(control.TemplateName.Substring(control.TemplateName.LastIndexOf(".", StringComparison.Ordinal) + 1));
                    }
                    else if (control.TemplateName == TemperatureType || control.TemplateName == CellTemperatureType)
                    {
                        // Temperature and cell constant forms keep their sample rows in grids
                        // inside the pnlTest group. Only that group is checked.
                        foreach (Control groupBox in control.Controls["pnlTemplate"].Controls)
                        {
                            if (groupBox.Name != "pnlTest")
                                continue;
                            //Temperature Cal #1
                            DataGridView dataGrid = groupBox.Controls["C_DataGrid"] as DataGridView;
                            if (dataGrid != null)
                            {
                                // One row is checked per entry in tempCalLimits. The first row
                                // with a size that is not positive adds the type name once and
                                // stops the scan for this grid.
                                for (int i = 0; i < control.tempCalLimits.Count; i++)
                                {
                                    bool sampleSizeExists = Convert.ToDouble((dataGrid.Rows[i].Cells["SampleSize"].Value), CultureInfo.CurrentCulture) > 0;
                                    if (!sampleSizeExists)
                                    {
                                        emptyweights.Add(control.TemplateName.Substring(control.TemplateName.LastIndexOf(".", StringComparison.Ordinal) + 1));
                                        break;
                                    }
                                }
                            }

                            //Temperature Cal #2
                            DataGridView dataGrid2 = groupBox.Controls["C_DataGrid2"] as DataGridView;
                            if (dataGrid2 == null)
                                continue;
                            // The second grid is checked only while it is visible.
                            if (!dataGrid2.Visible)
                                continue;

                            for (int i = 0; i < control.tempCalLimits2.Count; i++)
                            {
                                bool sampleSizeExists = Convert.ToDouble((dataGrid2.Rows[i].Cells["SampleSize"].Value)) > 0;
                                if (!sampleSizeExists)
                                {
                                    emptyweights.Add(control.TemplateName.Substring(control.TemplateName.LastIndexOf(".", StringComparison.Ordinal) + 1));
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every other calibration type needs only a positive sample size.
                        var weightSet = (double)iiAccessor.GetObjectProperty("_SampleSize", control.SampleInfo) > 0;
                        if (!weightSet) emptyweights.Add(control.TemplateName.Substring(control.TemplateName.LastIndexOf(".", StringComparison.Ordinal) + 1));
                    }
                }
            }

            // The message lists the short names and uses the singular or plural resource. For
            // example, two missing entries give "TZero, KCell" followed by Resources.Templates.
            if (emptyweights.Count > 0)
            {
                if (TAMessageBox.Show(MainApp.App.MainForm, Resources.NoWeightWarning, string.Format(Resources.MissingMaterialWeight, string.Join(", ", emptyweights) + " " + (emptyweights.Count > 1 ? Resources.Templates : Resources.Template)), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return false;
            }

            return true;
        }

        /// <summary>
        /// Clicking a label selects its page only when the page is already shown, so clicking the
        /// label of an unchecked box does nothing.
        /// </summary>
        void AnyCheckBoxLabel_Click(object sender, EventArgs e)
        {
            Label clickedLabel = sender as Label;
            var alreadyExists = false;

            foreach (var item in tabControl1.TabPages.Cast<TabPage>().Where(tab => clickedLabel != null && ((TabPage)clickedLabel.Tag).Text == tab.Text))
            {
                alreadyExists = true;
            }

            if (!alreadyExists) return;
            if (clickedLabel != null) tabControl1.SelectedTab = (TabPage)clickedLabel.Tag;
        }

        /// <summary>
        /// Unlike the run and queue buttons, this leaves the last-used folder in place and passes
        /// the list to the scheduling form.
        /// </summary>
        private void scheduleButton_Click(object sender, EventArgs e)
        {
            List<object> finalProcedures = GetAllProceduresList();
            if (finalProcedures == null || finalProcedures.Count == 0) return;

            ScheduleForm.ScheduleSequence(finalProcedures);
        }

        #region Designer

        private TriosHeaderControl triosHeaderControl1;
        internal Panel pnlLayout;
        private Label lblOfflineMessage;
        internal Panel pnlCheckBoxes;
        private CheckBox mdscCheckBox;
        private CheckBox heatCPCheckBox;
        private CheckBox tempKCellCheckBox;
        private CheckBox tzeroCheckBox;
        private CheckBox baselineCheckBox;
        private CheckBox condCheckBox;
        private Panel pnlFooter;
        private Button scheduleButton;
        private Button queueButton;
        private Button runButton;
        private Panel panelFileTemplate;
        private TextBox textBoxInstrumentFilePath;
        private Button button1;
        private Button buttonPathDialog;
        private Label label7;
        /// <summary>
        /// Read-only, so the path changes only through the folder dialog, the clear button or the
        /// preference fallback.
        /// </summary>
        private RichTextBox textBoxDefaultPath;
        internal ControlExpander controlExpander;
        private TabControl tabControl1;
        private Panel panel1;
        private Label reversingCheckBoxLabel;
        private Label heatKcpCheckBoxLabel;
        private Label cellConstantCheckBoxLabel;
        private Label tzeroCheckBoxLabel;
        private Label baselineCheckBoxLabel;
        private Label condCheckBoxLabel;
        private Label temperatureCheckBoxLabel;
        private CheckBox temperatureCheckBox;
        private TableLayoutPanel tableLayoutPanelCheckBoxes;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the header, the checkbox table, the procedure tabs and the footer. The label
        /// clicks and button clicks are wired here, while checkbox CheckedChanged is wired in
        /// InitializeCalibrationSet. panel1 spans both rows of the checkbox table and never gets a
        /// Tag, so the sync disables it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExperimentCalibrationTab));
            this.triosHeaderControl1 = new TriosHeaderControl();
            this.pnlLayout = new Panel();
            this.tabControl1 = new TabControl();
            this.lblOfflineMessage = new Label();
            this.pnlCheckBoxes = new Panel();
            this.tableLayoutPanelCheckBoxes = new TableLayoutPanel();
            this.condCheckBox = new CheckBox();
            this.baselineCheckBox = new CheckBox();
            this.tzeroCheckBox = new CheckBox();
            this.tempKCellCheckBox = new CheckBox();
            this.temperatureCheckBox = new CheckBox();
            this.heatCPCheckBox = new CheckBox();
            this.mdscCheckBox = new CheckBox();
            this.reversingCheckBoxLabel = new Label();
            this.panel1 = new Panel();
            this.heatKcpCheckBoxLabel = new Label();
            this.condCheckBoxLabel = new Label();
            this.temperatureCheckBoxLabel = new Label();
            this.cellConstantCheckBoxLabel = new Label();
            this.baselineCheckBoxLabel = new Label();
            this.tzeroCheckBoxLabel = new Label();
            this.pnlFooter = new Panel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.runButton = new Button();
            this.scheduleButton = new Button();
            this.queueButton = new Button();
            this.panelFileTemplate = new Panel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label7 = new Label();
            this.textBoxDefaultPath = new RichTextBox();
            this.textBoxInstrumentFilePath = new TextBox();
            this.button1 = new Button();
            this.buttonPathDialog = new Button();
            this.controlExpander = new ControlExpander();
            this.pnlLayout.SuspendLayout();
            this.pnlCheckBoxes.SuspendLayout();
            this.tableLayoutPanelCheckBoxes.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelFileTemplate.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = Resources.General24;
            this.triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // pnlLayout
            // 
            resources.ApplyResources(this.pnlLayout, "pnlLayout");
            this.pnlLayout.BorderStyle = BorderStyle.FixedSingle;
            this.pnlLayout.Controls.Add(this.tabControl1);
            this.pnlLayout.Controls.Add(this.lblOfflineMessage);
            this.pnlLayout.Name = "pnlLayout";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SizeMode = TabSizeMode.FillToRight;
            // 
            // lblOfflineMessage
            // 
            resources.ApplyResources(this.lblOfflineMessage, "lblOfflineMessage");
            this.lblOfflineMessage.Name = "lblOfflineMessage";
            // 
            // pnlCheckBoxes
            // 
            resources.ApplyResources(this.pnlCheckBoxes, "pnlCheckBoxes");
            this.pnlCheckBoxes.Controls.Add(this.tableLayoutPanelCheckBoxes);
            this.pnlCheckBoxes.Name = "pnlCheckBoxes";
            // 
            // tableLayoutPanelCheckBoxes
            // 
            resources.ApplyResources(this.tableLayoutPanelCheckBoxes, "tableLayoutPanelCheckBoxes");
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.condCheckBox, 0, 0);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.baselineCheckBox, 0, 1);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.tzeroCheckBox, 3, 0);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.tempKCellCheckBox, 3, 1);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.temperatureCheckBox, 5, 0);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.heatCPCheckBox, 5, 1);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.mdscCheckBox, 7, 0);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.reversingCheckBoxLabel, 8, 0);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.panel1, 2, 0);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.heatKcpCheckBoxLabel, 6, 1);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.condCheckBoxLabel, 1, 0);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.temperatureCheckBoxLabel, 6, 0);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.cellConstantCheckBoxLabel, 4, 1);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.baselineCheckBoxLabel, 1, 1);
            this.tableLayoutPanelCheckBoxes.Controls.Add(this.tzeroCheckBoxLabel, 4, 0);
            this.tableLayoutPanelCheckBoxes.Name = "tableLayoutPanelCheckBoxes";
            // 
            // condCheckBox
            // 
            resources.ApplyResources(this.condCheckBox, "condCheckBox");
            this.condCheckBox.Name = "condCheckBox";
            this.condCheckBox.UseVisualStyleBackColor = true;
            // 
            // baselineCheckBox
            // 
            resources.ApplyResources(this.baselineCheckBox, "baselineCheckBox");
            this.baselineCheckBox.Name = "baselineCheckBox";
            this.baselineCheckBox.UseVisualStyleBackColor = true;
            // 
            // tzeroCheckBox
            // 
            resources.ApplyResources(this.tzeroCheckBox, "tzeroCheckBox");
            this.tzeroCheckBox.Name = "tzeroCheckBox";
            this.tzeroCheckBox.UseVisualStyleBackColor = true;
            // 
            // tempKCellCheckBox
            // 
            resources.ApplyResources(this.tempKCellCheckBox, "tempKCellCheckBox");
            this.tempKCellCheckBox.Name = "tempKCellCheckBox";
            this.tempKCellCheckBox.UseVisualStyleBackColor = true;
            // 
            // temperatureCheckBox
            // 
            resources.ApplyResources(this.temperatureCheckBox, "temperatureCheckBox");
            this.temperatureCheckBox.Name = "temperatureCheckBox";
            this.temperatureCheckBox.UseVisualStyleBackColor = true;
            // 
            // heatCPCheckBox
            // 
            resources.ApplyResources(this.heatCPCheckBox, "heatCPCheckBox");
            this.heatCPCheckBox.Name = "heatCPCheckBox";
            this.heatCPCheckBox.UseVisualStyleBackColor = true;
            // 
            // mdscCheckBox
            // 
            resources.ApplyResources(this.mdscCheckBox, "mdscCheckBox");
            this.mdscCheckBox.Name = "mdscCheckBox";
            this.mdscCheckBox.UseVisualStyleBackColor = true;
            // 
            // reversingCheckBoxLabel
            // 
            resources.ApplyResources(this.reversingCheckBoxLabel, "reversingCheckBoxLabel");
            this.reversingCheckBoxLabel.Name = "reversingCheckBoxLabel";
            this.reversingCheckBoxLabel.Click += new EventHandler(this.AnyCheckBoxLabel_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = SystemColors.ControlLight;
            this.panel1.Name = "panel1";
            this.tableLayoutPanelCheckBoxes.SetRowSpan(this.panel1, 2);
            // 
            // heatKcpCheckBoxLabel
            // 
            resources.ApplyResources(this.heatKcpCheckBoxLabel, "heatKcpCheckBoxLabel");
            this.heatKcpCheckBoxLabel.Name = "heatKcpCheckBoxLabel";
            this.heatKcpCheckBoxLabel.Click += new EventHandler(this.AnyCheckBoxLabel_Click);
            // 
            // condCheckBoxLabel
            // 
            resources.ApplyResources(this.condCheckBoxLabel, "condCheckBoxLabel");
            this.condCheckBoxLabel.Name = "condCheckBoxLabel";
            this.condCheckBoxLabel.Click += new EventHandler(this.AnyCheckBoxLabel_Click);
            // 
            // temperatureCheckBoxLabel
            // 
            resources.ApplyResources(this.temperatureCheckBoxLabel, "temperatureCheckBoxLabel");
            this.temperatureCheckBoxLabel.Name = "temperatureCheckBoxLabel";
            this.temperatureCheckBoxLabel.Click += new EventHandler(this.AnyCheckBoxLabel_Click);
            // 
            // cellConstantCheckBoxLabel
            // 
            resources.ApplyResources(this.cellConstantCheckBoxLabel, "cellConstantCheckBoxLabel");
            this.cellConstantCheckBoxLabel.Name = "cellConstantCheckBoxLabel";
            this.cellConstantCheckBoxLabel.Click += new EventHandler(this.AnyCheckBoxLabel_Click);
            // 
            // baselineCheckBoxLabel
            // 
            resources.ApplyResources(this.baselineCheckBoxLabel, "baselineCheckBoxLabel");
            this.baselineCheckBoxLabel.Name = "baselineCheckBoxLabel";
            this.baselineCheckBoxLabel.Click += new EventHandler(this.AnyCheckBoxLabel_Click);
            // 
            // tzeroCheckBoxLabel
            // 
            resources.ApplyResources(this.tzeroCheckBoxLabel, "tzeroCheckBoxLabel");
            this.tzeroCheckBoxLabel.Name = "tzeroCheckBoxLabel";
            this.tzeroCheckBoxLabel.Click += new EventHandler(this.AnyCheckBoxLabel_Click);
            // 
            // pnlFooter
            // 
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Controls.Add(this.flowLayoutPanel2);
            this.pnlFooter.Controls.Add(this.panelFileTemplate);
            this.pnlFooter.Controls.Add(this.controlExpander);
            this.pnlFooter.Name = "pnlFooter";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.tableLayoutPanel1);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.runButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.scheduleButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.queueButton, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // runButton
            // 
            resources.ApplyResources(this.runButton, "runButton");
            this.runButton.Name = "runButton";
            this.runButton.UseVisualStyleBackColor = true;
            this.runButton.Click += new EventHandler(this.btnRunCalibration_Click);
            // 
            // scheduleButton
            // 
            resources.ApplyResources(this.scheduleButton, "scheduleButton");
            this.scheduleButton.Name = "scheduleButton";
            this.scheduleButton.UseVisualStyleBackColor = true;
            this.scheduleButton.Click += new EventHandler(this.scheduleButton_Click);
            // 
            // queueButton
            // 
            resources.ApplyResources(this.queueButton, "queueButton");
            this.queueButton.Name = "queueButton";
            this.queueButton.UseVisualStyleBackColor = true;
            this.queueButton.Click += new EventHandler(this.queueButton_Click);
            // 
            // panelFileTemplate
            // 
            resources.ApplyResources(this.panelFileTemplate, "panelFileTemplate");
            this.panelFileTemplate.Controls.Add(this.flowLayoutPanel1);
            this.panelFileTemplate.Name = "panelFileTemplate";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label7);
            this.flowLayoutPanel1.Controls.Add(this.textBoxDefaultPath);
            this.flowLayoutPanel1.Controls.Add(this.textBoxInstrumentFilePath);
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Controls.Add(this.buttonPathDialog);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // textBoxDefaultPath
            // 
            resources.ApplyResources(this.textBoxDefaultPath, "textBoxDefaultPath");
            this.textBoxDefaultPath.Name = "textBoxDefaultPath";
            this.textBoxDefaultPath.ReadOnly = true;
            // 
            // textBoxInstrumentFilePath
            // 
            resources.ApplyResources(this.textBoxInstrumentFilePath, "textBoxInstrumentFilePath");
            this.textBoxInstrumentFilePath.Name = "textBoxInstrumentFilePath";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // buttonPathDialog
            // 
            resources.ApplyResources(this.buttonPathDialog, "buttonPathDialog");
            this.buttonPathDialog.Name = "buttonPathDialog";
            this.buttonPathDialog.UseVisualStyleBackColor = true;
            // 
            // controlExpander
            // 
            resources.ApplyResources(this.controlExpander, "controlExpander");
            this.controlExpander.AttachedPanel = this.panelFileTemplate;
            this.controlExpander.BackColor = Color.Transparent;
            this.controlExpander.ExclusiveOpen = false;
            this.controlExpander.ExpandedState = true;
            this.controlExpander.ForeColor = Color.FromArgb(21, 66, 139);
            this.controlExpander.ForwardFocus = false;
            this.controlExpander.Name = "controlExpander";
            this.controlExpander.SimpleExpander = true;
            // 
            // ExperimentCalibrationTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.pnlLayout);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlCheckBoxes);
            this.Controls.Add(this.triosHeaderControl1);
            this.Name = "ExperimentCalibrationTab";
            this.pnlLayout.ResumeLayout(false);
            this.pnlLayout.PerformLayout();
            this.pnlCheckBoxes.ResumeLayout(false);
            this.pnlCheckBoxes.PerformLayout();
            this.tableLayoutPanelCheckBoxes.ResumeLayout(false);
            this.tableLayoutPanelCheckBoxes.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelFileTemplate.ResumeLayout(false);
            this.panelFileTemplate.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
