// Stand-in for the host program's resource assembly (CalroVex.ThermalResources.Properties.Resources):
// the report templates the plug-in fills to print calibration records and calibration results.
// Each holds every <FIELD> the plug-in replaces. The record headers and the calibration-set header
// keep the resource form "\n" / "\t" as literal backslash text (the code turns them into newlines and
// tabs) and open with "title [date]", the '[' being where an undated record is cut.

namespace CalroVex.ThermalResources.Properties
{
    public static partial class Resources
    {
        #region Calibration record headers (literal \n and \t)

        /// <summary>The text an undated record shows after its header's '['.</summary>
        public static string NotSpecifiedHeader => "Date not specified]";

        /// <summary>The TZero record (dbTZeroCalData).</summary>
        public static string TZeroHeader =>
            "TZero Calibration [<MONTH>/<DAY>/<YEAR> <HOUR>:<MINUTE>:<SECOND> <AMPM>]\\n" +
            "\\tName:\\t<NAME>\\n" +
            "\\tDescription:\\t<DESC>\\n" +
            "\\tLower temperature (°C):\\t<LTEMP>\\n" +
            "\\tUpper temperature (°C):\\t<UTEMP>\\n" +
            "\\tDelta T slope:\\t<DTSLOPE>\\n" +
            "\\tDelta T offset:\\t<DTOFFSET>\\n" +
            "\\tDelta T0 slope:\\t<DT0SLOPE>\\n" +
            "\\tDelta T0 offset:\\t<DT0OFFSET>\\n" +
            "\\tCell serial number:\\t<CELLSERIAL>\\n" +
            "\\tCooler type:\\t<CTYPE>\\n" +
            "\\tPurge gas:\\t<PGAS>\\n" +
            "\\tPan type:\\t<PANTYPE>\\n" +
            "\\tHeating rate (°C/min):\\t<HRATE>\\n" +
            "\\tSource files:\\t<SOURCEFILES>";

        /// <summary>The temperature record (dbTempCalData); its table follows at &lt;TABLE&gt;.</summary>
        public static string TemperatureHeader =>
            "Temperature Calibration [<MONTH>/<DAY>/<YEAR> <HOUR>:<MINUTE>:<SECOND> <AMPM>]\\n" +
            "\\tName:\\t<NAME>\\n" +
            "\\tDescription:\\t<DESC>\\n" +
            "\\tMaterial:\\t<MUSED>\\n" +
            "\\tMass (mg):\\t<MASS>\\n" +
            "\\tHeat flow type:\\t<HFTYPE>\\n" +
            "\\tCell serial number:\\t<CELLSERIAL>\\n" +
            "\\tCooler type:\\t<CTYPE>\\n" +
            "\\tPurge gas:\\t<PGAS>\\n" +
            "\\tPan type:\\t<PANTYPE>\\n" +
            "\\tHeating rate (°C/min):\\t<HRATE>\\n" +
            "\\tSource files:\\t<SOURCEFILES>\\n" +
            "<TABLE>";

        /// <summary>The column heads of the temperature record's table.</summary>
        public static string TemperatureTableHeader =>
            "\\tStandard\\tOnset (°C)\\tT1 (°C)\\tT4 (°C)\\tT4P (°C)\\n";

        /// <summary>One row of the temperature record's table (the code adds the newline).</summary>
        public static string TemperatureTableEntry =>
            "\\t<NAME>\\t<OVALUE>\\t<CT1>\\t<CT4>\\t<CT4P>";

        /// <summary>The cell constant record (dbKCellCalData).</summary>
        public static string CellConstantHeader =>
            "Cell Constant Calibration [<MONTH>/<DAY>/<YEAR> <HOUR>:<MINUTE>:<SECOND> <AMPM>]\\n" +
            "\\tName:\\t<NAME>\\n" +
            "\\tDescription:\\t<DESC>\\n" +
            "\\tCell constant T1:\\t<KCELLT1>\\n" +
            "\\tCell constant T4:\\t<KCELLT4>\\n" +
            "\\tCell constant T4P:\\t<KCELLT4P>\\n" +
            "\\tMaterial:\\t<MUSED>\\n" +
            "\\tMass (mg):\\t<MASS>\\n" +
            "\\tHeat flow type:\\t<HFTYPE>\\n" +
            "\\tCell serial number:\\t<CELLSERIAL>\\n" +
            "\\tCooler type:\\t<CTYPE>\\n" +
            "\\tPurge gas:\\t<PGAS>\\n" +
            "\\tPan type:\\t<PANTYPE>\\n" +
            "\\tHeating rate (°C/min):\\t<HRATE>\\n" +
            "\\tSource files:\\t<SOURCEFILES>";

        /// <summary>The standard heat capacity record (dbStdHCCalData).</summary>
        public static string SHCHeader =>
            "Heat Capacity Calibration [<MONTH>/<DAY>/<YEAR> <HOUR>:<MINUTE>:<SECOND> <AMPM>]\\n" +
            "\\tName:\\t<NAME>\\n" +
            "\\tDescription:\\t<DESC>\\n" +
            "\\tMaterial:\\t<MUSED>\\n" +
            "\\tMass (mg):\\t<MASS>\\n" +
            "\\tHeat flow type:\\t<HFTYPE>\\n" +
            "\\tCell serial number:\\t<CELLSERIAL>\\n" +
            "\\tCooler type:\\t<CTYPE>\\n" +
            "\\tPurge gas:\\t<PGAS>\\n" +
            "\\tPan type:\\t<PANTYPE>\\n" +
            "\\tHeating rate (°C/min):\\t<HRATE>\\n" +
            "\\tSource files:\\t<SOURCEFILES>";

        /// <summary>The reversing heat capacity record (dbRevHCCalData).</summary>
        public static string MDSCHeatCapacityHeader =>
            "Reversing Heat Capacity Calibration [<MONTH>/<DAY>/<YEAR> <HOUR>:<MINUTE>:<SECOND> <AMPM>]\\n" +
            "\\tName:\\t<NAME>\\n" +
            "\\tDescription:\\t<DESC>\\n" +
            "\\tMaterial:\\t<MUSED>\\n" +
            "\\tMass (mg):\\t<MASS>\\n" +
            "\\tHeat flow type:\\t<HFTYPE>\\n" +
            "\\tCell serial number:\\t<CELLSERIAL>\\n" +
            "\\tPurge gas:\\t<PGAS>\\n" +
            "\\tPan type:\\t<PANTYPE>\\n" +
            "\\tHeating rate (°C/min):\\t<HRATE>";

        /// <summary>The printed calibration set of the instrument (GeneralCalibrationTab); each record
        /// field is a whole record text ending in a newline.</summary>
        public static string GlobalCalibrationHeader =>
            "Calibration Set\\n\\n" +
            "Instrument:\\t<INAME>\\n" +
            "Address:\\t<IIP>\\n" +
            "Serial number:\\t<ISERIAL>\\n" +
            "Printed:\\t<DATE>\\n\\n" +
            "<T0SET>\\n" +
            "<CELLSET>\\n" +
            "<TEMPSET>\\n" +
            "<STDHEAT>\\n" +
            "<MDSCHEAT>";

        #endregion

        #region Calibration results print templates (used as they are)

        /// <summary>The printed TZero calibration results (TZeroCalTab).</summary>
        public static string TZeroCalibrationTemplate =>
            "TZero Calibration\n\n" +
            "Name:\t<NAME>\n" +
            "Description:\t<DESC>\n" +
            "Cell serial number:\t<SERIAL>\n" +
            "Baseline run:\t<BRUN>\n" +
            "Sapphire run:\t<SRUN>\n" +
            "Lower temperature (°C):\t<LTEMP>\n" +
            "Upper temperature (°C):\t<UTEMP>\n" +
            "Heating rate (°C/min):\t<HRATE>\n" +
            "Pan type:\t<PTYPE>\n" +
            "Purge gas:\t<PGAS>\n" +
            "Cooler type:\t<CTYPE>\n" +
            "Analysis:\t<ANALYSIS>\n" +
            "Delta T slope:\t<DSLOPE>\n" +
            "Delta T offset:\t<DOFFSET>\n" +
            "Delta T0 slope:\t<DT0SLOPE>\n" +
            "Delta T0 offset:\t<DT0OFFSET>\n";

        /// <summary>The printed heat capacity calibration results (HeatCapCalTab).</summary>
        public static string HeatCapCalibrationTemplate =>
            "Heat Capacity Calibration\n\n" +
            "Name:\t<NAME>\n" +
            "Description:\t<DESC>\n" +
            "Cell serial number:\t<SERIAL>\n" +
            "Baseline run:\t<BRUN>\n" +
            "Lower temperature (°C):\t<LTEMP>\n" +
            "Upper temperature (°C):\t<UTEMP>\n" +
            "Heating rate (°C/min):\t<HRATE>\n" +
            "Pan type:\t<PTYPE>\n" +
            "Purge gas:\t<PGAS>\n" +
            "Cooler type:\t<CTYPE>\n";

        /// <summary>The printed temperature and cell constant calibration results (TempCalSetTab);
        /// the table of runs follows at &lt;TABLE&gt;.</summary>
        public static string TemperatureCellConstantTemplate =>
            "Temperature and Cell Constant Calibration\n\n" +
            "Name:\t<NAME>\n" +
            "Description:\t<DESC>\n" +
            "Cell serial number:\t<SERIAL>\n" +
            "Pan type:\t<PTYPE>\n" +
            "Heating rate (°C/min):\t<HRATE>\n" +
            "Purge gas:\t<PGAS>\n" +
            "Cooler type:\t<CTYPE>\n\n" +
            "<TABLE>";

        #endregion
    }
}
