// Stand-in for the host program's menu item wrapper (CalroVex.Utils.MenuItemWrapper), the part the
// control panels use: a wrapper made from a clicked button, whose tag is the button's.
using System.Windows.Forms;

namespace CalroVex.Utils
{
    public partial class MenuItemWrapper
    {
        /// <summary>Wraps a clicked tool strip item or control; the command is the one in its Tag.</summary>
        public MenuItemWrapper(object sender)
        {
            Sender = sender;
            Tag = sender is ToolStripItem item ? item.Tag : sender is Control control ? control.Tag : sender;
        }

        /// <summary>The item the wrapper was made from, or null.</summary>
        public object Sender { get; }
    }
}
