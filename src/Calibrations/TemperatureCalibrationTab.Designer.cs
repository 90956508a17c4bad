namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	partial class TemperatureCalibrationTab
	{
		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemperatureCalibrationTab));
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
			this.optionsBorderBox5 = new CalroVex.Utils.OptionsBorderBox();
			this.calibrateButton = new System.Windows.Forms.Button();
			this.dataGridViewTemperature = new System.Windows.Forms.DataGridView();
			this.columnTemperature = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Adjust = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTemperature)).BeginInit();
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
			this.triosHeaderControl1.HeaderImage = global::CalroVex.ThermalResources.Properties.Resources.environmental_large;
			this.triosHeaderControl1.Name = "triosHeaderControl1";
			// 
			// optionsBorderBox5
			// 
			resources.ApplyResources(this.optionsBorderBox5, "optionsBorderBox5");
			this.optionsBorderBox5.BackColor = System.Drawing.SystemColors.Window;
			this.optionsBorderBox5.Name = "optionsBorderBox5";
			// 
			// calibrateButton
			// 
			resources.ApplyResources(this.calibrateButton, "calibrateButton");
			this.calibrateButton.Name = "calibrateButton";
			this.calibrateButton.UseVisualStyleBackColor = true;
			this.calibrateButton.Click += new System.EventHandler(this.calibrateButton_Click);
			// 
			// dataGridViewTemperature
			// 
			this.dataGridViewTemperature.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dataGridViewTemperature, "dataGridViewTemperature");
			this.dataGridViewTemperature.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewTemperature.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnTemperature,
			this.Adjust});
			this.dataGridViewTemperature.MultiSelect = false;
			this.dataGridViewTemperature.Name = "dataGridViewTemperature";
			this.dataGridViewTemperature.ShowRowErrors = false;
			// 
			// columnTemperature
			// 
			this.columnTemperature.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.columnTemperature, "columnTemperature");
			this.columnTemperature.Name = "columnTemperature";
			// 
			// Adjust
			// 
			this.Adjust.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.Adjust, "Adjust");
			this.Adjust.Name = "Adjust";
			// 
			// TemperatureCalibrationTab
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.calibrateButton);
			this.Controls.Add(this.dataGridViewTemperature);
			this.Controls.Add(this.optionsBorderBox5);
			this.Controls.Add(this.triosHeaderControl1);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Name = "TemperatureCalibrationTab";
			this.Load += new System.EventHandler(this.TemperatureCalibrationTab_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTemperature)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private CalroVex.InstrumentGeneralUI.TriosHeaderControl triosHeaderControl1;
		private CalroVex.Utils.OptionsBorderBox optionsBorderBox5;
		private System.Windows.Forms.Button calibrateButton;
		private System.Windows.Forms.DataGridView dataGridViewTemperature;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTemperature;
		private System.Windows.Forms.DataGridViewTextBoxColumn Adjust;
	}
}
