// Stand-in for the host program's template layout helper (CalroVex.ThermalGeneral.TAMethodEditor.TAMethodHelper):
// lays out a template's controls from the layout XML (a List<ControlObj>) of a procedure object, saves
// them back, binds controls named C_i_j to parameter j of segment i, fills the segment list, and moves
// values between controls and the instrument value sets (TA*Set) held in their Tag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    public static class TAMethodHelper
    {
        /// <summary>Back colour of a control that is hidden, shown while the template is designed.</summary>
        public static Color ColorHideMask => Color.LightGray;

        /// <summary>Back colour of a control that is hidden and disabled, shown while the template is designed.</summary>
        public static Color ColorDisableHideMask => Color.DarkGray;

        /// <summary>Back colour of a control that is disabled, shown while the template is designed.</summary>
        public static Color ColorDisableMask => Color.Silver;

        private static readonly Regex SegmentControlName = new Regex(@"^C_(\d+)_(\d+)$");

        /// <summary>Controls the template's own code made while a layout was loaded; they are not part of the layout.</summary>
        private static readonly ConditionalWeakTable<Control, object> Generated = new ConditionalWeakTable<Control, object>();

        #region Layout

        /// <summary>The controls of the layout XML in the "Layout" field of a procedure object (an empty list when it has none).</summary>
        public static List<ControlObj> GetLayoutObjects(object layoutOwner)
        {
            string xml = (iiAccessor.GetObjectField("Layout", layoutOwner) as TAStringSet)?.value;
            if (string.IsNullOrEmpty(xml))
            {
                return new List<ControlObj>();
            }
            using (StringReader reader = new StringReader(xml.TrimStart('\uFEFF')))
            {
                return (List<ControlObj>)new XmlSerializer(typeof(List<ControlObj>)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Lays out the controls of the object's layout in the panel: a control of that name gets the
        /// saved place, size, text and state; a missing one is made. A material grid (C_DataGrid) made
        /// here is set up by the template form's InitialDataGridView once all controls are in place.
        /// </summary>
        public static void LoadControlLayout(Panel panel, object layoutOwner, ToolTip toolTip)
        {
            List<ControlObj> objs = GetLayoutObjects(layoutOwner);
            List<DataGridView> newGrids = new List<DataGridView>();
            ControlEventHandler markGenerated = (s, e) =>
            {
                Generated.GetValue(e.Control, c => new object());
                if (e.Control is DataGridView generatedGrid)
                {
                    KeepBoundListInStep(generatedGrid);
                }
            };
            foreach (ControlObj obj in objs)
            {
                Control control = panel.Controls.Find(obj.Name, true).FirstOrDefault();
                if (control == null)
                {
                    control = CreateControl(obj.ControlType);
                    control.Name = obj.Name;
                    panel.Controls.Add(control);
                    if (control is DataGridView grid)
                    {
                        KeepBoundListInStep(grid);
                        if (obj.Name == "C_DataGrid")
                        {
                            newGrids.Add(grid);
                        }
                    }
                }
                ApplyControlObj(control, obj, toolTip);
            }
            panel.ControlAdded += markGenerated;
            try
            {
                Form form = panel.FindForm();
                MethodInfo initialGrid = form?.GetType().GetMethod("InitialDataGridView", new[] { typeof(DataGridView) });
                foreach (DataGridView grid in newGrids)
                {
                    initialGrid?.Invoke(form, new object[] { grid });
                }
            }
            finally
            {
                panel.ControlAdded -= markGenerated;
            }
        }

        /// <summary>
        /// Writes the panel's layout into the object's "Layout" field: every control placed directly in
        /// the panel except the form's own (designer) controls and those its code made while a layout
        /// was loaded.
        /// </summary>
        public static void SaveControlLayout(Panel panel, object layoutOwner, ToolTip toolTip, out string layoutXml)
        {
            Form form = panel.FindForm();
            List<ControlObj> objs = new List<ControlObj>();
            foreach (Control control in panel.Controls)
            {
                object mark;
                bool designer = form != null && form.GetType().GetField(control.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null;
                if (!designer && !Generated.TryGetValue(control, out mark))
                {
                    objs.Add(new ControlObj(control, toolTip));
                }
            }
            UTF8Encoding utf8 = new UTF8Encoding(false);
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = utf8, Indent = true }))
                {
                    new XmlSerializer(typeof(List<ControlObj>)).Serialize(writer, objs);
                }
                layoutXml = utf8.GetString(stream.ToArray());
            }
            if (layoutOwner != null)
            {
                iiAccessor.SetObjectField("Layout", layoutOwner, new object[] { new TAStringSet(layoutXml) });
            }
        }

        /// <summary>
        /// Makes a template grid remove a deleted row's item from the list it is bound to, as the
        /// grid does on .NET; Mono's grid removes only the row, leaving the list a row longer (on
        /// .NET the list is already in step and nothing is done here).
        /// </summary>
        private static void KeepBoundListInStep(DataGridView grid)
        {
            bool removing = false;
            grid.RowsRemoved += (s, e) =>
            {
                // Only a removal that leaves the grid one or more rows short of its list is acted
                // on; Mono also raises RowsRemoved while it rebinds (all rows gone, list whole).
                IList list = grid.DataSource as IList;
                if (removing || e.RowCount == 0 || list == null || grid.Rows.Count == 0 || list.Count != grid.Rows.Count + e.RowCount)
                {
                    return;
                }
                removing = true;
                try
                {
                    // Unbound while the items go, so that the grid does not remove their rows a
                    // second time; bound again, it shows the list as it now is.
                    object dataSource = grid.DataSource;
                    grid.DataSource = null;
                    for (int i = 0; i < e.RowCount; i++)
                    {
                        list.RemoveAt(e.RowIndex);
                    }
                    grid.DataSource = dataSource;
                }
                finally
                {
                    removing = false;
                }
            };
        }

        /// <summary>Whether the control itself is set visible (whatever its parents are).</summary>
        public static bool IsVisibleSet(Control control)
        {
            MethodInfo getState = typeof(Control).GetMethod("GetState", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int) }, null);
            if (getState != null)
            {
                return (bool)getState.Invoke(control, new object[] { 0x2 });
            }
            FieldInfo isVisible = typeof(Control).GetField("is_visible", BindingFlags.Instance | BindingFlags.NonPublic);
            return isVisible != null ? (bool)isVisible.GetValue(control) : control.Visible;
        }

        private static Control CreateControl(string controlType)
        {
            switch (controlType)
            {
                case "Label": return new Label { AutoSize = true };
                case "Button": return new Button();
                case "CheckBox": return new CheckBox { AutoSize = true };
                case "RadioButton": return new RadioButton { AutoSize = true };
                case "ComboBox": return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                case "ListView": return new ListView { View = View.Details };
                case "DataGridView": return new DataGridView();
                case "LinkLabel": return new LinkLabel { AutoSize = true };
                default: return new TextBox();
            }
        }

        private static void ApplyControlObj(Control control, ControlObj obj, ToolTip toolTip)
        {
            control.Location = obj.Location;
            if (!obj.Size.IsEmpty)
            {
                control.Size = obj.Size;
            }
            if (!(control is DataGridView) && obj.Text != null)
            {
                control.Text = obj.Text;
            }
            control.Visible = obj.Visible;
            control.Enabled = obj.Enabled;
            if (control is CheckBox checkBox)
            {
                checkBox.Checked = obj.Checked;
            }
            else if (control is RadioButton radio)
            {
                radio.Checked = obj.Checked;
            }
            else if (control is TextBoxBase textBox)
            {
                textBox.ReadOnly = obj.ReadOnly;
            }
            if (!string.IsNullOrEmpty(obj.ToolTip))
            {
                toolTip?.SetToolTip(control, obj.ToolTip);
            }
        }

        #endregion

        #region Segments

        /// <summary>Binds each control C_i_j of the panel to parameter j of segment i: it shows the value and writes it back when validated.</summary>
        public static void BindControlToSegmentsObject(object segments, Panel panel, Form form)
        {
            List<Segment> list = (segments as Segments)?.List;
            if (list == null)
            {
                return;
            }
            foreach (Control control in panel.Controls)
            {
                Match match = SegmentControlName.Match(control.Name);
                if (!match.Success)
                {
                    continue;
                }
                int segment = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                int parameter = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
                if (segment < list.Count && parameter < list[segment].Parameters.Count)
                {
                    control.Tag = list[segment].Parameters[parameter];
                    SetControlValue(control);
                    control.Validating -= OnValidateData;
                    control.Validating += OnValidateData;
                }
            }
        }

        /// <summary>
        /// Lists the segments in the list view, one item each ("i: type values"). When editing, the
        /// segment types dragged onto the list are first added to the procedure, and each segment
        /// parameter without a control gets a label and a text box (C_i_j) at the bottom of the panel.
        /// </summary>
        public static void FillSegmentList(object segments, bool showAll, bool editing, InstStartupInfo startup, TAMethodEditListView listView, Panel panel)
        {
            List<Segment> list = (segments as Segments)?.List;
            if (list == null || listView == null)
            {
                return;
            }
            if (editing)
            {
                foreach (string type in listView.PendingSegmentTypes)
                {
                    list.Add(new Segment(type));
                }
                listView.PendingSegmentTypes.Clear();
            }
            listView.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                string values = string.Join(", ", list[i].Parameters.Select(p => p.value.ToString(CultureInfo.CurrentCulture) + " " + p.units));
                listView.Items.Add(new ListViewItem(string.Format(CultureInfo.CurrentCulture, "{0}: {1} {2}", i + 1, iiAccessor.GetInstString(list[i].Type, null), values)) { Tag = list[i] });
            }
            if (!editing || panel == null)
            {
                return;
            }
            int y = panel.Controls.Cast<Control>().Where(c => c.Name.StartsWith("C_") || c.Name.StartsWith("L_")).Select(c => c.Bottom).DefaultIfEmpty(0).Max() + 5;
            for (int i = 0; i < list.Count; i++)
            {
                for (int j = 0; j < list[i].Parameters.Count; j++)
                {
                    string name = string.Format(CultureInfo.InvariantCulture, "C_{0}_{1}", i, j);
                    if (panel.Controls.ContainsKey(name))
                    {
                        continue;
                    }
                    TADoubleSet parameter = list[i].Parameters[j];
                    panel.Controls.Add(new Label { Name = "L_" + i + "_" + j, Text = iiAccessor.GetInstString(list[i].Type, null) + " " + parameter.Name, Location = new Point(10, y + 3), AutoSize = true });
                    TextBox box = new TextBox { Name = name, Location = new Point(200, y), Width = 60, Tag = parameter };
                    panel.Controls.Add(box);
                    panel.Controls.Add(new Label { Name = "L_" + i + "_" + j + "_UNIT", Text = parameter.units, Location = new Point(265, y + 3), AutoSize = true });
                    SetControlValue(box);
                    box.Validating += OnValidateData;
                    y += 28;
                }
            }
        }

        #endregion

        #region Values

        /// <summary>Shows the value set in the control's Tag: text, check state, or the list items with the selection.</summary>
        public static void SetControlValue(Control control)
        {
            object set = control.Tag;
            if (set is TAListSet<string> list && control is ComboBox listBox)
            {
                listBox.Items.Clear();
                foreach (string item in list.items)
                {
                    listBox.Items.Add(iiAccessor.GetInstString(item, null));
                }
                listBox.SelectedIndex = list.selections.Length > 0 && list.selections[0] < list.items.Length ? list.selections[0] : -1;
            }
            else if (set is TAIntSet number && control is ComboBox numberBox)
            {
                if (numberBox.Items.Count == 0)
                {
                    int count = iiAccessor.GetReferncePanInfoArray(iiAccessor.GetInstAccessor())?.Length ?? ReferenceSettings.PanCount;
                    for (int i = 0; i < count; i++)
                    {
                        numberBox.Items.Add(i.ToString(CultureInfo.InvariantCulture));
                    }
                }
                numberBox.SelectedIndex = numberBox.FindStringExact(number.value.ToString(CultureInfo.InvariantCulture));
            }
            else if (set is TABoolSet flag && control is CheckBox checkBox)
            {
                checkBox.Checked = flag.value;
            }
            else if (set is TABoolSet choice && control is RadioButton choiceButton)
            {
                choiceButton.Checked = choice.value;
            }
            else if (set != null)
            {
                object value = set.GetType().GetProperty("value")?.GetValue(set);
                control.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// A Validating handler: writes the control's value into the value set in its Tag. Text that is
        /// not a number for a number set, or a number outside the set's min..max, is refused (e.Cancel).
        /// </summary>
        public static void OnValidateData(object sender, CancelEventArgs e)
        {
            Control control = sender as Control;
            object set = control?.Tag;
            if (set is TAListSet<string> list)
            {
                ComboBox box = control as ComboBox;
                int index = box != null ? box.SelectedIndex : Array.IndexOf(list.items, control.Text);
                if (box != null && index < 0)
                {
                    index = box.FindStringExact(box.Text);
                }
                if (index >= 0)
                {
                    list.SelectIndex(index);
                }
            }
            else if (set is TABoolSet flag)
            {
                flag.value = (control as CheckBox)?.Checked ?? (control as RadioButton)?.Checked ?? Convert.ToBoolean(control.Text, CultureInfo.InvariantCulture);
            }
            else if (set is TAStringSet text)
            {
                text.value = control.Text;
            }
            else if (set is TAIntSet number)
            {
                int value;
                if (int.TryParse(control.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value) && InRange(value, number.min, number.max))
                {
                    number.value = value;
                }
                else if (e != null)
                {
                    e.Cancel = true;
                }
            }
            else if (set is TADoubleSet real)
            {
                double value;
                if (double.TryParse(control.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) && InRange(value, real.min, real.max))
                {
                    real.value = value;
                }
                else if (e != null)
                {
                    e.Cancel = true;
                }
            }
        }

        private static bool InRange(double value, double min, double max)
        {
            return max <= min || (value >= min && value <= max);
        }

        #endregion
    }
}
