namespace CalroVex.ThermalInstruments.NGDSC.LNP
{
    /// <summary>
    /// The names by which the instrument knows its liquid nitrogen pump cooler (LNP): the commands
    /// that toggle the pump and the fill, and the status value of the pump.
    /// </summary>
    public static class LNPCommands
    {
        /// <summary>Turns the pump on or off.</summary>
        public const string PumpToggle = "Instrument.LNP.Cmd.PumpToggle";

        /// <summary>Starts or stops filling the dewar.</summary>
        public const string FillToggle = "Instrument.LNP.Cmd.FillToggle";

        /// <summary>The status value that tells whether the pump runs.</summary>
        public const string PumpStateStatus = "LN2PumpState";
    }
}
