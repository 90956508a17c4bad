// Stand-in for the host program's UI components used by the calibration views (CalroVex.UIComponents):
// the collapsible panel with a title bar and the dot panel that pages through calibration records.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.UIComponents
{
    /// <summary>A panel with a title bar; its content shows when expanded.</summary>
    public class TACollapsiblePanel : Panel
    {
        public int Accelerator { get; set; }

        public Font BarFont { get; set; }

        public Color BarFontColor { get; set; }

        public Color BarHue { get; set; }

        public int CollapsedHeight { get; set; }

        public bool Expanded { get; set; } = true;

        public bool HideEmbededExpandButton { get; set; }

        public Control ParentControl { get; set; }

        public Control SizingBar { get; set; }

        public Label TitleBar { get; set; }

        public Image TitleBarBackgroundImageActive { get; set; }

        public Image TitleBarBackgroundImageInactive { get; set; }

        public Image TitleBarCloseButtonImage { get; set; }

        public Image TitleBarOpenButtonImage { get; set; }
    }

    /// <summary>
    /// A row of dots, one picture box per record (its Name is the record's guid); a click selects a dot,
    /// each dot has a context menu whose item carries the record's guid in its Tag.
    /// </summary>
    public class TADotPanel : Panel
    {
        public delegate void DotClickedHandler(object sender, EventArgs e);

        public delegate void DotMouseHoverHandler(object sender, EventArgs e);

        public delegate void DotContextMenuClickHandler(object sender, EventArgs e);

        public event DotClickedHandler DotClicked;

        public event DotMouseHoverHandler DotMouseHover;

        public event DotContextMenuClickHandler DotContextClick;

        public bool DotActivatedByTimer { get; set; }

        public Image DotImage { get; set; }

        public Image DotSelectedImage { get; set; }

        public Size DotMaxSize { get; set; } = new Size(16, 16);

        public Size DotMiniSize { get; set; } = new Size(12, 12);

        /// <summary>The selected dot, or null.</summary>
        public PictureBox SelectedDot { get; private set; }

        public ToolTip ToolTip1 { get; } = new ToolTip();

        /// <summary>Text of the item in each dot's context menu.</summary>
        public string DotContextMenuText { get; set; } = "Delete";

        /// <summary>Shows one dot per guid, in order; the dot at <paramref name="selectedIndex"/> is selected.</summary>
        public void UpdateDotPanel(List<string> guids, int selectedIndex)
        {
            SuspendLayout();
            while (Controls.Count > 0)
            {
                Control old = Controls[0];
                Controls.RemoveAt(0);
                old.Dispose();
            }
            SelectedDot = null;
            int x = 0;
            for (int i = 0; i < guids.Count; i++)
            {
                PictureBox dot = new PictureBox
                {
                    Name = guids[i],
                    Size = DotMaxSize,
                    Location = new Point(x, 0),
                    SizeMode = PictureBoxSizeMode.StretchImage,
                    Image = DotImage
                };
                x += DotMaxSize.Width + 2;
                dot.Click += (s, e) => DotClicked?.Invoke(s, e);
                dot.MouseHover += (s, e) => DotMouseHover?.Invoke(s, e);
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add(DotContextMenuText).Tag = guids[i];
                menu.ItemClicked += (s, e) => DotContextClick?.Invoke(dot, e);
                dot.ContextMenuStrip = menu;
                Controls.Add(dot);
            }
            Width = Math.Max(x, DotMaxSize.Width);
            Height = DotMaxSize.Height;
            if (selectedIndex >= 0 && selectedIndex < guids.Count)
            {
                Select((PictureBox)Controls[selectedIndex]);
            }
            ResumeLayout();
        }

        /// <summary>Selects the dot of that guid; none when no dot has it.</summary>
        public void SelectDotByGuid(string guid)
        {
            Select(string.IsNullOrEmpty(guid) ? null : Controls[guid] as PictureBox);
        }

        private void Select(PictureBox dot)
        {
            foreach (Control c in Controls)
            {
                PictureBox box = (PictureBox)c;
                box.Image = box == dot ? DotSelectedImage : DotImage;
            }
            SelectedDot = dot;
        }
    }
}
