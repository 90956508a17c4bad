// Stand-in for the host program's procedure-editor windows and table-view links
// (CalroVex.ThermalGeneral.TAMethodEditor): the segment list the template window edits, the segment
// source window, the signal and control-property dialogs, and the events a sample-info panel hooks
// on a table view. Plain WinForms windows with the members the plug-in calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    /// <summary>The list of a procedure's segments, one item per segment; items can be dragged onto a template.</summary>
    public class TAMethodEditListView : ListView
    {
        public TAMethodEditListView()
        {
            Name = "methodEditListView";
            View = View.List;
            ItemDrag += OnItemDrag;
        }

        /// <summary>The list the dragged segment types go to (for a list of segment types to pick from).</summary>
        public TAMethodEditListView DragTarget { get; set; }

        /// <summary>Segment types dragged onto this list and not yet added to the procedure.</summary>
        public List<string> PendingSegmentTypes { get; } = new List<string>();

        /// <summary>Whether items of this list are being dragged.</summary>
        public bool IsDragging { get; set; }

        /// <summary>The accessor whose segments the list shows.</summary>
        public iiAccessor Accessor { get; set; }

        /// <summary>Whether the list edits (rather than shows) a procedure's segments.</summary>
        public bool Editing { get; set; }

        private void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            if (DragTarget != null)
            {
                foreach (ListViewItem item in SelectedItems)
                {
                    DragTarget.PendingSegmentTypes.Add(item.Tag as string);
                }
            }
            IsDragging = true;
            if (DoDragDrop(SelectedItems, DragDropEffects.Copy) == DragDropEffects.None)
            {
                DragTarget?.PendingSegmentTypes.Clear();
            }
            IsDragging = false;
        }
    }

    /// <summary>A window that lists the segment types of an instrument, to drag into a procedure.</summary>
    public class TAMethodSourceForm : Form
    {
        public TAMethodSourceForm(iiAccessor accessor, TAMethodEditListView target)
        {
            Accessor = accessor;
            Target = target;
            Text = "Segments";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(220, 300);
            SourceList = new TAMethodEditListView { Dock = DockStyle.Fill, Accessor = accessor, DragTarget = target };
            foreach (string segmentType in Segment.SegmentTypes)
            {
                SourceList.Items.Add(new ListViewItem(accessor == null ? segmentType : accessor.GetInstString(segmentType)) { Tag = segmentType });
            }
            Controls.Add(SourceList);
        }

        public iiAccessor Accessor { get; }

        /// <summary>The procedure's segment list the segments are dragged to.</summary>
        public TAMethodEditListView Target { get; }

        /// <summary>The segment types offered.</summary>
        public TAMethodEditListView SourceList { get; }
    }

    /// <summary>Picks the signals a procedure stores.</summary>
    public class SelectSignalForm : Form
    {
        private readonly CheckedListBox signals = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private TAListSet<string> signalList;

        public SelectSignalForm(object owner, object accessor)
        {
            Text = "Signals";
            Size = new Size(300, 400);
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += (s, e) => ApplySelection();
            Controls.Add(signals);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>Shows the signals of the list, checking the selected ones.</summary>
        public void FillSignalList(TAListSet<string> list)
        {
            signalList = list;
            signals.Items.Clear();
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.items.Length; i++)
            {
                signals.Items.Add(list.items[i], Array.IndexOf(list.selections, i) >= 0);
            }
        }

        /// <summary>Writes the checked signals back into the list's selections.</summary>
        public void ApplySelection()
        {
            if (signalList == null)
            {
                return;
            }
            int[] selections = new int[signals.CheckedIndices.Count];
            signals.CheckedIndices.CopyTo(selections, 0);
            signalList.selections = selections;
        }
    }

    /// <summary>Edits the name, text, tooltip and state of a template control.</summary>
    public class ControlObjPropertyForm : Form
    {
        private readonly Control control;
        private readonly TextBox nameBox = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox textBox = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox tooltipBox = new TextBox { Dock = DockStyle.Top };
        private readonly CheckBox visibleBox = new CheckBox { Dock = DockStyle.Top, Text = "Visible" };
        private readonly CheckBox enabledBox = new CheckBox { Dock = DockStyle.Top, Text = "Enabled" };

        public ControlObjPropertyForm(Control control, ToolTip toolTip)
        {
            this.control = control;
            Text = control.Name;
            Size = new Size(300, 220);
            nameBox.Text = control.Name;
            textBox.Text = control.Text;
            tooltipBox.Text = toolTip?.GetToolTip(control) ?? string.Empty;
            visibleBox.Checked = control.Visible;
            enabledBox.Checked = control.Enabled;
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += (s, e) => Apply();
            Controls.AddRange(new Control[] { enabledBox, visibleBox, tooltipBox, textBox, nameBox, ok });
            AcceptButton = ok;
        }

        /// <summary>The tooltip entered for the control.</summary>
        public string Tooltip
        {
            get { return tooltipBox.Text; }
            set { tooltipBox.Text = value; }
        }

        /// <summary>Writes the entered values into the control.</summary>
        public void Apply()
        {
            control.Name = nameBox.Text;
            control.Text = textBox.Text;
            control.Visible = visibleBox.Checked;
            control.Enabled = enabledBox.Checked;
        }
    }

    /// <summary>What changed in a procedure shown in a table view.</summary>
    public class ProcedureContentChangedEventArgs : EventArgs
    {
        public ProcedureContentChangedEventArgs(string procGuid, string methodName, object newData)
        {
            ProcGuid = procGuid;
            MethodName = methodName;
            NewData = newData;
        }

        /// <summary>The GUID of the changed procedure.</summary>
        public string ProcGuid { get; }

        /// <summary>The instrument name of the changed value, e.g. "Instrument.Sequences.Procedures.SampleInfo.ReferencePanNumber".</summary>
        public string MethodName { get; }

        public object NewData { get; }
    }

    /// <summary>A panel that follows the table view of a sequence.</summary>
    public interface ITATableViewEvents
    {
        void HookTableViewEvent(TATableViewForm tableView);

        void UnhookTableViewEvent(TATableViewForm tableView);

        /// <summary>A button of the table view's bar was clicked.</summary>
        void BarButtonClicked(int buttonIndex);
    }
}
