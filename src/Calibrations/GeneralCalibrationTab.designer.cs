namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    partial class GeneralCalibrationTab
    {
        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralCalibrationTab));
            this.triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
            this.pnlLayout = new System.Windows.Forms.Panel();
            this.lblOfflineMessage = new System.Windows.Forms.Label();
            this.chkUseAllLatest = new System.Windows.Forms.CheckBox();
            this.pnlLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = global::CalroVex.ThermalResources.Properties.Resources.General24;
            this.triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // pnlLayout
            // 
            resources.ApplyResources(this.pnlLayout, "pnlLayout");
            this.pnlLayout.Controls.Add(this.lblOfflineMessage);
            this.pnlLayout.Name = "pnlLayout";
            // 
            // lblOfflineMessage
            // 
            resources.ApplyResources(this.lblOfflineMessage, "lblOfflineMessage");
            this.lblOfflineMessage.Name = "lblOfflineMessage";
            // 
            // chkUseAllLatest
            // 
            resources.ApplyResources(this.chkUseAllLatest, "chkUseAllLatest");
            this.chkUseAllLatest.BackColor = System.Drawing.Color.Transparent;
            this.chkUseAllLatest.Name = "chkUseAllLatest";
            this.chkUseAllLatest.UseVisualStyleBackColor = false;
            this.chkUseAllLatest.CheckedChanged += new System.EventHandler(this.chkUseAllLatest_CheckedChanged);
            // 
            // GeneralCalibrationTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.chkUseAllLatest);
            this.Controls.Add(this.pnlLayout);
            this.Controls.Add(this.triosHeaderControl1);
            this.Name = "GeneralCalibrationTab";
            this.Load += new System.EventHandler(this.GeneralCalibrationTab_Load);
            this.Resize += new System.EventHandler(this.GeneralCalibrationTab_Resize);
            this.pnlLayout.ResumeLayout(false);
            this.pnlLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CalroVex.InstrumentGeneralUI.TriosHeaderControl triosHeaderControl1;
        internal System.Windows.Forms.Panel pnlLayout;
        private System.Windows.Forms.Label lblOfflineMessage;
        internal System.Windows.Forms.CheckBox chkUseAllLatest;

    }
}
