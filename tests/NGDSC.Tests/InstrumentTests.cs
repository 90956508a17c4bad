/*
 * Tests the DSC instrument running against a simulated device shared by every test in the
 * "Instrument" collection. Each test drives the host window through `HandleCmd` or asks
 * `host.Instrument` directly, then reads back the device's state through `iiAccessor` status
 * values or the window's controls. Because the device and window are shared, tests that change a
 * signal, status, queue or guardian put the old value back in a `finally` block. The constructor
 * resets the message-box answer to Yes, since xUnit makes a new instance for every test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalroVex.Instrument;
using CalroVex.Instruments;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.Utils;
using Xunit;

namespace NGDSC.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so these tests and the options tests
    /// take turns on the same simulated device and host window.
    /// </summary>
    [Collection("Instrument")]
    public class InstrumentTests
    {
        private readonly InstrumentFixture host;
        /// <summary>
        /// This is the static current device, so changes made here are seen by every other test in
        /// the collection.
        /// </summary>
        private readonly SimulatedInstrument device = SimulatedInstrument.Current;

        public InstrumentTests(InstrumentFixture host)
        {
            this.host = host;
            // One test switches the answer to No and back; resetting it here means no test
            // inherits another's answer.
            TAMessageBox.Answer = (caption, text) => DialogResult.Yes;
        }

        private bool Status(string name)
        {
            // The status value comes back as an object and is converted with `Convert.ToBoolean`,
            // so a null value reads as false.
            return Convert.ToBoolean(iiAccessor.GetActualStatusValue(name));
        }

        private MenuItemWrapper Tweaked(string command)
        {
            // The item starts enabled and visible, so any false value after `TweakMenuItem` was
            // set by the instrument.
            MenuItemWrapper mi = new MenuItemWrapper(command) { Enabled = true, Visible = true };
            host.Instrument.TweakMenuItem(mi);
            return mi;
        }

        /// <summary>The first control of that type inside the parent, at any depth.</summary>
        private static T Find<T>(Control parent) where T : Control =>
            parent.Controls.OfType<T>().Concat(parent.Controls.Cast<Control>().Select(Find<T>)).FirstOrDefault(c => c != null);

        [Fact]
        public void FactoryConnectsTheDscAndWritesDefaultStandards()
        {
            Assert.NotNull(host.Instrument.Accessor);
            Assert.True(host.Instrument.Accessor.IsInstAccessor());
            Assert.True(File.Exists(Path.Combine(iiAccessor.LocalMiscPath, "DscStandards_" + SimulatedInstrument.Serial + ".std")));
            Assert.True(File.Exists(Path.Combine(iiAccessor.LocalMiscPath, "DscHeatCapacityStandards_" + SimulatedInstrument.Serial + ".std")));
            Assert.Equal("localhost:8080", host.Instrument.ConnectionPoint);
            // The factory gives null for an access of another instrument type (TGA), not a DSC
            // instrument.
            Assert.Null(new InstrumentFactory().CreateInstrument(InstrumentFixture.Access("ThermalNG_TGA")));
        }

        [Fact]
        public void RibbonCommandsChangeTheInstrument()
        {
            // The values are read before the commands so that each can be compared afterwards.
            bool lid = Status("LidOpen"), eventOne = Status("Event1State"), pump = Status("LN2PumpState");
            object gas = iiAccessor.GetActualStatusValue("CurrentGas");

            // Each command is sent exactly once, so each value should differ from its starting
            // value; a second pass would toggle it back.
            foreach (string command in new[] { "LidAction", "DSCEvent", "DSCToggleLNPPump", "DSCGas" })
            {
                host.Window.HandleCmd(new MenuItemWrapper(command));
            }

            Assert.NotEqual(lid, Status("LidOpen"));
            Assert.NotEqual(eventOne, Status("Event1State"));
            Assert.NotEqual(pump, Status("LN2PumpState"));
            Assert.NotEqual(gas, iiAccessor.GetActualStatusValue("CurrentGas"));
        }

        [Fact]
        public void LidOpensOnlyAfterConfirmationWhenTheCellIsCold()
        {
            // The lid is closed first, so the `LidAction` commands below are asked to open it.
            if (Status("LidOpen"))
            {
                host.Window.HandleCmd(new MenuItemWrapper("LidAction"));
            }
            double before = device.Signals["Signal.DSC.T0CFilt"].value;
            // The filtered cell temperature is set to 5 to make the cell cold, which is the case
            // in which opening needs confirmation.
            device.Signals["Signal.DSC.T0CFilt"].value = 5;
            try
            {
                // A No answer must leave the lid closed; the Yes answer after it must open it.
                TAMessageBox.Answer = (caption, text) => DialogResult.No;
                host.Window.HandleCmd(new MenuItemWrapper("LidAction"));
                Assert.False(Status("LidOpen"));

                TAMessageBox.Answer = (caption, text) => DialogResult.Yes;
                host.Window.HandleCmd(new MenuItemWrapper("LidAction"));
                Assert.True(Status("LidOpen"));
            }
            finally
            {
                // The signal is restored even when an assertion fails, because later tests read
                // the same device.
                device.Signals["Signal.DSC.T0CFilt"].value = before;
            }
        }

        [Fact]
        public void TweakMenuItemFollowsTheConnection()
        {
            // With the fixture's connection, a new experiment is disabled while reset and the lid
            // stay usable, and the touch-screen and geometry items are hidden.
            Assert.False(Tweaked("FileNewExperiment").Enabled);
            Assert.True(Tweaked("InstrumentReset").Enabled);
            Assert.True(Tweaked("LidAction").Enabled);
            Assert.False(Tweaked("TouchScreenInterface").Visible);
            Assert.False(Tweaked("GeometryChunk").Visible);

            // A host with no access-control service allows what its current user would.
            bool copy = Tweaked("FileCopyExperiment").Enabled, start = Tweaked("ControlStart").Enabled;
            CalroVex.PublicInterfaces.Guardian.Guardian guardian = host.Window.Guardian;
            // The guardian is removed only for the asserts below and put back in `finally`, so
            // other tests keep the host's access control.
            host.Window.Guardian = null;
            try
            {
                Assert.Equal(copy, Tweaked("FileCopyExperiment").Enabled);
                Assert.Equal(start, Tweaked("ControlStart").Enabled);
            }
            finally
            {
                host.Window.Guardian = guardian;
            }
        }

        [Fact]
        public void StatusBarPanelsFollowStatusValues()
        {
            // `Single` fails the test unless the window has exactly one status strip.
            StatusStrip bar = host.Window.Controls.OfType<StatusStrip>().Single();
            device.SetStatus("SamplePanNumber", 17);
            // A panel shows its value after ": ", so setting the pan number to 17 must produce
            // text ending in ": 17".
            Assert.Contains(bar.Items.Cast<ToolStripItem>(), item => item.Text.EndsWith(": 17"));
            string mode = (string)iiAccessor.GetActualStatusValue("InstrumentMode");
            device.SetStatus("InstrumentMode", "Off");
            Assert.Contains(bar.Items.Cast<ToolStripItem>(), item => item.Text.EndsWith(": Off"));
            // The instrument mode is put back so that later tests see the mode they started with.
            device.SetStatus("InstrumentMode", mode);
        }

        [Fact]
        public void PanesInstrumentObjectsAndToolWindowsOpen()
        {
            Assert.Contains(host.Instrument.GetPanes(), pane => pane.Key.Contains("DSCGeneral"));
            Type type;
            Assert.IsType<TASequenceViewForm>(host.Instrument.CreateInstrumentObject(new Panel(), "SequenceView", out type, null));

            // Choosing a sequence in the host's sequence view shows its table with a row for each procedure.
            ListView sequences = Find<TASequenceViewForm>(host.Window).Controls.OfType<ListView>().Single();
            IntPtr handle = sequences.Handle; // Mono's list view raises its selection events once it has a window.
            iiAccessor inst = iiAccessor.GetInstAccessor(), design = iiAccessor.GetDesignAccessor(null);
            try
            {
                // Two procedures are queued, and selecting the queue's list item loads them into
                // the instrument accessor's table. The test expects one row per procedure GUID, in
                // the same order, and the first procedure selected.
                iiAccessor.SendProceduresToRunningQueue(new List<object> { new Procedure(), new Procedure() });
                sequences.Items["ExperimentQueue"].Selected = true;
                Assert.Equal(inst.procedureGUIDs, inst.LinkedTableView.GridTable.Rows.Cast<DataRow>().Select(r => r[0]));
                Assert.Equal(2, inst.procedureGUIDs.Length);
                Assert.Equal(inst.procedureGUIDs[0], inst.SelectedProcedureGuid);
                // Selecting the design sequence links the design accessor's table to it and brings
                // the "Design Run" tab forward.
                sequences.Items[design.SelectedSequenceGuid].Selected = true;
                Assert.Equal(design.SelectedSequenceGuid, design.LinkedTableView.SequenceGuid);
                Assert.Equal("Design Run", Find<ThermalRunTab>(host.Window).Parent.Text);
            }
            finally
            {
                // The queue is cleared and reselected, so the view goes back to an empty queue for
                // later tests.
                device.RunningQueue.Clear();
                sequences.Items["ExperimentQueue"].Selected = true;
            }
            Assert.IsType<HistoryNaviForm>(host.Instrument.CreateInstrumentObject(new Panel(), "HistoryView", out type, null));
            // The history table properties window is handled by the instrument, and table view
            // properties is one of the windows restored with the layout.
            Assert.True(host.Instrument.HandlesToolWindow("HistoryTableProperties"));
            Assert.IsType<HistoryInfoToolWindow>(host.Instrument.CreateToolWindow("HistoryTableProperties"));
            Assert.True(host.Instrument.ShouldRestoreToolWindow("TableViewProperties"));
        }
    }
}
