/*
 * Holds calibration records in three layers: a base with names, guids, instrument and setup
 * strings and a date, a layer adding sample mass and material, and a TZero record adding
 * temperature range, slope and offset values and a csrs table. The TZero constructors fix the
 * calibration type string, and the copy constructor duplicates a record, cloning the table.
 * ToString fills a resource header template by replacing placeholders with the record's values.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;

using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    using System.ComponentModel;

	using Utils;
	using XmlRpc.BaseInterface;

	#region dbBaseTCalData

	public class dbBaseTCalData
	{
		#region Private Members
		
		internal string              name;
		internal string              description;
		
		internal string              experimentGuid;

		[Localizable(false)]
		internal string              tzeroguid                 = "Common.Strings.CalGuidNone";
		[Localizable(false)]
		internal string              calibrationGuid           = "Common.Strings.CalGuidNone";

		/// <summary>
		/// Readonly and set only by the string constructor; the parameterless constructor leaves it
		/// null.
		/// </summary>
		internal readonly string     calibrationType;

		internal string              parentGuids;

		internal string              panType;
		[Localizable(false)]
		internal string              cellSerialNumber;
		internal string              coolerType;
		internal string              purgeGas;

		internal Panel dataPanel = null;

		/// <summary>
		/// Numeric fields start at float.MinValue, and ToString prints them as that value if
		/// nothing is assigned.
		/// </summary>
		internal float               heatingRate               = float.MinValue; 
		internal int                 instrumentID;

		internal string              instrumentSerialNumber;

		#endregion Private Members

		#region Public Properties

		internal DateTime            datetime                  = DateTime.MinValue;

		#endregion Public Properties

		#region Constructors

		public dbBaseTCalData()
		{
		}

		public dbBaseTCalData(string calType)
		{
			this.calibrationType = calType;
		}

		#endregion Constructors
	}

	#endregion dbBaseTCalData

	#region dbBaseCalData

	public class dbBaseCalData : dbBaseTCalData
	{

		#region Private Members
		
		internal float mass = float.MinValue;
		internal string material;
		[Localizable(false)]
		internal string heatFlowType;

		#endregion Private Members

		#region Constructors

		public dbBaseCalData() : base()
		{
		}

		public dbBaseCalData(string calType) : base (calType)
		{
		}

		#endregion Constructors
	}

	#endregion dbBaseCalData

	#region dbTZeroCalData

	public class dbTZeroCalData : dbBaseCalData
	{
		#region Private Members

		internal float               lowerTemp                 = float.MinValue;
		internal float               upperTemp                 = float.MinValue;
		internal float               deltaT_Slope              = float.MinValue;
		internal float               deltaT_Offset             = float.MinValue;
		internal float               deltaT0_Slope             = float.MinValue;
		internal float               deltaT0_Offset            = float.MinValue;

		/// <summary>
		/// Starts with zero rows and five columns, so an uninitialised record has an empty table
		/// rather than null.
		/// </summary>
		internal float[,]            csrs                      = new float[0, 5];

		#endregion Private Members

		#region Constructors

		public dbTZeroCalData()
			: base("DSC.CalibrationTypes.TZero")
		{
			init();
		}

		public dbTZeroCalData([Localizable(false)] string tzeroCalGuid)
			: base("DSC.CalibrationTypes.TZero")
		{
			this.tzeroguid = tzeroCalGuid;
			init();
		}

		private void init()
		{
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="src"></param>
		public dbTZeroCalData(dbTZeroCalData src)
			: base("DSC.CalibrationTypes.TZero")
		{
			// Throws when the source record's calibration type differs from the TZero type set by
			// the base call above.
			if(this.calibrationType != "DSC.CalibrationTypes.TZero" || this.calibrationType != src.calibrationType)
				throw new ArgumentException(Resources.dbTZeroCalData_dbTZeroCalData_Incorrect_calibration_data_type__Copy_failed_);

			this.datetime      = src.datetime;
			this.name          = src.name;
			this.description   = src.description;

			this.experimentGuid= src.experimentGuid;
			this.tzeroguid     = src.tzeroguid;
			this.parentGuids   = src.parentGuids;
			this.calibrationGuid = src.calibrationGuid;
			this.panType       = src.panType;
			this.cellSerialNumber = src.cellSerialNumber;
			this.coolerType    = src.coolerType;
			this.purgeGas      = src.purgeGas;

			this.heatingRate   = src.heatingRate;
			this.lowerTemp     = src.lowerTemp;
			this.upperTemp     = src.upperTemp;
			this.deltaT_Offset = src.deltaT_Offset;
			this.deltaT_Slope  = src.deltaT_Slope;
			this.deltaT0_Offset= src.deltaT0_Offset;
			this.deltaT0_Slope = src.deltaT0_Slope;
			this.mass          = src.mass;
			this.material      = src.material;

			// The table is cloned through Helpers.CloneObjectBin rather than shared; the as cast
			// leaves csrs null if the clone is not a float[,].
			this.csrs          = Helpers.CloneObjectBin(src.csrs) as float[,];
		}

		#endregion Constructors

		#region Public Overrides

		[Localizable(false)]
		#region ToString

		public override string ToString()
		{
			// The header resource holds literal backslash-n and backslash-t pairs, which are
			// turned into real newline and tab characters here.
			string data = Resources.TZeroHeader.Replace("\\n", "\n").Replace("\\t", "\t"); // Header data

			// DateTime.MinValue, the field's default, falls here. The header is cut after its
			// first '[' and NotSpecifiedHeader is appended, so no other placeholder is filled. If
			// the header has no '[', IndexOf gives -1, the cut length is 0 and only
			// NotSpecifiedHeader remains.
			if(this.datetime < new DateTime(1950, 1, 1)) // No date/time specified
			{
				data = data.Substring(0, data.IndexOf('[') + 1) + Resources.NotSpecifiedHeader;
			}
			else
			{
				data = data.Replace("<MONTH>", this.datetime.Month.ToString(CultureInfo.InvariantCulture));
				data = data.Replace("<DAY>", this.datetime.Day.ToString(CultureInfo.InvariantCulture));
				data = data.Replace("<YEAR>", this.datetime.Year.ToString(CultureInfo.InvariantCulture));

				// Check for AM or PM
				int tmpHour = datetime.Hour;
				// The hour is 0 to 23, so hour/12 is 0 before noon and 1 after. The hour itself is
				// printed in 12-hour form, e.g. 14 gives "2" and PM.
				string ampm = (tmpHour / 12) < 1 ? Resources.dbTZeroCalData_ToString_AM : Resources.dbTZeroCalData_ToString_PM;
				// The "%h" format gives the hour on a 12-hour clock, so hour 0 prints as "12" with
				// the AM text.
				data = data.Replace("<HOUR>", this.datetime.ToString("%h", CultureInfo.InvariantCulture));
				data = data.Replace("<MINUTE>", this.datetime.Minute.ToString(CultureInfo.InvariantCulture));
				data = data.Replace("<SECOND>", this.datetime.Second.ToString(CultureInfo.InvariantCulture));
				data = data.Replace("<AMPM>", ampm);

				data = data.Replace("<NAME>", this.name);
				data = data.Replace("<DESC>", this.description);

				// These numbers use the current culture, unlike the invariant date parts above, so
				// the decimal separator follows the user's locale.
				data = data.Replace("<LTEMP>", string.Format("{0:0.00}", this.lowerTemp));
				data = data.Replace("<DTSLOPE>", string.Format("{0:0.00}", this.deltaT_Slope));
				data = data.Replace("<DTOFFSET>", string.Format("{0:0.00}", this.deltaT_Offset));
				data = data.Replace("<UTEMP>", string.Format("{0:0.00}", this.upperTemp));
				data = data.Replace("<DT0SLOPE>", string.Format("{0:0.00}", this.deltaT0_Slope));
				data = data.Replace("<DT0OFFSET>", string.Format("{0:0.00}", this.deltaT0_Offset));

				data = data.Replace("<CELLSERIAL>", this.cellSerialNumber);
				// Keeps the text after the last dot, so "A.B.C" becomes "C"; with no dot
				// LastIndexOf gives -1 and the whole string is kept.
				data = data.Replace("<CTYPE>", this.coolerType.Substring(this.coolerType.LastIndexOf('.') + 1));
				data = data.Replace("<PGAS>", this.purgeGas.Substring(this.purgeGas.LastIndexOf('.') + 1));
				data = data.Replace("<PANTYPE>", this.panType.Substring(this.panType.LastIndexOf('.') + 1));
				data = data.Replace("<HRATE>", string.Format("{0:0.00}", this.heatingRate));

				// The experiment guid is already a string, so this inserts it unchanged.
				data = data.Replace("<SOURCEFILES>", this.experimentGuid.ToString(CultureInfo.InvariantCulture));
			}

			return data;
		}

		#endregion ToString
		
		#endregion Public Overrides
	}

	#endregion dbTZeroCalData
}
