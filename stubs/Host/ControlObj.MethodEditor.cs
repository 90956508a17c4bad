// Stand-in for the host program's template control description (CalroVex.ThermalGeneral.TAMethodEditor.ControlObj):
// one control of a template layout as the layout XML (a List<ControlObj>) holds it.
using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    public partial class ControlObj
    {
        public ControlObj()
        {
        }

        /// <summary>The description of a control as it is now.</summary>
        public ControlObj(Control control, ToolTip toolTip)
        {
            Name = control.Name;
            Text = control is DataGridView ? string.Empty : control.Text;
            ControlType = control.GetType().Name;
            Checked = (control as CheckBox)?.Checked ?? (control as RadioButton)?.Checked ?? false;
            Enabled = control.Enabled;
            Visible = TAMethodHelper.IsVisibleSet(control);
            ReadOnly = (control as TextBoxBase)?.ReadOnly ?? false;
            Location = control.Location;
            Size = control.Size;
            ToolTip = toolTip?.GetToolTip(control) ?? string.Empty;
        }

        public string Name { get; set; }

        public string Text { get; set; }

        /// <summary>The control's class: Label, TextBox, Button, CheckBox, RadioButton, ComboBox, ListView or DataGridView.</summary>
        public string ControlType { get; set; }

        public bool Checked { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;

        public bool ReadOnly { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public string ToolTip { get; set; }
    }
}
