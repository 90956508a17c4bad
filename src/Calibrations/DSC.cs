using System;
using System.ComponentModel;
using System.Globalization;
using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	/// <summary>
	/// A class for holding the DB interface information for a temperature calibration dataset
	/// </summary>
	public class dbTempCalData : dbBaseCalData
	{
		/// <summary>
		/// The table is created with every record, so ToString never sees a null table unless one
		/// is assigned.
		/// </summary>
		internal tempTableStruct temperatureTable = new tempTableStruct();

		/// <summary>
		/// structure to hold temperature table values
		/// </summary>
		public class tempTableStruct
		{
			/// <summary>
			/// the calibration temperature table
			/// 3D array of calibration temps (calibration index, standard, onset/value)
			/// </summary>
			public float[,,] tempValues = null;

			/// <summary>
			/// standard names
			/// </summary>
			public string[,] standardNames = null;

			private const int MAXRECORDS = 5;
			private const int MAXVALUES = 3;
			private const int MAXVALUESRECORDED = 2;

			/// <summary>
			/// constructor
			/// </summary>
			public tempTableStruct()
			{
				// The first index is the calibration index (MAXVALUES = 3), the second is the
				// standard record (MAXRECORDS = 5), and the third is the value slot (2). ToString
				// reads slot 0 as the onset and slot 1 as the value for each calibration index.
				tempValues = new float[MAXVALUES,MAXRECORDS,MAXVALUESRECORDED];
				standardNames = new string[MAXVALUES,MAXRECORDS];
				// clear the values, -0 indicates not loaded
				for (int calIndex = 0; calIndex < tempValues.GetLength(0); calIndex++)
				{
					for (int tableRecord = 0; tableRecord < tempValues.GetLength(1); tableRecord++)
					{
						for (int tableValue = 0; tableValue < tempValues.GetLength(2); tableValue++)
							tempValues[calIndex, tableRecord,tableValue] = -0f;
						// Every name starts empty rather than null, so ToString can test Length
						// without a null check.
						standardNames[calIndex,tableRecord] = "";
					}
				}
			}

			/// <summary>
			/// string convert functions
			/// </summary>
			/// <returns>string version of the data in this structure</returns>
			[Localizable(false)]
			public override string ToString()
			{
				// Resource strings hold literal backslash-n and backslash-t sequences, which are
				// turned into real newline and tab characters here.
				string ret = Resources.TemperatureTableHeader.Replace("\\n", "\n").Replace("\\t", "\t");

				for (int i = 0; i < MAXRECORDS; i++)
				{
					// Only standards named under calibration index 0 are listed. A name set only
					// under index 1 or 2 leaves its row out.
					if (standardNames[0, i].Length > 0)
					{
						string entry = Resources.TemperatureTableEntry.Replace("\\n", "\n").Replace("\\t", "\t");
						// Only the text after the last '.' is shown, so "A.B.Indium" prints as
						// "Indium". A name with no '.' gives LastIndexOf = -1, and the whole name
						// is kept.
						entry = entry.Replace("<NAME>", standardNames[0,i].Substring(standardNames[0, i].LastIndexOf('.') + 1));
						// Rounding to two places before the "0.00" format means 156.6049 is
						// printed as "156.60".
						entry = entry.Replace("<OVALUE>", string.Format("{0:0.00}", Math.Round(tempValues[0, i, 0],2)));
						entry = entry.Replace("<CT1>", string.Format("{0:0.00}", Math.Round(tempValues[0,i,1],2)));
						// CT4 and CT4P come from calibration indexes 1 and 2, slot 1, of the same
						// standard row.
						entry = entry.Replace("<CT4>", string.Format("{0:0.00}", Math.Round(tempValues[1, i, 1],2)));
						entry = entry.Replace("<CT4P>", string.Format("{0:0.00}", Math.Round(tempValues[2, i, 1],2)));
						entry += "\n";
						ret += entry;
					}
				}

				return ret;
			}

		}

		/// <summary>
		/// initializing constructor
		/// </summary>
		public dbTempCalData()
			: base("DSC.CalibrationTypes.Temperature")
		{
			init();
		}

		/// <summary>
		/// initializing constructor
		/// </summary>
		/// <param name="tzeroCalGuid">the guid for the associated tzero calibration data</param>
		public dbTempCalData([Localizable(false)] string tzeroCalGuid)
			: base("DSC.CalibrationTypes.Temperature")
		{
			tzeroguid = tzeroCalGuid;
			init();
		}

		private void init()
		{

		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="src">the class to copy</param>
		/// <exception cref="System.ArgumentException">thrown when the
		/// calibration types do not match</exception>
		public dbTempCalData(dbTempCalData src)
			: base("DSC.CalibrationTypes.Temperature")
		{
			// The base constructor has just set the type to the temperature type, so this only throws
			// when src is of another calibration type.
			if (calibrationType != "DSC.CalibrationTypes.Temperature"
				|| calibrationType != src.calibrationType)
				throw new ArgumentException(Resources.dbTZeroCalData_dbTZeroCalData_Incorrect_calibration_data_type__Copy_failed_);

			datetime = src.datetime;
			name = src.name;
			description = src.description;
			experimentGuid = src.experimentGuid;
			tzeroguid = src.tzeroguid;
			// The parent list is assigned by reference, so both records see the same collection.
			parentGuids = src.parentGuids;

			calibrationGuid = src.calibrationGuid;

			panType = src.panType;
			cellSerialNumber = src.cellSerialNumber;
			coolerType = src.coolerType;
			purgeGas = src.purgeGas;
			heatingRate = src.heatingRate;
			mass = src.mass;
			material = src.material;
			// The table object is shared, not duplicated, so later edits to either record's table
			// show up in both.
			temperatureTable = src.temperatureTable;
			heatFlowType = src.heatFlowType;
		}

		/// <summary>
		/// string convert function
		/// </summary>
		/// <returns>the string value of the class</returns>
		[Localizable(false)]
		public override string ToString()
		{
			string ret = Resources.TemperatureHeader.Replace("\\n", "\n").Replace("\\t", "\t");

			//first check for null timestamp
			if (datetime < new DateTime(1950, 01, 01))
			{
				// A timestamp before 1950 is treated as never set. The header is cut just after
				// its first '[' and the not-specified text is appended. If the header has no '[',
				// IndexOf returns -1, so the cut keeps nothing and only the not-specified text is
				// returned.
				ret = ret.Substring(0, ret.IndexOf('[') + 1)
						+ Resources.NotSpecifiedHeader;
				return ret;
			}

			ret = ret.Replace("<MONTH>", datetime.Month.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<DAY>", datetime.Day.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<YEAR>", datetime.Year.ToString(CultureInfo.InvariantCulture));
			int tmpHour = datetime.Hour;
			// For hours 0 to 11, hour / 12 is 0, which selects AM; hours 12 to 23 select PM. The
			// hour itself is printed on the 12-hour clock, so 15:00 shows as "3" with PM.
			string ampm = (((tmpHour / 12) < 1) ?
								Resources.dbTZeroCalData_ToString_AM :
								Resources.dbTZeroCalData_ToString_PM);
			ret = ret.Replace("<HOUR>", datetime.ToString("%h", CultureInfo.InvariantCulture));
			ret = ret.Replace("<MINUTE>", datetime.Minute.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<SECOND>", datetime.Second.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<AMPM>", ampm);

			// Each placeholder is replaced at every occurrence in the header, and a null field
			// removes the placeholder from the text.
			ret = ret.Replace("<NAME>", name);
			ret = ret.Replace("<DESC>", description);
			ret = ret.Replace("<CELLSERIAL>", cellSerialNumber);
			ret = ret.Replace("<PGAS>", purgeGas);
			ret = ret.Replace("<PANTYPE>", panType);
			ret = ret.Replace("<HRATE>", string.Format("{0:0.00}", heatingRate));
			// The nested table text is inserted as a whole. Any placeholder text inside it that
			// matches a later token, such as <NAME>, is not replaced, because <NAME> was already
			// handled above.
			ret = ret.Replace("<TABLE>", temperatureTable.ToString());

			// The material, heat flow type, cooler type, purge gas and pan type must be non-null
			// here, because Substring is called on each. Only the segment after the last '.' is
			// printed.
			ret = ret.Replace("<MUSED>", material.Substring(material.LastIndexOf('.') + 1));
			ret = ret.Replace("<MASS>", string.Format("{0:0.00}", mass));
			ret = ret.Replace("<HFTYPE>", heatFlowType.Substring(heatFlowType.LastIndexOf('.') + 1));

			ret = ret.Replace("<CELLSERIAL>", cellSerialNumber);
			ret = ret.Replace("<CTYPE>", coolerType.Substring(coolerType.LastIndexOf('.') + 1));
			ret = ret.Replace("<PGAS>", purgeGas.Substring(purgeGas.LastIndexOf('.') + 1));
			ret = ret.Replace("<PANTYPE>", panType.Substring(panType.LastIndexOf('.') + 1));
			ret = ret.Replace("<HRATE>", string.Format("{0:0.00}", heatingRate));
			// The source files entry shows the experiment identifier rather than file names.
			ret = ret.Replace("<SOURCEFILES>", experimentGuid.ToString(CultureInfo.InvariantCulture));

			return ret;
		}
	}

	/// <summary>
	/// A class for holding the DB interface information for a kcell calibration dataset
	/// </summary>
	public class dbKCellCalData : dbBaseCalData
	{
		/// <summary>
		/// This stays null until it is assigned, and ToString indexes it directly.
		/// </summary>
		internal float[] cellConstant = null;

		/// <summary>
		/// initializing constructor
		/// </summary>
		public dbKCellCalData()
			: base("DSC.CalibrationTypes.KCell")
		{
			init();
		}

		/// <summary>
		/// initializing constructor
		/// </summary>
		/// <param name="tzeroCalGuid">the associated tzero calibration guid</param>
		public dbKCellCalData([Localizable(false)] string tzeroCalGuid)
			: base("DSC.CalibrationTypes.KCell")
		{
			tzeroguid = tzeroCalGuid;
			init();
		}

		private void init()
		{

		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="src">the object to copy</param>
		/// <exception cref="System.ArgumentException">thrown when the
		/// calibration types do not match</exception>
		public dbKCellCalData(dbKCellCalData src)
			: base("DSC.CalibrationTypes.KCell")
		{
			// The base constructor has just set the type to the cell constant type, so this only throws
			// when src is of another calibration type.
			if (calibrationType != "DSC.CalibrationTypes.KCell"
				|| calibrationType != src.calibrationType)
				throw new ArgumentException(Resources.dbTZeroCalData_dbTZeroCalData_Incorrect_calibration_data_type__Copy_failed_);

			datetime = src.datetime;
			name = src.name;
			description = src.description;
			experimentGuid = src.experimentGuid;
			tzeroguid = src.tzeroguid;
			parentGuids = src.parentGuids;

			calibrationGuid = src.calibrationGuid;

			panType = src.panType;
			cellSerialNumber = src.cellSerialNumber;
			coolerType = src.coolerType;
			purgeGas = src.purgeGas;
			heatingRate = src.heatingRate;
			mass = src.mass;
			material = src.material;
			heatFlowType = src.heatFlowType;

			// The array reference is shared with the source, so writing into one record's
			// constants changes the other's as well.
			cellConstant = src.cellConstant;
		}

		/// <summary>
		/// string convert function
		/// </summary>
		/// <returns>the string version of the data in the class</returns>
		[Localizable(false)]
		public override string ToString()
		{
			string ret = Resources.CellConstantHeader.Replace("\\n", "\n").Replace("\\t", "\t");

			//first check for null timestamp
			if (datetime < new DateTime(1950, 01, 01))
			{
				// A timestamp before 1950 is treated as never set. The header is kept up to and
				// including its first '[' and the not-specified text follows; nothing else is
				// filled in.
				ret = ret.Substring(0, ret.IndexOf('[') + 1)
						+ Resources.NotSpecifiedHeader;
				return ret;
			}

			ret = Resources.CellConstantHeader.Replace("\\n", "\n").Replace("\\t", "\t");
			ret = ret.Replace("<MONTH>", datetime.Month.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<DAY>", datetime.Day.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<YEAR>", datetime.Year.ToString(CultureInfo.InvariantCulture));
			int tmpHour = datetime.Hour;
			// Hours 0 to 11 give hour / 12 = 0 and select AM; hours 12 to 23 select PM. The
			// printed hour is on the 12-hour clock.
			string ampm = (((tmpHour / 12) < 1) ?
								Resources.dbTZeroCalData_ToString_AM :
								Resources.dbTZeroCalData_ToString_PM);
			ret = ret.Replace("<HOUR>", datetime.ToString("%h", CultureInfo.InvariantCulture));
			ret = ret.Replace("<MINUTE>", datetime.Minute.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<SECOND>", datetime.Second.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<AMPM>", ampm);

			ret = ret.Replace("<NAME>", name);
			ret = ret.Replace("<DESC>", description);
			ret = ret.Replace("<CELLSERIAL>", cellSerialNumber);
			ret = ret.Replace("<PGAS>", purgeGas);
			ret = ret.Replace("<PANTYPE>", panType);
			ret = ret.Replace("<HRATE>", string.Format("{0:0.00}", heatingRate));

			// The cell constant array starts as null and needs at least three entries before this
			// runs. Index 0 fills T1, index 1 fills T4 and index 2 fills T4P.
			ret = ret.Replace("<KCELLT1>", string.Format("{0:0.00}", cellConstant[0]));
			ret = ret.Replace("<KCELLT4>", string.Format("{0:0.00}", cellConstant[1]));
			ret = ret.Replace("<KCELLT4P>", string.Format("{0:0.00}", cellConstant[2]));

			ret = ret.Replace("<MUSED>", material.Substring(material.LastIndexOf('.') + 1));
			ret = ret.Replace("<MASS>", string.Format("{0:0.00}", mass));
			ret = ret.Replace("<HFTYPE>", heatFlowType.Substring(heatFlowType.LastIndexOf('.') + 1));

			ret = ret.Replace("<CELLSERIAL>", cellSerialNumber);
			ret = ret.Replace("<CTYPE>", coolerType.Substring(coolerType.LastIndexOf('.') + 1));
			ret = ret.Replace("<PGAS>", purgeGas.Substring(purgeGas.LastIndexOf('.') + 1));
			ret = ret.Replace("<PANTYPE>", panType.Substring(panType.LastIndexOf('.') + 1));
			ret = ret.Replace("<HRATE>", string.Format("{0:0.00}", heatingRate));
			ret = ret.Replace("<SOURCEFILES>", experimentGuid.ToString(CultureInfo.InvariantCulture));

			return ret;
		}
	}

	/// <summary>
	/// A class for holding the DB interface information for a standard heat capacity calibration dataset
	/// </summary>
	public class dbStdHCCalData : dbBaseCalData
	{
		/// <summary>
		/// The array starts with zero rows of two columns, so an unfilled record holds an empty
		/// table rather than null.
		/// </summary>
		internal float[,] directHeatCapacity = new float[0, 2];

		/// <summary>
		/// initializing constructor
		/// </summary>
		public dbStdHCCalData()
			: base("DSC.CalibrationTypes.StdHeatCapacity")
		{
			init();
		}

		/// <summary>
		/// initializing constructor
		/// </summary>
		/// <param name="tzeroCalGuid">the associated tzero calibration guid</param>
		public dbStdHCCalData([Localizable(false)] string tzeroCalGuid)
			: base("DSC.CalibrationTypes.StdHeatCapacity")
		{
			tzeroguid = tzeroCalGuid;
			init();
		}

		private void init()
		{

		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="src">the class to copy</param>
		/// <exception cref="System.ArgumentException">thrown when the
		/// calibration types do not match</exception>
		public dbStdHCCalData(dbStdHCCalData src)
			: base("DSC.CalibrationTypes.StdHeatCapacity")
		{
			// The base constructor has just set the type to the standard heat capacity type, so this only throws
			// when src is of another calibration type.
			if (calibrationType != "DSC.CalibrationTypes.StdHeatCapacity"
				|| calibrationType != src.calibrationType)
				throw new ArgumentException(Resources.dbStdHCCalData_dbStdHCCalData_Incorrect_calibration_data_type_);

			datetime = src.datetime;
			name = src.name;
			description = src.description;
			experimentGuid = src.experimentGuid;
			tzeroguid = src.tzeroguid;
			parentGuids = src.parentGuids;

			calibrationGuid = src.calibrationGuid;

			panType = src.panType;
			cellSerialNumber = src.cellSerialNumber;
			coolerType = src.coolerType;
			purgeGas = src.purgeGas;
			heatingRate = src.heatingRate;
			mass = src.mass;
			material = src.material;
			heatFlowType = src.heatFlowType;

			// The array reference is shared with the source, so changing an element in one record
			// also changes it in the other.
			directHeatCapacity = src.directHeatCapacity;
		}

		/// <summary>
		/// string convert function
		/// </summary>
		/// <returns>the string version of the data in this class</returns>
		[Localizable(false)]
		public override string ToString()
		{
			string ret = Resources.SHCHeader.Replace("\\n", "\n").Replace("\\t", "\t");

			//first check for null timestamp
			if (datetime < new DateTime(1950, 01, 01))
			{
				// A timestamp before 1950 means the record was never stamped, so only the header
				// up to its first '[' plus the not-specified text is returned.
				ret = ret.Substring(0, ret.IndexOf('[') + 1)
						+ Resources.NotSpecifiedHeader;
				return ret;
			}

			ret = ret.Replace("<MONTH>", datetime.Month.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<DAY>", datetime.Day.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<YEAR>", datetime.Year.ToString(CultureInfo.InvariantCulture));
			int tmpHour = datetime.Hour;
			// Hours 0 to 11 select AM and hours 12 to 23 select PM. The hour value is printed
			// on the 12-hour clock.
			string ampm = (((tmpHour / 12) < 1) ?
								Resources.dbTZeroCalData_ToString_AM :
								Resources.dbTZeroCalData_ToString_PM);
			ret = ret.Replace("<HOUR>", datetime.ToString("%h", CultureInfo.InvariantCulture));
			ret = ret.Replace("<MINUTE>", datetime.Minute.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<SECOND>", datetime.Second.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<AMPM>", ampm);

			ret = ret.Replace("<NAME>", name);
			ret = ret.Replace("<DESC>", description);
			ret = ret.Replace("<CELLSERIAL>", cellSerialNumber);
			ret = ret.Replace("<PGAS>", purgeGas);
			ret = ret.Replace("<PANTYPE>", panType);
			ret = ret.Replace("<HRATE>", string.Format("{0:0.00}", heatingRate));

			ret = ret.Replace("<MUSED>", material.Substring(material.LastIndexOf('.') + 1));
			ret = ret.Replace("<MASS>", string.Format("{0:0.00}", mass));
			ret = ret.Replace("<HFTYPE>", heatFlowType.Substring(heatFlowType.LastIndexOf('.') + 1));

			ret = ret.Replace("<CELLSERIAL>", cellSerialNumber);
			ret = ret.Replace("<CTYPE>", coolerType.Substring(coolerType.LastIndexOf('.') + 1));
			ret = ret.Replace("<PGAS>", purgeGas.Substring(purgeGas.LastIndexOf('.') + 1));
			ret = ret.Replace("<PANTYPE>", panType.Substring(panType.LastIndexOf('.') + 1));
			ret = ret.Replace("<HRATE>", string.Format("{0:0.00}", heatingRate));
			ret = ret.Replace("<SOURCEFILES>", experimentGuid.ToString(CultureInfo.InvariantCulture));

			return ret;
		}
	}

	/// <summary>
	/// A class for holding the DB interface information for a reversing heat capacity calibration dataset
	/// </summary>
	public class dbRevHCCalData : dbBaseCalData
	{
		/// <summary>
		/// The array starts with zero rows of two columns, so an unfilled record holds an empty
		/// table rather than null.
		/// </summary>
		internal float[,] reversingHeatCapacity = new float[0, 2];

		/// <summary>
		/// initializing constructor
		/// </summary>
		public dbRevHCCalData()
			: base("DSC.ModulatedTypes.RevHeatCapacity")
		{
			init();
		}

		/// <summary>
		/// initializing constructor
		/// </summary>
		/// <param name="tzeroCalGuid">the associated tzero calibration guid</param>
		public dbRevHCCalData([Localizable(false)] string tzeroCalGuid)
			: base("DSC.ModulatedTypes.RevHeatCapacity")
		{
			tzeroguid = tzeroCalGuid;

			init();
		}

		private void init()
		{

		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="src">the class to copy</param>
		/// <exception cref="System.ArgumentException">thrown when the
		/// calibration types do not match</exception>
		public dbRevHCCalData(dbRevHCCalData src)
			: base("DSC.ModulatedTypes.RevHeatCapacity")
		{
			// The base constructor has just set the type to the reversing heat capacity type, so this only throws
			// when src is of another calibration type.
			if (calibrationType != "DSC.ModulatedTypes.RevHeatCapacity"
				|| calibrationType != src.calibrationType)
				throw new ArgumentException(Resources.dbTZeroCalData_dbTZeroCalData_Incorrect_calibration_data_type__Copy_failed_);

			datetime = src.datetime;
			name = src.name;
			description = src.description;
			experimentGuid = src.experimentGuid;
			tzeroguid = src.tzeroguid;
			parentGuids = src.parentGuids;

			calibrationGuid = src.calibrationGuid;

			panType = src.panType;
			cellSerialNumber = src.cellSerialNumber;
			coolerType = src.coolerType;
			purgeGas = src.purgeGas;
			heatingRate = src.heatingRate;
			mass = src.mass;
			material = src.material;
			heatFlowType = src.heatFlowType;

			// The array reference is shared with the source record, so element changes affect
			// both.
			reversingHeatCapacity = src.reversingHeatCapacity;

			//  kind of a hack since some of the calibrations
			//  do not store these values
			coolerType = Resources.dbTZeroCalData_dbTZeroCalData_Unknown;
			cellSerialNumber = "0001";
		}

		/// <summary>
		/// string convert function
		/// </summary>
		/// <returns>the string version of the data in this class</returns>
		[Localizable(false)]
		public override string ToString()
		{
			string ret = Resources.MDSCHeatCapacityHeader.Replace("\\n", "\n").Replace("\\t", "\t");

			//first check for null timestamp
			if (datetime < new DateTime(1950, 01, 01))
			{
				// A timestamp before 1950 means the record was never stamped, so only the header
				// up to its first '[' plus the not-specified text is returned.
				ret = ret.Substring(0, ret.IndexOf('[') + 1)
						+ Resources.NotSpecifiedHeader;
				return ret;
			}

			ret = ret.Replace("<MONTH>", datetime.Month.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<DAY>", datetime.Day.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<YEAR>", datetime.Year.ToString(CultureInfo.InvariantCulture));
			int tmpHour = datetime.Hour;
			// Hours 0 to 11 select AM and hours 12 to 23 select PM. The hour value is printed
			// on the 12-hour clock.
			string ampm = (((tmpHour / 12) < 1) ?
								Resources.dbTZeroCalData_ToString_AM :
								Resources.dbTZeroCalData_ToString_PM);
			ret = ret.Replace("<HOUR>", datetime.ToString("%h", CultureInfo.InvariantCulture));
			ret = ret.Replace("<MINUTE>", datetime.Minute.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<SECOND>", datetime.Second.ToString(CultureInfo.InvariantCulture));
			ret = ret.Replace("<AMPM>", ampm);

			ret = ret.Replace("<NAME>", name);
			ret = ret.Replace("<DESC>", description);
			ret = ret.Replace("<CELLSERIAL>", cellSerialNumber);
			ret = ret.Replace("<PGAS>", purgeGas);
			ret = ret.Replace("<PANTYPE>", panType);
			ret = ret.Replace("<HRATE>", string.Format("{0:0.00}", heatingRate));

			ret = ret.Replace("<MUSED>", material.Substring(material.LastIndexOf('.') + 1));
			ret = ret.Replace("<MASS>", string.Format("{0:0.00}", mass));
			ret = ret.Replace("<HFTYPE>", heatFlowType.Substring(heatFlowType.LastIndexOf('.') + 1));

			return ret;
		}
	}

	/// <summary>
	/// A class for holding the DB interface information for a T1 calibration dataset
	/// </summary>
	public class dbT1CalData : dbBaseTCalData
	{
		/// <summary>
		/// This field is declared here because this class does not derive from dbBaseCalData; the
		/// copy constructor copies it along with the shared fields.
		/// </summary>
		internal string heatFlowType;

		/// <summary>
		/// initializing construcotr
		/// </summary>
		public dbT1CalData()
			: base("DSC.CalibrationTypes.T1")
		{
			init();
		}

		/// <summary>
		/// initializing construcotr
		/// </summary>
		/// <param name="tzeroCalGuid">the associated tzero calibration guid</param>
		public dbT1CalData(string tzeroCalGuid)
			: base("DSC.CalibrationTypes.T1")
		{
			tzeroguid = tzeroCalGuid;
			init();
		}

		private void init()
		{

		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="src">the class to copy</param>
		/// <exception cref="System.ArgumentException">thrown when the
		/// calibration types do not match</exception>
		public dbT1CalData(dbT1CalData src)
			: base("DSC.CalibrationTypes.T1")
		{
			// The base constructor has just set the type to the T1 type, so this only throws
			// when src is of another calibration type.
			if (calibrationType != "DSC.CalibrationTypes.T1"
				|| calibrationType != src.calibrationType)
				throw new ArgumentException(Resources.dbTZeroCalData_dbTZeroCalData_Incorrect_calibration_data_type__Copy_failed_);

			datetime = src.datetime;
			name = src.name;
			description = src.description;
			experimentGuid = src.experimentGuid;
			tzeroguid = src.tzeroguid;
			parentGuids = src.parentGuids;

			calibrationGuid = src.calibrationGuid;

			panType = src.panType;
			cellSerialNumber = src.cellSerialNumber;
			coolerType = src.coolerType;
			purgeGas = src.purgeGas;
			// Mass and material are not copied for this record type.
			heatingRate = src.heatingRate;

			heatFlowType = src.heatFlowType;
		}
	}
}
