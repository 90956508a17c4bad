/*
 * Shows the instrument's melting-point standards in a three-column grid and writes the user's
 * edits back to dsc.Standards. The host reads OptionForm to get the panel. The first read loads
 * the standards, and every read rebuilds the rows from StandardsDic, with each row's Tag holding
 * its dictionary key. When a cell edit ends, onCellEndEdit finds the key from that Tag, stores a
 * number that parses through the matching setter, and rewrites the cell from the stored value.
 * Numbers are shown and parsed in the current culture, with three decimals.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    /// <summary>
    /// Options page for viewing and editing the melting-point standards (melting temperature and
    /// heat of fusion) the user calibrates the instrument's temperature and cell constant with.
    /// </summary>
    public class OptionDSCStandards : UserControl, IOptionSubForm
    {
        #region Constructor

        /// <summary>
        /// Grid column indexes; they must match the order the columns are added in
        /// InitializeComponent, where name is 0, melting point is 1 and heat of fusion is 2.
        /// </summary>
        private const int iTemp = 1;
        private const int iHf = 2;

        private readonly DSCInstrument dsc;
        /// <summary>
        /// Becomes true on the first OptionForm read, so LoadSampleStandards runs only once for
        /// this control.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// Entry point constructor which should be called for this user control
        /// </summary>
        public OptionDSCStandards(DSCInstrument dsc)
        {
            this.dsc = dsc;
            InitializeComponent();
            // This must follow InitializeComponent, which sets mainPanel.DSC to null; the other
            // order would leave the panel without the instrument.
            mainPanel.DSC = dsc;
        }

        /// <summary>
        /// Empty constructor for UI Designer
        /// </summary>
        public OptionDSCStandards()
        {
            InitializeComponent();
        }

        #endregion

        #region IOptionSubForm

        public string ComboListString => "DSC Standards";

        public Image PictureHeader => Resources.Computer;

        public string LabelHeader => "Melting point standards";

        public Panel OptionForm
        {
            get
            {
                // The standards file is read again only on the first request; the table is refilled
                // on every request.
                if (!isLoaded)
                    dsc.Standards.LoadSampleStandards();
                isLoaded = true;
                fillStandards();
                return mainPanel;
            }
        }

        public void DialogClosed()
        {
        }

        #endregion

        /// <summary>
        /// One row a standard, in key order: its display name and the user's values; the row's Tag
        /// holds the key.
        /// </summary>
        private void fillStandards()
        {
            // The grid is emptied first because OptionForm calls this on every request, and
            // otherwise each request would add a second copy of every row.
            standardsGrid.Rows.Clear();
            foreach (string key in dsc.Standards.StandardsDic.Keys)
            {
                // Rows.Add returns the new row's index, and the values go in column order: the
                // name from iiAccessor.GetInstString, then the formatted temperature and heat of
                // fusion.
                int row = standardsGrid.Rows.Add(iiAccessor.GetInstString(key, null),
                    formatTemp(dsc.Standards.GetUserTemparature(key)),
                    formatHf(dsc.Standards.GetUserHeatOfFusion(key)));
                // onCellEndEdit finds the standard through this key, because the shown name is a
                // display string rather than the key.
                standardsGrid.Rows[row].Tag = key;
            }
        }

        private static string formatTemp(float temp)
        {
            // Three fixed decimals in the user's culture; for example, 156.6 shows as "156.600",
            // or as "156,600" where the comma is the decimal separator.
            return temp.ToString("F3", CultureInfo.CurrentCulture);
        }

        private static string formatHf(float hf)
        {
            return hf.ToString("F3", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A value that parses becomes the user's value of that standard; any other text is
        /// replaced by the value kept.
        /// </summary>
        private void onCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A row whose Tag is not a string key is left alone.
            string key = standardsGrid.Rows[e.RowIndex].Tag as string;
            if (key == null)
                return;

            DataGridViewCell cell = standardsGrid[e.ColumnIndex, e.RowIndex];
            float value;
            // Parsing uses the same culture as the display, so a shown value parses back
            // unchanged. An empty cell becomes an empty string, which fails to parse.
            // NumberStyles.Float takes a sign, a decimal point and an exponent, but not group
            // separators, so "1,000.5" fails in en-US.
            bool valid = float.TryParse(Convert.ToString(cell.Value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out value);
            // The name column, index 0, is read-only and is not handled here.
            if (e.ColumnIndex == iTemp)
            {
                if (valid)
                    dsc.Standards.SetUserTemperature(key, value);
                // The cell is always rewritten from the stored value. Typing "157.2" gives
                // "157.200", and typing "abc" brings back the old value.
                cell.Value = formatTemp(dsc.Standards.GetUserTemparature(key));
            }
            else if (e.ColumnIndex == iHf)
            {
                if (valid)
                    dsc.Standards.SetUserHf(key, value);
                cell.Value = formatHf(dsc.Standards.GetUserHeatOfFusion(key));
            }
        }

        #region Designer

        private MainStandardsPanelDsc mainPanel;
        private DataGridView standardsGrid;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn tempColumn;
        private DataGridViewTextBoxColumn hfColumn;

        /// <summary>
        /// The order of Columns.AddRange here fixes the indexes iTemp and iHf depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPanel = new MainStandardsPanelDsc();
            this.standardsGrid = new DataGridView();
            this.nameColumn = new DataGridViewTextBoxColumn();
            this.tempColumn = new DataGridViewTextBoxColumn();
            this.hfColumn = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.standardsGrid)).BeginInit();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // nameColumn
            //
            this.nameColumn.HeaderText = "Standard";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.ReadOnly = true;
            this.nameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // tempColumn
            //
            this.tempColumn.HeaderText = "Melting point (°C)";
            this.tempColumn.Name = "tempColumn";
            this.tempColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // hfColumn
            //
            this.hfColumn.HeaderText = "Heat of fusion (J/g)";
            this.hfColumn.Name = "hfColumn";
            this.hfColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // standardsGrid
            //
            this.standardsGrid.AllowUserToAddRows = false;
            this.standardsGrid.AllowUserToDeleteRows = false;
            this.standardsGrid.AllowUserToResizeRows = false;
            this.standardsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.standardsGrid.BackgroundColor = SystemColors.Window;
            this.standardsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.standardsGrid.Columns.AddRange(new DataGridViewColumn[] { this.nameColumn, this.tempColumn, this.hfColumn });
            this.standardsGrid.Dock = DockStyle.Fill;
            this.standardsGrid.Name = "standardsGrid";
            this.standardsGrid.RowHeadersVisible = false;
            this.standardsGrid.CellEndEdit += new DataGridViewCellEventHandler(this.onCellEndEdit);
            //
            // mainPanel
            //
            this.mainPanel.Controls.Add(this.standardsGrid);
            this.mainPanel.DSC = null;
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(440, 300);
            //
            // OptionDSCStandards
            //
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.mainPanel);
            this.Name = "OptionDSCStandards";
            this.Size = new Size(440, 300);
            ((System.ComponentModel.ISupportInitialize)(this.standardsGrid)).EndInit();
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
