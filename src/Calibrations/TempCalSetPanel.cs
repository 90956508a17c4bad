/*
 * Shows a temperature calibration set as an editable grid and writes the user's edits back into
 * the view settings object, which then rebuilds its averages and results. ViewSettings must be
 * assigned before anything else runs, because almost every handler reads it. Each calibration item
 * becomes three rows (Both, Heat, Cool), and every row's Tag records which item and which type it
 * shows. Edits, combo changes and analysis updates change the item, then redraw the rows from it.
 * The Go To button builds a graph view with a peak integration analysis for the item, and that
 * analysis's later changes come back through onEnthplyChng.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.Analysis.Models;
using CalroVex.CommonComponents.Analysis.Models.Thermal2;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations {

 public class TempCalSetPanel : UserControl {
	/// <summary>
	/// The list the grid currently shows: AvgSet in summary view, CalSet in detail view.
	/// </summary>
	private List<tempCalItem>		   viewSet;
	private DictionarySr<string, SampleStandardItem> theStandards;
	private TempCalSetViewSettings	   vs;
	/// <summary>
	/// True while Fill rebuilds the rows, so that onRowStateChng ignores the row events the rebuild
	/// causes.
	/// </summary>
	private bool					   fillFlag = false;
	/// <summary>
	/// Column indexes; these must match the order of the columns in Columns.AddRange and the order
	/// of the values in fillRowValues.
	/// </summary>
	private const int iName		 = 0;
	private const int iHfType	 = 1;
	private const int iTmRef	 = 2;
	private const int iTmMeas	 = 3;
	private const int iOff		 = 4;
	private const int iAppOff	 = 5;
	private const int iHfRef	 = 6;
	private const int iHfMeas	 = 7;
	private const int iKCell	 = 8;
	private const int iAppKCell  = 9;
	private const int iViewBtn   = 10;
	/// <summary>
	/// Enthalpies are stored per kilogram and shown per gram.
	/// </summary>
	private const double perKgToPerGram = 0.001;

	/// <summary>
	/// Maps the two low bits of a row Tag to the row's calibration type; Fill puts 0, 1 and 2
	/// there.
	/// </summary>
	private readonly TempCalType[] rowTct = new TempCalType[]
		{
		TempCalType.Both, TempCalType.Heat, TempCalType.Cool,
		};
	/// <summary>
	/// Hash of the combo editing control that already has onMaterialComboChng attached, so the
	/// handler is not added again each time the grid reuses that control.
	/// </summary>
	private int cbHdleHash = 0;
	/// <summary>
	/// Counts manual offset choices, so each one gets its own numbered name.
	/// </summary>
	private int manOffCnt = 0;
	private DataGridView dataGridView1;
	private DataGridViewComboBoxColumn StdCol;
	private DataGridViewTextBoxColumn hfType;
	private DataGridViewTextBoxColumn tmTheoCol;
	private DataGridViewTextBoxColumn tmMeasCol;
	private DataGridViewTextBoxColumn tOffCol;
	private DataGridViewCheckBoxColumn tempChk;
	private DataGridViewTextBoxColumn hfTheoCol;
	private DataGridViewTextBoxColumn hfMeasCol;
	private DataGridViewTextBoxColumn kcellCol;
	private DataGridViewCheckBoxColumn kCellCheck;
	private DataGridViewButtonColumn viewBtn;
	private Panel topPanel;
	private RadioButton detailsRadio;
	private RadioButton summaryRadio;
	private Button deleteBtn;
	private Button appendBtn;
	private FlowLayoutPanel flowLayoutPanel1;
	private System.ComponentModel.IContainer components = null;

	public TempCalSetPanel() {
	 InitializeComponent();
	 viewBtn.Text = CalroVex.ThermalResources.Properties.Resources.Go_To;
	 // Needs StdCol, so it must run after InitializeComponent.
	 fillStandards();
	}

	public TempCalSetViewSettings ViewSettings {
	 get => vs;
	 set {
		// vs is assigned before the radios are set, because changing summaryRadio fires
		// onViewToggle, which reads vs.
		vs					= value;
		if (vs != null) {
		 summaryRadio.Checked	   = vs.ShowAvg;
		 detailsRadio.Checked  = !vs.ShowAvg;
		 Fill();
		}
	 }
	}

	public void Fill() {
	 fillFlag = true;
	 dataGridView1.Rows.Clear();
	 viewSet = vs.ShowAvg ? vs.AvgSet : vs.CalSet;
	 int expCnt = 0;
	 if (viewSet != null) {
		foreach (tempCalItem tci in viewSet) {
		 int rowCnt = 0;
		 // The Tag packs the item index into bits 8 and up and the row type into the low bits. For
		 // example, the third item's Cool row gets (2 << 8) | 2 = 514.
		 fillRow(tci, TempCalType.Both, (expCnt << 8) | rowCnt++);
		 fillRow(tci, TempCalType.Heat, (expCnt << 8) | rowCnt++);
		 fillRow(tci, TempCalType.Cool, (expCnt << 8) | rowCnt);
		 expCnt++;
		}
	 }

	 // The apply checkboxes and the view button only have meaning for single experiments, so they
	 // are hidden in summary view.
	 dataGridView1.Columns[iAppOff].Visible		   = !vs.ShowAvg;
	 dataGridView1.Columns[iAppKCell].Visible	  = !vs.ShowAvg;
	 dataGridView1.Columns[iViewBtn].Visible		  = !vs.ShowAvg;
	 fillFlag = false;
	 ActiveControl = dataGridView1;
	}

	public void UnFill() {
	 // Copies the apply checkboxes from the grid back into CalSet before the averages are rebuilt;
	 // in summary view there is nothing to save.
	 if (!vs.ShowAvg) {
		int rowCnt = dataGridView1.Rows.Count;
		for (int rowInd = 0; rowInd < rowCnt; rowInd++)
		 updateChecks(rowInd);
		vs.BuildAverageSet();
		vs.UpdateResults();
	 }
	}

	private void fillStandards() {
	 if (MainApp.App is IHasInstrument hasInstrument) {
		var therm = hasInstrument.Instrument as IThermalInstrument;
		if (therm != null) {
		 // Item 0 is always the manual offset entry, so the standard at position n in theStandards
		 // appears at combo index n + 1, as onMaterialComboChng expects.
		 StdCol.Items.Add(tempCalItem.manualOffsetName);
		 theStandards = therm.StandardsItems;
		 foreach (string key in theStandards.Keys) {
		  SampleStandardItem ssi = theStandards[key];
		  string name = iiAccessor.GetInstString(ssi.NameID, null);
		  StdCol.Items.Add(name);
		 }
		}
	 }
	}

	private void fillRow(tempCalItem tempItem, TempCalType tct, int expInd) {
	 bool shwAvg = vs.ShowAvg;
	 bool isCust = tempItem.IsCustom;
	 int rowInd = dataGridView1.Rows.Add();
	 dataGridView1.Rows[rowInd].Tag = expInd;
	 // The name can be edited only on the Both row, and in summary view only for custom items.
	 dataGridView1[iName, rowInd].ReadOnly	 = (shwAvg && !isCust) || tct != TempCalType.Both;
	 dataGridView1[iHfType, rowInd].ReadOnly	= true;
	 // Reference values can be edited only for manual offset items; for standards they come from
	 // the standard.
	 dataGridView1[iTmRef, rowInd].ReadOnly	= !tempItem.IsManualOffset;
	 dataGridView1[iTmMeas, rowInd].ReadOnly	= shwAvg;
	 dataGridView1[iOff, rowInd].ReadOnly	= shwAvg;
	 dataGridView1[iHfRef, rowInd].ReadOnly	= !tempItem.IsManualOffset;
	 dataGridView1[iHfMeas, rowInd].ReadOnly  = shwAvg;
	 dataGridView1[iKCell, rowInd].ReadOnly	= shwAvg;
	 fillRowValues(dataGridView1.Rows[rowInd], tempItem);
	}

	private int expIdFromTag(DataGridViewRow r, out TempCalType tct) {
	 int tag = (int)r.Tag;
	 // Reverses the packing done in Fill. For tag 514: 514 & 3 = 2 gives Cool, and (514 & 0xFF00)
	 // >> 8 = 2 gives the item index. The mask keeps only bits 8 to 15, so item indexes run from 0
	 // to 255.
	 tct = rowTct[tag & 0x03];
	 return (tag & 0xFF00) >> 8;
	}

	private int expIdFromTag(DataGridViewRow r) {
	 TempCalType tct;
	 return expIdFromTag(r, out tct);
	}

	private void fillRowValues(DataGridViewRow r, tempCalItem tci) {
	 TempCalType tct;
	 expIdFromTag(r, out tct);
	 // The values are given in column order; the last one is the button text, which differs for
	 // custom items.
	 r.SetValues(
	  iiAccessor.GetInstString(tci.Name, null),
	  tct.ToString(),
	  formatDbl(tci.TMeltRef),
	  formatDbl(tci.GetTm(tct)),
	  formatDbl(tci.GetOffset(tct)),
	  tci.UseTemp,
	  formatDbl(tci.EnthalpyRef * perKgToPerGram),
	  formatDbl(tci.GetHf(tct) * perKgToPerGram),
	  formatDbl(tci.GetKCell(tct), 4),
	  tci.UseKCell,
	  tci.IsCustom ? CalroVex.ThermalResources.Properties.Resources.TempCalSetPanel_fillRowValues_Custom : CalroVex.ThermalResources.Properties.Resources.TempCalSetPanel_fillRowValues_GoTo);
	}

	private void updateChecks(int rowInd) {
	 TempCalType tct;
	 int expInd = expIdFromTag(dataGridView1.Rows[rowInd], out tct);
	 // Only Both rows carry the apply checkboxes that the item uses.
	 if (tct == TempCalType.Both) {
		tempCalItem tci = vs.CalSet[expInd];
		tci.UseTemp   = (bool)dataGridView1[iAppOff, rowInd].Value;
		tci.UseKCell  = (bool)dataGridView1[iAppKCell, rowInd].Value;
	 }
	}

	private void updateCustom(int rowInd, int colInd) {
	 //Check for changes in the custom rows
	 if (dataGridView1.Columns[colInd].CellType != typeof(DataGridViewTextBoxCell)) return;
	 DataGridViewRow row = dataGridView1.Rows[rowInd];
	 TempCalType tct;
	 int expInd = expIdFromTag(dataGridView1.Rows[rowInd], out tct);
	 tempCalItem tci = vs.CalSet[expInd];
	 double val;
	 bool bothRows = false;
	 // Text that does not parse is ignored, and the row keeps its old value until it is redrawn.
	 if (double.TryParse((String)dataGridView1[colInd, rowInd].Value, out val)) {
		bool rcalc = true;
		if (colInd == iTmMeas)
		 tci.SetTm(val, tct);
	else if (colInd == iTmRef) {
		 tci.TMeltRef = val;
		 // Reference values are shared by the item's three rows, so a change on the Both row also
		 // redraws the Heat and Cool rows.
		 bothRows = tct == TempCalType.Both;
		}
	else if (colInd == iOff) {
		 // An offset entry is turned back into a melting temperature: reference 156.6 with offset
		 // 0.4 stores Tm 157.0.
		 double newTm = tci.TMeltRef + val;
		 tci.SetTm(newTm, tct);
		}
	else if (colInd == iHfRef) {
		 // Enthalpies are shown multiplied by perKgToPerGram, and entries are divided by it. For
		 // example, a stored 28450 shows as 28.45, and entering 28.45 stores 28450.
		 tci.EnthalpyRef = val / perKgToPerGram;
		 bothRows = tct == TempCalType.Both;
		}
	else if (colInd == iHfMeas) {
		 // Same scaling as the reference enthalpy: an entry of 28.45 stores 28450.
		 val /= perKgToPerGram;
		 tci.SetHf(val, tct);
		}
	else if (colInd == iKCell) {
		 // A K cell entry is turned into the measured enthalpy as reference / K cell. For example,
		 // 28450 / 1.05 is about 27095.24. A zero entry is skipped to avoid dividing by zero, but
		 // the results are still rebuilt.
		 if (!val.Equals(0)) {
			double newM = tci.EnthalpyRef / val;
			tci.SetHf(newM, tct);
		 }
		}
	else rcalc = false;
	fillRowValues(row, tci);
	if (bothRows) {
		 //copy this row to the heat and cool as well
		 row = dataGridView1.Rows[rowInd + 1];
		 fillRowValues(row, tci);
		 row = dataGridView1.Rows[rowInd + 2];
		 fillRowValues(row, tci);
		}
	if (rcalc) {
		 vs.BuildAverageSet();
		 vs.UpdateResults();
		}
	}
	}

	/// <summary>
	/// Default precision 3; K cell values use the overload with precision 4.
	/// </summary>
	private string formatDbl(double d) =>
	 DoubleFormatter.Format(d, DoubleFormatter.DoubleFormat.ScientificFormatD, 8, 3, false);
	private string formatDbl(double d, int precision) =>
	 DoubleFormatter.Format(d, DoubleFormatter.DoubleFormat.ScientificFormatD, 8, precision, false);

	/// <summary>
	/// An empty handler still stops the DataGridView from showing its default error dialog for bad
	/// cell values.
	/// </summary>
	private void onDataError(object sender, DataGridViewDataErrorEventArgs e) {
	}

	private void onAddRecord(object sender, EventArgs e) {
	 if (!vs.ShowAvg) {
		// A new item starts as indium with both apply options on, and can only be added in detail
		// view.
		tempCalItem tci = new tempCalItem("Trios.DSC.Standard.Indium") { UseKCell = true, UseTemp = true };
		vs.CalSet.Add(tci);
		tci.MyHf = vs.MyHf;
		Fill();
	 }
	}

	private void onViewToggle(object sender, EventArgs e) {
	 // UnFill runs while ShowAvg still holds the old view, so the detail checkboxes are saved
	 // before the switch.
	 UnFill();
	 vs.ShowAvg		   = summaryRadio.Checked;
	 appendBtn.Visible = !vs.ShowAvg;
	 deleteBtn.Visible = !vs.ShowAvg;
	 deleteBtn.Enabled = false;
	 Fill();
	}

	private void onCellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
	 if (e.RowIndex >= 0 && e.ColumnIndex >= 0) {
		TempCalType tct;
		int exp = expIdFromTag(dataGridView1.Rows[e.RowIndex], out tct);
		// On Heat and Cool rows, the cells that belong to the whole item are blanked so only the
		// Both row shows them.
		if (tct != TempCalType.Both)
		 switch (e.ColumnIndex) {
		 case iName:
		 case iTmRef:
		 case iAppOff:
		 case iHfRef:
		 case iAppKCell:
			paintHidden(e);
			break;
		 case iHfType: break;
		 case iTmMeas: break;
		 case iOff: break;
		 default: break;
		}
		 //Does this report cells have data to show?
		if (e.ColumnIndex == iViewBtn && (!(!vs.CalSet[exp].IsCustom &&
		 vs.CalSet[exp].Zone != null && vs.CalSet[exp].Zone != null) ||
		 !vs.CalSet[exp].Zone.File.Doc.Valid))
		 paintHidden(e);
	 }
	}


	private void paintHidden(DataGridViewCellPaintingEventArgs e) {
	 using (SolidBrush brush = new SolidBrush(dataGridView1.BackgroundColor))
	  e.Graphics.FillRectangle(brush, e.CellBounds);
	 Rectangle border = e.CellBounds;
	 // Shrinking by one pixel keeps the border inside the cell bounds.
	 border.Width -= 1;
	 border.Height -= 1;
	 using (Pen pen = new Pen(dataGridView1.GridColor))
	  e.Graphics.DrawRectangle(pen, border);
	 // Marks the cell as painted, so the grid skips its own painting of it.
	 e.Handled = true;
	}

	private void onCellEndEdit(object sender, DataGridViewCellEventArgs e) {
	 //Check for changes in the custom rows
	 updateCustom(e.RowIndex, e.ColumnIndex);
	}

	private void onEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
	 ComboBox cb = e.Control as ComboBox;
	 if (cb != null) {
		int cbHash = cb.GetHashCode();
		// The grid reuses one editing control, so the hash check adds the handler only once for
		// each new control.
		if (cbHash != cbHdleHash) {
		 cb.SelectedIndexChanged += onMaterialComboChng;
		 cbHdleHash = cbHash;
		}
	 }
	}

	private void onMaterialComboChng(object sender, EventArgs e) {
	 DataGridViewComboBoxEditingControl cb = sender as DataGridViewComboBoxEditingControl;
	 if (cb != null) {
		int chng = cb.SelectedIndex;
		int crrnt = cb.EditingControlRowIndex;
		DataGridViewRow r = dataGridView1.Rows[crrnt];
		int exp = expIdFromTag(r);
		tempCalItem tci = vs.CalSet[exp];
		string chngTo;
		// Index 0 makes the item a manual offset with a numbered name; the second such choice gets
		// the manual offset name followed by -2.
		if (chng == 0) {
		 manOffCnt++;
		 tci.IsManualOffset = true;
		 chngTo = $"{tempCalItem.manualOffsetName}-{manOffCnt}";
		}
		else {
		 var ssi = theStandards.ElementAt(chng - 1).Value;
		 chngTo = ssi.NameID;
		}
		if (chngTo != null && chngTo != tci.Name) {
		 tci.Name = chngTo;
		 tci.UpdateToRef();
		 fillRowValues(r, tci);
		 // The combo is only editable on Both rows, so the next two rows are that item's Heat and
		 // Cool rows.
		 fillRowValues(dataGridView1.Rows[crrnt + 1], tci);
		 fillRowValues(dataGridView1.Rows[crrnt + 2], tci);
		 // The reference cells are unlocked or locked again, since the item may have switched
		 // between a manual offset and a standard.
		 dataGridView1[iTmRef, crrnt].ReadOnly	  = !tci.IsManualOffset;
		 dataGridView1[iTmRef, crrnt + 1].ReadOnly  = !tci.IsManualOffset;
		 dataGridView1[iTmRef, crrnt + 2].ReadOnly  = !tci.IsManualOffset;
		 dataGridView1[iHfRef, crrnt].ReadOnly	 = !tci.IsManualOffset;
		 dataGridView1[iHfRef, crrnt + 1].ReadOnly = !tci.IsManualOffset;
		 dataGridView1[iHfRef, crrnt + 2].ReadOnly = !tci.IsManualOffset;
		}
	 }
	}

	private void onCellClick(object sender, DataGridViewCellEventArgs e) {
	 if (e.ColumnIndex == iViewBtn && e.RowIndex >= 0) {
		DataGridViewRow r = dataGridView1.Rows[e.RowIndex];
		TempCalType tct;
		int expInd = expIdFromTag(r, out tct);
		tempCalItem tci = vs.CalSet[expInd];
		showExperiment(tci, tct);
	 }
	}

	public bool SetUseValid() {
	 //There must be at least one kcell and offset row to be true
	 int cnt = dataGridView1.Rows.Count;
	 bool kVal = false, tVal = false;
	 for (int rowInd = 0; rowInd < cnt; rowInd++) {
		TempCalType tct;
		expIdFromTag(dataGridView1.Rows[rowInd], out tct);
		if (tct == TempCalType.Both) {
		 if ((bool)dataGridView1[iAppOff, rowInd].Value) tVal = true;
		 if ((bool)dataGridView1[iAppKCell, rowInd].Value) kVal = true;
		}
	 }
	 return kVal && tVal;
	}

	private void showExperiment(tempCalItem tci, TempCalType tct) {
	 // The panel is expected to sit two levels below a TempCalSetTab; if not, ttab is null and no
	 // new graph is built.
	 TempCalSetTab ttab = this.Parent.Parent as TempCalSetTab;
	 IResultsDoc srcDoc = tci.Zone != null ? tci.Zone.File.Doc : null;
	 if (srcDoc != null && srcDoc.Valid) {
		Guid gxVar = tempCalItem.GraphXVar(tct);
		Guid gyVar = tempCalItem.GraphYVar(tct);
		var viewSett = tci.GetViewSettings(tct);
		// With no stored view for this type, a graph of the item's zone is opened in the tab's
		// document, using this type's axis variables.
		if (ttab != null && viewSett == null) {
		 //use this tab, as we also know the best
		 //graph vars to use first.
		 List<Guid> guids = new List<Guid>() { tci.Zone.Id };
		 var ddv = new GraphAxisDefaultsCollection();
		 ddv.AddVariable(VariableType.XAxis, gxVar);
		 ddv.AddVariable(VariableType.YAxis0, gyVar);
		 (MainApp.App as IDocViewApp)?.AddGraphView(ttab.Doc, guids, ddv);
		 //the new graph is the last view of the document
		 var graph = ((IViewableDoc)ttab.Doc).PhysicalViews.Last() as IAnalyseableView;
		 if (graph != null) {
		  graph.Title = "ViewTitle";
		  tci.SetViewSettings(tct, graph.Settings);
		  //Add the enthalpy analysis
		  AnalysisModel pia = AnalysisManager.Instance.Create(AnalysisModels.PeakIntegration);
		  if (pia != null && pia.Step is PeakIntegrationStep pis) {
		   pis.BaselineType = PeakIntegrationBaseline.Linear;
		   pis.LinearBaselineType = PeakIntegrationLinearBaseline.MultiPoint;
		   pis.CalculateOnset = true;
		   pis.OnsetType = TangentType.Standard;
		   // Integration limits come from the item's stored left and right points for this type.
		   pis.LimitParameters[0].Value = tci.LeftPt(tct);
		   pis.LimitParameters[5].Value = tci.RightPt(tct);
		  }
		  AnalysisModel enthalpyMdl = graph.CreateAndInitializeAnalysis(pia);
		  // The analysis is accepted on the UI thread. Its id is stored so that findEnthalpyUpdate
		  // can later link state changes back to this item.
		  graph.UseUIThreadForNextAnalysis = true;
		  graph.AcceptAnalysis();
		  if (enthalpyMdl != null) {
		   enthalpyMdl.StateChanged += onEnthplyChng;
		   tci.SetAnalysisID(tct, enthalpyMdl.Id);
		  }
		 }
		}
		else if (viewSett != null) {
		 // A stored view is reused only if the tab's document still holds it. Otherwise it is
		 // cleared and the method runs again, which then creates a new graph.
		 if (ttab != null && ((IViewableDoc)ttab.Doc).Views.Contains(viewSett))
		  ((IViewableDoc)ttab.Doc).ActiveView = viewSett;
		 else {
		  tci.SetViewSettings(tct, null);
		  showExperiment(tci, tct);
		 }
		}
	 }
	}

	private void onEnthplyChng(object sender, AnalysisModelStateChangedEventArgs e) {
	 tempCalItem tci;
	 if (findEnthalpyUpdate(e.Model, out tci)) {
		// A matching peak integration feeds its result into the item, then the averages, results
		// and grid are all rebuilt.
		tci.FetchAnalysis(e.Model as PeakIntegrationModel);
		vs.BuildAverageSet();
		vs.UpdateResults();
		Fill();
	 }
	}

	private bool findEnthalpyUpdate(AnalysisModel model, out tempCalItem tciMatch) {
	 tciMatch = null;
	 Guid mdlId = model.Id;
	 PeakIntegrationModel pim = model as PeakIntegrationModel;
	 // Only peak integration models are tracked.
	 if (pim == null) return false;
	 //search the temp calibration for a matching analysis
	 foreach (tempCalItem tci in vs.CalSet) {
		//all three analyses are on the same view so we need to compare
		for (int j = 1; j < 4; j++) {
		 // Compares against the analysis ids stored for the types cast from 1, 2 and 3. The break
		 // only leaves the inner loop, so if several items match, the last one wins.
		 if (mdlId == tci.GetAnalysisID((TempCalType)j)) {
			tciMatch = tci;
			break;
		 }
		}
	 }

	 return tciMatch != null;
	}

	private void onRowStateChng(object sender, DataGridViewRowStateChangedEventArgs e) {
	 if (!fillFlag) setDeleteBtn();
	}

	private void setDeleteBtn() {
	 int rowCnt = dataGridView1.RowCount;
	 bool delEn = false;
	 // Delete is enabled only in detail view, and only while at least one selected row belongs to
	 // a custom item.
	 if (!vs.ShowAvg) {
		for (int rowInd = 0; rowInd < rowCnt; rowInd++) {
		 DataGridViewRow r = dataGridView1.Rows[rowInd];
		 if (r.Selected) {
		 int exp = expIdFromTag(r);
		  tempCalItem tci = vs.CalSet[exp];
		  if (tci.IsCustom) {
			delEn = true;
			break;
		  }
		 }
		}
	 }
	 deleteBtn.Enabled = delEn;
	}

	private void onDeleteRecord(object sender, EventArgs e) {
	 int rowCnt = dataGridView1.RowCount;
	 if (!vs.ShowAvg) {
		for (int rowInd = 0; rowInd < rowCnt; rowInd++) {
		 DataGridViewRow r = dataGridView1.Rows[rowInd];
		 if (r.Selected) {
		 int exp = expIdFromTag(r);
		  tempCalItem tci = vs.CalSet[exp];
		  // Only custom items are marked; UnFill then rebuilds the averages and results before the
		  // grid is filled again.
		  if (tci.IsCustom)
		   tci.MarkForDelete = true;
		 }
		}
	 }
	 UnFill();
	 Fill();
	}

	public override string ToString() {
	 string prtStr = "";
	 for (int rowInd = 0; rowInd < dataGridView1.Rows.Count; rowInd++) {
		DataGridViewRow row = dataGridView1.Rows[rowInd];
		prtStr += string.Format(CalroVex.ThermalResources.Properties.Resources.TableRowDescriptorForPrint + "\n", rowInd + 1);
		// Each row is printed as a numbered heading, then header : value lines for every column
		// except the last (the button column).
		for (int ic = 0; ic < dataGridView1.ColumnCount - 1; ic++) {
		 prtStr += dataGridView1.Columns[ic].HeaderText + " : ";
		 var o = row.Cells[ic].FormattedValue;
		 if (o != null) {
		  prtStr += (o != null ? o.ToString() : null) + "\n";
		 }
		}
		prtStr += "\n";
	 }
	 return prtStr;
	}
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing) {
	 if (disposing && (components != null)) {
		components.Dispose();
	 }
	 base.Dispose(disposing);
	}

	#region Component Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
	 System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TempCalSetPanel));
	 this.dataGridView1 = new System.Windows.Forms.DataGridView();
	 this.StdCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
	 this.hfType = new System.Windows.Forms.DataGridViewTextBoxColumn();
	 this.tmTheoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
	 this.tmMeasCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
	 this.tOffCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
	 this.tempChk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
	 this.hfTheoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
	 this.hfMeasCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
	 this.kcellCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
	 this.kCellCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
	 this.viewBtn = new System.Windows.Forms.DataGridViewButtonColumn();
	 this.topPanel = new System.Windows.Forms.Panel();
	 this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
	 this.summaryRadio = new System.Windows.Forms.RadioButton();
	 this.detailsRadio = new System.Windows.Forms.RadioButton();
	 this.appendBtn = new System.Windows.Forms.Button();
	 this.deleteBtn = new System.Windows.Forms.Button();
	 ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
	 this.topPanel.SuspendLayout();
	 this.flowLayoutPanel1.SuspendLayout();
	 this.SuspendLayout();
	 // 
	 // dataGridView1
	 // 
	 this.dataGridView1.AllowUserToAddRows = false;
	 this.dataGridView1.AllowUserToDeleteRows = false;
	 this.dataGridView1.AllowUserToResizeRows = false;
	 resources.ApplyResources(this.dataGridView1, "dataGridView1");
	 this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
	 this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
	 this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
	 this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
	 this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StdCol,
            this.hfType,
            this.tmTheoCol,
            this.tmMeasCol,
            this.tOffCol,
            this.tempChk,
            this.hfTheoCol,
            this.hfMeasCol,
            this.kcellCol,
            this.kCellCheck,
            this.viewBtn});
	 this.dataGridView1.Name = "dataGridView1";
	 this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
	 this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.onCellClick);
	 this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.onCellEndEdit);
	 this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.onCellPainting);
	 this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.onDataError);
	 this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.onEditingControlShowing);
	 this.dataGridView1.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.onRowStateChng);
	 // 
	 // StdCol
	 // 
	 this.StdCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.StdCol, "StdCol");
	 this.StdCol.Name = "StdCol";
	 this.StdCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
	 // 
	 // hfType
	 // 
	 this.hfType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.hfType, "hfType");
	 this.hfType.Name = "hfType";
	 this.hfType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
	 this.hfType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
	 // 
	 // tmTheoCol
	 // 
	 this.tmTheoCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.tmTheoCol, "tmTheoCol");
	 this.tmTheoCol.Name = "tmTheoCol";
	 this.tmTheoCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
	 this.tmTheoCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
	 // 
	 // tmMeasCol
	 // 
	 this.tmMeasCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.tmMeasCol, "tmMeasCol");
	 this.tmMeasCol.Name = "tmMeasCol";
	 this.tmMeasCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
	 this.tmMeasCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
	 // 
	 // tOffCol
	 // 
	 this.tOffCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.tOffCol, "tOffCol");
	 this.tOffCol.Name = "tOffCol";
	 this.tOffCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
	 this.tOffCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
	 // 
	 // tempChk
	 // 
	 this.tempChk.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.tempChk, "tempChk");
	 this.tempChk.Name = "tempChk";
	 // 
	 // hfTheoCol
	 // 
	 this.hfTheoCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.hfTheoCol, "hfTheoCol");
	 this.hfTheoCol.Name = "hfTheoCol";
	 this.hfTheoCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
	 this.hfTheoCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
	 // 
	 // hfMeasCol
	 // 
	 this.hfMeasCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.hfMeasCol, "hfMeasCol");
	 this.hfMeasCol.Name = "hfMeasCol";
	 this.hfMeasCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
	 this.hfMeasCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
	 // 
	 // kcellCol
	 // 
	 this.kcellCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.kcellCol, "kcellCol");
	 this.kcellCol.Name = "kcellCol";
	 this.kcellCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
	 this.kcellCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
	 // 
	 // kCellCheck
	 // 
	 this.kCellCheck.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.kCellCheck, "kCellCheck");
	 this.kCellCheck.Name = "kCellCheck";
	 this.kCellCheck.Resizable = System.Windows.Forms.DataGridViewTriState.False;
	 // 
	 // viewBtn
	 // 
	 this.viewBtn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
	 resources.ApplyResources(this.viewBtn, "viewBtn");
	 this.viewBtn.Name = "viewBtn";
	 this.viewBtn.Text = "";
	 // 
	 // topPanel
	 // 
	 resources.ApplyResources(this.topPanel, "topPanel");
	 this.topPanel.Controls.Add(this.flowLayoutPanel1);
	 this.topPanel.Name = "topPanel";
	 // 
	 // flowLayoutPanel1
	 // 
	 resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
	 this.flowLayoutPanel1.Controls.Add(this.summaryRadio);
	 this.flowLayoutPanel1.Controls.Add(this.detailsRadio);
	 this.flowLayoutPanel1.Controls.Add(this.appendBtn);
	 this.flowLayoutPanel1.Controls.Add(this.deleteBtn);
	 this.flowLayoutPanel1.Name = "flowLayoutPanel1";
	 // 
	 // summaryRadio
	 // 
	 resources.ApplyResources(this.summaryRadio, "summaryRadio");
	 this.summaryRadio.Checked = true;
	 this.summaryRadio.Name = "summaryRadio";
	 this.summaryRadio.TabStop = true;
	 this.summaryRadio.UseVisualStyleBackColor = true;
	 this.summaryRadio.CheckedChanged += new System.EventHandler(this.onViewToggle);
	 // 
	 // detailsRadio
	 // 
	 resources.ApplyResources(this.detailsRadio, "detailsRadio");
	 this.detailsRadio.Name = "detailsRadio";
	 this.detailsRadio.UseVisualStyleBackColor = true;
	 // 
	 // appendBtn
	 // 
	 resources.ApplyResources(this.appendBtn, "appendBtn");
	 this.appendBtn.Name = "appendBtn";
	 this.appendBtn.UseVisualStyleBackColor = true;
	 this.appendBtn.Click += new System.EventHandler(this.onAddRecord);
	 // 
	 // deleteBtn
	 // 
	 resources.ApplyResources(this.deleteBtn, "deleteBtn");
	 this.deleteBtn.Name = "deleteBtn";
	 this.deleteBtn.UseVisualStyleBackColor = true;
	 this.deleteBtn.Click += new System.EventHandler(this.onDeleteRecord);
	 // 
	 // TempCalSetPanel
	 // 
	 resources.ApplyResources(this, "$this");
	 this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	 this.Controls.Add(this.dataGridView1);
	 this.Controls.Add(this.topPanel);
	 this.Name = "TempCalSetPanel";
	 ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
	 this.topPanel.ResumeLayout(false);
	 this.topPanel.PerformLayout();
	 this.flowLayoutPanel1.ResumeLayout(false);
	 this.flowLayoutPanel1.PerformLayout();
	 this.ResumeLayout(false);
	 this.PerformLayout();

	}

	#endregion
 }

}
