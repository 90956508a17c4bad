// Stand-in for host program parts the calibration views use (CalroVex.ThermalGeneral.Calibrations,
// CalroVex.ThermalGeneral.ExperimentHistory, CalroVex.ThermalCommon.Analysis, CalroVex.XmlRpc,
// CalroVex.CommonComponents.General): the calibration history filter dialog, the history view's
// mode, the experiment location table, the instrument call exception, results transactions and the
// TZero cell table of a TZero calibration run.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalGeneral.ExperimentHistory;

namespace CalroVex.ThermalGeneral.Calibrations
{
    /// <summary>
    /// The dialog that edits the filter of a calibration type's history list: name and description
    /// contain a text, saved from and until a date. A test may set <see cref="Answer"/> to answer
    /// it instead of a person (it may change the form's fields first).
    /// </summary>
    public class CalFilterSelectionForm : Form
    {
        private readonly TextBox nameBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox descriptionBox = new TextBox { Dock = DockStyle.Fill };
        private readonly DateTimePicker fromPicker = new DateTimePicker { ShowCheckBox = true, Checked = false, Dock = DockStyle.Fill };
        private readonly DateTimePicker toPicker = new DateTimePicker { ShowCheckBox = true, Checked = false, Dock = DockStyle.Fill };

        public CalFilterSelectionForm(string calType, string filter)
        {
            CalType = calType;
            Text = "Filter: " + iiAccessor.GetInstString(calType, null);
            CalibrationFilter f = CalibrationFilter.Parse(filter);
            nameBox.Text = f.Name;
            descriptionBox.Text = f.Description;
            if (f.From.HasValue)
            {
                fromPicker.Value = f.From.Value;
                fromPicker.Checked = true;
            }
            if (f.To.HasValue)
            {
                toPicker.Value = f.To.Value;
                toPicker.Checked = true;
            }
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            layout.Controls.AddRange(new Control[]
            {
                new Label { Text = "Name contains", AutoSize = true }, nameBox,
                new Label { Text = "Description contains", AutoSize = true }, descriptionBox,
                new Label { Text = "Saved from", AutoSize = true }, fromPicker,
                new Label { Text = "Saved until", AutoSize = true }, toPicker,
            });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(layout);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(420, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Answers the dialog in place of a person, when set.</summary>
        public static Func<CalFilterSelectionForm, DialogResult> Answer { get; set; }

        /// <summary>The calibration type whose filter is edited.</summary>
        public string CalType { get; }

        public string NameContains
        {
            get { return nameBox.Text; }
            set { nameBox.Text = value; }
        }

        public string DescriptionContains
        {
            get { return descriptionBox.Text; }
            set { descriptionBox.Text = value; }
        }

        public DateTime? From
        {
            get { return fromPicker.Checked ? fromPicker.Value.Date : (DateTime?)null; }
            set { fromPicker.Checked = value.HasValue; if (value.HasValue) fromPicker.Value = value.Value; }
        }

        public DateTime? To
        {
            get { return toPicker.Checked ? toPicker.Value.Date : (DateTime?)null; }
            set { toPicker.Checked = value.HasValue; if (value.HasValue) toPicker.Value = value.Value; }
        }

        /// <summary>The filter as the form's fields give it (see <see cref="CalibrationFilter"/>).</summary>
        public string Filter => new CalibrationFilter { Name = NameContains, Description = DescriptionContains, From = From, To = To }.ToString();

        /// <summary>Shows the dialog, or lets <see cref="Answer"/> answer it.</summary>
        public new DialogResult ShowDialog()
        {
            return Answer != null ? Answer(this) : base.ShowDialog();
        }
    }
}

namespace CalroVex.ThermalGeneral.ExperimentHistory
{
    /// <summary>The host's experiment history view.</summary>
    public static class TAHistoryView
    {
        /// <summary>Whether the history shown is the local one (no location table of the instrument's data files).</summary>
        public static bool IsLocal { get; set; }
    }

    /// <summary>The experiment history's location table: where the data file of each experiment is.</summary>
    public static class ProcedureHistoryAccessor
    {
        private static readonly Dictionary<string, string> locations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Records where the data file of an experiment is.</summary>
        public static void AddLocation(string experimentGuid, string path)
        {
            locations[experimentGuid] = path;
        }

        /// <summary>The data file of each experiment, null for an experiment not in the table.</summary>
        public static string[] GetPathFromLocationTable(string[] experimentGuids)
        {
            return experimentGuids.Select(g => { string p; return locations.TryGetValue(g.Trim(), out p) ? p : null; }).ToArray();
        }
    }
}

namespace CalroVex.XmlRpc
{
    /// <summary>An instrument call failed.</summary>
    public class TAXmlRpcException : Exception
    {
        public TAXmlRpcException(string message) : base(message)
        {
        }
    }
}

namespace CalroVex.CommonComponents.General
{
    /// <summary>A change of a results file: others wait for it to end (dispose it to end it).</summary>
    public sealed class Transaction : IDisposable
    {
        private readonly object key;

        private Transaction(object key)
        {
            this.key = key;
            Monitor.Enter(key);
        }

        public static Transaction On(ResultsFile rf)
        {
            return new Transaction(rf.Key);
        }

        public void Dispose()
        {
            Monitor.Exit(key);
        }
    }
}

namespace CalroVex.ThermalCommon.Analysis
{
    /// <summary>The TZero cell table of a TZero calibration run.</summary>
    public static class TZeroCalResultsFactory
    {
        /// <summary>The columns of the table: temperature, sample and reference thermal resistance and heat capacity.</summary>
        public static readonly Guid[] TableVariables =
        {
            VariableConstants.Temperature,
            new Guid("5e1f0c06-0000-4000-8000-000000000001"),
            new Guid("5e1f0c06-0000-4000-8000-000000000002"),
            new Guid("5e1f0c06-0000-4000-8000-000000000003"),
            new Guid("5e1f0c06-0000-4000-8000-000000000004"),
        };

        /// <summary>
        /// The table (n rows of the five columns) from the first zone that has all five variables:
        /// the rows with all values known; an empty table when no zone has them.
        /// </summary>
        public static float[,] TZeroBlob(ResultsFile rf)
        {
            ResultsZone zone = rf.Zones.FirstOrDefault(z => TableVariables.All(z.Matrix.HasVariable));
            if (zone == null)
            {
                return new float[0, 5];
            }
            List<float[]> rows = new List<float[]>();
            for (int p = 0; p < zone.Matrix.PointCount; p++)
            {
                float[] row = TableVariables.Select(v => (float)zone.Matrix.GetValue(v, p)).ToArray();
                if (!row.Any(float.IsNaN))
                {
                    rows.Add(row);
                }
            }
            float[,] table = new float[rows.Count, 5];
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < 5; c++)
                {
                    table[r, c] = rows[r][c];
                }
            }
            return table;
        }
    }
}
