using System;
using System.Drawing;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    using Properties = CalroVex.ThermalResources.Properties;

    public class TempCalSetTab : CalroVex.Utils.PrintableDocTabFromStringBase
    {
        private readonly ScalarBucket sb;
        private readonly TempCalSetViewSettings vs;
        private readonly DSCInstrument dsc;
        private const double secPerMin = 60.0;
        private System.ComponentModel.IContainer components;

        public TempCalSetTab( IAppDoc doc, IAppViewSettings settings )
            : base( doc, settings )
        {
            // Required for Windows.Forms Class Composition Designer support
            this.components = null;
            IResultsDoc resultsDoc = doc as IResultsDoc;
            if (resultsDoc != null)
            {
                ResultsFile rf = resultsDoc.Results;
                if (rf != null)
                    sb = rf.ScalarPool.MainBucket;
            }
            vs = settings as TempCalSetViewSettings;

            this.Title = Properties.Resources.CalibrationResultsTabName;

            // Call the InitializeComponent() method contained in the part of the parser generated source file.
            this.InitializeComponent();

            if (MainApp.App is IHasInstrument)
            {
                if ((MainApp.App as IHasInstrument).Instrument.InstrumentType == InstrumentType.DSC)
                    dsc = (MainApp.App as IHasInstrument).Instrument as DSCInstrument;
            }

            tempSetPanel.ViewSettings = vs;
            TempCalSetViewSettings ts = tempSetPanel.ViewSettings;
            if(ts!=null)
            {
                ts.CalibrationId = doc.Id;
            }
            fill( doc );
            Size sz = basePanel.Size;
            sz.Width += basePanel.Location.X;
            sz.Height += basePanel.Location.Y;
            AutoScrollMinSize = sz;
            if( vs != null && vs.FromFile )
            {
                commitApplyBtn.Enabled = false;
                commitBtn.Enabled = false;
            }

        }
        
        #region old code ported from WinFormsView commit tab
        private void fill( IAppDoc doc )
        {
            if (doc is IResultsDoc)
            {
                ResultsFile rf = (doc as IResultsDoc).Results;
                calNameBox.Text = rf.Name;
                descriptionBox.Text = buildDescription(sb);

                ScalarFormHelperNG.FromScalarStrNameSpace( 
                                    sb, ThermalCommon.ThermalScalarIds.PanTypeId, panNameBox);
                ScalarFormHelperNG.FromScalarStrNameSpace( 
                                    sb, ThermalCommon.ThermalScalarIds.GasTypeId, gasNameBox);
                ScalarFormHelperNG.FromScalarStrNameSpace(
                                    sb, ThermalCommon.ThermalScalarIds.CellSerialNumber, cellSerialNumBox);
                ScalarFormHelperNG.FromScalarStrNameSpace(
                                    sb, ThermalCommon.ThermalScalarIds.CoolerTypeId, coolerNameBox);

                double v = secPerMin * ( sb.Contains( ScalarIds.HeatingRate ) 
                    ? sb[ScalarIds.HeatingRate].GetNumericValue()
                    : 0.0);
                heatRateBox.Text = DoubleFormatter.Format( 
                    v, DoubleFormatter.DoubleFormat.fixedStandard, 8, 2, false );
                string failMsg;
                if (!checkCommit(rf, out failMsg))
                {
                    descriptionBox.Font = new System.Drawing.Font(descriptionBox.Font, System.Drawing.FontStyle.Bold);
                    descriptionBox.Text = failMsg;
                    commitApplyBtn.Enabled = false;
                    commitBtn.Enabled = false;
                }
            }
        }

        private bool checkCommit( ResultsFile rf, out string failMsg)
        {
            string zeroGuidStr = sb[ThermalCommon.ThermalScalarIds.TZereoCalId].GetString();
            Guid.TryParse(zeroGuidStr, out Guid tzeroCal);
            failMsg = "";
            if( vs.CalSet == null)
                failMsg = Properties.Resources.TempCalSet_MissingRecords;
            else if (dsc == null)
                failMsg = Properties.Resources.TempCalSet_InstrumentMismatch;
            else if (tzeroCal == Guid.Empty)
                failMsg = Properties.Resources.TempCalSet_TZeroMismatch;
            else
            {
                double rate = vs.CalSet[0].RampRate;
                for (int i = 1; i < vs.CalSet.Count; ++i)
                {
                    if (!(vs.CalSet[i].RampRate).Equals(rate))
                    {
                        failMsg = Properties.Resources.TempCalSet_HeatRateMismatch;
                        break;
                    }
                }
            }
            return failMsg.Length == 0;
        } 
        #endregion
        public void SpecialDispose( bool disposing )
        {
        }

        public static IAppViewSettings CreateDefaultViewSettings()
        {
            TempCalSetViewSettings vs = new TempCalSetViewSettings()
                    { CalSet = ThermalGeneral.Analysis.TempCalSetTransform.LastCalSet};
            vs.BuildAverageSet();
            vs.UpdateResults();
            ThermalGeneral.Analysis.TempCalSetTransform.LastCalSet = null;
            return vs;
        }

        private string buildDescription(ScalarBucket sb)
        {
            return "";
        }

        private void commit(bool bMakeActive)
        {
            tempSetPanel.UnFill();

            DbCalFactory dbCalFact = new DbCalFactory(this.Doc as IResultsDoc,
                                                        calNameBox.Text, descriptionBox.Text);
            dbCalFact.DumpScalars();
            int tCalRecordCount;
            dbTempCalData temp = dbCalFact.BuildTempCellConstCalibration(vs.AvgSet, out tCalRecordCount);
            int kCalRecordCount;
            dbKCellCalData kCal = dbCalFact.BuildKCellCalibration(vs.AvgSet, out kCalRecordCount);

            dbCalFact.DumpTempCal(temp);

            if( kCalRecordCount > 0 && tCalRecordCount > 0)
                // This is an Flag which is used to remove error that lead to crashing for the 
                // file doesn't has Tempcal and kcell cal.
                CalibrationAccessor.tempAndKcell = true;
            else
                CalibrationAccessor.tempAndKcell = false;

            bool tempCalPushed = false;
            bool kCalPushed = false;

            if( tCalRecordCount > 0)
                tempCalPushed = PushCalibration(temp, bMakeActive);

            if( kCalRecordCount > 0)
                kCalPushed = PushCalibration(kCal, bMakeActive);
            if (tempCalPushed || kCalPushed)
            {
                DbCalFactory.SaveCalibrationFile( dsc, calNameBox.Text, this.Doc as IResultsDoc,
                                                  Properties.Resources.TempKCell_CalName );
                commitBtn.Enabled = false;
                commitApplyBtn.Enabled = false;
            }
        }

        private void onCommit( object sender, System.EventArgs e )
        {
            commit( false );
        }

        private void onCommitApply( object sender, System.EventArgs e )
        {
            commit( true );
        }

        public bool PushCalibration(dbTempCalData tempCal, bool makeActive)
        {
            bool success = false;
            string msg;
            try
            {
                string guid = CalibrationAccessor.SaveCalibrationResultsToHistory( dsc.SerialNumber, tempCal, makeActive);
                Guid dummy;
                success = Guid.TryParse(guid, out dummy);
                if (success)
                {
                    msg = String.Format(Properties.Resources.Tempoffset_Commit, tempCal.name, dsc.SerialNumber);
                    MainAppNotify.NotifyNoDialog( NotificationLevel.Information,
                        (ushort)ThermalMessages.TemperatureOffsetOK, msg, null, false);
                }
                else
                {
                    msg = String.Format(Properties.Resources.Tempoffset_CommitFailed, dsc.SerialNumber);
                    MainAppNotify.NotifyDialog( NotificationLevel.Error,
                        (ushort)ThermalMessages.TemperatureOffsetFailed, msg, null, false, false, null);
                }
            }
            catch (Exception ex)
            {
                msg = String.Format(Properties.Resources.Tempoffset_CommitException,dsc.SerialNumber);
                MainAppNotify.NotifyDialog( NotificationLevel.Critical,
                        (ushort)ThermalMessages.TemperatureOffsetCommitException, msg, ex, false, false, null);
            }
            return success;
        }
        
        public bool PushCalibration(dbKCellCalData tempCal, bool makeActive)
        {
            bool success = false;
            string msg;
            try
            {
                string guid = CalibrationAccessor.SaveCalibrationResultsToHistory( dsc.SerialNumber, tempCal, makeActive);
                Guid dummy;
                success = Guid.TryParse(guid, out dummy);
                if (success)
                {
                    msg = String.Format(Properties.Resources.KCell_Commit, tempCal.name, dsc.SerialNumber);
                    MainAppNotify.NotifyNoDialog( NotificationLevel.Information,
                              (ushort)ThermalMessages.KCellOK, msg, null, false);
                }
                else
                {
                    msg = String.Format(Properties.Resources.KCell_CommitFailed, dsc.SerialNumber);
                    MainAppNotify.NotifyDialog( NotificationLevel.Error,
                        (ushort)ThermalMessages.KCellFailed, msg, null, false, false, null);
                }
            }
            catch (Exception ex)
            {
                msg = String.Format(Properties.Resources.KCell_CommitException, dsc.SerialNumber);
                MainAppNotify.NotifyDialog( NotificationLevel.Critical,
                    (ushort)ThermalMessages.KCellCommitException, msg, ex, false, false, null);
            }
            return success;
        }

		[System.ComponentModel.Localizable(false)]
		public void DumpSet()
		{
			tempSetPanel.UnFill();

            System.Diagnostics.Trace.WriteLine( "vs.CalSet ----------------------" );
			foreach (tempCalItem t in vs.CalSet)
                t.Dump();

            System.Diagnostics.Trace.WriteLine( "vs.AvgSet ----------------------" );
            foreach (tempCalItem t in vs.AvgSet)
				t.Dump();

            DbCalFactory dbCalFact = new DbCalFactory( this.Doc as IResultsDoc,
                                                         calNameBox.Text, descriptionBox.Text );
			dbCalFact.DumpScalars();
            int count;
            dbTempCalData temp = dbCalFact.BuildTempCellConstCalibration( vs.AvgSet, out count );
            dbCalFact.DumpTempCal( temp );

            dbKCellCalData kCal = dbCalFact.BuildKCellCalibration( vs.AvgSet, out count );
            dbCalFact.DumpKCellCal( kCal );

            DbCalFactory.SaveCalibrationFile( dsc,
                                              calNameBox.Text,this.Doc as IResultsDoc,
                                              Properties.Resources.TempKCell_CalName );
        }

        [System.ComponentModel.Localizable(false)]
        protected override string PrintString
        {
            get
            {
                String s = Properties.Resources.TemperatureCellConstantTemplate;
                s = s.Replace("<NAME>", calNameBox.Text);
                s = s.Replace( "<DESC>", descriptionBox.Text );
                s = s.Replace( "<SERIAL>", cellSerialNumBox.Text );
                s = s.Replace( "<PTYPE>", panNameBox.Text );
                s = s.Replace( "<HRATE>", heatRateBox.Text );
                s = s.Replace( "<PGAS>", gasNameBox.Text );
                s = s.Replace( "<CTYPE>", coolerNameBox.Text );
                s = s.Replace("<TABLE>", tempSetPanel.ToString());
                return s;
            }
        }

        #region IViewSupportsAutoTestMode - Based on AutoTest State respond by executing proper commit
        public override void OnViewActivated( bool viewTypeChanged )
        {
            base.OnViewActivated( viewTypeChanged );
            if( AnalysisMode != ThermalCommon.Calibration.AutoCalAction.NONE ) // found something
            {
                DoAutoCal( AnalysisMode);
                AnalysisMode = ThermalCommon.Calibration.AutoCalAction.NONE;
            }
        }

        private ThermalCommon.Calibration.AutoCalAction AnalysisMode
        {
            get
            {
                return CalroVex.ThermalCommon.Calibration.AutoCalThermalFactory.GetAnalysisMode(Doc);
            }
            set
            {
                CalroVex.ThermalCommon.Calibration.AutoCalThermalFactory.SetAnalysisMode(Doc, value);
            }
        }

        public void DoAutoCal( ThermalCommon.Calibration.AutoCalAction autoMode )
        {
            bool reloadFromFile = true;
            System.Diagnostics.Trace.WriteLine( "@@@@@@@@@@@@@@@@ DoAutoCal( " + autoMode.ToString() + ") @@@@@@@@@@@@@@@@" );
            if (Settings is TempCalSetViewSettings)
            {
                 reloadFromFile = (Settings as TempCalSetViewSettings).FromFile;
                System.Diagnostics.Trace.WriteLine( "@@@@@@@@@@@@@@@@ reloadFromFile = " + reloadFromFile.ToString() + " @@@@@@@@@@@@@@@@" );
            }

            if (autoMode != ThermalCommon.Calibration.AutoCalAction.NONE &&
                 !(reloadFromFile) && commitBtn.Enabled)
            {
                commitApplyBtn.Enabled = false;
                commitBtn.Enabled = false;
                try
                {
                    commit( AnalysisMode == ThermalCommon.Calibration.AutoCalAction.SAVE_LOAD_VERIFY );
                }
                catch
                {
                    string serialnumber = dsc != null ? dsc.SerialNumber : Properties.Resources.DiscoveryDSC;
                    MainAppNotify.NotifyNoDialog(NotificationLevel.Error, (ushort)ThermalMessages.CalibrationAutoCommit, string.Format(Properties.Resources.Tempoffset_CommitFailed, serialnumber), null, false);
                }
            }
        }
        #endregion IViewSupportsAutoTestMode

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            SpecialDispose( disposing );
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TempCalSetTab));
            this.triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.commitBtn = new System.Windows.Forms.Button();
            this.commitApplyBtn = new System.Windows.Forms.Button();
            this.coolerNameBox = new System.Windows.Forms.TextBox();
            this.gasNameBox = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.calNameBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panNameBox = new System.Windows.Forms.TextBox();
            this.descriptionBox = new System.Windows.Forms.TextBox();
            this.cellSerialNumBox = new System.Windows.Forms.TextBox();
            this.heatRateBox = new System.Windows.Forms.TextBox();
            this.basePanel = new System.Windows.Forms.Panel();
            this.tempSetPanel = new TempCalSetPanel();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.basePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = global::CalroVex.ThermalResources.Properties.Resources.environmental_large;
            this.triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.commitBtn, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.commitApplyBtn, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.coolerNameBox, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.gasNameBox, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.label23, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label17, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.calNameBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.panNameBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.descriptionBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cellSerialNumBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.heatRateBox, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // commitBtn
            // 
            resources.ApplyResources(this.commitBtn, "commitBtn");
            this.commitBtn.Name = "commitBtn";
            this.commitBtn.UseVisualStyleBackColor = true;
            this.commitBtn.Click += new System.EventHandler(this.onCommit);
            // 
            // commitApplyBtn
            // 
            resources.ApplyResources(this.commitApplyBtn, "commitApplyBtn");
            this.commitApplyBtn.Name = "commitApplyBtn";
            this.commitApplyBtn.UseVisualStyleBackColor = true;
            this.commitApplyBtn.Click += new System.EventHandler(this.onCommitApply);
            // 
            // coolerNameBox
            // 
            this.coolerNameBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.coolerNameBox, "coolerNameBox");
            this.coolerNameBox.Name = "coolerNameBox";
            this.coolerNameBox.ReadOnly = true;
            // 
            // gasNameBox
            // 
            this.gasNameBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.gasNameBox, "gasNameBox");
            this.gasNameBox.Name = "gasNameBox";
            this.gasNameBox.ReadOnly = true;
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // calNameBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.calNameBox, 4);
            resources.ApplyResources(this.calNameBox, "calNameBox");
            this.calNameBox.Name = "calNameBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panNameBox
            // 
            this.panNameBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.panNameBox, "panNameBox");
            this.panNameBox.Name = "panNameBox";
            this.panNameBox.ReadOnly = true;
            // 
            // descriptionBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.descriptionBox, 4);
            resources.ApplyResources(this.descriptionBox, "descriptionBox");
            this.descriptionBox.Name = "descriptionBox";
            // 
            // cellSerialNumBox
            // 
            this.cellSerialNumBox.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.SetColumnSpan(this.cellSerialNumBox, 4);
            resources.ApplyResources(this.cellSerialNumBox, "cellSerialNumBox");
            this.cellSerialNumBox.Name = "cellSerialNumBox";
            this.cellSerialNumBox.ReadOnly = true;
            // 
            // heatRateBox
            // 
            this.heatRateBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.heatRateBox, "heatRateBox");
            this.heatRateBox.Name = "heatRateBox";
            this.heatRateBox.ReadOnly = true;
            // 
            // basePanel
            // 
            resources.ApplyResources(this.basePanel, "basePanel");
            this.basePanel.Controls.Add(this.tempSetPanel);
            this.basePanel.Controls.Add(this.groupBox1);
            this.basePanel.Name = "basePanel";
            // 
            // tempSetPanel
            // 
            resources.ApplyResources(this.tempSetPanel, "tempSetPanel");
            this.tempSetPanel.Name = "tempSetPanel";
            this.tempSetPanel.ViewSettings = null;
            // 
            // TempCalSetTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.basePanel);
            this.Controls.Add(this.triosHeaderControl1);
            this.Name = "TempCalSetTab";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.basePanel.ResumeLayout(false);
            this.basePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code


        private CalroVex.InstrumentGeneralUI.TriosHeaderControl triosHeaderControl1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox cellSerialNumBox;
        private System.Windows.Forms.TextBox descriptionBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox calNameBox;
        private System.Windows.Forms.Button commitBtn;
        private System.Windows.Forms.TextBox gasNameBox;
        private System.Windows.Forms.Label label6;      // cool/purge gas
        private System.Windows.Forms.TextBox panNameBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox heatRateBox;
        private System.Windows.Forms.Button commitApplyBtn;
        private System.Windows.Forms.TextBox coolerNameBox;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Panel basePanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        #region calSet Panel
        private TempCalSetPanel tempSetPanel;
        #endregion
    }
}
