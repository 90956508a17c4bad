// Stand-in for the host program's instrument value sets (CalroVex.XmlRpc.BaseInterface.TADataSet), the
// part the calibration views use: the limits and the unit of a value.
namespace CalroVex.XmlRpc.BaseInterface
{
    public partial class TADataSet<T>
    {
        /// <summary>The smallest value the instrument accepts.</summary>
        public T min;

        /// <summary>The largest value the instrument accepts.</summary>
        public T max;

        /// <summary>The unit of the value, as the instrument shows it.</summary>
        public string units;
    }
}
