using System.Windows.Forms;
using System.Drawing;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{

    partial class DSCCalInfoForm
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ColumnHeader col0Name;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSCCalInfoForm));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnNewCalibration = new System.Windows.Forms.Button();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            this.btnEditFilter = new System.Windows.Forms.Button();
            this.chkUseLatest = new System.Windows.Forms.CheckBox();
            this.lblPageNo = new System.Windows.Forms.Label();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.btnPrevPage = new System.Windows.Forms.Button();
            this.contextMenu4Data = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clpPanel = new CalroVex.UIComponents.TACollapsiblePanel();
            this.pnlHolder = new System.Windows.Forms.Panel();
            this.pnlRevHC = new System.Windows.Forms.Panel();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.pnlStdHC = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.deltaT_Offset___ = new System.Windows.Forms.TextBox();
            this.deltaT_Slope___ = new System.Windows.Forms.TextBox();
            this.pnlTemp = new System.Windows.Forms.Panel();
            this.lvTempTable = new System.Windows.Forms.ListView();
            col0Name = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.pnlKCell = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label18 = new System.Windows.Forms.Label();
            this.cellconstantT1 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cellconstantT4 = new System.Windows.Forms.TextBox();
            this.cellConstant__ = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cellConstantT4p = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pnlT0 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.deltaT0_Slope__ = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lowerTemp__ = new System.Windows.Forms.TextBox();
            this.upperTemp__ = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.deltaT0_Offset__ = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.deltaT_Offset__ = new System.Windows.Forms.TextBox();
            this.deltaT_Slope__ = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.butApply = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.pnlName = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.description__ = new System.Windows.Forms.TextBox();
            this.name__ = new System.Windows.Forms.TextBox();
            this.label = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlBaseContent = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.material__ = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.mass__ = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.heatFlowType__ = new System.Windows.Forms.TextBox();
            this.pnlBaseBody = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.experimentguid__ = new System.Windows.Forms.TextBox();
            this.linkSourceFiles = new System.Windows.Forms.LinkLabel();
            this.cellSerialNumber__ = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.heatingRate__ = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panType__ = new System.Windows.Forms.TextBox();
            this.coolerType__ = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.purgeGas__ = new System.Windows.Forms.TextBox();
            this.pnlNavIndex = new CalroVex.UIComponents.TADotPanel();
            this.pnlNavigation.SuspendLayout();
            this.contextMenu4Data.SuspendLayout();
            this.clpPanel.SuspendLayout();
            this.pnlHolder.SuspendLayout();
            this.pnlRevHC.SuspendLayout();
            this.pnlStdHC.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlTemp.SuspendLayout();
            this.pnlKCell.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlT0.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pnlName.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.pnlBaseContent.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.pnlBaseBody.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 10;
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 10;
            this.toolTip1.ReshowDelay = 2;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseFading = false;
            // 
            // btnNewCalibration
            // 
            this.btnNewCalibration.BackColor = System.Drawing.Color.Transparent;
            this.btnNewCalibration.BackgroundImage = global::CalroVex.ThermalResources.Properties.Resources.NavigationActive;
            resources.ApplyResources(this.btnNewCalibration, "btnNewCalibration");
            this.btnNewCalibration.FlatAppearance.BorderSize = 0;
            this.btnNewCalibration.Image = global::CalroVex.ThermalResources.Properties.Resources.document_plain_new;
            this.btnNewCalibration.Name = "btnNewCalibration";
            this.toolTip1.SetToolTip(this.btnNewCalibration, resources.GetString("btnNewCalibration.ToolTip"));
            this.btnNewCalibration.UseVisualStyleBackColor = false;
            this.btnNewCalibration.Click += new System.EventHandler(this.btnNewCalibration_Click);
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.BackgroundImage = global::CalroVex.ThermalResources.Properties.Resources.NavigationActive;
            resources.ApplyResources(this.pnlNavigation, "pnlNavigation");
            this.pnlNavigation.Controls.Add(this.btnEditFilter);
            this.pnlNavigation.Controls.Add(this.btnNewCalibration);
            this.pnlNavigation.Controls.Add(this.chkUseLatest);
            this.pnlNavigation.Controls.Add(this.lblPageNo);
            this.pnlNavigation.Controls.Add(this.btnNextPage);
            this.pnlNavigation.Controls.Add(this.btnPrevPage);
            this.pnlNavigation.Controls.Add(this.pnlNavIndex);
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.SizeChanged += new System.EventHandler(this.pnlNavigation_SizeChanged);
            // 
            // btnEditFilter
            // 
            resources.ApplyResources(this.btnEditFilter, "btnEditFilter");
            this.btnEditFilter.Image = global::CalroVex.ThermalResources.Properties.Resources.funnel_edit;
            this.btnEditFilter.Name = "btnEditFilter";
            this.btnEditFilter.UseVisualStyleBackColor = true;
            this.btnEditFilter.Click += new System.EventHandler(this.btnEditFilter_Click);
            // 
            // chkUseLatest
            // 
            resources.ApplyResources(this.chkUseLatest, "chkUseLatest");
            this.chkUseLatest.BackColor = System.Drawing.Color.Transparent;
            this.chkUseLatest.Name = "chkUseLatest";
            this.chkUseLatest.UseVisualStyleBackColor = false;
            this.chkUseLatest.CheckedChanged += new System.EventHandler(this.chkUseLatest_CheckedChanged);
            // 
            // lblPageNo
            // 
            resources.ApplyResources(this.lblPageNo, "lblPageNo");
            this.lblPageNo.BackColor = System.Drawing.Color.Transparent;
            this.lblPageNo.Name = "lblPageNo";
            // 
            // btnNextPage
            // 
            resources.ApplyResources(this.btnNextPage, "btnNextPage");
            this.btnNextPage.Image = global::CalroVex.ThermalResources.Properties.Resources.navigate_right2;
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.UseVisualStyleBackColor = true;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // btnPrevPage
            // 
            resources.ApplyResources(this.btnPrevPage, "btnPrevPage");
            this.btnPrevPage.Image = global::CalroVex.ThermalResources.Properties.Resources.navigate_left2;
            this.btnPrevPage.Name = "btnPrevPage";
            this.btnPrevPage.UseVisualStyleBackColor = true;
            this.btnPrevPage.Click += new System.EventHandler(this.btnPrevPage_Click);
            // 
            // contextMenu4Data
            // 
            this.contextMenu4Data.Items.AddRange(new ToolStripItem[] {
            this.exportDataToolStripMenuItem});
            this.contextMenu4Data.Name = "contextMenu4Data";
            resources.ApplyResources(this.contextMenu4Data, "contextMenu4Data");
            // 
            // exportDataToolStripMenuItem
            // 
            this.exportDataToolStripMenuItem.Name = "exportDataToolStripMenuItem";
            resources.ApplyResources(this.exportDataToolStripMenuItem, "exportDataToolStripMenuItem");
            this.exportDataToolStripMenuItem.Click += new System.EventHandler(this.exportDataToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            this.contextMenuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // clpPanel
            // 
            this.clpPanel.Accelerator = 10;
            this.clpPanel.BackColor = System.Drawing.Color.White;
            this.clpPanel.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clpPanel.BarFontColor = System.Drawing.SystemColors.ControlText;
            this.clpPanel.BarHue = System.Drawing.Color.Empty;
            resources.ApplyResources(this.clpPanel, "clpPanel");
            this.clpPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clpPanel.CollapsedHeight = 80;
            this.clpPanel.Controls.Add(this.pnlHolder);
            this.clpPanel.Controls.Add(this.butApply);
            this.clpPanel.Controls.Add(this.butCancel);
            this.clpPanel.Controls.Add(this.pnlName);
            this.clpPanel.Controls.Add(this.lblTitle);
            this.clpPanel.Controls.Add(this.pnlBaseContent);
            this.clpPanel.Controls.Add(this.pnlBaseBody);
            this.clpPanel.Expanded = true;
            this.clpPanel.HideEmbededExpandButton = true;
            this.clpPanel.Name = "clpPanel";
            this.clpPanel.ParentControl = this;
            this.clpPanel.SizingBar = null;
            this.clpPanel.TitleBar = this.lblTitle;
            this.clpPanel.TitleBarBackgroundImageActive = global::CalroVex.ThermalResources.Properties.Resources.subtitleactive;
            this.clpPanel.TitleBarBackgroundImageInactive = global::CalroVex.ThermalResources.Properties.Resources.subtitleinactive;
            this.clpPanel.TitleBarCloseButtonImage = null;
            this.clpPanel.TitleBarOpenButtonImage = null;
            // 
            // pnlHolder
            // 
            resources.ApplyResources(this.pnlHolder, "pnlHolder");
            this.pnlHolder.Controls.Add(this.pnlRevHC);
            this.pnlHolder.Controls.Add(this.pnlStdHC);
            this.pnlHolder.Controls.Add(this.panel1);
            this.pnlHolder.Controls.Add(this.pnlTemp);
            this.pnlHolder.Controls.Add(this.pnlKCell);
            this.pnlHolder.Controls.Add(this.pnlT0);
            this.pnlHolder.Name = "pnlHolder";
            // 
            // pnlRevHC
            // 
            this.pnlRevHC.Controls.Add(this.groupBox7);
            resources.ApplyResources(this.pnlRevHC, "pnlRevHC");
            this.pnlRevHC.Name = "pnlRevHC";
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // pnlStdHC
            // 
            this.pnlStdHC.Controls.Add(this.groupBox6);
            resources.ApplyResources(this.pnlStdHC, "pnlStdHC");
            this.pnlStdHC.Name = "pnlStdHC";
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox5);
            this.panel1.Controls.Add(this.label25);
            this.panel1.Controls.Add(this.label26);
            this.panel1.Controls.Add(this.deltaT_Offset___);
            this.panel1.Controls.Add(this.deltaT_Slope___);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // deltaT_Offset___
            // 
            this.deltaT_Offset___.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.deltaT_Offset___, "deltaT_Offset___");
            this.deltaT_Offset___.Name = "deltaT_Offset___";
            this.deltaT_Offset___.ReadOnly = true;
            this.deltaT_Offset___.TabStop = false;
            // 
            // deltaT_Slope___
            // 
            this.deltaT_Slope___.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.deltaT_Slope___, "deltaT_Slope___");
            this.deltaT_Slope___.Name = "deltaT_Slope___";
            this.deltaT_Slope___.ReadOnly = true;
            this.deltaT_Slope___.TabStop = false;
            // 
            // pnlTemp
            // 
            this.pnlTemp.Controls.Add(this.lvTempTable);
            this.pnlTemp.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.pnlTemp, "pnlTemp");
            this.pnlTemp.Name = "pnlTemp";
            // 
            // lvTempTable
            // 
            this.lvTempTable.Columns.AddRange(new ColumnHeader[] {
            col0Name,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            resources.ApplyResources(this.lvTempTable, "lvTempTable");
            this.lvTempTable.FullRowSelect = true;
            this.lvTempTable.GridLines = true;
            this.lvTempTable.Name = "lvTempTable";
            this.lvTempTable.Scrollable = false;
            this.lvTempTable.TabStop = false;
            this.lvTempTable.UseCompatibleStateImageBehavior = false;
            this.lvTempTable.View = System.Windows.Forms.View.Details;
            // 
            // col0Name
            // 
            resources.ApplyResources(col0Name, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // pnlKCell
            // 
            this.pnlKCell.Controls.Add(this.flowLayoutPanel1);
            this.pnlKCell.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.pnlKCell, "pnlKCell");
            this.pnlKCell.Name = "pnlKCell";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label18);
            this.flowLayoutPanel1.Controls.Add(this.cellconstantT1);
            this.flowLayoutPanel1.Controls.Add(this.label22);
            this.flowLayoutPanel1.Controls.Add(this.cellconstantT4);
            this.flowLayoutPanel1.Controls.Add(this.cellConstant__);
            this.flowLayoutPanel1.Controls.Add(this.label23);
            this.flowLayoutPanel1.Controls.Add(this.cellConstantT4p);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // cellconstantT1
            // 
            this.cellconstantT1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.cellconstantT1, "cellconstantT1");
            this.cellconstantT1.Name = "cellconstantT1";
            this.cellconstantT1.ReadOnly = true;
            this.cellconstantT1.TabStop = false;
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // cellconstantT4
            // 
            this.cellconstantT4.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.cellconstantT4, "cellconstantT4");
            this.cellconstantT4.Name = "cellconstantT4";
            this.cellconstantT4.ReadOnly = true;
            this.cellconstantT4.TabStop = false;
            // 
            // cellConstant__
            // 
            this.cellConstant__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.cellConstant__, "cellConstant__");
            this.cellConstant__.Name = "cellConstant__";
            this.cellConstant__.ReadOnly = true;
            this.cellConstant__.TabStop = false;
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // cellConstantT4p
            // 
            this.cellConstantT4p.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.cellConstantT4p, "cellConstantT4p");
            this.cellConstantT4p.Name = "cellConstantT4p";
            this.cellConstantT4p.ReadOnly = true;
            this.cellConstantT4p.TabStop = false;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // pnlT0
            // 
            this.pnlT0.ContextMenuStrip = this.contextMenu4Data;
            this.pnlT0.Controls.Add(this.tableLayoutPanel2);
            this.pnlT0.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.pnlT0, "pnlT0");
            this.pnlT0.Name = "pnlT0";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label13, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label20, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.deltaT0_Slope__, 4, 2);
            this.tableLayoutPanel2.Controls.Add(this.label14, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.label15, 3, 2);
            this.tableLayoutPanel2.Controls.Add(this.lowerTemp__, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.upperTemp__, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label19, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label17, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.deltaT0_Offset__, 5, 2);
            this.tableLayoutPanel2.Controls.Add(this.label16, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.label12, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.deltaT_Offset__, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.deltaT_Slope__, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 4, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.tableLayoutPanel2.SetColumnSpan(this.label13, 4);
            this.label13.Name = "label13";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // deltaT0_Slope__
            // 
            this.deltaT0_Slope__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.deltaT0_Slope__, "deltaT0_Slope__");
            this.deltaT0_Slope__.Name = "deltaT0_Slope__";
            this.deltaT0_Slope__.ReadOnly = true;
            this.deltaT0_Slope__.TabStop = false;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // lowerTemp__
            // 
            this.lowerTemp__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lowerTemp__, "lowerTemp__");
            this.lowerTemp__.Name = "lowerTemp__";
            this.lowerTemp__.ReadOnly = true;
            this.lowerTemp__.TabStop = false;
            // 
            // upperTemp__
            // 
            this.upperTemp__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.upperTemp__, "upperTemp__");
            this.upperTemp__.Name = "upperTemp__";
            this.upperTemp__.ReadOnly = true;
            this.upperTemp__.TabStop = false;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // deltaT0_Offset__
            // 
            this.deltaT0_Offset__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.deltaT0_Offset__, "deltaT0_Offset__");
            this.deltaT0_Offset__.Name = "deltaT0_Offset__";
            this.deltaT0_Offset__.ReadOnly = true;
            this.deltaT0_Offset__.TabStop = false;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // deltaT_Offset__
            // 
            this.deltaT_Offset__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.deltaT_Offset__, "deltaT_Offset__");
            this.deltaT_Offset__.Name = "deltaT_Offset__";
            this.deltaT_Offset__.ReadOnly = true;
            this.deltaT_Offset__.TabStop = false;
            // 
            // deltaT_Slope__
            // 
            this.deltaT_Slope__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.deltaT_Slope__, "deltaT_Slope__");
            this.deltaT_Slope__.Name = "deltaT_Slope__";
            this.deltaT_Slope__.ReadOnly = true;
            this.deltaT_Slope__.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // butApply
            // 
            resources.ApplyResources(this.butApply, "butApply");
            this.butApply.Name = "butApply";
            this.butApply.UseVisualStyleBackColor = true;
            this.butApply.Click += new System.EventHandler(this.butApply_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // pnlName
            // 
            resources.ApplyResources(this.pnlName, "pnlName");
            this.pnlName.Controls.Add(this.tableLayoutPanel3);
            this.pnlName.Controls.Add(this.groupBox1);
            this.pnlName.Name = "pnlName";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label11, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.description__, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.name__, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // description__
            // 
            this.description__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.description__, "description__");
            this.description__.Name = "description__";
            this.description__.ReadOnly = true;
            this.description__.TabStop = false;
            // 
            // name__
            // 
            this.name__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.name__, "name__");
            this.name__.Name = "name__";
            this.name__.ReadOnly = true;
            this.name__.TabStop = false;
            // 
            // label
            // 
            this.label.AutoEllipsis = true;
            resources.ApplyResources(this.label, "label");
            this.label.Name = "label";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.ContextMenuStrip = this.contextMenuStrip1;
            this.lblTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Tag = "up";
            this.lblTitle.Click += new System.EventHandler(this.OnTitleClicked);
            this.lblTitle.MouseEnter += new System.EventHandler(this.OnMouseEnterTitleBar);
            this.lblTitle.MouseLeave += new System.EventHandler(this.OnMouseLeaveTitleBar);
            // 
            // pnlBaseContent
            // 
            this.pnlBaseContent.Controls.Add(this.flowLayoutPanel2);
            resources.ApplyResources(this.pnlBaseContent, "pnlBaseContent");
            this.pnlBaseContent.Name = "pnlBaseContent";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.label1);
            this.flowLayoutPanel2.Controls.Add(this.material__);
            this.flowLayoutPanel2.Controls.Add(this.label3);
            this.flowLayoutPanel2.Controls.Add(this.mass__);
            this.flowLayoutPanel2.Controls.Add(this.label5);
            this.flowLayoutPanel2.Controls.Add(this.label4);
            this.flowLayoutPanel2.Controls.Add(this.heatFlowType__);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // material__
            // 
            this.material__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.material__, "material__");
            this.material__.Name = "material__";
            this.material__.ReadOnly = true;
            this.material__.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // mass__
            // 
            this.mass__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.mass__, "mass__");
            this.mass__.Name = "mass__";
            this.mass__.ReadOnly = true;
            this.mass__.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // heatFlowType__
            // 
            this.heatFlowType__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.heatFlowType__, "heatFlowType__");
            this.heatFlowType__.Name = "heatFlowType__";
            this.heatFlowType__.ReadOnly = true;
            this.heatFlowType__.TabStop = false;
            // 
            // pnlBaseBody
            // 
            this.pnlBaseBody.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.pnlBaseBody, "pnlBaseBody");
            this.pnlBaseBody.Name = "pnlBaseBody";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.experimentguid__, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.linkSourceFiles, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cellSerialNumber__, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label21, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.label7, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.heatingRate__, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label9, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.panType__, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.coolerType__, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label10, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.purgeGas__, 6, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // experimentguid__
            // 
            this.experimentguid__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.experimentguid__, "experimentguid__");
            this.experimentguid__.Name = "experimentguid__";
            this.experimentguid__.ReadOnly = true;
            this.experimentguid__.TabStop = false;
            // 
            // linkSourceFiles
            // 
            resources.ApplyResources(this.linkSourceFiles, "linkSourceFiles");
            this.linkSourceFiles.Name = "linkSourceFiles";
            this.linkSourceFiles.TabStop = true;
            this.toolTip1.SetToolTip(this.linkSourceFiles, resources.GetString("linkSourceFiles.ToolTip"));
            this.linkSourceFiles.Click += new System.EventHandler(this.linkSourceFiles_Click);
            // 
            // cellSerialNumber__
            // 
            this.cellSerialNumber__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.cellSerialNumber__, "cellSerialNumber__");
            this.cellSerialNumber__.Name = "cellSerialNumber__";
            this.cellSerialNumber__.ReadOnly = true;
            this.cellSerialNumber__.TabStop = false;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // heatingRate__
            // 
            this.heatingRate__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.heatingRate__, "heatingRate__");
            this.heatingRate__.Name = "heatingRate__";
            this.heatingRate__.ReadOnly = true;
            this.heatingRate__.TabStop = false;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // panType__
            // 
            this.panType__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.panType__, "panType__");
            this.panType__.Name = "panType__";
            this.panType__.ReadOnly = true;
            this.panType__.TabStop = false;
            // 
            // coolerType__
            // 
            this.coolerType__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.coolerType__, "coolerType__");
            this.coolerType__.Name = "coolerType__";
            this.coolerType__.ReadOnly = true;
            this.coolerType__.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // purgeGas__
            // 
            this.purgeGas__.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.purgeGas__, "purgeGas__");
            this.purgeGas__.Name = "purgeGas__";
            this.purgeGas__.ReadOnly = true;
            this.purgeGas__.TabStop = false;
            // 
            // pnlNavIndex
            // 
            this.pnlNavIndex.BackColor = System.Drawing.Color.Transparent;
            this.pnlNavIndex.DotActivatedByTimer = false;
            this.pnlNavIndex.DotImage = global::CalroVex.ThermalResources.Properties.Resources.nav_plain_blue_inactive;
            this.pnlNavIndex.DotMaxSize = new System.Drawing.Size(16, 16);
            this.pnlNavIndex.DotMiniSize = new System.Drawing.Size(12, 12);
            this.pnlNavIndex.DotSelectedImage = global::CalroVex.ThermalResources.Properties.Resources.nav_plain_blue;
            resources.ApplyResources(this.pnlNavIndex, "pnlNavIndex");
            this.pnlNavIndex.Name = "pnlNavIndex";
            this.pnlNavIndex.DotClicked += new CalroVex.UIComponents.TADotPanel.DotClickedHandler(this.pnlNavIndex_DotClicked);
            this.pnlNavIndex.DotMouseHover += new CalroVex.UIComponents.TADotPanel.DotMouseHoverHandler(this.pnlNavIndex_DotMouseHover);
            this.pnlNavIndex.DotContextClick += new CalroVex.UIComponents.TADotPanel.DotContextMenuClickHandler(this.pnlNavIndex_DotContextClick);
            // 
            // DSCCalInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.clpPanel);
            this.Controls.Add(this.pnlNavigation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DSCCalInfoForm";
            this.Load += new System.EventHandler(this.DSCCalInfoForm_Load);
            this.pnlNavigation.ResumeLayout(false);
            this.pnlNavigation.PerformLayout();
            this.contextMenu4Data.ResumeLayout(false);
            this.clpPanel.ResumeLayout(false);
            this.pnlHolder.ResumeLayout(false);
            this.pnlRevHC.ResumeLayout(false);
            this.pnlStdHC.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlTemp.ResumeLayout(false);
            this.pnlKCell.ResumeLayout(false);
            this.pnlKCell.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.pnlT0.ResumeLayout(false);
            this.pnlT0.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.pnlName.ResumeLayout(false);
            this.pnlName.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.pnlBaseContent.ResumeLayout(false);
            this.pnlBaseContent.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.pnlBaseBody.ResumeLayout(false);
            this.pnlBaseBody.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ToolTip toolTip1;
        private Label lblTitle;
        private Panel pnlBaseContent;
        private Panel pnlBaseBody;
        private Panel pnlName;
        private Label label;
        private TextBox heatFlowType__;
        private TextBox mass__;
        private TextBox material__;
        private Label label4;
        private Label label5;
        private Label label3;
        private Label label1;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label label6;
        private TextBox cellSerialNumber__;
        private Label label8;
        private TextBox panType__;
        private Label label10;
        private Label label7;
        private TextBox purgeGas__;
        private TextBox coolerType__;
        private Label label9;
        private TextBox heatingRate__;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel pnlHolder;
        private Panel pnlT0;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label13;
        private Label label20;
        private TextBox deltaT0_Slope__;
        private Label label14;
        private Label label15;
        private TextBox lowerTemp__;
        private TextBox upperTemp__;
        private Label label19;
        private Label label17;
        private TextBox deltaT0_Offset__;
        private Label label16;
        private Label label12;
        private TextBox deltaT_Offset__;
        private TextBox deltaT_Slope__;
        private Label label2;
        private TextBox experimentguid__;
        internal CalroVex.UIComponents.TACollapsiblePanel clpPanel;
        private Label label11;
        private TextBox description__;
        private TextBox name__;
        private TableLayoutPanel tableLayoutPanel3;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Panel pnlKCell;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label18;
        private TextBox cellconstantT1;
        private Label label22;
        private TextBox cellconstantT4;
        private TextBox cellConstant__;
        private Label label23;
        private TextBox cellConstantT4p;
        private GroupBox groupBox4;
        private Panel pnlTemp;
        private ListView lvTempTable;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private LinkLabel linkSourceFiles;
        private Button btnNextPage;
        private Button btnPrevPage;
        internal Panel pnlNavigation;
        private CalroVex.UIComponents.TADotPanel pnlNavIndex;
        private Button butApply;
        private Button butCancel;
        private Label lblPageNo;
        internal CheckBox chkUseLatest;
        private Label label21;
        private Label label25;
        private Panel panel1;
        private Panel pnlRevHC;
        private Panel pnlStdHC;
        private GroupBox groupBox7;
        private GroupBox groupBox6;
        private GroupBox groupBox5;
        private Label label26;
        private TextBox deltaT_Offset___;
        private TextBox deltaT_Slope___;
        private ContextMenuStrip contextMenu4Data;
        private ToolStripMenuItem exportDataToolStripMenuItem;
        internal Button btnNewCalibration;
        private Button btnEditFilter;
        private ContextMenuStrip contextMenuStrip1;
    }
}
