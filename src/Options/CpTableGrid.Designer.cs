namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    partial class CpTableGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CpTableGrid));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.standardsGrid = new System.Windows.Forms.DataGridView();
            this.tmBox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hfBox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cpGridMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.standardsGrid)).BeginInit();
            this.cpGridMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // standardsGrid
            // 
            this.standardsGrid.AllowUserToResizeRows = false;
            this.standardsGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.standardsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.standardsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.standardsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tmBox,
            this.hfBox});
            this.standardsGrid.ContextMenuStrip = this.cpGridMenu;
            resources.ApplyResources(this.standardsGrid, "standardsGrid");
            this.standardsGrid.Name = "standardsGrid";
            this.standardsGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.onCellEndEdit);
            this.standardsGrid.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.onRowAdd);
            this.standardsGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.onRowDelete);
            // 
            // tmBox
            // 
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Format = "N2";
            dataGridViewCellStyle1.NullValue = "25.0";
            this.tmBox.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.tmBox, "tmBox");
            this.tmBox.Name = "tmBox";
            this.tmBox.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // hfBox
            // 
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = "25";
            this.hfBox.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.hfBox, "hfBox");
            this.hfBox.Name = "hfBox";
            this.hfBox.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cpGridMenu
            // 
            this.cpGridMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteRowToolStripMenuItem,
            this.insertRowsToolStripMenuItem});
            this.cpGridMenu.Name = "cpGridMenu";
            resources.ApplyResources(this.cpGridMenu, "cpGridMenu");
            this.cpGridMenu.Opening += new System.ComponentModel.CancelEventHandler(this.onCpGridOpening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.onMenuCut);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.onMenuPaste);
            // 
            // deleteRowToolStripMenuItem
            // 
            this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            resources.ApplyResources(this.deleteRowToolStripMenuItem, "deleteRowToolStripMenuItem");
            this.deleteRowToolStripMenuItem.Click += new System.EventHandler(this.onMenuDeleteRows);
            // 
            // insertRowsToolStripMenuItem
            // 
            this.insertRowsToolStripMenuItem.Name = "insertRowsToolStripMenuItem";
            resources.ApplyResources(this.insertRowsToolStripMenuItem, "insertRowsToolStripMenuItem");
            this.insertRowsToolStripMenuItem.Click += new System.EventHandler(this.onMenuInsertRows);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.standardsGrid);
            this.Name = "CpTableGrid";
            ((System.ComponentModel.ISupportInitialize)(this.standardsGrid)).EndInit();
            this.cpGridMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView standardsGrid;
        private CalroVex.ThermalCommon.Analysis.HeatCapacityItem cpi;
        private System.Windows.Forms.ContextMenuStrip cpGridMenu;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertRowsToolStripMenuItem;
        private const int iTemp = 0;
        private const int iCp = 1;
        private System.Windows.Forms.DataGridViewTextBoxColumn tmBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn hfBox;
    }
}
