namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    partial class OptionAutoSampler
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CalroVex.ThermalGeneral.TARpcDataLink InstPreferencesDataLink;
        private System.Windows.Forms.CheckBox chkEnableAutosamplerLid;
        private System.Windows.Forms.CheckBox chkHaltResumeOnError;
        private System.Windows.Forms.CheckBox chkCoolerEventOff;
        private System.Windows.Forms.CheckBox chkUnloadPans;
        private System.Windows.Forms.Button btnApply;
        private CalroVex.Utils.OptionsBorderBox optionsBorderBox1;
        private CalroVex.Utils.OptionsBorderBox optionsBorderBox2;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionAutoSampler));
            this.chkEnableAutosamplerLid = new System.Windows.Forms.CheckBox();
            this.chkHaltResumeOnError = new System.Windows.Forms.CheckBox();
            this.chkCoolerEventOff = new System.Windows.Forms.CheckBox();
            this.chkUnloadPans = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.optionsBorderBox2 = new CalroVex.Utils.OptionsBorderBox();
            this.optionsBorderBox1 = new CalroVex.Utils.OptionsBorderBox();
            this.InstPreferencesDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.SuspendLayout();
            //
            // chkEnableAutosamplerLid
            //
            resources.ApplyResources(this.chkEnableAutosamplerLid, "chkEnableAutosamplerLid");
            this.chkEnableAutosamplerLid.Name = "chkEnableAutosamplerLid";
            this.chkEnableAutosamplerLid.UseVisualStyleBackColor = true;
            this.chkEnableAutosamplerLid.Click += new System.EventHandler(this.OnEnableASChecked);
            //
            // chkHaltResumeOnError
            //
            resources.ApplyResources(this.chkHaltResumeOnError, "chkHaltResumeOnError");
            this.chkHaltResumeOnError.Name = "chkHaltResumeOnError";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkHaltResumeOnError, "Instrument.Preferences.HaltOnError [TABoolSet]");
            this.chkHaltResumeOnError.UseVisualStyleBackColor = true;
            this.chkHaltResumeOnError.CheckedChanged += new System.EventHandler(this.OnChecked);
            //
            // chkCoolerEventOff
            //
            resources.ApplyResources(this.chkCoolerEventOff, "chkCoolerEventOff");
            this.chkCoolerEventOff.Name = "chkCoolerEventOff";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkCoolerEventOff, "Instrument.Preferences.LeaveCoolerOnAfterSequence [TABoolSet]");
            this.chkCoolerEventOff.UseVisualStyleBackColor = true;
            this.chkCoolerEventOff.CheckedChanged += new System.EventHandler(this.OnChecked);
            //
            // chkUnloadPans
            //
            resources.ApplyResources(this.chkUnloadPans, "chkUnloadPans");
            this.chkUnloadPans.Name = "chkUnloadPans";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkUnloadPans, "Instrument.Preferences.AutoUnloadPansSequenceEnd [TABoolSet]");
            this.chkUnloadPans.UseVisualStyleBackColor = true;
            this.chkUnloadPans.CheckedChanged += new System.EventHandler(this.OnChecked);
            //
            // btnApply
            //
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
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
            // InstPreferencesDataLink
            //
            this.InstPreferencesDataLink.accessor = null;
            this.InstPreferencesDataLink.AutoGetData = true;
            this.InstPreferencesDataLink.ClientInterface = "TAInstInterface";
            this.InstPreferencesDataLink.IncludeUnitInTextBox = true;
            this.InstPreferencesDataLink.InstObjNamespace = "Instrument.Preferences";
            this.InstPreferencesDataLink.InstType = "NGDSC";
            this.InstPreferencesDataLink.MainAssembly = "InstrumentControl";
            this.InstPreferencesDataLink.ParentForm = this;
            this.InstPreferencesDataLink.Tag = null;
            //
            // OptionAutoSampler
            //
            this.AcceptButton = this.btnApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.chkEnableAutosamplerLid);
            this.Controls.Add(this.optionsBorderBox2);
            this.Controls.Add(this.chkHaltResumeOnError);
            this.Controls.Add(this.chkCoolerEventOff);
            this.Controls.Add(this.optionsBorderBox1);
            this.Controls.Add(this.chkUnloadPans);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OptionAutoSampler";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.VisibleChanged += new System.EventHandler(this.OptionAutoSampler_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
