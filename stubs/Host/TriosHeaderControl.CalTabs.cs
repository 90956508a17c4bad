// Stand-in for the host program's view header (CalroVex.InstrumentGeneralUI header control), the part the
// calibration views use: the image and the text shown in the header strip.
using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.InstrumentGeneralUI
{
    public partial class TriosHeaderControl
    {
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Left, Width = 28, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };

        public TriosHeaderControl()
        {
            Controls.Add(label);
            Controls.Add(picture);
            Height = 32;
        }

        /// <summary>The image at the left of the header.</summary>
        public Image HeaderImage
        {
            get { return picture.Image; }
            set { picture.Image = value; }
        }

        /// <summary>The text of the header.</summary>
        public string HeaderText
        {
            get { return label.Text; }
            set { label.Text = value; }
        }
    }
}
