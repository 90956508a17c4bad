namespace CalroVex.ThermalInstruments.NGDSC.Properties
{
	/// <summary>
	/// The plug-in's own strings: the texts of the calibration record factory and the TZero
	/// calibration panel.
	/// </summary>
	internal static class Resources
	{
		/// <summary>Text of a record value that the results hold empty.</summary>
		internal static string CalFactory_Empty => "(empty)";

		/// <summary>Text of a record value that the results do not hold.</summary>
		internal static string CalFactory_Missing => "(missing)";

		/// <summary>{0} calibration type, {1} file.</summary>
		internal static string CalFactory_SaveOk => "{0} calibration document saved as {1}.";

		/// <summary>{0} calibration type, {1} file.</summary>
		internal static string CalFactory_SaveFailed => "{0} calibration document could not be saved as {1}.";

		/// <summary>{0} calibration type.</summary>
		internal static string CalFactory_SaveException => "{0} calibration document was not saved: the name is not a valid file name.";

		/// <summary>Name of the TZero calibration document.</summary>
		internal static string TZeroCal_CalName => "TZero Calibration";

		/// <summary>{0} calibration name, {1} instrument serial number.</summary>
		internal static string TZeroCal_Commit => "TZero calibration {0} committed for instrument {1}.";

		/// <summary>{0} instrument serial number.</summary>
		internal static string TZeroCal_CommitFailed => "The TZero calibration could not be committed for instrument {0}.";

		/// <summary>{0} instrument serial number.</summary>
		internal static string TZeroCal_CommitException => "Committing the TZero calibration for instrument {0} failed.";
	}
}
