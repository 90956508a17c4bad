/*
 * A WinForms control that shows a heat-capacity item's temperature list and Cp list as two grid
 * columns, and writes the user's edits back into those lists. Setting Cpi fills the grid from the
 * item; when a different non-null item is being replaced, the outgoing one is first sorted and its
 * calculator rebuilt. The row-add, row-delete and cell-edit handlers rely on list index i matching
 * grid row i, and each of them ends by calling setDirty.
 */
using System;
using System.Windows.Forms;

using CalroVex.CommonComponents.General;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.CommonComponents.Analysis;
using System.Diagnostics;
using System.Linq;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    public partial class CpTableGrid : UserControl
    {
        public CpTableGrid()
        {
            InitializeComponent();
        }

        public HeatCapacityItem Cpi
        {
            get { return cpi; }
            set
            {
                // Assigning the same item again skips unfill and only refills the grid.
                if (cpi != value && cpi != null)
                    unfill();

                cpi = value;
                fill();
            }
        }
        public bool AllowEdit
        {
            get { return !standardsGrid.ReadOnly; }
            set { standardsGrid.ReadOnly = !value; }
        }

        void fill()
        {
            // Puts a NaN into each empty list, so an empty item still shows one row.
            checkEmpty();

            if (Cpi != null)
            {
                int counter = cpi.TmpTable.Count;
                // One extra row is kept when the grid has a new-row placeholder (NewRowIndex >=
                // 0): for example, 3 pairs give 4 rows.
                standardsGrid.RowCount = counter + (standardsGrid.NewRowIndex >= 0 ? 1 : 0);
                for (int i = 0; i < counter; i++)
                {
                    standardsGrid[iTemp, i].Value = formatTemp(cpi.TmpTable[i]);
                    standardsGrid[iCp, i].Value = formatCp(cpi.HtcTable[i]);
                }
            }
        }

        void setDirty()
        {
            // Only a parent of type OptionCpStandards is told about changes; with any other
            // parent, edits go unreported.
            OptionCpStandards op = this.Parent as OptionCpStandards;
            if (op != null)
                op.SetDirty();
        }

        void checkEmpty()
        {
            if (Cpi != null)
            {
                if (cpi.TmpTable.Count == 0)
                    Cpi.TmpTable.Add(float.NaN);
                if (cpi.HtcTable.Count == 0)
                    Cpi.HtcTable.Add(float.NaN);
            }
        }
        void unfill()
        {
            Trace.WriteLine("unfill");
            if (Cpi != null)
            {
                Cpi.Sort();
                RebuildCalculator(Cpi);
            }
            Trace.WriteLine("unfill done ");
        }

        string formatTemp(float temp)
        {
            // formatTemp shows 2 digits and formatCp shows 4, both in engineering form with the
            // same width argument.
            return DoubleFormatter.Format(temp, DoubleFormatter.DoubleFormat.Engineering, 10, 2, false);
        }
        string formatCp(float cp)
        {
            return DoubleFormatter.Format(cp, DoubleFormatter.DoubleFormat.Engineering, 10, 4, false);
        }

        void onRowAdd(object sender, DataGridViewRowEventArgs e)
        {
            Trace.WriteLine("OnRowAdd: " + e.Row?.ToString() + " Total: " + standardsGrid.Rows.Count.ToString());

            // A pair is appended only when the grid has more rows above the new row (e.Row) than the
            // list, keeping grid rows and list entries in step; it takes what the added row already
            // holds (NaN when nothing), and the new row shows NaN. Mono raises this event also at the
            // first keystroke, with e.Row the row being edited and no row added yet: nothing is
            // appended then, and the typed value stays.
            if (standardsGrid.Rows.Count - 1 > Cpi.TmpTable.Count)
            {
                int row = Cpi.TmpTable.Count;
                float temp, cp;
                // A cell value that is not a string becomes null under "as", and parsing null
                // fails, so NaN is stored for it.
                Cpi.TmpTable.Add(float.TryParse(standardsGrid[iTemp, row].Value as string, out temp) ? temp : float.NaN);
                Cpi.HtcTable.Add(float.TryParse(standardsGrid[iCp, row].Value as string, out cp) ? cp : float.NaN);
                e.Row.Cells[iTemp].Value = formatTemp(float.NaN);
                e.Row.Cells[iCp].Value = formatCp(float.NaN);
            }
            setDirty();
        }
        void onRowDelete(object sender, DataGridViewRowCancelEventArgs e)
        {
            Trace.WriteLine("onRowDelete: " + e.Row.Index);

            // The pair is taken out of both lists before the grid drops the row, using the grid
            // index as the list index. The event is never cancelled.
            int index = e.Row.Index;
            Cpi.TmpTable.RemoveAt(index);
            Cpi.HtcTable.RemoveAt(index);
            setDirty();
        }

        void onCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int col = e.ColumnIndex;
            int row = e.RowIndex;

            string str = standardsGrid[col, row].Value as string;
            if (str != null)
            {
                float value;
                // Text that does not parse leaves the list unchanged, and the typed text stays in
                // the cell; setDirty runs either way.
                if (float.TryParse(str, out value))
                {
                    if (col == iCp)
                    {
                        Cpi.HtcTable[row] = value;
                        str = formatCp(value);
                    }
                    else if (col == iTemp)
                    {
                        Cpi.TmpTable[row] = value;
                        str = formatTemp(value);
                    }
                    // The parsed value is written back as formatted text, so what the user typed
                    // is replaced by the standard display form.
                    standardsGrid[col, row].Value = str;
                }
            }
            setDirty();
        }

        void onCpGridOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.WriteLine("onCpGridOpening()");
        }

        void onMenuCut(object sender, EventArgs e)
        {
            Trace.WriteLine("onMenuCut()");
        }
        void onMenuPaste(object sender, EventArgs e)
        {
        }

        void onMenuDeleteRows(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in standardsGrid.SelectedRows)
            {
                Trace.WriteLine("  ***** Delete row " + row.Index.ToString());
                // Selected pairs are set to NaN instead of being removed; sorting and then fill
                // redraw the grid from the reordered lists.
                Cpi.TmpTable[row.Index] = float.NaN;
                Cpi.HtcTable[row.Index] = float.NaN;
            }
            Cpi.Sort();
            fill();
            setDirty();
        }
        void onMenuInsertRows(object sender, EventArgs e)
        {
        }

        void RebuildCalculator(HeatCapacityItem cpiIn)
        {
            if (cpiIn == null)
                return;
            // Finds the calculator registered for the item's VariableId and rebuilds it; if none
            // is found, nothing happens.
            ThermalTransforms.ICpStandardEx ics = CpStandardVariableFactory.Instance.FromVariable(cpiIn.VariableId);
            if (ics != null)
                ics.Rebuild();
        }
    }
}
