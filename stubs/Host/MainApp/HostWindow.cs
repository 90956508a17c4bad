// Stand-in for the host program's main window (CalroVex.Utils.MainApp): a plain window with a
// document area that opens results files through the plug-in's loader factory, shows each one
// (sample parameters, zones, columns and the first rows; an NG data file's experiment too) and saves it
// through the saver factory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.Variables;

namespace CalroVex.Utils
{
    /// <summary>The running host program.</summary>
    public static class MainApp
    {
        public static HostWindow App { get; set; }
    }

    /// <summary>A results file opened in the host, as a document.</summary>
    public class ResultsDocument : IResultsDoc, IAppDocMain
    {
        public ResultsDocument(string fileName, ResultsFile results)
        {
            FileName = fileName;
            Results = results;
            if (results != null)
            {
                results.Doc = this;
            }
            VariablePreferences = new VariablePreferenceTable();
            // The instrument gives its preferred units (time in minutes for the DSC).
            (MainApp.App?.Instrument as CalroVex.ThermalGeneral.ThermalInstrument)?.SetInstrumentVariablePreferences(VariablePreferences);
        }

        public string FileName { get; set; }

        public Guid Id { get; } = Guid.NewGuid();

        public ResultsFile Results { get; }

        public bool Valid => Results != null;

        /// <summary>Saves the results as a data file (the NG format) at <see cref="FileName"/>.</summary>
        public bool Save(object options)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileName)));
                CalroVex.ThermalGeneral.NGDataFileInfo.WriteDataFile(FileName, Results);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public IVariablePreferences VariablePreferences { get; }

        public string DisplayFileName()
        {
            return Path.GetFileName(FileName);
        }

        private class VariablePreferenceTable : IVariablePreferences
        {
            private readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public string this[string name]
            {
                get { string v; return values.TryGetValue(name, out v) ? v : null; }
                set { values[name] = value; }
            }
        }
    }

    public partial class HostWindow : Form
    {
        private readonly TabControl documents = new TabControl { Dock = DockStyle.Fill };
        private readonly MenuStrip menu = new MenuStrip();

        public HostWindow()
        {
            Text = "Thermal analysis host (stand-in)";
            Name = "MainForm";
            Width = 1000;
            Height = 700;
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open results file...", null, (s, e) => OpenWithDialog());
            file.DropDownItems.Add("&Save results as...", null, (s, e) => SaveWithDialog());
            file.DropDownItems.Add("&Import data file...", null, (s, e) => ImportWithDialog());
            file.DropDownItems.Add("&Export results as XML...", null, (s, e) => ExportWithDialog());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            menu.Items.Add(file);
            documents.SelectedIndexChanged += (s, e) =>
            {
                if (documents.SelectedTab?.Tag is IAppDoc doc)
                {
                    activeDoc = doc;
                }
                TweakRibbon();
            };
            Controls.Add(documents);
            Controls.Add(menu);
            MainMenuStrip = menu;
            MainAppNotify.Notified += (s, e) => TAMessageBox.Show(this, e.Level.ToString(), e.Message);
        }

        public IResultsFileLoaderFactory ResultsFileLoaderFactory { get; set; }

        public IResultsFileSaverFactory ResultsFileSaverFactory { get; set; }

        public FastSerializationLog Log { get; } = new FastSerializationLog();

        public List<ResultsDocument> ResultsDocuments { get; } = new List<ResultsDocument>();

        /// <summary>Opens a results file through the loader factory and shows it; null when it can't be read.</summary>
        public ResultsDocument OpenResultsFile(string fileName)
        {
            IResultsFileLoader loader = ResultsFileLoaderFactory.CreateResultsFileLoader();
            ResultsFile results = loader.LoadResultsFile(fileName, Log);
            if (results == null)
            {
                MainAppNotify.NotifyDialog(PublicInterfaces.Utils.Enums.NotificationLevel.Error, 0, "Cannot open " + fileName);
                return null;
            }
            return ShowResults(fileName, results);
        }

        /// <summary>Shows results as a document of its own.</summary>
        private ResultsDocument ShowResults(string fileName, ResultsFile results)
        {
            ResultsDocument doc = new ResultsDocument(fileName, results);
            ResultsDocuments.Add(doc);
            TabPage page = ShowText(doc.DisplayFileName(), Describe(results));
            page.Tag = doc;
            ShowDocument(doc, page);
            ShowExperiment(doc);
            return doc;
        }

        /// <summary>Shows a text in a tab of its own.</summary>
        private TabPage ShowText(string title, string text)
        {
            TabPage page = new TabPage(title);
            page.Controls.Add(new TextBox
            {
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
                Dock = DockStyle.Fill, Font = new System.Drawing.Font("Monospace", 9), Text = text
            });
            documents.TabPages.Add(page);
            documents.SelectedTab = page;
            return page;
        }

        /// <summary>Header values, zones, columns and the first rows of a results file, as text.</summary>
        public static string Describe(ResultsFile results)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Instrument: " + results.InstrumentType);
            List<string[]> parameters = results.GetListOfParameters(null);
            if (parameters != null)
            {
                foreach (string[] pair in parameters)
                {
                    text.AppendLine(pair[0] + ": " + pair[1]);
                }
            }
            foreach (ResultsZone zone in results.Zones)
            {
                ResultsMatrix m = zone.Matrix;
                text.AppendLine();
                text.AppendLine(string.Format("Zone {0}, {1} points", zone.ProcedureType, m.PointCount));
                foreach (Guid id in m.Variables)
                {
                    Variable v = VariablesManager.Instance.FindVariable(id);
                    text.Append((v != null ? v.Name + " (" + v.Unit + ")" : id.ToString()).PadRight(26));
                }
                text.AppendLine();
                for (int p = 0; p < Math.Min(10, m.PointCount); p++)
                {
                    foreach (Guid id in m.Variables)
                    {
                        text.Append(m.GetValue(id, p).ToString("G6", CultureInfo.InvariantCulture).PadRight(26));
                    }
                    text.AppendLine();
                }
            }
            return text.ToString().Replace("\n", Environment.NewLine).Replace("\r\r", "\r");
        }

        private void OpenWithDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenResultsFile(dialog.FileName);
                }
            }
        }

        private void SaveWithDialog()
        {
            ResultsDocument doc = documents.SelectedTab?.Tag as ResultsDocument;
            if (doc == null)
            {
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "UA files|*.ua|TGA files|*.tga" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ResultsFileSaverFactory.CreateResultsFileSaver().SaveResultsFile(doc, dialog.FileName, Log);
                }
            }
        }
    }
}
