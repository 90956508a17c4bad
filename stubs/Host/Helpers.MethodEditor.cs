// Stand-in for the host program's object helpers (CalroVex.XmlRpc.BaseInterface.Helpers), the part the
// procedure template window uses: deep copies of procedure objects and instrument values.
using CalroVex.ThermalGeneral.TAMethodEditor;

namespace CalroVex.XmlRpc.BaseInterface
{
    public static partial class Helpers
    {
        /// <summary>A deep copy of a procedure object or instrument value (through its XML form); null for null.</summary>
        public static object CloneObject(object source)
        {
            return XmlCopy.Clone(source);
        }
    }
}
