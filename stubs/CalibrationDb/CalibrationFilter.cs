// Stand-in for the host program's calibration history filter (the filter text that
// CalroVex.ThermalGeneral.Calibrations.CalFilterSelectionForm makes and CalibrationAccessor applies):
// name and description contain a text, saved from and until a date. As text it is
// "name=...;description=...;from=yyyy-MM-dd;to=yyyy-MM-dd" (values escaped, empty parts left out).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data.Common;

namespace CalroVex.ThermalGeneral.ExperimentHistory
{
    public class CalibrationFilter
    {
        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>Text the record's name contains (case ignored), or empty.</summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>Text the record's description contains (case ignored), or empty.</summary>
        public string Description { get; set; } = string.Empty;

        /// <summary>The first day of records shown, or null.</summary>
        public DateTime? From { get; set; }

        /// <summary>The last day of records shown, or null.</summary>
        public DateTime? To { get; set; }

        /// <summary>The filter of that text; an empty filter for null or empty text.</summary>
        public static CalibrationFilter Parse(string text)
        {
            CalibrationFilter filter = new CalibrationFilter();
            if (string.IsNullOrEmpty(text))
            {
                return filter;
            }
            foreach (string part in text.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string value = Uri.UnescapeDataString(part.Substring(eq + 1));
                switch (part.Substring(0, eq))
                {
                    case "name":
                        filter.Name = value;
                        break;
                    case "description":
                        filter.Description = value;
                        break;
                    case "from":
                        filter.From = DateTime.ParseExact(value, DateFormat, CultureInfo.InvariantCulture);
                        break;
                    case "to":
                        filter.To = DateTime.ParseExact(value, DateFormat, CultureInfo.InvariantCulture);
                        break;
                }
            }
            return filter;
        }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            if (!string.IsNullOrEmpty(Name))
            {
                parts.Add("name=" + Uri.EscapeDataString(Name));
            }
            if (!string.IsNullOrEmpty(Description))
            {
                parts.Add("description=" + Uri.EscapeDataString(Description));
            }
            if (From.HasValue)
            {
                parts.Add("from=" + From.Value.ToString(DateFormat, CultureInfo.InvariantCulture));
            }
            if (To.HasValue)
            {
                parts.Add("to=" + To.Value.ToString(DateFormat, CultureInfo.InvariantCulture));
            }
            return string.Join(";", parts);
        }

        /// <summary>The filter's conditions as " and ..." SQL, its values added to the command as parameters.</summary>
        internal string ToSql(DbCommand command)
        {
            string sql = string.Empty;
            if (!string.IsNullOrEmpty(Name))
            {
                sql += " and strpos(lower(coalesce(name, '')), lower(@filtername)) > 0";
                CalibrationAccessor.Add(command, "filtername", Name);
            }
            if (!string.IsNullOrEmpty(Description))
            {
                sql += " and strpos(lower(coalesce(description, '')), lower(@filterdescription)) > 0";
                CalibrationAccessor.Add(command, "filterdescription", Description);
            }
            if (From.HasValue)
            {
                sql += " and datetime >= @filterfrom";
                CalibrationAccessor.Add(command, "filterfrom", From.Value.Date);
            }
            if (To.HasValue)
            {
                sql += " and datetime < @filterto";
                CalibrationAccessor.Add(command, "filterto", To.Value.Date.AddDays(1));
            }
            return sql;
        }
    }
}
