/*
 * Builds the ribbon window for the NGDSC instrument, with Home and Instrument tabs whose widgets
 * carry command-name strings in their Tag. InitializeComponent creates and lays out the widgets,
 * and the constructor then loads tooltips and decides which chunks are shown from the user level,
 * the installed files and the Guardian permissions. Most widgets share item_Activate, which wraps
 * the activated widget and passes it to the application's command handler, so the Tag string
 * selects the command.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using CalroVex.Utils;

using CalroVex.ThermalGeneral;
using Divelements.SandRibbon;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC
{
    /// <summary>
    /// Summary description for RibbonForm.
    /// </summary>
    public class RibbonForm : System.Windows.Forms.Form
    {
        #region Widgets
        public Ribbon ribbon1;
        private RibbonTab ribbonTabHome;
        private RibbonChunk ribbonChunkExperiment;
        private QuickAccessToolBar quickAccessToolBar1;
        private Divelements.SandRibbon.StatusBar statusBar1;
        private RibbonTab ribbonTabInstrument;
        private Divelements.SandRibbon.RibbonChunk instrumentControlsChunk;
        private Divelements.SandRibbon.Button button1;
        private Divelements.SandRibbon.RibbonChunk ribbonChunkCalibrate;
        private Divelements.SandRibbon.Button button3;
        private Divelements.SandRibbon.Popup popup1;
        private Divelements.SandRibbon.RibbonChunk ribbonChunk4;
        private Divelements.SandRibbon.Button buttonOptions;
        private Divelements.SandRibbon.RibbonChunk ribbonChunkDMC;
        private Divelements.SandRibbon.Button buttonShowDMC;
        private Divelements.SandRibbon.Button button2;
        private Divelements.SandRibbon.RibbonChunk rbckDesign;
        private Divelements.SandRibbon.Button btnProperties;
        private Divelements.SandRibbon.Button flashButton;
        private Divelements.SandRibbon.MenuItem TZeroCal;
        private Divelements.SandRibbon.MenuItem HeatCapCal;
        private Divelements.SandRibbon.MenuItem CellConstCalSet;
        private Divelements.SandRibbon.ButtonGroup buttonGroup1;
        private Divelements.SandRibbon.Button button4;
        private Divelements.SandRibbon.MenuItem menuItem1;
        private Divelements.SandRibbon.MenuItem menuItem2;
        private Divelements.SandRibbon.MenuItem menuItem3;
        private Divelements.SandRibbon.Popup popup2;
        private Divelements.SandRibbon.Menu menu2;
        #endregion

        /// <summary>
        /// InitializeComponent never assigns this, so Dispose finds it null and skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RibbonForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Runs after InitializeComponent because the tooltips are applied to widgets that must
            // already exist.
            CalroVex.RibbonSupport.ToolTipLocalization ToolTipObject = new CalroVex.RibbonSupport.ToolTipLocalization();
            // Tooltip texts come from a file whose full path is built from the name
            // "NGDSCToolTips".
            ToolTipObject.SetToolTips(this, ToolTipObject.ConstructToolTipFullPathFileName("NGDSCToolTips"));
            ribbon1.ApplicationToolTip = new SuperToolTip(CalroVex.ThermalResources.Properties.Resources.RibbonFileToolTipFeature, CalroVex.ThermalResources.Properties.Resources.RibbonFileToolTipDescription);

            // Replaces the designer Tag "ToolsOptions" with the same command plus a separator and
            // the options panel name, so the command also says which panel to open.
            buttonOptions.Tag = "ToolsOptions" + MenuItemWrapper.ParameterSeperator + OptionInformation.panelName;
            // Shown only when the user level is 3 or below and TADmc.exe exists in the program
            // folder, whatever the current working directory.
            ribbonChunkDMC.Visible = MainApp.App.UserLevel <= UserLevel.Advanced && File.Exists(Path.Combine(Application.StartupPath, "TADmc.exe"));
            // With no Guardian every user may calibrate; otherwise the chunk is shown only if the
            // current user has the calibrate setting enabled.
            ribbonChunkCalibrate.Visible = MainApp.App.Guardian == null || MainApp.App.Guardian.CurrentUser.IsEnabled(PublicInterfaces.Guardian.SettingConstants.CalibrateInstrumentSettingGuid);
        }

        /// <summary>
        /// Shared Activate handler for the tagged buttons and menu items in InitializeComponent.
        /// </summary>
        private void item_Activate(object sender, System.EventArgs e)
        {
            WidgetBase widget = sender as WidgetBase;
            // A widget with no Tag names no command, so it is ignored.
            if (widget != null && widget.Tag != null)
            {
                // If the application object is not an ICmdConsumer, the activation is silently
                // dropped.
                ICmdConsumer cmdConsumer = MainApp.App as ICmdConsumer;
                if (cmdConsumer != null)
                    cmdConsumer.HandleCmd(new RibbonSupport.MenuItemSandRibbonWrapper(widget));
            }
        }

        /// <summary>
        /// Wired to the Instrument tab's Click event; it does nothing.
        /// </summary>
        private void ribbonTabInstrument_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // Always called, so the form and its child controls, including the ribbon and status
            // bar, are disposed.
            base.Dispose(disposing);
        }



        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonForm));
            this.TZeroCal = new Divelements.SandRibbon.MenuItem();
            this.CellConstCalSet = new Divelements.SandRibbon.MenuItem();
            this.HeatCapCal = new Divelements.SandRibbon.MenuItem();
            this.button2 = new Divelements.SandRibbon.Button();
            this.menu2 = new Divelements.SandRibbon.Menu();
            this.menuItem1 = new Divelements.SandRibbon.MenuItem();
            this.menuItem2 = new Divelements.SandRibbon.MenuItem();
            this.menuItem3 = new Divelements.SandRibbon.MenuItem();
            this.ribbon1 = new Divelements.SandRibbon.Ribbon();
            this.ribbonTabHome = new Divelements.SandRibbon.RibbonTab();
            this.ribbonChunkExperiment = new Divelements.SandRibbon.RibbonChunk();
            this.buttonGroup1 = new Divelements.SandRibbon.ButtonGroup();
            this.button4 = new Divelements.SandRibbon.Button();
            this.popup2 = new Divelements.SandRibbon.Popup();
            this.ribbonTabInstrument = new Divelements.SandRibbon.RibbonTab();
            this.instrumentControlsChunk = new Divelements.SandRibbon.RibbonChunk();
            this.button1 = new Divelements.SandRibbon.Button();
            this.flashButton = new Divelements.SandRibbon.Button();
            this.ribbonChunkCalibrate = new Divelements.SandRibbon.RibbonChunk();
            this.button3 = new Divelements.SandRibbon.Button();
            this.popup1 = new Divelements.SandRibbon.Popup();
            this.ribbonChunk4 = new Divelements.SandRibbon.RibbonChunk();
            this.buttonOptions = new Divelements.SandRibbon.Button();
            this.ribbonChunkDMC = new Divelements.SandRibbon.RibbonChunk();
            this.buttonShowDMC = new Divelements.SandRibbon.Button();
            this.rbckDesign = new Divelements.SandRibbon.RibbonChunk();
            this.btnProperties = new Divelements.SandRibbon.Button();
            this.quickAccessToolBar1 = new Divelements.SandRibbon.QuickAccessToolBar();
            this.statusBar1 = new Divelements.SandRibbon.StatusBar();
            Divelements.SandRibbon.StatusBarStrip statusBarStripLeft = new Divelements.SandRibbon.StatusBarStrip();
            Divelements.SandRibbon.Menu menu4 = new Divelements.SandRibbon.Menu();
            Divelements.SandRibbon.StripLayout groupStripLayout = new Divelements.SandRibbon.StripLayout();
            this.ribbon1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu4
            // 
            menu4.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.TZeroCal,
            this.CellConstCalSet,
            this.HeatCapCal});
            // 
            // TZeroCal
            // 
            this.TZeroCal.Tag = "ResultsManagerTZeroCalibrationTransformation";
            resources.ApplyResources(this.TZeroCal, "TZeroCal");
            this.TZeroCal.Activate += new System.EventHandler(this.item_Activate);
            // 
            // CellConstCalSet
            // 
            this.CellConstCalSet.Tag = "ResultsManagerTempCalSetTransformation";
            resources.ApplyResources(this.CellConstCalSet, "CellConstCalSet");
            this.CellConstCalSet.Activate += new System.EventHandler(this.item_Activate);
            // 
            // HeatCapCal
            // 
            this.HeatCapCal.Tag = "ResultsManagerHeatCapCalTransformation";
            resources.ApplyResources(this.HeatCapCal, "HeatCapCal");
            this.HeatCapCal.Activate += new System.EventHandler(this.item_Activate);
            // 
            // groupStripLayout
            // 
            groupStripLayout.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.button2});
            groupStripLayout.LayoutDirection = Divelements.SandRibbon.LayoutDirection.Vertical;
            // 
            // button2
            // 
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Tag = "InstrumentShutdown";
            resources.ApplyResources(this.button2, "button2");
            this.button2.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAboveText;
            this.button2.Activate += new System.EventHandler(this.item_Activate);
            // 
            // menu2
            // 
            this.menu2.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3});
            // 
            // menuItem1
            // 
            this.menuItem1.Image = global::CalroVex.ThermalResources.Properties.Resources.media_stop_red3;
            this.menuItem1.Tag = "ControlStop";
            resources.ApplyResources(this.menuItem1, "menuItem1");
            this.menuItem1.Activate += new System.EventHandler(this.item_Activate);
            // 
            // menuItem2
            // 
            this.menuItem2.Image = global::CalroVex.ThermalResources.Properties.Resources.gear_stop;
            this.menuItem2.Tag = "StopAfterRun";
            resources.ApplyResources(this.menuItem2, "menuItem2");
            this.menuItem2.Activate += new System.EventHandler(this.item_Activate);
            // 
            // menuItem3
            // 
            this.menuItem3.Image = global::CalroVex.ThermalResources.Properties.Resources.stopandGo;
            this.menuItem3.Tag = "StopAndContinueNext";
            resources.ApplyResources(this.menuItem3, "menuItem3");
            this.menuItem3.Activate += new System.EventHandler(this.item_Activate);
            // 
            // ribbon1
            // 
            this.ribbon1.ChunkAreaSize = 90;
            this.ribbon1.Controls.Add(this.ribbonTabHome);
            this.ribbon1.Controls.Add(this.ribbonTabInstrument);
            resources.ApplyResources(this.ribbon1, "ribbon1");
            this.ribbon1.Name = "ribbon1";
            this.ribbon1.ToolBar = this.quickAccessToolBar1;
            // 
            // ribbonTabHome
            // 
            this.ribbonTabHome.Chunks.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.ribbonChunkExperiment});
            resources.ApplyResources(this.ribbonTabHome, "ribbonTabHome");
            this.ribbonTabHome.Name = "ribbonTabHome";
            this.ribbonTabHome.Tag = "HomeTab";
            // 
            // ribbonChunkExperiment
            // 
            this.ribbonChunkExperiment.FurtherOptions = false;
            this.ribbonChunkExperiment.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.buttonGroup1,
            this.button4});
            this.ribbonChunkExperiment.Tag = "HomeTabExperimentChunk";
            resources.ApplyResources(this.ribbonChunkExperiment, "ribbonChunkExperiment");
            this.ribbonChunkExperiment.Visible = false;
            // 
            // buttonGroup1
            // 
            this.buttonGroup1.LayoutDirection = Divelements.SandRibbon.LayoutDirection.Vertical;
            // 
            // button4
            // 
            this.button4.DropDownStyle = Divelements.SandRibbon.DropDownStyle.DividedPopup;
            this.button4.Image = global::CalroVex.ThermalResources.Properties.Resources.media_stop_red;
            this.button4.PopupWidget = this.popup2;
            this.button4.Tag = "ControlStop";
            resources.ApplyResources(this.button4, "button4");
            this.button4.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAboveText;
            // 
            // popup2
            // 
            this.popup2.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.menu2});
            // 
            // ribbonTabInstrument
            // 
            this.ribbonTabInstrument.Chunks.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.instrumentControlsChunk,
            this.ribbonChunkCalibrate,
            this.ribbonChunk4,
            this.ribbonChunkDMC,
            this.rbckDesign});
            resources.ApplyResources(this.ribbonTabInstrument, "ribbonTabInstrument");
            this.ribbonTabInstrument.Name = "ribbonTabInstrument";
            this.ribbonTabInstrument.Tag = "InstrumentTab";
            this.ribbonTabInstrument.Click += new System.EventHandler(this.ribbonTabInstrument_Click);
            // 
            // instrumentControlsChunk
            // 
            this.instrumentControlsChunk.FurtherOptions = false;
            this.instrumentControlsChunk.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.button1,
            groupStripLayout,
            this.flashButton});
            this.instrumentControlsChunk.Tag = "InstrumentControlChunk";
            resources.ApplyResources(this.instrumentControlsChunk, "instrumentControlsChunk");
            // 
            // button1
            // 
            this.button1.Image = global::CalroVex.ThermalResources.Properties.Resources.Lid;
            this.button1.Tag = "LidAction";
            resources.ApplyResources(this.button1, "button1");
            this.button1.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAboveText;
            this.button1.Activate += new System.EventHandler(this.item_Activate);
            // 
            // flashButton
            // 
            this.flashButton.Image = global::CalroVex.ThermalResources.Properties.Resources.TouchScreen;
            this.flashButton.Tag = "TouchScreenInterface";
            resources.ApplyResources(this.flashButton, "flashButton");
            this.flashButton.Activate += new System.EventHandler(this.item_Activate);
            // 
            // ribbonChunkCalibrate
            // 
            this.ribbonChunkCalibrate.FurtherOptions = false;
            this.ribbonChunkCalibrate.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.button3});
            resources.ApplyResources(this.ribbonChunkCalibrate, "ribbonChunkCalibrate");
            // 
            // button3
            // 
            this.button3.DropDownStyle = Divelements.SandRibbon.DropDownStyle.DividedPopup;
            this.button3.Image = global::CalroVex.ThermalResources.Properties.Resources.gear_view;
            this.button3.PopupWidget = this.popup1;
            this.button3.Tag = "Calibrate";
            resources.ApplyResources(this.button3, "button3");
            this.button3.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAboveText;
            // 
            // popup1
            // 
            this.popup1.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            menu4});
            // 
            // ribbonChunk4
            // 
            this.ribbonChunk4.FurtherOptions = false;
            this.ribbonChunk4.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.buttonOptions});
            resources.ApplyResources(this.ribbonChunk4, "ribbonChunk4");
            // 
            // buttonOptions
            // 
            this.buttonOptions.Image = global::CalroVex.ThermalResources.Properties.Resources.form_green2;
            this.buttonOptions.Tag = "ToolsOptions";
            this.buttonOptions.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAboveText;
            resources.ApplyResources(this.buttonOptions, "buttonOptions");
            this.buttonOptions.Activate += new System.EventHandler(this.item_Activate);
            // 
            // ribbonChunkDMC
            // 
            this.ribbonChunkDMC.FurtherOptions = false;
            this.ribbonChunkDMC.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.buttonShowDMC});
            resources.ApplyResources(this.ribbonChunkDMC, "ribbonChunkDMC");
            // 
            // buttonShowDMC
            // 
            this.buttonShowDMC.Image = global::CalroVex.ThermalResources.Properties.Resources.Objects;
            this.buttonShowDMC.Tag = "ShowDMC";
            resources.ApplyResources(this.buttonShowDMC, "buttonShowDMC");
            this.buttonShowDMC.Activate += new System.EventHandler(this.item_Activate);
            // 
            // rbckDesign
            // 
            this.rbckDesign.FurtherOptions = false;
            this.rbckDesign.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.btnProperties});
            resources.ApplyResources(this.rbckDesign, "rbckDesign");
            // 
            // btnProperties
            // 
            this.btnProperties.Image = ((System.Drawing.Image)(resources.GetObject("btnProperties.Image")));
            this.btnProperties.Tag = "TableViewProperties";
            resources.ApplyResources(this.btnProperties, "btnProperties");
            this.btnProperties.Activate += new System.EventHandler(this.item_Activate);
            // 
            // statusBar1
            // 
            this.statusBar1.ExtendedStrip = null;
            resources.ApplyResources(this.statusBar1, "statusBar1");
            this.statusBar1.MainStrip = statusBarStripLeft;
            this.statusBar1.Name = "statusBar1";
            // 
            // RibbonForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.ribbon1);
            this.Name = "RibbonForm";
            this.ribbon1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.button1.Guid = new System.Guid("0e6ecfda-187d-4b96-8e22-64e433d98e81");
            this.button3.Guid = new System.Guid("8eebb409-74dd-4238-bac7-08105b0d5bd6");
            this.buttonOptions.Guid = new System.Guid("1b8c4f69-63c3-4f9e-bed4-cd7dbc13e30c");
            this.buttonShowDMC.Guid = new System.Guid("67af2131-3ec3-44ba-9382-cee34b9ceb2a");
            this.button2.Guid = new System.Guid("21adda70-ad7d-4d51-a75e-5841e3e9cce3");
            this.btnProperties.Guid = new System.Guid("b30815b4-12fd-42c9-97a0-bcac7d0a075f");
            this.flashButton.Guid = new System.Guid("2b0efaec-3f3f-4028-b689-4d569a4aa824");
            this.TZeroCal.Guid = new System.Guid("7a61912b-53b4-424e-92f1-2c7e748e8ec5");
            this.HeatCapCal.Guid = new System.Guid("9f54704c-5ffe-4b50-bba3-c17cc305abb0");
            this.CellConstCalSet.Guid = new System.Guid("4c76aed1-2846-4668-9ba7-1fd5272903cd");
            this.button4.Guid = new System.Guid("c9b4249b-bf4c-4568-9b30-e4d7a7d00583");
            this.menuItem1.Guid = new System.Guid("e095121e-8760-4382-aa64-af64554b6146");
            this.menuItem2.Guid = new System.Guid("1e607906-14c4-41bc-b9af-085f75432800");
            this.menuItem3.Guid = new System.Guid("b3e3c0b1-9045-45ce-a58b-2a7f267bed82");
        }
        #endregion
    }
}
