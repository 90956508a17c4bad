// Stand-in for the host program's ribbon support (CalroVex.RibbonSupport.MenuItemSandRibbonWrapper):
// hands a ribbon widget to a command consumer as a menu item, so that its tag is the command and
// changes to Enabled, Visible or Tag reach the widget itself.
using Divelements.SandRibbon;
using CalroVex.Utils;

namespace CalroVex.RibbonSupport
{
    /// <summary>A ribbon widget seen as a <see cref="MenuItemWrapper"/>.</summary>
    public class MenuItemSandRibbonWrapper : MenuItemWrapper
    {
        private readonly WidgetBase widget;

        public MenuItemSandRibbonWrapper(WidgetBase widget)
            : base(widget.Tag as string)
        {
            this.widget = widget;
        }

        /// <summary>The widget this item stands for.</summary>
        public WidgetBase Widget
        {
            get { return widget; }
        }

        /// <summary>
        /// The widget's tag. The base constructor sets the tag before the widget is known; that
        /// value is kept aside and is the widget's own anyway.
        /// </summary>
        public override object Tag
        {
            get { return widget != null ? widget.Tag : base.Tag; }
            set
            {
                if (widget != null)
                {
                    widget.Tag = value;
                }
                else
                {
                    base.Tag = value;
                }
            }
        }

        public override bool Enabled
        {
            get { return widget.Enabled; }
            set { widget.Enabled = value; }
        }

        public override bool Visible
        {
            get { return widget.Visible; }
            set { widget.Visible = value; }
        }
    }
}
