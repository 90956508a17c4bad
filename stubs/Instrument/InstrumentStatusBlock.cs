// Stand-in for the DSC instrument's status block (a device part): the status values the instrument
// keeps, as public fields named like the statuses, so that a status found by field name
// ("StatusParameters.LidOpen") is the very object the instrument's Status table hands out. The
// values here are the ones the instrument has when it is switched on.
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.Instrument
{
    /// <summary>The instrument's status block.</summary>
    public class InstrumentStatusBlock
    {
        /// <summary>The status values, one public field each.</summary>
        public InstrumentStatusParameters StatusParameters = new InstrumentStatusParameters();
    }

    /// <summary>The status values of the instrument; each field's name is the status name.</summary>
    public class InstrumentStatusParameters
    {
        #region Run

        /// <summary>The procedure's state as text: Idle, Running, Paused or Calibrating.</summary>
        public TAStringSet ProcedureStatus = new TAStringSet("Idle");

        /// <summary>The instrument's state as text (the same words as <see cref="ProcedureStatus"/>).</summary>
        public TAStringSet InstrumentState = new TAStringSet("Idle");

        /// <summary>The temperature control's mode: Standby (held at the standby temperature), Off (heater off) or Standard (running a procedure).</summary>
        public TAStringSet InstrumentMode = new TAStringSet("Standby");

        /// <summary>The mode of the instrument's user interface.</summary>
        public TAStringSet UserMode = new TAStringSet("Normal");

        /// <summary>The number of segments of the running procedure (0 when idle).</summary>
        public TAIntSet NumberOfSegments = new TAIntSet(0);

        /// <summary>The segment the running procedure is in, from 1 (0 when idle).</summary>
        public TAIntSet SegmentNumber = new TAIntSet(0);

        /// <summary>Whether a run can be started (a <see cref="ProcedureButtonState"/> value).</summary>
        public TAIntSet StartButton = new TAIntSet((int)ProcedureButtonState.Enable);

        /// <summary>Whether a paused run can be resumed (a <see cref="ProcedureButtonState"/> value).</summary>
        public TAIntSet ResumeButton = new TAIntSet((int)ProcedureButtonState.Disable);

        /// <summary>True while run data are being stored.</summary>
        public TABoolSet DataStorageState = new TABoolSet(false);

        #endregion

        #region Cell, cooler and gas

        public TABoolSet LidOpen = new TABoolSet(false);

        /// <summary>Event 1 of the hub, which switches the refrigerated cooler on.</summary>
        public TABoolSet Event1State = new TABoolSet(false);

        public TABoolSet LN2PumpState = new TABoolSet(false);

        public TABoolSet LN2FillState = new TABoolSet(false);

        /// <summary>True while the air-cool shut-off valve is open.</summary>
        public TABoolSet AirCoolState = new TABoolSet(false);

        /// <summary>The cooler type chosen in the preferences (its string id).</summary>
        public TAStringSet SelectedCoolerType = new TAStringSet();

        /// <summary>True while the gas delivery module is on.</summary>
        public TABoolSet GDMDeviceEnable = new TABoolSet(true);

        /// <summary>The gas on channel 1 and 2 (string ids, from the preferences).</summary>
        public TAStringSet Gas1 = new TAStringSet();

        public TAStringSet Gas2 = new TAStringSet();

        /// <summary>The gas of the channel the gas selector is set to.</summary>
        public TAStringSet CurrentGas = new TAStringSet();

        /// <summary>The photocalorimeter shutter: 0 no photocalorimeter, 1 closed, 2 open.</summary>
        public TAIntSet PCAStatus = new TAIntSet(0);

        #endregion

        #region Autosampler

        /// <summary>True while the autosampler is enabled (it then works the lid).</summary>
        public TABoolSet AutoSamplerDeviceEnable = new TABoolSet(true);

        /// <summary>The sample pan in the cell (0 for none).</summary>
        public TAIntSet SamplePanNumber = new TAIntSet(0);

        /// <summary>The reference pan in the cell (0 for none).</summary>
        public TAIntSet ReferencePanNumber = new TAIntSet(0);

        #endregion
    }
}
