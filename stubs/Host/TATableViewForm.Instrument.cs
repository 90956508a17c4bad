// Stand-in for the host program's table view of a sequence (CalroVex.ThermalGeneral.TAMethodEditor.TATableViewForm),
// the part the instrument uses: the accessor it shows, its rows and whether they hold errors.
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    public partial class TATableViewForm
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public TATableViewForm()
        {
            GridTable.Columns.Add("Procedure");
            grid.DataSource = GridTable;
            Controls.Add(grid);
        }

        /// <summary>The accessor whose sequence the table shows.</summary>
        public iiAccessor Accessor { get; set; }

        /// <summary>The rows of the table, one per procedure.</summary>
        public DataTable GridTable { get; } = new DataTable("Procedures");

        /// <summary>Loads one row per procedure guid into the grid.</summary>
        public void UpdateDataRows(object grid, string[] procedureGuids)
        {
            GridTable.Rows.Clear();
            foreach (string guid in procedureGuids ?? new string[0])
            {
                GridTable.Rows.Add(guid);
            }
        }
    }
}
