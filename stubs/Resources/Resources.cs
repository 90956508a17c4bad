// Stand-in for the host program's resource assembly (CalroVex.ThermalResources.Properties.Resources):
// the strings the plug-in asks for, written from their names; images are blank placeholders.
// The strings are split over this file (messages, titles and labels), Resources.Templates.cs (the
// calibration report templates) and Resources.Images.cs (the images).

namespace CalroVex.ThermalResources.Properties
{
    /// <summary>
    /// The host program's shared resources: the texts and images the plug-in shows. Every member is a
    /// read-only static property, as in a generated resource class.
    /// </summary>
    public static partial class Resources
    {
        #region Instrument, status bar and documents

        /// <summary>
        /// Each property returns a fixed English literal: it does no lookup and takes no culture
        /// into account, so a text is the same whatever language the program runs in. Format texts
        /// keep their numbered placeholders for string.Format. The dialog filters pair a
        /// description with a pattern, separated by '|'. Two of the calibration messages instead
        /// put a singular and a plural form on either side of a '|'.
        /// </summary>
        public static string StringReady => "Ready";
        public static string StringStatus => "Status";
        public static string StringMode => "Mode";
        public static string StringSamplePanNo => "Sample Pan";
        public static string StringNumberOfSegments => "Segments";
        public static string Temperature => "Temperature";
        public static string Run => "Run";
        public static string Design => "Design";
        public static string RunningQueue => "Running Queue";
        public static string Schedule => "Schedule";
        public static string Incomplete => "Incomplete";
        public static string StringFileRun => "Data File Run";
        public static string StringDesignRun => "Design Run";
        public static string StringQueuedRun => "Queued Run";
        public static string StringIncomeleteRun => "Incomplete Run";
        public static string StringDiscoveryDSC => "DSC";
        public static string DiscoveryDSC => "DSC";
        public static string DSCGeneral => "General";
        public static string AutoSampler => "Autosampler";
        public static string RunningMethod => "Running Method";
        public static string RibbonFileToolTipFeature => "File";
        public static string RibbonFileToolTipDescription => "Open, save and print files, and set the program options.";
        public static string DSCInstrument_LaunchTouchScreenApp___instrument_dsc_ => "--instrument dsc ";
        public static string DSCInstrument_CreateInstrumentObject_Instrument_accessor_could_not_be_found_in_the_dictionary_ => "The instrument accessor could not be found in the dictionary.";
        public static string DSCInstrument_CreateInstrumentObject_Failed_to_create_the_sequence_view => "Failed to create the sequence view.";
        public static string DSCInstrument_GetObjectProperty_object_is_not_the_type_as_specified_ => "The object is not of the type specified.";
        public static string DSCInstrument_GetObjectProperty_No_property_name_is_specified_ => "No property name is specified.";
        public static string DSCInstrument_GetPanes_The_instance_is_not_a_thermal_instrument_type => "The instance is not a thermal instrument.";

        #endregion

        #region Instrument messages

        public static string Warning => "Warning";
        public static string Unknown => "Unknown";
        public static string LidBelowAmbient => "The cell is below ambient temperature, and moisture may condense in it. Open the lid anyway?";
        public static string LidAbove400C => "The cell is above 400 °C. Open the lid anyway?";
        public static string LidOpenWhileRunning => "The instrument is not idle. Open the lid anyway?";
        public static string RestartTitle => "Restart Instrument";
        public static string RestartVerification => "Restart the instrument now?";
        public static string ShutdownTitle => "Shut Down Instrument";
        public static string ShutdownVerification => "Shut down the instrument now?";
        public static string DataError => "Data Error";
        public static string CorrectRunningQueueErrorFirst => "Correct the errors in the running queue before starting a run.";
        public static string IncorrectInstrumentType => "The file was run on a {0} instrument. Only files run on a {1} instrument can be used.";
        public static string CannotExecuteCommand => "The command cannot be carried out.";
        public static string AS_In_Cal_Mode => "The autosampler is in calibration mode.";
        public static string InstrumentNotReadyTitle => "Instrument Not Ready";
        public static string InstrumentNotIdle => "The instrument is not idle.";
        public static string NotAllowedAccessToInstrument => "Access to the Instrument Not Allowed";
        public static string CannotSaveChangeToInstrumentWhileNotIdle => "Changes cannot be saved to the instrument while it is not idle.";

        #endregion

        #region Experiment tokens and sample information

        public static string SampleName => "Sample Name";
        public static string SSamplePanNumber => "Sample Pan Number";
        public static string SampleSize => "Sample Size";
        public static string SamplePanMass => "Sample Pan Mass";
        public static string SamplePanNumber => "Sample Pan Number";
        public static string mg => "mg";
        public static string ReferencePanNumber => "Reference Pan Number";
        public static string ReferenceSize => "Reference Size";
        public static string Operator => "Operator";
        public static string project => "Project";
        public static string Notes => "Notes";
        public static string FileName => "File Name";
        public static string Mode => "Mode";
        public static string TestName => "Test Name";
        public static string Test => "Test";
        public static string Segments => "Segments";
        public static string SegmentNumber => "Segment {0}";
        public static string Yes => "Yes";
        public static string No => "No";
        public static string FileNamePrefix => "File name: ";
        public static string StringDataFile => "Data File";
        public static string StringIncomplete => "Incomplete";
        public static string StringFormatRunNumber => "Run {0} ({1})";
        public static string DatafileOpenFilterString => "Data files (*.tri)|*.tri|All files (*.*)|*.*";
        public static string PleaseSelectOrEnterFileNameToSave => "Select or Enter the Data File Name";
        public static string SampleInfoForm_OnSelectedProcedureChanged_OnSelectedProcedureChanged_function_threw_exception__ => "OnSelectedProcedureChanged threw an exception: ";
        public static string SetupStandards => "Set Up Standards...";

        #endregion

        #region Procedure template

        public static string Add_Experiment => "Add Experiment";
        public static string Remove_Experiment => "Remove Experiment";
        public static string CalibrationExperiments => "Calibration Experiments";
        public static string VerificationExperiments => "Verification Experiments";
        public static string Verification_Criteria => "Verification Criteria";
        public static string Editme => "Edit me";
        public static string Name_me => "Name me";
        public static string Enthalpy => "Enthalpy";
        public static string ReferenceMaterial => "Reference Material";
        public static string MeltTemp => "Melt Temperature";
        public static string LowerLimit => "Lower Limit";
        public static string UpperLimit => "Upper Limit";
        public static string FailedToLoadTemplate => "Failed to load the template.";
        public static string FailedToSendToDesignView => "Failed to send the procedures to the design view.";
        public static string PleaseSelectProcedureFile => "Select a Template File";
        public static string PleaseEnterProcedureFileName => "Enter a Template File Name";
        public static string TemplateFileFilterString => "Template files (*.tmp)|*.tmp|All files (*.*)|*.*";
        public static string ProcedureFileFilterString => "Procedure template files (*.tmp)|*.tmp|All files (*.*)|*.*";
        public static string ProcedureTemplate_OnAddControl_The_control_type_has_not_been_implemented_ => "The control type has not been implemented.";
        public static string ProcedureTemplate_SetHeatCapacityUpperLimit_The_template_is_not_supported_ => "The template is not supported.";
        public static string CalibrationGeneratedTitle => "Calibration Generated";
        public static string CalibrationSentToRunningQueueFormat => "{0} calibration procedure was sent to the running queue. Go to it now?|{0} calibration procedures were sent to the running queue. Go to them now?";
        public static string CalibrationSentToDesignViewFormat => "{0} calibration procedure was sent to the design view. Go to it now?|{0} calibration procedures were sent to the design view. Go to them now?";
        public static string CalibrationStartTitle => "Calibration Started";
        public static string CalitionStartedMessage => "The calibration run has started.";

        #endregion

        #region Calibration documents and tabs

        public static string CalExperimentListTitle => "Calibration Experiments";
        public static string CalExperimentFlyOver => "Set up and run the calibration experiments.";
        public static string CalibrationDataTitle => "Calibration Data";
        public static string ServiceCalibrationTitle => "Service Calibration";
        public static string ServiceCalibrationItemName => "Service";
        public static string ServiceCalibrationDescription => "Service values and electronic calibration of the measuring cell.";
        public static string TemperatureCalibrationDescription => "The temperature correction table of the instrument.";
        public static string Verification => "Verification";
        public static string VerificationDescription => "Verify the calibration of the instrument.";
        public static string CalibrationTabName => "Calibration";
        public static string CalibrationResultsTabName => "Calibration Results";
        public static string CalibrationSetup => "Calibration Setup";
        public static string AutoCalUseLatest => "Templates saved from the last calibration setup were found. Use them?";
        public static string FailOpenTemplateTitle => "Failed to Open Template";
        public static string FailedOpenTemplate => "The {0} template could not be opened.";
        public static string NoWeightWarning => "Missing Sample Mass";
        public static string MissingMaterialWeight => "No sample mass is entered in the {0}. Continue anyway?";
        public static string Template => "template";
        public static string Templates => "templates";
        public static string CellConditioning => "Cell Conditioning";
        public static string CellConstant => "Cell Constant";
        public static string Cyclic => "Cyclic";
        public static string DirHeatCapacity => "Direct Heat Capacity";
        public static string TZeroCal_CalName => "TZero";
        public static string TempKCell_CalName => "Temperature and Cell Constant";
        public static string HeatCapCal_CalName => "Heat Capacity";
        public static string HeatCapCalRev_CalName => "Reversing Heat Capacity";

        #endregion

        #region General calibration tab

        public static string CalibrationNotSetCorrectly => "The calibration set was not set correctly on the instrument.";
        public static string FailedToSetCalibrationTitle => "Failed to Set Calibration";
        public static string GeneralCalibrationTab_chkUseAllLatest_CheckedChanged_ => " Mismatch at: ";
        public static string GeneralCalibrationTab_SetClibrationSettoInstrument_Cannot_set_calibration_set_to_the_instrument_ => "Cannot set the calibration set on the instrument.";
        public static string GeneralCalibrationTab_getCalTypeByInstReturnedGuidArray_New_calibration_type_is_not_yet_supported_ => "The new calibration type is not supported yet.";

        #endregion

        #region Service and temperature calibration tabs

        public static string ChangeInstSerialNumberWarning => "Changing the instrument serial number affects its calibration records. Change it anyway?";
        public static string InvalidServiceCalibrationfile => "The file is not a valid service calibration file.";
        public static string XMLOpenDialogTemplateString => "Calibration files (*.xml)|*.xml|CSV files (*.csv)|*.csv|All files (*.*)|*.*";
        public static string ServiceCalibrationTab_CheckAndSendValueToInstrument_The_value_for__0__is_out_of_range_at__1__Min_is__2__Max_is__3__ => "The value for {0} is out of range at {1}. Min is {2}, Max is {3}.";
        public static string String_Invalid_Entry => "Invalid Entry";
        public static string String_The_value_in_the_table_is_not_valid__please_enter_values_in_range => "The value in the table is not valid; please enter values in range.";
        public static string String_The_value_you_entered_in_the_table_is_not_a_valid_numerical_value_ => "The value you entered in the table is not a valid number.";
        public static string TemperatureCalibrationTab_calibrateButton_Click_This_row_in_the_table_is_not_valid__there_is_only_one_value_specified__you_must_have_two => "This row in the table is not valid: only one value is given, and two are needed.";
        public static string TemperatureCalibrationTab_calibrateButton_Click_Every_table_entry_needs_two_values_to_be_complete => "Every table entry needs two values to be complete.";

        #endregion

        #region Calibration records and calibration information form

        public static string dbTZeroCalData_ToString_AM => "AM";
        public static string dbTZeroCalData_ToString_PM => "PM";
        public static string dbTZeroCalData_dbTZeroCalData_Incorrect_calibration_data_type__Copy_failed_ => "Incorrect calibration data type. Copy failed.";
        public static string dbStdHCCalData_dbStdHCCalData_Incorrect_calibration_data_type_ => "Incorrect calibration data type.";
        public static string dbTZeroCalData_dbTZeroCalData_Unknown => "Unknown";
        public static string ThermalViewSettingsBase_FillCalDetails_Unobtainium => "Unobtainium";
        public static string StringDoNotCare => "Don't Care";
        public static string ExportFileOpenFilter => "Text files (*.txt)|*.txt|All files (*.*)|*.*";
        public static string EnterFileNameForExportedData => "Enter a File Name for the Exported Data";
        public static string DeleteCalibrationRecords => "Delete Calibration Records";
        public static string AreYouSureDeleteCalibration => "Are you sure you want to delete the selected calibration records?";
        public static string CalibrationRecordDeleted => "The calibration records were deleted.";
        public static string CalibrationNotSelected => "Not selected";
        public static string CalibrationNotImplemented => "This calibration is not implemented.";
        public static string CalLimit_RampRate_Information_for__0__does_not_exist_ => "Ramp rate information for {0} does not exist.";
        public static string CalLimit_CalLimit_The_specified_material___0___does_not_exist => "The specified material '{0}' does not exist.";

        #endregion

        #region Temperature, cell constant and heat capacity results

        public static string Go_To => "Go To";
        public static string TempCalSetPanel_fillRowValues_Custom => "Custom";
        public static string TempCalSetPanel_fillRowValues_GoTo => "Go To";
        public static string TableRowDescriptorForPrint => "Row {0}";
        public static string TempCalSet_MissingRecords => "The calibration set has no records.";
        public static string TempCalSet_InstrumentMismatch => "The results were not run on this instrument.";
        public static string TempCalSet_TZeroMismatch => "The results were run without a TZero calibration.";
        public static string TempCalSet_HeatRateMismatch => "The runs in the set were made at different heating rates.";
        public static string Tempoffset_Commit => "The temperature calibration {0} was applied to instrument {1}.";
        public static string Tempoffset_CommitFailed => "The temperature calibration could not be applied to instrument {0}.";
        public static string Tempoffset_CommitException => "Applying the temperature calibration to instrument {0} failed.";
        public static string KCell_Commit => "The cell constant calibration {0} was applied to instrument {1}.";
        public static string KCell_CommitFailed => "The cell constant calibration could not be applied to instrument {0}.";
        public static string KCell_CommitException => "Applying the cell constant calibration to instrument {0} failed.";
        public static string HeatCapCal_Commit => "The heat capacity calibration {0} was applied to instrument {1}.";
        public static string HeatCapCal_CommitFailed => "The heat capacity calibration could not be applied to instrument {0}.";
        public static string HeatCapCal_CommitException => "Applying the heat capacity calibration to instrument {0} failed.";
        public static string HeatCapCalRev_Commit => "The reversing heat capacity calibration {0} was applied to instrument {1}.";
        public static string HeatCapCalRev_CommitFailed => "The reversing heat capacity calibration could not be applied to instrument {0}.";
        public static string HeatCapCalRev_CommitException => "Applying the reversing heat capacity calibration to instrument {0} failed.";
        public static string StringFrom => "From ";
        public static string StringDegreeCto => " °C to ";
        public static string StringDegreeCAt => " °C at ";
        public static string StringDegreeCperMin => " °C/min";
        public static string StringInvalidDescription => "Invalid description";

        #endregion

        #region Options

        public static string DSCOptionsTitle => "DSC Options";
        public static string DSCOptionInformation => "Information";
        public static string DSCOptionInformationText => "Information about the instrument.";
        public static string DSCOptionDSC => "DSC";
        public static string DSCOptionDSCText => "General settings of the DSC.";
        public static string DSCOptionCooler => "Cooler";
        public static string DSCOptionCoolerText => "Settings of the cooling accessory.";
        public static string DSCOptionAutoSampler => "Autosampler";
        public static string DSCOptionAutoSamplerText => "Settings of the autosampler.";
        public static string NGDSCOptions_OptionForm_Unknown_option => "Unknown option.";
        public static string CpStandardsInformation => "Heat Capacity Standards";
        public static string CpStandardsTitle => "Heat Capacity Standards";
        public static string HeatCapacityStd => "Heat Capacity Standard";

        #endregion

        #region Control panels

        public static string AutoSampler_ButtonApplyLoadPan_The_value_in_the_pan_number_field_is_not_a_valid_number_ => "The value in the pan number field is not a valid number.";
        public static string AutoSampler_ButtonApplyLoadPan_The_value_for_sample_pan_must_be_in_the_range_from__0__to__1__ => "The value for the sample pan must be in the range from {0} to {1}.";
        public static string AutoSampler_ButtonApplyLoadPan_The_value_for_reference_pan_must_be_in_the_range_from__0__to__1__ => "The value for the reference pan must be in the range from {0} to {1}.";
        public static string FailedToLoadSamplePan => "Failed to load the sample pan.";
        public static string FailedToLoadRefPan => "Failed to load the reference pan.";
        public static string DSCGeneral_HookupStatusValueChangedEvent_Unimplemented_data_type => "Unimplemented data type.";
        public static string String_ON => "ON";
        public static string String_OFF => "OFF";
        public static string String_Open_Lid => "Open Lid";
        public static string String_Close_Lid => "Close Lid";
        public static string String_Open_shutter => "Open Shutter";
        public static string String_Close_shutter => "Close Shutter";
        public static string String_Shutter_disabled => "Shutter Disabled";
        public static string String_Enable_Air => "Enable Air Cool";
        public static string String_Disable_Air => "Disable Air Cool";
        public static string String_Enable_Gas => "Enable Gas";
        public static string String_Disable_Gas => "Disable Gas";
        public static string String_Enable_LN2P => "Enable LN2 Pump";
        public static string String_Disable_LN2P => "Disable LN2 Pump";
        public static string String_Enable_Event => "Enable Event";
        public static string Disable_Disable_Event => "Disable Event";
        public static string String_Gas_1__ => "Gas 1: ";
        public static string String_Gas_2__ => "Gas 2: ";
        public static string String_Purge_Gas => "Purge Gas";
        public static string String_Temperature______________ => "Temperature:";
        public static string String_Failed_to_set_Standby_Temperature_ => "Failed to set the standby temperature.";
        public static string String_Failed_to_set_gas_flow_ => "Failed to set the gas flow.";
        public static string String_The_value_is_out_of_range_or_invalid => "The value is out of range or invalid.";

        #endregion

        #region Results files

        public static string ResultsFileFactory_SaveResultsFile_The_file__0__is_not_a_thermal_results_file_and_cannot_be_saved_to_UA_format_ => "The file {0} is not a thermal results file and cannot be saved to UA format.";
        public static string FailSaveQSFile => "Failed to save {0} as {1}: {2}";

        #endregion
    }
}
