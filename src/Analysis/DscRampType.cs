namespace CalroVex.ThermalInstruments.NGDSC.Analysis
{
    /// <summary>
    /// How the temperature of a DSC step is driven; stored as the results zone's ramp type.
    /// </summary>
    public enum DscRampType
    {
        Normal,
        Modulated
    }
}
