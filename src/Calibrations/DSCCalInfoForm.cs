namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// Summary description for DSCCalInfoForm.
    /// </summary>
    public sealed partial class DSCCalInfoForm
    {
    }
}
