// Stand-in for the host program's main window, its own commands (CalroVex.Utils.MainApp): the Control
// menu with the commands of the host's ribbon (start, stops, segments, copy, editor, reset, restart,
// history table properties), each handed through HandleCmd and set by the instrument's TweakMenuItem
// when the menu opens; File > Print for the active view; the Tools items that show the experiment
// tokens of the active results file and the instrument's notifications of the last 24 hours.
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc;

namespace CalroVex.Utils
{
    public partial class HostWindow
    {
        /// <summary>The view shown in the selected tab, when it is one that takes commands.</summary>
        private DocTabBase ActiveView => documents.SelectedTab?.Controls.OfType<DocTabBase>().FirstOrDefault();

        /// <summary>Adds the host's Control and Tools menus, and Print to the File menu.</summary>
        private void AddHostMenus()
        {
            ToolStripMenuItem file = (ToolStripMenuItem)menu.Items[0];
            file.DropDownItems.Insert(file.DropDownItems.Count - 1, CommandItem("&Print", "FilePrint"));
            file.DropDownOpening += (s, e) => TweakMenu(file);

            ToolStripMenuItem control = new ToolStripMenuItem("&Control");
            control.DropDownItems.AddRange(new ToolStripItem[]
            {
                CommandItem("&Start", "ControlStart"), CommandItem("S&top", "ControlStop"),
                CommandItem("Stop &after run", "StopAfterRun"), CommandItem("Stop and continue &next", "StopAndContinueNext"),
                CommandItem("Next se&gment", "ThermalGotoNextSegment"), SegmentNumberItem(),
                CommandItem("&Copy experiment from file", "FileCopyExperiment"), CommandItem("Open &editor", "ThermalOpenEditor"),
                CommandItem("&Reset", "InstrumentReset"), CommandItem("Resta&rt", "InstrumentRestart"),
                CommandItem("&History table properties", "HistoryTableProperties")
            });
            control.DropDownOpening += (s, e) => TweakMenu(control);

            ToolStripMenuItem tools = new ToolStripMenuItem("&Tools");
            tools.DropDownItems.Add("Experiment &tokens", null, (s, e) => ShowExperimentTokens());
            tools.DropDownItems.Add("&Notifications of the last 24 hours", null, (s, e) => ShowNotifications(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow));
            menu.Items.Add(control);
            menu.Items.Add(tools);
        }

        private ToolStripMenuItem CommandItem(string text, string command)
        {
            return new ToolStripMenuItem(text, null, (s, e) => HandleCmd(new MenuItemWrapper(s))) { Tag = command };
        }

        /// <summary>"Go to segment number": one item for each segment of the running procedure, its number the tag of ThermalGotoSegmentNumber.</summary>
        private ToolStripMenuItem SegmentNumberItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Go to segment &number") { Tag = "ThermalGotoSegmentNumber" };
            item.DropDownItems.Add("1");
            item.DropDownOpening += (s, e) =>
            {
                item.DropDownItems.Clear();
                for (int i = 1; i <= Convert.ToInt32(iiAccessor.GetActualStatusValue("NumberOfSegments")); i++)
                {
                    int segment = i;
                    item.DropDownItems.Add(segment.ToString(), null, (o, a) => HandleCmd(new MenuItemWrapper("ThermalGotoSegmentNumber", segment)));
                }
            };
            return item;
        }

        /// <summary>Lets the instrument, then the active view, set each command item's enabled, visible and checked state.</summary>
        private void TweakMenu(ToolStripMenuItem owner)
        {
            foreach (ToolStripMenuItem item in owner.DropDownItems.OfType<ToolStripMenuItem>().Where(i => i.Tag != null))
            {
                MenuItemWrapper mi = new MenuItemWrapper(item);
                if ((Instrument != null && Instrument.TweakMenuItem(mi)) || (ActiveView?.TweakMenuItem(mi) ?? false))
                {
                    item.Enabled = mi.Enabled;
                    item.Visible = mi.Visible;
                    item.Checked = mi.Checked;
                }
            }
        }

        /// <summary>The host's own stop: the instrument's running queue stops.</summary>
        private bool StopRun()
        {
            ThermalInstrument thermal = Instrument as ThermalInstrument;
            if (thermal?.Accessor == null)
            {
                return false;
            }
            TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Sequences.ExperimentQueue.Stop", thermal.Accessor.Startup);
            return true;
        }

        /// <summary>Shows the sample and procedure tokens the instrument gives for the active results file.</summary>
        private void ShowExperimentTokens()
        {
            ResultsDocument doc = activeDoc as ResultsDocument;
            IExperimentTokens tokens = Instrument as IExperimentTokens;
            if (doc == null || tokens == null)
            {
                TAMessageBox.Show(this, "Experiment tokens", "Open a results file first.");
                return;
            }
            IExperimentTokensHelper helper = tokens.GetExperimentTokensHelper(doc.Results);
            StringBuilder text = new StringBuilder();
            foreach (IParameterInformation p in helper.SampleParameters.Concat(helper.ProcedureParameters))
            {
                text.AppendLine(p.IsSection ? Environment.NewLine + p.Name : p.Name + ": " + p.Value);
            }
            ShowText("Tokens of " + doc.DisplayFileName(), text.Length > 0 ? text.ToString() : "The instrument gives no tokens for this results file.");
        }

        /// <summary>Shows the instrument's notifications of a time range (UTC).</summary>
        private void ShowNotifications(DateTime start, DateTime end)
        {
            ThermalInstrument thermal = Instrument as ThermalInstrument;
            StringBuilder text = new StringBuilder();
            foreach (NotifyRecord record in thermal?.QueryNotificationsToStream(start, end, 0, null) ?? Enumerable.Empty<NotifyRecord>())
            {
                text.AppendLine(record.Time.ToLocalTime() + "  " + record.Level + "  " + record.Message);
            }
            ShowText("Notifications", text.ToString());
        }
    }
}
