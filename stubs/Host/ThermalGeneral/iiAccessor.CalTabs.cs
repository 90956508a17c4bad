// Stand-in for the host program's instrument accessor (CalroVex.ThermalGeneral.iiAccessor), the part the
// calibration views use: a template procedure made ready for the instrument, and the instrument's
// error and warning list shown to the user.
using System;
using CalroVex.Instrument;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        /// <summary>The name of the instrument's list of errors and warnings.</summary>
        public const string ErrorAndWarningListName = "Instrument.StatusBlock.ErrorsAndWarnings";

        /// <summary>
        /// The procedure of a template, ready to run within the instrument's temperature limits.
        /// The stand-in procedures carry no temperature limits of their own, so the procedure is
        /// given back as it is, whether or not the limits are to be applied.
        /// </summary>
        public static object GetProcedureWithTempLimits(object procedure, bool applyInstrumentLimits = true)
        {
            return procedure;
        }

        /// <summary>Shows the instrument's list of errors and warnings in a message box.</summary>
        public static void ShowInstrumentErrorAndWarning()
        {
            TAListSet<string> list = SimulatedInstrument.Current.GetValue(ErrorAndWarningListName, typeof(TAListSet<string>)) as TAListSet<string>;
            string text = list == null || list.items.Length == 0 ? "None" : string.Join(Environment.NewLine, list.items);
            TAMessageBox.Show(MainApp.App?.MainForm, "Instrument errors and warnings", text);
        }
    }
}
