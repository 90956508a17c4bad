/*
 * Lets the user browse, add, rename, remove and edit the heat capacity standards held in the
 * instrument's HeatCapacityStandardsItems dictionary. OptionForm loads the sample standards once,
 * then fillStandards refills the combo with display names and selects an entry, which runs
 * onStandardChange and setActiveStandard to fill the temperature boxes and grid and to lock the
 * editing controls for read-only items. Edit handlers write straight into activeCpi and mark the
 * collection dirty through SetDirty. After a table is replaced from a file, by the paste button or
 * by clearing, the matching calculator is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.Analysis.ThermalTransforms;
using CalroVex.CommonComponents.General;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CpVarFactory = CalroVex.ThermalCommon.Analysis.CpStandardVariableFactory;

namespace CalroVex.ThermalInstruments.NGDSC.Options {
	/// <summary>
	/// Control for viewing and editing heat capacity standards the user can choose from to
	/// calibrate their instrument for measuring Cp
	/// </summary>
	public class OptionCpStandards : UserControl, IOptionSubForm {
		#region Constructor

		/// <summary>
		/// Instrument whose standards collection is edited; only the instrument-taking constructor
		/// assigns it.
		/// </summary>
		readonly DSCInstrument dsc;
		/// <summary>
		/// Set by the first OptionForm request so LoadSampleStandards runs once per control
		/// instance.
		/// </summary>
		private bool isLoaded;

		/// <summary>
		/// Entry point constructor which should be called for this user control
		/// </summary>
		public OptionCpStandards(DSCInstrument dsc) {
			this.dsc = dsc;
			InitializeComponent();
			mainPanel.DSC = dsc;
		}

		/// <summary>
		/// Empty constructor for UI Designer
		/// </summary>
		public OptionCpStandards() {
			InitializeComponent();
		}

		public void SetDirty() {
			dsc.HeatCapacityStandards.Dirty = true;
		}

		#endregion

		#region IOptionSubForm

		public string ComboListString => Resources.CpStandardsInformation;

		public Image PictureHeader => Resources.Computer;

		public string LabelHeader => Resources.CpStandardsTitle;

		public Panel OptionForm {
			get {
				// Heat capacity standards are loaded only on the first request. The combo is refilled on
				// every request, and the first entry is selected.
				if (!isLoaded) dsc.HeatCapacityStandards.LoadSampleStandards();
				isLoaded = true;
				fillStandards(null);
				return mainPanel;
			}
		}

		public void DialogClosed() {
		}
		#endregion

		/// <summary>
		/// Writes every non-null dictionary entry with its key, NameId and ReadOnly flag to Trace
		/// output.
		/// </summary>
		public void Dump() {
			foreach (string key in dsc.HeatCapacityStandardsItems.Keys) {
				HeatCapacityItem item = dsc.HeatCapacityStandardsItems[key];
				if (item != null)
					Trace.WriteLine(" Key: " + key + " NameId: " + item.NameId + " ReadOnly: " + item.ReadOnly);
			}
		}

		/// <summary>
		/// Null entries are skipped. With activeStd null, index 0 is selected, which raises
		/// SelectedIndexChanged and applies that standard. Otherwise the named standard is applied
		/// directly and the combo selection is not set here.
		/// </summary>
		private void fillStandards(string activeStd) {
			cpStdCombo.Items.Clear();
			foreach (HeatCapacityItem cpi in dsc.HeatCapacityStandardsItems.Values) {
				if (cpi != null) {
					string name = iiAccessor.GetInstString(cpi.NameId, null);
					cpStdCombo.Items.Add(name);
				}
			}

			if (cpStdCombo.Items.Count > 0) {
				if (activeStd == null)
					cpStdCombo.SelectedIndex = 0;
				else
					setActiveStandard(activeStd);
			}
		}

		/// <summary>
		/// Matches the display name resolved from each NameId against sampleName, ignoring case;
		/// the first match wins and null means no match.
		/// </summary>
		private HeatCapacityItem heatCapacityItemFromSampleName(string sampleName) {
			string lowerName = sampleName.ToLower();
			foreach (HeatCapacityItem hci in dsc.HeatCapacityStandardsItems.Values) {
				string name = iiAccessor.GetInstString(hci.NameId, null);
				if (name.ToLower() == lowerName)
					return hci;
			}
			return null;
		}

		/// <summary>
		/// Keys are fixed when an item is added, but onLeave can later change NameId, so the key is
		/// found by scanning the values' NameId, ignoring case.
		/// </summary>
		private string keyFromNameId(string name) {
			string lowerName = name.ToLower();
			foreach (string key in dsc.HeatCapacityStandardsItems.Keys) {
				HeatCapacityItem hci = dsc.HeatCapacityStandardsItems[key];
				if (hci != null && hci.NameId.ToLower() == lowerName)
					return key;
			}
			return null;
		}

		private void setActiveStandard(string sampleName) {
			setActiveStandard(heatCapacityItemFromSampleName(sampleName));
		}

		/// <summary>
		/// A null item only blanks the temperature boxes; the grid and activeCpi keep the previous
		/// standard. A read-only item switches the combo to DropDownList so its name cannot be
		/// typed over.
		/// </summary>
		private void setActiveStandard(HeatCapacityItem cpi) {
			if (cpi != null) {
				tempLoBox.Text = formatTemp(cpi.UserLowLimit);
				tempHighBox.Text = formatTemp(cpi.UserHighLimit);
				cpGrid.Cpi = cpi;
				cpStdCombo.DropDownStyle = cpi.ReadOnly ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
				removeStdBtn.Enabled = !cpi.ReadOnly;
				activeCpi = cpi;
				tempLoBox.ReadOnly = cpi.ReadOnly;
				tempHighBox.ReadOnly = cpi.ReadOnly;
				cpGrid.AllowEdit = !cpi.ReadOnly;
				loadBtn.Enabled = !cpi.ReadOnly;
				clearBtn.Enabled = !cpi.ReadOnly;
				pasteBtn.Enabled = !cpi.ReadOnly;
			}
			else
				tempLoBox.Text = tempHighBox.Text = "";
		}

		/// <summary>
		/// Standard currently shown; every edit handler targets it and does nothing while it is
		/// null.
		/// </summary>
		HeatCapacityItem activeCpi { get; set; }

		/// <summary>
		/// The new item is keyed by its NameId. Adding its display name and selecting the returned
		/// index raises SelectedIndexChanged, which shows the new standard.
		/// </summary>
		private void onAddStandard(object sender, EventArgs e) {
			HeatCapacityItem cpi = CreateNew();
			string disp = iiAccessor.GetInstString(cpi.NameId, null);
			dsc.HeatCapacityStandardsItems.Add(cpi.NameId, cpi);
			cpStdCombo.SelectedIndex = cpStdCombo.Items.Add(disp);
			SetDirty();
		}

		/// <summary>
		/// Construct a new HeatCapacityItem with a unique name and a default table
		/// </summary>
		private HeatCapacityItem CreateNew() {
			string name = uniqueSampleName(CalroVex.ThermalResources.Properties.Resources.HeatCapacityStd);

			// Default table of five points from 0 to 200 in steps of 50 with Cp 1 at each, and
			// user limits 0 to 100.
			List<float> htcTable = new List<float> { 1, 1, 1, 1, 1 };
			List<float> tmpTable = new List<float> { 0, 50, 100, 150, 200 };
			Guid typeId = Guid.NewGuid();

			HeatCapacityItem cpi = new HeatCapacityItem(name, typeId, 0, 100, htcTable, tmpTable, false);
			SetDirty();
			return cpi;
		}

		/// <summary>
		/// Appends a counter with no separator: if baseName and baseName + "1" are both keys, the
		/// result is baseName + "2". Only dictionary keys are checked, not NameIds of renamed
		/// items.
		/// </summary>
		private string uniqueSampleName([Localizable(false)] string baseName) {
			if (dsc.HeatCapacityStandardsItems.ContainsKey(baseName)) {
				int ctr = 1;
				string unique;
				do {
					unique = baseName + ctr++;
				} while (dsc.HeatCapacityStandardsItems.ContainsKey(unique));
				return unique;
			}
			return baseName;
		}

		/// <summary>
		/// If no calculator is registered for the item's VariableId, nothing is rebuilt.
		/// </summary>
		private void RebuildCalculator(HeatCapacityItem cpi) {
			ICpStandardEx cps = CpVarFactory.Instance.FromVariable(cpi.VariableId);
			if (cps != null)
				cps.Rebuild();
		}

		private string formatTemp(double temp) {
			return DoubleFormatter.Format(temp, DoubleFormatter.DoubleFormat.fFormat, 10, 2, false);
		}

		private void onStandardChange(object sender, EventArgs e) {
			if (cpStdCombo.SelectedIndex != -1) {
				setActiveStandard((string)cpStdCombo.SelectedItem);
			}
		}

		/// <summary>
		/// When the combo loses focus, typed text becomes the NameId of an editable active item.
		/// Its dictionary key is left unchanged, and the combo is refilled using the new name.
		/// </summary>
		private void onLeave(object sender, EventArgs e) {
			ComboBox cb = sender as ComboBox;
			if ((cb != null) && (activeCpi != null)) {
				if ((activeCpi.NameId != cb.Text) && !activeCpi.ReadOnly) {
					activeCpi.NameId = cb.Text;
					fillStandards(activeCpi.NameId);
				}
			}
		}

		private void onRemoveStandard(object sender, EventArgs e) {
			if (activeCpi != null) {
				// The key is looked up through NameId because a rename may have left the key
				// different from the current name. After removal the first remaining entry is
				// selected.
				string key = keyFromNameId(activeCpi.NameId);
				if (key != null) {
					dsc.HeatCapacityStandardsItems.Remove(key);
					SetDirty();
					fillStandards(null);
				}
			}
		}

		private void onLoad(object sender, EventArgs e) {
			loadFileDlg.ShowDialog();
		}

		/// <summary>
		/// Raised only after the user confirms a file in the dialog; the file is read as a
		/// two-column matrix.
		/// </summary>
		private void openFileDialog1_FileOk(object sender, CancelEventArgs e) {
			MatrixFromFile fromFile = new MatrixFromFile(loadFileDlg.FileName, 2);
			fromMatrix(activeCpi, fromFile.Matrix);
		}

		private void pasteBtn_Click(object sender, EventArgs e) {
			MatrixFromFile fromFile = new MatrixFromFile(2);
			if (fromFile.IsValid)
				fromMatrix(activeCpi, fromFile.Matrix);
		}

		/// <summary>
		/// Only two-column matrices reach editable items. Column 0 fills TmpTable and column 1
		/// fills HtcTable, one float per row, so a 3x2 matrix gives three-point tables. Otherwise
		/// it returns false and the tables stay as they were.
		/// </summary>
		private bool fromMatrix(HeatCapacityItem cpi, TAMatrix m) {
			if (!cpi.ReadOnly && (m.ColumnCount == 2)) {
				int rowCnt = m.RowCount;
				cpi.TmpTable = new List<float>(rowCnt);
				cpi.HtcTable = new List<float>(rowCnt);
				for (int i = 0; i < rowCnt; i++) {
					cpi.TmpTable.Add((float)m[i, 0]);
					cpi.HtcTable.Add((float)m[i, 1]);
				}
				cpGrid.Cpi = cpi;
				RebuildCalculator(cpi);
				SetDirty();
				return true;
			}
			return false;
		}

		private void onClearAll(object sender, EventArgs e) {
			if (activeCpi != null) {
				if (!activeCpi.ReadOnly) {
					// The cleared tables keep a single NaN row each instead of being empty.
					activeCpi.TmpTable = new List<float>();
					activeCpi.HtcTable = new List<float>();
					activeCpi.TmpTable.Add(float.NaN);
					activeCpi.HtcTable.Add(float.NaN);
					cpGrid.Cpi = activeCpi;
					SetDirty();
					RebuildCalculator(activeCpi);
				}
			}
		}

		/// <summary>
		/// TryParse sets temp to 0 on failure, so text such as "abc" becomes 0 and the box is
		/// rewritten with the formatted 0. A null box also returns 0.
		/// </summary>
		private double onLeaveTempBox(TextBox tb) {
			double temp = 0;
			if (tb != null) {
				double.TryParse(tb.Text, out temp);
				tb.Text = formatTemp(temp);
			}
			return temp;
		}

		/// <summary>
		/// Each limit is stored as float when its box loses focus, after the box text is
		/// normalised.
		/// </summary>
		private void onLeaveLow(object sender, EventArgs e) {
			if (activeCpi != null)
				activeCpi.UserLowLimit = (float)onLeaveTempBox(tempLoBox);
		}

		private void onLeaveHigh(object sender, EventArgs e) {
			if (activeCpi != null)
				activeCpi.UserHighLimit = (float)onLeaveTempBox(tempHighBox);
		}

		#region Designer

		private OptionsBorderBox optionsBorderBox2;
		private Panel topPanel;
		private Panel fillPanel;
		private MainStandardsPanelCp mainPanel;
		private Button addStdBtn;
		private Button clearBtn;
		private Label label1;
		private ComboBox cpStdCombo;
		private Label label3;
		private TextBox tempLoBox;
		private Label label4;
		private TextBox tempHighBox;
		private Label label6;
		private Label label5;
		private Button removeStdBtn;
		private CpTableGrid cpGrid;
		private Button pasteBtn;
		private Button loadBtn;
		private OpenFileDialog loadFileDlg;
		private FlowLayoutPanel flowLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel1;
		private IContainer components = null;

		/// <summary>
		/// Disposes designer-created components before the base control.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionCpStandards));
			this.loadFileDlg = new OpenFileDialog();
			this.mainPanel = new MainStandardsPanelCp();
			this.fillPanel = new Panel();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.clearBtn = new Button();
			this.pasteBtn = new Button();
			this.loadBtn = new Button();
			this.cpGrid = new CpTableGrid();
			this.topPanel = new Panel();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label1 = new Label();
			this.removeStdBtn = new Button();
			this.label3 = new Label();
			this.addStdBtn = new Button();
			this.label6 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.cpStdCombo = new ComboBox();
			this.tempHighBox = new TextBox();
			this.tempLoBox = new TextBox();
			this.optionsBorderBox2 = new OptionsBorderBox();
			this.mainPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// loadFileDlg
			// 
			this.loadFileDlg.AddExtension = false;
			this.loadFileDlg.FileName = "HeatCapFile";
			resources.ApplyResources(this.loadFileDlg, "loadFileDlg");
			this.loadFileDlg.RestoreDirectory = true;
			this.loadFileDlg.FileOk += new CancelEventHandler(this.openFileDialog1_FileOk);
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.fillPanel);
			this.mainPanel.Controls.Add(this.topPanel);
			resources.ApplyResources(this.mainPanel, "mainPanel");
			this.mainPanel.DSC = null;
			this.mainPanel.Name = "mainPanel";
			// 
			// fillPanel
			// 
			resources.ApplyResources(this.fillPanel, "fillPanel");
			this.fillPanel.Controls.Add(this.flowLayoutPanel1);
			this.fillPanel.Controls.Add(this.cpGrid);
			this.fillPanel.Name = "fillPanel";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.clearBtn);
			this.flowLayoutPanel1.Controls.Add(this.pasteBtn);
			this.flowLayoutPanel1.Controls.Add(this.loadBtn);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// clearBtn
			// 
			resources.ApplyResources(this.clearBtn, "clearBtn");
			this.clearBtn.Name = "clearBtn";
			this.clearBtn.UseVisualStyleBackColor = true;
			this.clearBtn.Click += new EventHandler(this.onClearAll);
			// 
			// pasteBtn
			// 
			resources.ApplyResources(this.pasteBtn, "pasteBtn");
			this.pasteBtn.Name = "pasteBtn";
			this.pasteBtn.UseVisualStyleBackColor = true;
			this.pasteBtn.Click += new EventHandler(this.pasteBtn_Click);
			// 
			// loadBtn
			// 
			resources.ApplyResources(this.loadBtn, "loadBtn");
			this.loadBtn.Name = "loadBtn";
			this.loadBtn.UseVisualStyleBackColor = true;
			this.loadBtn.Click += new EventHandler(this.onLoad);
			// 
			// cpGrid
			// 
			this.cpGrid.AllowEdit = true;
			resources.ApplyResources(this.cpGrid, "cpGrid");
			this.cpGrid.Cpi = null;
			this.cpGrid.Name = "cpGrid";
			// 
			// topPanel
			// 
			resources.ApplyResources(this.topPanel, "topPanel");
			this.topPanel.Controls.Add(this.tableLayoutPanel1);
			this.topPanel.Controls.Add(this.optionsBorderBox2);
			this.topPanel.Name = "topPanel";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.removeStdBtn, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.addStdBtn, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.label6, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.label5, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.cpStdCombo, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.tempHighBox, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.tempLoBox, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// removeStdBtn
			// 
			resources.ApplyResources(this.removeStdBtn, "removeStdBtn");
			this.removeStdBtn.Name = "removeStdBtn";
			this.removeStdBtn.UseVisualStyleBackColor = true;
			this.removeStdBtn.Click += new EventHandler(this.onRemoveStandard);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// addStdBtn
			// 
			resources.ApplyResources(this.addStdBtn, "addStdBtn");
			this.addStdBtn.Name = "addStdBtn";
			this.addStdBtn.UseVisualStyleBackColor = true;
			this.addStdBtn.Click += new EventHandler(this.onAddStandard);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// cpStdCombo
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.cpStdCombo, 2);
			this.cpStdCombo.FormattingEnabled = true;
			this.cpStdCombo.Items.AddRange(new object[] {
				resources.GetString("cpStdCombo.Items"),
				resources.GetString("cpStdCombo.Items1")});
			resources.ApplyResources(this.cpStdCombo, "cpStdCombo");
			this.cpStdCombo.Name = "cpStdCombo";
			this.cpStdCombo.SelectedIndexChanged += new EventHandler(this.onStandardChange);
			this.cpStdCombo.Leave += new EventHandler(this.onLeave);
			// 
			// tempHighBox
			// 
			resources.ApplyResources(this.tempHighBox, "tempHighBox");
			this.tempHighBox.Name = "tempHighBox";
			this.tempHighBox.Leave += new EventHandler(this.onLeaveHigh);
			// 
			// tempLoBox
			// 
			resources.ApplyResources(this.tempLoBox, "tempLoBox");
			this.tempLoBox.Name = "tempLoBox";
			this.tempLoBox.Leave += new EventHandler(this.onLeaveLow);
			// 
			// optionsBorderBox2
			// 
			resources.ApplyResources(this.optionsBorderBox2, "optionsBorderBox2");
			((Control)this.optionsBorderBox2).BackColor = SystemColors.Window;
			((Control)this.optionsBorderBox2).Name = "optionsBorderBox2";
			// 
			// OptionCpStandards
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.mainPanel);
			this.Name = "OptionCpStandards";
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.fillPanel.ResumeLayout(false);
			this.fillPanel.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
