// Stand-in for the DSC instrument (a device): the commands it answers and what each changes (lid,
// hub event, LNP pump and fill, gas, photocalorimeter shutter, power supply, restart and shutdown,
// the running queue and the running procedure's segments, standby, the autosampler, the cell's bias
// values and temperature table). A refused command changes nothing and logs a warning.
using System;
using System.Globalization;
using System.Linq;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.Instrument
{
    public partial class SimulatedInstrument
    {
        /// <summary>The sample pan positions of the autosampler tray (1 to this).</summary>
        public int SamplePanPositions { get; set; } = 50;

        /// <summary>The reference pan positions of the autosampler tray (1 to this).</summary>
        public int ReferencePanPositions { get; set; } = 5;

        private void SetupCommands()
        {
            #region Cell, hub, cooler, gas, shutter

            Commands["Instrument.StatusBlock"] = argument => StatusBlock;
            Commands["Instrument.Lid.Cmd.Toggle"] = argument => Toggle(Parameters.LidOpen, "Lid open");
            Commands["Instrument.Hub.Cmd.EventOneToggle"] = argument => Toggle(Parameters.Event1State, "Event 1");
            Commands["Instrument.LNP.Cmd.PumpToggle"] = argument => Toggle(Parameters.LN2PumpState, "LN2 pump");
            Commands["Instrument.LNP.Cmd.FillToggle"] = argument => Toggle(Parameters.LN2FillState, "LN2 fill");
            Commands["Instrument.GDM.Cmd.GasToggle"] = argument =>
            {
                object set;
                TAIntSet selector = Values.TryGetValue(GasSelectorName, out set) ? set as TAIntSet : null;
                if (selector == null)
                {
                    return null;
                }
                selector.value = selector.value == 0 ? 1 : 0;
                Notify(Information, "Gas " + (selector.value + 1) + " selected");
                return selector;
            };
            Commands["Instrument.PCA.Cmd.OpenShutter"] = argument => Shutter(1, 2, "opened");
            Commands["Instrument.PCA.Cmd.CloseShutter"] = argument => Shutter(2, 1, "closed");
            Commands["Instrument.Cell.Cmd.UserToFactory"] = argument =>
            {
                foreach (string part in BiasParts)
                {
                    TADoubleSet user = DoubleSet(UserBiasName(part));
                    TADoubleSet factory = DoubleSet(FactoryBiasName(part));
                    if (user != null && factory != null)
                    {
                        factory.value = user.value;
                    }
                }
                Notify(Information, "User bias values copied to the factory values");
                return null;
            };
            Commands[TemperatureTableName] = WriteTemperatureTable;

            #endregion

            #region Temperature control and power

            Commands["Instrument.Cmd.Standby"] = argument =>
            {
                if (ProcedureState != ProcedureState.Idle)
                {
                    Notify(Warning, "Standby refused: a procedure is running");
                    return null;
                }
                Parameters.InstrumentMode.value = "Standby";
                TargetTemperature = Double(StandbyTempName);
                Notify(Information, "Standby at " + TargetTemperature.ToString(CultureInfo.InvariantCulture) + " °C");
                UpdateStatusSignals();
                return Parameters.InstrumentMode;
            };
            Commands["Instrument.PowerSupply.Cmd.Reset"] = argument =>
            {
                if (ProcedureState != ProcedureState.Idle)
                {
                    EndRun("stopped by a power supply reset", false);
                }
                Parameters.InstrumentMode.value = "Off";
                object set;
                if (Values.TryGetValue(ErrorsAndWarningsName, out set) && set is TAListSet<string> errors)
                {
                    errors.items = new string[0];
                }
                Notify(Information, "Power supply reset: heater off, errors cleared");
                UpdateStatusSignals();
                return Parameters.InstrumentMode;
            };
            Commands["system.InstrumentRestart"] = argument =>
            {
                if (ProcedureState != ProcedureState.Idle)
                {
                    EndRun("stopped by a restart", false);
                }
                LoggedIn = false;
                Parameters.InstrumentMode.value = "Standby";
                TargetTemperature = Double(StandbyTempName);
                Notify(Information, "Instrument restarted");
                UpdateStatusSignals();
                return true;
            };
            Commands["system.InstrumentShutDown"] = argument =>
            {
                if (ProcedureState != ProcedureState.Idle)
                {
                    EndRun("stopped by a shutdown", false);
                }
                Notify(Information, "Instrument shut down");
                LoggedIn = false;
                PoweredOn = false;
                return true;
            };

            #endregion

            #region Running queue and segments

            const string queue = "Instrument.Sequences.ExperimentQueue.";
            Commands[queue + "Start"] = argument => Start();
            Commands[queue + "Stop"] = argument => Stop();
            Commands[queue + "Pause"] = argument => Pause();
            Commands[queue + "Resume"] = argument => Resume();
            Commands[queue + "StopAfterRun"] = argument =>
            {
                if (ProcedureState == ProcedureState.Idle)
                {
                    return false;
                }
                StopAfterCurrentRun = true;
                Notify(Information, "The queue stops after this run");
                return true;
            };
            Commands[queue + "StopAndContinueNextRun"] = argument =>
            {
                if (ProcedureState == ProcedureState.Idle)
                {
                    return false;
                }
                EndRun("stopped", true);
                return true;
            };
            ProcedureCommands["Test.Segments.GoToNext"] = (guid, argument) =>
            {
                if (!IsRunningProcedure(guid))
                {
                    Notify(Warning, "Go to next segment refused: procedure " + guid + " is not running");
                    return null;
                }
                if (Parameters.SegmentNumber.value >= Parameters.NumberOfSegments.value)
                {
                    CompleteRun();
                }
                else
                {
                    RunSeconds = Parameters.SegmentNumber.value * SegmentSeconds;
                    Parameters.SegmentNumber.value++;
                    Notify(Information, "Segment " + Parameters.SegmentNumber.value);
                }
                return Parameters.SegmentNumber;
            };
            ProcedureCommands["Test.Segments.Select"] = (guid, argument) =>
            {
                int segment;
                if (!IsRunningProcedure(guid) || !TryGetInt(argument, out segment) ||
                    segment < 1 || segment > Parameters.NumberOfSegments.value)
                {
                    Notify(Warning, "Select segment " + argument + " refused for procedure " + guid);
                    return null;
                }
                RunSeconds = (segment - 1) * SegmentSeconds;
                Parameters.SegmentNumber.value = segment;
                Notify(Information, "Segment " + segment);
                return Parameters.SegmentNumber;
            };

            #endregion

            #region Autosampler

            Commands["Instrument.AutoSampler.Cmd.ResetHome"] = argument => MoveArm("Reset home", "Home");
            Commands["Instrument.AutoSampler.Cmd.Park"] = argument => MoveArm("Park", "Parked");
            Commands["Instrument.AutoSampler.Cmd.LoadSamplePan"] = argument => LoadPan("Load sample pan", Parameters.SamplePanNumber, argument, SamplePanPositions);
            Commands["Instrument.AutoSampler.Cmd.LoadReferencePan"] = argument => LoadPan("Load reference pan", Parameters.ReferencePanNumber, argument, ReferencePanPositions);
            Commands["Instrument.AutoSampler.Cmd.UnLoadSamplePan"] = argument => UnloadPan("Unload sample pan", Parameters.SamplePanNumber);
            Commands["Instrument.AutoSampler.Cmd.UnLoadReferencePan"] = argument => UnloadPan("Unload reference pan", Parameters.ReferencePanNumber);
            Commands["Instrument.Cmd.EnableAutoSamplerLid"] = argument =>
            {
                bool enable = argument is bool b ? b : true;
                Parameters.AutoSamplerDeviceEnable.value = enable;
                Notify(Information, enable ? "Autosampler lid enabled" : "Autosampler lid disabled");
                UpdateStatusSignals();
                return enable;
            };

            #endregion
        }

        /// <summary>Switches the instrument back on after a shutdown: it answers calls again and holds the standby temperature.</summary>
        public void PowerOn()
        {
            if (PoweredOn)
            {
                return;
            }
            PoweredOn = true;
            Parameters.InstrumentMode.value = "Standby";
            TargetTemperature = Double(StandbyTempName);
            Notify(Information, "Instrument switched on");
        }

        private TABoolSet Toggle(TABoolSet status, string what)
        {
            status.value = !status.value;
            Notify(Information, what + (status.value ? ": on" : ": off"));
            UpdateStatusSignals();
            return status;
        }

        /// <summary>Moves the photocalorimeter shutter from state <paramref name="from"/> to <paramref name="to"/>; refused in any other state.</summary>
        private object Shutter(int from, int to, string what)
        {
            if (Parameters.PCAStatus.value != from)
            {
                Notify(Warning, "Shutter command refused: photocalorimeter status " + Parameters.PCAStatus.value);
                return null;
            }
            Parameters.PCAStatus.value = to;
            Notify(Information, "Shutter " + what);
            return Parameters.PCAStatus;
        }

        /// <summary>Reads or writes the cell's temperature table: a table given is taken when its points fit; the table held is given back.</summary>
        private object WriteTemperatureTable(object argument)
        {
            object set;
            TADoubleArraySet table = Values.TryGetValue(TemperatureTableName, out set) ? set as TADoubleArraySet : null;
            TADoubleArraySet written = argument as TADoubleArraySet;
            if (table == null || written == null || ReferenceEquals(table, written))
            {
                return table;
            }
            int count = written.Points.value;
            if (count < 0 || count > table.Points.max || written.Measured == null || written.Correct == null ||
                written.Measured.Length < count || written.Correct.Length < count ||
                written.Measured.Take(count).Any(p => p == null) || written.Correct.Take(count).Any(p => p == null))
            {
                Notify(Warning, "Temperature table refused: " + count + " points, at most " + table.Points.max);
                return table;
            }
            table.Measured = written.Measured.Take(count).Select(p => new TADoubleSet(p.value)).ToArray();
            table.Correct = written.Correct.Take(count).Select(p => new TADoubleSet(p.value)).ToArray();
            table.Points.value = count;
            Notify(Information, "Temperature table written: " + count + " points");
            return table;
        }

        /// <summary>
        /// True when the autosampler may move: it is enabled, not in calibration mode, and the
        /// instrument is idle. Otherwise the refusal is logged.
        /// </summary>
        private bool AutoSamplerCanMove(string command)
        {
            string reason = !Parameters.AutoSamplerDeviceEnable.value ? "the autosampler is not enabled" :
                            Int(AutoSamplerCalModeName) != 0 ? "the autosampler is in calibration mode" :
                            ProcedureState != ProcedureState.Idle ? "the instrument is not idle" : null;
            if (reason != null)
            {
                Notify(Warning, command + " refused: " + reason);
            }
            return reason == null;
        }

        private object MoveArm(string command, string position)
        {
            if (!AutoSamplerCanMove(command))
            {
                return null;
            }
            object set;
            TAStringSet arm = Values.TryGetValue(ArmPositionName, out set) ? set as TAStringSet : null;
            if (arm != null)
            {
                arm.value = position;
            }
            Notify(Information, command + ": arm " + position);
            UpdateStatusSignals();
            return arm;
        }

        /// <summary>
        /// Loads the pan a TAIntSet names into the cell (its status value follows) and gives the pan
        /// then in the cell. Any other argument (a configuration read, -1) gives the pan in the cell
        /// with the valid pan numbers as its min and max.
        /// </summary>
        private object LoadPan(string command, TAIntSet status, object argument, int positions)
        {
            TAIntSet wanted = argument as TAIntSet;
            if (wanted == null)
            {
                return new TAIntSet(status.value) { min = 1, max = positions };
            }
            if (wanted.value < 1 || wanted.value > positions)
            {
                Notify(Warning, command + " " + wanted.value + " refused: pans are 1 to " + positions);
            }
            else if (AutoSamplerCanMove(command + " " + wanted.value))
            {
                status.value = wanted.value;
                Notify(Information, command + " " + wanted.value);
            }
            return new TAIntSet(status.value);
        }

        private object UnloadPan(string command, TAIntSet status)
        {
            if (!AutoSamplerCanMove(command))
            {
                return null;
            }
            if (status.value == 0)
            {
                Notify(Warning, command + ": no pan in the cell");
                return status;
            }
            status.value = 0;
            Notify(Information, command);
            return status;
        }

        private static bool TryGetInt(object argument, out int value)
        {
            value = 0;
            if (argument is int i)
            {
                value = i;
                return true;
            }
            if (argument is string s)
            {
                return int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
            try
            {
                value = Convert.ToInt32(argument, CultureInfo.InvariantCulture);
                return argument != null;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }
        }
    }
}
