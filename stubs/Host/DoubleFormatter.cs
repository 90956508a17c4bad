// Stand-in for the host program's number formatter (CalroVex.CommonComponents.General.DoubleFormatter):
// a value as text in a fixed, scientific or engineering form with a given precision.
using System;
using System.Globalization;

namespace CalroVex.CommonComponents.General
{
    public static class DoubleFormatter
    {
        public enum DoubleFormat
        {
            /// <summary>Fixed point with the given number of decimals.</summary>
            fFormat,
            fixpt,
            fixedStandard,
            /// <summary>Mantissa and exponent with the given number of decimals.</summary>
            ScientificFormatD,
            /// <summary>Fixed point for ordinary magnitudes, otherwise an exponent that is a multiple of three.</summary>
            Engineering,
        }

        /// <summary>
        /// The value as text in the current culture; with <paramref name="pad"/> it is padded on the
        /// left to <paramref name="width"/> characters.
        /// </summary>
        public static string Format(double value, DoubleFormat format, int width, int precision, bool pad)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            string decimals = precision.ToString(CultureInfo.InvariantCulture);
            string text;
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                text = value.ToString(culture);
            }
            else if (format == DoubleFormat.ScientificFormatD)
            {
                text = value.ToString("E" + decimals, culture);
            }
            else if (format == DoubleFormat.Engineering && value != 0 && (Math.Abs(value) < 1e-3 || Math.Abs(value) >= 1e6))
            {
                int exponent = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3) * 3;
                text = (value / Math.Pow(10, exponent)).ToString("F" + decimals, culture) + "E" + exponent.ToString("+0;-0", CultureInfo.InvariantCulture);
            }
            else
            {
                text = value.ToString("F" + decimals, culture);
            }
            return pad ? text.PadLeft(width) : text;
        }
    }
}
