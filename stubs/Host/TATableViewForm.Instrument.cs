// Stand-in for the host program's table view of a sequence (CalroVex.ThermalGeneral.TAMethodEditor.TATableViewForm),
// the part the instrument uses: the accessor it shows, its rows (one a procedure of the shown sequence, kept
// in step as procedures are sent, run and removed, one of them current) and whether they hold errors; the
// chosen row is the accessor's selected procedure.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    public partial class TATableViewForm
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        public TATableViewForm()
        {
            GridTable.Columns.Add("Procedure");
            GridTable.Columns.Add("Sample");
            grid.DataSource = GridTable;
            grid.SelectionChanged += (s, e) =>
            {
                if (Accessor != null && grid.CurrentRow?.DataBoundItem is DataRowView row)
                {
                    Accessor.SelectedProcedureGuid = (string)row[0];
                }
            };
            Controls.Add(grid);
            Timer follow = new Timer { Interval = 1000 };
            follow.Tick += (s, e) => FollowSequence();
            follow.Start();
        }

        /// <summary>The accessor whose sequence the table shows.</summary>
        public iiAccessor Accessor { get; set; }

        /// <summary>The rows of the table, one per procedure.</summary>
        public DataTable GridTable { get; } = new DataTable("Procedures");

        /// <summary>
        /// Loads one row per procedure guid (with its sample name as shown) into the grid. One of them is left
        /// the accessor's selected procedure: the one selected already where it is among them, else the first.
        /// </summary>
        public void UpdateDataRows(object grid, string[] procedureGuids)
        {
            procedureGuids = procedureGuids ?? new string[0];
            string selected = Accessor?.SelectedProcedureGuid;
            GridTable.Rows.Clear();
            Sequence sequence = Accessor?.Sequences.Find(SequenceGuid);
            foreach (string guid in procedureGuids)
            {
                GridTable.Rows.Add(guid, iiAccessor.GetInstString(sequence?.Find(guid)?.SampleInfo?.Name.value, null));
            }
            int index = Math.Max(0, Array.IndexOf(procedureGuids, selected));
            if (index < this.grid.Rows.Count)
            {
                this.grid.CurrentCell = this.grid.Rows[index].Cells[0];
            }
            if (Accessor != null && procedureGuids.Length > 0)
            {
                Accessor.SelectedProcedureGuid = procedureGuids[index];
            }
        }

        /// <summary>Reloads the rows when the shown sequence's procedures are no longer those of the rows.</summary>
        public void FollowSequence()
        {
            Sequence sequence = SequenceGuid == null ? null : Accessor?.Sequences.Find(SequenceGuid);
            string[] guids = sequence?.Procedures.OfType<Procedure>().Select(p => p.ProcedureGuid).ToArray();
            if (guids != null && !guids.SequenceEqual(GridTable.Rows.Cast<DataRow>().Select(r => (string)r[0])))
            {
                UpdateDataRows(grid, guids);
            }
        }
    }
}
