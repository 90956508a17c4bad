namespace CalroVex.ThermalInstruments.NGDSC
{
    sealed partial class ProcedureTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label5;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcedureTemplate));
            System.Windows.Forms.Label label12;
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlTemplate = new System.Windows.Forms.Panel();
            this.pnlTest = new System.Windows.Forms.Panel();
            this.contextMenu4Controls = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addNewControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.radioButtonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.materialGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.clearEditSpaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.propetiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sizeGrip = new System.Windows.Forms.PictureBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnSendToRunningQueue = new System.Windows.Forms.Button();
            this.btnEndEdit = new System.Windows.Forms.Button();
            this.btnSendToDesignView = new System.Windows.Forms.Button();
            this.btnRunCalibration = new System.Windows.Forms.Button();
            this.pnlSampleInfo = new System.Windows.Forms.Panel();
            this.pnlPanInfo = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.SampleInfo_Comments = new System.Windows.Forms.TextBox();
            this.pnlPanMass = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.SampleInfo_ReferencePanMass = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openTemplateFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SampleInfo_SamplePanMass = new System.Windows.Forms.TextBox();
            this.lblPanMass = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.SampleInfo_ReferenceSize = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.SampleInfo_SampleSize = new System.Windows.Forms.TextBox();
            this.cmbRefPanInfo = new System.Windows.Forms.ComboBox();
            this.SampleInfo_SamplePanNumber = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSample = new System.Windows.Forms.Label();
            this.C_SampleInfo_Name = new System.Windows.Forms.TextBox();
            this.cmbStandards = new System.Windows.Forms.ComboBox();
            this.SampleInfo_Operator = new System.Windows.Forms.TextBox();
            this.SampleInfo_Project = new System.Windows.Forms.TextBox();
            this.SampleInfo_ReferencePanNumber = new System.Windows.Forms.ComboBox();
            this.lbltxSamleSize = new System.Windows.Forms.Label();
            this.lbltxSamplePanWeight = new System.Windows.Forms.Label();
            this.lbltxRefPanWeight = new System.Windows.Forms.Label();
            this.lbltxRefSize = new System.Windows.Forms.Label();
            this.SampleInfo_PanType = new System.Windows.Forms.ComboBox();
            this.cmbStandards2 = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlTestInfo = new System.Windows.Forms.Panel();
            this.txTemplateName = new System.Windows.Forms.TextBox();
            this.linkAddSegments = new System.Windows.Forms.LinkLabel();
            this.btnSelectSavedSignals = new System.Windows.Forms.Button();
            this.btnOpenTemplateFromFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.TestInfo_TestType = new System.Windows.Forms.ComboBox();
            this.TestInfo_InstrumentMode = new System.Windows.Forms.ComboBox();
            this.pnlEdting = new System.Windows.Forms.Panel();
            label5 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            this.pnlTemplate.SuspendLayout();
            this.pnlTest.SuspendLayout();
            this.contextMenu4Controls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sizeGrip)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.pnlSampleInfo.SuspendLayout();
            this.pnlPanInfo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlPanMass.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.pnlTestInfo.SuspendLayout();
            this.pnlEdting.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // pnlTemplate
            // 
            resources.ApplyResources(this.pnlTemplate, "pnlTemplate");
            this.pnlTemplate.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTemplate.Controls.Add(this.pnlTest);
            this.pnlTemplate.Controls.Add(this.pnlSampleInfo);
            this.pnlTemplate.Name = "pnlTemplate";
            // 
            // pnlTest
            // 
            this.pnlTest.AllowDrop = true;
            resources.ApplyResources(this.pnlTest, "pnlTest");
            this.pnlTest.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTest.ContextMenuStrip = this.contextMenu4Controls;
            this.pnlTest.Controls.Add(this.sizeGrip);
            this.pnlTest.Controls.Add(this.pnlButtons);
            this.pnlTest.Name = "pnlTest";
            this.pnlTest.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlTest_DragDrop);
            this.pnlTest.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlTest_DragEnter);
            this.pnlTest.DoubleClick += new System.EventHandler(this.OnEditTemplate);
            // 
            // contextMenu4Controls
            // 
            this.contextMenu4Controls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewControlToolStripMenuItem,
            this.hideToolStripMenuItem,
            this.deleteToolStripMenuItem1,
            this.clearEditSpaceToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveLayoutToolStripMenuItem,
            this.toolStripSeparator2,
            this.propetiesToolStripMenuItem});
            this.contextMenu4Controls.Name = "contextMenu4Controls";
            resources.ApplyResources(this.contextMenu4Controls, "contextMenu4Controls");
            // 
            // addNewControlToolStripMenuItem
            // 
            this.addNewControlToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelToolStripMenuItem,
            this.textBoxToolStripMenuItem,
            this.buttonToolStripMenuItem,
            this.checkBoxToolStripMenuItem,
            this.radioButtonToolStripMenuItem,
            this.comboBoxToolStripMenuItem,
            this.listViewToolStripMenuItem,
            this.materialGridToolStripMenuItem,
            this.toolStripSeparator3});
            this.addNewControlToolStripMenuItem.Name = "addNewControlToolStripMenuItem";
            resources.ApplyResources(this.addNewControlToolStripMenuItem, "addNewControlToolStripMenuItem");
            // 
            // labelToolStripMenuItem
            // 
            this.labelToolStripMenuItem.Name = "labelToolStripMenuItem";
            resources.ApplyResources(this.labelToolStripMenuItem, "labelToolStripMenuItem");
            this.labelToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // textBoxToolStripMenuItem
            // 
            this.textBoxToolStripMenuItem.Name = "textBoxToolStripMenuItem";
            resources.ApplyResources(this.textBoxToolStripMenuItem, "textBoxToolStripMenuItem");
            this.textBoxToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // buttonToolStripMenuItem
            // 
            this.buttonToolStripMenuItem.Name = "buttonToolStripMenuItem";
            resources.ApplyResources(this.buttonToolStripMenuItem, "buttonToolStripMenuItem");
            this.buttonToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // checkBoxToolStripMenuItem
            // 
            this.checkBoxToolStripMenuItem.Name = "checkBoxToolStripMenuItem";
            resources.ApplyResources(this.checkBoxToolStripMenuItem, "checkBoxToolStripMenuItem");
            this.checkBoxToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // radioButtonToolStripMenuItem
            // 
            this.radioButtonToolStripMenuItem.Name = "radioButtonToolStripMenuItem";
            resources.ApplyResources(this.radioButtonToolStripMenuItem, "radioButtonToolStripMenuItem");
            this.radioButtonToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // comboBoxToolStripMenuItem
            // 
            this.comboBoxToolStripMenuItem.Name = "comboBoxToolStripMenuItem";
            resources.ApplyResources(this.comboBoxToolStripMenuItem, "comboBoxToolStripMenuItem");
            this.comboBoxToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // listViewToolStripMenuItem
            // 
            this.listViewToolStripMenuItem.Name = "listViewToolStripMenuItem";
            resources.ApplyResources(this.listViewToolStripMenuItem, "listViewToolStripMenuItem");
            this.listViewToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // materialGridToolStripMenuItem
            // 
            this.materialGridToolStripMenuItem.Name = "materialGridToolStripMenuItem";
            resources.ApplyResources(this.materialGridToolStripMenuItem, "materialGridToolStripMenuItem");
            this.materialGridToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            resources.ApplyResources(this.hideToolStripMenuItem, "hideToolStripMenuItem");
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            resources.ApplyResources(this.deleteToolStripMenuItem1, "deleteToolStripMenuItem1");
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.OnDeleteControl);
            // 
            // clearEditSpaceToolStripMenuItem
            // 
            this.clearEditSpaceToolStripMenuItem.Name = "clearEditSpaceToolStripMenuItem";
            resources.ApplyResources(this.clearEditSpaceToolStripMenuItem, "clearEditSpaceToolStripMenuItem");
            this.clearEditSpaceToolStripMenuItem.Click += new System.EventHandler(this.clearEditSpaceToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // saveLayoutToolStripMenuItem
            // 
            this.saveLayoutToolStripMenuItem.Name = "saveLayoutToolStripMenuItem";
            resources.ApplyResources(this.saveLayoutToolStripMenuItem, "saveLayoutToolStripMenuItem");
            this.saveLayoutToolStripMenuItem.Click += new System.EventHandler(this.OnSaveLayout);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // propetiesToolStripMenuItem
            // 
            this.propetiesToolStripMenuItem.Name = "propetiesToolStripMenuItem";
            resources.ApplyResources(this.propetiesToolStripMenuItem, "propetiesToolStripMenuItem");
            this.propetiesToolStripMenuItem.Click += new System.EventHandler(this.OnControlProperties);
            // 
            // sizeGrip
            // 
            resources.ApplyResources(this.sizeGrip, "sizeGrip");
            this.sizeGrip.BackColor = System.Drawing.Color.Green;
            this.sizeGrip.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.sizeGrip.Name = "sizeGrip";
            this.sizeGrip.TabStop = false;
            this.sizeGrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.sizeGrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            this.sizeGrip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseUp);
            // 
            // pnlButtons
            // 
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Controls.Add(this.btnSendToRunningQueue);
            this.pnlButtons.Controls.Add(this.btnEndEdit);
            this.pnlButtons.Controls.Add(this.btnSendToDesignView);
            this.pnlButtons.Controls.Add(this.btnRunCalibration);
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnSendToRunningQueue
            // 
            resources.ApplyResources(this.btnSendToRunningQueue, "btnSendToRunningQueue");
            this.btnSendToRunningQueue.Name = "btnSendToRunningQueue";
            this.toolTip1.SetToolTip(this.btnSendToRunningQueue, resources.GetString("btnSendToRunningQueue.ToolTip"));
            this.btnSendToRunningQueue.UseVisualStyleBackColor = true;
            this.btnSendToRunningQueue.Click += new System.EventHandler(this.btnSendToRunningQueue_Click);
            // 
            // btnEndEdit
            // 
            resources.ApplyResources(this.btnEndEdit, "btnEndEdit");
            this.btnEndEdit.Name = "btnEndEdit";
            this.btnEndEdit.UseVisualStyleBackColor = true;
            this.btnEndEdit.Click += new System.EventHandler(this.OnSaveTemplate);
            // 
            // btnSendToDesignView
            // 
            resources.ApplyResources(this.btnSendToDesignView, "btnSendToDesignView");
            this.btnSendToDesignView.Name = "btnSendToDesignView";
            this.toolTip1.SetToolTip(this.btnSendToDesignView, resources.GetString("btnSendToDesignView.ToolTip"));
            this.btnSendToDesignView.UseVisualStyleBackColor = true;
            this.btnSendToDesignView.Click += new System.EventHandler(this.btnSendToDesignView_Click);
            // 
            // btnRunCalibration
            // 
            resources.ApplyResources(this.btnRunCalibration, "btnRunCalibration");
            this.btnRunCalibration.Name = "btnRunCalibration";
            this.toolTip1.SetToolTip(this.btnRunCalibration, resources.GetString("btnRunCalibration.ToolTip"));
            this.btnRunCalibration.UseVisualStyleBackColor = true;
            this.btnRunCalibration.Click += new System.EventHandler(this.btnRunCalibration_Click);
            // 
            // pnlSampleInfo
            // 
            resources.ApplyResources(this.pnlSampleInfo, "pnlSampleInfo");
            this.pnlSampleInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlSampleInfo.Controls.Add(this.pnlPanInfo);
            this.pnlSampleInfo.Controls.Add(this.flowLayoutPanel1);
            this.pnlSampleInfo.Controls.Add(this.SampleInfo_ReferencePanNumber);
            this.pnlSampleInfo.Controls.Add(this.lbltxSamleSize);
            this.pnlSampleInfo.Controls.Add(this.lbltxSamplePanWeight);
            this.pnlSampleInfo.Controls.Add(this.lbltxRefPanWeight);
            this.pnlSampleInfo.Controls.Add(label5);
            this.pnlSampleInfo.Controls.Add(this.lbltxRefSize);
            this.pnlSampleInfo.Controls.Add(this.SampleInfo_PanType);
            this.pnlSampleInfo.Name = "pnlSampleInfo";
            // 
            // pnlPanInfo
            // 
            resources.ApplyResources(this.pnlPanInfo, "pnlPanInfo");
            this.pnlPanInfo.Controls.Add(this.tableLayoutPanel1);
            this.pnlPanInfo.Name = "pnlPanInfo";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.SampleInfo_Comments, 1, 3);
            this.tableLayoutPanel1.Controls.Add(label12, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlPanMass, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label10, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.SampleInfo_ReferenceSize, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label3, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSize, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.SampleInfo_SampleSize, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbRefPanInfo, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.SampleInfo_SamplePanNumber, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // SampleInfo_Comments
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.SampleInfo_Comments, 4);
            resources.ApplyResources(this.SampleInfo_Comments, "SampleInfo_Comments");
            this.SampleInfo_Comments.Name = "SampleInfo_Comments";
            // 
            // pnlPanMass
            // 
            resources.ApplyResources(this.pnlPanMass, "pnlPanMass");
            this.pnlPanMass.Controls.Add(this.tableLayoutPanel3);
            this.pnlPanMass.Name = "pnlPanMass";
            this.tableLayoutPanel1.SetRowSpan(this.pnlPanMass, 3);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label13, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.label11, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.SampleInfo_ReferencePanMass, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.SampleInfo_SamplePanMass, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblPanMass, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // SampleInfo_ReferencePanMass
            // 
            resources.ApplyResources(this.SampleInfo_ReferencePanMass, "SampleInfo_ReferencePanMass");
            this.SampleInfo_ReferencePanMass.ContextMenuStrip = this.contextMenuStrip1;
            this.SampleInfo_ReferencePanMass.Name = "SampleInfo_ReferencePanMass";
            this.SampleInfo_ReferencePanMass.ReadOnly = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openTemplateFileToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // openTemplateFileToolStripMenuItem
            // 
            this.openTemplateFileToolStripMenuItem.Name = "openTemplateFileToolStripMenuItem";
            resources.ApplyResources(this.openTemplateFileToolStripMenuItem, "openTemplateFileToolStripMenuItem");
            this.openTemplateFileToolStripMenuItem.Click += new System.EventHandler(this.openTemplateFileToolStripMenuItem_Click);
            // 
            // SampleInfo_SamplePanMass
            // 
            resources.ApplyResources(this.SampleInfo_SamplePanMass, "SampleInfo_SamplePanMass");
            this.SampleInfo_SamplePanMass.Name = "SampleInfo_SamplePanMass";
            // 
            // lblPanMass
            // 
            resources.ApplyResources(this.lblPanMass, "lblPanMass");
            this.lblPanMass.Name = "lblPanMass";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // SampleInfo_ReferenceSize
            // 
            resources.ApplyResources(this.SampleInfo_ReferenceSize, "SampleInfo_ReferenceSize");
            this.SampleInfo_ReferenceSize.ContextMenuStrip = this.contextMenuStrip1;
            this.SampleInfo_ReferenceSize.Name = "SampleInfo_ReferenceSize";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblSize
            // 
            resources.ApplyResources(this.lblSize, "lblSize");
            this.lblSize.Name = "lblSize";
            // 
            // SampleInfo_SampleSize
            // 
            resources.ApplyResources(this.SampleInfo_SampleSize, "SampleInfo_SampleSize");
            this.SampleInfo_SampleSize.Name = "SampleInfo_SampleSize";
            // 
            // cmbRefPanInfo
            // 
            resources.ApplyResources(this.cmbRefPanInfo, "cmbRefPanInfo");
            this.cmbRefPanInfo.DropDownHeight = 1;
            this.cmbRefPanInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRefPanInfo.FormattingEnabled = true;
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
            // SampleInfo_SamplePanNumber
            // 
            resources.ApplyResources(this.SampleInfo_SamplePanNumber, "SampleInfo_SamplePanNumber");
            this.SampleInfo_SamplePanNumber.Name = "SampleInfo_SamplePanNumber";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.lblSample);
            this.flowLayoutPanel1.Controls.Add(this.C_SampleInfo_Name);
            this.flowLayoutPanel1.Controls.Add(this.cmbStandards);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Controls.Add(this.SampleInfo_Operator);
            this.flowLayoutPanel1.Controls.Add(this.label9);
            this.flowLayoutPanel1.Controls.Add(this.SampleInfo_Project);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // lblSample
            // 
            resources.ApplyResources(this.lblSample, "lblSample");
            this.lblSample.Name = "lblSample";
            // 
            // C_SampleInfo_Name
            // 
            resources.ApplyResources(this.C_SampleInfo_Name, "C_SampleInfo_Name");
            this.C_SampleInfo_Name.Name = "C_SampleInfo_Name";
            // 
            // cmbStandards
            // 
            this.cmbStandards.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStandards.FormattingEnabled = true;
            resources.ApplyResources(this.cmbStandards, "cmbStandards");
            this.cmbStandards.Name = "cmbStandards";
            this.cmbStandards.DropDown += new System.EventHandler(this.cmbStandards_DropDown);
            this.cmbStandards.SelectionChangeCommitted += new System.EventHandler(this.cmbStandards_SelectionChangeCommitted);
            this.cmbStandards.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmbStandards_MouseClick);
            // 
            // SampleInfo_Operator
            // 
            resources.ApplyResources(this.SampleInfo_Operator, "SampleInfo_Operator");
            this.SampleInfo_Operator.Name = "SampleInfo_Operator";
            // 
            // SampleInfo_Project
            // 
            resources.ApplyResources(this.SampleInfo_Project, "SampleInfo_Project");
            this.SampleInfo_Project.Name = "SampleInfo_Project";
            // 
            // SampleInfo_ReferencePanNumber
            // 
            this.SampleInfo_ReferencePanNumber.ContextMenuStrip = this.contextMenuStrip1;
            this.SampleInfo_ReferencePanNumber.DropDownHeight = 80;
            this.SampleInfo_ReferencePanNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SampleInfo_ReferencePanNumber.FormattingEnabled = true;
            resources.ApplyResources(this.SampleInfo_ReferencePanNumber, "SampleInfo_ReferencePanNumber");
            this.SampleInfo_ReferencePanNumber.Name = "SampleInfo_ReferencePanNumber";
            this.SampleInfo_ReferencePanNumber.SelectionChangeCommitted += new System.EventHandler(this.SampleInfo_ReferencePanNumber_SelectionChangeCommitted);
            // 
            // lbltxSamleSize
            // 
            resources.ApplyResources(this.lbltxSamleSize, "lbltxSamleSize");
            this.lbltxSamleSize.Name = "lbltxSamleSize";
            // 
            // lbltxSamplePanWeight
            // 
            resources.ApplyResources(this.lbltxSamplePanWeight, "lbltxSamplePanWeight");
            this.lbltxSamplePanWeight.Name = "lbltxSamplePanWeight";
            // 
            // lbltxRefPanWeight
            // 
            resources.ApplyResources(this.lbltxRefPanWeight, "lbltxRefPanWeight");
            this.lbltxRefPanWeight.Name = "lbltxRefPanWeight";
            // 
            // lbltxRefSize
            // 
            resources.ApplyResources(this.lbltxRefSize, "lbltxRefSize");
            this.lbltxRefSize.Name = "lbltxRefSize";
            // 
            // SampleInfo_PanType
            // 
            this.SampleInfo_PanType.ContextMenuStrip = this.contextMenuStrip1;
            this.SampleInfo_PanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SampleInfo_PanType.FormattingEnabled = true;
            resources.ApplyResources(this.SampleInfo_PanType, "SampleInfo_PanType");
            this.SampleInfo_PanType.Name = "SampleInfo_PanType";
            // 
            // cmbStandards2
            // 
            this.cmbStandards2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStandards2.FormattingEnabled = true;
            resources.ApplyResources(this.cmbStandards2, "cmbStandards2");
            this.cmbStandards2.Name = "cmbStandards2";
            this.cmbStandards2.DropDown += new System.EventHandler(this.cmbStandards_DropDown);
            this.cmbStandards2.SelectionChangeCommitted += new System.EventHandler(this.cmbStandards_SelectionChangeCommitted);
            this.cmbStandards2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmbStandards_MouseClick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // pnlTestInfo
            // 
            this.pnlTestInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTestInfo.Controls.Add(this.txTemplateName);
            this.pnlTestInfo.Controls.Add(this.linkAddSegments);
            this.pnlTestInfo.Controls.Add(this.btnSelectSavedSignals);
            this.pnlTestInfo.Controls.Add(this.btnOpenTemplateFromFile);
            this.pnlTestInfo.Controls.Add(this.label2);
            this.pnlTestInfo.Controls.Add(this.label1);
            this.pnlTestInfo.Controls.Add(this.TestInfo_TestType);
            this.pnlTestInfo.Controls.Add(this.TestInfo_InstrumentMode);
            resources.ApplyResources(this.pnlTestInfo, "pnlTestInfo");
            this.pnlTestInfo.Name = "pnlTestInfo";
            // 
            // txTemplateName
            // 
            resources.ApplyResources(this.txTemplateName, "txTemplateName");
            this.txTemplateName.Name = "txTemplateName";
            // 
            // linkAddSegments
            // 
            resources.ApplyResources(this.linkAddSegments, "linkAddSegments");
            this.linkAddSegments.Name = "linkAddSegments";
            this.linkAddSegments.TabStop = true;
            this.linkAddSegments.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAddSegments_LinkClicked);
            // 
            // btnSelectSavedSignals
            // 
            resources.ApplyResources(this.btnSelectSavedSignals, "btnSelectSavedSignals");
            this.btnSelectSavedSignals.Image = global::CalroVex.ThermalResources.Properties.Resources.branch_element_new;
            this.btnSelectSavedSignals.Name = "btnSelectSavedSignals";
            this.btnSelectSavedSignals.UseVisualStyleBackColor = true;
            this.btnSelectSavedSignals.Click += new System.EventHandler(this.btnSelectSavedSignals_Click);
            // 
            // btnOpenTemplateFromFile
            // 
            resources.ApplyResources(this.btnOpenTemplateFromFile, "btnOpenTemplateFromFile");
            this.btnOpenTemplateFromFile.Image = global::CalroVex.ThermalResources.Properties.Resources.folder_out1;
            this.btnOpenTemplateFromFile.Name = "btnOpenTemplateFromFile";
            this.btnOpenTemplateFromFile.UseVisualStyleBackColor = true;
            this.btnOpenTemplateFromFile.Click += new System.EventHandler(this.openTemplateFileToolStripMenuItem_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TestInfo_TestType
            // 
            resources.ApplyResources(this.TestInfo_TestType, "TestInfo_TestType");
            this.TestInfo_TestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TestInfo_TestType.FormattingEnabled = true;
            this.TestInfo_TestType.Name = "TestInfo_TestType";
            this.TestInfo_TestType.SelectedIndexChanged += new System.EventHandler(this.TestInfo_TestType_SelectedIndexChanged_1);
            this.TestInfo_TestType.TextChanged += new System.EventHandler(this.TestInfo_TestType_TextChanged);
            // 
            // TestInfo_InstrumentMode
            // 
            resources.ApplyResources(this.TestInfo_InstrumentMode, "TestInfo_InstrumentMode");
            this.TestInfo_InstrumentMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TestInfo_InstrumentMode.FormattingEnabled = true;
            this.TestInfo_InstrumentMode.Name = "TestInfo_InstrumentMode";
            this.TestInfo_InstrumentMode.SelectedIndexChanged += new System.EventHandler(this.TestInfo_InstrumentMode_SelectedIndexChanged);
            // 
            // pnlEdting
            // 
            resources.ApplyResources(this.pnlEdting, "pnlEdting");
            this.pnlEdting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEdting.Controls.Add(this.pnlTestInfo);
            this.pnlEdting.Name = "pnlEdting";
            // 
            // ProcedureTemplate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlTemplate);
            this.Controls.Add(this.pnlEdting);
            this.Name = "ProcedureTemplate";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProcedureTemplate_FormClosing);
            this.Load += new System.EventHandler(this.ProcedureTemplate_Load);
            this.pnlTemplate.ResumeLayout(false);
            this.pnlTemplate.PerformLayout();
            this.pnlTest.ResumeLayout(false);
            this.pnlTest.PerformLayout();
            this.contextMenu4Controls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sizeGrip)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlSampleInfo.ResumeLayout(false);
            this.pnlSampleInfo.PerformLayout();
            this.pnlPanInfo.ResumeLayout(false);
            this.pnlPanInfo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlPanMass.ResumeLayout(false);
            this.pnlPanMass.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.pnlTestInfo.ResumeLayout(false);
            this.pnlTestInfo.PerformLayout();
            this.pnlEdting.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlTemplate;
        private System.Windows.Forms.ToolStripMenuItem openTemplateFileToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ComboBox SampleInfo_ReferencePanNumber;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox SampleInfo_SamplePanNumber;
        private System.Windows.Forms.TextBox SampleInfo_Project;
        private System.Windows.Forms.TextBox SampleInfo_Operator;
        private System.Windows.Forms.TextBox C_SampleInfo_Name;
        private System.Windows.Forms.ComboBox SampleInfo_PanType;
        private System.Windows.Forms.Label lbltxRefSize;
        public System.Windows.Forms.Label lblSample;
        private System.Windows.Forms.TextBox SampleInfo_ReferenceSize;
        private System.Windows.Forms.Label lbltxRefPanWeight;
        private System.Windows.Forms.TextBox SampleInfo_SampleSize;
        private System.Windows.Forms.Label lbltxSamplePanWeight;
        private System.Windows.Forms.Label lbltxSamleSize;
        private System.Windows.Forms.Panel pnlTest;
        private System.Windows.Forms.Panel pnlSampleInfo;
        private System.Windows.Forms.TextBox SampleInfo_Comments;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox cmbStandards;
        private System.Windows.Forms.ComboBox cmbStandards2;
        private System.Windows.Forms.ContextMenuStrip contextMenu4Controls;
        private System.Windows.Forms.ToolStripMenuItem addNewControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem labelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textBoxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buttonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkBoxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem radioButtonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem propetiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.PictureBox sizeGrip;
        private System.Windows.Forms.ToolStripMenuItem saveLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem clearEditSpaceToolStripMenuItem;
        public System.Windows.Forms.ErrorProvider errorProvider1;
        public System.Windows.Forms.ComboBox cmbRefPanInfo;
        private System.Windows.Forms.ToolStripMenuItem comboBoxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem materialGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Panel pnlEdting;
        private System.Windows.Forms.Panel pnlTestInfo;
        private System.Windows.Forms.TextBox txTemplateName;
        private System.Windows.Forms.LinkLabel linkAddSegments;
        private System.Windows.Forms.Button btnSelectSavedSignals;
        private System.Windows.Forms.Button btnOpenTemplateFromFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox TestInfo_TestType;
        private System.Windows.Forms.ComboBox TestInfo_InstrumentMode;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnSendToRunningQueue;
        private System.Windows.Forms.Button btnEndEdit;
        private System.Windows.Forms.Button btnSendToDesignView;
        private System.Windows.Forms.Button btnRunCalibration;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Panel pnlPanInfo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlPanMass;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox SampleInfo_ReferencePanMass;
        private System.Windows.Forms.TextBox SampleInfo_SamplePanMass;
        private System.Windows.Forms.Label lblPanMass;

    }
}
