// Stand-in for the host program's thermal instrument base (CalroVex.ThermalGeneral.ThermalInstrument), its
// results-manager part: the calibration transformations of the results file open in the host, and the
// checks the plug-in makes of its arguments.
using System;
using System.Linq;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    public abstract partial class ThermalInstrument
    {
        /// <summary>The calibration views of the results-manager transformations, by transformation name.</summary>
        private static readonly string[] Transformations =
        {
            "TZeroCalibrationTransformation", "TempCalSetTransformation", "HeatCapCalTransformation"
        };

        private static string TransformationName(string command)
        {
            return command.StartsWith("ResultsManager", StringComparison.Ordinal) ? command.Substring("ResultsManager".Length) : command;
        }

        /// <summary>Whether the transformation (named with or without "ResultsManager") can act on the active results file.</summary>
        protected bool CanbeTransformedFromFilesInHistoryView(string command)
        {
            return Transformations.Contains(TransformationName(command)) && (MainApp.App as IDocViewApp)?.ActiveDoc is IResultsDoc;
        }

        /// <summary>
        /// Opens the calibration view of the transformation on the active results file; the
        /// temperature and cell constant set is first made from the selected results files.
        /// </summary>
        protected void ImplementCalibrationFromFilesInHistoryView(string command)
        {
            if (!CanbeTransformedFromFilesInHistoryView(command))
            {
                return;
            }
            string name = TransformationName(command);
            AppViewType type = name.StartsWith("TZero") ? AppViewType.TZeroView
                : name.StartsWith("TempCalSet") ? AppViewType.TempCalSetView
                : AppViewType.HeatCapView;
            if (type == AppViewType.TempCalSetView)
            {
                Analysis.TempCalSetTransform.Transform(MainApp.App.GetSelectedDocuments().OfType<IResultsDoc>());
            }
            MainApp.App.ShowResultsView(MainApp.App.ActiveDoc, type);
        }
    }
}

namespace CalroVex.ThermalGeneral
{
    public static class CheckArgument
    {
        public static void EnsureNotNull(params object[] arguments)
        {
            if (arguments == null || arguments.Any(a => a == null))
            {
                throw new ArgumentNullException(nameof(arguments));
            }
        }
    }

    public partial interface IOwnerDrawInstrument
    {
        object CreateInstrumentObject(System.Windows.Forms.Control parentControl, string nameOfObject, out Type retType, object[] arguments);
    }
}
