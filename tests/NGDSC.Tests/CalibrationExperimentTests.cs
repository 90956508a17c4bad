/*
 * Drives the Experiment list calibration document and the template windows it holds as a user
 * would, against the simulated instrument shared by the Instrument collection. The constructor
 * swaps TAMessageBox.Answer for a recorder that logs each caption and text and returns the current
 * reply. It also notes the window's visibility, the schedule count and the static save path;
 * Dispose restores all of them, stops and clears the device, trims the schedule, disposes opened
 * views and deletes last-used templates. Helpers reach private fields and protected handlers by
 * reflection, so renaming a control, field or handler in the forms breaks these tests at run time
 * rather than at compile time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.Instrument;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalGeneral.Scheduling;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.ThermalInstruments.NGDSC.Calibrations;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;

namespace NGDSC.Tests
{
    /// <summary>
    /// The Experiment list document the instrument's calibration pane opens (the seven procedure
    /// templates, run, queue, schedule, last-used templates, save path) and the template window it
    /// embeds, against the simulated instrument's running queue.
    /// </summary>
    [Collection("Instrument")]
    public class CalibrationExperimentTests : IDisposable
    {
        /// <summary>
        /// Template type names, used as keys of templateDictionary and as the procedures' test
        /// types.
        /// </summary>
        private const string Cond = "DSC.StandardTypes.Conditioning", HeatCap = "DSC.CalibrationTypes.StdHeatCapacity";
        private const string TZero = "DSC.CalibrationTypes.TZero", Temp = "DSC.CalibrationTypes.Temperature";
        private readonly InstrumentFixture host;
        /// <summary>
        /// A single shared device; Dispose stops it and clears its running queue.
        /// </summary>
        private readonly SimulatedInstrument device = SimulatedInstrument.Current;
        /// <summary>
        /// The real answer delegate, put back in Dispose.
        /// </summary>
        private readonly Func<string, string, DialogResult> answer = TAMessageBox.Answer;
        private readonly bool shown;
        /// <summary>
        /// The count at construction; Dispose removes every schedule entry added after it.
        /// </summary>
        private readonly int scheduled = ScheduleForm.Scheduled.Count;
        /// <summary>
        /// filePath is static, so a test's change to it would outlive the test without the restore
        /// in Dispose.
        /// </summary>
        private readonly string savePath = ExperimentCalibrationTab.filePath;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ngdsc-calexp-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> messages = new List<string>();
        private readonly List<Control> opened = new List<Control>();
        /// <summary>
        /// What the recorder answers to every message box; tests set Yes where a prompt must be
        /// accepted.
        /// </summary>
        private DialogResult reply = DialogResult.No;
        private ExperimentCalibrationTab tab;

        public CalibrationExperimentTests(InstrumentFixture host)
        {
            this.host = host;
            Directory.CreateDirectory(dir);
            TAMessageBox.Answer = (caption, text) => { messages.Add(caption + ": " + text); return reply; };
            shown = host.Window.Visible;
            host.Window.Show();
        }

        public void Dispose()
        {
            device.Stop();
            device.RunningQueue.Clear();
            // RemoveRange from the starting count drops only the entries this test scheduled.
            ScheduleForm.Scheduled.RemoveRange(scheduled, ScheduleForm.Scheduled.Count - scheduled);
            opened.ForEach(view => view.Dispose());
            // Schedule saves last-used templates that the next open offers, so deleting them keeps
            // each test's first open unprompted.
            if (Directory.Exists(ExperimentCalibrationTab.lastUsedTemplateRoot))
            {
                Array.ForEach(Directory.GetFiles(ExperimentCalibrationTab.lastUsedTemplateRoot), File.Delete);
            }
            TAFolderBrowser.Answer = null;
            ExperimentCalibrationTab.filePath = savePath;
            TAMessageBox.Answer = answer;
            host.Window.Visible = shown;
            Directory.Delete(dir, true);
        }

        #region Helpers

        /// <summary>Opens a document from the instrument's calibration pane, as the user does (a new view once the last is closed).</summary>
        private Control Open(ThermalCalibrationDocumentType type)
        {
            // Finds the single pane anywhere in the window and opens the settings whose Type
            // matches; the returned view is tracked so Dispose can dispose it.
            CalibrationsListPanel pane = All(host.Window).OfType<CalibrationsListPanel>().Single();
            Control view = (Control)pane.Open(pane.List.Items.Cast<ListViewItem>().Select(i => (CalibrationDocumentSettings)i.Tag)
                .Single(s => s.Type == (int)type)).ActivePhysicalView;
            opened.Add(view);
            Application.DoEvents();
            return view;
        }

        private void OpenExperimentList() => tab = (ExperimentCalibrationTab)Open(ThermalCalibrationDocumentType.ExperimentList);

        /// <summary>
        /// Depth-first walk of every descendant, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        /// <summary>
        /// Reads a field of any visibility by name; with a wrong name GetField returns null and the
        /// call throws.
        /// </summary>
        private static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Looks up the handler overload whose single parameter is exactly e's runtime type, so the
        /// EventArgs subclass passed must match the handler's signature.
        /// </summary>
        private static void Raise(Control control, string handler, EventArgs e) =>
            control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        /// <summary>The template window that New calibration opens on a panel of the General document.</summary>
        private ProcedureTemplate NewCalibration(string calType)
        {
            // Opens the General document and clicks New calibration on the panel for calType; the
            // template then appears as a direct child of that panel.
            DSCCalInfoForm panel = All(Open(ThermalCalibrationDocumentType.General)).OfType<DSCCalInfoForm>().Single(v => v.CalType == calType);
            F<Button>(panel, "btnNewCalibration").PerformClick();
            Application.DoEvents();
            return panel.Controls.OfType<ProcedureTemplate>().Single();
        }

        /// <summary>
        /// Runs an action that opens a file dialog of its own and answers the dialog as a person
        /// would: the file name typed, the accept button pressed.
        /// </summary>
        private static void AnsweringFileDialog(string fileName, Action action)
        {
            // A modal dialog blocks action, but a WinForms timer still ticks inside the dialog's
            // message loop, so every 200 ms it looks for a modal form, types the name into its
            // editable combo box and presses the accept button.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    // Stopped first so a later tick can't answer another dialog.
                    timer.Stop();
                    All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
            };
            InstrumentFixture.KeepFileDialogsInTempFolder();
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposed in finally so the timer can never fire after action returns or throws.
                timer.Dispose();
                InstrumentFixture.KeepFileDialogsInTempFolder();
            }
        }

        private CheckBox Box(string name) => F<CheckBox>(tab, name);

        private void Click(string button) => F<Button>(tab, button).PerformClick();

        /// <summary>The template window the view shows for a type.</summary>
        private ProcedureTemplate Template(string calType) => tab.templateDictionary[calType].Controls.OfType<ProcedureTemplate>().Single();

        /// <summary>
        /// pnlTest holds the test-specific controls; Find searches all descendants, and [0] throws
        /// if none exists.
        /// </summary>
        private static Control Test(ProcedureTemplate template) => template.Controls.Find("pnlTest", true)[0];

        /// <summary>Types a value into a box and leaves it (validated as the form validates it).</summary>
        private static void Type(Control box, string text)
        {
            // Setting Text alone commits nothing; raising Validating and then Validated runs the
            // form's checks as leaving the box would.
            box.Text = text;
            Raise(box, "OnValidating", new CancelEventArgs());
            Raise(box, "OnValidated", EventArgs.Empty);
        }

        /// <summary>
        /// Single requires exactly one button with that name in the template.
        /// </summary>
        private static void Press(ProcedureTemplate template, string button) => template.Controls.Find(button, true).OfType<Button>().Single().PerformClick();

        #endregion

        [Fact]
        public void PaneOpensExperimentListWithTheSevenTemplatesShownWhenTicked()
        {
            OpenExperimentList();
            TabControl tabs = F<TabControl>(tab, "tabControl1");

            // All seven templates load when the view opens, each keyed by its own TemplateName,
            // yet no tab shows and the footer stays hidden until a box is ticked.
            Assert.Equal(7, tab.templateDictionary.Count);
            Assert.All(tab.templateDictionary, t => Assert.Equal(t.Key, t.Value.Controls.OfType<ProcedureTemplate>().Single().TemplateName));
            Assert.Empty(tabs.TabPages);
            Assert.False(F<Panel>(tab, "pnlFooter").Visible);

            Box("tzeroCheckBox").Checked = true;
            Box("condCheckBox").Checked = true;
            // Tabs come out conditioning first although TZero was ticked first, so tab order
            // doesn't follow the order of ticking.
            Assert.Equal(new[] { tab.templateDictionary[Cond], tab.templateDictionary[TZero] }, tabs.TabPages.Cast<TabPage>());
            Assert.True(F<Panel>(tab, "pnlFooter").Visible);

            Box("tzeroCheckBox").Checked = false;
            Assert.Equal(new[] { tab.templateDictionary[Cond] }, tabs.TabPages.Cast<TabPage>());
        }

        [Fact]
        public void RunQueuesTheProceduresAndStartsTheFirst()
        {
            OpenExperimentList();
            Box("condCheckBox").Checked = true;
            Box("baselineCheckBox").Checked = true;

            Click("runButton");

            // With the device idle, Run queues both procedures, starts the first, makes it the
            // scheduled GUID and shows one message box.
            Assert.Equal(2, device.RunningQueue.Count);
            Assert.Equal(Cond, ((Procedure)device.RunningQueue[0]).TestInfo._TestType);
            Assert.Equal(ProcedureState.Running, device.ProcedureState);
            Assert.Equal(((Procedure)device.RunningQueue[0]).ProcedureGuid, device.ScheduledProcedureGuid);
            Assert.Single(messages);

            // While a run is on, Run only queues: after the running procedure, with nothing started.
            object running = device.RunningQueue[0];
            Click("runButton");
            // Four in all: the two earlier plus the two new ones behind them.
            Assert.Equal(4, device.RunningQueue.Count);
            Assert.Same(running, device.RunningQueue[0]);
            Assert.Single(messages);
        }

        [Fact]
        public void QueueSendsTheProceduresAndGoesToTheLastWhenAsked()
        {
            OpenExperimentList();
            Box("condCheckBox").Checked = true;
            Box("baselineCheckBox").Checked = true;
            iiAccessor accessor = iiAccessor.GetInstAccessor();

            // Yes answers the prompt to go to the last procedure, so the accessor selects the
            // second queued GUID while the device stays idle.
            reply = DialogResult.Yes;
            Click("queueButton");

            Assert.Equal(2, device.RunningQueue.Count);
            Assert.Equal(ProcedureState.Idle, device.ProcedureState);
            Assert.Equal(((Procedure)device.RunningQueue[1]).ProcedureGuid, accessor.SelectedProcedureGuid);
        }

        [Fact]
        public void ScheduleHandsTheProceduresToTheSchedule()
        {
            // The reversing heat capacity template is missing (none shipped either): its type can't be ticked.
            const string Rev = "DSC.ModulatedTypes.RevHeatCapacity";
            // Copies every shipped template except the reversing one into the temp folder and
            // deletes its local copy, then points the shipped path there only while the view
            // opens.
            string shipped = iiAccessor.ShippedTemplatePath;
            foreach (string file in Directory.GetFiles(shipped).Where(f => Path.GetFileName(f) != Rev + ".tmp"))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            File.Delete(Path.Combine(iiAccessor.LocalModTemplatePath, Rev + ".tmp"));
            iiAccessor.ShippedTemplatePath = dir;
            try
            {
                OpenExperimentList();
            }
            finally
            {
                // Restored in finally so the next tests see the real shipped templates.
                iiAccessor.ShippedTemplatePath = shipped;
            }
            Assert.Null(tab.templateDictionary[Rev]);
            Box("condCheckBox").Checked = true;

            Click("scheduleButton");

            // Schedule adds one entry holding just the conditioning procedure and sends nothing to
            // the device.
            Assert.Equal(scheduled + 1, ScheduleForm.Scheduled.Count);
            Assert.Equal(Cond, ((Procedure)ScheduleForm.Scheduled.Last().Procedures.Single()).TestInfo._TestType);
            Assert.Empty(device.RunningQueue);
        }

        [Fact]
        public void MissingSampleSizeWarnsAndNoStopsTheQueue()
        {
            OpenExperimentList();
            Box("tzeroCheckBox").Checked = true;

            // No at the missing sample size warning cancels the whole queue; once sample and
            // reference sizes are set, TZero queues its two procedures.
            reply = DialogResult.No;
            Click("queueButton");
            Assert.Contains(messages, m => m.Contains("TZero"));
            Assert.Empty(device.RunningQueue);

            ((Procedure)Template(TZero).Procedure).SampleInfo._SampleSize = 5;
            ((Procedure)Template(TZero).Procedure).SampleInfo._ReferenceSize = 5;
            Click("queueButton");
            Assert.Equal(2, device.RunningQueue.Count);
        }

        [Fact]
        public void LastUsedTemplatesAreOfferedAtTheNextOpen()
        {
            OpenExperimentList();
            Box("tzeroCheckBox").Checked = true;
            reply = DialogResult.Yes;
            Click("scheduleButton");
            // Scheduling with Yes saves the ticked template in the last-used folder under its type
            // name.
            Assert.True(File.Exists(Path.Combine(ExperimentCalibrationTab.lastUsedTemplateRoot, TZero + ".tmp")));

            messages.Clear();
            tab.Dispose();
            // Reopening asks whether to use the last-used templates: Yes ticks TZero alone and
            // shows its single tab, and No at the third open leaves it unticked.
            OpenExperimentList();
            Assert.NotEmpty(messages);
            Assert.True(Box("tzeroCheckBox").Checked);
            Assert.False(Box("condCheckBox").Checked);
            Assert.Single(F<TabControl>(tab, "tabControl1").TabPages);

            tab.Dispose();
            reply = DialogResult.No;
            OpenExperimentList();
            Assert.False(Box("tzeroCheckBox").Checked);
        }

        [Fact]
        public void SavePathIsChosenShownAndGivenToTheProcedures()
        {
            OpenExperimentList();
            // The folder browser returns dir in place of showing a dialog.
            TAFolderBrowser.Answer = () => dir;
            Box("condCheckBox").Checked = true;

            Click("buttonPathDialog");

            Assert.Equal(dir, ExperimentCalibrationTab.filePath);
            // The expander text is read by reflection on the private controlExpander and ends with
            // the path plus a backslash.
            Assert.EndsWith(dir + "\\", F<object>(tab, "controlExpander").GetType().GetProperty("ExpanderText").GetValue(F<object>(tab, "controlExpander")).ToString());
            Click("scheduleButton");
            // Scheduled procedures get the same path, trailing backslash included.
            Assert.Equal(dir + "\\", ((Procedure)ScheduleForm.Scheduled.Last().Procedures.Single()).SampleInfo.FilePath.value);
        }

        [Fact]
        public void TemperatureGridAddsAndRemovesMaterialsWithWindowsFromCalLimit()
        {
            OpenExperimentList();
            Box("temperatureCheckBox").Checked = true;
            ProcedureTemplate template = Template(Temp);
            Control test = Test(template);
            DataGridView grid = (DataGridView)test.Controls["C_DataGrid"];
            // One material row at first; Remove is visible only while there is more than one row.
            Assert.Equal(1, grid.Rows.Count);

            ((Button)test.Controls["C_AddExperiment"]).PerformClick();
            Assert.Equal(2, grid.Rows.Count);
            Assert.True(test.Controls["C_RemoveExperiment"].Visible);
            // Remove deletes the row that holds the current cell.
            grid.CurrentCell = grid.Rows[1].Cells[2];
            ((Button)test.Controls["C_RemoveExperiment"]).PerformClick();
            Assert.Equal(1, grid.Rows.Count);
            Assert.False(test.Controls["C_RemoveExperiment"].Visible);

            // A ramp rate goes to every material, whichever row header was clicked last.
            ((Button)test.Controls["C_AddExperiment"]).PerformClick();
            ((Button)test.Controls["C_AddExperiment"]).PerformClick();
            // Column -1, row 2 makes this a click on the third row's header.
            typeof(ProcedureTemplate).GetMethod("C_DataGrid_RowHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(template, new object[] { grid, new DataGridViewCellMouseEventArgs(-1, 2, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            Type(test.Controls["C_3_0"], "20");
            Assert.All(template.tempCalLimits, limit => Assert.Equal(20f, limit.RampRate));

            // At 2.5 °C/min Zinc's window starts at 405, past the 400 that the instrument allows: the grid
            // takes 400, and the limit boxes show the clicked row of the grid on show.
            ComboBox standards = F<ComboBox>(template, "cmbStandards");
            // SelectionChangeCommitted isn't raised by setting SelectedItem in code, so it is
            // raised by hand to apply Zinc.
            standards.SelectedItem = "Zinc";
            Raise(standards, "OnSelectionChangeCommitted", EventArgs.Empty);
            Type(test.Controls["C_3_0"], "2.5");
            // Zinc is the third material; its lower limit is clamped to 400, and both limit boxes
            // show that value.
            Assert.Equal(400f, template.tempCalLimits[2].LowerLimit);
            Assert.Equal(new[] { "400", "400" }, new[] { test.Controls["C_1_0"].Text, test.Controls["C_3_1"].Text });

            // The window is the melting point less 5 and plus 3 ramp rates, on a multiple of 5 (above
            // 0.5 °C/min), inside what the cooler and the lid allow.
            CalLimit indium = template.tempCalLimits[0];
            Control ramp = test.Controls["C_3_0"];
            Type(ramp, "10");
            // At 10 °C/min, five rates below and three above span 50 and 30, giving a window of
            // 105 to 185.
            Assert.Equal(new[] { 105f, 185f }, new[] { indium.LowerLimit, indium.UpperLimit });
            Type(ramp, "0.5");
            Assert.Equal(new[] { 155f, 160f }, new[] { indium.LowerLimit, indium.UpperLimit });

            // Cooler and lid choices live in the shared device's preference values, so the
            // originals are saved and restored in finally.
            TAListSet<string> cooler = (TAListSet<string>)device.Values[SimulatedInstrument.PreferencesPrefix + "CoolerType"];
            TAListSet<string> lid = (TAListSet<string>)device.Values[SimulatedInstrument.PreferencesPrefix + "SelectLidType"];
            int coolerBefore = cooler.selections[0], lidBefore = lid.selections[0];
            try
            {
                cooler.SelectIndex(Array.IndexOf(cooler.items, "DSC.CoolerType.FinnedCooler"));
                lid.SelectIndex(Array.IndexOf(lid.items, "DSC.LidType.HighTempLid"));
                // At 200 °C/min the window is bounded by the accessories: 20 to 725 with the
                // finned cooler and high-temperature lid, -90 to 400 with the RCS90 cooler and
                // standard lid.
                Type(ramp, "200");
                Assert.Equal(new[] { 20f, 725f }, new[] { indium.LowerLimit, indium.UpperLimit });

                cooler.SelectIndex(Array.IndexOf(cooler.items, "DSC.CoolerType.RCS90Cooler"));
                lid.SelectIndex(Array.IndexOf(lid.items, "DSC.LidType.StandardLid"));
                Type(ramp, "200");
                Assert.Equal(new[] { -90f, 400f }, new[] { indium.LowerLimit, indium.UpperLimit });

                // A rate outside 0..200 is ignored.
                Type(ramp, "300");
                // 300 is rejected and the previous 200 stays.
                Assert.Equal(200f, indium.RampRate);
            }
            finally
            {
                cooler.SelectIndex(coolerBefore);
                lid.SelectIndex(lidBefore);
            }
        }

        [Fact]
        public void VerificationCriteriaGoToTheProceduresInAnyCulture()
        {
            OpenExperimentList();
            Box("temperatureCheckBox").Checked = true;
            ProcedureTemplate template = Template(Temp);
            RadioButton verify = (RadioButton)Test(template).Controls["C_VerifyRadio"];
            reply = DialogResult.Yes;
            // Checking the radio button and raising OnClick switches the template to verification,
            // with Yes accepting its prompt.
            verify.Checked = true;
            Raise(verify, "OnClick", EventArgs.Empty);

            // Scheduling under a comma-decimal culture checks that the criteria text keeps its
            // point.
            InstrumentFixture.InCommaDecimalCulture(() => Click("scheduleButton"));

            // The criteria box shows 0.1 °C, kept as "temperature~enthalpy" with -1 for the enthalpy a temperature run has none of.
            Procedure run = (Procedure)ScheduleForm.Scheduled.Last().Procedures.Single();
            Assert.Equal("0.1~-1", TAMethodHelper.GetLayoutObjects(run.Test).Single(c => c.Name == "L_VerificationCriteria").Text);
            Assert.Equal("0.1~-1", template.MethodControlObjs.Single(c => c.Name == "L_VerificationCriteria").Text);
        }

        [Fact]
        public void ReferencePanListFromTheInstrumentFillsTheReferenceFields()
        {
            OpenExperimentList();
            Box("tzeroCheckBox").Checked = true;
            ProcedureTemplate template = Template(TZero);
            iiAccessor accessor = iiAccessor.GetInstAccessor();
            ReferenceSettings before = iiAccessor.GetReferenceSettings(accessor), pans = new ReferenceSettings();
            // Only pan slot 3 is filled; the device's earlier settings come back in finally.
            pans.Array[3] = new ReferenceData { ReferencePanNumber = 3, ReferenceSize = 2.5, ReferencePanMass = 47.5, PanType = "DSC.PanType.Hermetic" };
            iiAccessor.SetReferenceSettings(pans, accessor);
            try
            {
                ComboBox combo = (ComboBox)template.Controls.Find("cmbRefPanInfo", true)[0];
                // Clicking the combo opens the reference pan list; selecting row 3 and closing the
                // list copies that pan's number, size, mass and type into the sample info and
                // shows "3 - " in the combo.
                Raise(combo, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                ReferencePanForm list = Application.OpenForms.OfType<ReferencePanForm>().Single();
                Assert.Equal(6, list.DataGridView1.Rows.Count);
                list.DataGridView1.ClearSelection();
                list.DataGridView1.Rows[3].Selected = true;
                list.Close();

                SampleInfo info = (SampleInfo)template.SampleInfo;
                Assert.Equal(3, info.ReferencePanNumber.value);
                Assert.Equal(2.5, info.ReferenceSize.value);
                Assert.Equal(47.5, info.ReferencePanMass.value);
                Assert.Equal("DSC.PanType.Hermetic", info.PanType.items[info.PanType.selections[0]]);
                Assert.StartsWith("3 - ", combo.Text);
            }
            finally
            {
                iiAccessor.SetReferenceSettings(before, accessor);
            }
        }

        [Fact]
        public void LayoutEditorMovesAndResizesControlsOnlyWhileEditing()
        {
            OpenExperimentList();
            Box("condCheckBox").Checked = true;
            ProcedureTemplate template = Template(Cond);
            Control box = Test(template).Controls["C_0_0"];
            Control grip = template.Controls.Find("sizeGrip", true)[0];
            Point at = box.Location;

            // Without editing, a drag leaves the box in place; with Editing on, the same drag from
            // (5,5) to (8,9) moves it by (3,4).
            Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Raise(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 8, 9, 0));
            Raise(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 8, 9, 0));
            Assert.Equal(at, box.Location);

            template.Editing = true;
            Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Raise(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 8, 9, 0));
            Raise(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 8, 9, 0));
            Assert.Equal(new Point(at.X + 3, at.Y + 4), box.Location);

            // While editing, entering the box moves the size grip into it and shows it, and
            // dragging the grip by (4,3) changes only the width.
            Raise(box, "OnMouseEnter", EventArgs.Empty);
            Assert.Same(box, grip.Parent);
            Assert.True(grip.Visible);
            Raise(grip, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Raise(grip, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 4, 3, 0));
            // A one-line text box keeps its height; its width follows the grip.
            Assert.Equal(grip.Left + 4, box.Width);
        }

        [Fact]
        public void NewCalibrationWindowRunsAndSendsToTheQueueAndTheDesignView()
        {
            ProcedureTemplate template = NewCalibration(TZero);
            reply = DialogResult.Yes;
            // With Yes, sending TZero to the queue adds its two procedures, selects the second and
            // closes the window.
            Press(template, "btnSendToRunningQueue");
            Assert.Equal(2, device.RunningQueue.Count);
            Assert.Equal(((Procedure)device.RunningQueue[1]).ProcedureGuid, iiAccessor.GetInstAccessor().SelectedProcedureGuid);
            Assert.True(template.IsDisposed);

            Sequence design = iiAccessor.GetDesignAccessor(null).CurrentSequence;
            int designed = design.Procedures.Count;
            try
            {
                // The design view gets two procedures and the device queue is untouched; finally
                // removes them from the shared design sequence.
                Press(NewCalibration(TZero), "btnSendToDesignView");
                Assert.Equal(designed + 2, design.Procedures.Count);
                Assert.Equal(2, device.RunningQueue.Count);
            }
            finally
            {
                design.Procedures.RemoveRange(designed, design.Procedures.Count - designed);
            }

            template = NewCalibration(TZero);
            // Run calibration queues two more procedures and starts running.
            Press(template, "btnRunCalibration");
            Assert.Equal(4, device.RunningQueue.Count);
            Assert.Equal(ProcedureState.Running, device.ProcedureState);
            // The baseline (no pans) runs first, then the sample run with the reference pan's type.
            Assert.Equal(new[] { "DSC.PanType.None", "DSC.PanType.Tzero" }, device.RunningQueue.Take(2).Cast<Procedure>()
                .Select(p => p.SampleInfo.PanType.items[p.SampleInfo.PanType.selections[0]]));

            // With no reference pan chosen (the reference pan list closed with no row selected) both runs are still made.
            template = NewCalibration(TZero);
            template.SetReferencePanNumber(-1);
            Press(template, "btnSendToRunningQueue");
            // Both runs still arrive, for six queued in all.
            Assert.Equal(6, device.RunningQueue.Count);
        }

        [Fact]
        public void TemplateOpensFromAFileAndSavesToOne()
        {
            // Reads the local heat capacity template, renames its sample and writes it to dir
            // under the same file name.
            Procedure written = (Procedure)iiAccessor.OpenTemplateFile(iiAccessor.LocalCalTemplatePath + "\\" + HeatCap + ".tmp");
            written.SampleInfo.Name.value = "From a file";
            string file = Path.Combine(dir, HeatCap + ".tmp"), saved = Path.Combine(dir, "saved.tmp");
            iiAccessor.SaveProcedureToXmlDoc(file, written, "NGDSC");
            OpenExperimentList();
            Box("heatCPCheckBox").Checked = true;
            ProcedureTemplate template = Template(HeatCap);

            ContextMenuStrip menu = template.Controls.Find("SampleInfo_ReferenceSize", true)[0].ContextMenuStrip;
            // The open-template item is reached through the reference size box's context menu, and
            // the dialog is answered with the file just written.
            AnsweringFileDialog(file, () => menu.Items["openTemplateFileToolStripMenuItem"].PerformClick());
            Assert.Equal("From a file", ((Procedure)template.Procedure).SampleInfo.Name.value);
            Assert.Equal("From a file", template.Controls.Find("C_SampleInfo_Name", true)[0].Text);

            template.Editing = true;
            Button endEdit = template.Controls.Find("btnEndEdit", true).OfType<Button>().Single();
            // PerformClick raises Click only on a button that can be selected, so the hidden End
            // edit button is made visible first.
            endEdit.Visible = true;
            // Ending the edit opens a save dialog answered with saved; reading that file back
            // shows the sample name survived.
            AnsweringFileDialog(saved, endEdit.PerformClick);
            Assert.False(template.Editing);
            Assert.Equal("From a file", ((Procedure)iiAccessor.OpenTemplateFile(saved)).SampleInfo.Name.value);
        }
    }
}
