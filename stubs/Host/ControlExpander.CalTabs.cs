// Stand-in for the host program's expander (CalroVex.Misc.CustomControls.ControlExpander), the part the
// calibration views use: a header line with a text that shows or hides the panel attached to it when
// it is clicked.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.Misc.CustomControls
{
    public partial class ControlExpander
    {
        private readonly Label header = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private Panel attachedPanel;
        private bool expandedState = true;

        public ControlExpander()
        {
            header.Click += (s, e) => ExpandedState = !ExpandedState;
            Controls.Add(header);
            Height = 22;
        }

        /// <summary>The panel shown when the expander is open.</summary>
        public Panel AttachedPanel
        {
            get { return attachedPanel; }
            set
            {
                attachedPanel = value;
                if (attachedPanel != null)
                {
                    attachedPanel.Visible = expandedState;
                }
            }
        }

        /// <summary>True when the attached panel is shown.</summary>
        public bool ExpandedState
        {
            get { return expandedState; }
            set
            {
                expandedState = value;
                if (attachedPanel != null)
                {
                    attachedPanel.Visible = value;
                }
                header.Text = (value ? "\u25BC " : "\u25BA ") + ExpanderText;
            }
        }

        /// <summary>The text of the header line.</summary>
        public string ExpanderText
        {
            get { return expanderText; }
            set
            {
                expanderText = value;
                header.Text = (expandedState ? "\u25BC " : "\u25BA ") + value;
            }
        }

        private string expanderText = string.Empty;

        /// <summary>Whether opening this expander closes the others of its parent (kept, not acted on).</summary>
        public bool ExclusiveOpen { get; set; }

        /// <summary>Whether focus passes on to the attached panel (kept, not acted on).</summary>
        public bool ForwardFocus { get; set; }

        /// <summary>Whether the header is drawn plain (kept, not acted on).</summary>
        public bool SimpleExpander { get; set; }
    }
}
