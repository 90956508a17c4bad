/*
 * Shows the instrument's cell temperature calibration table in a two-column grid of measured and
 * corrected values, and sends edited rows back. On construction the tab connects its view
 * settings, builds its controls, reads the table through the remote
 * "Instrument.Cell.Calibration.Table" method with a get command, and subscribes to the
 * instrument's RunStateChanged event. The calibrate button validates and parses the grid, then
 * writes the table with a set command on the same method. Disposal unsubscribes the event and
 * detaches the view settings before the base control is disposed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	using CommonComponents.ResultsHandler.InstrumentGeneral;
	using CommonComponents.Variables;

	using ThermalGeneral;
	using ThermalGeneral.Calibrations;

	using Utils;
	using XmlRpc;
	using XmlRpc.BaseInterface;

	public partial class TemperatureCalibrationTab : DocTabBase
	{
		#region Type Safe Enumerations

		/// <summary>
		/// MenuCommandToSection returns Unknown for every command, so the other members are not
		/// reached by any shown code.
		/// </summary>
		private enum TemperatureSystemsCalibrationSection
		{
			Unknown					= -1,

			UHPZeroHeatFlow			= 0,
			AutoAsphalt				= 1
		}
		
		#endregion Type Safe Enumerations

		private readonly TemperatureCalibrationViewSettings viewSettings;

		#region Constructors
        public TemperatureCalibrationTab(IAppDoc doc, IAppViewSettings settings)
			: base(doc, settings)
		{
			Title = Resources.CalibrationTabName;

			// The settings must be connected before InitializeComponent and the table load. If the
			// cast fails, viewSettings stays null and is not connected.
			viewSettings = settings as TemperatureCalibrationViewSettings;
			if (viewSettings != null)
                viewSettings.ConnectView(this);
			InitializeComponent();

			SetTempTableWithData();
			ConnectEvents();

			// Subscribed after the table load, so the load itself does not trigger the handler.
			VisibleChanged += TemperatureCalibrationTab_VisibleChanged;
		}

		/// <summary>
		/// Each time the tab becomes visible, the file name of its document is stored in the static
		/// ActiveDocumentName; hiding the tab leaves that value untouched.
		/// </summary>
		private void TemperatureCalibrationTab_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
                var tab = sender as DocTabBase;

				if (tab != null)
				{
                    // This kluges around the problem whereby I can't access Doc directly
                    // from the document!
				    ThermalCalibrationBaseDoc.ActiveDocumentName = tab.Doc.FileName;
				}
			}

		}

		/// <summary>
		/// Does nothing when the application has no instrument. When the instrument exists but is
		/// not a thermal instrument or is offline, the whole tab is disabled. Otherwise the grid is
		/// rebuilt from the instrument's table.
		/// </summary>
		private void SetTempTableWithData()
		{

            var haveInstrument = MainApp.App as IHasInstrument;

			if(haveInstrument != null)
			{
			    IThermalInstrument tInstrument = haveInstrument.Instrument as IThermalInstrument;

				if(tInstrument != null && !tInstrument.Accessor.Startup.InstOffline)
				{
					TADoubleArraySet _tempTable = CastTo<TADoubleArraySet>.From(TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.Calibration.Table", typeof(TADoubleArraySet),
                        tInstrument.Accessor.Startup,
						TACommandType.TACommandGet, null));
				
					dataGridViewTemperature.Rows.Clear();
				
					// The grid gets Points.max rows but only the first Points.value rows are
					// filled. With max 10 and value 3, rows 0 to 2 hold numbers and rows 3 to 9
					// stay blank for new entries.
					if(_tempTable != null && _tempTable.Points.max > 0)
					{
						dataGridViewTemperature.Rows.Add(_tempTable.Points.max);
					
						for(int ii = 0; ii < _tempTable.Points.value; ii++)
						{
							// Values are written as invariant-culture strings, which is what the
							// parse in calibrateButton_Click expects.
							dataGridViewTemperature.Rows[ii].Cells[0].Value = _tempTable.Measured[ii].value.ToString(CultureInfo.InvariantCulture);
							dataGridViewTemperature.Rows[ii].Cells[1].Value = _tempTable.Correct[ii].value.ToString(CultureInfo.InvariantCulture);
						}
					}
				}
				else
				{ 
					this.Enabled = false;
				}

			}
		}

		private void VariablePreferences_PreferenceChanged(object sender, VariablePreferenceEventArgs e)
		{
			RefreshPageValues();
		}

		private void RefreshPageValues()
		{
		}

		private void ConnectEvents()
		{
            var haveInstrument = MainApp.App as IHasInstrument;

            if (haveInstrument != null)
            {
                haveInstrument.Instrument.RunStateChanged += Instrument_RunStateChanged;
            }
		}

		private void DisconnectEvents()
		{
            var haveInstrument = MainApp.App as IHasInstrument;

            if (haveInstrument != null)
            {
                haveInstrument.Instrument.RunStateChanged -= Instrument_RunStateChanged;
            }
		}

		#endregion Constructors

		#region Public Methods

		public static IAppViewSettings CreateDefaultViewSettings()
		{
			return new TemperatureCalibrationViewSettings();
		}

		#region RefreshFromSettings

		public override void RefreshFromSettings() { }
		
		#endregion RefreshFromSettings

		#endregion Public Methods

		#region Private Methods

		private void ShowOrHideSections()
		{
		}

		#region Command Handling

		/// <summary>
		/// The event may arrive on a non-UI thread; BeginInvoke queues OnRunStateChanged onto the
		/// control's thread without waiting for it.
		/// </summary>
		void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
		{
			if(InvokeRequired)
				BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
			else
				OnRunStateChanged();
		}

		#region Nested type: NoParametersDelegate

		private delegate void NoParametersDelegate();

		#endregion

		void OnRunStateChanged()
		{
		}

		private void TemperatureCalibrationTab_Load(object sender, EventArgs e)
		{
            if (DesignMode)
                return; // Don't actually run this code while in the design window or it will probably crash

		}

		#endregion Command Handling

		private TemperatureSystemsCalibrationSection MenuCommandToSection(string command)
		{
			return TemperatureSystemsCalibrationSection.Unknown;
		}

		#region IAppView Members

		/// <summary>
		/// Unhooks the RunStateChanged handler and clears the settings' link to this tab; with
		/// disposing false it does nothing.
		/// </summary>
		public void SpecialDispose(bool disposing)
		{
			if (disposing)
			{
				DisposeForm();
				DisconnectEvents();
				viewSettings?.DisconnectView();
			}
		}

		private void DisposeForm()
		{
		}
		#endregion

		#endregion Private Methods

		/// <summary>
		/// Runs two passes over the grid. The first counts rows with both cells filled and stops,
		/// selecting the row, at any row with only one value. The second parses the complete rows
		/// into the Measured and Correct arrays. With rows (30, 30.5), (blank, blank) and (100,
		/// 99.8), the count is 2, the blank row is skipped and indexes 0 and 1 are filled.
		/// </summary>
		private void calibrateButton_Click(object sender, EventArgs e)
		{
			dataGridViewTemperature.ClearSelection();

            var haveInstrument = MainApp.App as IHasInstrument;

			if(haveInstrument != null)
			{
                IThermalInstrument tInstrument = haveInstrument.Instrument as IThermalInstrument;

				if(tInstrument != null && !tInstrument.Accessor.Startup.InstOffline)
				{
					TADoubleArraySet _tempTable = new TADoubleArraySet();

					if(dataGridViewTemperature.Rows.Count > 0 && dataGridViewTemperature.Rows[0].Cells.Count > 0)
					{
						foreach(DataGridViewRow row in dataGridViewTemperature.Rows)
						{
							if((row.Cells[0].Value != null && !String.IsNullOrWhiteSpace(row.Cells[0].Value.ToString())) ||
								(row.Cells[1].Value != null && !String.IsNullOrWhiteSpace(row.Cells[1].Value.ToString())))
							{
								if(row.Cells[0].Value != null && !String.IsNullOrWhiteSpace(row.Cells[0].Value.ToString()) && 
									(row.Cells[1].Value != null && !String.IsNullOrWhiteSpace(row.Cells[1].Value.ToString())))
								{
									_tempTable.Points.value++;
								}
								else
								{
									TAMessageBox.Show(this, Resources.String_Invalid_Entry, Resources.TemperatureCalibrationTab_calibrateButton_Click_This_row_in_the_table_is_not_valid__there_is_only_one_value_specified__you_must_have_two, MessageBoxButtons.OK, MessageBoxIcon.Error, Resources.TemperatureCalibrationTab_calibrateButton_Click_Every_table_entry_needs_two_values_to_be_complete);
									row.Selected = true;
									return;
								}
							}
						}

						// When the grid has no rows or no complete rows, the arrays are not
						// created and a table with no points set here is still sent below.
						if(_tempTable.Points.value > 0)
						{
							_tempTable.Measured   = new TADoubleSet[_tempTable.Points.value];
							_tempTable.Correct    = new TADoubleSet[_tempTable.Points.value];
							
							int ii = 0;
							foreach(DataGridViewRow row in dataGridViewTemperature.Rows)
							{
								if(row.Cells[0].Value != null && !String.IsNullOrWhiteSpace(row.Cells[0].Value.ToString()) && 
									(row.Cells[1].Value != null && !String.IsNullOrWhiteSpace(row.Cells[1].Value.ToString())))
								{
									double measured,correct;

									// TryParse uses the invariant culture, as the grid was filled
									// with invariant strings. A parse failure aborts before
									// anything is sent.
									if(Double.TryParse(row.Cells[0].Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out measured) && Double.TryParse(row.Cells[1].Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out correct))
									{
										_tempTable.Measured[ii] = new TADoubleSet(measured);
										// ii only advances on a successful parse, so it stays in
										// step with the count from the first pass.
										_tempTable.Correct[ii++]= new TADoubleSet(correct);
									}
									else
									{
										TAMessageBox.Show(this, Resources.String_Invalid_Entry, Resources.String_The_value_in_the_table_is_not_valid__please_enter_values_in_range, MessageBoxButtons.OK, MessageBoxIcon.Error, Resources.String_The_value_you_entered_in_the_table_is_not_a_valid_numerical_value_);
										row.Selected = true;
										return;
									}
								}
							}
						}
					}

					// Reached only when every filled row was complete and parsed; any earlier
					// return skips this write.
					TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cell.Calibration.Table", typeof(TADoubleArraySet), tInstrument.Accessor.Startup,
						TACommandType.TACommandSet, _tempTable);
				}
			}
		}

		/// <summary>
		/// SpecialDispose runs before the base dispose, so the event is unhooked while the control
		/// is still intact.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			SpecialDispose(disposing);
			base.Dispose(disposing);
		}
	}
}
