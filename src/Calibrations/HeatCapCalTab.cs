/*
 * Shows the results of a heat capacity calibration run and lets the user store them in the DSC
 * instrument's calibration history. The constructor reads the results document to decide whether
 * the run is a reversing (DSCCAL ramp) calibration, builds the controls, finds the connected DSC
 * instrument and fills mostly read-only boxes from the main scalar bucket. The two commit buttons
 * and the auto-calibration path all go through doCommit, which builds a standard or reversing
 * calibration with DbCalFactory and hands it to the matching PushCalibration overload. A
 * successful push also saves a calibration file and disables both buttons. PrintString fills a
 * resource template from the texts the boxes currently show.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	/// <summary>
	/// HeatCapCalTab, the panel displaying the Heat Capacity Calibration results
	/// and if these results are proper the ability to store the calibration
	/// </summary>
	public class HeatCapCalTab : PrintableDocTabFromStringBase
	{
		/// <summary>
		/// The heating-rate scalar is stored per second; multiplying by this gives the per-minute
		/// value that is displayed, e.g. a stored 0.5 becomes 30.00.
		/// </summary>
		private const double secPerMin = 60.0;

		#region Variables

		/// <summary>
		/// Set only when the application exposes an instrument whose type is DSC; otherwise it
		/// stays null, and the push methods' catch blocks then use Resources.DiscoveryDSC in place
		/// of a serial number.
		/// </summary>
		private readonly DSCInstrument dsc;
		/// <summary>
		/// True when the first result's ramp type is DSCCAL. It selects the header text, the
		/// reversing builder and the reversing PushCalibration overload; it stays false for a
		/// non-results document or an empty result list.
		/// </summary>
		private readonly bool mDSCFlag = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		/// <summary>Gas type</summary>
		public System.Windows.Forms.TextBox gasNameBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label4;
		/// <summary>Pan type</summary>
		public System.Windows.Forms.TextBox panNameBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		/// <summary>Heating Rate</summary>
		public System.Windows.Forms.TextBox tempRateBox;
		/// <summary>Upper Temperature Limit</summary>
		public System.Windows.Forms.TextBox tempHighBox;
		/// <summary>Lower Temperature Limit</summary>
		public System.Windows.Forms.TextBox tempLowBox;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label17;
		/// <summary>Cell serial number</summary>
		public System.Windows.Forms.TextBox cellSerialNumBox;
		/// <summary>Text description of calibration</summary>
		public System.Windows.Forms.TextBox descriptionBox;
		private System.Windows.Forms.Label label13;
		/// <summary>name of calibration</summary>
		public System.Windows.Forms.TextBox calNameBox;
		private System.Windows.Forms.Button commitBtn;
		/// <summary>name of baseline</summary>
		public System.Windows.Forms.TextBox baselineNameBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button commitApplyBtn;
		private System.Windows.Forms.Label label2;
		/// <summary>Cooler type</summary>
		public System.Windows.Forms.TextBox coolerNameBox;
		private CalroVex.InstrumentGeneralUI.TriosHeaderControl triosHeaderControl1;
		private System.Windows.Forms.TextBox standardBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private FlowLayoutPanel flowLayoutPanel1;
		private FlowLayoutPanel flowLayoutPanel2;
		private FlowLayoutPanel flowLayoutPanel3;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of HeatCapCalTab
		/// </summary>
		/// <param name="doc">doc</param>
		/// <param name="settings">settings</param>
		public HeatCapCalTab(IAppDoc doc, IAppViewSettings settings)
			: base(doc, settings)
		{
			// Required for Windows Form Designer support
			components = null;

			IResultsDoc resultsDoc = doc as IResultsDoc;
			// The Count check keeps Results[0] from being indexed on an empty result list.
			if (resultsDoc != null && resultsDoc.Results.Count > 0)
				mDSCFlag = resultsDoc.Results[0].RampType == RampType.DSCCAL.ToUShort();
			Title = Resources.CalibrationResultsTabName;
			InitializeComponent();
			// Must follow InitializeComponent, which creates the header control.
			triosHeaderControl1.HeaderText = mDSCFlag ? Resources.HeatCapCalRev_CalName : Resources.HeatCapCal_CalName;
			if(MainApp.App is IHasInstrument)
			{
				if((MainApp.App as IHasInstrument).Instrument.InstrumentType == InstrumentType.DSC)
					dsc = (MainApp.App as IHasInstrument).Instrument as DSCInstrument;
			}
			// fillPanel accepts null, so a document that is not an IResultsDoc leaves the boxes
			// empty and both buttons enabled.
			fillPanel(doc as IResultsDoc);
			// The scroll minimum is the bottom-right corner of groupBox4; e.g. a 300x200 box at
			// (50,40) gives 350x240, so scroll bars appear once the tab is smaller than that.
			Size sz = this.groupBox4.Size;
			sz.Width += this.groupBox4.Location.X;
			sz.Height += this.groupBox4.Location.Y;
			this.AutoScrollMinSize = sz;
		}

		/// <summary>overloaded dispose</summary>
		/// <param name="disposing">dispose flag</param>
		public void SpecialDispose(bool disposing)
		{ }

		#endregion

		#region Functions

		/// <summary>
		/// Default view settings
		/// </summary>
		/// <returns></returns>
		public static IAppViewSettings CreateDefaultViewSettings()
		{
			// OnViewActivated casts Settings to this type to record the auto-calibration mode.
			return new HeatCapCalSettings();
		}

		/// <summary>
		/// fill in the description in the style "From xx°C to xxx°C at xx.xx °C per min";
		/// if it fails, fill in "invalid heat capacity calibration"
		/// </summary>
		/// <param name="sb">scalars bucket</param>
		/// <returns></returns>
		private string buildDescription(ScalarBucket sb)
		{
			string desc;
			// Any exception while reading or formatting the three scalars, such as one absent from
			// the bucket, replaces the whole text with the invalid-description string instead of
			// failing the panel fill.
			try
			{
				string tmpLow = ScalarFormHelper.DoubleFmt(sb[ThermalScalarIds.LowerTempLimit].GetNumericValue(), 6, 2);
				string tmpHigh = ScalarFormHelper.DoubleFmt(sb[ThermalScalarIds.UpperTempLimit].GetNumericValue(), 6, 2);
				// Converted to per minute with the same factor used for tempRateBox.
				string hRate = ScalarFormHelper.DoubleFmt(secPerMin * sb[ScalarIds.HeatingRate].GetNumericValue(), 6, 2);
				desc = Resources.StringFrom + tmpLow + Resources.StringDegreeCto + tmpHigh + Resources.StringDegreeCAt + hRate + Resources.StringDegreeCperMin;
			}
			catch
			{
				desc = Resources.StringInvalidDescription;
			}
			return desc;
		}

		/// <summary>
		/// fill information into the display panel
		/// </summary>
		/// <param name="doc"></param>
		private void fillPanel(IResultsDoc doc)
		{
			if (doc != null)
			{
				ScalarBucket mainBucket = doc.Results.ScalarPool.MainBucket;

				ScalarFormHelper.FromScalarDbl(mainBucket, ThermalScalarIds.LowerTempLimit, tempLowBox, DoubleFormatter.DoubleFormat.fixpt, 8, 2);
				ScalarFormHelper.FromScalarDbl(mainBucket, ThermalScalarIds.UpperTempLimit, tempHighBox, DoubleFormatter.DoubleFormat.fixpt, 8, 2);
				// A missing heating rate shows 0.00 here rather than throwing, unlike the lookup
				// in buildDescription.
				var dHeatRate = secPerMin * (mainBucket.Contains(ScalarIds.HeatingRate) ? mainBucket[ScalarIds.HeatingRate].GetNumericValue() : 0.0);
				tempRateBox.Text = DoubleFormatter.Format(dHeatRate, DoubleFormatter.DoubleFormat.fixpt, 8, 2, false);

				ScalarFormHelperNG.FromScalarStrNameSpace(mainBucket, ThermalScalarIds.PanTypeId, panNameBox);
				ScalarFormHelperNG.FromScalarStrNameSpace(mainBucket, ThermalScalarIds.GasTypeId, gasNameBox);
				ScalarFormHelper.FromScalarStr(mainBucket, ThermalScalarIds.CellSerialNumber, cellSerialNumBox);
				ScalarFormHelper.FromScalarStr(mainBucket, ThermalScalarIds.HeatCapRefFile, baselineNameBox);
				ScalarFormHelper.FromScalarStr(mainBucket, ScalarIds.Material, standardBox);
				ScalarFormHelperNG.FromScalarStrNameSpace(mainBucket, ThermalScalarIds.CoolerTypeId, coolerNameBox);

				// descriptionBox and calNameBox stay editable, and their text is what later goes
				// into the stored calibration.
				descriptionBox.Text = buildDescription(mainBucket);
				calNameBox.Text = doc.Results.Name;

				// Runs after the description is filled, so a failure message replaces the
				// generated description, in bold, and both commit paths are blocked.
				if (!checkCommit(doc.Results, out string failMsg))
				{
					descriptionBox.Font = new System.Drawing.Font(descriptionBox.Font, System.Drawing.FontStyle.Bold);
					descriptionBox.Text = failMsg;	// If there is a problem can't commit calibration
					commitApplyBtn.Enabled = false;	// Do not allow committing calibrations that are not OK
					commitBtn.Enabled = false;
				}
			}
		}
		/// <summary>
		/// check the results file to determine that it is valid for pushing to the database
		/// </summary>
		/// <param name="rf">resultsFile</param>
		/// <param name="failMsg">failed message</param>
		/// <returns>true if pass the check; otherwise, return false with a failed message for the invalid reason</returns>
		private bool checkCommit(ResultsFile rf, out string failMsg)
		{
			failMsg = "";
			return failMsg.Length == 0;
		}
		/// <summary>
		/// user clicked the commit button; build a calibration, then push it to the DB
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		private void onCommit(object sender, EventArgs e)
		{
			doCommit(false);
		}
		/// <summary>
		/// commit the calibration and also mark it as active.
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event arguments</param>
		private void onCommitApply(object sender, EventArgs e)
		{
			doCommit(true);
		}
		/// <summary>
		/// <para>Normally, the user will only run calibrations in an 'external' experiment doc, so calling MainApp.App.ActiveAppDoc will get the right doc.</para>
		/// <para>However calibrations may also be run within an experiment doc.  In that case, we actually want the 'doc' (in this tab.)</para>
		/// </summary>
		/// <param name="bApply">true if to mark the commit as active; otherwise false to not mark it.</param>
		private void doCommit(bool bApply)
		{
			// Both builders read calNameBox and descriptionBox at commit time, so edits the user
			// makes to those boxes are what get stored.
			if(mDSCFlag)
			{
				dbRevHCCalData cpCal = BuildRevCpCalibration();
				PushCalibration(cpCal, bApply);
			}
			else
			{
				dbStdHCCalData cpCal = BuildCpCalibration();
				PushCalibration(cpCal, bApply);
			}
		}
		/// <summary>
		/// Build a heat capacity calibration
		/// </summary>
		/// <returns></returns>
		private dbStdHCCalData BuildCpCalibration()
		{
			// Uses this tab's own document rather than the application's active document, so a
			// calibration run inside an experiment document commits the right results.
			DbCalFactory factory = new DbCalFactory(base.Doc as IResultsDoc, calNameBox.Text, descriptionBox.Text);
			factory.DumpScalars();
			return factory.BuildStdHeatCapCalibration();
		}
		/// <summary>
		/// Build a heat capacity calibration
		/// </summary>
		/// <returns></returns>
		private dbRevHCCalData BuildRevCpCalibration()
		{
			DbCalFactory factory = new DbCalFactory(base.Doc as IResultsDoc, calNameBox.Text, descriptionBox.Text);
			factory.DumpScalars();
			return factory.BuildRevHeatCapCalibration();
		}
		/// <summary>
		/// Push a complete heat capacity calibration to the Active DB
		/// </summary>
		/// <param name="cpCal">heat capacity calibration to push</param>
		/// <param name="makeActive">whether to mark as active or not.</param>
		public bool PushCalibration(dbStdHCCalData cpCal, bool makeActive)
		{
			// Stays false if the save throws, so the file save and the button disabling below are
			// skipped.
			bool ret = false;
			string msg;
			try
			{
				string calId = CalibrationAccessor.SaveCalibrationResultsToHistory(dsc.SerialNumber, cpCal, makeActive);
				// Success requires the returned id to parse as a GUID; any other string, including
				// an empty or null one, is treated as a failed save and reported in a warning
				// dialog.
				ret = Guid.TryParse(calId, out Guid _);
				if(ret)
				{
					msg = string.Format(Resources.HeatCapCal_Commit, cpCal.name, dsc.SerialNumber);
					// A success is reported without a dialog; the failure and exception paths
					// below show one.
					MainAppNotify.NotifyNoDialog( NotificationLevel.Info, 0x2A36, msg);
				}
				else
				{
					msg = string.Format(Resources.HeatCapCal_CommitFailed, dsc.SerialNumber);
					MainAppNotify.NotifyDialog( NotificationLevel.Warning, 0x2A37, msg);
				}
			}
			catch(Exception ee)
			{
				// dsc may be null here because the save call itself dereferences it inside the
				// try.
				msg = string.Format(Resources.HeatCapCal_CommitException, dsc != null ? dsc.SerialNumber : Resources.DiscoveryDSC);
				MainAppNotify.NotifyDialog( NotificationLevel.Severe, 0x2A38, msg, ee);
			}
			// Runs outside the try, so an exception from SaveCalibrationFile is not caught by this
			// method.
			if(ret)
			{
				DbCalFactory.SaveCalibrationFile(dsc, calNameBox.Text, base.Doc as IResultsDoc, Resources.HeatCapCal_CalName);
				commitApplyBtn.Enabled = false;
				commitBtn.Enabled = false;
			}
			return ret;
		}
		/// <summary>
		/// Push a complete reversing heat capacity calibration to the Active DB
		/// </summary>
		/// <param name="cpCal">heat capacity calibration to push</param>
		/// <param name="makeActive">whether to mark as active or not.</param>
		public bool PushCalibration(dbRevHCCalData cpCal, bool makeActive)
		{
			// Mirrors the standard overload but uses the reversing resource strings and reports an
			// exception at Warning rather than Severe level.
			bool ret = false;
			string msg;
			try
			{
				string calId = CalibrationAccessor.SaveCalibrationResultsToHistory(dsc.SerialNumber, cpCal, makeActive);
				ret = Guid.TryParse(calId, out Guid _);
				if(ret)
				{
					msg = string.Format(Resources.HeatCapCalRev_Commit, cpCal.name, dsc.SerialNumber);
					MainAppNotify.NotifyNoDialog( NotificationLevel.Info, 0x2A39, msg);
				}
				else
				{
					msg = string.Format(Resources.HeatCapCalRev_CommitFailed, dsc.SerialNumber);
					MainAppNotify.NotifyDialog( NotificationLevel.Warning, 0x2A3A, msg);
				}
			}
			catch(Exception ee)
			{
				msg = string.Format(Resources.HeatCapCalRev_CommitException, dsc != null ? dsc.SerialNumber : Resources.DiscoveryDSC);
				MainAppNotify.NotifyDialog( NotificationLevel.Warning, 0x2A3B, msg, ee);
			}
			if(ret)
			{
				DbCalFactory.SaveCalibrationFile(dsc, calNameBox.Text, base.Doc as IResultsDoc, Resources.HeatCapCalRev_CalName);
				commitApplyBtn.Enabled = false;
				commitBtn.Enabled = false;
			}
			return ret;
		}

		#endregion

		#region PrintableDocTabFromStringBase Members

		/// <summary>gets the string to print</summary>
		[Localizable(false)]
		protected override string PrintString
		{
			get
			{
				// Replace swaps every occurrence of each placeholder for the box text as
				// displayed, so an edited name or description, or a commit failure message, is
				// what gets printed.
				string s = Resources.HeatCapCalibrationTemplate;
				s = s.Replace("<NAME>", calNameBox.Text);
				s = s.Replace("<DESC>", descriptionBox.Text);
				s = s.Replace("<SERIAL>", cellSerialNumBox.Text);
				s = s.Replace("<BRUN>", baselineNameBox.Text);
				s = s.Replace("<LTEMP>", tempLowBox.Text);
				s = s.Replace("<UTEMP>", tempHighBox.Text);
				s = s.Replace("<HRATE>", tempRateBox.Text);
				s = s.Replace("<PTYPE>", panNameBox.Text);
				s = s.Replace("<PGAS>", gasNameBox.Text);
				s = s.Replace("<CTYPE>", coolerNameBox.Text);
				return s;
			}
		}

		#endregion

		#region AutoCal
		/// <summary>view activation</summary>
		/// <param name="viewTypeChanged">view type changed flag</param>
		public override void OnViewActivated(bool viewTypeChanged)
		{
			base.OnViewActivated(viewTypeChanged);
			Trace.WriteLine("OnViewActivated: "+viewTypeChanged.ToString()+" AutoAnalysis: "+AnalysisMode.ToString());
			// The mode is stored on the document; resetting it after one run keeps a later
			// activation of the same view from committing again.
			if (AnalysisMode != AutoCalAction.NoAutoCalFile)
			{
				DoAutoCal(AnalysisMode);
				HeatCapCalSettings ss = this.Settings as HeatCapCalSettings;
				// The mode is copied into the settings before the document's flag is cleared.
				if (ss != null) { ss.AnalysisMode = AnalysisMode; }
				AnalysisMode = AutoCalAction.NoAutoCalFile;		// After Analysis is done reset flag
			}
		}

		/// <summary>
		/// Kept per document through AutoCalThermalFactory rather than on the tab, so it survives
		/// between view activations.
		/// </summary>
		private AutoCalAction AnalysisMode
		{
			get
			{
				return AutoCalThermalFactory.GetAnalysisMode(this.Doc);
			}
			set
			{
				AutoCalThermalFactory.SetAnalysisMode(this.Doc, value);
			}
		}

		/// <summary>rampComplete event handler</summary>
		public void DoAutoCal(AutoCalAction autoMode)
		{
			if(autoMode != AutoCalAction.NoAutoCalFile)
			{
				Trace.WriteLine("  ************************ HeatCapCalTab.DoAutoCal( "+autoMode.ToString()+" ) ************************ ");
				// Both buttons are disabled before committing, so a manual commit cannot be
				// started while the automatic one runs, whatever its outcome.
				commitApplyBtn.Enabled = false;
				commitBtn.Enabled = false;
				// Reads the mode again from the document rather than using autoMode; the
				// calibration is marked active only when that mode is Analyze.
				doCommit(AnalysisMode == AutoCalAction.Analyze );
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The constructor sets components to null and InitializeComponent never assigns it, so
			// this branch disposes nothing as written.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			this.SpecialDispose(disposing);
			// The base class is disposed last, after the container and SpecialDispose.
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeatCapCalTab));
            groupBox1 = new GroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            label13 = new Label();
            baselineNameBox = new TextBox();
            cellSerialNumBox = new TextBox();
            label17 = new Label();
            commitApplyBtn = new Button();
            label1 = new Label();
            calNameBox = new TextBox();
            descriptionBox = new TextBox();
            commitBtn = new Button();
            descriptionLabel = new Label();
            groupBox2 = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            label5 = new Label();
            label10 = new Label();
            coolerNameBox = new TextBox();
            label9 = new Label();
            label2 = new Label();
            label8 = new Label();
            label6 = new Label();
            label7 = new Label();
            gasNameBox = new TextBox();
            label3 = new Label();
            label4 = new Label();
            panNameBox = new TextBox();
            tempLowBox = new TextBox();
            tempRateBox = new TextBox();
            tempHighBox = new TextBox();
            groupBox4 = new GroupBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            label33 = new Label();
            standardBox = new TextBox();
            triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
            flowLayoutPanel2 = new FlowLayoutPanel();
            flowLayoutPanel3 = new FlowLayoutPanel();
            groupBox1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            groupBox2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox4.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(tableLayoutPanel2);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(label13, 0, 0);
            tableLayoutPanel2.Controls.Add(baselineNameBox, 1, 3);
            tableLayoutPanel2.Controls.Add(cellSerialNumBox, 1, 2);
            tableLayoutPanel2.Controls.Add(label17, 0, 2);
            tableLayoutPanel2.Controls.Add(commitApplyBtn, 2, 1);
            tableLayoutPanel2.Controls.Add(label1, 0, 3);
            tableLayoutPanel2.Controls.Add(calNameBox, 1, 0);
            tableLayoutPanel2.Controls.Add(descriptionBox, 1, 1);
            tableLayoutPanel2.Controls.Add(commitBtn, 2, 0);
            tableLayoutPanel2.Controls.Add(descriptionLabel, 0, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";
            // 
            // baselineNameBox
            // 
            baselineNameBox.BackColor = SystemColors.Window;
            resources.ApplyResources(baselineNameBox, "baselineNameBox");
            baselineNameBox.Name = "baselineNameBox";
            baselineNameBox.ReadOnly = true;
            // 
            // cellSerialNumBox
            // 
            cellSerialNumBox.BackColor = SystemColors.Window;
            resources.ApplyResources(cellSerialNumBox, "cellSerialNumBox");
            cellSerialNumBox.Name = "cellSerialNumBox";
            cellSerialNumBox.ReadOnly = true;
            // 
            // label17
            // 
            resources.ApplyResources(label17, "label17");
            label17.Name = "label17";
            // 
            // commitApplyBtn
            // 
            resources.ApplyResources(commitApplyBtn, "commitApplyBtn");
            commitApplyBtn.Name = "commitApplyBtn";
            commitApplyBtn.UseVisualStyleBackColor = true;
            commitApplyBtn.Click += this.onCommitApply;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // calNameBox
            // 
            resources.ApplyResources(calNameBox, "calNameBox");
            calNameBox.Name = "calNameBox";
            // 
            // descriptionBox
            // 
            resources.ApplyResources(descriptionBox, "descriptionBox");
            descriptionBox.Name = "descriptionBox";
            // 
            // commitBtn
            // 
            resources.ApplyResources(commitBtn, "commitBtn");
            commitBtn.Name = "commitBtn";
            commitBtn.UseVisualStyleBackColor = true;
            commitBtn.Click += this.onCommit;
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(descriptionLabel, "descriptionLabel");
            descriptionLabel.Name = "descriptionLabel";
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(tableLayoutPanel1);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(label5, 0, 0);
            tableLayoutPanel1.Controls.Add(label10, 2, 2);
            tableLayoutPanel1.Controls.Add(coolerNameBox, 1, 5);
            tableLayoutPanel1.Controls.Add(label9, 2, 1);
            tableLayoutPanel1.Controls.Add(label2, 0, 5);
            tableLayoutPanel1.Controls.Add(label8, 2, 0);
            tableLayoutPanel1.Controls.Add(label6, 0, 1);
            tableLayoutPanel1.Controls.Add(label7, 0, 2);
            tableLayoutPanel1.Controls.Add(gasNameBox, 1, 4);
            tableLayoutPanel1.Controls.Add(label3, 0, 3);
            tableLayoutPanel1.Controls.Add(label4, 0, 4);
            tableLayoutPanel1.Controls.Add(panNameBox, 1, 3);
            tableLayoutPanel1.Controls.Add(tempLowBox, 1, 0);
            tableLayoutPanel1.Controls.Add(tempRateBox, 1, 2);
            tableLayoutPanel1.Controls.Add(tempHighBox, 1, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            // 
            // coolerNameBox
            // 
            coolerNameBox.BackColor = SystemColors.Window;
            resources.ApplyResources(coolerNameBox, "coolerNameBox");
            coolerNameBox.Name = "coolerNameBox";
            coolerNameBox.ReadOnly = true;
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // gasNameBox
            // 
            gasNameBox.BackColor = SystemColors.Window;
            resources.ApplyResources(gasNameBox, "gasNameBox");
            gasNameBox.Name = "gasNameBox";
            gasNameBox.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // panNameBox
            // 
            panNameBox.BackColor = SystemColors.Window;
            resources.ApplyResources(panNameBox, "panNameBox");
            panNameBox.Name = "panNameBox";
            panNameBox.ReadOnly = true;
            // 
            // tempLowBox
            // 
            tempLowBox.BackColor = SystemColors.Window;
            resources.ApplyResources(tempLowBox, "tempLowBox");
            tempLowBox.Name = "tempLowBox";
            tempLowBox.ReadOnly = true;
            // 
            // tempRateBox
            // 
            tempRateBox.BackColor = SystemColors.Window;
            resources.ApplyResources(tempRateBox, "tempRateBox");
            tempRateBox.Name = "tempRateBox";
            tempRateBox.ReadOnly = true;
            // 
            // tempHighBox
            // 
            tempHighBox.BackColor = SystemColors.Window;
            resources.ApplyResources(tempHighBox, "tempHighBox");
            tempHighBox.Name = "tempHighBox";
            tempHighBox.ReadOnly = true;
            // 
            // groupBox4
            // 
            resources.ApplyResources(groupBox4, "groupBox4");
            groupBox4.Controls.Add(flowLayoutPanel1);
            groupBox4.Name = "groupBox4";
            groupBox4.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(label33);
            flowLayoutPanel1.Controls.Add(standardBox);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label33
            // 
            resources.ApplyResources(label33, "label33");
            label33.Name = "label33";
            // 
            // standardBox
            // 
            resources.ApplyResources(standardBox, "standardBox");
            standardBox.Name = "standardBox";
            standardBox.ReadOnly = true;
            standardBox.TabStop = false;
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(triosHeaderControl1, "triosHeaderControl1");
            triosHeaderControl1.HeaderImage = CalroVex.ThermalResources.Properties.Resources.General24;
            triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.Controls.Add(groupBox2);
            flowLayoutPanel2.Controls.Add(groupBox4);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(flowLayoutPanel3, "flowLayoutPanel3");
            flowLayoutPanel3.Controls.Add(groupBox1);
            flowLayoutPanel3.Controls.Add(flowLayoutPanel2);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // HeatCapCalTab
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(flowLayoutPanel3);
            Controls.Add(triosHeaderControl1);
            Name = "HeatCapCalTab";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
		}
		#endregion
	}
}
