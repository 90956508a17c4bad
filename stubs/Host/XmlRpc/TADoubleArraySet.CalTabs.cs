// Stand-in for the host program's table value set (CalroVex.XmlRpc.BaseInterface.TADoubleArraySet), the
// part the calibration views use: a table of measured and correct value pairs.
namespace CalroVex.XmlRpc.BaseInterface
{
    public partial class TADoubleArraySet
    {
        /// <summary>The number of pairs in the table (value) and the most the table can hold (max).</summary>
        public TAIntSet Points = new TAIntSet();

        /// <summary>The measured values, one per pair.</summary>
        public TADoubleSet[] Measured = new TADoubleSet[0];

        /// <summary>The correct values, one per pair.</summary>
        public TADoubleSet[] Correct = new TADoubleSet[0];
    }
}
