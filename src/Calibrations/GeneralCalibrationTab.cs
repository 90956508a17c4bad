/*
 * Shows the five calibrations the connected instrument uses and lets the user change them: TZero,
 * temperature, standard heat capacity, reversing heat capacity and cell constant, always in slot
 * order 0 to 4. On construction, and after a calibration set is saved, the tab asks the instrument
 * for its set's guids and resolves them to calibration data objects from history. It stores those
 * objects in static fields, then refreshes one DSCCalInfoForm per slot. The "use all latest" check
 * box sends a new guid set to the instrument and checks the reply against what was sent. Data and
 * views are static, so all instances of the tab share them, and StoreInstCalibrationSet must run
 * before UpdateCalibrationSet.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.ComponentModel;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.XmlRpc.BaseInterface;

using CalroVex.PublicInterfaces.General.Drivers;
using CalroVex.Utils;
using CalroVex.CommonUI.InstCalChecker;
using CalroVex.ThermalGeneralUI;

using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.XmlRpc;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	/// <summary>
	/// Summary description for GeneralCalibrationTab
	/// </summary>
	public partial class GeneralCalibrationTab : PrintableDocTabFromStringBase
	{
        private enum TemperatureSystemsCalibrationSection
        {
            Unknown = -1,
            UHPZeroHeatFlow,
            AutoAsphalt,
        };

        private readonly GeneralCalibrationViewSettings viewSettings;

        /// <summary>
        /// Set only while setSetAllCheckboxState changes chkUseAllLatest, so the CheckedChanged
        /// handler ignores that change and sends nothing to the instrument.
        /// </summary>
        static bool block = false;
        /// <summary>
        /// Calibration data objects of the instrument's set, in slot order; a slot is null when
        /// nothing is set or nothing was found in history.
        /// </summary>
        static object[] instCalSet;
        /// <summary>
        /// Parallel to instCalSet: true where the instrument reported that slot as following the
        /// latest calibration rather than a fixed guid.
        /// </summary>
        static bool[] useLatest;
        /// <summary>
        /// One view per slot, created by the first UpdateCalibrationSet and then shared by every
        /// tab instance; DisposeForm clears them so the next tab builds new ones.
        /// </summary>
        internal static DSCCalInfoForm tzeroView = null;
        static DSCCalInfoForm tempView = null;
        static DSCCalInfoForm stdHCView = null;
        static DSCCalInfoForm revHCView = null;
        static DSCCalInfoForm kcellView = null;
        /// <summary>
        /// Null when no instrument accessor is available; the constructor and the newCalSetSaved
        /// handler then skip loading, and the offline label stays on the panel.
        /// </summary>
        readonly iiAccessor accessor;

        public GeneralCalibrationTab(IAppDoc doc, IAppViewSettings settings)
            : base(doc, settings)
        {
            // AutoExpend is static, so setting it here affects every instance.
            AutoExpend = true;
            Title = CalroVex.ThermalResources.Properties.Resources.CalibrationTabName; 

            viewSettings = settings as GeneralCalibrationViewSettings;
            if (viewSettings != null)
                viewSettings.ConnectView(this);            

            InitializeComponent();

            // Reparents the check box onto the header control, and BringToFront keeps it drawn
            // above the header's own controls.
            chkUseAllLatest.Parent = triosHeaderControl1;
            chkUseAllLatest.BringToFront();

            accessor = iiAccessor.GetInstAccessor(null);
            if (accessor != null)
            {
                pnlLayout.Controls.Remove(lblOfflineMessage);
                // Loading must come first, because UpdateCalibrationSet reads instCalSet and
                // useLatest by slot index.
                StoreInstCalibrationSet(GetCalibrationSetFromInstrument(accessor.Startup));

                UpdateCalibrationSet(accessor, pnlLayout);
                ShowOrHideSections();
            }

            // Handlers are wired even without an accessor; SpecialDispose removes them.
            ConnectEvents();

            VisibleChanged += GeneralCalibrationTab_VisibleChanged;
        }

        /// <summary>
        /// Copies column 0 of the two-column result into instCalSet and derives useLatest from
        /// column 1. For example, a row {tzeroData, "Common.Strings.CalGuidLatest"} gives true,
        /// while a row whose second column is null gives false. Both arrays are replaced, so their
        /// length follows the row count.
        /// </summary>
        [Localizable(false)]
        static void StoreInstCalibrationSet(object[,] objs)
        {            
            instCalSet = new object[objs.GetLength(0)];
            useLatest = new bool[objs.GetLength(0)];
            for (int ndx = 0; ndx < objs.GetLength(0); ndx++)
            {
                instCalSet[ndx] = objs[ndx, 0];

                if (objs[ndx, 0] != null)
                {
                    dbBaseTCalData objWithGuid = objs[ndx, 0] as dbBaseTCalData;

                    if (objWithGuid != null)
                    {
                        InstCalSetGuids[ndx] = objWithGuid.calibrationGuid;
                    }
                        
                }

                useLatest[ndx] = objs[ndx, 1] != null && (!string.IsNullOrEmpty(objs[ndx, 1] as string)) && objs[ndx, 1] as string == "Common.Strings.CalGuidLatest";
            }
        }

        #region getters and setter
        public static bool[] UseLatest
        {
            get { return useLatest; }
        }
        public static object[] InstCalSet
        {
            get { return instCalSet; }
            set { instCalSet = value; }
        }

        /// <summary>
        /// Builds a new array on every read. Each slot holds its calibrationGuid, or the "None"
        /// marker when the slot holds no dbBaseTCalData. If nothing has been stored yet, the result
        /// is an empty array.
        /// </summary>
        [Localizable(false)]
        public static string[] InstCalSetGuids
        {
            get 
            {
                if (instCalSet == null)
                    return new string[0];

                string[] res = new string[instCalSet.Length];
                for (int ndx = 0; ndx < res.Length; ndx++)
                {
                    if (instCalSet[ndx] is dbBaseTCalData)
                        res[ndx] = (instCalSet[ndx] as dbBaseTCalData).calibrationGuid;
                    else
                        res[ndx] = "Common.Strings.CalGuidNone";
                }
                return res;
            }           
        }

        public static bool AutoExpend { get; set; }

        #endregion

        #region static public methods
        /// <summary>
        /// Reads all calibration objects in history for the serial. For each slot it picks the
        /// first object whose runtime type is exactly that slot's type, so subclasses do not match,
        /// and leaves null where none exists.
        /// </summary>
        public static object[] getLatestCalSetsFromDatabase(string instSerial)
        {
            object[] objs = CalibrationAccessor.GetCalibrationSetObjectsFromHistory(instSerial,
                ""
                , true);
            
            // Slot order here matches getCalTypeByInstReturnedGuidArray and GetSelectedSetGuids.
            object[] res = new object[5];
            res[0] = getTypedObject(objs, typeof(dbTZeroCalData));
            res[1] = getTypedObject(objs, typeof(dbTempCalData));
            res[2] = getTypedObject(objs, typeof(dbStdHCCalData));
            res[3] = getTypedObject(objs, typeof(dbRevHCCalData));
            res[4] = getTypedObject(objs, typeof(dbKCellCalData));


            return res;

        }

        /// <summary>
        /// Maps a slot index to its calibration type name in the shared slot order; any index
        /// outside 0 to 4 throws NotSupportedException.
        /// </summary>
        static string getCalTypeByInstReturnedGuidArray(int ndx)
        {
            if (ndx == 0)
                return "DSC.CalibrationTypes.TZero";
            else if (ndx == 1)
                return "DSC.CalibrationTypes.Temperature";
            else if (ndx == 2)
                return "DSC.CalibrationTypes.StdHeatCapacity";
            else if (ndx == 3)
                return "DSC.ModulatedTypes.RevHeatCapacity";
            else if (ndx == 4)
                return "DSC.CalibrationTypes.KCell";
            else
                throw new NotSupportedException(CalroVex.ThermalResources.Properties.Resources.GeneralCalibrationTab_getCalTypeByInstReturnedGuidArray_New_calibration_type_is_not_yet_supported_);
        }

        /// <summary>
        /// Asks the instrument for its current guid set and resolves it to data objects; the rows
        /// are shaped for StoreInstCalibrationSet.
        /// </summary>
        public static object[,] GetCalibrationSetFromInstrument(InstStartupInfo startup)
        {
            string[] resultSetGuids = CalibrationAccessor.GetCalibrationSetFromInstrument();            
            return GetCalDataObjsFromReturnedInstrumenCalSetGuids(startup, resultSetGuids);
        }

        /// <summary>
        /// Returns one row per guid: column 0 holds the data object, and column 1 holds the
        /// "Latest" marker when that slot follows the latest calibration, else null. Slot 0 (TZero)
        /// governs the rest: if its guid is empty or "None", or its object is not a dbBaseTCalData,
        /// every row stays null. Otherwise the other four slots are resolved against that TZero's
        /// tzeroguid. Whenever slot 0 is set, at least five guids are expected.
        /// </summary>
        [Localizable(false)]
        private static object[,] GetCalDataObjsFromReturnedInstrumenCalSetGuids(InstStartupInfo startup,string[] setGuids)
        {
            object[,] res = new object[setGuids.Length, 2];
            int ndx = 0;
            // An empty or "None" TZero returns an all-null result, and the later slots are never
            // read.
            if (string.IsNullOrEmpty(setGuids[ndx]) || setGuids[ndx] == "Common.Strings.CalGuidNone")
                return res;
            else
            {
                if (setGuids[ndx] == "Common.Strings.CalGuidLatest")
                {
                    string tzLatestGuid = CalibrationAccessor.GetLatestTZeroGuid(startup.InstSerial);
                    res[ndx, 0] = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, tzLatestGuid);
                    res[ndx, 1] = "Common.Strings.CalGuidLatest";
                }
                else
                    res[ndx, 0] = GetCalDataObjByGuidFromInst(startup, setGuids[ndx], ndx,"");



                dbBaseTCalData commonobj = res[ndx, 0] as dbBaseTCalData;
                if (commonobj != null)
                {
                    #region get the tzero
                    // The linked guid comes from the TZero object and ties each of the other four
                    // slots to that TZero.
                    string linkedTZeroGuid = res[ndx, 0] == null ? "" : commonobj.tzeroguid;
                    #endregion
                    #region get the transition
                    ndx = 1;
                    // There is no else here, so an empty or "None" guid falls through to the last
                    // branch, where GetCalDataObjByGuidFromInst also returns null and the slot
                    // ends null.
                    if (string.IsNullOrEmpty(setGuids[ndx]) || setGuids[ndx] == "Common.Strings.CalGuidNone")
                        res[ndx, 0] = null;
                   
                    if (setGuids[ndx] == "Common.Strings.CalGuidLatest")
                    {
                        // For a "Latest" slot, the guid is the newest calibration of this type
                        // linked to the TZero, as reported by CalibrationAccessor.
                        string tempLatestGuid = CalibrationAccessor.GetLatestTZeroLinkedCalGuid(startup.InstSerial, "DSC.CalibrationTypes.Temperature", linkedTZeroGuid);
                        res[ndx, 0] = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, tempLatestGuid);
                        res[ndx, 1] = "Common.Strings.CalGuidLatest";
                    }
                    else
                        res[ndx, 0] = GetCalDataObjByGuidFromInst(startup, setGuids[ndx], ndx, linkedTZeroGuid);
                    #endregion
                    #region StdHeat
                    ndx = 2;
                    if (string.IsNullOrEmpty(setGuids[ndx]) || setGuids[ndx] == "Common.Strings.CalGuidNone")
                        res[ndx, 0] = null;
                    
                    if (setGuids[ndx] == "Common.Strings.CalGuidLatest")
                    {
                        string StdHeatLatestGuid = CalibrationAccessor.GetLatestTZeroLinkedCalGuid(startup.InstSerial, "DSC.CalibrationTypes.StdHeatCapacity", linkedTZeroGuid);
                        res[ndx, 0] = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, StdHeatLatestGuid);
                        res[ndx, 1] = "Common.Strings.CalGuidLatest";
                    }
                    else
                        res[ndx, 0] = GetCalDataObjByGuidFromInst(startup, setGuids[ndx], ndx, linkedTZeroGuid);
                    #endregion
                    #region modDSC heat
                    ndx = 3;
                    if (string.IsNullOrEmpty(setGuids[ndx]) || setGuids[ndx] == "Common.Strings.CalGuidNone")
                        res[ndx, 0] = null;
                    if (setGuids[ndx] == "Common.Strings.CalGuidLatest")
                    {
                        string revHFLatestGuid = CalibrationAccessor.GetLatestTZeroLinkedCalGuid(startup.InstSerial, "DSC.ModulatedTypes.RevHeatCapacity", linkedTZeroGuid);
                        res[ndx, 0] = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, revHFLatestGuid);
                        res[ndx, 1] = "Common.Strings.CalGuidLatest";
                    }
                    else
                        res[ndx, 0] = GetCalDataObjByGuidFromInst(startup, setGuids[ndx], ndx, linkedTZeroGuid);
                    #endregion
                    #region kcell
                    ndx = 4;
                    if (string.IsNullOrEmpty(setGuids[ndx]) || setGuids[ndx] == "Common.Strings.CalGuidNone")
                        res[ndx, 0] = null;
                    
                    if (setGuids[ndx] == "Common.Strings.CalGuidLatest")
                    {
                        string kcellLatestGuid = CalibrationAccessor.GetLatestTZeroLinkedCalGuid(startup.InstSerial, "DSC.CalibrationTypes.KCell", linkedTZeroGuid);
                        res[ndx, 0] = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, kcellLatestGuid);
                        res[ndx, 1] = "Common.Strings.CalGuidLatest";
                    }
                    else
                        res[ndx, 0] = GetCalDataObjByGuidFromInst(startup, setGuids[ndx], ndx, linkedTZeroGuid);
                    #endregion
 
                }

                return res;
            }
        }

        /// <summary>
        /// Returns null for an empty or "None" guid. For "Latest" it lists calibrations of the
        /// slot's type linked to the given TZero guid and loads the guid in the first row, or
        /// returns null when the list is empty. Any other guid is loaded from history as given.
        /// </summary>
        static object GetCalDataObjByGuidFromInst(InstStartupInfo startup, [Localizable(false)]string guidIn,int ndx,string linkedTZeroGuid)
        {
            if (string.IsNullOrEmpty(guidIn) || guidIn == "Common.Strings.CalGuidNone")
                return null;

            object obj;
            if (guidIn == "Common.Strings.CalGuidLatest")
            {
                string[,] entries = CalibrationAccessor.GetCalibrationGuidsByType(startup.InstSerial, getCalTypeByInstReturnedGuidArray(ndx), linkedTZeroGuid);
                if (entries == null || entries.GetLength(0) == 0)
                    return null;

                obj = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, entries[0, 0]);
            }
            else
                obj = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, guidIn);

            return obj;
        }


        /// <summary>
        /// Sends the guid set to the instrument. When exactly five guids come back, it stores the
        /// resolved set and refreshes the views before returning the instrument's guids. Any other
        /// reply, including null, throws TAXmlRpcException.
        /// </summary>
        public static string[] SetClibrationSettoInstrument(iiAccessor accessor,string[] calSetGuids,Panel pnlLayout)
        {
            string[] resultSetGuids = CalibrationAccessor.SetCalibrationSetToInstrument(calSetGuids);

            if (resultSetGuids != null && resultSetGuids.Length == 5)
            {
                StoreInstCalibrationSet(GetCalDataObjsFromReturnedInstrumenCalSetGuids(accessor.Startup, resultSetGuids));
                UpdateCalibrationSet(accessor, pnlLayout);
                return resultSetGuids;
            }
            else
                throw new TAXmlRpcException(CalroVex.ThermalResources.Properties.Resources.GeneralCalibrationTab_SetClibrationSettoInstrument_Cannot_set_calibration_set_to_the_instrument_);
        }


        /// <summary>
        /// Requires StoreInstCalibrationSet to have run, since it reads instCalSet and useLatest at
        /// indexes 0 to 4. Each slot's view is built on the first call and updated on later ones. A
        /// slot with no data shows a placeholder object built with the "None" marker.
        /// </summary>
        public static void UpdateCalibrationSet(iiAccessor accessor,Panel pnlLayout)
        {

            dbTZeroCalData objTZero = getTypedObject(instCalSet, typeof(dbTZeroCalData)) as dbTZeroCalData ?? new dbTZeroCalData("Common.Strings.CalGuidNone");
            if (tzeroView == null)
                 tzeroView = new DSCCalInfoForm(objTZero, accessor, pnlLayout);
            else             
                tzeroView.UpdateView(objTZero);
            
            // Each view's "use latest" flag follows the instrument's set (useLatest, in slot order).
            tzeroView.chkUseLatest.Checked = useLatest[0];
            dbKCellCalData kcell = getTypedObject(instCalSet, typeof(dbKCellCalData)) as dbKCellCalData ?? new dbKCellCalData("Common.Strings.CalGuidNone");
            if (kcellView == null)
                kcellView = new DSCCalInfoForm(kcell, accessor, pnlLayout);
            else
                kcellView.UpdateView(kcell);

            kcellView.chkUseLatest.Checked = useLatest[4];

            dbTempCalData temp = getTypedObject(instCalSet, typeof(dbTempCalData)) as dbTempCalData ?? new dbTempCalData("Common.Strings.CalGuidNone");
            if (tempView == null)
                tempView = new DSCCalInfoForm(temp, accessor, pnlLayout);
            else
                tempView.UpdateView(temp);

            tempView.chkUseLatest.Checked = useLatest[1];

            dbStdHCCalData std = getTypedObject(instCalSet, typeof(dbStdHCCalData)) as dbStdHCCalData ?? new dbStdHCCalData("Common.Strings.CalGuidNone");
            if (stdHCView == null)
                stdHCView = new DSCCalInfoForm(std, accessor, pnlLayout);
            else
                stdHCView.UpdateView(std);

            stdHCView.chkUseLatest.Checked = useLatest[2];

            dbRevHCCalData rev = getTypedObject(instCalSet, typeof(dbRevHCCalData)) as dbRevHCCalData ?? new dbRevHCCalData("Common.Strings.CalGuidNone");
            if (revHCView == null)
                revHCView = new DSCCalInfoForm(rev, accessor, pnlLayout);
            else
                revHCView.UpdateView(rev);

            revHCView.chkUseLatest.Checked = useLatest[3];

            // The all-latest box is synced only when the TZero view's parentCtrl sits directly in
            // a GeneralCalibrationTab.
            GeneralCalibrationTab parentTab = tzeroView.parentCtrl.Parent as GeneralCalibrationTab;
            if (parentTab != null)
            {
                setSetAllCheckboxState(parentTab.chkUseAllLatest);
            }
        }

        /// <summary>
        /// Sets the three-state box from how many slots follow the latest. All five gives Checked,
        /// none gives Unchecked, and anything between, say 3 of 5, gives Indeterminate. An empty
        /// useLatest counts as all and gives Checked.
        /// </summary>
        public static void setSetAllCheckboxState(CheckBox ck)
        {
            
           

            //calculate all postive entry
            int latestCount = 0;

            for (int ndx = 0; ndx < useLatest.Length; ndx++)
            {
                if (useLatest[ndx])
                    latestCount++;
            }
            // The block flag stops the CheckedChanged handler from treating this programmatic
            // change as a user request.
            block = true;
            ck.CheckState = latestCount == useLatest.Length ? CheckState.Checked
                : latestCount == 0 ? CheckState.Unchecked : CheckState.Indeterminate;
            block = false;
        }

        #endregion

        /// <summary>
        /// When the tab becomes visible, records its document's file name as the active calibration
        /// document.
        /// </summary>
        private void GeneralCalibrationTab_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                DocTabBase tab = sender as DocTabBase;
                if (tab != null)
                {
                    ThermalCalibrationBaseDoc.ActiveDocumentName = tab.Doc.FileName;
                }
            }
        }


        /// <summary>
        /// Fills the resource template's placeholders with instrument details, the current date and
        /// time, and one text block per slot. A slot whose view or data is missing becomes an empty
        /// string, and each present block ends with a newline.
        /// </summary>
        [Localizable(false)]
        protected override string PrintString
        {
            get
            {
                string tzeroStr = "";
                string cellStr = "";
                string transStr = "";
                string stdHeat = "";
                string mdHeat = "";
                if (tzeroView != null && tzeroView.DataObject != null)
                    tzeroStr = tzeroView.DataObject?.ToString()+"\n";
                if (tempView != null && tempView.DataObject != null)
                    transStr = tempView.DataObject?.ToString()+"\n";
                if (stdHCView != null && stdHCView.DataObject != null)
                    stdHeat = stdHCView.DataObject?.ToString()+"\n";
                if (revHCView != null && revHCView.DataObject != null)
                    mdHeat = revHCView.DataObject?.ToString()+"\n";
                if (kcellView != null && kcellView.DataObject != null)
                    cellStr = kcellView.DataObject?.ToString()+"\n";
                // The resource holds literal backslash-n and backslash-t sequences, which become
                // real newline and tab characters.
                string header = CalroVex.ThermalResources.Properties.Resources.GlobalCalibrationHeader.Replace("\\n", "\n").Replace("\\t", "\t");

                IHasInstrument host = CalroVex.Utils.MainApp.App as IHasInstrument;
                // The instrument placeholders stay unreplaced unless the app's instrument is a
                // DSCInstrument.
                if (host != null)
                {
                    DSCInstrument inst = host.Instrument as DSCInstrument;
                    if (inst != null)
                    {
                        header = header.Replace("<INAME>", inst.NameOnly);
                        header = header.Replace("<IIP>", inst.IPAddress.ToString());
                        header = header.Replace("<ISERIAL>", inst.SerialNumber);
                    }

                }

                // Full weekday and month names, then a tab and a 12-hour time with AM/PM,
                // formatted in the current culture.
                header = header.Replace("<DATE>", DateTime.Now.ToString("dddd, MMMM dd, yyyy\thh:mm tt"));
                header = header.Replace("<T0SET>", tzeroStr);
                header = header.Replace("<CELLSET>", cellStr);
                header = header.Replace("<TEMPSET>", transStr);
                header = header.Replace("<STDHEAT>", stdHeat);
                header = header.Replace("<MDSCHEAT>", mdHeat);

                return header;
            }
        }

 

        /// <summary>
        /// Linear search for the first element whose runtime type equals requestedType exactly;
        /// null elements are skipped, and a null array returns null.
        /// </summary>
        static object getTypedObject(object[] objArray, Type requestedType)
        {
            if (objArray == null)
                return null;

            for (int ndx = 0; ndx < objArray.Length; ndx++)
            {
                if (objArray[ndx] == null) continue;
                if(objArray[ndx].GetType() == requestedType)
                    return objArray[ndx];
            }

            return null;
        }

        void VariablePreferences_PreferenceChanged(object sender, VariablePreferenceEventArgs e)
        {
            RefreshPageValues();
        }

        private void RefreshPageValues()
        {
        }
       
        /// <summary>
        /// newCalSetSaved is subscribed through the CalibrationAccessor type, so it holds this tab
        /// until DisconnectEvents removes the handler.
        /// </summary>
        private void ConnectEvents()
        {
            IHasInstrument host = MainApp.App as IHasInstrument;

            if (host != null)
            {
                host.Instrument.RunStateChanged += new EventHandler<RunStateEventArgs>(Instrument_RunStateChanged);
            }
            CalibrationAccessor.newCalSetSaved += new CalibrationAccessor.NewCalSetSaved(CalibrationAccessor_newCalSetSaved);
        }

        /// <summary>
        /// Reloads the instrument's set and refreshes the views whenever a calibration set is
        /// saved, with the same steps and order as the constructor.
        /// </summary>
        void CalibrationAccessor_newCalSetSaved(object sender, EventArgs e)
        {
            if (accessor != null)
            {
                pnlLayout.Controls.Remove(lblOfflineMessage);
                StoreInstCalibrationSet(GetCalibrationSetFromInstrument(accessor.Startup));

                UpdateCalibrationSet(accessor, pnlLayout);
                ShowOrHideSections();
            }
        }

        private void DisconnectEvents()
        {
            IHasInstrument host = MainApp.App as IHasInstrument;

            if (host != null)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method.
                host.Instrument.RunStateChanged -= new EventHandler<RunStateEventArgs>(Instrument_RunStateChanged);
            }
            CalibrationAccessor.newCalSetSaved -= new CalibrationAccessor.NewCalSetSaved(CalibrationAccessor_newCalSetSaved);
        }

        public static IAppViewSettings CreateDefaultViewSettings()
        {
            return new GeneralCalibrationViewSettings();
        }

        public override void RefreshFromSettings()
        {
        }

      
        private void ShowOrHideSections()
        {
        }

 
        /// <summary>
        /// Run-state events may arrive off the UI thread; BeginInvoke posts the update to the
        /// control's thread without waiting for it.
        /// </summary>
        private void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
            }
            else
            {
                OnRunStateChanged();
            }
        }

        private void OnRunStateChanged()
        {
            // The all-latest box is usable only while the instrument is idle, and each view then
            // updates its own Apply and Cancel buttons.
            chkUseAllLatest.Enabled = accessor.Startup.InstrumentState == ProcedureState.Idle;
            tzeroView.UpdateApplyCancelButtons();
            kcellView.UpdateApplyCancelButtons();
            tempView.UpdateApplyCancelButtons();
            stdHCView.UpdateApplyCancelButtons();
            revHCView.UpdateApplyCancelButtons();
        }

        private void GeneralCalibrationTab_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
               
            }
        }
        private void GeneralCalibrationTab_Resize(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Checking the box sends "Latest" for all five slots. Unchecking first clears every view's
        /// own use-latest box, so GetSelectedSetGuids then yields each view's selected guid, or
        /// "None". The reply is compared with the request. A mismatch logs a critical notification
        /// with the location IfObjectValueEqual reports and shows a warning box.
        /// </summary>
        private void chkUseAllLatest_CheckedChanged(object sender, EventArgs e)
        {
            if (!block)
            {
                //single check box is used
                string[] setGuids = new string[5];
                CheckBox checkBox = sender as CheckBox;

                if (checkBox != null && checkBox.Checked)
                {
                    setGuids[0] = "Common.Strings.CalGuidLatest";
                    setGuids[1] = "Common.Strings.CalGuidLatest";
                    setGuids[2] = "Common.Strings.CalGuidLatest";
                    setGuids[3] = "Common.Strings.CalGuidLatest";
                    setGuids[4] = "Common.Strings.CalGuidLatest";
                }
                else
                {
                    tzeroView.chkUseLatest.Checked = false;
                    tempView.chkUseLatest.Checked = false;
                    stdHCView.chkUseLatest.Checked = false;
                    revHCView.chkUseLatest.Checked = false;
                    kcellView.chkUseLatest.Checked = false;

                    setGuids = GetSelectedSetGuids();
                }

                Cursor = Cursors.WaitCursor;
                // Layout is suspended while the views refresh on pnlLayout, and resumed after the
                // result has been checked.
                pnlLayout.SuspendLayout();

                string errorLoc;
                string[] returnedguids;
                // A failed apply throws from here; it is reported below as a set the instrument
                // did not echo.
                try
                {
                    returnedguids = SetClibrationSettoInstrument(accessor, setGuids, pnlLayout);
                }
                catch (TAXmlRpcException)
                {
                    returnedguids = null;
                }
                // A null reply from the catch never equals the five requested guids, so it takes
                // the failure path.
                if (!CalroVex.XmlRpc.BaseInterface.Helpers.IfObjectValueEqual(setGuids, returnedguids, out errorLoc))
                {
                    string errString = CalroVex.ThermalResources.Properties.Resources.CalibrationNotSetCorrectly + CalroVex.ThermalResources.Properties.Resources.GeneralCalibrationTab_chkUseAllLatest_CheckedChanged_ + errorLoc;
                    MainAppNotify.NotifyNoDialog(
                                        PublicInterfaces.Utils.Enums.NotificationLevel.Critical,
                                        2508,
                                        errString,
                                        null,
                                        false);

                    TAMessageBox.Show(MainApp.App.MainForm,
               CalroVex.ThermalResources.Properties.Resources.FailedToSetCalibrationTitle,
               CalroVex.ThermalResources.Properties.Resources.CalibrationNotSetCorrectly,
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);


                }

                pnlLayout.ResumeLayout();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the guid set from the views in slot order: "Latest" when a view's box is checked,
        /// else its selected guid, else "None". All five views must already exist.
        /// </summary>
        [Localizable(false)]
        public static string[] GetSelectedSetGuids()
        {
            string[] setGuids = new string[5];

            if (tzeroView.chkUseLatest.Checked) setGuids[0] = "Common.Strings.CalGuidLatest";
            else setGuids[0] = !string.IsNullOrEmpty(tzeroView.SelectedCalGuid) ? tzeroView.SelectedCalGuid : "Common.Strings.CalGuidNone";

            if (tempView.chkUseLatest.Checked) setGuids[1] = "Common.Strings.CalGuidLatest";
            else setGuids[1] = !string.IsNullOrEmpty(tempView.SelectedCalGuid) ? tempView.SelectedCalGuid : "Common.Strings.CalGuidNone";

            if (stdHCView.chkUseLatest.Checked) setGuids[2] = "Common.Strings.CalGuidLatest";
            else setGuids[2] = !string.IsNullOrEmpty(stdHCView.SelectedCalGuid) ? stdHCView.SelectedCalGuid : "Common.Strings.CalGuidNone";

            if (revHCView.chkUseLatest.Checked) setGuids[3] = "Common.Strings.CalGuidLatest";
            else setGuids[3] = !string.IsNullOrEmpty(revHCView.SelectedCalGuid) ? revHCView.SelectedCalGuid : "Common.Strings.CalGuidNone";

            if (kcellView.chkUseLatest.Checked) setGuids[4] = "Common.Strings.CalGuidLatest";
            else setGuids[4] = !string.IsNullOrEmpty(kcellView.SelectedCalGuid) ? kcellView.SelectedCalGuid : "Common.Strings.CalGuidNone";

            return setGuids;
        }

        /// <summary>
        /// Do any cleanup you want to do in the Dispose method here.
        /// </summary>
        /// <param name="disposing"></param>
        public void SpecialDispose(bool disposing)
        {
            if (disposing)
            {
                DisposeForm();
                DisconnectEvents();
                // viewSettings is null when the constructor was given settings that are not
                // GeneralCalibrationViewSettings.
                viewSettings?.DisconnectView();
            }
        }

        /// <summary>
        /// Add any additional forms, controls, objects that need to be diposed
        /// here.
        /// </summary>
        private void DisposeForm()
        {
            // Clears the shared static views, so the next tab's UpdateCalibrationSet creates new
            // views on its own panel instead of updating ones on this disposed panel.
            tzeroView = tempView = stdHCView = revHCView = kcellView = null;
        }

        #region Main Menu handler, tool bar handlers         
        /// <summary>
        /// Turns on the File Print command for this tab; every other command goes to the base
        /// class.
        /// </summary>
        public override bool TweakMenuItem(MenuItemWrapper mi)
        {
            bool handled = false;
            switch (mi.MenuCmd)
            {
				case "FilePrint":
				handled = true;
				mi.Enabled = true;
	            break;
            }

            if (!handled)
            {
                handled = base.TweakMenuItem(mi);
            }

            return handled;
        }
        /// <summary>
        /// Handles File Print by calling OnPrint; every other command goes to the base class.
        /// </summary>
        public override bool HandleCmd(MenuItemWrapper mi)
        {
            bool handled = false;
            switch (mi.MenuCmd)
            {
				case "FilePrint":
				handled = true;
				OnPrint();
	            break;
            }

            if (!handled)
            {
                handled = base.HandleCmd(mi);
            }

            return handled;
        }
        #endregion

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // SpecialDispose runs first, so events are unhooked and the shared views cleared
            // before the base releases the control.
            SpecialDispose(disposing);
            base.Dispose(disposing);
        }

        #region Private delegates for cross thread calls

        private delegate void NoParametersDelegate();

        #endregion

    }
}
