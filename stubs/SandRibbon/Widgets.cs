// Stand-in for the ribbon library Divelements.SandRibbon: the widgets a ribbon is built from
// (chunks, buttons, menu items, menus, popups and layouts). Each widget shows itself through a
// plain WinForms control; buttons and menu items raise Activate when clicked.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using WinForms = System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>How a layout stacks its items.</summary>
    public enum LayoutDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>Where a button's text sits against its image.</summary>
    public enum TextContentRelation
    {
        ImageBesideText,
        ImageAboveText
    }

    /// <summary>How a button with a popup opens it.</summary>
    public enum DropDownStyle
    {
        /// <summary>The button has no dropdown part.</summary>
        None,

        /// <summary>The face raises Activate; a separate arrow opens the popup.</summary>
        DividedPopup
    }

    /// <summary>A tooltip with a title and a description.</summary>
    public partial class SuperToolTip
    {
        public SuperToolTip(string title, string text)
        {
            Title = title;
            Text = text;
        }

        public string Title { get; set; }

        public string Text { get; set; }

        /// <summary>The title and, below it, the description.</summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Text) ? Title : Title + Environment.NewLine + Text;
        }
    }

    /// <summary>The widgets held by a tab, chunk, layout, menu or popup; each change is told to the owner.</summary>
    public partial class WidgetCollection : Collection<WidgetBase>
    {
        private readonly Action changed;

        internal WidgetCollection(Action changed)
        {
            this.changed = changed;
        }

        public void AddRange(WidgetBase[] widgets)
        {
            foreach (WidgetBase widget in widgets)
            {
                Items.Add(widget);
            }
            changed?.Invoke();
        }

        protected override void InsertItem(int index, WidgetBase item)
        {
            base.InsertItem(index, item);
            changed?.Invoke();
        }

        protected override void SetItem(int index, WidgetBase item)
        {
            base.SetItem(index, item);
            changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            changed?.Invoke();
        }
    }

    /// <summary>
    /// A ribbon widget: its text, tag, state and tooltip, and the WinForms control that shows it,
    /// made when the widget is first placed.
    /// </summary>
    [ToolboxItem(false)]
    public abstract partial class WidgetBase : Component
    {
        private string text = string.Empty;
        private bool visible = true;
        private bool enabled = true;
        private SuperToolTip toolTip;
        private WinForms.Control view;
        private WinForms.ToolTip viewToolTip;

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; RefreshView(); }
        }

        public object Tag { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; RefreshView(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; RefreshView(); }
        }

        public SuperToolTip ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; RefreshView(); }
        }

        /// <summary>Names the widget across versions of a form (the tooltip file keys on it).</summary>
        public Guid Guid { get; set; }

        /// <summary>The control that shows the widget.</summary>
        internal WinForms.Control View
        {
            get
            {
                if (view == null)
                {
                    view = CreateView();
                    RefreshView();
                }
                return view;
            }
        }

        /// <summary>The widgets this one holds, its popup included.</summary>
        internal virtual IEnumerable<WidgetBase> ChildWidgets
        {
            get { return Enumerable.Empty<WidgetBase>(); }
        }

        /// <summary>Adds the widget to a dropdown menu; widgets that have no menu form add nothing.</summary>
        internal virtual void AddToMenu(WinForms.ToolStripItemCollection menu)
        {
        }

        protected abstract WinForms.Control CreateView();

        /// <summary>Brings the view in line with the widget's properties.</summary>
        protected virtual void UpdateView(WinForms.Control view)
        {
            view.Visible = visible;
            view.Enabled = enabled;
            ApplyToolTip(view);
        }

        protected void RefreshView()
        {
            if (view != null && !view.IsDisposed)
            {
                UpdateView(view);
            }
        }

        /// <summary>Shows the widget's tooltip over a control of its view.</summary>
        protected void ApplyToolTip(WinForms.Control target)
        {
            if (toolTip == null && viewToolTip == null)
            {
                return;
            }
            if (viewToolTip == null)
            {
                viewToolTip = new WinForms.ToolTip();
            }
            viewToolTip.SetToolTip(target, toolTip?.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                viewToolTip?.Dispose();
                view?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>A panel that lays out item views in a row or a column and sizes itself to them.</summary>
        internal static WinForms.FlowLayoutPanel CreateItemsPanel()
        {
            return new WinForms.FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = WinForms.AutoSizeMode.GrowAndShrink,
                WrapContents = false,
                Margin = new WinForms.Padding(0),
                Padding = new WinForms.Padding(0)
            };
        }

        /// <summary>Makes a container show exactly the views of the given widgets, in order.</summary>
        internal static void ShowWidgets(WinForms.Control container, IEnumerable<WidgetBase> widgets)
        {
            WinForms.Control[] views = widgets.Select(w => w.View).ToArray();
            if (!container.Controls.Cast<WinForms.Control>().SequenceEqual(views))
            {
                container.SuspendLayout();
                container.Controls.Clear();
                container.Controls.AddRange(views);
                container.ResumeLayout();
            }
        }

        /// <summary>A flat button face showing text and image.</summary>
        internal static WinForms.Button CreateFace()
        {
            WinForms.Button face = new WinForms.Button
            {
                AutoSize = true,
                AutoSizeMode = WinForms.AutoSizeMode.GrowAndShrink,
                FlatStyle = WinForms.FlatStyle.Flat,
                Margin = new WinForms.Padding(1),
                UseVisualStyleBackColor = false
            };
            face.FlatAppearance.BorderSize = 0;
            return face;
        }

        /// <summary>Sets a face's text and image: a large image above the text or a small one beside it.</summary>
        internal static void SetFace(WinForms.Button face, string text, Image image, bool imageAboveText)
        {
            face.Text = text;
            face.Image = FitImage(image, imageAboveText ? 32 : 16);
            face.TextImageRelation = imageAboveText ? WinForms.TextImageRelation.ImageAboveText : WinForms.TextImageRelation.ImageBeforeText;
            face.ImageAlign = imageAboveText ? ContentAlignment.TopCenter : ContentAlignment.MiddleLeft;
            face.TextAlign = imageAboveText ? ContentAlignment.BottomCenter : ContentAlignment.MiddleLeft;
            face.MinimumSize = imageAboveText ? new Size(44, 0) : Size.Empty;
        }

        /// <summary>The image, scaled down to fit a square of the given size.</summary>
        internal static Image FitImage(Image image, int size)
        {
            if (image == null || (image.Width <= size && image.Height <= size))
            {
                return image;
            }
            double scale = Math.Min((double)size / image.Width, (double)size / image.Height);
            return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
        }

        /// <summary>Adds a separator to a menu unless it is empty or already ends with one.</summary>
        internal static void AddSeparator(WinForms.ToolStripItemCollection menu)
        {
            if (menu.Count > 0 && !(menu[menu.Count - 1] is WinForms.ToolStripSeparator))
            {
                menu.Add(new WinForms.ToolStripSeparator());
            }
        }
    }

    /// <summary>A titled group of widgets on a ribbon tab.</summary>
    public partial class RibbonChunk : WidgetBase
    {
        public RibbonChunk()
        {
            Items = new WidgetCollection(RefreshView);
        }

        public WidgetCollection Items { get; }

        /// <summary>Whether the chunk offers a further-options button; this stand-in shows none.</summary>
        public bool FurtherOptions { get; set; } = true;

        internal override IEnumerable<WidgetBase> ChildWidgets
        {
            get { return Items; }
        }

        protected override WinForms.Control CreateView()
        {
            return new ChunkView();
        }

        protected override void UpdateView(WinForms.Control view)
        {
            base.UpdateView(view);
            ChunkView chunk = (ChunkView)view;
            chunk.Caption.Text = Text;
            chunk.Caption.Width = WinForms.TextRenderer.MeasureText(Text, chunk.Caption.Font).Width + 8;
            ShowWidgets(chunk.ItemsPanel, Items);
        }

        /// <summary>The items in a row with the chunk's title below them and a line at the right.</summary>
        private sealed class ChunkView : WinForms.FlowLayoutPanel
        {
            internal readonly WinForms.FlowLayoutPanel ItemsPanel = CreateItemsPanel();

            internal readonly WinForms.Label Caption = new WinForms.Label
            {
                AutoSize = false,
                Anchor = WinForms.AnchorStyles.Left | WinForms.AnchorStyles.Right,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = SystemColors.GrayText,
                Height = 18,
                Margin = new WinForms.Padding(0)
            };

            public ChunkView()
            {
                FlowDirection = WinForms.FlowDirection.TopDown;
                WrapContents = false;
                AutoSize = true;
                AutoSizeMode = WinForms.AutoSizeMode.GrowAndShrink;
                Margin = new WinForms.Padding(2, 2, 2, 0);
                Padding = new WinForms.Padding(2, 2, 4, 0);
                ItemsPanel.FlowDirection = WinForms.FlowDirection.LeftToRight;
                Controls.Add(ItemsPanel);
                Controls.Add(Caption);
            }

            protected override void OnPaint(WinForms.PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, 4, Width - 1, Height - 4);
            }
        }
    }

    /// <summary>A widget that runs a command: it shows a text and an image and raises Activate; in a dropdown it is a menu item.</summary>
    public abstract class CommandWidget : WidgetBase
    {
        private Image image;

        public event EventHandler Activate;

        public Image Image
        {
            get { return image; }
            set { image = value; RefreshView(); }
        }

        protected virtual void OnActivate(EventArgs e)
        {
            Activate?.Invoke(this, e);
        }

        internal override void AddToMenu(WinForms.ToolStripItemCollection menu)
        {
            WinForms.ToolStripMenuItem item = new WinForms.ToolStripMenuItem(Text, FitImage(image, 16))
            {
                Enabled = Enabled,
                Visible = Visible,
                ToolTipText = ToolTip?.ToString()
            };
            item.Click += (s, e) => OnActivate(EventArgs.Empty);
            menu.Add(item);
        }
    }

    /// <summary>
    /// A ribbon button: its face raises Activate; with a popup widget and DividedPopup it also has
    /// an arrow that opens the popup's items as a dropdown menu.
    /// </summary>
    public partial class Button : CommandWidget
    {
        private TextContentRelation textContentRelation;
        private DropDownStyle dropDownStyle;
        private WidgetBase popupWidget;
        private WinForms.Button face;
        private WinForms.Button arrow;
        private WinForms.ContextMenuStrip dropDown;


        public TextContentRelation TextContentRelation
        {
            get { return textContentRelation; }
            set { textContentRelation = value; RefreshView(); }
        }

        public DropDownStyle DropDownStyle
        {
            get { return dropDownStyle; }
            set { dropDownStyle = value; RefreshView(); }
        }

        /// <summary>The menu or popup the button's arrow opens.</summary>
        public WidgetBase PopupWidget
        {
            get { return popupWidget; }
            set { popupWidget = value; RefreshView(); }
        }

        internal override IEnumerable<WidgetBase> ChildWidgets
        {
            get { return popupWidget != null ? new[] { popupWidget } : Enumerable.Empty<WidgetBase>(); }
        }

        protected override WinForms.Control CreateView()
        {
            face = CreateFace();
            face.Click += (s, e) => OnActivate(EventArgs.Empty);
            arrow = new WinForms.Button
            {
                Image = CreateArrowImage(),
                FlatStyle = WinForms.FlatStyle.Flat,
                Margin = new WinForms.Padding(1, 0, 1, 1),
                UseVisualStyleBackColor = false
            };
            arrow.FlatAppearance.BorderSize = 0;
            arrow.Click += (s, e) => ShowPopup(arrow);
            WinForms.FlowLayoutPanel panel = CreateItemsPanel();
            panel.Margin = new WinForms.Padding(1);
            panel.Controls.Add(face);
            panel.Controls.Add(arrow);
            return panel;
        }

        protected override void UpdateView(WinForms.Control view)
        {
            base.UpdateView(view);
            bool imageAboveText = textContentRelation == TextContentRelation.ImageAboveText;
            SetFace(face, Text, Image, imageAboveText);
            ((WinForms.FlowLayoutPanel)view).FlowDirection = imageAboveText ? WinForms.FlowDirection.TopDown : WinForms.FlowDirection.LeftToRight;
            arrow.Size = imageAboveText ? new Size(16, 10) : new Size(12, 16);
            arrow.Anchor = imageAboveText ? WinForms.AnchorStyles.Left | WinForms.AnchorStyles.Right : WinForms.AnchorStyles.Top | WinForms.AnchorStyles.Bottom;
            arrow.Visible = popupWidget != null && dropDownStyle == DropDownStyle.DividedPopup;
            ApplyToolTip(face);
        }

        /// <summary>A small downward triangle for the arrow part.</summary>
        private static Image CreateArrowImage()
        {
            Bitmap arrowImage = new Bitmap(7, 4);
            using (Graphics g = Graphics.FromImage(arrowImage))
            {
                g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(0, 0), new Point(7, 0), new Point(3, 4) });
            }
            return arrowImage;
        }

        /// <summary>Opens the popup's items, built afresh so that they show their current state.</summary>
        private void ShowPopup(WinForms.Control under)
        {
            if (popupWidget == null)
            {
                return;
            }
            if (dropDown == null)
            {
                dropDown = new WinForms.ContextMenuStrip();
                face.Disposed += (s, e) => dropDown.Dispose();
            }
            foreach (WinForms.ToolStripItem old in dropDown.Items.Cast<WinForms.ToolStripItem>().ToList())
            {
                old.Dispose();
            }
            dropDown.Items.Clear();
            popupWidget.AddToMenu(dropDown.Items);
            dropDown.Show(under, new Point(0, under.Height));
        }
    }

    /// <summary>A menu entry: in a dropdown it is a menu item, placed on its own it is a flat button; both raise Activate.</summary>
    public partial class MenuItem : CommandWidget
    {


        protected override WinForms.Control CreateView()
        {
            WinForms.Button face = CreateFace();
            face.Click += (s, e) => OnActivate(EventArgs.Empty);
            return face;
        }

        protected override void UpdateView(WinForms.Control view)
        {
            base.UpdateView(view);
            SetFace((WinForms.Button)view, Text, Image, false);
        }
    }

    /// <summary>What a button's arrow opens: menus and other widgets, in order.</summary>
    public partial class Popup : WidgetBase
    {
        public Popup()
        {
            Items = new WidgetCollection(RefreshView);
        }

        public WidgetCollection Items { get; }

        internal override IEnumerable<WidgetBase> ChildWidgets
        {
            get { return Items; }
        }

        internal override void AddToMenu(WinForms.ToolStripItemCollection menu)
        {
            foreach (WidgetBase widget in Items)
            {
                widget.AddToMenu(menu);
            }
        }

        protected override WinForms.Control CreateView()
        {
            WinForms.FlowLayoutPanel panel = CreateItemsPanel();
            panel.FlowDirection = WinForms.FlowDirection.TopDown;
            return panel;
        }

        protected override void UpdateView(WinForms.Control view)
        {
            base.UpdateView(view);
            ShowWidgets(view, Items);
        }
    }

    /// <summary>A list of menu items; in a dropdown its items follow a separator.</summary>
    public partial class Menu : Popup
    {
        internal override void AddToMenu(WinForms.ToolStripItemCollection menu)
        {
            if (!Visible)
            {
                return;
            }
            AddSeparator(menu);
            base.AddToMenu(menu);
        }
    }

    /// <summary>Buttons kept together in a row or a column.</summary>
    public partial class ButtonGroup : WidgetBase
    {
        private LayoutDirection layoutDirection;

        public ButtonGroup()
        {
            Items = new WidgetCollection(RefreshView);
        }

        public WidgetCollection Items { get; }

        public LayoutDirection LayoutDirection
        {
            get { return layoutDirection; }
            set { layoutDirection = value; RefreshView(); }
        }

        internal override IEnumerable<WidgetBase> ChildWidgets
        {
            get { return Items; }
        }

        protected override WinForms.Control CreateView()
        {
            return CreateItemsPanel();
        }

        protected override void UpdateView(WinForms.Control view)
        {
            base.UpdateView(view);
            ((WinForms.FlowLayoutPanel)view).FlowDirection = layoutDirection == LayoutDirection.Vertical ? WinForms.FlowDirection.TopDown : WinForms.FlowDirection.LeftToRight;
            ShowWidgets(view, Items);
        }
    }

    /// <summary>Widgets laid out in a row or a column inside a chunk, as a button group lays them out.</summary>
    public partial class StripLayout : ButtonGroup
    {
    }
}
