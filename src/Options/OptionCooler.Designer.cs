namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    partial class OptionCooler
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CalroVex.ThermalGeneral.TARpcDataLink InstPreferencesDataLink;
        private System.Windows.Forms.TextBox txtAutoFillTemp;
        private System.Windows.Forms.CheckBox chkLNCSAutoFill;
        private System.Windows.Forms.CheckBox chkLeaveCoolerOn;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkActivateSecondaryPurge;
        private System.Windows.Forms.ComboBox cmbCoolers;
        private System.Windows.Forms.Button btnApply;
        private CalroVex.Utils.OptionsBorderBox optionsBorderBox1;
        private CalroVex.Utils.OptionsBorderBox optionsBorderBox2;
        private System.Windows.Forms.Label lbltxtAutoFillTemp;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionCooler));
            this.txtAutoFillTemp = new System.Windows.Forms.TextBox();
            this.chkLNCSAutoFill = new System.Windows.Forms.CheckBox();
            this.chkLeaveCoolerOn = new System.Windows.Forms.CheckBox();
            this.chkActivateSecondaryPurge = new System.Windows.Forms.CheckBox();
            this.cmbCoolers = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.lbltxtAutoFillTemp = new System.Windows.Forms.Label();
            this.optionsBorderBox1 = new CalroVex.Utils.OptionsBorderBox();
            this.optionsBorderBox2 = new CalroVex.Utils.OptionsBorderBox();
            this.InstPreferencesDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            //
            // txtAutoFillTemp
            //
            resources.ApplyResources(this.txtAutoFillTemp, "txtAutoFillTemp");
            this.txtAutoFillTemp.Name = "txtAutoFillTemp";
            this.InstPreferencesDataLink.SetRpcFieldName(this.txtAutoFillTemp, "Instrument.Preferences.AutoFillPercent [TADoubleSet]");
            this.txtAutoFillTemp.TextChanged += new System.EventHandler(this.ControlValueChanged);
            //
            // chkLNCSAutoFill
            //
            resources.ApplyResources(this.chkLNCSAutoFill, "chkLNCSAutoFill");
            this.chkLNCSAutoFill.Name = "chkLNCSAutoFill";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkLNCSAutoFill, "Instrument.Preferences.AutoFillCooler [TABoolSet]");
            this.chkLNCSAutoFill.UseVisualStyleBackColor = true;
            this.chkLNCSAutoFill.CheckedChanged += new System.EventHandler(this.OnCheckLNCSAutoFill);
            //
            // chkLeaveCoolerOn
            //
            resources.ApplyResources(this.chkLeaveCoolerOn, "chkLeaveCoolerOn");
            this.chkLeaveCoolerOn.Name = "chkLeaveCoolerOn";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkLeaveCoolerOn, "Instrument.Preferences.LeaveCoolerOnBetweenRuns [TABoolSet]");
            this.chkLeaveCoolerOn.UseVisualStyleBackColor = true;
            this.chkLeaveCoolerOn.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            //
            // chkActivateSecondaryPurge
            //
            resources.ApplyResources(this.chkActivateSecondaryPurge, "chkActivateSecondaryPurge");
            this.chkActivateSecondaryPurge.Name = "chkActivateSecondaryPurge";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkActivateSecondaryPurge, "Instrument.Preferences.SecondaryPurgeEnabled [TABoolSet]");
            this.chkActivateSecondaryPurge.UseVisualStyleBackColor = true;
            this.chkActivateSecondaryPurge.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            //
            // cmbCoolers
            //
            this.cmbCoolers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCoolers.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCoolers, "cmbCoolers");
            this.cmbCoolers.Name = "cmbCoolers";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbCoolers, "Instrument.Preferences.CoolerType [TAListSet`1]");
            this.cmbCoolers.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            //
            // label6
            //
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            //
            // btnApply
            //
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            //
            // lbltxtAutoFillTemp
            //
            resources.ApplyResources(this.lbltxtAutoFillTemp, "lbltxtAutoFillTemp");
            this.lbltxtAutoFillTemp.Name = "lbltxtAutoFillTemp";
            //
            // optionsBorderBox1
            //
            resources.ApplyResources(this.optionsBorderBox1, "optionsBorderBox1");
            this.optionsBorderBox1.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox1.Name = "optionsBorderBox1";
            //
            // optionsBorderBox2
            //
            resources.ApplyResources(this.optionsBorderBox2, "optionsBorderBox2");
            this.optionsBorderBox2.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox2.Name = "optionsBorderBox2";
            //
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
            this.InstPreferencesDataLink.Tag = "";
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.Controls.Add(this.label6);
            this.flowLayoutPanel1.Controls.Add(this.cmbCoolers);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            //
            // flowLayoutPanel2
            //
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.chkLNCSAutoFill);
            this.flowLayoutPanel2.Controls.Add(this.txtAutoFillTemp);
            this.flowLayoutPanel2.Controls.Add(this.lbltxtAutoFillTemp);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            //
            // OptionCooler
            //
            this.AcceptButton = this.btnApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.optionsBorderBox1);
            this.Controls.Add(this.chkActivateSecondaryPurge);
            this.Controls.Add(this.chkLeaveCoolerOn);
            this.Controls.Add(this.optionsBorderBox2);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OptionCooler";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
