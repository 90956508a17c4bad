// Stand-in for the host program's experiment windows and helpers (CalroVex.ThermalGeneral): the
// experiment form that holds an instrument's sample-info panel, the reference pan popup, the file
// name token dialog, the folder browser and the file-name helper. Plain WinForms windows with the
// members the plug-in calls; the dialogs a test would meet have an answer hook.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    /// <summary>
    /// The experiment view of an instrument: a header line and the instrument's sample-info panel,
    /// which it builds from the type the instrument names through its
    /// (Panel, Form, iiAccessor, IThermalInstrument) constructor.
    /// </summary>
    public class NGExperimentForm : Form
    {
        private iiAccessor accessor;

        public NGExperimentForm(Control parent, iiAccessor accessor, ResultsFile resultsFile, Type sampleInfoFormType)
        {
            this.accessor = accessor;
            ResultsFile = resultsFile;
            Name = "NGExperimentForm";
            FormBorderStyle = FormBorderStyle.None;
            lblNamespace = new Label { Name = "lblNamespace", Dock = DockStyle.Top, Height = 20 };
            SampleInfoPanel = new Panel { Name = "pnlSampleInfo", Dock = DockStyle.Fill, AutoScroll = true };
            MethodForm = new TAMethodForm { Name = "TAMethodForm", Text = "Procedure", TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Right, Width = 260 };
            MethodForm.Controls.Add(new TAMethodEditListView { Dock = DockStyle.Fill, Accessor = accessor });
            Controls.Add(SampleInfoPanel);
            Controls.Add(MethodForm);
            Controls.Add(lblNamespace);
            // The procedure form is shown once this form is: on Mono a child form made visible before
            // its parent is laid out in an endless loop.
            VisibleChanged += (s, e) =>
            {
                if (Visible && !MethodForm.Visible)
                {
                    BeginInvoke((Action)(() => MethodForm.Visible = true));
                }
            };
            if (parent != null)
            {
                TopLevel = false;
                Dock = DockStyle.Fill;
                parent.Controls.Add(this);
                Visible = true;
            }
            if (sampleInfoFormType != null)
            {
                IThermalInstrument instrument = (MainApp.App as IHasInstrument)?.Instrument as IThermalInstrument;
                SampleInfoForm = (Form)Activator.CreateInstance(sampleInfoFormType, SampleInfoPanel, this, accessor, instrument);
                SampleInfoForm.Dock = DockStyle.Fill;
                SampleInfoForm.Visible = true;
            }
        }

        /// <summary>Raised when the form switches to another accessor (the instrument connected or left); the sender is the new accessor.</summary>
        public event EventHandler InstAccessorChanged;

        /// <summary>The run number line above the sample information.</summary>
        public Label lblNamespace;

        public Panel SampleInfoPanel { get; }

        /// <summary>The sample-info panel of the instrument.</summary>
        public Form SampleInfoForm { get; }

        public ResultsFile ResultsFile { get; }

        /// <summary>The procedure editor of the view (named "TAMethodForm").</summary>
        public TAMethodForm MethodForm { get; }

        public iiAccessor Accessor
        {
            get { return accessor; }
            set
            {
                accessor = value;
                InstAccessorChanged?.Invoke(accessor, EventArgs.Empty);
            }
        }

        /// <summary>Tells the sample-info panel that the instrument's run state changed.</summary>
        public void RunStateChanged()
        {
            SampleInfoForm?.GetType().GetMethod("RunStateChanged", Type.EmptyTypes)?.Invoke(SampleInfoForm, null);
        }

        /// <summary>Lets the sample-info panel follow the table view.</summary>
        public void HookupTableViewEvent(TATableViewForm tableView)
        {
            (SampleInfoForm as ITATableViewEvents)?.HookTableViewEvent(tableView);
        }

        /// <summary>Starts editing the selected sequence; this stand-in shows the experiment view.</summary>
        public void EditSequence()
        {
            BringToFront();
        }
    }

    /// <summary>
    /// The reference pan popup: one row per reference pan of the instrument, in pan-number order.
    /// Double-clicking a row (or Enter) picks it and closes the popup; the owner reads the selected row.
    /// </summary>
    public class ReferencePanForm : Form
    {
        public ReferencePanForm(iiAccessor accessor, Point screenPos, Form owner)
        {
            Accessor = accessor;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = screenPos;
            Size = new Size(420, 200);
            Text = "Reference pans";
            DataGridView1 = new DataGridView
            {
                Name = "dataGridView1",
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            DataGridView1.Columns.Add("ReferencePanNumber", "Pan");
            DataGridView1.Columns.Add("PanType", "Pan type");
            DataGridView1.Columns.Add("ReferenceSize", "Size");
            DataGridView1.Columns.Add("ReferencePanMass", "Pan mass");
            foreach (ReferenceData data in iiAccessor.GetReferncePanInfoArray(accessor) ?? new ReferenceData[0])
            {
                DataGridView1.Rows.Add(data.ReferencePanNumber, accessor?.GetInstString(data.PanType),
                    data.ReferenceSize.ToString(CultureInfo.CurrentCulture), data.ReferencePanMass.ToString(CultureInfo.CurrentCulture));
            }
            DataGridView1.ClearSelection();
            DataGridView1.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Close(); };
            DataGridView1.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Close(); };
            Controls.Add(DataGridView1);
            if (owner != null && !owner.TopLevel)
            {
                owner = owner.FindForm()?.TopLevelControl as Form ?? owner.ParentForm;
            }
            if (owner != null && owner.TopLevel)
            {
                Owner = owner;
            }
        }

        public iiAccessor Accessor { get; }

        /// <summary>The reference pan number the popup opened with.</summary>
        public int OrgIndex { get; set; }

        /// <summary>Whether the popup was opened from a procedure template.</summary>
        public bool InTemplate { get; set; }

        /// <summary>Whether the table is being edited (then closing picks nothing).</summary>
        public bool Editing { get; set; }

        /// <summary>The reference pans, one row each.</summary>
        public DataGridView DataGridView1 { get; }
    }

    /// <summary>Inserts file-name tokens (such as &lt;samplename&gt;) into a file-name template box.</summary>
    public class TokenDialog : Form
    {
        private readonly RichTextBox target;
        private readonly ListBox tokens = new ListBox { Dock = DockStyle.Fill };

        public TokenDialog(RichTextBox target, object owner)
        {
            this.target = target;
            Text = "Tokens";
            Size = new Size(240, 300);
            tokens.Items.AddRange(FileNamingHelper.Tokens);
            tokens.DoubleClick += (s, e) => InsertSelected();
            Controls.Add(tokens);
        }

        /// <summary>Inserts the selected token at the caret of the target box.</summary>
        public void InsertSelected()
        {
            if (tokens.SelectedItem != null && target != null)
            {
                target.SelectedText = "<" + tokens.SelectedItem + ">";
            }
        }
    }

    /// <summary>
    /// Picks a folder. <see cref="Answer"/>, when set, gives the folder instead of a person (null for
    /// Cancel).
    /// </summary>
    public class TAFolderBrowser
    {
        public static Func<string> Answer { get; set; }

        public string SelectedDirectory { get; set; }

        public DialogResult ShowDialog()
        {
            if (Answer != null)
            {
                SelectedDirectory = Answer();
                return SelectedDirectory == null ? DialogResult.Cancel : DialogResult.OK;
            }
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = SelectedDirectory ?? string.Empty })
            {
                DialogResult result = dialog.ShowDialog();
                SelectedDirectory = dialog.SelectedPath;
                return result;
            }
        }
    }

    /// <summary>Builds data file names from a template of &lt;token&gt;s and the values of a procedure.</summary>
    public static class FileNamingHelper
    {
        /// <summary>The tokens a file-name template may hold.</summary>
        public static readonly string[] Tokens = { "samplename", "operator", "project", "date", "time", "instrumentserialnumber", "instrumenttype" };

        /// <summary>The file name used when a template resolves to nothing.</summary>
        public static string DefaultFileName => "Untitled";

        /// <summary>
        /// Replaces each &lt;token&gt; of <paramref name="template"/> with the procedure's value (sample
        /// name, operator, project), the date or time of <paramref name="time"/>, or the instrument's
        /// serial number or type; an unknown token becomes empty. Characters not allowed in a file
        /// name are dropped from the values.
        /// </summary>
        public static string ResolveTokensToString(string template, object procedure, DateTime time)
        {
            if (template == null)
            {
                return string.Empty;
            }
            object sampleInfo = iiAccessor.GetObjectField("SampleInfo", procedure);
            string result = template;
            int start;
            while ((start = result.IndexOf('<')) >= 0)
            {
                int end = result.IndexOf('>', start);
                if (end < 0)
                {
                    result = result.Remove(start, 1);
                    continue;
                }
                string token = result.Substring(start + 1, end - start - 1).ToLowerInvariant();
                string value;
                switch (token)
                {
                    case "samplename": value = SampleText("Name", sampleInfo); break;
                    case "operator": value = SampleText("Operator", sampleInfo); break;
                    case "project": value = SampleText("Project", sampleInfo); break;
                    case "date": value = time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                    case "time": value = time.ToString("HHmmss", CultureInfo.InvariantCulture); break;
                    case "instrumentserialnumber": value = iiAccessor.GetInstAccessor()?.Startup?.InstSerial; break;
                    case "instrumenttype": value = iiAccessor.GetInstAccessor()?.Startup?.InstType; break;
                    default: value = string.Empty; break;
                }
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    value = (value ?? string.Empty).Replace(c.ToString(), string.Empty);
                }
                result = result.Substring(0, start) + value + result.Substring(end + 1);
            }
            return result;
        }

        private static string SampleText(string field, object sampleInfo)
        {
            return Convert.ToString(iiAccessor.GetObjectField(field, sampleInfo), CultureInfo.InvariantCulture);
        }
    }
}
