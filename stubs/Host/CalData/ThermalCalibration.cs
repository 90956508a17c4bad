// Stand-in for the host program's thermal calibration support (CalroVex.ThermalCommon,
// CalroVex.ThermalCommon.Calibration, CalroVex.CommonComponents.ResultsHandler): the ids of the scalars
// a calibration run leaves in its results file, the ramp types of calibration runs, the calibration
// notification ids, the helpers that show scalars in text boxes, and the automatic calibration mode
// kept per document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;

namespace CalroVex.CommonComponents.ResultsHandler
{
    /// <summary>Ids of the general scalars of a results file.</summary>
    public static class ScalarIds
    {
        public static readonly Guid HeatingRate = new Guid("5e1f0c04-0000-4000-8000-000000000001");
        public static readonly Guid InstrumentSerialNumber = new Guid("5e1f0c04-0000-4000-8000-000000000002");
        public static readonly Guid Material = new Guid("5e1f0c04-0000-4000-8000-000000000003");
        public static readonly Guid ThermalSampleSize = new Guid("5e1f0c04-0000-4000-8000-000000000004");
    }
}

namespace CalroVex.ThermalCommon
{
    /// <summary>Ids of the scalars a thermal calibration run leaves in its results file.</summary>
    public static class ThermalScalarIds
    {
        public static readonly Guid TZereoCalId = new Guid("5e1f0c05-0000-4000-8000-000000000001");
        public static readonly Guid ExperimentId = new Guid("5e1f0c05-0000-4000-8000-000000000002");
        public static readonly Guid LowerTempLimit = new Guid("5e1f0c05-0000-4000-8000-000000000003");
        public static readonly Guid UpperTempLimit = new Guid("5e1f0c05-0000-4000-8000-000000000004");
        public static readonly Guid DeltaTCalSlope = new Guid("5e1f0c05-0000-4000-8000-000000000005");
        public static readonly Guid DeltaTCalOffset = new Guid("5e1f0c05-0000-4000-8000-000000000006");
        public static readonly Guid DeltaTZeroCalSlope = new Guid("5e1f0c05-0000-4000-8000-000000000007");
        public static readonly Guid DeltaTZeroCalOffset = new Guid("5e1f0c05-0000-4000-8000-000000000008");
        public static readonly Guid AltCalibrationId = new Guid("5e1f0c05-0000-4000-8000-000000000009");
        public static readonly Guid SelectHeatFlow = new Guid("5e1f0c05-0000-4000-8000-00000000000a");
        public static readonly Guid CoolerTypeId = new Guid("5e1f0c05-0000-4000-8000-00000000000b");
        public static readonly Guid CellSerialNumber = new Guid("5e1f0c05-0000-4000-8000-00000000000c");
        public static readonly Guid PanTypeId = new Guid("5e1f0c05-0000-4000-8000-00000000000d");
        public static readonly Guid GasTypeId = new Guid("5e1f0c05-0000-4000-8000-00000000000e");
        public static readonly Guid HeatCapRefFile = new Guid("5e1f0c05-0000-4000-8000-00000000000f");
        public static readonly Guid TZeroBaselineFile = new Guid("5e1f0c05-0000-4000-8000-000000000010");
        public static readonly Guid TZeroSapphireFile = new Guid("5e1f0c05-0000-4000-8000-000000000011");

        /// <summary>The object type id of the automatic temperature calibration's view settings.</summary>
        public const int ThermalAutoCalibration = 12547;
    }

    /// <summary>Ramp types of calibration runs, as a zone records them.</summary>
    public enum RampType
    {
        Normal = 0,
        DirectHeatCapacity = 2,
        DSCCAL = 9,
    }

    public static class RampTypeExtensions
    {
        public static ushort ToUShort(this RampType rampType)
        {
            return (ushort)rampType;
        }
    }

    /// <summary>Notification ids of the thermal calibrations.</summary>
    public enum ThermalMessages : ushort
    {
        TemperatureOffsetOK = 10810,
        TemperatureOffsetFailed,
        TemperatureOffsetCommitException,
        KCellOK,
        KCellFailed,
        KCellCommitException,
        CalibrationAutoCommit,
    }

    /// <summary>Shows scalars in text boxes.</summary>
    public static class ScalarFormHelper
    {
        /// <summary>The value in fixed point with <paramref name="precision"/> decimals, padded to <paramref name="width"/>.</summary>
        public static string DoubleFmt(double value, int width, int precision)
        {
            return DoubleFormatter.Format(value, DoubleFormatter.DoubleFormat.fixpt, width, precision, false);
        }

        /// <summary>Shows the scalar's number; an empty box when the bucket has no such scalar.</summary>
        public static void FromScalarDbl(ScalarBucket sb, Guid id, TextBox box, DoubleFormatter.DoubleFormat format, int width, int precision)
        {
            box.Text = sb.Contains(id) ? DoubleFormatter.Format(sb[id].GetNumericValue(), format, width, precision, false) : string.Empty;
        }

        /// <summary>Shows the scalar's text; an empty box when the bucket has no such scalar.</summary>
        public static void FromScalarStr(ScalarBucket sb, Guid id, TextBox box)
        {
            box.Text = sb.Contains(id) ? sb[id].GetString() : string.Empty;
        }
    }

    /// <summary>Shows scalars whose value is an instrument string id.</summary>
    public static class ScalarFormHelperNG
    {
        /// <summary>Shows the display text of the string id the scalar holds (e.g. a pan type key).</summary>
        public static void FromScalarStrNameSpace(ScalarBucket sb, Guid id, TextBox box)
        {
            box.Text = sb.Contains(id) ? iiAccessor.GetInstString(sb[id].GetString(), null) : string.Empty;
        }
    }
}

namespace CalroVex.ThermalCommon.Calibration
{
    /// <summary>The automatic calibration mode of each document (what to do when its results view opens).</summary>
    public static class AutoCalThermalFactory
    {
        private static readonly Dictionary<IAppDoc, AutoCalAction> modes = new Dictionary<IAppDoc, AutoCalAction>();

        /// <summary>The document's mode; None for a document without one.</summary>
        public static AutoCalAction GetAnalysisMode(IAppDoc doc)
        {
            AutoCalAction mode;
            return doc != null && modes.TryGetValue(doc, out mode) ? mode : AutoCalAction.None;
        }

        public static void SetAnalysisMode(IAppDoc doc, AutoCalAction mode)
        {
            if (doc != null)
            {
                modes[doc] = mode;
            }
        }
    }
}
