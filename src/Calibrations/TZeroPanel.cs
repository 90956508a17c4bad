using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	/// <summary>
	/// The TZero calibration results panel: shows the values of a TZero calibration run and commits
	/// them as a TZero calibration record to the calibration history.
	/// </summary>
	public class TZeroPanel : UserControl
	{
		#region Constants
		/// <summary>
		/// The heating rate scalar is per second; the panel shows it per minute.
		/// </summary>
		private const double secPerMin = 60.0;
		/// <summary>
		/// The delta T slopes and offsets are shown scaled like the record stores them.
		/// </summary>
		private const double toMicro = 1e6;
		#endregion

		#region Fields
		private IResultsDoc doc;
		private DSCInstrument dsc;
		private TableLayoutPanel layout;
		private FlowLayoutPanel buttonPanel;
		private Button commitBtn;
		private Button commitApplyBtn;

		/// <summary>Name of the calibration.</summary>
		public TextBox calNameBox;
		/// <summary>Text description of the calibration.</summary>
		public TextBox descriptionBox;
		/// <summary>Cell serial number.</summary>
		public TextBox cellSerialNumBox;
		/// <summary>Name of the baseline (empty cell) run.</summary>
		public TextBox baselineNameBox;
		/// <summary>Name of the sapphire run.</summary>
		public TextBox sapphireNameBox;
		/// <summary>Lower temperature limit.</summary>
		public TextBox tempLowBox;
		/// <summary>Upper temperature limit.</summary>
		public TextBox tempHighBox;
		/// <summary>Heating rate.</summary>
		public TextBox tempRateBox;
		/// <summary>Pan type.</summary>
		public TextBox panNameBox;
		/// <summary>Purge gas.</summary>
		public TextBox gasNameBox;
		/// <summary>Cooler type.</summary>
		public TextBox coolerNameBox;
		/// <summary>Heat flow analysis type.</summary>
		public TextBox analysisTypeBox;
		/// <summary>Delta T slope.</summary>
		public TextBox deltaTSlopeBox;
		/// <summary>Delta T offset.</summary>
		public TextBox deltaTOffsetBox;
		/// <summary>Delta T zero slope.</summary>
		public TextBox deltaTZeroSlopeBox;
		/// <summary>Delta T zero offset.</summary>
		public TextBox deltaTZeroOffsetBox;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructs the panel.
		/// </summary>
		public TZeroPanel()
		{
			InitializeComponent();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Fills the panel from the scalars of the results document; commits are allowed only for
		/// a results document while the instrument is a DSC.
		/// </summary>
		/// <param name="appDoc">The TZero calibration results document.</param>
		public void Fill(IAppDoc appDoc)
		{
			doc = appDoc as IResultsDoc;
			IHasInstrument host = MainApp.App as IHasInstrument;
			if (host != null && host.Instrument != null && host.Instrument.InstrumentType == InstrumentType.DSC)
				dsc = host.Instrument as DSCInstrument;

			if (doc == null || doc.Results == null)
			{
				commitBtn.Enabled = false;
				commitApplyBtn.Enabled = false;
				return;
			}

			ScalarBucket sb = doc.Results.ScalarPool.MainBucket;
			calNameBox.Text = doc.Results.Name;
			ScalarFormHelper.FromScalarStr(sb, ThermalScalarIds.CellSerialNumber, cellSerialNumBox);
			ScalarFormHelper.FromScalarStr(sb, ThermalScalarIds.TZeroBaselineFile, baselineNameBox);
			ScalarFormHelper.FromScalarStr(sb, ThermalScalarIds.TZeroSapphireFile, sapphireNameBox);
			ScalarFormHelper.FromScalarDbl(sb, ThermalScalarIds.LowerTempLimit, tempLowBox, DoubleFormatter.DoubleFormat.fixpt, 8, 2);
			ScalarFormHelper.FromScalarDbl(sb, ThermalScalarIds.UpperTempLimit, tempHighBox, DoubleFormatter.DoubleFormat.fixpt, 8, 2);
			double rate = secPerMin * (sb.Contains(ScalarIds.HeatingRate) ? sb[ScalarIds.HeatingRate].GetNumericValue() : 0.0);
			tempRateBox.Text = DoubleFormatter.Format(rate, DoubleFormatter.DoubleFormat.fixpt, 8, 2, false);
			ScalarFormHelperNG.FromScalarStrNameSpace(sb, ThermalScalarIds.PanTypeId, panNameBox);
			ScalarFormHelperNG.FromScalarStrNameSpace(sb, ThermalScalarIds.GasTypeId, gasNameBox);
			ScalarFormHelperNG.FromScalarStrNameSpace(sb, ThermalScalarIds.CoolerTypeId, coolerNameBox);
			analysisTypeBox.Text = "T4P";
			deltaTSlopeBox.Text = scaled(sb, ThermalScalarIds.DeltaTCalSlope);
			deltaTOffsetBox.Text = scaled(sb, ThermalScalarIds.DeltaTCalOffset);
			deltaTZeroSlopeBox.Text = scaled(sb, ThermalScalarIds.DeltaTZeroCalSlope);
			deltaTZeroOffsetBox.Text = scaled(sb, ThermalScalarIds.DeltaTZeroCalOffset);
			descriptionBox.Text = "";

			if (dsc == null)
			{
				descriptionBox.Font = new Font(descriptionBox.Font, FontStyle.Bold);
				descriptionBox.Text = Resources.TempCalSet_InstrumentMismatch;
				commitBtn.Enabled = false;
				commitApplyBtn.Enabled = false;
			}
		}

		/// <summary>
		/// Commits the calibration as the automatic calibration's mode says: Analyze commits and
		/// makes it active, any other mode but None commits it to the history only.
		/// </summary>
		/// <param name="autoMode">The automatic calibration mode.</param>
		public void DoAutoCal(AutoCalAction autoMode)
		{
			if (autoMode != AutoCalAction.None)
			{
				Trace.WriteLine("TZeroPanel.DoAutoCal( " + autoMode + " )");
				commitBtn.Enabled = false;
				commitApplyBtn.Enabled = false;
				Commit(autoMode == AutoCalAction.Analyze);
			}
		}

		/// <summary>
		/// Builds the TZero record from the document and saves it to the calibration history; on
		/// success the document is also saved as a calibration file.
		/// </summary>
		/// <param name="makeActive">Whether the record becomes the active calibration.</param>
		/// <returns>True if the record was saved.</returns>
		public bool Commit(bool makeActive)
		{
			if (dsc == null || doc == null)
				return false;

			DbCalFactory factory = new DbCalFactory(doc, calNameBox.Text, descriptionBox.Text);
			dbTZeroCalData calData = factory.BuildTZeroCalibration();
			if (calData == null)
				return false;

			bool saved = false;
			string msg;
			try
			{
				string calId = CalibrationAccessor.SaveCalibrationResultsToHistory(dsc.SerialNumber, calData, makeActive);
				saved = Guid.TryParse(calId, out Guid _);
				if (saved)
				{
					msg = string.Format(Properties.Resources.TZeroCal_Commit, calData.name, dsc.SerialNumber);
					MainAppNotify.NotifyNoDialog(NotificationLevel.Info, 10802, msg);
				}
				else
				{
					msg = string.Format(Properties.Resources.TZeroCal_CommitFailed, dsc.SerialNumber);
					MainAppNotify.NotifyDialog(NotificationLevel.Warning, 10803, msg);
				}
			}
			catch (Exception ex)
			{
				msg = string.Format(Properties.Resources.TZeroCal_CommitException, dsc.SerialNumber);
				MainAppNotify.NotifyDialog(NotificationLevel.Severe, 10804, msg, ex);
			}

			if (saved)
			{
				DbCalFactory.SaveCalibrationFile(dsc, calNameBox.Text, doc, Properties.Resources.TZeroCal_CalName);
				commitBtn.Enabled = false;
				commitApplyBtn.Enabled = false;
			}
			return saved;
		}
		#endregion

		#region Private Methods
		private static string scaled(ScalarBucket sb, Guid id)
		{
			return sb.Contains(id) ? ScalarFormHelper.DoubleFmt(sb[id].GetNumericValue() * toMicro, 8, 4) : "";
		}

		private void onCommit(object sender, EventArgs e)
		{
			Commit(false);
		}

		private void onCommitApply(object sender, EventArgs e)
		{
			Commit(true);
		}

		private TextBox addRow(string label)
		{
			TextBox box = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
			layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(box);
			return box;
		}

		private void InitializeComponent()
		{
			layout = new TableLayoutPanel();
			buttonPanel = new FlowLayoutPanel();
			commitBtn = new Button();
			commitApplyBtn = new Button();
			SuspendLayout();
			// 
			// layout
			// 
			layout.ColumnCount = 2;
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			layout.Dock = DockStyle.Fill;
			layout.Name = "layout";
			calNameBox = addRow("Name");
			calNameBox.ReadOnly = false;
			descriptionBox = addRow("Description");
			descriptionBox.ReadOnly = false;
			cellSerialNumBox = addRow("Cell serial number");
			baselineNameBox = addRow("Baseline run");
			sapphireNameBox = addRow("Sapphire run");
			tempLowBox = addRow("Lower temperature (°C)");
			tempHighBox = addRow("Upper temperature (°C)");
			tempRateBox = addRow("Heating rate (°C/min)");
			panNameBox = addRow("Pan type");
			gasNameBox = addRow("Purge gas");
			coolerNameBox = addRow("Cooler type");
			analysisTypeBox = addRow("Heat flow");
			deltaTSlopeBox = addRow("Delta T slope");
			deltaTOffsetBox = addRow("Delta T offset");
			deltaTZeroSlopeBox = addRow("Delta T zero slope");
			deltaTZeroOffsetBox = addRow("Delta T zero offset");
			// 
			// commitBtn
			// 
			commitBtn.AutoSize = true;
			commitBtn.Name = "commitBtn";
			commitBtn.Text = "Commit";
			commitBtn.Click += onCommit;
			// 
			// commitApplyBtn
			// 
			commitApplyBtn.AutoSize = true;
			commitApplyBtn.Name = "commitApplyBtn";
			commitApplyBtn.Text = "Commit and apply";
			commitApplyBtn.Click += onCommitApply;
			// 
			// buttonPanel
			// 
			buttonPanel.Controls.Add(commitBtn);
			buttonPanel.Controls.Add(commitApplyBtn);
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 36;
			buttonPanel.Name = "buttonPanel";
			// 
			// TZeroPanel
			// 
			Controls.Add(layout);
			Controls.Add(buttonPanel);
			Name = "TZeroPanel";
			Size = new Size(520, 480);
			ResumeLayout(false);
		}
		#endregion
	}
}
