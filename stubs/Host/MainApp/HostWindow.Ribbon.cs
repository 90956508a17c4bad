// Stand-in for the host program's main window, its ribbon part (CalroVex.Utils.MainApp): finds the
// tagged widgets of the instrument's ribbon and wraps each as the ribbon support wraps a clicked one,
// so that the instrument's TweakMenuItem changes the widgets themselves.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalroVex.RibbonSupport;
using Divelements.SandRibbon;

namespace CalroVex.Utils
{
    public partial class HostWindow
    {
        partial void CollectRibbonItems(Control ribbonControl, List<MenuItemWrapper> items)
        {
            foreach (RibbonTab tab in ribbonControl.Controls.OfType<RibbonTab>())
            {
                foreach (WidgetBase chunk in tab.Chunks)
                {
                    CollectRibbonWidgets(chunk, items);
                }
            }
        }

        /// <summary>The widget, when it carries a command tag, and every widget it holds.</summary>
        private static void CollectRibbonWidgets(WidgetBase widget, List<MenuItemWrapper> items)
        {
            if (widget.Tag != null)
            {
                items.Add(new MenuItemSandRibbonWrapper(widget));
            }
            foreach (WidgetBase child in widget.ChildWidgets)
            {
                CollectRibbonWidgets(child, items);
            }
        }
    }
}
