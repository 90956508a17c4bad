using CalroVex.Utils;
namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    partial class OptionGlobal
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
            if (disposing && CalroVex.ThermalGeneral.iiAccessor.GetStatusObject("AutoSamplerDeviceEnable") is CalroVex.XmlRpc.BaseInterface.TABoolSet asNode)
                asNode.ValueChanged -= asStatus_ValueChanged;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionGlobal));
            this.cmbLidType = new System.Windows.Forms.ComboBox();
            this.cmbHeatFlows = new System.Windows.Forms.ComboBox();
            this.rdExoDown = new System.Windows.Forms.RadioButton();
            this.txtStandbyTemp = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.rdExoUp = new System.Windows.Forms.RadioButton();
            this.btnApply = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbltxtStandbyTemp = new System.Windows.Forms.Label();
            this.chkStopWhenFlowChanged = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbGas2 = new System.Windows.Forms.ComboBox();
            this.cmbGas1 = new System.Windows.Forms.ComboBox();
            this.optionsBorderBox2 = new CalroVex.Utils.OptionsBorderBox();
            this.optionsBorderBox1 = new CalroVex.Utils.OptionsBorderBox();
            this.chkEnableRunSequence = new System.Windows.Forms.CheckBox();
            this.optionsBorderBox3 = new CalroVex.Utils.OptionsBorderBox();
            this.lblBackupPrompt = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.instBackupPanel1 = new CalroVex.ThermalGeneral.InstBackupPanel();
            this.InstPreferencesDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbLidType
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cmbLidType, 2);
            this.cmbLidType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLidType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLidType, "cmbLidType");
            this.cmbLidType.Name = "cmbLidType";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbLidType, "Instrument.Preferences.SelectLidType [TAListSet`1]");
            this.cmbLidType.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // cmbHeatFlows
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cmbHeatFlows, 2);
            this.cmbHeatFlows.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeatFlows.FormattingEnabled = true;
            resources.ApplyResources(this.cmbHeatFlows, "cmbHeatFlows");
            this.cmbHeatFlows.Name = "cmbHeatFlows";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbHeatFlows, "Instrument.Preferences.SelectHeatFlow [TAListSet`1]");
            this.cmbHeatFlows.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // rdExoDown
            // 
            resources.ApplyResources(this.rdExoDown, "rdExoDown");
            this.rdExoDown.Checked = true;
            this.rdExoDown.Name = "rdExoDown";
            this.InstPreferencesDataLink.SetRpcFieldName(this.rdExoDown, "Instrument.Preferences.ExothermDown [TABoolSet]");
            this.rdExoDown.TabStop = true;
            this.rdExoDown.UseVisualStyleBackColor = true;
            this.InstPreferencesDataLink.SetValidateClientData(this.rdExoDown, false);
            this.rdExoDown.CheckedChanged += new System.EventHandler(this.OnExothermalChanged);
            // 
            // txtStandbyTemp
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtStandbyTemp, 2);
            resources.ApplyResources(this.txtStandbyTemp, "txtStandbyTemp");
            this.txtStandbyTemp.Name = "txtStandbyTemp";
            this.InstPreferencesDataLink.SetRpcFieldName(this.txtStandbyTemp, "Instrument.Preferences.SampleRate [TADoubleSet]");
            this.txtStandbyTemp.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // rdExoUp
            // 
            resources.ApplyResources(this.rdExoUp, "rdExoUp");
            this.tableLayoutPanel1.SetColumnSpan(this.rdExoUp, 2);
            this.rdExoUp.Name = "rdExoUp";
            this.rdExoUp.UseVisualStyleBackColor = true;
            this.rdExoUp.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbltxtStandbyTemp
            // 
            resources.ApplyResources(this.lbltxtStandbyTemp, "lbltxtStandbyTemp");
            this.lbltxtStandbyTemp.Name = "lbltxtStandbyTemp";
            // 
            // chkStopWhenFlowChanged
            // 
            resources.ApplyResources(this.chkStopWhenFlowChanged, "chkStopWhenFlowChanged");
            this.tableLayoutPanel2.SetColumnSpan(this.chkStopWhenFlowChanged, 2);
            this.chkStopWhenFlowChanged.Name = "chkStopWhenFlowChanged";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkStopWhenFlowChanged, "Instrument.Preferences.StopOnFlowError [TABoolSet]");
            this.chkStopWhenFlowChanged.UseVisualStyleBackColor = true;
            this.chkStopWhenFlowChanged.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbGas2
            // 
            this.cmbGas2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGas2.FormattingEnabled = true;
            resources.ApplyResources(this.cmbGas2, "cmbGas2");
            this.cmbGas2.Name = "cmbGas2";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbGas2, "Instrument.Preferences.Gas2Type [TAListSet`1]");
            this.cmbGas2.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // cmbGas1
            // 
            this.cmbGas1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGas1.FormattingEnabled = true;
            resources.ApplyResources(this.cmbGas1, "cmbGas1");
            this.cmbGas1.Name = "cmbGas1";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbGas1, "Instrument.Preferences.Gas1Type [TAListSet`1]");
            this.cmbGas1.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // optionsBorderBox2
            // 
            resources.ApplyResources(this.optionsBorderBox2, "optionsBorderBox2");
            this.optionsBorderBox2.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox2.Name = "optionsBorderBox2";
            // 
            // optionsBorderBox1
            // 
            resources.ApplyResources(this.optionsBorderBox1, "optionsBorderBox1");
            this.optionsBorderBox1.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox1.Name = "optionsBorderBox1";
            // 
            // chkEnableRunSequence
            // 
            resources.ApplyResources(this.chkEnableRunSequence, "chkEnableRunSequence");
            this.tableLayoutPanel1.SetColumnSpan(this.chkEnableRunSequence, 4);
            this.chkEnableRunSequence.Name = "chkEnableRunSequence";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkEnableRunSequence, "Instrument.Preferences.AutoAdvanceToNextRun [TABoolSet]");
            this.chkEnableRunSequence.UseVisualStyleBackColor = true;
            this.chkEnableRunSequence.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // optionsBorderBox3
            // 
            resources.ApplyResources(this.optionsBorderBox3, "optionsBorderBox3");
            this.optionsBorderBox3.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox3.Name = "optionsBorderBox3";
            // 
            // lblBackupPrompt
            // 
            resources.ApplyResources(this.lblBackupPrompt, "lblBackupPrompt");
            this.lblBackupPrompt.Name = "lblBackupPrompt";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.rdExoUp, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdExoDown, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkEnableRunSequence, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbHeatFlows, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtStandbyTemp, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbLidType, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbltxtStandbyTemp, 3, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            //
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkStopWhenFlowChanged, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cmbGas1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmbGas2, 1, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // instBackupPanel1
            // 
            resources.ApplyResources(this.instBackupPanel1, "instBackupPanel1");
            this.instBackupPanel1.Modified = false;
            this.instBackupPanel1.Name = "instBackupPanel1";

            // InstPreferencesDataLink
            //
            this.InstPreferencesDataLink.accessor = null;
            this.InstPreferencesDataLink.AutoGetData = true;
            this.InstPreferencesDataLink.ClientInterface = "TAInstInterface";
            this.InstPreferencesDataLink.IncludeUnitInTextBox = false;
            this.InstPreferencesDataLink.InstObjNamespace = "Instrument.Preferences";
            this.InstPreferencesDataLink.InstType = "NGDSC";
            this.InstPreferencesDataLink.MainAssembly = "InstrumentControl";
            this.InstPreferencesDataLink.ParentForm = this;
            this.InstPreferencesDataLink.Tag = null;
            // 
            // OptionGlobal
            //

            this.AcceptButton = this.btnApply;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.instBackupPanel1);
            this.Controls.Add(this.lblBackupPrompt);
            this.Controls.Add(this.optionsBorderBox3);
            this.Controls.Add(this.optionsBorderBox2);
            this.Controls.Add(this.optionsBorderBox1);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OptionGlobal";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.VisibleChanged += new System.EventHandler(this.OptionGlobal_VisibleChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
