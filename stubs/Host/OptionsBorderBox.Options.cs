// Stand-in for the host program's options border box (CalroVex.Utils.OptionsBorderBox): the members
// the options pages use.
namespace CalroVex.Utils
{
    public partial class OptionsBorderBox
    {
        /// <summary>The heading of the box.</summary>
        public string LabelText
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
