using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalroVex;
using CalroVex.InstrumentGeneralUI;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	/// <summary>
	/// TZero calibration tab.
	/// </summary>
	public class TZeroCalTab : PrintableDocTabFromStringBase
	{
		#region Fields
		private TriosHeaderControl triosHeaderControl1;
		private TZeroPanel tzeroPanel;
		private IContainer components;
		#endregion Fields

		#region Constructors

		/// <summary>
		/// Constructs and initializes the tab.
		/// </summary>
		/// <param name="doc">The associated document.</param>
		/// <param name="settings">The initial settings.</param>
		public TZeroCalTab(IAppDoc doc, IAppViewSettings settings) : base(doc, settings)
		{
			components = null;
			// The title is set before InitializeComponent, and the panel is filled only after the
			// controls exist.
			Title = Resources.CalibrationResultsTabName;
			InitializeComponent();

			// register to get our events
			VisibleChanged += onVisibleChng;

			// fill it with data
			tzeroPanel.Fill(doc);

			// calculate our autoscroll min size so as to not hide the panel behind scrollbars...
			Size min = tzeroPanel.Size;
			// Adding the panel's offset makes the scroll area big enough to show the whole panel.
			// For example, a 600x400 panel at (0,40) needs 600x440.
			min.Width += tzeroPanel.Location.X;
			min.Height += tzeroPanel.Location.Y;
			AutoScrollMinSize = min;
		}
		#endregion Constructors

		#region Private Methods
		private void onVisibleChng(object sender, EventArgs e)
		{
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TZeroCalTab));
			triosHeaderControl1 = new TriosHeaderControl();
			tzeroPanel = new TZeroPanel();
			SuspendLayout();
			// 
			// triosHeaderControl1
			// 
			resources.ApplyResources(triosHeaderControl1, "triosHeaderControl1");
			triosHeaderControl1.HeaderImage = Resources.General24;
			triosHeaderControl1.Name = "triosHeaderControl1";
			// 
			// tzeroPanel
			// 
			tzeroPanel.BackColor = SystemColors.Window;
			resources.ApplyResources(tzeroPanel, "tzeroPanel");
			tzeroPanel.Name = "tzeroPanel";
			// 
			// TZeroCalTab
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			Controls.Add(tzeroPanel);
			Controls.Add(triosHeaderControl1);
			Name = "TZeroCalTab";
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion Private Methods

		#region Public Methods
		/// <summary>
		/// Cleans up not-IDisposable items.
		/// </summary>
		/// <param name="disposing">Whether or not the instance is disposing.</param>
		public void SpecialDispose(bool disposing)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Creates the default view settings for this tab.
		/// </summary>
		/// <returns>A new set of TZero view settings.</returns>
		public static IAppViewSettings CreateDefaultViewSettings()
		{
			return new TZeroViewSettings();
		}
		#endregion

		#region Overrides of PrintableDocTabFromStringBase
		/// <summary>
		/// Define in a derived class to retrieve the specific string to print.
		/// </summary>
		/// <value>The string.</value>
		protected override String PrintString
		{
			get
			{
				// need to populate the strings with the right stuff
				string str = Resources.TZeroCalibrationTemplate;

				// Each placeholder is replaced with the current text of the matching panel box. A
				// placeholder missing from the template is skipped, and an empty box leaves a
				// blank in the report.
				str = str.Replace("<NAME>", tzeroPanel.calNameBox.Text);
				str = str.Replace("<DESC>", tzeroPanel.descriptionBox.Text);
				str = str.Replace("<SERIAL>", tzeroPanel.cellSerialNumBox.Text);
				str = str.Replace("<BRUN>", tzeroPanel.baselineNameBox.Text);
				str = str.Replace("<SRUN>", tzeroPanel.sapphireNameBox.Text);
				str = str.Replace("<LTEMP>", tzeroPanel.tempLowBox.Text);
				str = str.Replace("<UTEMP>", tzeroPanel.tempHighBox.Text);
				str = str.Replace("<HRATE>", tzeroPanel.tempRateBox.Text);
				str = str.Replace("<PTYPE>", tzeroPanel.panNameBox.Text);
				str = str.Replace("<PGAS>", tzeroPanel.gasNameBox.Text);
				str = str.Replace("<CTYPE>", tzeroPanel.coolerNameBox.Text);
				str = str.Replace("<ANALYSIS>", tzeroPanel.analysisTypeBox.Text);
				str = str.Replace("<DSLOPE>", tzeroPanel.deltaTSlopeBox.Text);
				str = str.Replace("<DOFFSET>", tzeroPanel.deltaTOffsetBox.Text);
				str = str.Replace("<DT0SLOPE>", tzeroPanel.deltaTZeroSlopeBox.Text);
				str = str.Replace("<DT0OFFSET>", tzeroPanel.deltaTZeroOffsetBox.Text);
				return str;
			}
		}

		/// <summary>
		/// Notifies the control that its view has been activated.
		/// </summary>
		/// <param name="viewTypeChanged">A value indicating whether or not this is due to changing view types.</param>
		public override void OnViewActivated(bool viewTypeChanged)
		{
			base.OnViewActivated(viewTypeChanged);

			// also, at this point we need to do some intelligence... if the analysis mode is not None right
			// now, then we want to go autocal this experiment according to the right action.
			if (AnalysisMode != AutoCalAction.None)
			{
				// The mode is run, then copied into the view settings, then cleared in the
				// document, so reopening the tab does not start the same automatic calibration a
				// second time.
				tzeroPanel.DoAutoCal(AnalysisMode);
				(Settings as TZeroViewSettings).AnalysisMode = AnalysisMode;
				AnalysisMode = AutoCalAction.None;
			}
		}

		/// <summary>
		/// The analysis mode that the TZero will operate in at the next visible event... for calstd and tzero full.
		/// </summary>
		/// <remarks>
		/// Accessing this property will persist it into the document.
		/// </remarks>
		private AutoCalAction AnalysisMode
		{
			get
			{
				// The mode is stored on the document through the factory, not on this tab, so it
				// survives after the tab is recreated.
				return AutoCalThermalFactory.GetAnalysisMode(Doc);
			}
			set
			{
				AutoCalThermalFactory.SetAnalysisMode(Doc, value);
			}
		}
		#endregion Overrides of PrintableDocTabFromStringBase

		#region Overrides of TabScrollBarControlBase
		/// <summary>
		/// Cleans up unmanaged resources. 
		/// </summary>
		/// <param name="disposing">False if called from finalizer or because not disposing.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Runs on every Dispose call, including when disposing is false, before the base class
			// cleans up.
			SpecialDispose(disposing);
			base.Dispose(disposing);
		}
		#endregion
	}
}
