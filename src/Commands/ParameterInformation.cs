using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Commands
{
    /// <summary>
    /// One row of the experiment tokens: a parameter's name and value, or a section heading.
    /// </summary>
    public class ParameterInformation : IParameterInformation
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsSection { get; set; }
    }
}
