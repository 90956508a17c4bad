#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Divelements.SandRibbon;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ControlViewButton;
using CalroVex.General;
using CalroVex.General.Utils;
using CalroVex.InstrumentGeneralUI;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.Scheduling;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalGeneral.ThermalControls;
using CalroVex.ThermalInstruments.NGDSC.Analysis;
using CalroVex.ThermalInstruments.NGDSC.Calibrations;
using CalroVex.ThermalInstruments.NGDSC.ControlPanels;
using CalroVex.ThermalInstruments.NGDSC.Options;
using CalroVex.ThermalInstruments.NGDSC.XmlExport;
using CalroVex.ThermalResources.Properties;
using CalroVex.UIComponents;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.XmlRpc.Interface;
using CalroVex.PublicInterfaces.Guardian;

#endregion

namespace CalroVex.ThermalInstruments.NGDSC
{
	/// <summary>
	/// Interface between the instrument and Instrument.cs
	/// It performs the instantiation of the objects needed by the
	/// application and keeps track of its status
	/// </summary>
	public class DSCInstrument : ThermalInstrument, IExperimentTokens
	{
		#region DSCInstrument fields
		private string instStringVersion = String.Empty;
		private iiAccessor accessor;
		private TASequenceViewForm sequenceViewForm;
		private NGDSCOptionsParameters options;

		private readonly CalibrationDocumentsManager calibrationManager;
		private readonly HistoryDocumentManager historyManager;

		#region RibbonSupport

		private RibbonForm dialogWithRibbonInst = null;

		private List<object> uiRequestQueue = null; // UI request for a instrument.

		#endregion

		// here for easy access
		private ThermalTableDoc designTableDoc;
		private ThermalTableDoc runningTableDoc;
		private ThermalScheduleDoc scheduleDoc;
		private TARunningMethodForm runningmethodForm;
		private RealTimeSignalsForm realTimeSignalsForm;
		private static bool initialized = false;


        public TARunningMethodForm RunningMethodForm
        {
            get { return runningmethodForm; }
        }

		private readonly ArrayList statusBarItems = new ArrayList();

		
		private readonly DSCSampleStandards standards;
        /// <summary>
        /// Gets Standards
        /// </summary>
        public DSCSampleStandards Standards
        {
            get { return standards; }
        }


		private readonly DSCHeatCapacityStandards htcStandards;
		/// <summary>
		/// Gets HeatCapacityStandards
		/// </summary>
		public DSCHeatCapacityStandards HeatCapacityStandards
		{
			get { return htcStandards; }
		}
		#endregion

		#region DSCInstrument public functions

		/// <summary>
		/// DSC Instrument ctor using instrument access.
		/// Connect to the specified instrument and obtain the accessor object.
		/// </summary>
		/// <param name="instAccess">instrument access</param>
		public DSCInstrument(INST_ACCESS instAccess)
		{
            ThermalVariablesLoader.Instance.EnsureLoaded();

			// The shared instrument version is set only online and only if no earlier instance has
			// already set it.
			if (!instAccess.offline && String.IsNullOrEmpty(iiAccessor.InstVersion))
				iiAccessor.InstVersion = instAccess.instVersion;

			iiAccessor.ConnectInfoFromMainApp = instAccess;

			InstStartupInfo si = new InstStartupInfo
			{
				BeMaster = instAccess.beMaster,
				Connected = instAccess.connected,
				InstAccy = instAccess.nAccy,
				InstDotIP = instAccess.dotIP,
				InstLanguage = instAccess.language,
				InstLocation = instAccess.location,
				InstName = instAccess.name,
				InstOffline = instAccess.offline,
				InstPortNo = instAccess.portNo,
				InstSerial = instAccess.instSerialNo,
				InstType = instAccess.type,
				MyFavorite = instAccess.myFavorite,
				UserLevel = instAccess.userLevel,
				EnableCallback = true,
				InstVersion = instAccess.instVersion,
				CabinetSerialNumber = instAccess.CabinetSerialNumber
            };

			// connect this instance to the real instrument
			// and hook the button handlers
			if (iiAccessor.ConnectToInstrument(si))
			{
				accessor = iiAccessor.GetAccessorFromDictionary(si);
				Startup = si;
                InstStringVersion = iiAccessor.GetInstString("System.Resource.VersionBuildNo", Startup);

				// load sample standards
				if ((!Startup.InstOffline && accessor.IsInstAccessor()) ||
				    (Startup.InstOffline && accessor.IsDesignAccessor()))
                {
					// Standards files are kept per instrument serial number, for example
					// DscStandards_<serial>.std in the local misc folder.
					string loadFile = iiAccessor.LocalMiscPath + @"\DscStandards_" + Startup.InstSerial + ".std";
					standards = new DSCSampleStandards( loadFile );

					// load Heat Capacity standards
                    string heatCapstandardsFile = iiAccessor.LocalMiscPath + @"\DscHeatCapacityStandards_" + Startup.InstSerial + ".std";
                    htcStandards = new DSCHeatCapacityStandards(heatCapstandardsFile);
				}

				// Run-state tracking and the user level are set only online.
				if (!si.InstOffline)
				{
                    iiAccessor.SetInstrumentUserLevel(Startup);
                    this.RunStateChanged += new EventHandler<RunStateEventArgs>(InstrumentRunStateChanged);
                    
				}

                //Load User Standards
                LoadUserStandards();

                ThermalVariablesLoader.Instance.RegisterTransformations(InstrumentType);
			}
			else
			{
				// if not connected, throw to exit the app.
				throw new Exception(TAXmlRpcProxyBase.QUITINGAPP);
			}
			// Create Calibration and HistoryManager which stores the calibration and history documents in
			// DSCInstrument
			calibrationManager = new CalibrationDocumentsManager();
			historyManager = new HistoryDocumentManager();
		}

		private void InstrumentRunStateChanged(object sender, RunStateEventArgs e)
		{
			// listForm stays null when the selected sequence has no procedure list form, and the refresh
			// below is then skipped.
			if (TASequenceViewForm.DicSequenceForms.TryGetValue(accessor.SelectedSequenceGuid, out TAProcedureListForm listForm) && listForm != null)
				sequenceViewForm.UpdateButtonStates(listForm.LvProcedures);

			// The list is refreshed unless the run is entering or leaving a stopping or pausing
			// state. A change out of Idling always refreshes.
			if ((e.NewRunState != RunState.Stopping &&
			    e.NewRunState != RunState.Pausing &&
			    e.NewRunState != RunState.Idling &&
			    e.OldRunState != RunState.Stopping &&
			    e.OldRunState != RunState.Pausing) || 
			    e.OldRunState == RunState.Idling)
			{
				if (listForm != null)
				{
					listForm.LvProcedures.Refresh();
				}
			}

			if (runningmethodForm != null) runningmethodForm.UpdateRunningState();

			//Only the dsc sends the notification after execution because one step ends the following step in the queue start
			if (e.NewRunState > RunState.IdlingSuccess && 
			    e.NewRunState < RunState.IdlingIncomplete)
			{
				HandleDataFileReceiver(sender, e);
			}
			
			// The experiment form is notified only while the run tab is active and shows an
			// NGExperimentForm.
			if (runDoc.ActivePhysicalView is ThermalRunTab && 
			    (runDoc.ActivePhysicalView as ThermalRunTab)?.ViewObject is NGExperimentForm)
			{
				var experimentForm = (runDoc.ActivePhysicalView as ThermalRunTab)?.ViewObject as NGExperimentForm;
				experimentForm?.RunStateChanged();
			}
		}

		/// <summary>
		/// Create status bar items so we can manage the lifetime of them.
		/// </summary>
		private void StatusBarAdditions()
		{
			var sbHost = MainApp.App as IStatusBarHost;
			// The item count guards against creating the status bar items twice, since
			// GetUIRequest calls this on every request.
			if (sbHost != null && statusBarItems.Count == 0)
			{
				StatusbarStatusLabel =
					sbHost.CreateNewStatusBarItem(StatusBarItem.Label) as IStatusBarLabel;
				if (StatusbarStatusLabel != null)
				{
					StatusbarStatusLabel.Text = Resources.StringReady;
					statusBarItems.Add(StatusbarStatusLabel);
				}

				StatusbarProgress =
					sbHost.CreateNewStatusBarItem(StatusBarItem.ProgressBar) as IStatusBarProgress;
				if (StatusbarProgress != null)
				{
					StatusbarProgress.Add(StatusBarPosition.Right);
					// 'hack' to be able to turn off the text (% complete).
					FieldInfo fldInfo =
						StatusbarProgress.GetType().GetField("BaseUIItem", BindingFlags.NonPublic | BindingFlags.Instance);
					if (fldInfo != null)
					{
						if (fldInfo.GetValue(StatusbarProgress) is Divelements.SandRibbon.ProgressBar progressBar)
						{
							progressBar.ShowText = false;
							progressBar.Visible = false;
						}
					}
				}

                statusBarItems.Add(new StatusPanelString((sbHost.CreateNewStatusBarItem(StatusBarItem.Label) as IStatusBarLabel)) { StatusDescText = Resources.StringStatus, StatusItemText = "ProcedureStatus", Accessor = accessor });
				statusBarItems.Add(new StatusPanelString((sbHost.CreateNewStatusBarItem(StatusBarItem.Label) as IStatusBarLabel)) { StatusDescText = Resources.StringMode, StatusItemText = "InstrumentMode", Accessor = accessor });
                statusBarItems.Add(new StatusPanelString((sbHost.CreateNewStatusBarItem(StatusBarItem.Label) as IStatusBarLabel)) { StatusDescText = Resources.StringSamplePanNo, StatusItemText = "SamplePanNumber", Accessor = accessor });
                statusBarItems.Add(new StatusPanelInt((sbHost.CreateNewStatusBarItem(StatusBarItem.Label) as IStatusBarLabel)) { StatusDescText = Resources.StringNumberOfSegments, StatusItemText = "NumberOfSegments", Accessor = accessor });
                statusBarItems.Add(new TempStatPanel((sbHost.CreateNewStatusBarItem(StatusBarItem.Label) as IStatusBarLabel)) { StatusDescText = Resources.Temperature, StatusItemText = "Signal.Common.Temperature", Accessor = accessor });
                statusBarItems.Add(new ClockStatPanel((sbHost.CreateNewStatusBarItem(StatusBarItem.Label) as IStatusBarLabel)) { StatusItemText = "Signal.Common.ClockTime", Accessor = accessor });
				// Labels are placed and signals hooked only when online. Offline, the panels exist
				// but are never added to the bar.
				if (!iiAccessor.ConnectInfoFromMainApp.offline)
				{
					foreach (object o in statusBarItems)
                    {
						if (o is ThermalStatPanelBase)
						{
							(o as ThermalStatPanelBase).TheLabel.Add( StatusBarPosition.Right );
							StatusPanelBase statusPanelBase = o as StatusPanelBase;
							if (statusPanelBase != null)
							{
								// 'fake' the value changing for the signal panel to be initialized
	                            TADataSet<double>.DataSetValueChangedEventArgs arg = new TADataSet<double>.DataSetValueChangedEventArgs( changTypes.all, 1, 0, new TADataSet<double>(){Name = statusPanelBase.StatusItemText} );
								if (statusPanelBase.StatusItemText == "Signal.DSC.AutoSamplerStatus")
								{
									HookupRealtimeSignalEvent(statusPanelBase.StatusItemText, OnAutoSamplerStatus);
									OnAutoSamplerStatus(null, arg);
								}
								else if (statusPanelBase.StatusItemText == "Signal.DSC.GDMStatus")
								{
									HookupRealtimeSignalEvent(statusPanelBase.StatusItemText, OnGDMStatus);
									OnGDMStatus(null, arg);
								}
								else if (statusPanelBase.StatusItemText == "Signal.DSC.CellStatus")
								{
									HookupRealtimeSignalEvent(statusPanelBase.StatusItemText, OnCellStatus);
									OnCellStatus(null, arg);
								}
								else if (statusPanelBase.StatusItemText == "Signal.DSC.LidStatus")
								{
									HookupRealtimeSignalEvent(statusPanelBase.StatusItemText, OnLidStatus);
									OnLidStatus(null, arg);
								}
                                else if (statusPanelBase.StatusItemText == "Signal.Common.PowerSupplyStatus")
                                {
                                    HookupRealtimeSignalEvent(statusPanelBase.StatusItemText, OnPowerSupplyStatus);
				                    OnPowerSupplyStatus(null, arg);
                                }
								else HookupStatusValueChangedEvent(statusPanelBase.StatusItemText);
							}
						}
						else if (o is IStatusBarItem) (o as IStatusBarItem).Add( StatusBarPosition.Left );
					}
				}
                // UserMode and ResumeButton are hooked even offline and even when the bar host is
                // missing.
                HookupStatusValueChangedEvent("UserMode");
                HookupStatusValueChangedEvent("ResumeButton");

				if (realTimeSignalsForm == null)
				{
					// A hidden zero-size signals form is kept so that real-time signals stay
					// registered without a visible panel.
					realTimeSignalsForm = new RealTimeSignalsForm(null, accessor) { Size = new Size( 0, 0 ), Visible = false};
				}
			}
		}

        /// <summary>
        /// Tick instrument clock on the statusbar every 1 sec
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstrumentClockChanged(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
        {
            var dataSet = sender as TADataSet<double>;
	        if (dataSet != null)
	        {
	            SetStatusValue(dataSet.Name);
	        }
	    }

        /// <summary>
        /// TempStatPanel : update temperature value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstrumentSignalChanged(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
        {
            var dataSet = sender as TADataSet<double>;
            if (dataSet != null)
            {
                SetStatusValue(dataSet.Name);
            }
        }

        /// <summary>
        /// Set value of SignalStatusItem.
        /// </summary>
        /// <param name="itemName">StatusItemText of SignalStatusItem</param>
        /// <param name="value">New value of signal</param>
        protected void SetSignalStatusValue( string itemName, double value )
        {
            foreach( object o in statusBarItems )
            {
                var statusLabelItem = o as ThermalStatPanelBase;
                if ( statusLabelItem != null && statusLabelItem.StatusItemText == itemName )
                {
                    try
                    {
                        // The status value is rounded to an int: 0 shows green, 1 a warning, 2
                        // red. Other values leave the icon unchanged, and conversion failures are
                        // swallowed.
                        switch ( Convert.ToInt32( value ) )
                        {
                            case 0:
										statusLabelItem.OnUpdateLabelText( null, 
												new StatusLabelArgs(statusLabelItem.StatusDescText, Resources.nav_plain_green) );
										break;
                            case 1:
										statusLabelItem.OnUpdateLabelText( null,
												new StatusLabelArgs(statusLabelItem.StatusDescText, Resources.warning1 ) );
										break;
                            case 2:
										statusLabelItem.OnUpdateLabelText( null,
												new StatusLabelArgs(statusLabelItem.StatusDescText, Resources.nav_plain_red ) );
										break;
                        }
                    }
                    catch {}
                    // Only the first panel whose StatusItemText matches is updated.
                    break;
                }
            }
        }
        /// <summary>
        /// OnAutoSamplerStatus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAutoSamplerStatus(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
        {
            SetSignalStatusValue( e.DataSet.Name, e.NewValue );
        }

        /// <summary>
        /// OnGDMStatus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGDMStatus(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
        {
            SetSignalStatusValue( e.DataSet.Name, e.NewValue );
        }

        /// <summary>
        /// OnCellStatus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCellStatus(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
        {
            SetSignalStatusValue( e.DataSet.Name, e.NewValue );
        }
        
        /// <summary>
        /// OnLidStatus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnLidStatus(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
		{
			SetSignalStatusValue( e.DataSet.Name, e.NewValue );
		}

        /// <summary>
        /// OnPowerSupplyStatus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPowerSupplyStatus(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
        {
            SetSignalStatusValue( e.DataSet.Name, e.NewValue );
        }

		/// <summary>
		/// Called by Instrument when OnInstrumentStatusValueChanged return double value
		/// </summary>
		/// <param name="sender">Return object</param>
		/// <param name="e">Event data</param>
		public void OnInstrumentStatusValueChanged(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
		{
			var dataSet = sender as TADataSet<double>;
			if (dataSet != null)
			{
				SetStatusValue(dataSet.Name);
			}
		}

		/// <summary>
		/// Called by Instrument when OnInstrumentStatusValueChanged return string value
		/// </summary>
		/// <param name="sender">Return object</param>
		/// <param name="e">Event data</param>
		public void OnInstrumentStatusValueChanged(object sender, TADataSet<string>.DataSetValueChangedEventArgs e)
		{
			var dataSet = sender as TADataSet<string>;
			if (dataSet != null)
			{
				string name = dataSet.Name;
				switch (name)
				{
					// a mode change requires reregistration to the correct
					// set of instrument signals
					case "UserMode":
						HookupRealtimeSignalEvents();
						break;
                    case "ProcedureStatus":
                        SetStatusValue(name);
                        break;
				}
			}
		}

		/// <summary>
		/// Called by Instrument when OnInstrumentStatusValueChanged return bool value
		/// </summary>
		/// <param name="sender">Return object</param>
		/// <param name="e">Event data</param>
		public void OnInstrumentStatusValueChanged(object sender, TADataSet<bool>.DataSetValueChangedEventArgs e)
		{
			var dataSet = sender as TADataSet<bool>;
			if (dataSet != null)
			{
				string name = dataSet.Name;
				SetStatusValue(name);
                
				// Data-storage changes are forwarded only while the instrument is running.
				if (name == "DataStorageState" && Startup.InstrumentState == ProcedureState.Running)
				{
					HandleDataFileReceiver(sender, e);
				}
			}
		}

		
		///<Summary>
		///Checks the arguments of a data file notification.
		///</Summary>
		private void HandleDataFileReceiver(object sender, EventArgs e)
		{
			CheckArgument.EnsureNotNull(sender, e);
		}
		#endregion

		#region Status & Options

		/// <summary>
		/// Check to see if the real time sensor has changed field value,
		/// and updates the signal's status
		/// </summary>
		/// <param name="itemName">Interested signal</param>
		protected override void SetStatusValue(string itemName)
		{
			foreach (object o in statusBarItems)
			{
			    ThermalStatPanelBase statusLabelItem = o as ThermalStatPanelBase;
                if (statusLabelItem != null && statusLabelItem.StatusItemText == itemName)
                {
                    statusLabelItem.OnUpdateLabelText( null, new StatusLabelArgs(statusLabelItem.GetStatusText(), null) );
                    break;
                }
			}
			// A ProcedureStatus change refreshes RunState only when the accessor and both the
			// status and real-time blocks are present.
			if (itemName == "ProcedureStatus")
			{
				if (Accessor != null && iiAccessor.StatusBlock != null && Accessor.RealTimeBlock != null)
				{
					// Assigning RunState can raise RunStateChanged, which is handled in
					// InstrumentRunStateChanged.
					RunState = iiAccessor.GetTrioRunState();
				}
            }
		}

        /// <summary>
		/// Adds the options of this instrument to the options dialog.
		/// </summary>
		private void OptionsDialogAdditions()
		{
			// The options page is added once, because options stays set after the first call.
			if (MainApp.App is IOptionsHost optionsDialog && options == null)
			{
				options = new NGDSCOptionsParameters(this);
				optionsDialog.AddOptionItem(options);
			}
		}
		#endregion

        private void CreateExperimentDocuments()
        {
            // initialized is static, so the documents are created once per process, not once per
            // instrument.
            if (!initialized)
            {
                // Each document is made active in turn while it is created, so its physical view
                // exists before being inspected. The run document is made active again at the end.
                runDoc = new ThermalRunDoc(this) { FileName = Resources.Run };
                var appDocView = MainApp.App as IDocViewApp;
                if (appDocView != null) 
				{
					appDocView.ActiveDoc = runDoc;
				}

                designTableDoc = new ThermalTableDoc(this, ThermalTableDoc.TableViewType.Design) { FileName = Resources.Design, TabImage = Resources.designview1};
				if (appDocView != null) 
				{
					appDocView.ActiveDoc = designTableDoc;
				}

				if (designTableDoc.ActivePhysicalView is ThermalTableTab tableTab)
				{
					NGExperimentForm experimentForm = null;

					if (tableTab.ViewObject is TATableViewForm designTableViewForm)
					{
						// The design accessor is linked to its table view before the experiment
						// form hooks the table events.
						designTableViewForm.Accessor.LinkedTableView = designTableViewForm;
						if (runDoc.ActivePhysicalView is ThermalRunTab runTab && runTab.ViewObject != null)
						{
							// Hooking up the sample info etc events.
							experimentForm = runTab.ViewObject as NGExperimentForm;
							experimentForm?.HookupTableViewEvent(designTableViewForm);
						}
					}

					// The running-queue document exists only online. Offline code has to allow
					// runningTableDoc to be null.
					if (!accessor.Startup.InstOffline)
					{
						runningTableDoc = new ThermalTableDoc(this, ThermalTableDoc.TableViewType.RunningQueue) { FileName = Resources.RunningQueue, TabImage = Resources.runningview };
						if (appDocView != null) 
						{
							appDocView.ActiveDoc = runningTableDoc;
						}

						ThermalTableTab runningTableTab = runningTableDoc.ActivePhysicalView as ThermalTableTab;
						if (runningTableTab != null)
						{
							TATableViewForm runTableViewForm = runningTableTab.ViewObject as TATableViewForm;
							if (runTableViewForm != null)
							{
								// Running queue, so let accessor know where it is.
								runTableViewForm.Accessor.LinkedTableView = runTableViewForm;
								// Hooking up the sample info etc events.
								experimentForm?.HookupTableViewEvent(runTableViewForm);
							}
						}
					}
				}

                scheduleDoc = new ThermalScheduleDoc(this) { FileName = Resources.Schedule };
				if ( appDocView != null )
				{
					appDocView.ActiveDoc = scheduleDoc;
				}

                if (appDocView != null)
                {
					appDocView.ActiveDoc = runDoc;
                }

                // Row loading is enabled only after all views are wired, so rows never load into
                // unhooked tables.
                designTableDoc.AllowLoadTableRows = true;
                if (!accessor.Startup.InstOffline) if (runningTableDoc != null) runningTableDoc.AllowLoadTableRows = true;

                initialized = true;
            }
		}

		/// <summary>
		/// Factory for creating UI aspects
		/// </summary>
		public override IAppViewFactory AppViewFactory
		{
			get { return new DSCAppViewFactory(); }
		}

		
		public override bool CanCreateExperiments
		{
			get
			{
				return true;
			}
		}

		public override bool CanRun
		{
			get
			{
				return true;
			}
		}

        public override void CloseConnection()
        {
	        // Recorded RPC calls are saved only online, before logout.
	        if (TAXmlRpcProxyBase.RecordXmlRpcMethodCalls && !Startup.InstOffline)
                TAXmlRpcProxyBase.SaveRpcObjectsCache(Startup);

            if (NGDataFileInfo.DataReceiver != null)
                NGDataFileInfo.DataReceiver.StopThread = true;
            if (NGDataFileInfo.LvThread != null && NGDataFileInfo.LvThread.IsAlive)
                NGDataFileInfo.LvThread.Join(1000);
            NGDataFileInfo.LvThread = null;
            TAXmlRpcProxyBase.LogoutFromInstrument(Startup.GetUrl());
            standards?.Dispose();

            // delete the temporary data file, if any exists yet
		    if (iiAccessor.LiveData != null )
		    {
		        // Failure to delete the temporary live-data file is ignored.
		        var fileNameTemp = iiAccessor.GetGuardianTmpFileName(iiAccessor.LiveData.ResulvedDataFileName);
                try {
			        File.Delete(fileNameTemp);
		        } catch { }
		    }
        }

		public override string ConnectionPoint
		{
			get
			{
				return Startup.InstDotIP + ":" + Startup.InstPortNo.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// For offline applications. It would create an experiment of this
		/// instrument type (e.g., TGA, DSC, General, etc.).
		/// </summary>
		/// <returns>Experiment object</returns>
		public override ResultsFile CreateExperiment()
		{
			var experiment = new ResultsFileThermalNG(InstrumentType.DiscoveryDSC);
			experiment.CreateDefaultObjects();
			return experiment;
		}

		/// <summary>
		/// Gets UI request
		/// </summary>
		/// <returns></returns>
		public override object GetUIRequest()
		{
			object returnVal = null;
            CreateExperimentDocuments();
			OptionsDialogAdditions();

			if (uiRequestQueue == null)
			{
				// A transparent ribbon form is shown and then hidden so that its window handle,
				// and the ribbon, exist before the ribbon is handed out.
				dialogWithRibbonInst = new RibbonForm { Opacity = 0 };
				dialogWithRibbonInst.Show();
				dialogWithRibbonInst.Hide(); // this is to create the window.
				// The queue is created once and holds only the ribbon, so the first call returns
				// the ribbon and later calls return null.
				uiRequestQueue = new List<object> { dialogWithRibbonInst.ribbon1 };
                accessor.HookAppNavigationBarSelectionChangeEvent();

				// The embedded upgrade check runs off the UI thread. Its outcome is not awaited.
				Task.Factory.StartNew(() => EmbeddedUpgrade.UpgradeEmbeddedIfNecessary(Startup));
			}
			StatusBarAdditions();

			
			// The hidden ribbon host is disposed once its ribbon has been taken.
			if (uiRequestQueue.Count == 0 && dialogWithRibbonInst != null)
			{
				dialogWithRibbonInst.Close();
				dialogWithRibbonInst.Dispose();
				dialogWithRibbonInst = null;
			}

			if (uiRequestQueue.Count > 0)
			{
				returnVal = uiRequestQueue[0];
				uiRequestQueue.RemoveAt(0);
			}
			return returnVal;
		}

		/// <summary>
		/// Hookup up the signal handlers for (mode) supported signal handlers
		/// </summary>
		private void HookupRealtimeSignalEvents()
		{
		    HookupRealtimeSignalEvent("Signal.Common.ClockTime", InstrumentClockChanged);
		    HookupRealtimeSignalEvent("Signal.Common.Temperature", InstrumentSignalChanged);
		    
		}

		/// <summary>
		/// Hook a dataset event
		/// </summary>
		/// <param name="signalName">standard name for signal</param>
		/// <param name="handler">object used to setup data with</param>
		/// <returns>true if successful, false if not successful</returns>
		private bool HookupRealtimeSignalEvent(string signalName,
			TADataSet<double>.DataSetValueChangedHandler handler)
		{
			iiAccessor instAccessor = accessor;
			if (instAccessor != null)
			{
				TAList<RealTimeSignal> signalList = instAccessor.RealTimeBlock.SignalList;
				if (signalList == null) return false;
				int index = signalList.Contains(signalName);
				if (index >= 0)
				{
					// The dataset gets the signal's name so that handlers can find their panel by
					// dataset name.
					signalList[index].Data.Name = signalList[index].signalName;
					// Removing the handler before adding it keeps repeated hookups from attaching
					// it twice.
					signalList[index].Data.ValueChanged -= handler;
					signalList[index].Data.ValueChanged += handler;
			        return true;
                }
			}
		    return false;
		}

		/// <summary>
		/// Called from control view
		/// </summary>
		public void LaunchTouchScreenApp()		// TouchScreen support.
		{
			// The launch is skipped when no touch-screen path is configured.
			if (!string.IsNullOrEmpty(ThermalProperties.TouchScreenAirPath))
			SingleInstanceLaunch.ShowApplication(ThermalProperties.TouchScreenAirPath, Resources.DSCInstrument_LaunchTouchScreenApp___instrument_dsc_ + Startup.InstDotIP + " " + Startup.InstPortNo);
		}

		#region Instrument meta-info

		public override string InstrumentTypeName
		{
			get
			{
                return Resources.StringDiscoveryDSC;
			}
		}

		/// <summary>
		/// Accesses the instrument accessor
		/// </summary>
		public override iiAccessor Accessor
		{
			get
			{
				return accessor;
			}

		    set
		    {
		        accessor = value;
		    }
		}

		/// <summary>
		/// Method form used in batch control panels.
		/// </summary>
		public override TAMethodForm MethodForm
		{
			get
			{
				if (runDoc != null)
				{
					ThermalRunTab runTab = runDoc.ActivePhysicalView as ThermalRunTab;
					if (runTab != null)
					{
						var form = runTab.ViewObject as NGExperimentForm;
						if (form != null)
						{
							return form.MethodForm;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Gets Standard Items.
		/// </summary>
		public override DictionarySr<string, SampleStandardItem> StandardsItems
		{
			// Standards is assigned only for an online instrument accessor or an offline design
			// accessor. In other cases this getter throws.
			get { return Standards.StandardsDic; }
		}
        /// <summary>
        /// Gets HeatCapacityStandardsItems
        /// </summary>
		public DictionarySr<string, HeatCapacityItem> HeatCapacityStandardsItems
        {
            get { return HeatCapacityStandards.StandardsDic; }
        }
        /// <summary>
        /// LoadPostAdvancedForm
        /// </summary>
        /// <param name="container"></param>
		public override void LoadPostAdvancedForm(Panel container)
		{
			PostAdvancedForm.LoadPostAdvancedForm(container);
		}

		/// <summary>
		/// GetAllPostAdvancedData
		/// </summary>
		/// <param name="accessorIn"></param>
		public override void GetAllPostAdvancedData(iiAccessor accessorIn)
		{
			PostAdvancedForm.GetAllData(accessorIn);
		}

		/// <summary>
		/// ClearAllPostAdvancedData
		/// </summary>
		public override void ClearAllPostAdvancedData()
		{
			PostAdvancedForm.ClearAllData();
		}

		/// <summary>
		/// ValidateAndSaveAllPostAdvancedControls
		/// </summary>
		public override void ValidateAndSaveAllPostAdvancedControls()
		{
			PostAdvancedForm.ValidateAndSaveAllControls();
		}
        /// <summary>
        /// LoadUserStandards
        /// </summary>
        public override sealed void LoadUserStandards()
        {
            // A heat-capacity item named "UserTestVar" keeps that name. Every other item takes its
            // name from the instrument string table.
            foreach (HeatCapacityItem hcItem in HeatCapacityStandardsItems.Values)
            {
				// HeatCapacityStandardsItems throws when the heat-capacity standards were never
				// loaded in the constructor.
				var name = hcItem.NameId == "UserTestVar" ? hcItem.NameId : iiAccessor.GetInstString(hcItem.NameId);
                CpStandardVariableFactory.Instance.CreateCpUserVariables(hcItem, name);
            }
            base.LoadUserStandards();
        }
		#endregion

		#region Commands

		/// <summary>
		/// Handles any cmd message
		/// </summary>
		/// <param name="command">specific command</param>
		/// <param name="optionsIn">specific options for the command</param>
		/// <returns>returns true if handled</returns>
		public override bool HandleCmd(string command, string optionsIn)
		{
			return false;
		}

		/// <summary>
		/// Overridden to allow for instrument lid open/close.
		///
		/// There's a private function that handles menu items passed to it,
		/// this just calls that one.
		/// </summary>
		/// <param name="mi">a MenuItemInfo</param>
		/// <returns>true if the command was handled</returns>
		public override bool HandleCmd(MenuItemWrapper mi)
		{
            bool res = false;
			iiAccessor.ApplyProcedureChanges();
            var main = MainApp.App as IToolWindowHost;
			bool checkLidAction;

			switch (mi.MenuCmd)
			{
                case "ResetAutoSampler":
                    {
						if (calMode())
							calModeMessage();
						else if (!checkIdle())
							notIdleMessage();
						else
							TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.ResetHome", Startup);
                        res = true;
                        break;
                    }
                case "ParkAutoSampler":
                    {
						if (calMode())
							calModeMessage();
						else if (!checkIdle())
							notIdleMessage();
						else
							TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.Park", Startup);
                        res = true;
                        break;
                    }
                case "LidAction":
					bool isLidOpen = Convert.ToBoolean(iiAccessor.GetStatusValue("LidOpen"));
					checkLidAction = false;

					if (calMode())
						calModeMessage();
					else
					{
						if (!isLidOpen)
						{
							var cellTemp = accessor.GetRealTimeValue("Signal.DSC.T0CFilt");
							// Validation for opening the lid, the same logic as the touch screen.
							if (cellTemp < 15)
							{
								var result = TAMessageBox.Show(MainApp.App.MainForm, Resources.Warning, Resources.LidBelowAmbient,
									MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
								if (result == DialogResult.Yes)
									checkLidAction = true;
							}
							else if (cellTemp >= 400)
							{
								var result = TAMessageBox.Show(MainApp.App.MainForm, Resources.Warning, Resources.LidAbove400C,
									MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
								if (result == DialogResult.Yes)
									checkLidAction = true;
							}
							else if (!iiAccessor.GetStatusValue("InstrumentState").ToLower().Contains("idle"))
							{
								var result = TAMessageBox.Show(MainApp.App.MainForm, Resources.Warning, Resources.LidOpenWhileRunning,
									MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
								if (result == DialogResult.Yes)
									checkLidAction = true;
							}
							else
								checkLidAction = true;
						}
						else
							checkLidAction = true;

						if (checkLidAction)
							TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Lid.Cmd.Toggle", Startup);
					}

					res = true;
					break;
				case "TouchScreenInterface":
					LaunchTouchScreenApp();
					res = true;
                    break;
                case "JianButton":
                    if (main != null) main.ToggleToolWindowViewState("ThermalExample");
                    res = true;
                    break;
                case "DSCEvent":
					TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Hub.Cmd.EventOneToggle", Startup);
                    res = true;
                    break;
                case "DSCToggleLNPPump":
					TAXmlRpcProxyBase.CallRemoteMethod("Instrument.LNP.Cmd.PumpToggle", Startup);
                    res = true;
                    break;
                case "DSCToggleLNPFill":
					TAXmlRpcProxyBase.CallRemoteMethod("Instrument.LNP.Cmd.FillToggle", Startup);
                    res = true;
                    break;
				case "DSCAirCool":
					var airCoolState = iiAccessor.GetActualStatusValue("AirCoolState");

					if (airCoolState is bool)
					{
						// The valve gets the inverse of the current air-cool state: true sends 0
						// and false sends 1. A non-bool status sends nothing.
						var intSet = new TAIntSet(Convert.ToBoolean(airCoolState) ? 0 : 1);
						TAXmlRpcProxyBase.CallRemoteMethod(
							"Instrument.GDM.USBSetting.AirCoolShutOffValve",
							typeof(TAIntSet),
							Startup,
							TACommandType.Write,
							intSet);
					}
					res = true;
                    break;
                case "DSCGas":
					TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.Cmd.GasToggle", Startup);
                    res = true;
                    break;
                case "DSCShutter":
                {
					var value = iiAccessor.GetActualStatusValue("PCAStatus");
					if (value is int)
					{
						var pcaStatus = (int) value;
						var shutterCommand = string.Empty;

                        // Only PCA status 1 opens the shutter and only 2 closes it. Any other
                        // value, or a non-int status, sends no command.
                        if (pcaStatus == 1)
                        {
                            shutterCommand = "Instrument.PCA.Cmd.OpenShutter";
                        }
                        else if (pcaStatus == 2)
                        {
                            shutterCommand = "Instrument.PCA.Cmd.CloseShutter";
                        }

                        if (!String.IsNullOrEmpty(shutterCommand))
                        {
                            TAXmlRpcProxyBase.CallRemoteMethod(shutterCommand, Startup);
                        }
                    }
                    // This case leaves res false even when a command was sent, so the caller sees
                    // it as not handled.
                    break;
                }
                case "InstrumentReset":
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.PowerSupply.Cmd.Reset", Startup);
                    res = true;
                    break;
                case "InstrumentRestart":
					if (TAMessageBox.Show(MainApp.App.MainForm, Resources.RestartTitle, Resources.RestartVerification, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						TAXmlRpcProxyBase.CallRemoteMethod("system.InstrumentRestart", Startup);
						CloseConnection();
						// The accessor is marked offline and callbacks are disabled before the
						// wait dialog. Nothing talks to the instrument while it reboots.
						accessor.Startup.InstOffline = true;
						TAXmlRpcProxyBase.ImplementCallback(false, String.Empty, 0);
						WaitForInstrumentRestart form = new WaitForInstrumentRestart(Startup,true);
						if (form.ShowDialog() == DialogResult.OK)
						{
							// After a successful restart the link is restored only so that the
							// application can then exit cleanly.
							TAXmlRpcProxyBase.GoBackOnline(Startup);

							// exit the core application.
							var cmdConsumer = MainApp.App as ICmdConsumer;
							if (cmdConsumer != null)
							{
								cmdConsumer.HandleCmd(new MenuItemWrapper("Exit"));
							}
						}
					}
					res = true;
					break;
                // Neither stop command sets res, so both return false to the caller.
                case "StopAfterRun":
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Sequences.ExperimentQueue.StopAfterRun", Startup);
                    break;
                case "StopAndContinueNext":
                    // The auto-calibration procedure list is emptied before the queue skips to the
                    // next run.
                    iiAccessor.autoCalProcList.Clear();
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Sequences.ExperimentQueue.StopAndContinueNextRun", Startup);
                    break;
                case "InstrumentShutdown":
					if (TAMessageBox.Show(MainApp.App.MainForm, Resources.ShutdownTitle, Resources.ShutdownVerification, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Instrument sharing is switched off before the shutdown call and logout.
						// Startup, and the cached proxy for this URL, are then marked offline so
						// no further RPC is attempted.
						TAXmlRpcProxyBase.UseInstrumentShare = false;
						TAXmlRpcProxyBase.CallRemoteMethod("system.InstrumentShutDown", Startup);
						TAXmlRpcProxyBase.LogoutFromInstrument(Startup.GetUrl());
						Startup.InstOffline = true;
                        Uri rpcUri = Startup.GetUrl();
                        if (rpcUri != null)
                        {
                            ConnectionInfo con;
                            TAXmlRpcProxyBase.ConnInfo.TryGetValue(rpcUri, out con);
                            if (con != null && con.Proxy != null) con.Proxy.InstOffline = true;
                        }
						// exit the core application.
						var cmdConsumer = MainApp.App as ICmdConsumer;
						if (cmdConsumer != null)
						{
							cmdConsumer.HandleCmd(new MenuItemWrapper("Exit"));
						}
					}
					res = true;
					break;
				case "ShowDMC":
					ShowDMC();
					break;
                case "TableViewProperties":
                    if (main != null)
                    {
                        if (main.ToolWindowPresent("TableViewProperties.Segments")) main.HideToolWindow("TableViewProperties.Segments");
                        if (main.ToolWindowPresent("TableViewProperties.Signals")) main.HideToolWindow("TableViewProperties.Signals");
                        main.ToggleToolWindowViewState("TableViewProperties");
                    }
                    res = true;
                    break;
                case "HistoryTableProperties":
                    if (main != null)
                    {
                        main.ToggleToolWindowViewState("HistoryTableProperties");
                    }
                    res = true;
                break;


                case "ThermalOpenEditor":
                    IDocViewApp appDocView = MainApp.App as IDocViewApp;
                    if (appDocView != null)
                        appDocView.ActiveDoc = runDoc;

                    if (runDoc != null && runDoc.ActivePhysicalView != null && runDoc.ActivePhysicalView is ThermalRunTab)
                    {
                        if ((runDoc.ActivePhysicalView as ThermalRunTab).ViewObject != null)
                        {
                            if ((runDoc.ActivePhysicalView as ThermalRunTab).ViewObject is NGExperimentForm)
                            {
                                NGExperimentForm ngExpForm = (runDoc.ActivePhysicalView as ThermalRunTab).ViewObject as NGExperimentForm;
                                if (ngExpForm != null)
                                {
                                    ngExpForm.EditSequence();
                                }
                            }
                        }
                    }
                    res = true;
                    break;

                case "ThermalGotoNextSegment":
					var strCmd = $"Instrument.Sequences.ExperimentQueue.Procedures.{accessor.ScheduledProcGuid}.Test.Segments.GoToNext";

					TAXmlRpcProxyBase.CallRemoteMethod( strCmd, Startup );
					res = true;
                    break;
                case "ThermalGotoSegmentNumber":
                    {
                        if (mi.Tag != null)
                        {
							var selectCmd = string.Format(
								@"Instrument.Sequences.ExperimentQueue.Procedures.{0}.Test.Segments.Select",
								accessor.ScheduledProcGuid);

							TAXmlRpcProxyBase.CallRemoteMethod(
								selectCmd,
								typeof(Guid),
								Startup,
								TACommandType.Read,
								mi.Tag);
						}
					}
					res = true;
                    break;
                case "ControlStart":
                {
					// Are any experiments queued ?
					// Can I run again ?
					var dTbl = accessor.LinkedTableView.GridTable;
					if (dTbl != null)
					{
						if (!dTbl.HasErrors)
						{
							// Resume support
							var isResume = (int) iiAccessor.GetActualStatusValue("ResumeButton") ==
							               (int) ProcedureButtonState.Enable;
							if (isResume)// Resume
							{
								ResumeTest();
							}
							else// Start
							{
								LastRunSucceeded = accessor.StartRunSequence(accessor.Startup);
							}
						}
						else
						{
							TAMessageBox.Show(accessor.LinkedTableView, Resources.DataError, Resources.CorrectRunningQueueErrorFirst,
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					res = true;
                    break;
                }
                case "FileCopyExperiment":
                {
                    if (MainApp.App is IDocViewApp)
                    {
						var docList = ( MainApp.App as IDocViewApp ).GetSelectedDocuments();
						if (docList != null && docList.Count> 0)
						{
						    var pList = new List<object>();
						    foreach (IAppDoc doc in  docList)
						    {
						        var rf = iiAccessor.GetObjectProperty("Results", doc) as ResultsFileThermalNG;
						        if (rf != null)
						        {
						            
						            if (rf.DatafileInfo != null)
						            {
						                // One non-DSC results file aborts the whole copy, even if
						                // other selected files have already added procedures.
						                if (rf.InstrumentTypeName != "Discovery DSC")
						                {
						                    TAMessageBox.Show(MainApp.App.MainForm, Resources.Warning, string.Format(Resources.IncorrectInstrumentType, rf.InstrumentTypeName, Resources.DiscoveryDSC),
						                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
						                    return true;
						                }
						                object procedure = rf.DatafileInfo.Procedure;
						                if (procedure != null)
						                    pList.Add(procedure);
						            }
						        }
						    }
						    iiAccessor.SendProceduresToRunningQueue(pList, true);
						    iiAccessor.ShowNavigationContext("Experiments");
						}
                    }
                    res = true;
                    break;
                }
			}
			// Commands of the form ResultsManager...Transformation fall through every case. The
			// prefix is stripped, so "ResultsManagerTZeroCalibrationTransformation" becomes
			// "TZeroCalibrationTransformation".
			if (mi.MenuCmd.StartsWith("ResultsManager") && mi.MenuCmd.EndsWith("Transformation"))
			{
				base.ImplementCalibrationFromFilesInHistoryView(mi.MenuCmd.Substring("ResultsManager".Length));//Remove Results Manager
			}

			return res;
		}

		/// <summary>
		/// Show Daily Maintenance Check Window
		/// </summary>
		[Localizable(false)]
		private void ShowDMC()
		{
		    // The main form is found by name, trying the first name and then the second. The wait
		    // cursor is shown while the maintenance check runs.
		    Form mainForm = Application.OpenForms[@"EuphylliaMainForm"] ?? Application.OpenForms[@"MainForm"];
		    if (mainForm != null)
		    {
                // use this cursor type
                mainForm.Cursor = Cursors.WaitCursor;

                iiAccessor.RunTADmc(mainForm, Startup); // show the tool
		        
                // restore the cursor
                mainForm.Cursor = Cursors.Default;
            }
		}

		/// <summary>
		/// Tweaks the menu item at runtime
		/// </summary>
		/// <param name="mi">Menu information</param>
		/// <returns>True if tweaked, false if not</returns>
		public override bool TweakMenuItem(MenuItemWrapper mi)
		{
			var retVal = false;

		    switch (mi.MenuCmd)
		    {
                case "FileNewExperiment":
                    mi.Enabled = false;
                    retVal = true;
                    break;
                case "ThermalGotoNextSegment":
					// With no Guardian, jumping to the next segment is always allowed.
					mi.Enabled = (MainApp.App.Guardian == null || MainApp.App.Guardian.CurrentUser.IsEnabled(SettingConstants.ModifyRunningMethodSetting));
	                retVal = true;
                    break;
			case "FileCopyExperiment":
				bool enableCopy = true;
				if(MainApp.App is IDocViewApp)
				{
					// With no Guardian, copying is allowed, as in the ThermalGotoNextSegment case.
					if (MainApp.App.Guardian != null && !MainApp.App.Guardian.CurrentUser.IsEnabled(SettingConstants.CopyProcedureFromDataFileSetting))
					{
						enableCopy = false;

					}
					else
					{
						var docList = (MainApp.App as IDocViewApp).GetSelectedDocuments();
						if (docList != null)
						{
							// Copy is allowed only if every selected document has a thermal
							// results file with a procedure.
							foreach (IAppDoc doc in docList)
							{
								var rf = iiAccessor.GetObjectProperty("Results", doc) as ResultsFileThermalNG;
								if (rf == null || rf.Procedure == null)
								{
									enableCopy = false;
									break;
								}
							}
						}
					}
				}
				mi.Enabled = enableCopy;
				retVal = true;
				break;
                case "ecal":
                    mi.Enabled = true;
                    retVal = true;
                    break;
			case "InstrumentReset":
				mi.Enabled = !Startup.InstOffline;
				retVal = true;
				break;
			case "Calibrate":
					retVal = true;
					break;
			case "ResultsManagerTZeroCalibrationTransformation":
			case "ResultsManagerTempCalSetTransformation":
			case "ResultsManagerHeatCapCalTransformation":
					mi.Enabled = mi.Visible = base.CanbeTransformedFromFilesInHistoryView(mi.MenuCmd);
					retVal = true;
					break;
                case "ResetAutoSampler":
                case "ParkAutoSampler":
                case "DSCEvent":
                case "DSCAirCool":
                case "DSCGas":
				case "DSCShutter":
				case "ShowDMC":
                case "InstrumentShutdown":
                case "LidAction":
                case "InstrumentRestart":
                    mi.Enabled = !Startup.InstOffline;
                    retVal = true;
                    break;
				case "TouchScreenInterface":
					mi.Enabled = !Startup.InstOffline && !string.IsNullOrEmpty(ThermalProperties.TouchScreenAirPath);
					// The touch-screen item is always hidden, whatever its enabled state.
					mi.Visible = false;
					retVal = true;
					break;
				case "TableViewProperties":
				case "HistoryTableProperties":
				{
					var designAccessor = iiAccessor.GetDesignAccessor(Accessor.Startup);
					mi.Enabled = ( Accessor.LinkedTableView != null && Accessor.LinkedTableView.Visible ||
												( designAccessor != null && designAccessor.LinkedTableView != null && designAccessor.LinkedTableView.Visible ) );
					retVal = true;
					break;
				}
                case "ControlStart":
				{
					var instAccessor = iiAccessor.GetInstAccessor(null);
					if (MainApp.App.Guardian != null && !MainApp.App.Guardian.CurrentUser.IsEnabled(SettingConstants.ExecuteExperimentsSetting))
						mi.Enabled = false; 
					else
						mi.Enabled = (instAccessor != null &&
                                         instAccessor.procedureGUIDs.Length != 0 && 
                                         instAccessor.SelectedSequenceGuid == "ExperimentQueue" && 
                                         ((int) iiAccessor.GetActualStatusValue("StartButton") == (int) ProcedureButtonState.Enable ||
                                        (instAccessor.Startup.InstrumentState == ProcedureState.Paused))); // Resume support
					retVal = true;
					break;
				}
                case "CloseTab":
                case "CloseAllTabsButThis":
                    mi.Enabled = false;
                    retVal = true;
                    break;
                case "StopAndContinueNext":
                    {
                        // Stop-and-continue is offered only while running and when the live
                        // procedure is not the last one. Otherwise retVal stays false and the item
                        // is left untouched.
                        if (!Startup.InstOffline && IsRunning && (!iiAccessor.IsLiveProcedureLastGuid))
                        {
                            mi.Enabled = true;
                            retVal = true;
                        }
                    }
                    break;
                case "StopAfterRun":
                    {
                        if (!Startup.InstOffline && IsRunning)
                        {
                            mi.Enabled = true;
                            retVal = true;
                        }
                    }
                    break;
                case "ControlStop":
                    {
                        if (!Startup.InstOffline)
                        {
                            mi.Enabled = true;
                            retVal = true;
                        }
                    }
                    break;
                case "GeometryChunk":
                    // hide because this is future feature
                    mi.Enabled = false;
                    mi.Visible = false;
                    retVal = true;
                    break;
            }
			return retVal;
		}

		/// <summary>
		/// Checks whether the autosampler is in calibration mode
		/// </summary>
		/// <returns>true if the autosampler is in calibration mode</returns>
		private bool calMode()
		{
			// -1 is passed as the read argument. A null reply would throw on .value here.
			var calModeSet = TAXmlRpcProxyBase.CallRemoteMethod(
				"Instrument.AutoSampler.USBSetting.AutoSamplerCalMode",
				typeof(TAIntSet),
				accessor.Startup,
				TACommandType.Read,
				-1) as TAIntSet;
			// Any non-zero calibration-mode value counts as calibration mode.
			return Convert.ToBoolean(calModeSet.value);
		}

		/// <summary>
		/// Tells the user that the command cannot run in autosampler calibration mode
		/// </summary>
		private void calModeMessage()
		{
			TAMessageBox.Show(MainApp.App.MainForm, Resources.Warning, Resources.CannotExecuteCommand,
				MessageBoxButtons.OK, MessageBoxIcon.Warning, Resources.AS_In_Cal_Mode);
		}

		/// <summary>
		/// Checks whether the instrument is idle
		/// </summary>
		/// <returns>false if the instrument reports a state other than idle</returns>
		private bool checkIdle()
		{
			var stateSet = TAXmlRpcProxyBase.CallRemoteMethod(
				"Instrument.StatusBlock.StatusParameters.InstrumentState",
				typeof(TAStringSet),
				accessor.Startup,
				TACommandType.Read) as TAStringSet;
			// A missing reply counts as idle, so the command still goes ahead.
			if (stateSet != null && !stateSet.value.ToLower().Contains("idle"))
				return false;
			return true;
		}

		/// <summary>
		/// Tells the user that the command needs an idle instrument
		/// </summary>
		private void notIdleMessage()
		{
			TAMessageBox.Show(MainApp.App.MainForm, Resources.InstrumentNotReadyTitle, Resources.CannotExecuteCommand,
				MessageBoxButtons.OK, MessageBoxIcon.Warning, Resources.InstrumentNotIdle);
		}
		#endregion

		#region CanCloseToolWindow

		/// <summary>
		/// Handles the closing of a dockable form.
		///
		/// Returns true if closed, false if not.
		///
		/// May not always return the same instance of the
		/// form at any existing time (i.e. destroys/creates
		/// at any point in time).
		/// </summary>
		/// <param name="control">whose toolwindow is being closed</param>
		/// <returns>true if handled and closed, false if not</returns>
		public override bool CanCloseToolWindow(IDockCntrl control)
		{
			if (control.Key == "RealTimePanel")
			{
				// Closing the real-time panel replaces it with a hidden zero-size form, which
				// keeps the signal subscriptions alive.
				realTimeSignalsForm = new RealTimeSignalsForm(null, accessor) { Size = new Size( 0, 0 ), Visible = false};
            }
			return true;
		}
		#endregion CanCloseToolWindow

  		#region ToolWindows

		/// <summary>
        /// Provides the handling/creation/destruction of tool windows
        /// </summary>
        /// <param name="key">unique string that identifies the tool by name</param>
        /// <returns>returns true if this tool window is handled here, false
        /// if not handled.</returns>
        public override bool HandlesToolWindow(string key)
		{
			if (key.IndexOf("TableViewProperties", StringComparison.Ordinal) >= 0) return true;
			else
				if (key.IndexOf("HistoryTableProperties", StringComparison.Ordinal) >= 0) return true;
			return false;
		}

		/// <summary>
		/// Consumer should create their own instance based on key name
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public override IDockCntrl CreateToolWindow(string key)
		{
			if (key.IndexOf("HistoryTableProperties", StringComparison.Ordinal) >= 0)
			{
                // The old history window's events are removed before it is replaced, so no two
                // windows listen at once.
                if (HistoryToolWindow != null)
                {
                    HistoryToolWindow.RemoveEvent();
                }
				HistoryToolWindow = new HistoryInfoToolWindow(key);
				return HistoryToolWindow;
			}
			else
				if (key.IndexOf("TableViewProperties", StringComparison.Ordinal) >= 0)
				{
				iiAccessor accessorWithActiveTableView = iiAccessor.GetAccessorWithActiveTableView();
				// Without an active table view no properties window is created.
				if (accessorWithActiveTableView == null)
					return null;
				return new ProcedureInfoToolWindow(accessorWithActiveTableView, key);
			}
			return null;
		}

		/// <summary>
		/// To know if a menu item is checked based on toolwindow state.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public override bool ShouldRestoreToolWindow(string key)
		{
			if (key.IndexOf("TableViewProperties", StringComparison.Ordinal) >= 0) return true;
			return false;
		}
        #endregion //ToolWindows

        #region Window/Form handling

        /// <summary>
		/// Create an experiment object
		/// </summary>
		/// <param name="parentControl">root control to create in</param>
		/// <param name="nameOfObject">name of object to create</param>
		/// <param name="retType">returned object type</param>
		/// <param name="arguments">any arguments to the object creation process</param>
		/// <returns>the newly created object, or null if it was not able to create it</returns>
		public override object CreateInstrumentObject(Control parentControl, [Localizable(false)] string nameOfObject, out Type retType, object[] arguments)
		{
			retType = null;

			// The accessor is looked up again if it was cleared. It throws when it is not found.
			if (accessor == null)
			{
				accessor = iiAccessor.GetAccessorFromDictionary(Startup);
				if (accessor == null) throw new Exception(Resources.DSCInstrument_CreateInstrumentObject_Instrument_accessor_could_not_be_found_in_the_dictionary_);
			}

			if (nameOfObject == "SequenceView")
			{
				sequenceViewForm = new TASequenceViewForm(parentControl, accessor);
				if (sequenceViewForm == null)
					throw new Exception(Resources.DSCInstrument_CreateInstrumentObject_Failed_to_create_the_sequence_view);
				retType = sequenceViewForm.GetType();
				sequenceViewForm.ProcFormChanged += sequenceViewForm_ProcFormChanged;
				sequenceViewForm.Visible = true;
				// Run images are refreshed for the currently selected sequence.
				TASequenceViewForm.UpdateProcedureListRunImages(accessor.SelectedSequenceGuid);
				return sequenceViewForm;
			}
			else
				if (nameOfObject == "HistoryView")
				{
					var historyView = new HistoryNaviForm(parentControl, accessor, historyManager);
					retType = historyView.GetType();
					return historyView;
				}
				else
				{
					if (nameOfObject == "RealtimeView")
					{
						// Only one real-time form exists at a time. The previous one is closed
						// before a new one is made.
						if (realTimeSignalsForm != null)
						{
							realTimeSignalsForm.Close();
							realTimeSignalsForm = null;
						}
						realTimeSignalsForm = new RealTimeSignalsForm(parentControl, accessor) { Visible = true };
					}
					else
						if (nameOfObject == "RunningMethod")
						{
							runningmethodForm = new TARunningMethodForm(parentControl, null, accessor) { Visible = true };
						}
						else
							if (nameOfObject == "NGExperimentForm")
							{
								NGExperimentForm experimentForm = null;
								// With two arguments a results form is built, but only for a
								// data-file accessor. Otherwise null is returned.
								if (arguments != null && arguments.Length > 1)
								{
                                    //We now support to display result form
									iiAccessor dataFileAccessor = arguments[0] as iiAccessor;
									ResultsFile resultsFile = arguments[1] as ResultsFile;

									if (dataFileAccessor != null && dataFileAccessor.IsDataFileAccessor())
									{
										experimentForm = new NGExperimentForm(parentControl, dataFileAccessor, resultsFile, typeof(SampleInfoForm));
									}
								}
								else
								{
									experimentForm = new NGExperimentForm(parentControl, accessor, null, typeof(SampleInfoForm));
								}
								if (experimentForm == null) return null;
								retType = experimentForm.GetType();
								return experimentForm;
							}
				}

			return null;
		}

		/// <summary>
		/// Handles the procedure and view changed for this instrument
		/// and will take care of redirecting certain views to the
		/// correct instances of themselves (i.e. correct views for the
		/// correct instance).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sequenceViewForm_ProcFormChanged(object sender, GUIDChangedEventArgs e)
		{
			iiAccessor accessor = sender as iiAccessor;

			// handle running/incomplete tabs only
			var docViewApp = MainApp.App as IDocViewApp;
			// ExperimentQueue and IncompleteView both use the running-queue document. Any other
			// sequence uses the design document.
			if (docViewApp != null && runningTableDoc != null && e.currentGuid == "ExperimentQueue")
			{
				if (docViewApp.ActiveDoc is ThermalTableDoc) docViewApp.ActiveDoc = runningTableDoc;
				ThermalTableTab tableTab = runningTableDoc.ActivePhysicalView as ThermalTableTab;
				if (tableTab != null)
				{
					accessor.LinkedTableView = tableTab.ViewObject as TATableViewForm;
				}
                // Rows are reloaded only when the linked view shows a different sequence.
                if (accessor.LinkedTableView != null && accessor.LinkedTableView.SequenceGuid != e.currentGuid)
                {
                    accessor.LinkedTableView.SequenceGuid = e.currentGuid;
                    accessor.LinkedTableView.UpdateDataRows( iiAccessor.GetObjectProperty("UltraGrid1", accessor.LinkedTableView), accessor.procedureGUIDs);
                }

				Control oControl = iiAccessor.FindDocumentWindow(runningTableDoc) as Control;
				if (oControl != null)
				{
					oControl.Text = Resources.RunningQueue;
				}
			}
			else
				if (docViewApp != null && runningTableDoc != null && e.currentGuid == "IncompleteView")
				{
				if (docViewApp.ActiveDoc is ThermalTableDoc) docViewApp.ActiveDoc = runningTableDoc;
				ThermalTableTab tableTab = runningTableDoc.ActivePhysicalView as ThermalTableTab;
				if (tableTab != null)
				{
					accessor.LinkedTableView = tableTab.ViewObject as TATableViewForm;
				}
                if (accessor.LinkedTableView != null && accessor.LinkedTableView.SequenceGuid != e.currentGuid)
                {
                    accessor.LinkedTableView.SequenceGuid = e.currentGuid;
                    accessor.LinkedTableView.UpdateDataRows(iiAccessor.GetObjectProperty("UltraGrid1", accessor.LinkedTableView), accessor.procedureGUIDs);
                }

				Control oControl = iiAccessor.FindDocumentWindow(runningTableDoc) as Control;
				if (oControl != null)
				{
					oControl.Text = Resources.Incomplete;
				}
			}
			else // other views
				if (docViewApp != null && designTableDoc != null)
				{
				if (docViewApp.ActiveDoc is ThermalTableDoc) docViewApp.ActiveDoc = designTableDoc;
				ThermalTableTab tableTab = designTableDoc.ActivePhysicalView as ThermalTableTab;
				if (tableTab != null)
				{
					accessor.LinkedTableView = tableTab.ViewObject  as TATableViewForm;
				}
                if (accessor.LinkedTableView != null && accessor.LinkedTableView.SequenceGuid != e.currentGuid)
                {
                    accessor.LinkedTableView.SequenceGuid = e.currentGuid;
                    accessor.LinkedTableView.UpdateDataRows(iiAccessor.GetObjectProperty("UltraGrid1", accessor.LinkedTableView), accessor.procedureGUIDs);
                }
			}

			// other Windows Forms having presentation change abilities
			if (runDoc != null)
			{
				Control oControl = iiAccessor.FindDocumentWindow(runDoc) as Control;
				if (oControl != null)
				{
					var strQueue = Resources.Run;
					// Run tab title: data file, design, or instrument. An instrument accessor is
					// labelled queued for ExperimentQueue and incomplete otherwise.
					if (accessor.IsDataFileAccessor()) strQueue = Resources.StringFileRun;
					else if ( accessor.IsDesignAccessor() ) strQueue = Resources.StringDesignRun;
					else if ( accessor.IsInstAccessor() ) strQueue = ( e.currentGuid == "ExperimentQueue" ) ? Resources.StringQueuedRun : Resources.StringIncomeleteRun;
					oControl.Text = strQueue;
				}
			}

			//For updating the given accessor
			var form = Application.OpenForms[@"NGExperimentForm"] as NGExperimentForm;
			if (form != null)
			{
				form.Accessor = accessor;
			}

			iiAccessor.ShowHideProcedureToolbarButtons(sequenceViewForm, e.currentGuid);
			// this one is for tweaking toolbars
			if (runningTableDoc != null && (e.currentGuid == "IncompleteView" || e.currentGuid == "ExperimentQueue"))
			{
				ThermalTableTab tableTab = runningTableDoc.ActivePhysicalView as ThermalTableTab;
				if (tableTab != null)
				{
					iiAccessor.ShowHideProcedureToolbarButtons(tableTab.ViewObject as TATableViewForm, e.currentGuid);
				}
			}
			else
				if (designTableDoc != null)
				{
				ThermalTableTab tableTab = designTableDoc.ActivePhysicalView as ThermalTableTab;
				if (tableTab != null)
				{
					iiAccessor.ShowHideProcedureToolbarButtons(tableTab.ViewObject as TATableViewForm, e.currentGuid);
				}
			}
			TASequenceViewForm.UpdateProcedureListRunImages(e.currentGuid);
		}
		#endregion // Window/Form handling

		#region general object meta handling
		/// <summary>
		/// Provides a UI the ability to get/set property information on an object directly,
		/// without knowing about the direct names of those objects of property methods.
		/// </summary>
		/// <param name="obj">Object to query property 'manually'(hard-coded)</param>
		/// <param name="objType">type of the object (i.e., typeof)</param>
		/// <param name="propertyName">property to access</param>
		/// <param name="propertyType">type or null if handled</param>
		/// <returns>null if this instrument does not handle the object/property, </returns>
		public override object GetObjectProperty(object obj, Type objType, string propertyName, out Type propertyType)
		{
			propertyType = null;

			// The type must match exactly, so a subclass of objType is rejected.
			if (obj.GetType() != objType)
				throw new ArgumentException(Resources.DSCInstrument_GetObjectProperty_object_is_not_the_type_as_specified_, "objType");

			if ( string.IsNullOrEmpty( propertyName ) )
				throw new ArgumentException( Resources.DSCInstrument_GetObjectProperty_No_property_name_is_specified_, "propertyName" );

			object o = iiAccessor.GetObjectProperty(propertyName, obj);
			if (o != null)
				propertyType = o.GetType();

			return o;
		}

		/// <summary>
		/// Query notifications from this database into a stream of records
		/// </summary>
		/// <param name="timeStart">time to start the search from, expressed in UTC</param>
		/// <param name="timeEnd">time to stop the search at, expressed in UTC</param>
		/// <param name="limit">max number of notifications to return, 0 for unlimited</param>
		/// <param name="filter">additional where clause to apply, optional</param>
		/// <returns>
		/// A stream of NotifyRecord objects that are the combined product behind querying
		/// all databases
		/// </returns>
		public override List<NotifyRecord> QueryNotificationsToStream(DateTime timeStart, DateTime timeEnd, int limit,
		                                                              string filter)
		{
			return accessor.QueryNotifications(ref timeStart, ref timeEnd, limit, filter);
		}
		#endregion// general object meta handling

		#region Panes Handling
		/// <summary>
		/// Returns the panes that this instrument may contain
		/// </summary>
		/// <returns>pane information with the tabnames and icons/filenames</returns>
		public override ReadOnlyCollection<PaneContents> GetPanes()
		{
			var paneHandle = new List<PaneContents> { new PaneContents(new DSCGeneral(accessor), "DSCGeneral", Resources.DSCGeneral, Resources.General16, Resources.General24) };
			// auto sampler
			if (accessor.IsAutoSamplerConnected)
			{
				paneHandle.Add( new PaneContents( new AutoSampler(accessor), "AutoSampler", Resources.AutoSampler, Resources.AutoSampler16, Resources.auto_24 ) );
			}
			var engine = this as IOwnerDrawInstrument;
			if (engine == null) throw new Exception(Resources.DSCInstrument_GetPanes_The_instance_is_not_a_thermal_instrument_type);
			Panel runningMethodPanel = new Panel { Dock = DockStyle.Fill };
			// RunningMethod is created through CreateInstrumentObject, which assigns
			// runningmethodForm as a side effect.
			engine.CreateInstrumentObject(runningMethodPanel, "RunningMethod", out _ , null);
			paneHandle.Add(new PaneContents(runningMethodPanel, "RunningMethod", Resources.RunningMethod, Resources.RunningMethodSmallImage, Resources.RunningMethodLargeImage));

			// also update the signals available for this instrument type
			accessor.GetStatusBlockFromInstrument(Startup);
            return
                new ReadOnlyCollection<PaneContents>(paneHandle);
        }

        /// <summary>
        /// Returns the list of tabs visible at the given instrument state.
        /// For example, Idle and Running may have different tabs but some tabs may
        /// remain.
        /// </summary>
        /// <returns>RealTimePanes structure containing key information</returns>
		public override RealTimePanes GetVisiblePanes()
		{
			var list = new List<string>();
			var profileName = InstrumentType + "RealTime";
			RealTimePanes rPanes;

			// Only IdlingSuccess counts as not running. Every other state uses the run-time
			// profile with RunningMethod first.
			if (RunState == RunState.IdlingSuccess)
			{
				list.Add("DSCGeneral");
                list.Add("AutoSampler");
				list.Add("CalibrationTable");
				rPanes = new RealTimePanes( list, profileName, "NotRunningVisiblePanes", "NotRunningActivePane");
			}
			else
			{
				list.Add("RunningMethod");
                list.Add("DSCGeneral");
                list.Add("AutoSampler");
                list.Add("CalibrationTable");
                profileName = InstrumentType + "RunTime";
				rPanes = new RealTimePanes( list, profileName, "RunningVisiblePanes", "RunningActivePane");
			}
			return rPanes;
		}
		#endregion

		#region ICalibrationFilesList
		/// <summary>
		/// Creates a new calibration files list panel.
		/// </summary>
		public override Panel CalibrationFilePanel
		{
			get { return new CalibrationsListPanel(calibrationManager); }
		}
		#endregion

		#region Instrument Variables

		/// <summary>
		/// Sets the preferred units for the instrument family
		/// </summary>
		/// <param name="preferences">IVariablePreferences</param>
		public override void SetInstrumentVariablePreferences(IVariablePreferences preferences)
		{
			CheckParameter.ForNull(preferences);
			// Time is shown in minutes for this instrument family.
			preferences["Time"] = "minutes";
        }

		/// <summary>
		/// Return the limits applicable to this instrument.
		/// </summary>
		public override ILimitsPool Limits
		{
			get { return new LimitsPool(); }
		}

		#endregion

		#region ProcedureScalarsCalculation
		/// <summary>
		/// Provides instrument instance a chance to alter the scalar value.
		/// </summary>
		/// <param name="scalarBucket">Scalar bucket.</param>
		/// <param name="scalarId">Scalar identifier</param>
		/// <param name="scalarIndex">Scalar index</param>
		public override void ProcedureScalarChanged(ScalarBucket scalarBucket, Guid scalarId, int scalarIndex)
		{

		}

		/// <summary>
		/// Handles the document loading in the file viewer.
		/// </summary>
        public override void OnFileLoaded(IResultsDoc document)
        {

        }
		#endregion
        /// <summary>
        /// Get the proper results exporter object to export data
        /// </summary>
        /// <returns></returns>
        public override IResultsXmlExporter GetResultsExporter()
        {
            return new DSCXmlExporter();
        }

        public override bool SupportsIUPACSchema
        {
            get { return true; }
        }

        #region InstStringVersion
        /// <summary>
        /// InstStringVersion- Used mainly for standards loading.
        /// </summary>
        public string InstStringVersion
        {
            get { return instStringVersion; }
            set { instStringVersion = value; }
        }
        #endregion

        #region Data Import

        public override List<Guid> AllowedVariablesForImport
        {
            get
            {
                return new List<Guid>
                {
                    VariableConstants.ExperimentTimeSeconds,
					VariableConstants.Temperature,
                    VariableConstants.HeatFlow,
                    ThermalVariableConstants.NormalizedHeatFlow,
                    ThermalVariableConstants.DirectHeatCapacity,
                    ThermalVariableConstants.NormalizedDirectHeatCapacity
                };
            }
        }

        public override ResultsFile CreateResultsFileForImport()
        {
            return new ResultsFileDataImport(InstrumentRange.Q, InstrumentType.DiscoveryDSC, (short)ProductEnum.DiscoveryDSC);
        }

        public override void SetProcedureAndRampTypeForImport(ResultsZone step, List<Guid> variables)
        {
			step.ProcedureType = ProcedureType.MeasureQuasistatic;
			step.RampType = (int)DscRampType.Normal;
        }
	    #endregion
		#region ExperimentToken

		/// <summary>
		/// Gets IExperimentTokensHelper
		/// </summary>
		/// <param name="resultsFile"></param>
		/// <returns></returns>
		public IExperimentTokensHelper GetExperimentTokensHelper(IResultsFile resultsFile)
		{
			return new DSCExperimentTokens(resultsFile);
		}
		#endregion ExperimentToken

		#region AutomationCommands
		/// <summary>
		/// Loads a sequence and runs it, provided the file has a valid sequence.
		/// This should be called within an environment of command line parameters,
		/// so that those options are already present, and can be used
		/// in shutting down after the run at the end, etc.
		/// </summary>
		/// <param name="fileName">filename string to load from</param>
		protected override void AutomationLoadAndRunSequence( string fileName )
		{
			// With no sequence, one is created so that sequenceGUIDs[0] exists for the load.
			if (accessor.sequenceGUIDs.Length == 0)
			{
				var interfaceObject = accessor.CreateTypedExperimentObject( "Sequence", new object[] { accessor.Startup.InstOffline, null } );
				accessor.AddSequence( interfaceObject );
			}
			// load the file's sequence
			accessor.refreshOfflineSequenceGuid();

			string[] loadedProceduresGuids = accessor.LoadFromASequenceFile( fileName, accessor.sequenceGUIDs[0], true );

			if (loadedProceduresGuids != null)
			{
				accessor.refreshOfflineProcedureGuid();

				if (accessor.procedureGUIDs != null && accessor.procedureGUIDs.Length > 0)
					accessor.SelectedProcedureGuid = accessor.procedureGUIDs[0];

				// Add calibration if not present in the currently selected sequence
				if (accessor.CurrentSequence != null)
				{
					iiAccessor.SetCalibrationSetInSequence(accessor.CurrentSequence, accessor);
					HandleCmd(new MenuItemWrapper("ControlStart"));
				}
			}
		}
		#endregion AutomationCommands
	}
}
