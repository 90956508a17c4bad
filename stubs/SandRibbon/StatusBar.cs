// Stand-in for the ribbon library Divelements.SandRibbon: the status bar, its strips and its
// progress bar widget. The main strip's widgets are shown from the left, the extended strip's at
// the right.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using WinForms = System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>A status bar along the bottom of a window, showing the widgets of its two strips.</summary>
    public partial class StatusBar : WinForms.Control
    {
        private readonly WinForms.FlowLayoutPanel mainPanel;
        private readonly WinForms.FlowLayoutPanel extendedPanel;
        private StatusBarStrip mainStrip;
        private StatusBarStrip extendedStrip;

        public StatusBar()
        {
            Dock = WinForms.DockStyle.Bottom;
            Height = 22;
            mainPanel = WidgetBase.CreateItemsPanel();
            mainPanel.AutoSize = false;
            mainPanel.Dock = WinForms.DockStyle.Fill;
            extendedPanel = WidgetBase.CreateItemsPanel();
            extendedPanel.Dock = WinForms.DockStyle.Right;
            Controls.Add(mainPanel);
            Controls.Add(extendedPanel);
        }

        /// <summary>The strip shown from the left.</summary>
        public StatusBarStrip MainStrip
        {
            get { return mainStrip; }
            set { Attach(ref mainStrip, value, mainPanel); }
        }

        /// <summary>The strip shown at the right; may be null.</summary>
        public StatusBarStrip ExtendedStrip
        {
            get { return extendedStrip; }
            set { Attach(ref extendedStrip, value, extendedPanel); }
        }

        private void Attach(ref StatusBarStrip field, StatusBarStrip strip, WinForms.FlowLayoutPanel panel)
        {
            if (field != null)
            {
                field.Panel = null;
            }
            field = strip;
            if (strip != null)
            {
                strip.Panel = panel;
            }
            else
            {
                panel.Controls.Clear();
            }
        }
    }

    /// <summary>A row of widgets on a status bar.</summary>
    [ToolboxItem(false)]
    public partial class StatusBarStrip : Component
    {
        private WinForms.FlowLayoutPanel panel;

        public StatusBarStrip()
        {
            Items = new WidgetCollection(Show);
        }

        public WidgetCollection Items { get; }

        /// <summary>Where the status bar shows this strip.</summary>
        internal WinForms.FlowLayoutPanel Panel
        {
            get { return panel; }
            set { panel = value; Show(); }
        }

        private void Show()
        {
            if (panel != null)
            {
                WidgetBase.ShowWidgets(panel, Items);
            }
        }
    }

    /// <summary>A progress bar widget that may write its percentage over the bar.</summary>
    public partial class ProgressBar : WidgetBase
    {
        private bool showText = true;
        private int value;
        private int maximum = 100;

        /// <summary>Whether the percentage done is written over the bar.</summary>
        public bool ShowText
        {
            get { return showText; }
            set { showText = value; RefreshView(); }
        }

        public int Value
        {
            get { return value; }
            set { this.value = Math.Max(0, Math.Min(maximum, value)); RefreshView(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = Math.Max(1, value); this.value = Math.Min(this.value, maximum); RefreshView(); }
        }

        protected override WinForms.Control CreateView()
        {
            return new BarView(this);
        }

        protected override void UpdateView(WinForms.Control view)
        {
            base.UpdateView(view);
            view.Invalidate();
        }

        /// <summary>Draws the bar of its widget.</summary>
        private sealed class BarView : WinForms.Control
        {
            private readonly ProgressBar bar;

            public BarView(ProgressBar bar)
            {
                this.bar = bar;
                SetStyle(WinForms.ControlStyles.UserPaint | WinForms.ControlStyles.AllPaintingInWmPaint |
                         WinForms.ControlStyles.OptimizedDoubleBuffer | WinForms.ControlStyles.ResizeRedraw, true);
                Size = new Size(120, 16);
                Margin = new WinForms.Padding(2, 3, 2, 2);
            }

            protected override void OnPaint(WinForms.PaintEventArgs e)
            {
                base.OnPaint(e);
                Rectangle frame = new Rectangle(0, 0, Width - 1, Height - 1);
                int done = (int)((long)(Width - 2) * bar.value / bar.maximum);
                e.Graphics.FillRectangle(SystemBrushes.Highlight, 1, 1, done, Height - 2);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, frame);
                if (bar.showText)
                {
                    string percent = (100L * bar.value / bar.maximum).ToString(CultureInfo.CurrentCulture) + " %";
                    WinForms.TextRenderer.DrawText(e.Graphics, percent, Font, frame, ForeColor,
                        WinForms.TextFormatFlags.HorizontalCenter | WinForms.TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
