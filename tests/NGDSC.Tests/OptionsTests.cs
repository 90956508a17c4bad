/*
 * Tests the DSC options dialog pages, the melting-point and heat-capacity standards files, and the
 * saved database filter settings. The constructor records the current value of every instrument
 * preference under the DSC prefix, the backup schedule, the message-box answer and the autosampler
 * enable state as undo actions, which `Dispose` replays after every test. `Options` sends the
 * "ToolsOptions" command and runs a callback while the dialog is open. Inside the callback, `F`
 * and `Call` reach the pages' non-public fields and handlers by reflection to edit controls as a
 * user would. After the dialog closes, the tests read the results back from the device's
 * preference values or from the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.Instrument;
using CalroVex.RibbonSupport;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGDSC.ControlPanels;
using CalroVex.ThermalInstruments.NGDSC.Options;
using CalroVex.ThermalInstruments.NGDSC.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;
using Button = System.Windows.Forms.Button;
using RibbonChunk = Divelements.SandRibbon.RibbonChunk;
using RibbonTab = Divelements.SandRibbon.RibbonTab;
using ThermalStrings = CalroVex.ThermalResources.Properties.Resources;

namespace NGDSC.Tests
{
    [Collection("Instrument")]
    public class OptionsTests : IDisposable
    {
        /// <summary>
        /// Every DSC preference key starts with this prefix; the constructor snapshots exactly
        /// those keys.
        /// </summary>
        private const string Pref = SimulatedInstrument.PreferencesPrefix;
        /// <summary>
        /// This key names the indium standard both in the melting-point standards and in the grid's
        /// first row.
        /// </summary>
        private const string Indium = "Trios.DSC.Standard.Indium";
        private readonly InstrumentFixture host;
        private readonly SimulatedInstrument device = SimulatedInstrument.Current;
        /// <summary>
        /// This is the cabinet serial, which keys the backup schedule read and written through
        /// `BackupSettings`.
        /// </summary>
        private readonly string cabinet;
        private readonly InstBackupSchedule backup;
        /// <summary>
        /// `Dispose` runs these actions in the order they were added.
        /// </summary>
        private readonly List<Action> undo = new List<Action>();

        public OptionsTests(InstrumentFixture host)
        {
            this.host = host;
            cabinet = host.Instrument.Accessor.Startup.CabinetSerialNumber;
            backup = BackupSettings.GetBackupSettings(cabinet);
            Func<string, string, DialogResult> answer = TAMessageBox.Answer;
            bool lid = device.GetStatus<bool>("AutoSamplerDeviceEnable");
            // Restores the message-box answer, clears any leftover dialog callback and puts the
            // autosampler enable state back.
            undo.Add(() => { TAMessageBox.Answer = answer; OptionsDialog.Answer = null; device.SetStatus("AutoSamplerDeviceEnable", lid); });
            // Writes back the backup schedule read in the constructor, which several tests flip
            // through the global page.
            undo.Add(() => BackupSettings.SetBackupSettings(cabinet, backup, BackupSettings.NoBackupOnThisComputer));
            TAMessageBox.Answer = (caption, text) => DialogResult.OK;
            // Everything the pages write to the instrument's preferences is put back (Dispose runs after every test).
            foreach (KeyValuePair<string, object> pair in device.Values.Where(p => p.Key.StartsWith(Pref)).ToList())
            {
                // Only list, boolean and double settings are snapshotted; preferences of any other
                // type are not restored.
                switch (pair.Value)
                {
                    // Each case declares its local inside the loop body, so every lambda keeps its
                    // own saved value. The lambda writes back into the same setting object that is
                    // still held in `device.Values`.
                    case TAListSet<string> list: int index = list.selections[0]; undo.Add(() => list.SelectIndex(index)); break;
                    case TABoolSet flag: bool on = flag.value; undo.Add(() => flag.value = on); break;
                    case TADoubleSet number: double x = number.value; undo.Add(() => number.value = x); break;
                }
            }
        }

        public void Dispose()
        {
            // Runs after each test, pass or fail, because xUnit disposes the test class instance.
            undo.ForEach(a => a());
        }

        private static T F<T>(object o, string name) where T : class
        {
            // Walks up the base types because reflection does not return a base class's private
            // fields through a derived type. Returns null when no type declares the field, and the
            // cast throws when the field holds another type.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            return null;
        }

        private static void Call(object o, string name, params object[] args)
        {
            // Unlike `F`, this does not walk base types. It finds public and protected inherited
            // methods such as `OnClick`, but not a base class's private methods, and throws when
            // the method is missing.
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Lists every descendant depth-first, each parent before its own children.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        /// <summary>
        /// These helpers cast the preference to its expected kind and throw when the key is missing
        /// or holds another kind; a list setting reports its first selected index.
        /// </summary>
        private int Selected(string name) => ((TAListSet<string>)device.Values[Pref + name]).selections[0];
        private bool Flag(string name) => ((TABoolSet)device.Values[Pref + name]).value;
        private double Number(string name) => ((TADoubleSet)device.Values[Pref + name]).value;

        /// <summary>Sends "ToolsOptions|page" as a panel's options button does and works the dialog it opens with <paramref name="answer"/>.</summary>
        private void Options(string page, Func<OptionsDialog, DialogResult> answer)
        {
            // The callback runs while the dialog is open. Pending messages are handled first, so
            // the page is shown before the test touches it. The callback is reset afterwards, so a
            // later dialog cannot reuse a stale callback.
            OptionsDialog.Answer = dlg => { Application.DoEvents(); return answer(dlg); };
            // The command carries the page name after the separator, as a panel's options button
            // sends it.
            host.Window.HandleCmd(new MenuItemWrapper("ToolsOptions" + MenuItemWrapper.ParameterSeperator + page));
            OptionsDialog.Answer = null;
        }

        /// <summary>Shows a page of the open dialog and gives its panel.</summary>
        private static Control Page(OptionsDialog dlg, string name)
        {
            // A page that can't be selected fails with its name as the message.
            Assert.True(dlg.SelectPage(name), name);
            // Handling pending messages lets the page load its values before `CurrentPanel` is
            // read.
            Application.DoEvents();
            return (Control)dlg.CurrentPanel;
        }

        /// <summary>Shows the Cp standards page (with the standard of that name selected when one is named) and gives the page.</summary>
        private static Control CpPage(OptionsDialog dlg, string standard = null)
        {
            Page(dlg, MainStandardsPanelCp.panelName);
            // The standards combo is read from the current page, the Cp page just selected.
            ComboBox combo = F<ComboBox>(dlg.CurrentPage, "cpStdCombo");
            // A name not in the list gives index -1, which leaves the combo with no selection.
            if (standard != null) combo.SelectedIndex = combo.Items.IndexOf(standard);
            return (Control)dlg.CurrentPage;
        }

        /// <summary>
        /// The backup schedule is edited through a panel nested in the global page.
        /// </summary>
        private InstBackupPanel Backup(Control globalPage) => F<InstBackupPanel>(globalPage, "instBackupPanel1");

        [Fact]
        public void RibbonAndPanelOptionsButtonsOpenTheDscPages()
        {
            // Exactly one DSC option item must be registered with the host window.
            IOptionItem item = host.Window.OptionItems.OfType<NGDSCOptionsParameters>().Single();
            var opened = new List<Type>();
            // Every dialog opened must list the item's non-null pages, in order; the type of the
            // page it opened on is recorded and the dialog cancelled.
            OptionsDialog.Answer = dlg =>
            {
                Application.DoEvents();
                Assert.Equal(item.OptionItems.Where(p => p != null), dlg.Pages);
                opened.Add(dlg.CurrentPanel.GetType());
                return DialogResult.Cancel;
            };
            // The ribbon's button as the host's ribbon support hands a clicked one over, then the panes' buttons.
            var options = All(host.Window).OfType<RibbonTab>().SelectMany(t => t.Chunks.OfType<RibbonChunk>())
                .SelectMany(c => c.Items).Single(w => (w.Tag as string)?.StartsWith("ToolsOptions") == true);
            host.Window.HandleCmd(new MenuItemSandRibbonWrapper(options));
            // The panes are listed before the clicks, so every button is clicked from a fixed set.
            foreach (Control pane in All(host.Window).Where(c => c is DSCGeneral || c is AutoSampler).ToList())
            {
                F<ToolStripButton>(pane, "toolStripButtonOptions").PerformClick();
            }
            Assert.Equal(6, item.OptionItems.Count(p => p != null));
            // The ribbon opens on the information page first; then the general pane opens the
            // global page and the autosampler pane opens the autosampler page, in the order the
            // panes are found.
            Assert.Equal(new[] { typeof(OptionInformation), typeof(OptionGlobal), typeof(OptionAutoSampler) }, opened);
        }

        [Fact]
        public void GlobalPageSavesPreferencesAndBackupScheduleAndReadsThemBack()
        {
            // Starting values are read, so each control can be set to the opposite and the change
            // seen.
            bool exoDown = Flag("ExothermDown"), stop = Flag("StopOnFlowError");
            Options(OptionGlobal.panelName, dlg =>
            {
                Control page = Page(dlg, OptionGlobal.panelName);
                F<ComboBox>(page, "cmbLidType").SelectedIndex = 1;
                F<ComboBox>(page, "cmbHeatFlows").SelectedIndex = 2;
                F<ComboBox>(page, "cmbGas1").SelectedIndex = 3;
                F<ComboBox>(page, "cmbGas2").SelectedIndex = 4;
                // Checks the exotherm direction opposite to the stored one, so `ExothermDown` must
                // flip.
                F<RadioButton>(page, exoDown ? "rdExoUp" : "rdExoDown").Checked = true;
                F<CheckBox>(page, "chkStopWhenFlowChanged").Checked = !stop;
                // The value typed here is asserted below as the `SampleRate` preference.
                F<TextBox>(page, "txtStandbyTemp").Text = "0.5";
                F<CheckBox>(Backup(page), "enabledBox").Checked = !backup.Enabled;
                return DialogResult.OK;
            });
            // The four combo indices are checked against the list preferences in the same order
            // they were set.
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { "SelectLidType", "SelectHeatFlow", "Gas1Type", "Gas2Type" }.Select(Selected));
            Assert.Equal(new[] { !exoDown, !stop }, new[] { "ExothermDown", "StopOnFlowError" }.Select(Flag));
            Assert.Equal(0.5, Number("SampleRate"));
            // OK also saves the backup schedule for this cabinet, which the constructor's undo
            // action restores.
            Assert.Equal(!backup.Enabled, BackupSettings.GetBackupSettings(cabinet).Enabled);

            // Reopening and cancelling shows that the page loads the saved values back into its
            // controls.
            Options(OptionGlobal.panelName, dlg =>
            {
                Control page = Page(dlg, OptionGlobal.panelName);
                Assert.Equal(3, F<ComboBox>(page, "cmbGas1").SelectedIndex);
                Assert.Equal(new[] { !exoDown, exoDown }, new[] { "rdExoDown", "rdExoUp" }.Select(n => F<RadioButton>(page, n).Checked));
                Assert.Equal(!backup.Enabled, F<CheckBox>(Backup(page), "enabledBox").Checked);
                return DialogResult.Cancel;
            });
        }

        [Fact]
        public void CoolerAndAutoSamplerPagesSavePreferencesAndTheLidBoxEnablesTheLid()
        {
            // The flag order matches `before[0]` to `before[5]` as used by the checkboxes in the
            // callback.
            string[] flags = { "AutoFillCooler", "LeaveCoolerOnBetweenRuns", "SecondaryPurgeEnabled", "HaltOnError", "LeaveCoolerOnAfterSequence", "AutoUnloadPansSequenceEnd" };
            bool[] before = flags.Select(Flag).ToArray();
            // With the autosampler disabled, the lid box starts unchecked and open to a click.
            device.SetStatus("AutoSamplerDeviceEnable", false);
            CheckBox lid = null;
            Options(OptionCooler.panelName, dlg =>
            {
                Control cooler = Page(dlg, OptionCooler.panelName);
                F<ComboBox>(cooler, "cmbCoolers").SelectedIndex = 2;
                F<CheckBox>(cooler, "chkLNCSAutoFill").Checked = !before[0];
                // The autofill temperature box is enabled only while autofill is checked.
                Assert.Equal(!before[0], F<TextBox>(cooler, "txtAutoFillTemp").Enabled);
                // The value typed here is asserted below as the `AutoFillPercent` preference.
                F<TextBox>(cooler, "txtAutoFillTemp").Text = "42";
                F<CheckBox>(cooler, "chkLeaveCoolerOn").Checked = !before[1];
                F<CheckBox>(cooler, "chkActivateSecondaryPurge").Checked = !before[2];
                Control sampler = Page(dlg, OptionAutoSampler.panelName);
                F<CheckBox>(sampler, "chkHaltResumeOnError").Checked = !before[3];
                F<CheckBox>(sampler, "chkCoolerEventOff").Checked = !before[4];
                F<CheckBox>(sampler, "chkUnloadPans").Checked = !before[5];
                // The lid box, open to a click while the autosampler's lid is disabled, enables it at once.
                lid = F<CheckBox>(sampler, "chkEnableAutosamplerLid");
                Assert.True(lid.Enabled && !lid.Checked);
                // Calls the protected click handler directly, as a mouse click would.
                Call(lid, "OnClick", EventArgs.Empty);
                Assert.True(device.GetStatus<bool>("AutoSamplerDeviceEnable"));
                Assert.True(lid.Checked && !lid.Enabled);
                return DialogResult.OK;
            });
            // One OK saves both pages: the cooler type, all six flags inverted and the autofill
            // value.
            Assert.Equal(2, Selected("CoolerType"));
            Assert.Equal(before.Select(b => !b), flags.Select(Flag));
            Assert.Equal(42, Number("AutoFillPercent"));
            // The closed page no longer follows the autosampler's status.
            device.SetStatus("AutoSamplerDeviceEnable", false);
            Assert.True(lid.IsDisposed && lid.Checked);
        }

        [Fact]
        public void SaveIsRefusedWithTheWarningUnlessThePageAllowsTheState()
        {
            // The starting values are read, so each asserted value can be compared with them and
            // with the edited one.
            int gas = Selected("Gas1Type"), cooler = Selected("CoolerType");
            bool unload = Flag("AutoUnloadPansSequenceEnd");
            // Every edit moves to the next of five choices and wraps around, for example 4 to
            // (4+1)%5 = 0. It touches the global, cooler and autosampler pages and the backup
            // checkbox in one dialog.
            Func<OptionsDialog, DialogResult> edit = dlg =>
            {
                Control page = Page(dlg, OptionGlobal.panelName);
                F<ComboBox>(page, "cmbGas1").SelectedIndex = (gas + 1) % 5;
                F<CheckBox>(Backup(page), "enabledBox").Checked = !backup.Enabled;
                F<ComboBox>(Page(dlg, OptionCooler.panelName), "cmbCoolers").SelectedIndex = (cooler + 1) % 5;
                F<CheckBox>(Page(dlg, OptionAutoSampler.panelName), "chkUnloadPans").Checked = !unload;
                return DialogResult.OK;
            };
            object run = new object();
            // A queued item lets the device start a run.
            device.RunningQueue.Add(run);
            try
            {
                // Running: every page warns and the instrument keeps its values; the backup schedule is kept all the same.
                Assert.True(device.Start());
                // Counts only the messages shown by this dialog.
                int shown = TAMessageBox.Shown.Count;
                Options(OptionGlobal.panelName, edit);
                // One warning for each of the three device pages, all refused while running.
                Assert.Equal(3, TAMessageBox.Shown.Skip(shown).Count(s => s.Contains(ThermalStrings.CannotSaveChangeToInstrumentWhileNotIdle)));
                Assert.Equal(new[] { gas, cooler }, new[] { Selected("Gas1Type"), Selected("CoolerType") });
                Assert.Equal(unload, Flag("AutoUnloadPansSequenceEnd"));
                Assert.Equal(!backup.Enabled, BackupSettings.GetBackupSettings(cabinet).Enabled);

                // Paused lets the global page save, not the cooler and autosampler pages.
                Assert.True(device.Pause());
                Options(OptionGlobal.panelName, edit);
                Assert.Equal(new[] { (gas + 1) % 5, cooler }, new[] { Selected("Gas1Type"), Selected("CoolerType") });
                Assert.Equal(unload, Flag("AutoUnloadPansSequenceEnd"));

                // Calibrating lets the cooler and autosampler pages save, not the global page.
                device.ProcedureState = ProcedureState.Calibrating;
                ((TAListSet<string>)device.Values[Pref + "Gas1Type"]).SelectIndex(gas);
                Options(OptionGlobal.panelName, edit);
                Assert.Equal(new[] { gas, (cooler + 1) % 5 }, new[] { Selected("Gas1Type"), Selected("CoolerType") });
                Assert.Equal(!unload, Flag("AutoUnloadPansSequenceEnd"));
            }
            finally
            {
                // The device is put back to idle and the queue emptied, even on failure.
                device.ProcedureState = ProcedureState.Idle;
                device.RunningQueue.Remove(run);
            }
        }

        [Fact]
        public void StandardsFilesAreWrittenWithDefaultsWhenMissingOrUnreadableAndLoadedOtherwise()
        {
            // A unique temporary folder keeps each run's files apart; it is deleted with its
            // contents in `finally`.
            string folder = Path.Combine(Path.GetTempPath(), "ngdsc-std-" + Guid.NewGuid().ToString("N"));
            string melting = Path.Combine(folder, "DscStandards_X.std"), cp = Path.Combine(folder, "DscHeatCapacityStandards_X.std");
            try
            {
                // Loading from a missing path writes the file with the built-in defaults.
                DSCSampleStandards standards = new DSCSampleStandards(melting);
                Assert.True(File.Exists(melting));
                // The defaults give nine melting-point standards, with indium at 156.598 and
                // water's heat of fusion at 335.
                Assert.Equal(9, standards.StandardsDic.Count);
                Assert.Equal(new[] { 156.598f, 335f }, new[] { standards.GetUserTemparature(Indium), standards.GetUserHeatOfFusion("Trios.DSC.Standard.Water") });
                standards.SetUserTemperature(Indium, 157.5f);
                standards.SetUserHf("Trios.DSC.Standard.Tin", 61f);
                // The user values are written to disk and then read with a new instance, to show
                // they were saved to the file and not only kept in memory.
                standards.FlushToFile();
                DSCSampleStandards reread = new DSCSampleStandards(melting);
                Assert.Equal(new[] { 157.5f, 61f }, new[] { reread.GetUserTemparature(Indium), reread.GetUserHeatOfFusion("Trios.DSC.Standard.Tin") });

                DSCHeatCapacityStandards heat = new DSCHeatCapacityStandards(cp);
                Assert.True(File.Exists(cp));
                // The heat-capacity defaults hold three standards in this order; sapphire is
                // read-only with 100 temperatures.
                Assert.Equal(new[] { "Trios.DSC.Standard.Sapphire", "Trios.DSC.Standard.Polystyrene", "UserTestVar" }, heat.StandardsDic.Keys);
                HeatCapacityItem sapphire = new DSCHeatCapacityStandards(cp).GetStandard("Trios.DSC.Standard.Sapphire");
                Assert.True(sapphire.ReadOnly);
                Assert.Equal(100, sapphire.TmpTable.Count);
                Assert.Equal(40f, heat.GetUserHighLimit("UserTestVar"));

                // An unreadable file gives the defaults; the melting-point file is written again with them.
                File.WriteAllText(melting, "not a standards file");
                File.WriteAllText(cp, "not a standards file");
                Assert.Equal(156.598f, new DSCSampleStandards(melting).GetUserTemparature(Indium));
                // The unreadable melting-point file has been overwritten; for the Cp file only the
                // loaded defaults are checked.
                Assert.NotEqual("not a standards file", File.ReadAllText(melting));
                Assert.Equal(3, new DSCHeatCapacityStandards(cp).StandardsDic.Count);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DscStandardsPageEditsAndSavesMeltingPoints()
        {
            // This is the instrument's live standards object, so the temperature is written back
            // and saved in `finally`.
            DSCSampleStandards standards = host.Instrument.Standards;
            float temperature = standards.GetUserTemparature(Indium), hf = standards.GetUserHeatOfFusion(Indium);
            try
            {
                Options(MainStandardsPanelDsc.panelName, dlg =>
                {
                    Page(dlg, MainStandardsPanelDsc.panelName);
                    DataGridView grid = F<DataGridView>(dlg.CurrentPage, "standardsGrid");
                    Assert.Equal(9, grid.Rows.Count);
                    // Column 1 shows the temperature and column 2 the heat of fusion, both with
                    // three decimals.
                    Assert.Equal(temperature.ToString("F3"), grid[1, 0].Value);
                    grid[1, 0].Value = "157.5";
                    // The edit handler is called directly to commit the cell, as leaving the cell
                    // would.
                    Call(dlg.CurrentPage, "onCellEndEdit", grid, new DataGridViewCellEventArgs(1, 0));
                    // Text that is not a number is replaced by the value kept.
                    grid[2, 0].Value = "abc";
                    Call(dlg.CurrentPage, "onCellEndEdit", grid, new DataGridViewCellEventArgs(2, 0));
                    Assert.Equal(hf.ToString("F3"), grid[2, 0].Value);
                    return DialogResult.OK;
                });
                // A fresh read of the file shows OK saved the edited temperature and left the heat
                // of fusion unchanged.
                DSCSampleStandards reread = new DSCSampleStandards(standards.StandardsFilePath);
                Assert.Equal(new[] { 157.5f, hf }, new[] { reread.GetUserTemparature(Indium), reread.GetUserHeatOfFusion(Indium) });
            }
            finally
            {
                standards.SetUserTemperature(Indium, temperature);
                standards.FlushToFile();
            }
        }

        [Fact]
        public void CpStandardsPageAddsRenamesLoadsPastesClearsAndRemovesUserStandardsOnly()
        {
            string file = host.Instrument.HeatCapacityStandards.StandardsFilePath;
            // The table is tab-separated with a header and rows at 10, 20 and 30.
            string table = Path.Combine(host.DataRoot, "cp-table.txt");
            File.WriteAllText(table, "T\tCp\n10\t1.5\n20\t1.6\n30\t1.7\n");
            Options(MainStandardsPanelCp.panelName, dlg =>
            {
                Control page = CpPage(dlg);
                ComboBox combo = F<ComboBox>(page, "cpStdCombo");
                // Adding a standard selects the new entry at the end of the list; typing and
                // leaving the combo renames it.
                F<Button>(page, "addStdBtn").PerformClick();
                Assert.Equal(combo.Items.Count - 1, combo.SelectedIndex);
                combo.Text = "MyStd";
                Call(page, "onLeave", combo, EventArgs.Empty);
                F<TextBox>(page, "tempLoBox").Text = "5";
                // The leave handlers store the typed limits, 5 and 35, on the selected standard.
                Call(page, "onLeaveLow", null, EventArgs.Empty);
                F<TextBox>(page, "tempHighBox").Text = "35";
                Call(page, "onLeaveHigh", null, EventArgs.Empty);
                F<OpenFileDialog>(page, "loadFileDlg").FileName = table;
                // The file-ok handler is called with the dialog's file name already set, so the
                // table is loaded without a dialog.
                Call(page, "openFileDialog1_FileOk", null, new System.ComponentModel.CancelEventArgs());
                CpTableGrid cpGrid = F<CpTableGrid>(page, "cpGrid");
                DataGridView grid = F<DataGridView>(cpGrid, "standardsGrid");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                // Only the first row, at 10, is selected when the rows are deleted, leaving 20 and
                // 30.
                Call(cpGrid, "onMenuDeleteRows", null, EventArgs.Empty);
                return DialogResult.OK;
            });
            // Read from the file, so the values must have been saved on OK.
            HeatCapacityItem item = new DSCHeatCapacityStandards(file).GetStandard("MyStd");
            Assert.Equal(new[] { 5f, 35f }, new[] { item.UserLowLimit, item.UserHighLimit });
            Assert.Equal(new[] { 20f, 30f }, item.TmpTable);
            Assert.Equal(new[] { 1.6f, 1.7f }, item.HtcTable);

            Options(MainStandardsPanelCp.panelName, dlg =>
            {
                Control page = CpPage(dlg, "MyStd");
                // The pasted rows replace the table: only 0 and 100 are left afterwards.
                Clipboard.SetText("0\t2.0\r\n100\t2.5");
                F<Button>(page, "pasteBtn").PerformClick();
                CpTableGrid cpGrid = F<CpTableGrid>(page, "cpGrid");
                DataGridView grid = F<DataGridView>(cpGrid, "standardsGrid");
                // Clicks on the temperature heading leave each row on its entry: the row of 100 is edited.
                for (int click = 0; click < 2; click++)
                    Call(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(0, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                // The row is found by its value, because sorting may have moved it.
                int row = grid.Rows.Cast<DataGridViewRow>().First(r => float.Parse((string)r.Cells[0].Value) == 100).Index;
                grid[1, row].Value = "2.75";
                Call(cpGrid, "onCellEndEdit", grid, new DataGridViewCellEventArgs(1, row));
                return DialogResult.OK;
            });
            item = new DSCHeatCapacityStandards(file).GetStandard("MyStd");
            // The edit to the row at 100 is saved, and the row at 0 keeps its pasted value of 2.0.
            Assert.Equal(new[] { 0f, 100f }, item.TmpTable);
            Assert.Equal(new[] { 2f, 2.75f }, item.HtcTable);

            Options(MainStandardsPanelCp.panelName, dlg =>
            {
                Control page = CpPage(dlg, "MyStd");
                // Clearing leaves one row whose temperature is NaN.
                F<Button>(page, "clearBtn").PerformClick();
                Assert.Equal(new[] { float.NaN }, host.Instrument.HeatCapacityStandardsItems["MyStd"].TmpTable);
                F<Button>(page, "removeStdBtn").PerformClick();
                ComboBox combo = F<ComboBox>(page, "cpStdCombo");
                Assert.DoesNotContain("MyStd", combo.Items.Cast<string>());

                // The first standard is selected again: a built-in one, which can't be edited.
                Assert.True(host.Instrument.HeatCapacityStandardsItems.Values.First().ReadOnly);
                Assert.Equal(0, combo.SelectedIndex);
                Assert.Equal(ComboBoxStyle.DropDownList, combo.DropDownStyle);
                Assert.False(F<CpTableGrid>(page, "cpGrid").AllowEdit);
                Assert.True(F<TextBox>(page, "tempLoBox").ReadOnly && F<TextBox>(page, "tempHighBox").ReadOnly);
                // None of the editing buttons stays enabled for a read-only standard.
                Assert.DoesNotContain(new[] { "removeStdBtn", "loadBtn", "pasteBtn", "clearBtn" }, n => F<Button>(page, n).Enabled);
                return DialogResult.OK;
            });
            // Removing the standard and pressing OK deletes it from the file.
            Assert.Null(new DSCHeatCapacityStandards(file).GetStandard("MyStd"));
        }

        [Fact]
        public void DatabaseFilterSettingsSaveAndLoad()
        {
            Settings settings = Settings.Default;
            string[] names = { "DBFilterTZeroCal", "DBFilterTempCal", "DBFilterKCellCal", "DBFilterHCCal", "DBFilterRHCCal" };
            // Values are read by name through the indexer, so the `finally` block can write them
            // back the same way.
            object[] before = names.Select(n => settings[n]).ToArray();
            try
            {
                settings.DBFilterTZeroCal = "TZero";
                settings.DBFilterTempCal = "Temperature";
                settings.DBFilterKCellCal = "Cell constant";
                settings.DBFilterHCCal = "Heat capacity";
                settings.DBFilterRHCCal = "Reversing";
                settings.Save();
                // Two values are blanked without saving; `Reload` must bring back the saved text.
                settings.DBFilterTZeroCal = settings.DBFilterRHCCal = "";
                settings.Reload();
                Assert.Equal(new[] { "TZero", "Temperature", "Cell constant", "Heat capacity", "Reversing" },
                    new[] { settings.DBFilterTZeroCal, settings.DBFilterTempCal, settings.DBFilterKCellCal, settings.DBFilterHCCal, settings.DBFilterRHCCal });
            }
            finally
            {
                // The original values are written back and saved, so the test leaves the stored
                // settings as it found them.
                for (int i = 0; i < names.Length; i++) settings[names[i]] = before[i];
                settings.Save();
            }
        }
    }
}
