// Stand-in for the ribbon library Divelements.SandRibbon: the ribbon control, its tabs and its
// quick access toolbar. The ribbon draws a strip of tab headers and shows the chosen tab's chunks
// below it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using WinForms = System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>The ribbon: tab headers at the top, the chunks of the selected tab below.</summary>
    public partial class Ribbon : WinForms.Control
    {
        private const int TabStripHeight = 24;

        private int chunkAreaSize = 90;
        private RibbonTab selectedTab;

        public Ribbon()
        {
            SetStyle(WinForms.ControlStyles.UserPaint | WinForms.ControlStyles.AllPaintingInWmPaint |
                     WinForms.ControlStyles.OptimizedDoubleBuffer | WinForms.ControlStyles.ResizeRedraw, true);
            Dock = WinForms.DockStyle.Top;
            Height = TabStripHeight + chunkAreaSize;
        }

        /// <summary>The height of the area below the tab headers that shows the chunks.</summary>
        public int ChunkAreaSize
        {
            get { return chunkAreaSize; }
            set { chunkAreaSize = value; Height = TabStripHeight + value; }
        }

        public QuickAccessToolBar ToolBar { get; set; }

        /// <summary>The area below the tab headers, where the selected tab is shown.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle client = ClientRectangle;
                return new Rectangle(client.X, client.Y + TabStripHeight, client.Width, Math.Max(0, client.Height - TabStripHeight));
            }
        }

        /// <summary>The tooltip of the application (file) button; this stand-in keeps it only.</summary>
        public SuperToolTip ApplicationToolTip { get; set; }

        protected override void OnControlAdded(WinForms.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            RibbonTab tab = e.Control as RibbonTab;
            if (tab != null)
            {
                tab.Dock = WinForms.DockStyle.Fill;
                tab.TextChanged += TabTextChanged;
                tab.Visible = selectedTab == null;
                if (selectedTab == null)
                {
                    selectedTab = tab;
                }
                Invalidate();
            }
        }

        protected override void OnControlRemoved(WinForms.ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            RibbonTab tab = e.Control as RibbonTab;
            if (tab != null)
            {
                tab.TextChanged -= TabTextChanged;
                if (tab == selectedTab)
                {
                    selectedTab = null;
                    RibbonTab first = Controls.OfType<RibbonTab>().FirstOrDefault();
                    if (first != null)
                    {
                        ShowTab(first);
                    }
                }
                Invalidate();
            }
        }

        protected override void OnPaint(WinForms.PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, TabStripHeight - 1, Width, TabStripHeight - 1);
            foreach (KeyValuePair<RibbonTab, Rectangle> header in TabHeaders())
            {
                Rectangle r = header.Value;
                if (header.Key == selectedTab)
                {
                    using (Brush back = new SolidBrush(header.Key.BackColor))
                    {
                        e.Graphics.FillRectangle(back, r.Left, r.Top, r.Width, r.Height);
                    }
                    e.Graphics.DrawLines(SystemPens.ControlDark, new[]
                    {
                        new Point(r.Left, r.Bottom), new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(r.Right, r.Bottom)
                    });
                }
                WinForms.TextRenderer.DrawText(e.Graphics, header.Key.Text, Font, r, ForeColor,
                    WinForms.TextFormatFlags.HorizontalCenter | WinForms.TextFormatFlags.VerticalCenter);
            }
        }

        /// <summary>A click on a tab header selects that tab and raises its Click.</summary>
        protected override void OnMouseClick(WinForms.MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (KeyValuePair<RibbonTab, Rectangle> header in TabHeaders())
            {
                if (header.Value.Contains(e.Location))
                {
                    ShowTab(header.Key);
                    header.Key.RaiseClick();
                    break;
                }
            }
        }

        /// <summary>Each tab with the place of its header, left to right in the order the tabs were added.</summary>
        private IEnumerable<KeyValuePair<RibbonTab, Rectangle>> TabHeaders()
        {
            int x = 4;
            foreach (RibbonTab tab in Controls.OfType<RibbonTab>())
            {
                int width = WinForms.TextRenderer.MeasureText(tab.Text, Font).Width + 16;
                yield return new KeyValuePair<RibbonTab, Rectangle>(tab, new Rectangle(x, 2, width, TabStripHeight - 3));
                x += width + 2;
            }
        }

        private void ShowTab(RibbonTab tab)
        {
            selectedTab = tab;
            foreach (RibbonTab other in Controls.OfType<RibbonTab>())
            {
                other.Visible = other == tab;
            }
            Invalidate();
        }

        private void TabTextChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
    }

    /// <summary>A ribbon tab: its chunks side by side.</summary>
    [ToolboxItem(false)]
    public partial class RibbonTab : WinForms.FlowLayoutPanel
    {
        public RibbonTab()
        {
            Chunks = new WidgetCollection(() => WidgetBase.ShowWidgets(this, Chunks));
            FlowDirection = WinForms.FlowDirection.LeftToRight;
            WrapContents = false;
            BackColor = SystemColors.ControlLightLight;
        }

        public WidgetCollection Chunks { get; }

        internal void RaiseClick()
        {
            OnClick(EventArgs.Empty);
        }
    }

    /// <summary>The quick access toolbar a ribbon may carry; this stand-in shows none.</summary>
    [ToolboxItem(false)]
    public partial class QuickAccessToolBar : Component
    {
    }
}
