/*
 * Drives the instrument panes of the host window and the sample panel of the experiment form
 * through their own controls, then checks the simulated instrument's values, signals, call log and
 * notifications against what each user action should produce. Shown finds a pane and selects the
 * tab pages around it, Enter types text into a box by name, and Click presses a button or toolbar
 * item and pumps messages. Kept saves instrument sets and Selected adds procedures to the running
 * queue; both undo their changes when their using block ends, because every test shares one window
 * and one device. Message boxes are answered Yes and options dialogs Cancel, so no modal dialog
 * stops a test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.Instrument;
using CalroVex.Misc.CustomControls;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.ThermalInstruments.NGDSC.ControlPanels;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;

namespace NGDSC.Tests
{
    /// <summary>
    /// The panes the host window shows (DSCGeneral, AutoSampler) and the sample panel of the run
    /// document's experiment form, worked as a user works them, against the simulated instrument.
    /// </summary>
    [Collection("Instrument")]
    public class ControlPanelTests : IDisposable
    {
        /// <summary>
        /// The fixture shared by the "Instrument" collection, which owns the window, the instrument
        /// and its data root.
        /// </summary>
        private readonly InstrumentFixture host;
        /// <summary>
        /// Read once when the test class is built; every check reads this simulated device's
        /// values, status, signals and call log.
        /// </summary>
        private readonly SimulatedInstrument device = SimulatedInstrument.Current;
        /// <summary>
        /// The window's visibility before the test, which Dispose gives back.
        /// </summary>
        private readonly bool wasVisible;

        public ControlPanelTests(InstrumentFixture host)
        {
            this.host = host;
            // Every message box a handler shows during a test is answered Yes, so handlers that
            // ask for confirmation carry on instead of blocking.
            TAMessageBox.Answer = (caption, text) => DialogResult.Yes;
            wasVisible = host.Window.Visible;
            // Showing the window and pumping messages lets its controls be created and laid out
            // before a test looks them up.
            host.Window.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Only the visibility is restored; the window itself stays open for the next test in
            // the collection.
            host.Window.Visible = wasVisible;
        }

        #region Helpers

        /// <summary>The control of that type the host window shows, with the tabs that hold it selected.</summary>
        private T Shown<T>() where T : Control
        {
            // All walks the tree depth first, so this takes the first match in that order; First
            // throws when the window has no control of type T.
            T found = All(host.Window).OfType<T>().First();
            // Walks up through every parent and selects each tab page on the way, so a control
            // nested in several tab controls ends up visible; later Visible checks depend on this.
            for (Control c = found; c != null; c = c.Parent)
            {
                if (c is TabPage page)
                {
                    ((TabControl)page.Parent).SelectedTab = page;
                }
            }
            // Lets the tab changes finish before the caller reads the control.
            Application.DoEvents();
            return found;
        }

        private static IEnumerable<Control> All(Control root)
        {
            // Recursive pre-order walk: each control is followed by all of its descendants before
            // its next sibling.
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>The control, or toolbar button, of that name in a panel.</summary>
        private static T Named<T>(Control panel, string name) where T : class
        {
            // Controls.Find searches the whole subtree first; toolbar buttons are ToolStripItems
            // and not controls, so they are found in a second pass over every ToolStrip's items.
            // If neither pass finds the name, First throws; a match of the wrong type gives null.
            return panel.Controls.Find(name, true).FirstOrDefault() as T
                ?? All(panel).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == name) as T;
        }

        private static void Click(Control panel, string name)
        {
            // Accepts either kind of button; at most one of the two PerformClick calls below
            // applies, depending on whether the name is a toolbar item or a control that
            // implements IButtonControl.
            object button = Named<object>(panel, name);
            (button as ToolStripItem)?.PerformClick();
            (button as IButtonControl)?.PerformClick();
            // Pumping messages lets the updates that follow the click land before the test
            // asserts.
            Application.DoEvents();
        }

        private static void Enter(Control panel, string box, string text)
        {
            // Sets Text directly, without keystrokes, so nothing is validated until a button is
            // clicked or ValidateChildren runs.
            Named<Control>(panel, box).Text = text;
        }

        /// <summary>The error the panel's error provider shows beside a box.</summary>
        private static string Error(Control panel, string box)
        {
            // Reads the panel's private errorProvider1 field by reflection; on a panel without
            // that field, field is null and the next line throws. GetError gives an empty string
            // when no error is shown beside the box.
            FieldInfo field = panel.GetType().GetField("errorProvider1", BindingFlags.Instance | BindingFlags.NonPublic);
            return ((ErrorProvider)field.GetValue(panel)).GetError(Named<Control>(panel, box));
        }

        private T Value<T>(string name) where T : class
        {
            // Looks in the device's values first and then in its status; a set of another type
            // comes back as null from the cast.
            return (device.Values.ContainsKey(name) ? device.Values[name] : device.Status[name]) as T;
        }

        /// <summary>The panel name of the options page the action opens (the dialog is answered Cancel).</summary>
        private static string OptionsPageOpenedBy(Action action)
        {
            // Stays null when no options dialog opens or the dialog has no current panel.
            string page = null;
            // The hook records which page the dialog opened on and answers Cancel, so no option is
            // changed.
            OptionsDialog.Answer = dialog => { page = dialog.CurrentPanel?.PanelName; return DialogResult.Cancel; };
            try
            {
                action();
            }
            finally
            {
                // Cleared in finally, so the hook never outlives the action even when it throws.
                OptionsDialog.Answer = null;
            }
            return page;
        }

        /// <summary>Puts back, when disposed, the values (and list selections) the instrument's sets hold now.</summary>
        private static IDisposable Kept(params object[] sets)
        {
            // The "value" property is looked up on each set's own type because the sets differ in
            // type.
            PropertyInfo[] value = sets.Select(s => s.GetType().GetProperty("value")).ToArray();
            // List sets are saved as their first selected index, not as a value; every other set
            // is saved as the current value of its value property.
            object[] before = sets.Select((s, i) => s is TAListSet<string> list ? list.selections[0] : value[i].GetValue(s)).ToArray();
            // The values are taken when Kept is called, so everything changed inside the using
            // block is undone, set by set in the order they were passed.
            return new Restore(() =>
            {
                for (int i = 0; i < sets.Length; i++)
                {
                    if (sets[i] is TAListSet<string> list) list.SelectIndex((int)before[i]);
                    else value[i].SetValue(sets[i], before[i]);
                }
            });
        }

        /// <summary>
        /// Wraps an Action as an IDisposable so a using block can undo a change; each Dispose call
        /// runs the undo again.
        /// </summary>
        private class Restore : IDisposable
        {
            private readonly Action undo;
            public Restore(Action undo) { this.undo = undo; }
            public void Dispose() { undo(); }
        }

        /// <summary>Puts a procedure into the running queue and selects it, as the table view does; undone when disposed.</summary>
        private IDisposable Selected(out Procedure procedure, Action<Procedure> fill)
        {
            // An out parameter can't be used inside a lambda, so the local copy added is what the
            // undo closure captures; both names refer to the same procedure.
            Procedure added = procedure = new Procedure();
            fill(added);
            iiAccessor accessor = host.Instrument.Accessor;
            // The current selections are saved so the undo can put them back.
            string sequence = accessor.SelectedSequenceGuid, selected = accessor.SelectedProcedureGuid;
            accessor.AddProcedureUnderSequenceGuid(SequenceList.RunningQueueGuid, added);
            // The running queue is selected first, then the new procedure within it, which is how
            // the table view selects.
            accessor.SelectedSequenceGuid = SequenceList.RunningQueueGuid;
            accessor.SelectedProcedureGuid = added.ProcedureGuid;
            // Lets the panels that follow the selection refresh before the test reads them.
            Application.DoEvents();
            return new Restore(() =>
            {
                // Undo puts the old selection back before the procedure is taken out of the
                // device's running queue.
                accessor.SelectedProcedureGuid = selected;
                accessor.SelectedSequenceGuid = sequence;
                device.RunningQueue.Remove(added);
            });
        }

        #endregion

        #region DSCGeneral

        [Fact]
        public void GeneralPaneShowsTheLiveSignals()
        {
            DSCGeneral general = Shown<DSCGeneral>();
            // Every signal used here is a double set.
            Func<string, TADoubleSet> signal = name => (TADoubleSet)device.Signals[name];
            // All four signals are written below, so all four are saved and restored.
            using (Kept(signal("Signal.DSC.FlangeC"), signal("Signal.Common.Temperature"), signal("Signal.DSC.CellPurgeFlow"), signal("Signal.DSC.BasePurgeFlow")))
            {
                signal("Signal.DSC.FlangeC").value = -12.5;
                signal("Signal.Common.Temperature").value = 123.25;
                signal("Signal.DSC.CellPurgeFlow").value = 48;
                signal("Signal.DSC.BasePurgeFlow").value = 21;
                // The pane shows each signal's ValueText; temperature and cell purge flow appear
                // at the end of their expander headers.
                Assert.Equal(signal("Signal.DSC.FlangeC").ValueText, Named<Label>(general, "labelFlangeTemp").Text);
                Assert.EndsWith(signal("Signal.Common.Temperature").ValueText, Named<ControlExpander>(general, "expanderTemperature").ExpanderText);
                // The purge expander header starts with the selected gas name with its colon
                // removed.
                Assert.StartsWith(Named<ComboBox>(general, "comboBoxGasSelector").Text.Replace(":", ""), Named<ControlExpander>(general, "expanderPurgeGas").ExpanderText);
                Assert.EndsWith(signal("Signal.DSC.CellPurgeFlow").ValueText, Named<ControlExpander>(general, "expanderPurgeGas").ExpanderText);
                Assert.Equal(signal("Signal.DSC.BasePurgeFlow").ValueText, Named<Label>(general, "labelBasePurgeValue").Text);
            }
        }

        [Fact]
        public void SetTemperatureSendsStandbyThenTheStandbyTemperature()
        {
            DSCGeneral general = Shown<DSCGeneral>();
            using (Kept(Value<TADoubleSet>(SimulatedInstrument.StandbyTempName)))
            {
                // Only calls logged after this count are examined.
                int calls = device.CallLog.Count;
                Enter(general, "Link_TempCntrlCmd_E", "60");
                Click(general, "buttonSetTemperature");
                List<string> sent = device.CallLog.Skip(calls).ToList();
                // InRange from 0 to one below the temperature's index proves Standby was sent, and
                // sent first: Standby at 0 and temperature at 1 gives range 0..0 and passes. A
                // missing Standby gives -1, and a missing temperature gives an upper bound of -2;
                // both fail.
                Assert.InRange(sent.IndexOf("Instrument.Cmd.Standby"), 0, sent.IndexOf(SimulatedInstrument.StandbyTempName) - 1);
                Assert.Equal(60, device.TargetTemperature);
                Assert.Equal(string.Empty, Error(general, "Link_TempCntrlCmd_E"));
            }
        }

        [Fact]
        public void PurgeRateAndGasSelectorGoToTheGasModule()
        {
            DSCGeneral general = Shown<DSCGeneral>();
            TAIntSet gas = Value<TAIntSet>(SimulatedInstrument.GasSelectorName);
            ComboBox selector = Named<ComboBox>(general, "comboBoxGasSelector");
            using (Kept(Value<TADoubleSet>(SimulatedInstrument.Flow2RateName), gas))
            {
                Enter(general, "Link_FlowRate_E", "75");
                // Clicking button1 applies the flow typed into Link_FlowRate_E.
                Click(general, "button1");
                Assert.Equal(75, Value<TADoubleSet>(SimulatedInstrument.Flow2RateName).value);

                // In a comma-decimal culture the flow the pane shows on loading is applied unchanged.
                Value<TADoubleSet>(SimulatedInstrument.Flow2RateName).value = 50.5;
                // Invoking the protected OnLoad inside a comma-decimal culture reloads the box
                // with the flow formatted in that culture; clicking apply must parse it back to
                // 50.5.
                InstrumentFixture.InCommaDecimalCulture(() =>
                {
                    typeof(UserControl).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(general, new object[] { EventArgs.Empty });
                    Click(general, "button1");
                });
                Assert.Equal(50.5, Value<TADoubleSet>(SimulatedInstrument.Flow2RateName).value);

                // The selector holds two gases at index 0 and 1, so 1 minus the index picks the
                // other one: 0 gives 1 and 1 gives 0.
                int other = 1 - selector.SelectedIndex;
                try
                {
                    // Changing the selection writes the gas selector set, and the current gas
                    // status must then match the Gas1 or Gas2 status.
                    selector.SelectedIndex = other;
                    Assert.Equal(other, gas.value);
                    Assert.Equal(iiAccessor.GetStatusValue(other == 1 ? "Gas2" : "Gas1"), iiAccessor.GetStatusValue("CurrentGas"));
                }
                finally
                {
                    // In finally, so the combo goes back even when an assert fails; Kept also
                    // restores the gas set.
                    selector.SelectedIndex = 1 - other;
                }
            }
        }

        [Fact]
        public void CoolerButtonTogglesTheFittedCooler()
        {
            DSCGeneral general = Shown<DSCGeneral>();
            TAListSet<string> cooler = Value<TAListSet<string>>(SimulatedInstrument.PreferencesPrefix + "CoolerType");
            TABoolSet event1 = Value<TABoolSet>("Event1State"), pump = Value<TABoolSet>("LN2PumpState");
            using (Kept(cooler, event1, pump))
            {
                bool eventBefore = event1.value, pumpBefore = pump.value;
                // With the RCS90 cooler fitted, the toggle reads RCS and flips Event1 only,
                // leaving the LN2 pump alone.
                cooler.SelectIndex(Array.IndexOf(cooler.items, "DSC.CoolerType.RCS90Cooler"));
                Assert.Equal("RCS", Named<Button>(general, "buttonGasToggle").Text);
                Click(general, "buttonGasToggle");
                Assert.NotEqual(eventBefore, event1.value);
                Assert.Equal(pumpBefore, pump.value);

                // With the LNP cooler fitted, the toggle reads LN2P, flips the pump, and the
                // status label shows ON or OFF to match.
                cooler.SelectIndex(Array.IndexOf(cooler.items, "DSC.CoolerType.LNPCooler"));
                Assert.Equal("LN2P", Named<Button>(general, "buttonGasToggle").Text);
                Click(general, "buttonGasToggle");
                Assert.NotEqual(pumpBefore, pump.value);
                Assert.Equal(pump.value ? Resources.String_ON : Resources.String_OFF, Named<Label>(general, "labelGasStatus").Text);
            }
        }

        [Fact]
        public void GeneralToolbarButtonsReachTheInstrument()
        {
            DSCGeneral general = Shown<DSCGeneral>();
            TABoolSet lid = Value<TABoolSet>("LidOpen");
            TAIntSet valve = Value<TAIntSet>(SimulatedInstrument.AirCoolValveName);
            using (Kept(lid, valve))
            {
                bool lidBefore = lid.value;
                int valveBefore = valve.value;
                // The lid button flips LidOpen, and the air cool state ends true exactly when the
                // valve was at 0 before the click.
                Click(general, "toolStripButtonLid");
                Click(general, "toolStripButtonAirCool");
                Assert.NotEqual(lidBefore, lid.value);
                Assert.Equal(valveBefore == 0, Value<TABoolSet>("AirCoolState").value);
                // The options button opens the global options page.
                Assert.Equal("OptionsGlobal", OptionsPageOpenedBy(() => Click(general, "toolStripButtonOptions")));
            }
        }

        [Fact]
        public void GeneralPaneRefusesValuesOutOfRangeOrNotTaken()
        {
            DSCGeneral general = Shown<DSCGeneral>();
            TADoubleSet standby = Value<TADoubleSet>(SimulatedInstrument.StandbyTempName), flow = Value<TADoubleSet>(SimulatedInstrument.Flow2RateName);
            double standbyBefore = standby.value, flowBefore = flow.value;
            int calls = device.CallLog.Count;
            using (Kept(standby))
            using (new Restore(device.PowerOn))
            {
                // A value one above the maximum, one below the minimum and a word all give the
                // same error beside the box.
                foreach (string text in new[] { (standby.max + 1).ToString(), (standby.min - 1).ToString(), "warm" })
                {
                    Enter(general, "Link_TempCntrlCmd_E", text);
                    Click(general, "buttonSetTemperature");
                    Assert.Equal(Resources.String_The_value_is_out_of_range_or_invalid, Error(general, "Link_TempCntrlCmd_E"));
                }
                // A flow one above its maximum is refused the same way.
                Enter(general, "Link_FlowRate_E", (flow.max + 1).ToString());
                Click(general, "button1");
                Assert.Equal(Resources.String_The_value_is_out_of_range_or_invalid, Error(general, "Link_FlowRate_E"));
                // None of the refused entries sent Standby, and neither set changed.
                Assert.DoesNotContain("Instrument.Cmd.Standby", device.CallLog.Skip(calls));
                Assert.Equal(standbyBefore, standby.value);
                Assert.Equal(flowBefore, flow.value);

                // A temperature the instrument does not echo (it is switched off) is notified instead.
                device.Commands["system.InstrumentShutDown"](null);
                Enter(general, "Link_TempCntrlCmd_E", "60");
                Click(general, "buttonSetTemperature");
                // The refusal is reported as a notification with code 2509, and no error is shown
                // beside the box.
                Assert.Equal(2509, MainAppNotify.Notifications.Last().Code);
                Assert.Equal(string.Empty, Error(general, "Link_TempCntrlCmd_E"));
            }
        }

        #endregion

        #region AutoSampler

        [Fact]
        public void AutoSamplerLoadsAndUnloadsPans()
        {
            AutoSampler sampler = Shown<AutoSampler>();
            TAIntSet sample = Value<TAIntSet>("SamplePanNumber"), reference = Value<TAIntSet>("ReferencePanNumber");
            TAStringSet arm = Value<TAStringSet>(SimulatedInstrument.ArmPositionName);
            using (Kept(sample, reference, arm))
            {
                Enter(sampler, "editLoadSamplePanNumber", "12");
                Click(sampler, "buttonLoadSample");
                // Reference pans are numbered from 1, so combo index 2 loads pan 3.
                Named<ComboBox>(sampler, "comboBoxLoadReferencePanNumber").SelectedIndex = 2;
                Click(sampler, "buttonLoadReferencePan");
                Assert.Equal(12, sample.value);
                Assert.Equal(3, reference.value);
                Assert.Equal("12", Named<Label>(sampler, "labelSamplePan").Text);
                Assert.Equal("3", Named<Label>(sampler, "labelRefPan").Text);

                // Unloading sets both pan labels back to 0.
                Click(sampler, "buttonUnloadSample");
                Click(sampler, "buttonUnloadReference");
                Assert.Equal("0", Named<Label>(sampler, "labelSamplePan").Text);
                Assert.Equal("0", Named<Label>(sampler, "labelRefPan").Text);

                // Park moves the arm, and the arm position set reads "Parked".
                Click(sampler, "toolStripButtonPark");
                Assert.Equal("Parked", arm.value);
            }
        }

        [Fact]
        public void AutoSamplerRefusesPansWhenBusyCalibratingOrOutOfRange()
        {
            AutoSampler sampler = Shown<AutoSampler>();
            TAIntSet sample = Value<TAIntSet>("SamplePanNumber"), calMode = Value<TAIntSet>(SimulatedInstrument.AutoSamplerCalModeName);
            int sampleBefore = sample.value;
            using (Kept(sample, calMode))
            {
                Enter(sampler, "editLoadSamplePanNumber", "5");
                // While a procedure is paused, a load is refused; the Restore sets the state back
                // to Idle even when the assert fails.
                device.ProcedureState = ProcedureState.Paused;
                using (new Restore(() => device.ProcedureState = ProcedureState.Idle))
                {
                    Click(sampler, "buttonLoadSample");
                    // The message box log records each caption and text joined by ": ".
                    Assert.Equal(Resources.InstrumentNotReadyTitle + ": " + Resources.CannotExecuteCommand, TAMessageBox.Shown.Last());
                }
                // In autosampler calibration mode both load and unload are refused, and only the
                // last warning is checked.
                calMode.value = 1;
                Click(sampler, "buttonLoadSample");
                Click(sampler, "buttonUnloadSample");
                Assert.Equal(Resources.Warning + ": " + Resources.CannotExecuteCommand, TAMessageBox.Shown.Last());
                calMode.value = 0;

                // Valid sample pans run from 1 to SamplePanPositions, so one past the last is
                // refused with that range in the error.
                Enter(sampler, "editLoadSamplePanNumber", (device.SamplePanPositions + 1).ToString());
                Click(sampler, "buttonLoadSample");
                Assert.Equal(string.Format(Resources.AutoSampler_ButtonApplyLoadPan_The_value_for_sample_pan_must_be_in_the_range_from__0__to__1__, 1, device.SamplePanPositions),
                    Error(sampler, "editLoadSamplePanNumber"));
                // Text that is not a number gets its own error, and the pan set stays at its
                // starting value throughout.
                Enter(sampler, "editLoadSamplePanNumber", "five");
                Click(sampler, "buttonLoadSample");
                Assert.Equal(Resources.AutoSampler_ButtonApplyLoadPan_The_value_in_the_pan_number_field_is_not_a_valid_number_, Error(sampler, "editLoadSamplePanNumber"));
                Assert.Equal(sampleBefore, sample.value);
            }
        }

        [Fact]
        public void AutoSamplerPaneFollowsTheDeviceEnable()
        {
            // The pane's toolstrip container is enabled exactly when AutoSamplerDeviceEnable is
            // true.
            ToolStripContainer content = Named<ToolStripContainer>(Shown<AutoSampler>(), "toolStripContainer1");
            TABoolSet enable = Value<TABoolSet>("AutoSamplerDeviceEnable");
            using (Kept(enable))
            {
                enable.value = false;
                Assert.False(content.Enabled);
                enable.value = true;
                Assert.True(content.Enabled);
            }
        }

        #endregion

        #region SampleInfoForm

        [Fact]
        public void SamplePanelShowsAndSavesTheSelectedProcedure()
        {
            SampleInfoForm info = Shown<SampleInfoForm>();
            Procedure procedure;
            // With no procedure editor open, the panel still shows the procedure selected.
            List<Form> editors = Application.OpenForms.Cast<Form>().Where(f => f.Name == "TAMethodForm").ToList();
            // Renaming open TAMethodForm forms makes them stop counting as open editors without
            // closing them; finally gives the names back even when the assert fails.
            editors.ForEach(f => f.Name = "Closed");
            try
            {
                using (Selected(out procedure, p => p.SampleInfo.Name.value = "Polymer B"))
                {
                    Assert.Equal("Polymer B", Named<TextBox>(info, "C_SampleInfo_Name").Text);
                }
            }
            finally
            {
                editors.ForEach(f => f.Name = "TAMethodForm");
            }
            // The four fields set here show in the name, operator, sample size and material boxes.
            using (Selected(out procedure, p => { p.SampleInfo.Name.value = "Polymer A"; p.SampleInfo.Operator.value = "Ann"; p.SampleInfo.SampleSize.value = 5.5; p.TestInfo.Name.value = "Tin"; }))
            {
                Assert.Equal("Polymer A", Named<TextBox>(info, "C_SampleInfo_Name").Text);
                Assert.Equal("Ann", Named<TextBox>(info, "txOperator").Text);
                Assert.Equal(5.5, double.Parse(Named<TextBox>(info, "txSamleSize").Text));
                Assert.Equal("Tin", Named<TextBox>(info, "txMaterialName").Text);

                Enter(info, "txOperator", "Bob");
                Enter(info, "txSamleSize", "7.25");
                Enter(info, "txMaterialName", "Lead");
                // ValidateChildren commits the typed text to the selected procedure; Enter alone
                // only changes the boxes.
                info.ValidateChildren();
                Assert.Equal("Bob", procedure.SampleInfo.Operator.value);
                Assert.Equal(7.25, procedure.SampleInfo.SampleSize.value);
                Assert.Equal("Lead", procedure.TestInfo.Name.value);
            }
        }

        [Fact]
        public void SamplePanelLetsGoOfTheInstrumentStatusWhenDisposed()
        {
            // A fresh experiment form whose sample panel is a SampleInfoForm, so it can be
            // disposed without touching the host window.
            NGExperimentForm form = new NGExperimentForm(null, host.Instrument.Accessor, null, typeof(SampleInfoForm));
            form.Show();
            Application.DoEvents();
            Form info = form.SampleInfoForm;
            // After disposal, the sample panel must no longer listen to either status set.
            form.Dispose();

            foreach (string status in new[] { "ProcedureStatus", "AutoSamplerDeviceEnable" })
            {
                object set = iiAccessor.GetStatusObject(status);
                // Reads the private ValueChanged event field on the set's base type; with no
                // subscribers it is null, which the next line treats as empty.
                Delegate handlers = (Delegate)set.GetType().BaseType.GetField("ValueChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(set);
                // The disposed panel must not be the target of any handler still attached.
                Assert.DoesNotContain(info, handlers?.GetInvocationList().Select(h => h.Target) ?? Enumerable.Empty<object>());
            }
        }

        [Fact]
        public void DataFileNameIsBuiltFromTheSampleFields()
        {
            SampleInfoForm info = Shown<SampleInfoForm>();
            // A folder under the fixture's data root, so nothing is written elsewhere.
            string folder = Path.Combine(host.DataRoot, "runs");
            Procedure procedure;
            // FilePath holds the folder and a file name template joined by ";".
            using (Selected(out procedure, p => { p.SampleInfo.Name.value = "Polymer A"; p.SampleInfo.Project.value = "P1"; p.SampleInfo.FilePath.value = folder + ";<samplename>_<project>"; }))
            {
                // The template's tags are replaced by the sample fields: name "Polymer A" and
                // project "P1" give "Polymer A_P1.tri" in that folder.
                Assert.Equal(folder + "\\Polymer A_P1.tri", info.ResolvedFileName);

                // A new project, committed by ValidateChildren, changes the resolved name at once.
                Enter(info, "txProject", "P2");
                info.ValidateChildren();
                Assert.Equal(folder + "\\Polymer A_P2.tri", info.ResolvedFileName);
                // Saved as "folder;template" for the instrument's data collection.
                Assert.Equal(folder + "\\;<samplename>_<project>", procedure.SampleInfo.FilePath.value);
            }
        }

        [Fact]
        public void PanMassFieldsFollowTheHeatFlowPreference()
        {
            SampleInfoForm info = Shown<SampleInfoForm>();
            TAListSet<string> heatFlow = Value<TAListSet<string>>(SimulatedInstrument.PreferencesPrefix + "SelectHeatFlow");
            Procedure procedure;
            using (Kept(heatFlow))
            using (Selected(out procedure, p => p.SampleInfo.Name.value = "Polymer A"))
            {
                // The T4P heat flow shows both pan weight boxes and turns on pan mass in the
                // procedure.
                heatFlow.SelectIndex(Array.IndexOf(heatFlow.items, "Signal.DSC.HeatFlowT4P"));
                Assert.True(Named<Control>(info, "txSamplePanWeight").Visible);
                Assert.True(Named<Control>(info, "txRefPanWeight").Visible);
                Assert.True(procedure.SampleInfo.EnablePanMass.value);

                // The T4 heat flow hides them and turns pan mass off.
                heatFlow.SelectIndex(Array.IndexOf(heatFlow.items, "Signal.DSC.HeatFlowT4"));
                Assert.False(Named<Control>(info, "txSamplePanWeight").Visible);
                Assert.False(Named<Control>(info, "txRefPanWeight").Visible);
                Assert.False(procedure.SampleInfo.EnablePanMass.value);
            }
        }

        [Fact]
        public void SetUpStandardsEntriesOpenTheOptionsPagesTheyName()
        {
            SampleInfoForm info = Shown<SampleInfoForm>();
            // Each pair is a calibration test type and the options page its Set up standards entry
            // must open.
            foreach (string[] test in new[] { new[] { "DSC.CalibrationTypes.Temperature", "OptionDSCStandards" }, new[] { "DSC.CalibrationTypes.StdHeatCapacity", "OptionCpStandards" } })
            {
                Procedure procedure;
                // Instrument mode selection 2 with a calibration test type makes the standards
                // combo appear.
                using (Selected(out procedure, p => { p.TestInfo.InstrumentMode.selections = new[] { 2 }; p.TestInfo._TestType = test[0]; }))
                {
                    ComboBox standards = info.CmbStandard;
                    Assert.True(standards.Visible);
                    // Set up standards is always the last entry; committing it opens that page,
                    // answered Cancel.
                    Assert.Equal(Resources.SetupStandards, standards.Items[standards.Items.Count - 1]);
                    standards.SelectedIndex = standards.Items.Count - 1;
                    Assert.Equal(test[1], OptionsPageOpenedBy(() => info.cmbStandard_SelectionChangeCommitted(standards, EventArgs.Empty)));

                    // Any other entry names the sample after that standard.
                    standards.SelectedIndex = 0;
                    // Committing the first entry names the sample after the first key of the
                    // matching standards dictionary.
                    info.cmbStandard_SelectionChangeCommitted(standards, EventArgs.Empty);
                    Assert.Equal(test[1] == "OptionDSCStandards" ? host.Instrument.Standards.StandardsDic.Keys.First() : host.Instrument.HeatCapacityStandards.StandardsDic.Keys.First(),
                        procedure.SampleInfo.Name.value);
                }
            }
        }

        #endregion
    }
}
