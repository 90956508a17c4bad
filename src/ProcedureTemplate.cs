/*
 * Hosts a form for editing and running a DSC calibration procedure. The procedure object is
 * reached only by field and property names through iiAccessor, and its stored XML layouts become
 * named C_ and L_ controls on pnlTest and pnlSampleInfo. For Temperature and KCell types, two
 * material grids bound to BindingLists of CalLimit hold one row per experiment, and the selected
 * row is mirrored into single-value method controls. The run, queue and design-view buttons build
 * procedures through CreatCalibrationProcedure before handing them on. The constructor stores the
 * procedure and the Load handler fills the controls, so the many lookups by control name assume a
 * loaded layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.PublicInterfaces.Utils;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalInstruments.NGDSC.Calibrations;
using CalroVex.ThermalResources.Properties;
using CalroVex.UIComponents;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGDSC
{
	/// <summary>
	/// A class that represents template window.
	/// </summary>
	public sealed partial class ProcedureTemplate : Form
	{
		#region Data Members

		/// <summary>
		/// Holds a reference to an instance of <see cref="TAMethodSourceForm"/>
		/// </summary>
		internal TAMethodSourceForm segmentSourceForm;

		/// <summary>
		/// Holds a reference to an instance of a procedure
		/// </summary>
		private object _procedure;

		/// <summary>
		/// Holds a reference to the template filename.
		/// </summary>
		private string _templateFileName = null;

		/// <summary>
		/// Holds the control that hosts this window, if any.
		/// </summary>
		private readonly Control _container;

		/// <summary>
		/// Holds the calibration type of this template.
		/// </summary>
		[Localizable(false)]
		public readonly string calType;

		/// <summary>
		/// Holds a flag that tells if a mouse button is pressed or not
		/// </summary>
		private bool _mouseDown = false;

		/// <summary>
		/// Holds the location of the mouse point at the time it was Down
		/// </summary>
		private Point _ptMouseDragAt;

		/// <summary>
		/// Holds a reference to the parent control of this control
		/// </summary>
		private Control _curControl = null;

		/// <summary>
		/// Holds a reference to an instance of <see cref="ReferencePanForm"/>
		/// </summary>
		private ReferencePanForm _refPaneForm;

		/// <summary>
		/// Holds the name of the currently selected <see cref="DataGridView"/>.
		/// </summary>
		private string _selectedDataGridName;

		/// <summary>
		/// Holds the connected DSC instrument.
		/// </summary>
		private readonly DSCInstrument _dscInstrument;

		/// <summary>
		/// Holds the list view used for editing method segments.
		/// </summary>
		private TAMethodEditListView methodEditListView;

		/// <summary>
		/// Holds the rows of the first material grid.
		/// </summary>
		public BindingList<CalLimit> tempCalLimits = new BindingList<CalLimit>();

		/// <summary>
		/// Holds the rows of the second material grid.
		/// </summary>
		public BindingList<CalLimit> tempCalLimits2 = new BindingList<CalLimit>();

		/// <summary>
		/// Holds the index of currently selected row in DataGridView one.
		/// </summary>
		private int _grid1RowSelectedIndex = -1;

		/// <summary>
		/// Holds the index of currently selected row in DataGridView two.
		/// </summary>
		private int _grid2RowSelectedIndex = -1;

        public string ResolvedFileName {get; set;}

        /// <summary>
        ///		Gets or sets the row index of the DataGrid last selected.
        /// </summary>
        [Localizable(false)]
		public int GridRowSelectedIndex
		{
			// Returns only the first grid's stored row index, whichever grid is currently
			// selected.
			get
			{
				return _grid1RowSelectedIndex;
			}
			// Stores the index. If the selected grid is present in pnlTest, it then copies that
			// grid row's lower and upper limits into the method controls C_1_0 and C_3_1 and shows
			// the row material's display name in C_SampleInfo_Name.
			set
			{
				// Only the selected grid's row index takes the value; while no grid is selected,
				// both do.
				if (_selectedDataGridName != "C_DataGrid2") _grid1RowSelectedIndex = value;
				// For example, with C_DataGrid selected and value 2, only _grid1RowSelectedIndex
				// becomes 2. With no grid selected, as right after loading, both indexes become 2.
				if (_selectedDataGridName != "C_DataGrid") _grid2RowSelectedIndex = value;

				// IndexOfKey gives -1 when _selectedDataGridName is null or names no child of
				// pnlTest, so with no selected grid only the stored indexes change.
				int index = pnlTest.Controls.IndexOfKey(_selectedDataGridName);
				if (index < 0)
				    return;

				DataGridView dataGridView = pnlTest.Controls[index] as DataGridView;

				//lower limit
				index = pnlTest.Controls.IndexOfKey("C_1_0");
				Control lowerLimitControl = pnlTest.Controls[index];

				if (dataGridView != null)
				{
				    int currentRow;
					if (dataGridView.Name == "C_DataGrid")
						currentRow = _grid1RowSelectedIndex;
					else
						currentRow = _grid2RowSelectedIndex;

					// The text is taken straight from the cell; clamping of out-of-range limits
					// happens in SetLowerLimit and SetUpperLimit, not here.
					lowerLimitControl.Text = Convert.ToString(dataGridView.Rows[currentRow].Cells["LowerLimit"].Value);
					// Each Focus call moves focus off the previously focused control, which is
					// when WinForms raises Validating and Validated on it. Any validation handlers
					// those controls carry therefore run on the new text before focus ends on the
					// grid.
					lowerLimitControl.Focus();

					//upperlimit
					index = pnlTest.Controls.IndexOfKey("C_3_1");
					var upperLimitControl = pnlTest.Controls[index];

					upperLimitControl.Text = Convert.ToString(dataGridView.Rows[currentRow].Cells["UpperLimit"].Value);
					upperLimitControl.Focus();
					
					// MaterialNamesIDs maps the row's ReferenceMaterial key to its display name; a
					// key missing from the dictionary makes the indexer throw
					// KeyNotFoundException.
					C_SampleInfo_Name.Text = _selectedDataGridName == "C_DataGrid" ? _dscInstrument.Standards.MaterialNamesIDs[tempCalLimits[_grid1RowSelectedIndex].ReferenceMaterial] : _dscInstrument.Standards.MaterialNamesIDs[tempCalLimits2[_grid2RowSelectedIndex].ReferenceMaterial];
					C_SampleInfo_Name.Focus();
					dataGridView.Focus();
				}
			}
		}

		/// <summary>
		/// Gets the underlying data object of this window
		/// </summary>
		public object Procedure
		{
			get { return _procedure; }
			// Null, or an object equal to the current procedure, is ignored.
			private set
			{

				if (value == null || value.Equals(_procedure))
					return;

				// The form keeps a new instance of the same runtime type, created through its
				// (bool, object) constructor with true and the incoming value, not the caller's
				// object itself.
				_procedure = Activator.CreateInstance(value.GetType(), new object[] { true, value });

				// Before the form is visible, ProcedureTemplate_Load performs the display update
				// instead.
				if (Visible)
					UpdateProcedureDisplay();
			}
		}

		/// <summary>
		/// Test, Segments, SampleInfo and TestInfo read fields by name through iiAccessor along the
		/// chain Procedure, Test, Segments. Each yields null when the object above it is null.
		/// </summary>
		public object Test
		{
			get { return Procedure == null ? null : iiAccessor.GetObjectField("Test", Procedure); }
		}

		public object Segments
		{
			get { return Test == null ? null : iiAccessor.GetObjectField("Segments", Test); }
		}

		public object SampleInfo
		{
			get { return Procedure == null ? null : iiAccessor.GetObjectField("SampleInfo", Procedure); }
		}

		public object TestInfo
		{
			get { return Procedure == null ? null : iiAccessor.GetObjectField("TestInfo", Procedure); }
		}

		public string TemplateType
		{
			get
			{
				if (TestInfo == null) return "";
				// Reads the _InstrumentMode property; the as cast gives null if the value is not a
				// string.
				return iiAccessor.GetObjectProperty("_InstrumentMode", TestInfo) as string;
			}
		}

		/// <summary>
		/// Reads the _TestType property. The rest of the class compares it with type keys such as
		/// DSC.CalibrationTypes.Temperature, and opening a template file sets it to that file's
		/// name without extension.
		/// </summary>
		[Localizable(false)]
		public string TemplateName
		{
			get
			{
				if (TestInfo == null) return "";

				return iiAccessor.GetObjectProperty("_TestType", TestInfo) as string;
			}
		}

		public string XmlMethodTemplateLayout
		{
			get
			{
				// Layout is a TAStringSet wrapper whose value is the XML list of ControlObj
				// describing the method panel's controls. The setter replaces the wrapper with a
				// new one.
				TAStringSet layout = iiAccessor.GetObjectField("Layout", Test) as TAStringSet;
				return layout == null ? null : layout.value;
			}
			set
			{
				iiAccessor.SetObjectField("Layout", Test, new object[] { new TAStringSet(value) });
			}
		}

		public string XmlSampleTemplateLayout
		{
			get
			{
				// Same as XmlMethodTemplateLayout, but on the SampleInfo object that backs
				// pnlSampleInfo.
				TAStringSet layout = iiAccessor.GetObjectField("Layout", SampleInfo) as TAStringSet;
				return layout == null ? null : layout.value;
			}
			set
			{
				iiAccessor.SetObjectField("Layout", SampleInfo, new object[] { new TAStringSet(value) });
			}
		}

		public TAListSet<string> SignalList
		{
			get
			{
				// With no TestInfo an empty set is returned rather than null.
				if (TestInfo == null) return new TAListSet<string>();
				return iiAccessor.GetObjectField("SignalList", TestInfo) as TAListSet<string>;
			}
		}

		/// <summary>
		/// Each get deserializes a new list from the stored XML. Edits to the returned objects
		/// therefore change nothing until a list is assigned back through the setter, as
		/// SetControlObject does.
		/// </summary>
		public List<ControlObj> MethodControlObjs
		{
			get
			{
				MemoryStream memoryStream;
				try
				{
					// With no layout the XML string is null and GetBytes throws
					// ArgumentNullException. That exception, or a NullReferenceException raised
					// while getting the layout, yields null instead of a list.
					memoryStream = new MemoryStream(new UTF8Encoding().GetBytes(XmlMethodTemplateLayout));
				}
				catch (Exception ex) when (ex is NullReferenceException || ex is ArgumentNullException)
				{
					return null;
				}
				XmlSerializer deserializer = new XmlSerializer(typeof(List<ControlObj>));
				XmlTextReader reader = new XmlTextReader(memoryStream);
				// With DTD processing prohibited, a layout containing a DTD makes the reader throw
				// rather than parse it.
				reader.DtdProcessing = DtdProcessing.Prohibit;
				List<ControlObj> controlObjs = deserializer.Deserialize(reader) as List<ControlObj>;
				reader.Close();
				memoryStream.Close();
				return controlObjs;
			}
			set
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<ControlObj>));
				MemoryStream ms = new MemoryStream();
				XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);

				xmlSerializer.Serialize(writer, value);
				// Closing the writer flushes its buffered output into the stream; without that,
				// ToArray on the next line could miss the tail of the XML.
				writer.Close();
				XmlMethodTemplateLayout = new UTF8Encoding().GetString(ms.ToArray());
				ms.Close();
			}

		}

		public List<ControlObj> SampleControlObjs
		{
			get
			{
				XmlSerializer deserializer = new XmlSerializer(typeof(List<ControlObj>));
				// There is no null guard here, unlike MethodControlObjs: a null sample layout
				// makes GetBytes throw ArgumentNullException to the caller.
				MemoryStream ms = new MemoryStream(new UTF8Encoding().GetBytes(XmlSampleTemplateLayout));
				XmlTextReader reader = new XmlTextReader(ms);
				reader.DtdProcessing = DtdProcessing.Prohibit;
				List<ControlObj> controlObjs = deserializer.Deserialize(reader) as List<ControlObj>;
				reader.Close();
				ms.Close();
				return controlObjs;
			}
			set
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<ControlObj>));
				MemoryStream ms = new MemoryStream();
				XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);

				xmlSerializer.Serialize(writer, value);
                writer.Close();
				XmlSampleTemplateLayout = new UTF8Encoding().GetString(ms.ToArray());
                ms.Close();
			}
		}

		/// <summary>
		/// Gates layout editing. OnControlMouseDown arms dragging only when this is true, and
		/// OnControlMouseEnter shows the size grip according to it. OnSaveTemplate resets it to
		/// false.
		/// </summary>
		public bool Editing { get; set; }

		public ErrorProvider ErrorProvider
		{
			get { return errorProvider1; }
		}

		#endregion

		#region Constants
		/// <summary>
		/// Holds the instrument type used in the InstType section when written to the XML file.
		/// </summary>
		public const string InstType = "NGDSC";
		#endregion

		#region Constructors

		/// <summary>
		/// Builds the form and picks up the DSC instrument from the application. It then either
		/// embeds itself in container as a borderless child or stays a sizable top-level window. A
		/// null procedureIn leaves no procedure, so the later display update does nothing.
		/// </summary>
		public ProcedureTemplate(object procedureIn, [Localizable(false)] string calType, Control container)
		{
			InitializeComponent();
            // Removes every item the designer added to pnlTest's context menu.
            contextMenu4Controls.Items.Clear();
			methodEditListView = new TAMethodEditListView();
			this.calType = calType;
			_container = container;

			// If the application does not implement IHasInstrument, or its instrument is not a
			// DSCInstrument, _dscInstrument stays null.
			IHasInstrument hasInstrument = CalroVex.Utils.MainApp.App as IHasInstrument;
			if (hasInstrument != null)
			{
				_dscInstrument = hasInstrument.Instrument as DSCInstrument;
			}
                
			//"Fill" in Dataview according to calType
			int index = pnlTest.Controls.IndexOfKey("C_DataGrid");
			// InitialDataGridView runs here only if pnlTest already holds a C_DataGrid. Otherwise
			// the heat-capacity types load their standards into cmbStandards.
			if (index >= 0)
			{
				DataGridView dataGridView = pnlTest.Controls[index] as DataGridView;
				InitialDataGridView(dataGridView);
			}
			else if (calType == "DSC.CalibrationTypes.StdHeatCapacity" || calType == "DSC.ModulatedTypes.RevHeatCapacity")
			{
				_dscInstrument.HeatCapacityStandards.FillStandardsComboBox(cmbStandards);
			}

		    // For TZero the reference size box is read-only;
		    // SampleInfo_ReferencePanNumber_SelectionChangeCommitted fills it from the reference
		    // pan data.
		    if (calType == "DSC.CalibrationTypes.TZero")
                SampleInfo_ReferenceSize.ReadOnly = true;

			// if in window.
			if (container != null)
			{
				// A form must stop being top-level before it can be added to another control's
				// Controls collection; WinForms throws ArgumentException otherwise.
				SetTopLevel(false);
				container.Controls.Add(this);
				FormBorderStyle = FormBorderStyle.None;
				// Docking is cleared so the container can be sized to the form's designed Height;
				// after that, the form fills the container.
				Dock = DockStyle.None;
				container.Height = Height;
				Dock = DockStyle.Fill;
			}
			else
			{
				FormBorderStyle = FormBorderStyle.Sizable;
			}
			if(procedureIn!=null)
				Procedure = procedureIn;

			// Heat-capacity types pick their standard through cmbStandards, so it is made visible
			// for them.
			if (calType == "DSC.CalibrationTypes.StdHeatCapacity" || calType == "DSC.ModulatedTypes.RevHeatCapacity")
				cmbStandards.Visible = true;
		}


		#endregion

		#region UI Event Handlers

		/// <summary>
		/// Lets the user pick a .tmp file, then clears the method segment list and every C_ or L_
		/// control from pnlTest before loading the file as the procedure. A failure while loading
		/// is reported through MainAppNotify without a dialog, and whatever was cleared stays
		/// cleared.
		/// </summary>
		private void openTemplateFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog
			{
				Filter = Resources.TemplateFileFilterString,
				DefaultExt = "tmp",
				FileName = "*.tmp",
				Title = Resources.PleaseSelectProcedureFile
			};

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				try
				{
					methodEditListView.Items.Clear();
					clearEditSpaceToolStripMenuItem_Click(null, EventArgs.Empty);
					// The Procedure setter keeps its own new instance and, when the form is
					// visible, rebuilds all controls from it.
					Procedure = iiAccessor.OpenTemplateFile(dlg.FileName);
					txTemplateName.Text = Path.GetFileNameWithoutExtension(dlg.FileName);
					// The file name becomes _TestType, so TemplateName and every type check follow
					// the name. For example, opening DSC.CalibrationTypes.KCell.tmp gives
					// TemplateName DSC.CalibrationTypes.KCell.
					iiAccessor.SetObjectProperty("_TestType", TestInfo, new object[] { txTemplateName.Text });
					// Remembered so that OnSaveLayout and OnSaveTemplate default to this file.
					_templateFileName = dlg.FileName;
				}
				catch (Exception ex)
				{
					MainAppNotify.NotifyNoDialog(NotificationLevel.Error, 0x9C7, Resources.FailedToLoadTemplate, ex, false);
				}
			}
		}

		private void OnEditTemplate(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// handle saving layout.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSaveLayout(object sender, EventArgs e)
		{
		    // With no file yet but a template name, the path is built from the first selected
		    // instrument mode. It is GetTemplateFilePathByModeId for that mode and en-US, then a
		    // backslash, the name and .Tmp. The property pattern requires selections to be
		    // non-null.
		    if (String.IsNullOrEmpty(_templateFileName) && !string.IsNullOrEmpty(TemplateName))
		    {
		        if (iiAccessor.GetObjectField("InstrumentMode", TestInfo) is TAListSet<string> { selections: {} } instrumentModes && instrumentModes.selections.Length > 0)
		        {
		            var instrumentMode = instrumentModes.items[instrumentModes.selections[0]];
		            _templateFileName = iiAccessor.GetTemplateFilePathByModeId(instrumentMode, "en-US") + @"\" + TemplateName + ".Tmp";
		        }
		    }
			// File.Exists is false for a null or empty path as well as for a missing file, so
			// nothing is saved in those cases.
			if (!File.Exists(_templateFileName))
				return;

			// The file is reread from disk and only the two panel layouts are written into that
			// copy. Values held in the form's own procedure are not saved by this handler.
			object procedure = iiAccessor.OpenTemplateFile(_templateFileName);

			if (procedure == null)
				return;

			var test = iiAccessor.GetObjectField("Test", procedure);
			// A file whose procedure has no Test is left untouched; a missing SampleInfo only
			// skips the sample layout.
			if (test == null) { return; }
			TAMethodHelper.SaveControlLayout(pnlTest, test, toolTip1, out _);

			var sampleInfo = iiAccessor.GetObjectField("SampleInfo", procedure);
			if (sampleInfo != null)
			{
				TAMethodHelper.SaveControlLayout(pnlSampleInfo, sampleInfo, toolTip1, out _);
			}

			iiAccessor.SaveProcedureToXmlDoc(_templateFileName, procedure, InstType);
		}

		/// <summary>
		/// Ends editing: shrinks the form back to the template panel, stores both panel layouts
		/// into the form's procedure, and asks where to save it.
		/// </summary>
		private void OnSaveTemplate(object sender, EventArgs e)
		{
			btnEndEdit.Visible = false;
			// The frame width is Width minus ClientSize.Width. With Width 900, ClientSize 884 and
			// pnlTemplate 600, the form becomes 616 wide, and the editing panel then collapses to
			// zero width.
			Width = pnlTemplate.Width + (Width - ClientSize.Width);
			pnlEdting.Width = 0;

			// Layouts are stored before the dialog opens, so they reach _procedure even when the
			// user cancels.
			TAMethodHelper.SaveControlLayout(pnlTest, Test, toolTip1, out _);
			TAMethodHelper.SaveControlLayout(pnlSampleInfo, SampleInfo, toolTip1, out _);
			SaveFileDialog dlg = new SaveFileDialog
			{
				Filter = Resources.ProcedureFileFilterString,
				DefaultExt = "tmp",
				InitialDirectory = Path.GetDirectoryName(_templateFileName),
				FileName = System.IO.Path.GetFileName(_templateFileName),
				Title = Resources.PleaseEnterProcedureFileName,
				CheckFileExists = false
			};

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string fileName = dlg.FileName;
				// EndsWith is case-sensitive here. A name ending in .tmp is saved as a template,
				// while .TMP or any other ending takes the procedure branch.
				if (dlg.FileName.EndsWith(".tmp"))
                    iiAccessor.SaveProcedureToXmlDoc(fileName, _procedure, InstType);
				else
				{
					//Save as procedure
					iiAccessor instAccessor = iiAccessor.GetInstAccessor(null) ?? iiAccessor.GetDesignAccessor(null);
					// The saved object is the one CreateProcedureInfoObject builds from
					// _procedure, not _procedure itself.
					object procedureInfo = iiAccessor.CreateProcedureInfoObject(_procedure, true, instAccessor);
					iiAccessor.SaveProcedureToXmlDoc(fileName, procedureInfo, InstType);
				}
			}
			// Editing is switched off whatever the dialog result.
			Editing = false;
		}

		/// <summary>
		/// Shows the saved-signal picker filled from SignalList; the dialog result is not read
		/// back.
		/// </summary>
		private void btnSelectSavedSignals_Click(object sender, EventArgs e)
		{
			SelectSignalForm dialog = new SelectSignalForm(null, null);
			dialog.FillSignalList(SignalList);
			dialog.ShowDialog();
		}

		/// <summary>
		/// Fills every control from the procedure first, since the sizes below depend on the panels
		/// that update lays out.
		/// </summary>
		private void ProcedureTemplate_Load(object sender, EventArgs e)
		{
			UpdateProcedureDisplay();

			Width = pnlTemplate.Width + (Width - ClientSize.Width);
			pnlEdting.Width = 0;
			// Example: pnlSampleInfo 120, pnlTest 400 and a frame height of 39 give a form height
			// of 120 + 400 + 39 + 26 = 585.
			Height = pnlSampleInfo.Height + pnlTest.Height + (Height - ClientSize.Height) + 26;
			// Runs after the display update because it reads the reference pan number and pan type
			// texts that update fills in.
			SetRefPanInfoText();
		}

		/// <summary>
		/// Builds the calibration procedures and sends them to the running queue. If the instrument
		/// accessor is online, idle and holds at least one procedure GUID, the first GUID is
		/// scheduled and the run sequence started.
		/// </summary>
		private void btnRunCalibration_Click(object sender, EventArgs e)
		{
			List<object> procedures = CreatCalibrationProcedure();
			// With nothing built, or when sending fails below, the form stays open. Otherwise it
			// closes whether or not a run was started.
			if (procedures == null || 0 == procedures.Count)
				return;

			if (!iiAccessor.SendProceduresToRunningQueue(procedures, false))
				return;

			var accessor = iiAccessor.GetInstAccessor(null);
			if (accessor != null && !accessor.Startup.InstOffline && accessor.procedureGUIDs.Length > 0 &&
				accessor.Startup.InstrumentState == ProcedureState.Idle)
			{
				accessor.SetScheduledProcedure(accessor.procedureGUIDs[0]);

				accessor.StartRunSequence(accessor.Startup);
				TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationStartTitle,
					Resources.CalitionStartedMessage,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			Close();
		}

		/// <summary>
		/// Sends the built procedures to the running queue and offers to open the last one in the
		/// experiment view.
		/// </summary>
		private void btnSendToRunningQueue_Click(object sender, EventArgs e)
		{
			List<object> procedures = CreatCalibrationProcedure();
			if (procedures == null || 0 == procedures.Count)
				return;

			if (iiAccessor.SendProceduresToRunningQueue(procedures, true))
			{
				int length = procedures.Count;

				// The resource holds a singular and a plural format separated by '|'. One
				// procedure picks the first part; three pick the second, with 3 filled into {0}.
				string[] titleStrings = Resources.CalibrationSentToRunningQueueFormat.Split('|');
				if (DialogResult.Yes == TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationGeneratedTitle,
						string.Format(length == 1 ? titleStrings[0] : titleStrings[1], length), MessageBoxButtons.YesNo,
						MessageBoxIcon.Information))
				{
					//Go to browser
					var instAccessor = iiAccessor.GetInstAccessor(null);
					// The last procedure GUID held by the instrument accessor is taken as the one
					// just added.
					iiAccessor.GotoProcedureInExperimentView(instAccessor.SelectedSequenceGuid, instAccessor.procedureGUIDs[instAccessor.procedureGUIDs.Length - 1], instAccessor);
				}
			}
			// Once procedures were built, the form closes after the send attempt, whether it
			// succeeded or not.
			Close();
		}


		/// <summary>
		/// Same flow as the running-queue button, but adds the procedures under the design
		/// accessor's selected sequence through SendToDesignView.
		/// </summary>
		private void btnSendToDesignView_Click(object sender, EventArgs e)
		{
			List<object> procedures = CreatCalibrationProcedure();

			if (procedures == null || 0 == procedures.Count)
				return;

			if (SendToDesignView(procedures))
			{
				int length = procedures.Count;
				string[] titleStrings = Resources.CalibrationSentToDesignViewFormat.Split('|');
				if (DialogResult.Yes == TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationGeneratedTitle,
						string.Format(length == 1 ? titleStrings[0] : titleStrings[1], length), MessageBoxButtons.YesNo,
						MessageBoxIcon.Information))
				{
					//Go to browser
					var designAccessor = iiAccessor.GetDesignAccessor(null);
					iiAccessor.GotoProcedureInExperimentView(designAccessor.SelectedSequenceGuid, designAccessor.procedureGUIDs[designAccessor.procedureGUIDs.Length - 1], designAccessor);
				}
			}

			Close();

		}

		/// <summary>
		/// Closes any open reference pan popup together with the form and drops the procedure
		/// reference.
		/// </summary>
		private void ProcedureTemplate_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_refPaneForm != null)
				_refPaneForm.Close();

			_procedure = null;
		}

		#endregion

		private void TestInfo_TestType_TextChanged(object sender, EventArgs e) { }

		private void TestInfo_InstrumentMode_SelectedIndexChanged(object sender, EventArgs e) { }

		private void TestInfo_TestType_SelectedIndexChanged_1(object sender, EventArgs e) { }

		#region Dynamic Calibration
				
		/// <summary>
		/// Click handler of a layout button named C_AddMaterial, bound in BindSizeingMoveEvents.
		/// Adding a default CalLimit to the bound list makes the grid show a new row. Only the grid
		/// height is refitted, not the rest of the layout.
		/// </summary>
		[Localizable(false)]
		private void addToolStripMenuItem_Click(object sender, EventArgs e)
		{
		    if (pnlTest.Controls["C_DataGrid"] == null) return;
		    tempCalLimits.Add(new CalLimit("Trios.DSC.Standard.Indium", 10));
		    SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);
        }

		/// <summary>
		/// Shared by C_AddExperiment and C_AddExperiment2; the button name picks which list gets
		/// the default row. The layout is redone because controls under the grids are placed from
		/// each grid's bottom edge.
		/// </summary>
		[Localizable(false)]
		private void AddExperimentButtonPress(object sender, EventArgs e)
		{
			if (((Button)sender).Name == "C_AddExperiment")
			{
				tempCalLimits.Add(new CalLimit("Trios.DSC.Standard.Indium", 10));
				SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);
			}
			else
			{
				tempCalLimits2.Add(new CalLimit("Trios.DSC.Standard.Indium", 10));
				SetGridViewHeight(pnlTest.Controls["C_DataGrid2"] as DataGridView);
			}
			UpdateTempCalLayout();
		}

		/// <summary>
		/// Shared by both remove buttons. Removing a row from a grid bound to a BindingList also
		/// removes the matching CalLimit from that list.
		/// </summary>
		private void RemoveExperimentButtonPress(object sender, EventArgs e)
		{
			DataGridView dataGridView; 

			if (((Button)sender).Name == "C_RemoveExperiment")
				dataGridView = pnlTest.Controls["C_DataGrid"] as DataGridView;
			else
				dataGridView = pnlTest.Controls["C_DataGrid2"] as DataGridView;

			if (dataGridView == null) return;
			// Nothing happens without a selected cell; the row removed is the one holding the
			// current cell.
			if (dataGridView.SelectedCells.Count == 0) return;
			int rowIndex = dataGridView.CurrentCell.RowIndex;
			dataGridView.Rows.RemoveAt(rowIndex);

			// When one row or none remains, the remove button hides, so it cannot empty the grid.
			// For example, with two rows, removing one leaves one row and hides the button.
			if (((DataGridView)pnlTest.Controls[dataGridView.Name]).RowCount <= 1)
				pnlTest.Controls[((Button)sender).Name].Hide();

			if (((Button)sender).Name == "C_RemoveExperiment")
				SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);
			else
				SetGridViewHeight(pnlTest.Controls["C_DataGrid2"] as DataGridView);

			UpdateTempCalLayout();

		}

		/// <summary>
		/// Bound to C_RemoveMaterial and works only on the first grid, using the selected row
		/// rather than the current cell. After removing row 2, row 1 is selected; after removing
		/// row 0, no row is selected.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataGridView dataGridView = pnlTest.Controls["C_DataGrid"] as DataGridView;

			if (dataGridView == null) return;
			if (dataGridView.SelectedRows.Count == 0) return;

			int rowIndex = dataGridView.SelectedRows[0].Index;
			dataGridView.Rows.RemoveAt(rowIndex);
			if (rowIndex > 0)
				dataGridView.Rows[rowIndex - 1].Selected = true;

			SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);
			UpdateTempCalLayout();
		}

		/// <summary>
		/// Switches the first grid between calibration and verification. Choosing verify enables
		/// the calibrate checkbox and clears and disables the verify checkbox; choosing calibrate
		/// does the reverse. The second grid can therefore only take the role the first one lacks,
		/// and CalibrateVerifyCheckBoxPress then brings it in line.
		/// </summary>
		[Localizable(false)]
		private void RadioButtonPress(object sender, EventArgs e)
		{
			RadioButton radioButton = pnlTest.Controls["C_VerifyRadio"] as RadioButton;
			// Verify radiobutton clicked
			if (radioButton != null && radioButton.Checked)
			{
				pnlTest.Controls["L_Grid1Label"].Text = Resources.VerificationExperiments;
				pnlTest.Controls["C_CalibrateCheckBox"].Enabled = true;
				pnlTest.Controls["C_VerifyCheckBox"].Enabled = false;
				((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked = false;
				ShowVerCriteria();
			}

			// Calibrate radiobutton clicked
			else
			{
				pnlTest.Controls["L_Grid1Label"].Text = Resources.CalibrationExperiments;
				pnlTest.Controls["C_CalibrateCheckBox"].Enabled = false;
				((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked = false;
				pnlTest.Controls["C_VerifyCheckBox"].Enabled = true;
				HideCriteria();
			}
			CalibrateVerifyCheckBoxPress(null, null);
		}

		/// <summary>
		/// Shows or hides the second grid, its label and its buttons according to the two
		/// checkboxes. C_AddExperiment2 is looked up first because it is not created for KCell
		/// templates.
		/// </summary>
		private void CalibrateVerifyCheckBoxPress(object sender, EventArgs e)
		{
			int index = pnlTest.Controls.IndexOfKey("C_AddExperiment2");

			if (((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked || ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked)
			{
				ShowVerCriteria();
				pnlTest.Controls["L_Grid2Label"].Show();
				pnlTest.Controls["C_DataGrid2"].Show();
				if (index >= 0)
				{
					pnlTest.Controls["C_AddExperiment2"].Show();
				}
				// The second grid is a verification grid when the verify checkbox is checked and a
				// calibration grid otherwise.
				pnlTest.Controls["L_Grid2Label"].Text = ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked ? Resources.VerificationExperiments : Resources.CalibrationExperiments;
				// The remove button appears only with more than one row, matching
				// RemoveExperimentButtonPress.
				if (((DataGridView)pnlTest.Controls["C_DataGrid2"]).RowCount > 1)
					pnlTest.Controls["C_RemoveExperiment2"].Show();
			}
			else
			{
				pnlTest.Controls["L_Grid2Label"].Hide();
				pnlTest.Controls["C_DataGrid2"].Hide();
				if (index >= 0)
				{
					pnlTest.Controls["C_AddExperiment2"].Hide();
				}
				pnlTest.Controls["C_RemoveExperiment2"].Hide();

				// With both checkboxes clear, the criteria stay visible only in verify mode.
				RadioButton radioButton = pnlTest.Controls["C_VerifyRadio"] as RadioButton;
				if (radioButton != null && radioButton.Checked)
					ShowVerCriteria();
				else
					HideCriteria();
			}
		}

		/// <summary>
		/// Mirrors an edited cell into the matching single-value control, chosen by the column's
		/// bound property name. ReferenceMaterial and MeltTemp are read-only columns and have no
		/// branch.
		/// </summary>
		[Localizable(false)]
		private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
		    if (!(sender is DataGridView dataGridView))
			    return;

            if (dataGridView.Columns[e.ColumnIndex].DataPropertyName == "LowerLimit")
				SetLowerLimit(e.RowIndex, dataGridView);
			else if (dataGridView.Columns[e.ColumnIndex].DataPropertyName == "UpperLimit")
				SetUpperLimit(e.RowIndex, dataGridView);
			else if (dataGridView.Columns[e.ColumnIndex].DataPropertyName == "PanNumber")
				SetPanNumber(e.RowIndex, dataGridView);
			else if (dataGridView.Columns[e.ColumnIndex].DataPropertyName == "SampleSize")
				SetSampleSize(e.RowIndex, dataGridView);
			else if (dataGridView.Columns[e.ColumnIndex].DataPropertyName == "PanMass")
				SetPanMass(e.RowIndex, dataGridView);
			
		}

		/// <summary>
		/// The grid name is stored before GridRowSelectedIndex is set, since the setter uses that
		/// name to decide which index to store and which grid to read.
		/// </summary>
		private void C_DataGrid_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridView dataGridView = sender as DataGridView;
			if (dataGridView != null)
			{
				dataGridView.Rows[e.RowIndex].Selected = true;
				_selectedDataGridName = dataGridView.Name;
			}
			GridRowSelectedIndex = e.RowIndex;
		}

		/// <summary>
		/// Validated handler of the ramp rate box C_3_0. It copies the entered rate into every row
		/// of both lists, repaints the grids, and re-clamps the limits of the selected row in the
		/// grid currently selected.
		/// </summary>
		public void RampRateChanged(object sender, EventArgs e)
		{
			// Handling grid 1

			int index = pnlTest.Controls.IndexOfKey("C_DataGrid");
			// Without a first grid, the method returns before the second grid is considered.
			if(index < 0) 
                return;

			DataGridView dataGridView = pnlTest.Controls[index] as DataGridView;
			if (dataGridView != null)
			{
				if (sender is TextBox control)
				{
					// Convert.ToSingle parses with the current culture and throws FormatException
					// for text that is not a number. The loop is bounded by the grid's row count,
					// which for a bound grid equals the list's count.
					float value = Convert.ToSingle(control.Text);
					for (int i = 0; i < dataGridView.Rows.Count; i++)
						tempCalLimits[i].RampRate = value;
				}
				// Refresh repaints the cells so the new CalLimit values show.
				dataGridView.Refresh();
				// Grid 1's selected row is re-clamped unless grid 2 is the selected grid,
				// including when no grid has been chosen yet.
				if (_selectedDataGridName != "C_DataGrid2")
				{
					SetLowerLimit(_grid1RowSelectedIndex, dataGridView);
					SetUpperLimit(_grid1RowSelectedIndex, dataGridView);
				}
			}

			// Handling grid 2
			index = pnlTest.Controls.IndexOfKey("C_DataGrid2");
			if (index < 0) return;

			var dataGridView2 = pnlTest.Controls[index] as DataGridView;
			if (dataGridView2 != null)
			{
				if (sender is TextBox control2)
				{
					float value = Convert.ToSingle(control2.Text);
					for (int i = 0; i < dataGridView2.Rows.Count; i++)
						tempCalLimits2[i].RampRate = value;
				}
				dataGridView2.Refresh();
				if (_selectedDataGridName == "C_DataGrid2")
				{
					SetLowerLimit(_grid2RowSelectedIndex, dataGridView2);
					SetUpperLimit(_grid2RowSelectedIndex, dataGridView2);
				}
			}
		}

		/// <summary>
		/// Handling DataError, even with an empty body, stops DataGridView from showing its default
		/// error dialog when a cell value cannot be converted.
		/// </summary>
		private void _DoNothingOnDataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		/// <summary>
		/// Shared by both standard combos; the combo's name picks the grid it edits. Choosing the
		/// setup entry opens the standards options dialog for the calibration type and resets the
		/// selection to 0. Other choices write the material into the current row or, for
		/// heat-capacity templates, set the sample name and method limits.
		/// </summary>
		private void cmbStandards_SelectionChangeCommitted(object sender, EventArgs e)
		{
		    DataGridView dataGridView = ((ComboBox)sender).Name == "cmbStandards" ? 
                pnlTest.Controls["C_DataGrid"] as DataGridView : pnlTest.Controls["C_DataGrid2"] as DataGridView;

			if (sender is ComboBox box && (0 <= box.SelectedIndex && box.Items[box.SelectedIndex] as string == Resources.SetupStandards))
			{
			    if (calType == "DSC.CalibrationTypes.Temperature" || calType == "DSC.CalibrationTypes.KCell" || calType == "DSC.StandardTypes.VerifyTemp")
			    {
			        iiAccessor.ShowOptionsDialog("OptionDSCStandards");
			        box.SelectedIndex = 0;
			    }
                else if (calType == "DSC.CalibrationTypes.StdHeatCapacity" || calType == "DSC.ModulatedTypes.RevHeatCapacity")
			    {    
                    iiAccessor.ShowOptionsDialog("OptionCpStandards");
                    box.SelectedIndex = 0;   
                }
			}
			else
			{
				// Temp Calibration
				if (dataGridView != null)
				{
					int currentRow;
				    if (dataGridView.Name == "C_DataGrid")
						currentRow = _grid1RowSelectedIndex;
					else
						currentRow = _grid2RowSelectedIndex;

					if (!(sender is ComboBox dropdownBox)) return;
					// Column 0 is ReferenceMaterial. SetReferenceMaterial then copies it into the
					// CalLimit, applies the ramp rate, refreshes the grid and clamps the limits.
					dataGridView.Rows[currentRow].Cells[0].Value = dropdownBox.SelectedItem;

					dropdownBox.Visible = true;
					SetReferenceMaterial(currentRow, dataGridView);
				}
					// SpecificHeat Calibration
				else if (calType == "DSC.CalibrationTypes.StdHeatCapacity" || calType == "DSC.ModulatedTypes.RevHeatCapacity")
				{
					// A combo position is used as an index into the dictionary's key order. The
					// sample name is validated so that it reaches SampleInfo.
					string[] keys = new string[_dscInstrument.HeatCapacityStandards.StandardsDic.Count];
					_dscInstrument.HeatCapacityStandards.StandardsDic.Keys.CopyTo(keys, 0);
					if (sender is ComboBox comboBox && comboBox.SelectedIndex < keys.Length && 0 <= comboBox.SelectedIndex)
					{
						C_SampleInfo_Name.Text = keys[comboBox.SelectedIndex];
						TAMethodHelper.OnValidateData(C_SampleInfo_Name, null);
					}
					
					// The upper and then the lower limit come from the standard's user limits; the
					// upper one is capped by the control's TADoubleSet max.
					HeatCapacityItem item = _dscInstrument.HeatCapacityStandards.StandardsDic[keys[cmbStandards.SelectedIndex]];
					SetHeatCapacityUpperLimit(item.UserHighLimit);
					SetHeatCapacityLowerLimit(item.UserLowLimit);
					return;
				}

				// The overlay combo hides after a temperature selection and reappears when the
				// pointer enters a cell.
				cmbStandards.Visible = false;
			}
		}



		/// <summary>
		/// The combo is a child of its grid, so its Location is in grid coordinates. Hit-testing 3
		/// pixels inside its top-left corner finds the row it covers: a combo at (0, 47) tests (3,
		/// 50). That row is selected and becomes the grid's stored index, while the selected grid
		/// name stays unchanged.
		/// </summary>
		private void cmbStandards_MouseClick(object sender, MouseEventArgs e)
		{
			if(((ComboBox)sender).Name == "cmbStandards")
			{
				DataGridView dgv = pnlTest.Controls["C_DataGrid"] as DataGridView;
				if (dgv != null)
				{
					Control comboBox = sender as Control;
					if (comboBox != null)
					{
						Point newp = new Point(comboBox.Location.X + 3, comboBox.Location.Y + 3);
						DataGridView.HitTestInfo hti = dgv.HitTest(newp.X, newp.Y);
						if (hti != null && hti.RowIndex >= 0)
						{
							dgv.Rows[hti.RowIndex].Selected = true;
							_grid1RowSelectedIndex = hti.RowIndex;
						}
					}
				}
			}
			else
			{
				DataGridView dgv = pnlTest.Controls["C_DataGrid2"] as DataGridView;
				if (dgv != null)
				{
					Control comboBox = sender as Control;
					if (comboBox != null)
					{
						Point newp = new Point(comboBox.Location.X+3, comboBox.Location.Y+3);
						DataGridView.HitTestInfo hti = dgv.HitTest(newp.X, newp.Y);
						if (hti != null && hti.RowIndex >= 0)
						{
							dgv.Rows[hti.RowIndex].Selected = true;
							_grid2RowSelectedIndex = hti.RowIndex;
						}
					}
				}
			}
		}

		/// <summary>
		/// Rejects a cell edit that does not parse: the four numeric columns need a double and
		/// PanNumber needs an integer, both in the current culture. Setting Cancel keeps the cell
		/// in edit mode until the text parses or the edit is abandoned.
		/// </summary>
		private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
		    if (!(sender is DataGridView dataGridView))
			    return;

            DataGridViewCell cell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];

		    if (dataGridView.Columns[e.ColumnIndex].Name == "LowerLimit" ||
		        dataGridView.Columns[e.ColumnIndex].Name == "UpperLimit" ||
		        dataGridView.Columns[e.ColumnIndex].Name == "SampleSize" ||
		        dataGridView.Columns[e.ColumnIndex].Name == "PanMass")
			{
				double value;
				if (!double.TryParse(Convert.ToString(e.FormattedValue), out value))
				{
					e.Cancel = true;
				}
			}
			else if (dataGridView.Columns[e.ColumnIndex].Name == "PanNumber")
			{
				int value;
				if (!Int32.TryParse(Convert.ToString(e.FormattedValue), out value))
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Moves the grid's overlay combo onto the ReferenceMaterial cell of the row under the
		/// pointer and shows that row's material. A row index of -1, the header row, only makes the
		/// combo visible without moving it.
		/// </summary>
		private void DataGridOnCellMouseEnter(object sender, DataGridViewCellEventArgs dataGridViewCellEventArgs)
		{
			DataGridView dataGridView = sender as DataGridView;
			if (dataGridView != null)
			{
				if (dataGridViewCellEventArgs.RowIndex >= 0)
				{
					DataGridViewColumn dataGridViewColumn = dataGridView.Columns["ReferenceMaterial"];
					if (dataGridViewColumn != null)
					{
						// With cutOverflow false, the whole cell rectangle is returned even if
						// part of the cell is scrolled out of view.
						Rectangle rect = dataGridView.GetCellDisplayRectangle(dataGridViewColumn.Index, dataGridViewCellEventArgs.RowIndex, false);
						if (dataGridView.Name == "C_DataGrid")
						{
							cmbStandards.Text = dataGridView.Rows[dataGridViewCellEventArgs.RowIndex].Cells[dataGridViewColumn.Index].Value as string;
							cmbStandards.Bounds = rect;
							cmbStandards.Visible = true;
							cmbStandards.BringToFront();
						}
						else
						{
							cmbStandards2.Text = dataGridView.Rows[dataGridViewCellEventArgs.RowIndex].Cells[dataGridViewColumn.Index].Value as string;
							cmbStandards2.Bounds = rect;
							cmbStandards2.Visible = true;
							cmbStandards2.BringToFront();
						}
						
					}
				}
				else
				{
					if (dataGridView.Name == "C_DataGrid")
						cmbStandards.Visible = true;
					else
						cmbStandards2.Visible = true;
				}
			}
		}

		private void dataGrid_MouseLeave(object sender, EventArgs e)
		{
			DataGridView dataGridView = sender as DataGridView;
			// Keeps the current row highlighted after the pointer leaves; without a current row
			// it falls back to row 0, if the grid has one.
			if (dataGridView != null && dataGridView.CurrentCell != null && dataGridView.CurrentCell.RowIndex >= 0)
				dataGridView.Rows[dataGridView.CurrentCell.RowIndex].Selected = true;
			else if (dataGridView != null && dataGridView.Rows.Count > 0)
				dataGridView.Rows[0].Selected = true;
		}
		/// <summary>
		/// Records the grab point in the control's own coordinates; dragging is armed only while
		/// Editing is true.
		/// </summary>
		internal void OnControlMouseDown(object sender, MouseEventArgs e)
		{
			_ptMouseDragAt = e.Location;
			_mouseDown = Editing;
		}

		internal void OnControlMouseUp(object sender, MouseEventArgs e)
		{
			_mouseDown = false;
		}

		/// <summary>
		/// While dragging, an ordinary control moves by the pointer's offset from the grab point,
		/// which keeps the grab point under the pointer. For example, grabbed at (5, 5) and now at
		/// (12, 9), it shifts by (7, 4). Dragging the size grip resizes the control that holds it
		/// instead.
		/// </summary>
		internal void OnControlMouseMove(object sender, MouseEventArgs e)
		{
			Control control = sender as Control;
			if (control != null && _mouseDown)
			{
				//sizingGrip
				if (control.Name != "sizeGrip")
				{
					Point mouseMoved = new Point(e.Location.X - _ptMouseDragAt.X, e.Location.Y - _ptMouseDragAt.Y);
					control.Location = new Point(control.Left + mouseMoved.X, control.Top + mouseMoved.Y);
				}
				else
				{//we need to size the control
					Control sizingControl = control.Parent;
					// The grip position plus the pointer offset gives the new size: with the grip
					// at (80, 40) and the pointer at (6, 3), the parent becomes 43 high and 86
					// wide.
					sizingControl.Height = sizeGrip.Top + e.Y;
					sizingControl.Width = sizeGrip.Left + e.X;
				}
			}
		}

		/// <summary>
		/// Tracks the control under the pointer for delete and properties, and moves the size grip
		/// into it, 2 pixels in from its bottom-right corner. A 100 x 30 control with an 8 x 8 grip
		/// puts the grip at (90, 20). The grip itself is ignored so it is never parented to itself.
		/// </summary>
		internal void OnControlMouseEnter(object sender, EventArgs e)
		{
			_curControl = sender as Control;
			if (_curControl == null)
				return;
			if (_curControl.Name == "sizeGrip") return;

			sizeGrip.Visible = Editing;

			sizeGrip.Parent = _curControl;
			sizeGrip.Location = new Point(_curControl.Width - sizeGrip.Width - 2, _curControl.Height - sizeGrip.Height - 2);
		}

		/// <summary>
		/// When the reference pan popup closes outside its own editing mode, its selected row
		/// becomes the reference pan number, or -1 with no selection. The handler then detaches
		/// itself and forgets the popup, which lets cmbRefPanInfo_MouseClick open a new one.
		/// </summary>
		private void refPaneForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (_refPaneForm == null) return;
			if (!_refPaneForm.Editing)
			{
				int refIndex;
				if (_refPaneForm.DataGridView1.SelectedRows.Count == 0)
					refIndex = -1;
				else
					refIndex = _refPaneForm.DataGridView1.SelectedRows[0].Index;
				SetReferencePanNumber(refIndex);
				SetRefPanInfoText();
			}
			_refPaneForm.FormClosed -= refPaneForm_FormClosed;
			_refPaneForm = null;
		}

		/// <summary>
		/// cmbRefPanInfo holds a single item: the reference pan number and the pan type text joined
		/// by ' - ', such as 2 - followed by the pan type. Its one-pixel drop-down height set in
		/// the designer keeps the list closed, and a click opens the popup instead.
		/// </summary>
		private void SetRefPanInfoText()
		{
			cmbRefPanInfo.Items.Clear();
			cmbRefPanInfo.Items.Add(String.Format("{0} - {1}",
				SampleInfo_ReferencePanNumber.Text, SampleInfo_PanType.Text));
			cmbRefPanInfo.SelectedIndex = 0;

		}
		/// <summary>
		/// SelectionChangeCommitted is raised only for user changes, not when SelectedIndex is set
		/// in code, so the handler is called directly to refresh the dependent reference fields. An
		/// index of -1 clears the text, and the handler then returns early.
		/// </summary>
		public void SetReferencePanNumber(int refPanNo)
		{
			SampleInfo_ReferencePanNumber.SelectedIndex = refPanNo;
			SampleInfo_ReferencePanNumber_SelectionChangeCommitted(SampleInfo_ReferencePanNumber, EventArgs.Empty);

		}

		/// <summary>
		/// Toggles the reference pan popup below the combo. A click while the popup is open closes
		/// it without applying a selection, since its close handler is detached first. A new popup
		/// is created only when the form is hosted in a container and an instrument accessor
		/// exists.
		/// </summary>
		private void cmbRefPanInfo_MouseClick(object sender, MouseEventArgs e)
		{
			iiAccessor iiHelper = iiAccessor.GetInstAccessor(null);
			if (iiHelper == null) return;
			ComboBox combBox = sender as ComboBox;
			if (combBox != null)
			{
				Point locationInForm = new Point(combBox.Location.X, combBox.Location.Y + combBox.Height);
				if (_refPaneForm != null)
				{
					_refPaneForm.FormClosed -= refPaneForm_FormClosed;
					_refPaneForm.Close();
					_refPaneForm = null;
					cmbRefPanInfo.DroppedDown = false;
					return;
				}

				if (_container != null)
				{
					_refPaneForm = new ReferencePanForm(iiHelper, PointToScreen(locationInForm), this) { OrgIndex = SampleInfo_ReferencePanNumber.SelectedIndex };

				}

			}

			if (_refPaneForm != null)
			{
				_refPaneForm.InTemplate = true;
				_refPaneForm.FormClosed += new FormClosedEventHandler(refPaneForm_FormClosed);
				_refPaneForm.InTemplate = true;
				_refPaneForm.Show();

				// The row for the current reference pan number is highlighted; OrgIndex is set to
				// -1 during the selection and restored afterwards.
				if (SampleInfo_ReferencePanNumber.SelectedIndex >= 0)
				{
					_refPaneForm.OrgIndex = -1;
					_refPaneForm.DataGridView1.Rows[SampleInfo_ReferencePanNumber.SelectedIndex].Selected = true;
					_refPaneForm.OrgIndex = SampleInfo_ReferencePanNumber.SelectedIndex;
				}
			}
		}

		/// <summary>
		/// Loads the reference pan data for the chosen number into the size, pan mass and pan type
		/// boxes, and validates each box so the values reach SampleInfo. Text that is not an
		/// integer makes Convert.ToInt32 throw.
		/// </summary>
		private void SampleInfo_ReferencePanNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			iiAccessor iiHelper = iiAccessor.GetInstAccessor(null);
			Control combobox = sender as Control;
			if (combobox == null|| iiHelper == null|| String.IsNullOrEmpty(combobox.Text))
				return;

			int index = Convert.ToInt32(combobox.Text);
			// backward compatible
			if (index > 5)// if reference pan number greater than 5
				return;

			TAMethodHelper.OnValidateData(SampleInfo_ReferencePanNumber, new CancelEventArgs(false));

			// The entry at the number's position is used only if its own ReferencePanNumber
			// matches. For example, choosing 2 reads entry 2 and requires it to hold pan number 2.
			ReferenceData refData = (iiAccessor.GetReferncePanInfoArray(iiHelper))[index];
			if (refData.ReferencePanNumber == index)
			{
				SampleInfo_ReferenceSize.Text = refData.ReferenceSize.ToString();
				TAMethodHelper.OnValidateData(SampleInfo_ReferenceSize, new CancelEventArgs(false));
				SampleInfo_ReferencePanMass.Text = refData.ReferencePanMass.ToString();
				TAMethodHelper.OnValidateData(SampleInfo_ReferencePanMass, new CancelEventArgs(false));
				SampleInfo_PanType.Text = iiHelper.GetInstString(refData.PanType);
				TAMethodHelper.OnValidateData(SampleInfo_PanType, new CancelEventArgs(false));
			}
		}

	    /// <summary>
	    /// Rearranges both panels for Temperature and KCell templates, whose per-experiment values
	    /// live in the grids. Single-value sample fields leave the table, reference pan mass moves
	    /// to cell (2, 2), and method controls are stacked top to bottom from C_DoPremelt. Most
	    /// controls are looked up with the name indexer, so each named control must exist in
	    /// pnlTest.
	    /// </summary>
	    private void UpdateTempCalLayout()
		{
			//removing previous calibration controls
			C_SampleInfo_Name.Visible = false;
			lblSample.Visible = false;
			tableLayoutPanel1.Controls.Remove(label7);
			tableLayoutPanel1.Controls.Remove(label10);
			tableLayoutPanel1.Controls.Remove(label3);
			tableLayoutPanel1.Controls.Remove(SampleInfo_ReferenceSize);
			tableLayoutPanel1.Controls.Remove(SampleInfo_SampleSize);
			tableLayoutPanel1.Controls.Remove(lblSize);
			tableLayoutPanel1.Controls.Remove(SampleInfo_SamplePanNumber);
			tableLayoutPanel3.Controls.Remove(label11);
			tableLayoutPanel3.Controls.Remove(SampleInfo_SamplePanMass);
			tableLayoutPanel1.Controls.Remove(pnlPanMass);

			tableLayoutPanel1.Controls.Add(label13, 2, 2);
			tableLayoutPanel1.Controls.Add(SampleInfo_ReferencePanMass, 2, 2);
			tableLayoutPanel1.Controls.Add(lblPanMass, 2, 1);
			pnlSampleInfo.Controls.Add(pnlPanMass);
			// pnlPanMass leaves the table and sits in pnlSampleInfo, 10 pixels right of
			// cmbRefPanInfo's left edge.
			pnlPanMass.Location = new Point(cmbRefPanInfo.Location.X + 10, 10);

			// MethodControls
			int index = pnlTest.Controls.IndexOfKey("C_0_0");
			if (index >= 0)
				pnlTest.Controls[index].Visible = false;

			index = pnlTest.Controls.IndexOfKey("C_1_0");
			if (index >= 0)
			{
				// The limit boxes are parked above the panel instead of being hidden.
				// Control.Focus only succeeds on a visible control, and SetLowerLimit,
				// SetUpperLimit and GridRowSelectedIndex still write to and focus them.
				pnlTest.Controls[index].Location = new Point(10, -300);
			}

			index = pnlTest.Controls.IndexOfKey("C_3_1");
			if (index >= 0)
			{
				pnlTest.Controls[index].Location = new Point(10, -300);

			}

			index = pnlTest.Controls.IndexOfKey("L_1_0");
			if (index >= 0)
				pnlTest.Controls[index].Visible = false;

			index = pnlTest.Controls.IndexOfKey("L_1_0_UNIT");
			if (index >= 0)
				pnlTest.Controls[index].Visible = false;

			index = pnlTest.Controls.IndexOfKey("L_3_1");
			if (index >= 0)
				pnlTest.Controls[index].Visible = false;

			index = pnlTest.Controls.IndexOfKey("L_3_2_UNIT");
			if (index >= 0)
				pnlTest.Controls[index].Visible = false;

			// Rows stack at 30-pixel steps. With C_DoPremelt at y 100, C_AddIso, C_2_0 and
			// L_2_0_UNIT go to y 130, and the C_3_0 row, measured from L_2_0_UNIT, goes to y 160.
			index = pnlTest.Controls.IndexOfKey("C_AddIso");
			if (index >= 0)
				pnlTest.Controls[index].Location = new Point(pnlTest.Controls[index].Location.X, pnlTest.Controls["C_DoPremelt"].Location.Y + 30);

			index = pnlTest.Controls.IndexOfKey("C_2_0");
			if (index >= 0)
				pnlTest.Controls[index].Location = new Point(pnlTest.Controls[index].Location.X, pnlTest.Controls["C_DoPremelt"].Location.Y + 30);
			
			index = pnlTest.Controls.IndexOfKey("L_2_0_UNIT");
			if (index >= 0)
				pnlTest.Controls[index].Location = new Point(pnlTest.Controls[index].Location.X, pnlTest.Controls["C_DoPremelt"].Location.Y + 30);


			index = pnlTest.Controls.IndexOfKey("L_3_0");
			if (index >= 0)
				pnlTest.Controls[index].Location = new Point(pnlTest.Controls[index].Location.X, pnlTest.Controls["L_2_0_UNIT"].Location.Y + 30);

			index = pnlTest.Controls.IndexOfKey("C_3_0");
			if (index >= 0)
				pnlTest.Controls[index].Location = new Point(pnlTest.Controls[index].Location.X, pnlTest.Controls["L_2_0_UNIT"].Location.Y + 30);
			
			index = pnlTest.Controls.IndexOfKey("L_3_0_UNIT");
			if (index >= 0)
				pnlTest.Controls[index].Location = new Point(pnlTest.Controls[index].Location.X, pnlTest.Controls["L_2_0_UNIT"].Location.Y + 30);

			index = pnlTest.Controls.IndexOfKey("L_Grid1Label");
			if (index >= 0)
			{
				pnlTest.Controls[index].Enabled = true;
				pnlTest.Controls[index].Visible = true;
				// The grid label goes below C_3_0 by C_AddIso's height plus 10. The grid sits
				// directly under the label, the add button 2 pixels under the grid, and the remove
				// button 10 pixels to its right.
				pnlTest.Controls[index].Location = new Point(pnlTest.Controls["C_AddIso"].Location.X, pnlTest.Controls["C_AddIso"].Height + pnlTest.Controls["C_3_0"].Location.Y + 10);
				pnlTest.Controls[index].Text = ((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked ? Resources.CalibrationExperiments : Resources.VerificationExperiments;
			}

			pnlTest.Controls["C_DataGrid"].Location = new Point(pnlTest.Controls["C_DataGrid"].Location.X, pnlTest.Controls["L_Grid1Label"].Height + pnlTest.Controls["L_Grid1Label"].Location.Y);
			pnlTest.Controls["C_AddExperiment"].Location = new Point(pnlTest.Controls["C_DataGrid"].Location.X, pnlTest.Controls["C_DataGrid"].Height + pnlTest.Controls["C_DataGrid"].Location.Y + 2);
			pnlTest.Controls["C_RemoveExperiment"].Location = new Point(pnlTest.Controls["C_AddExperiment"].Location.X + pnlTest.Controls["C_AddExperiment"].Width + 10, pnlTest.Controls["C_AddExperiment"].Location.Y);
			pnlTest.Controls["C_CalibrateRadio"].Location = new Point(pnlTest.Controls["C_AddExperiment"].Location.X, pnlTest.Controls["C_AddExperiment"].Height + pnlTest.Controls["C_AddExperiment"].Location.Y + 10);
			pnlTest.Controls["C_VerifyCheckBox"].Location = new Point(pnlTest.Controls["C_CalibrateRadio"].Location.X + pnlTest.Controls["C_CalibrateRadio"].Width + 10, pnlTest.Controls["C_CalibrateRadio"].Location.Y);
			pnlTest.Controls["C_VerifyRadio"].Location = new Point(pnlTest.Controls["C_CalibrateRadio"].Location.X, pnlTest.Controls["C_CalibrateRadio"].Height + pnlTest.Controls["C_CalibrateRadio"].Location.Y + 5);
			pnlTest.Controls["C_CalibrateCheckBox"].Location = new Point(pnlTest.Controls["C_VerifyRadio"].Location.X + pnlTest.Controls["C_VerifyRadio"].Width + 10, pnlTest.Controls["C_VerifyRadio"].Location.Y);

			// The checkbox that would repeat the chosen radio mode is disabled.
			if (((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked)
				pnlTest.Controls["C_VerifyCheckBox"].Enabled = false;
			else
				pnlTest.Controls["C_CalibrateCheckBox"].Enabled = false;

			if (((DataGridView)pnlTest.Controls["C_DataGrid"]).RowCount > 1)
				pnlTest.Controls["C_RemoveExperiment"].Show();

			// The criteria row sits 4 pixels under C_VerifyRadio, with each box and unit label
			// placed 2 pixels after the previous control.
			pnlTest.Controls["L_TemperatureVerification"].Location = new Point(pnlTest.Controls["C_VerifyRadio"].Location.X, pnlTest.Controls["C_VerifyRadio"].Location.Y + pnlTest.Controls["C_VerifyRadio"].Height + 4);
			pnlTest.Controls["C_TemperatureText"].Location = new Point(pnlTest.Controls["L_TemperatureVerification"].Location.X + pnlTest.Controls["L_TemperatureVerification"].Width + 2, pnlTest.Controls["L_TemperatureVerification"].Location.Y + 1);
			pnlTest.Controls["L_TemperatureUnits"].Location = new Point(pnlTest.Controls["C_TemperatureText"].Location.X  + pnlTest.Controls["C_TemperatureText"].Width + 2, pnlTest.Controls["L_TemperatureVerification"].Location.Y);
			pnlTest.Controls["L_EnthalpyVerification"].Location = new Point(pnlTest.Controls["L_TemperatureUnits"].Location.X + pnlTest.Controls["L_TemperatureUnits"].Width + 10, pnlTest.Controls["L_TemperatureVerification"].Location.Y);
			pnlTest.Controls["C_EnthalpyText"].Location = new Point(pnlTest.Controls["L_EnthalpyVerification"].Location.X + pnlTest.Controls["L_EnthalpyVerification"].Width + 2, pnlTest.Controls["L_TemperatureVerification"].Location.Y + 1);
			pnlTest.Controls["L_EnthalpyUnits"].Location = new Point(pnlTest.Controls["C_EnthalpyText"].Location.X + pnlTest.Controls["C_EnthalpyText"].Width + 2, pnlTest.Controls["L_TemperatureVerification"].Location.Y);

			// Temperature templates check only the temperature criterion, so the enthalpy controls
			// are hidden.
			if (TemplateName == "DSC.CalibrationTypes.Temperature")
			{
				pnlTest.Controls["L_EnthalpyVerification"].Visible = false;
				pnlTest.Controls["C_EnthalpyText"].Visible = false;
				pnlTest.Controls["L_EnthalpyUnits"].Visible = false;
			}

		    // The second grid block follows 10 pixels under the criteria row.
		    index = pnlTest.Controls.IndexOfKey("C_DataGrid2");
		    if (index >= 0)
		    {
		        if (((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked || ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked)
		            pnlTest.Controls["L_Grid2Label"].Show();
		        else
		        {
		            pnlTest.Controls["L_Grid2Label"].Hide();
		        }
		        pnlTest.Controls["L_Grid2Label"].Location = new Point(pnlTest.Controls["L_TemperatureVerification"].Location.X, pnlTest.Controls["L_TemperatureVerification"].Height + pnlTest.Controls["L_TemperatureVerification"].Location.Y + 10);
		        pnlTest.Controls[index].Location = new Point(pnlTest.Controls["L_Grid2Label"].Location.X, pnlTest.Controls["L_Grid2Label"].Height + pnlTest.Controls["L_Grid2Label"].Location.Y);

		        index = pnlTest.Controls.IndexOfKey("C_AddExperiment2");
		        if (index >= 0)
		        {
		            pnlTest.Controls["C_AddExperiment2"].Location = new Point(pnlTest.Controls["C_DataGrid2"].Location.X, pnlTest.Controls["C_DataGrid2"].Height + pnlTest.Controls["C_DataGrid2"].Location.Y + 2);
		            pnlTest.Controls["C_RemoveExperiment2"].Location = new Point(pnlTest.Controls["C_AddExperiment2"].Location.X + pnlTest.Controls["C_AddExperiment2"].Width + 10, pnlTest.Controls["C_AddExperiment2"].Location.Y);
		        }

		        if (((DataGridView)pnlTest.Controls["C_DataGrid2"]).RowCount > 1)
		            pnlTest.Controls["C_RemoveExperiment2"].Show();
		    }

		    // KCell templates lose the first grid's add button; InitialDataGridView creates no
		    // second add button for them either.
		    if (TemplateName == "DSC.CalibrationTypes.KCell")
			{
				pnlTest.Controls["C_AddExperiment"].Hide();
			}
		}

		/// <summary>
		/// Finds the layout entry for a C_ control by name, in the method or sample layout chosen
		/// by the control's parent. Controls without the prefix give null, and a parent other than
		/// pnlTest or flowLayoutPanel1 throws NotImplementedException. Each call deserializes the
		/// layout anew.
		/// </summary>
		public ControlObj GetControlObject(Control ctrl)
		{
			//Control name has to begin with a C_ Prefix to be linked.
			if (ctrl.Name.StartsWith("C_"))
			{
				List<ControlObj> controlObjs;
				if (ctrl.Parent.Name == pnlTest.Name)
					controlObjs = MethodControlObjs;
				else if (ctrl.Parent.Name == flowLayoutPanel1.Name)
					controlObjs = SampleControlObjs;
				else
					throw new NotImplementedException();

				return controlObjs.FirstOrDefault(obj => obj.Name == ctrl.Name);
			}
			return null;
		}

		/// <summary>
		/// Replaces the first layout entry whose name matches ctrlObj and writes the whole list
		/// back, which re-serializes the panel's XML layout. With no matching name, nothing is
		/// written.
		/// </summary>
		public void SetControlObject(ControlObj ctrlObj, Panel containerIn)
		{
			List<ControlObj> controlObjs;
			if (containerIn.Name == pnlTest.Name)
				controlObjs = new List<ControlObj>(MethodControlObjs);
			else if (containerIn.Name == flowLayoutPanel1.Name)
				controlObjs = new List<ControlObj>(SampleControlObjs);
			else
				throw new NotImplementedException();

			for (int i = 0; i < controlObjs.Count; i++)
			{
				ControlObj obj = controlObjs[i];
				if (obj.Name == ctrlObj.Name)
				{
					controlObjs[i] = ctrlObj; //redundant but desired this way.
					if (containerIn.Name == pnlTest.Name)
						MethodControlObjs = controlObjs;
					else if (containerIn.Name == flowLayoutPanel1.Name)
						SampleControlObjs = controlObjs;
					break;
				}//if

			}
		}

		#endregion

		/// <summary>
		/// Initializes a material DataGridView.
		/// </summary>
		/// <param name="dataGrid"></param>
		public void InitialDataGridView(DataGridView dataGrid)
		{
			// Sets up a material grid: fixed columns bound to CalLimit, event handlers, the
			// overlay standards combo, rows restored from the layout, and on first use a second
			// grid with its own buttons. C_AddExperiment, C_VerifyRadio, C_VerifyCheckBox,
			// C_CalibrateRadio and the row-info controls are read by name, so they must exist in
			// pnlTest.
			dataGrid.AutoGenerateColumns = false;
			dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dataGrid.BackgroundColor = SystemColors.Control;
			dataGrid.MultiSelect = false;
			// Chinese UI cultures get a fixed header height; other cultures let headers grow to
			// fit their text.
			if (CultureInfo.CurrentUICulture.IetfLanguageTag.StartsWith("zh"))//Chinese
				dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			else
				dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGrid.AllowUserToResizeRows = false;
			dataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			dataGrid.AllowUserToResizeColumns = false;
			dataGrid.RowHeadersWidth = 20;
			dataGrid.ShowEditingIcon = false;
			dataGrid.Size = new Size(600, 46);
			dataGrid.EditMode = DataGridViewEditMode.EditOnEnter;
			dataGrid.ShowCellErrors = true;
			// Each handler is removed before being added. Removing one that is not attached is a
			// no-op, so calling this again on the same grid leaves exactly one subscription.
			dataGrid.CellValueChanged -= dataGridView1_CellValueChanged;
			dataGrid.RowHeaderMouseClick -= C_DataGrid_RowHeaderMouseClick;
			dataGrid.DataError -= _DoNothingOnDataError;
			dataGrid.CellMouseEnter -= DataGridOnCellMouseEnter;
			dataGrid.MouseLeave -= dataGrid_MouseLeave;
            dataGrid.CellValidating -= dataGridView1_CellValidating;
			dataGrid.CellValueChanged += dataGridView1_CellValueChanged;
			dataGrid.RowHeaderMouseClick += C_DataGrid_RowHeaderMouseClick;
			dataGrid.DataError += _DoNothingOnDataError;
			dataGrid.CellMouseEnter += DataGridOnCellMouseEnter;
			dataGrid.MouseLeave += dataGrid_MouseLeave;
			dataGrid.CellValidating += dataGridView1_CellValidating;

			// With AutoGenerateColumns off, only these seven columns appear, each bound by
			// DataPropertyName to a CalLimit property. ReferenceMaterial is read-only because it
			// is edited through the overlay combo.
			var referenceMaterial = new DataGridViewTextBoxColumn
			{
				DataPropertyName = "ReferenceMaterial",
				Name = "ReferenceMaterial",
				HeaderText = Resources.ReferenceMaterial,
				ReadOnly = true
			};

			var meltTemp = new DataGridViewTextBoxColumn
			{
				DataPropertyName = "MeltTemp",
				Name = "MeltTemp",
				HeaderText = Resources.MeltTemp,
				ReadOnly = true
			};

			var lowerLimit = new DataGridViewTextBoxColumn
			{
				DataPropertyName = "LowerLimit",
				Name = "LowerLimit",
				HeaderText = Resources.LowerLimit,
			};

			var upperLimit = new DataGridViewTextBoxColumn
			{
				DataPropertyName = "UpperLimit",
				Name = "UpperLimit",
				HeaderText = Resources.UpperLimit
			};
			var panNumber = new DataGridViewTextBoxColumn
			{
				DataPropertyName = "PanNumber",
				Name = "PanNumber",
				HeaderText = Resources.SamplePanNumber,
			};
			var sampleSize = new DataGridViewTextBoxColumn
			{
				DataPropertyName = "SampleSize",
				Name = "SampleSize",
				HeaderText = Resources.SampleSize
			};

			var panMass = new DataGridViewTextBoxColumn
			{
				DataPropertyName = "PanMass",
				Name = "PanMass",
				HeaderText = Resources.SamplePanMass
			};

			dataGrid.Columns.Add(referenceMaterial);
			dataGrid.Columns.Add(meltTemp);
			dataGrid.Columns.Add(lowerLimit);
			dataGrid.Columns.Add(upperLimit);
			dataGrid.Columns.Add(panNumber);
			dataGrid.Columns.Add(sampleSize);
			dataGrid.Columns.Add(panMass);

			// MeltTemp takes the colours of the read-only reference pan mass box.
			DataGridViewColumn meltTempColumn = dataGrid.Columns["MeltTemp"];
			if (meltTempColumn != null)
				meltTempColumn.DefaultCellStyle.ForeColor = SampleInfo_ReferencePanMass.ForeColor;
			DataGridViewColumn meltTempColumn2 = dataGrid.Columns["MeltTemp"];
			if (meltTempColumn2 != null)
				meltTempColumn2.DefaultCellStyle.BackColor = SampleInfo_ReferencePanMass.BackColor;

			// The remove button copies C_AddExperiment's size, so that layout control must already
			// exist in pnlTest.
			Button btnRemExperiment = new Button
			{
				Name = "C_RemoveExperiment",
				Text = Resources.Remove_Experiment,
				Size = pnlTest.Controls["C_AddExperiment"].Size,
				AutoSize = true,
				Visible = false
			};
			btnRemExperiment.Click -= RemoveExperimentButtonPress;
			btnRemExperiment.Click += RemoveExperimentButtonPress;
			pnlTest.Controls.Add(btnRemExperiment);

            // The criteria controls are built with the first grid only and are visible when either
            // verify control is checked. The defaults are 2.0 for enthalpy and 0.1 for
            // temperature.
            if (dataGrid.Name == "C_DataGrid")
			{
				Label enthalpyLabel = new Label
				{
					Name = "L_EnthalpyVerification",
					Text = Resources.Enthalpy,
					AutoSize = true,
					Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
				};
				pnlTest.Controls.Add(enthalpyLabel);

				double enthalpyCrit = 2.0;
				// Invariant formatting writes 2 and 0.1 with a dot in any UI culture, matching the
				// invariant parse of saved criteria further down.
				TextBox enthalpyText = new TextBox
				{
					Name = "C_EnthalpyText",
					Text = enthalpyCrit.ToString(CultureInfo.InvariantCulture),
					Size = new Size(25, 23),
                    Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
				};
					pnlTest.Controls.Add(enthalpyText);

				Label enthalpyUnit = new Label
				{
					Name = "L_EnthalpyUnits",
					Text = "%",
					Size = new Size(25, 23),
                    Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
				};
				pnlTest.Controls.Add(enthalpyUnit);

				Label temperatureLabel = new Label
				{
					Name = "L_TemperatureVerification",
                    Text = Resources.Verification_Criteria,
					AutoSize = true,
					Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
				};
				pnlTest.Controls.Add(temperatureLabel);

				double temperatureCrit = 0.1;

				TextBox temperatureText = new TextBox
				{
					Name = "C_TemperatureText",
                    Text = temperatureCrit.ToString(CultureInfo.InvariantCulture),
					Size = new Size(25, 23),
                    Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
				};
				pnlTest.Controls.Add(temperatureText);

				Label temperatureUnit = new Label
				{
					Name = "L_TemperatureUnits",
                    Text = "°C",
					Size = new Size(20, 23),
                    Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
				};
				pnlTest.Controls.Add(temperatureUnit);
			}

            if (dataGrid.Name == "C_DataGrid")
			{
                // The standards are filled only once. The width allows 7 pixels per character of
                // the longest entry, so a 12-character entry gives 84. Concatenating 0 makes an
                // empty list give 0 instead of throwing from Max.
                if (cmbStandards.Items.Count == 0)
				{
					IHasInstrument hasInstrument = CalroVex.Utils.MainApp.App as IHasInstrument;
					if (hasInstrument != null)
					{
						DSCInstrument dscInstrument = hasInstrument.Instrument as DSCInstrument;
						if (dscInstrument != null)
						{
							dscInstrument.Standards.FillStandardsComboBox(cmbStandards);
							int maxLength = cmbStandards.Items.Cast<string>().Select(item => item.Length).Concat(new[] { 0 }).Max();
							cmbStandards.Width = maxLength * 7;
						}
					}
					
				}
                // As a child of the grid, the combo's Bounds are in grid coordinates and can cover
                // a cell. It starts on cell (0, 0), hidden.
                if (!dataGrid.Controls.Contains(cmbStandards))
				{
					dataGrid.Controls.Add(cmbStandards);
					cmbStandards.Bounds = dataGrid.GetCellDisplayRectangle(0, 0, true);
					cmbStandards.Visible = false;
				}
				
				// The list starts with one default row and is bound before any saved rows are
				// added. The grid therefore picks up the Clear and the additions through the
				// BindingList's change notifications.
				tempCalLimits = new BindingList<CalLimit>
				{
					new CalLimit("Trios.DSC.Standard.Indium", 10)
				};
                dataGrid.DataSource = tempCalLimits;

				// C_DataRowInfo stores one line per row, with fields separated by '~'. The line
				// A~10~150~160~2~5.5~20 gives the string A, the int 2 from the fifth field, and
				// floats for the rest, all parsed with the invariant culture. A non-empty line
				// with fewer than seven fields throws.
				if (pnlTest.Controls["C_DataRowInfo"].Text != "")
				{
					tempCalLimits.Clear();
					// split rows
					string[] rows = Regex.Split(pnlTest.Controls["C_DataRowInfo"].Text, @"\r?\n|\r");
					foreach (string line in rows)
					{
						if (line != "")
						{
							string[] fields = Regex.Split(line, "~");
							tempCalLimits.Add(new CalLimit(fields[0],
								float.Parse(fields[1], CultureInfo.InvariantCulture),
								float.Parse(fields[2], CultureInfo.InvariantCulture),
								float.Parse(fields[3], CultureInfo.InvariantCulture),
								int.Parse(fields[4], CultureInfo.InvariantCulture),
								float.Parse(fields[5], CultureInfo.InvariantCulture), 
								float.Parse(fields[6], CultureInfo.InvariantCulture)));
						}
					}
				}

				// L_VerificationCriteria holds temperature~enthalpy, for instance 0.1~2. A
				// Temperature template stores -1 as the enthalpy part.
				if (pnlTest.Controls["L_VerificationCriteria"].Text != "")
				{
					string[] values = Regex.Split(pnlTest.Controls["L_VerificationCriteria"].Text, "~");
					pnlTest.Controls["C_TemperatureText"].Text = double.Parse(values[0], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
					pnlTest.Controls["C_EnthalpyText"].Text = double.Parse(values[1], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
				}
			}
			else
			{
                if (cmbStandards2.Items.Count == 0)
				{
					IHasInstrument hasInstrument = CalroVex.Utils.MainApp.App as IHasInstrument;
					if (hasInstrument != null)
					{
						DSCInstrument dscInstrument = hasInstrument.Instrument as DSCInstrument;
						if (dscInstrument != null) dscInstrument.Standards.FillStandardsComboBox(cmbStandards2);
					}
					

				}

                if (!dataGrid.Controls.Contains(cmbStandards2))
				{
					dataGrid.Controls.Add(cmbStandards2);
					cmbStandards2.Bounds = dataGrid.GetCellDisplayRectangle(0, 0, true);
					cmbStandards2.Visible = false;
				}
				
				tempCalLimits2 = new BindingList<CalLimit>
				{
					new CalLimit("Trios.DSC.Standard.Indium", 10)
				};
				dataGrid.DataSource = tempCalLimits2;
				if (pnlTest.Controls["C_DataRowInfo2"].Text != "")
				{
					tempCalLimits2.Clear();
					// split rows
					string[] rows = Regex.Split(pnlTest.Controls["C_DataRowInfo2"].Text, @"\r?\n|\r");
					foreach (string line in rows)
					{
						if (line != "")
						{
							string[] fields = Regex.Split(line, "~");
							tempCalLimits2.Add(new CalLimit(fields[0],
								float.Parse(fields[1], CultureInfo.InvariantCulture),
								float.Parse(fields[2], CultureInfo.InvariantCulture),
								float.Parse(fields[3], CultureInfo.InvariantCulture),
								int.Parse(fields[4], CultureInfo.InvariantCulture),
								float.Parse(fields[5], CultureInfo.InvariantCulture),
								float.Parse(fields[6], CultureInfo.InvariantCulture)));
						}
					}
				}
			}
			// The grid is fitted to its rows, and its first row is selected if there is one.
			SetGridViewHeight(dataGrid);

			if (dataGrid.Rows.Count > 0) dataGrid.Rows[0].Selected = true;

			// The add-material button is hidden, and only the remove-material button gets its
			// handler.
			var addMaterialbtn = pnlTest.Controls["C_AddMaterial"];
		    if (addMaterialbtn != null)
		    {
		        addMaterialbtn.Visible = false;
		    }
			var removeMaterialbtn = pnlTest.Controls["C_RemoveMaterial"];
		    if (removeMaterialbtn != null)
		    {
			    removeMaterialbtn.Click -= deleteToolStripMenuItem_Click;
			    removeMaterialbtn.Click += deleteToolStripMenuItem_Click;
			}

            // Add Experiments

            int index = pnlTest.Controls.IndexOfKey("C_DataGrid2");
			// The second grid is created only once: its own InitialDataGridView call below finds
			// C_DataGrid2 already present, so the recursion stops after one level. Its add button
			// is skipped for KCell templates.
			if (index < 0)
			{
			    DataGridView dataGridView = new DataGridView { Name = "C_DataGrid2" };
			    pnlTest.Controls.Add(dataGridView);

				if (TemplateName != "DSC.CalibrationTypes.KCell")
				{
					Button btnAddExperiment = new Button
					{
						Name = "C_AddExperiment2",
						Text = Resources.Add_Experiment,
						Size = pnlTest.Controls["C_AddExperiment"].Size,
						AutoSize = true,
						Visible = false
					};
					btnAddExperiment.Click -= AddExperimentButtonPress;
					btnAddExperiment.Click += AddExperimentButtonPress;
					pnlTest.Controls.Add(btnAddExperiment);
				}

				Button btnRemExperiment2 = new Button
				{
					Name = "C_RemoveExperiment2",
					Text = Resources.Remove_Experiment,
					Size = pnlTest.Controls["C_AddExperiment"].Size,
					AutoSize = true,
					Visible = false
				};

				btnRemExperiment2.Click -= RemoveExperimentButtonPress;
				btnRemExperiment2.Click += RemoveExperimentButtonPress;
				pnlTest.Controls.Add(btnRemExperiment2);

				DataGridView dataGridView2 = pnlTest.Controls["C_DataGrid2"] as DataGridView;
				InitialDataGridView(dataGridView2);

			    // The new grid and its add button are shown only while either checkbox is checked.
			    if (((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked || ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked)
				{
					pnlTest.Controls["C_DataGrid2"].Show();
					index = pnlTest.Controls.IndexOfKey("C_AddExperiment2");
					if(index >= 0) 
						pnlTest.Controls["C_AddExperiment2"].Show();
				}
				else
				{
					pnlTest.Controls["C_DataGrid2"].Hide();
					index = pnlTest.Controls.IndexOfKey("C_AddExperiment2");
					if(index >= 0) 
						pnlTest.Controls["C_AddExperiment2"].Hide();
				}
		    }
			// With the calibrate radio checked, grid 1 is labelled as calibration experiments and
			// grid 2 as verification experiments; otherwise the labels are swapped.
			index = pnlTest.Controls.IndexOfKey("L_Grid1Label");
			if (index >= 0)
			{
				pnlTest.Controls[index].Text = ((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked ? Resources.CalibrationExperiments : Resources.VerificationExperiments;
			}

			index = pnlTest.Controls.IndexOfKey("L_Grid2Label");
			if (index >= 0)
			{
				pnlTest.Controls[index].Text = ((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked ? Resources.VerificationExperiments : Resources.CalibrationExperiments;
			}
		}

		#region Private Methodes

		/// <summary>
		/// Fills test info, then sample info, then the method controls; with no procedure it does
		/// nothing.
		/// </summary>
		private void UpdateProcedureDisplay()
		{
			if (_procedure == null) return;
			UpdateTestInfo();
			UpdateSampleInfo();
			UpdateMethodSegments();

		}

		/// <summary>
		/// Builds the method controls from the Test layout and binds them to the segments and to
		/// drag handling. It then fits the grids and applies the type-specific layout.
		/// </summary>
		[Localizable(false)]
		private void UpdateMethodSegments()
		{
			TAMethodHelper.LoadControlLayout(pnlTest, Test, toolTip1);
			TAMethodHelper.BindControlToSegmentsObject(Segments, pnlTest, this);
			BindSizeingMoveEvents();

			if (pnlTest.Controls["C_DataGrid"] != null)
				SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);
		    int index = pnlTest.Controls.IndexOfKey("C_DataGrid2");
		    if (index >= 0)
				SetGridViewHeight(pnlTest.Controls["C_DataGrid2"] as DataGridView);
			
			RefreshSegmentList();

			if (calType == "DSC.CalibrationTypes.Temperature" || calType == "DSC.CalibrationTypes.KCell")
			{
				UpdateTempCalLayout();
			}
			// Right after loading no grid is selected, so this sets both stored row indexes to 0,
			// and the setter returns before touching any control.
			GridRowSelectedIndex = 0;
			if (pnlTest.Controls.IndexOfKey("C_DataGrid") >= 0)
			{
				Control rampRate = pnlTest.Controls["C_3_0"];
				// Removing before adding keeps a single ramp-rate subscription when the display is
				// rebuilt.
				rampRate.Validated -= RampRateChanged;
				rampRate.Validated += RampRateChanged;

				DataGridView dataGridView1 = pnlTest.Controls["C_DataGrid"] as DataGridView;
				DataGridView dataGridView2 = pnlTest.Controls["C_DataGrid2"] as DataGridView;
				// Each overlay combo starts with the material of its grid's row 0.
				if (dataGridView1 != null)
					cmbStandards.Text = dataGridView1.Rows[0].Cells[0].Value.ToString();

				if (dataGridView2 != null)
					cmbStandards2.Text = dataGridView2.Rows[0].Cells[0].Value.ToString();
			}
			else if (calType == "DSC.CalibrationTypes.StdHeatCapacity" || calType == "DSC.ModulatedTypes.RevHeatCapacity")
			{
				// Heat-capacity templates show the localized string for the stored sample name in
				// cmbStandards.
				cmbStandards.Text = iiAccessor.GetInstString(C_SampleInfo_Name.Text, null);
			}
		}

		/// <summary>
		/// Wires drag and size handling to every C_ or L_ control in pnlTest. It also attaches
		/// click handlers, chosen by name, to the material and experiment buttons and to the radio
		/// and checkbox mode controls. Handlers are removed before being added because this runs
		/// again after each layout load and segment drop.
		/// </summary>
		private void BindSizeingMoveEvents()
		{

			foreach (Control control in pnlTest.Controls)
			{
				if (!control.Name.StartsWith("C_") && !control.Name.StartsWith("L_"))
				{
					continue;
				}

				control.MouseDown -= OnControlMouseDown;
				control.MouseUp -= OnControlMouseUp;
				control.MouseMove -= OnControlMouseMove;
				control.MouseEnter -= OnControlMouseEnter;

				control.MouseDown += OnControlMouseDown;
				control.MouseUp += OnControlMouseUp;
				control.MouseMove += OnControlMouseMove;
				control.MouseEnter += OnControlMouseEnter;

				if (control.Name == "C_AddMaterial")
				{
					control.Click -= addToolStripMenuItem_Click;
					control.Click += addToolStripMenuItem_Click;
				}
				else if (control.Name == "C_RemoveMaterial")
				{
					control.Click -= deleteToolStripMenuItem_Click;
					control.Click += deleteToolStripMenuItem_Click;
				}
				if (control.Name == "C_AddExperiment") { control.Click -= AddExperimentButtonPress; control.Click += AddExperimentButtonPress; }
				if (control.Name == "C_VerifyRadio") { control.Click -= RadioButtonPress; control.Click += RadioButtonPress; }
				if (control.Name == "C_CalibrateRadio") { control.Click -= RadioButtonPress; control.Click += RadioButtonPress; }
				if (control.Name == "C_VerifyCheckBox") { control.Click -= CalibrateVerifyCheckBoxPress; control.Click += CalibrateVerifyCheckBoxPress; }
				if (control.Name == "C_CalibrateCheckBox") { control.Click -= CalibrateVerifyCheckBoxPress; control.Click += CalibrateVerifyCheckBoxPress; }
					
			}
		}

		// Temperature calibration
		private List<object> GetDataGridRowProcedures(DataGridView dgv, out string tableInformation)
		{
			// Builds one procedure per row of the given grid and returns them in row order;
			// tableInformation gets one '~'-separated line per row. Each row is first selected and
			// pushed through the UI: its limits are clamped into C_1_0 and C_3_1, and the sample
			// name is set from the material.
			List<object> procedures = new List<object>();
			BindingList<CalLimit> calLimits = dgv.Name == "C_DataGrid" ? tempCalLimits : tempCalLimits2;

			object[] procedureN = new object[calLimits.Count];
			tableInformation = "";

			for (int i = 0; i < calLimits.Count; i++)
			{
				Control txtRamp = pnlTest.Controls["C_3_0"];
				Control txtAmbientTemp = pnlTest.Controls["C_2_0"];
				// Selecting a Datagrid Row
				dgv.Rows[i].Selected = true;
				if (dgv.Name == "C_DataGrid")
					_grid1RowSelectedIndex = i;
				else
					_grid2RowSelectedIndex = i;

				// Clamping writes any out-of-range limit back into the cell before the limits are
				// read below, so the parsed values are the clamped ones.
				SetLowerLimit(i, dgv);
				SetUpperLimit(i, dgv);

				C_SampleInfo_Name.Text = _dscInstrument.Standards.MaterialNamesIDs[calLimits[i].ReferenceMaterial];
				C_SampleInfo_Name.Focus();
				// These parses use the current culture, and ToString throws on a null cell value.
				double lowerLimit = double.Parse(dgv.Rows[i].Cells["LowerLimit"].Value.ToString());
				double upperLimit = double.Parse(dgv.Rows[i].Cells["UpperLimit"].Value.ToString());
				int panNumber = int.Parse(dgv.Rows[i].Cells["PanNumber"].Value.ToString());
				double sampleSize = double.Parse(dgv.Rows[i].Cells["SampleSize"].Value.ToString());
				double panMass = double.Parse(dgv.Rows[i].Cells["PanMass"].Value.ToString());
				        
				// Ramp rate and ambient temperature come from C_3_0 and C_2_0 and are written into
				// every row's layout.
				double rampRate = double.Parse(txtRamp.Text);
				double ambientTemp = double.Parse(txtAmbientTemp.Text);
				// Procedure set up
				if ((((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked && dgv.Name == "C_DataGrid2") || (((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked && dgv.Name == "C_DataGrid"))
				{
					// Verification rows are those in the second grid when the verify checkbox is
					// checked, or in the first grid in verify mode. They start from the VerifyTemp
					// standard template and take Test and SampleInfo from Helpers.CloneObject of
					// _procedure. Other rows use such a clone directly.
					procedureN[i] = iiAccessor.OpenTemplateFile(iiAccessor.LocalStdTemplatePath + @"\" + "DSC.StandardTypes.VerifyTemp" + ".tmp");
					object originalProcedure = Helpers.CloneObject(_procedure);
					object originalTest = iiAccessor.GetObjectField("Test", originalProcedure);

					iiAccessor.SetObjectField("Test", procedureN[i], new object[] { iiAccessor.GetObjectField("Test", originalProcedure) });
					iiAccessor.SetObjectField("SampleInfo", procedureN[i], new object[] { iiAccessor.GetObjectField("SampleInfo", originalProcedure) });

					object test = iiAccessor.GetObjectField("Test", originalProcedure);
					List<ControlObj> ctrlObjs1 = TAMethodHelper.GetLayoutObjects(test);

					foreach (ControlObj ctrlObj1 in ctrlObjs1)
					{
						if (ctrlObj1.Name == "L_VerificationCriteria")
						{
							// KCell writes both criteria, while Temperature writes -1 for
							// enthalpy: a temperature criterion of 0.1 gives 0.1~-1.
							if (TemplateName == "DSC.CalibrationTypes.KCell")
							{
								ctrlObj1.Text = double.Parse(pnlTest.Controls["C_TemperatureText"].Text, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + "~" +
									double.Parse(pnlTest.Controls["C_EnthalpyText"].Text, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
							}

							if (TemplateName == "DSC.CalibrationTypes.Temperature")
							{
								ctrlObj1.Text = double.Parse(pnlTest.Controls["C_TemperatureText"].Text, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) +
									"~-1";
							}
						}
						// The verification layout also carries the current state of the calibrate
						// checkbox.
						if(ctrlObj1.Name == "C_CalibrateCheckBox")
							ctrlObj1.Checked = ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked;
					}
					XmlSerializer xmlSerializer = new XmlSerializer(ctrlObjs1.GetType());
					MemoryStream ms = new MemoryStream();
					XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);
					xmlSerializer.Serialize(writer, ctrlObjs1);
					writer.Close();
					string xmlMethodTemplateLayout = new UTF8Encoding().GetString(ms.ToArray());
					iiAccessor.SetObjectField("Layout", originalTest, new object[] { new TAStringSet(xmlMethodTemplateLayout) });
					object procedureTest = iiAccessor.GetObjectField("Test", procedureN[i]);
					iiAccessor.SetObjectField("Layout", procedureTest, new object[] { iiAccessor.GetObjectField("Layout", originalTest) });
				}
				else
					procedureN[i] = Helpers.CloneObject(_procedure);

				// set SampleInfo
				object sampleInfo = iiAccessor.GetObjectField("SampleInfo", procedureN[i]);
				// The row's sample size, pan number and pan mass, along with the sample name,
				// overwrite the procedure's SampleInfo fields.
				iiAccessor.SetObjectField("SampleSize", sampleInfo, new object[] { new TADoubleSet(Convert.ToDouble(dgv.Rows[i].Cells["SampleSize"].Value)) });
				iiAccessor.SetObjectField("SamplePanNumber", sampleInfo, new object[] { new TAIntSet(Convert.ToInt32(dgv.Rows[i].Cells["PanNumber"].Value)) });
				iiAccessor.SetObjectField("SamplePanMass", sampleInfo, new object[] { new TADoubleSet(Convert.ToDouble(dgv.Rows[i].Cells["PanMass"].Value)) });
				iiAccessor.SetObjectField("Name", sampleInfo, new object[] { new TAStringSet(C_SampleInfo_Name.Text) });
				iiAccessor.SetObjectField("SampleInfo", procedureN[i], new object[] { sampleInfo });
                
                // set ambient temp
                var test1 = iiAccessor.GetObjectField("Test", procedureN[i]);
                List<ControlObj> ctrlObjs = TAMethodHelper.GetLayoutObjects(test1);

                // Numbers go into the layout in invariant form, so a ramp of 10.5 is stored as
                // 10.5 even where the UI uses a decimal comma.
                foreach (ControlObj ctrlObj in ctrlObjs)
                {
                    if (ctrlObj.Name == "C_3_0") ctrlObj.Text = rampRate.ToString(CultureInfo.InvariantCulture);
                    if (ctrlObj.Name == "C_2_0") ctrlObj.Text = ambientTemp.ToString(CultureInfo.InvariantCulture);
                }

                XmlSerializer xmlSerializer1 = new XmlSerializer(ctrlObjs.GetType());
                MemoryStream msT = new MemoryStream();
                XmlTextWriter writerT = new XmlTextWriter(msT, Encoding.UTF8);
                xmlSerializer1.Serialize(writerT, ctrlObjs);
                writerT.Close();
                string xmlMethodTemplateLayout1 = new UTF8Encoding().GetString(msT.ToArray());
                
                iiAccessor.SetObjectField("Layout", test1, new object[] { new TAStringSet(xmlMethodTemplateLayout1) });

				dgv.Focus();
				// Example line for a row: name~10~150~160~2~5.5~20 followed by a newline, in the
				// same field order InitialDataGridView reads.
				tableInformation += C_SampleInfo_Name.Text + "~" +
					rampRate.ToString(CultureInfo.InvariantCulture) + "~" +
					lowerLimit.ToString(CultureInfo.InvariantCulture) + "~" +
					upperLimit.ToString(CultureInfo.InvariantCulture) + "~" +
					panNumber.ToString(CultureInfo.InvariantCulture) + "~" +
					sampleSize.ToString(CultureInfo.InvariantCulture) + "~" +
					panMass.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
				procedures.Add(procedureN[i]);
			}
			return procedures;
		}

		/// <summary>
		/// Fills methodEditListView from Segments in view mode, without an accessor, using pnlTest.
		/// </summary>
		public void RefreshSegmentList()
		{
			// Load Edit List View
			TAMethodHelper.FillSegmentList(Segments, false, false, null, methodEditListView, pnlTest);
		}

		[Localizable(false)]
		private void UpdateSampleInfo()
		{
		    // Loads the sample layout and binds it, then shows or hides fields by test type. TZero
		    // shows the reference size and hides the pan mass fields, and heat-capacity types hide
		    // the sample name. Cyclic and Conditioning hide the pan panel and shrink the sample
		    // panel to the height of its first row of fields.
		    string typeName = iiAccessor.GetObjectProperty("_TestType", TestInfo) as string;
            TAMethodHelper.LoadControlLayout(pnlSampleInfo, SampleInfo, toolTip1);
			BindControlToDataObject(SampleInfo, pnlTemplate, this);

            pnlPanMass.Visible =
                typeName != "DSC.CalibrationTypes.TZero";
            SampleInfo_SamplePanMass.Visible = typeName != "DSC.CalibrationTypes.TZero";
            label11.Visible = typeName != "DSC.CalibrationTypes.TZero";
            SampleInfo_ReferencePanMass.Visible = typeName != "DSC.CalibrationTypes.TZero";
            SampleInfo_ReferenceSize.Visible = typeName == "DSC.CalibrationTypes.TZero";
            label11.Visible =
                typeName != "DSC.CalibrationTypes.TZero" &&
                typeName != "DSC.CalibrationTypes.Temperature" &&
                typeName != "DSC.CalibrationTypes.KCell";
            // The sample name is read-only for types where it comes from the grid or a standard.
            C_SampleInfo_Name.ReadOnly = typeName == "DSC.CalibrationTypes.Temperature" ||
                                         typeName == "DSC.CalibrationTypes.KCell" ||
                                         typeName == "DSC.CalibrationTypes.TZero";
            C_SampleInfo_Name.Visible = typeName != "DSC.CalibrationTypes.StdHeatCapacity" &&
                                        typeName != "DSC.ModulatedTypes.RevHeatCapacity";

			if(typeName == "DSC.CalibrationTypes.StdHeatCapacity" || typeName == "DSC.ModulatedTypes.RevHeatCapacity") { label10.Visible = false; }
			if (typeName == "DSC.StandardTypes.Cyclic" || typeName == "DSC.StandardTypes.Conditioning") 
			{ 
                pnlPanInfo.Visible = false;
			    pnlSampleInfo.Height = flowLayoutPanel1.Height;
			}
            
        }

		private void BindControlToDataObject(object dataObj, Control containerIn, Form thisForm)
		{
			// Binding runs only when containerIn has a direct child named pnl plus the data
			// object's type name; for example, an object of a type named SampleInfo needs
			// pnlSampleInfo.
			if (containerIn.Controls["pnl" + dataObj.GetType().Name] != null)
			{
				FieldInfo[] datafields = dataObj.GetType().GetFields();
				foreach (FieldInfo fieldInfo in datafields)
				{
					string controlFieldName = dataObj.GetType().Name + '_' + fieldInfo.Name;
					// Each public field of the object is matched to a form field named Type_Field
					// or C_Type_Field. For example, a field Name on type SampleInfo finds no
					// SampleInfo_Name and falls back to C_SampleInfo_Name.
					FieldInfo ctrlField = thisForm.GetType().GetField(controlFieldName,
						BindingFlags.NonPublic | BindingFlags.Instance) ??
					    thisForm.GetType().GetField(@"C_" + controlFieldName,
					        BindingFlags.NonPublic | BindingFlags.Instance);
					if (ctrlField == null)
					{
						continue;
					}
					Control ctrl = ctrlField.GetValue(thisForm) as Control;
					if (ctrl != null)
					{
						// The control's Tag keeps the data field's value, which SetControlValue
						// and the validation handler work from; null fields are skipped.
						ctrl.Tag = fieldInfo.GetValue(dataObj);
						if (ctrl.Tag == null)
						{
							continue;
						}
						if (!(ctrl is Button) && !(ctrl is ListView))
						{
							// For Temperature calibrations, C_0_0 and C_1_0 get no validation
							// handler; every other control that is neither a button nor a list
							// view gets exactly one.
							if (calType == "DSC.CalibrationTypes.Temperature" && (ctrl.Name == "C_0_0" || ctrl.Name == "C_1_0"))
								ctrl.Validating -= TAMethodHelper.OnValidateData;
							else
							{
								ctrl.Validating -= TAMethodHelper.OnValidateData;
								ctrl.Validating += TAMethodHelper.OnValidateData;
							}
						}

                        // These three fields are filled from the reference pan data when the
                        // reference pan number is handled, not from their own values.
                        if (controlFieldName == "SampleInfo_ReferenceSize" || controlFieldName == "SampleInfo_ReferencePanMass" || controlFieldName == "SampleInfo_PanType")
                        {
                            continue;
                        }
						TAMethodHelper.SetControlValue(ctrl);
					}

					// After the reference pan number is bound, the pan type is prepared if needed,
					// the number is written to the combo, and the commit handler fills the
					// dependent reference fields.
					if (controlFieldName == "SampleInfo_ReferencePanNumber")
					{
					    if (SampleInfo_PanType.Tag == null)
							SampleInfo_PanType.Tag = iiAccessor.GetObjectField("PanType", SampleInfo);
						if(SampleInfo_PanType.Items.Count == 0)
							TAMethodHelper.SetControlValue(SampleInfo_PanType);
						TAListSet<string> panType = SampleInfo_PanType.Tag as TAListSet<string>;
						iiAccessor iiHelper = iiAccessor.GetInstAccessor(null);
						if (iiHelper != null && panType?.selections != null && panType.selections[0] < panType.items.Length)
						{
							int refPanNo = Convert.ToInt32(iiAccessor.GetObjectProperty("_ReferencePanNumber", dataObj));
							if (refPanNo >= 0)
							{
								SampleInfo_ReferencePanNumber.Text = refPanNo.ToString();
							}
						}
						SampleInfo_ReferencePanNumber_SelectionChangeCommitted(
							SampleInfo_ReferencePanNumber, EventArgs.Empty);
					}
				}//foreach
			}
		}

		/// <summary>
		/// Binds TestInfo into pnlTestInfo, which sits inside pnlEdting.
		/// </summary>
		private void UpdateTestInfo()
		{
			BindControlToDataObject(TestInfo, pnlEdting, this);
		}

        /// <summary>
        /// Turns the edited procedure into the list of procedures to run, chosen by TemplateName.
        /// TZero yields baseline and sample procedures plus an optional verification, Temperature
        /// and KCell yield one per grid row, and heat-capacity, Cyclic and Conditioning yield the
        /// form's procedure itself. Paths reaching the end save the sample layout and write
        /// _procedure to the template root under calType. An unknown TemplateName leaves the list
        /// empty, and the buttons return without sending.
        /// </summary>
        public List<object> CreatCalibrationProcedure()
		{
			string templatePath = ExperimentCalibrationTab.lastUsedTemplateRoot + "\\";
			string filePath = ExperimentCalibrationTab.filePath + @"\";
			List<object> procedures = new List<object>();

			TAIntSet referencePanNumber = iiAccessor.GetObjectField("ReferencePanNumber", SampleInfo) as TAIntSet;
			if (referencePanNumber != null)
			{
				// The chosen reference pan index is written into SampleInfo before any procedure
				// is built from it.
				referencePanNumber.value = SampleInfo_ReferencePanNumber.SelectedIndex;
			}

			if (TemplateName == "DSC.CalibrationTypes.TZero")
			{
				// The baseline procedure gets a new SampleInfo that copies only name, comments,
				// layout, project and operator, plus the file path. It also gets pan type None,
				// reference pan 0 and new empty CalibrationSetIDs.
				object tzeroProc = Activator.CreateInstance(_procedure.GetType(), new object[] { true, _procedure });
				object tzeroSampleInfo = iiAccessor.GetObjectField("SampleInfo", _procedure);
				if (tzeroSampleInfo == null)
				{
					return procedures;
				}
				object baselineSampleInfo = Activator.CreateInstance(tzeroSampleInfo.GetType());

				iiAccessor.SetObjectField("Name", baselineSampleInfo, new object[] { iiAccessor.GetObjectField("Name", tzeroSampleInfo) });
				iiAccessor.SetObjectField("Comments", baselineSampleInfo, new object[] { iiAccessor.GetObjectField("Comments", tzeroSampleInfo) });
				iiAccessor.SetObjectField("FilePath", baselineSampleInfo, new object[] { new TAStringSet(filePath) });
				iiAccessor.SetObjectField("Layout", baselineSampleInfo, new object[] { iiAccessor.GetObjectField("Layout", tzeroSampleInfo) });
				iiAccessor.SetObjectField("Project", baselineSampleInfo, new object[] { iiAccessor.GetObjectField("Project", tzeroSampleInfo) });
				iiAccessor.SetObjectField("Operator", baselineSampleInfo, new object[] { iiAccessor.GetObjectField("Operator", tzeroSampleInfo) });

				TAListSet<string> panType = iiAccessor.GetObjectField("PanType", tzeroSampleInfo) as TAListSet<string>;
				if (panType == null)
				{
					return procedures;
				}
				panType = Helpers.CloneObject(panType) as TAListSet<string>;
				panType.selections = new[] {iiAccessor.GetIndexFromStringArray(panType.items, "DSC.PanType.None")};
				
				iiAccessor.SetObjectField("PanType", baselineSampleInfo, new object[] { panType });
				iiAccessor.SetObjectField("ReferencePanNumber", baselineSampleInfo, new object[] { new TAIntSet(0) });

				iiAccessor.SetObjectField("SampleInfo", tzeroProc, new object[] { baselineSampleInfo });

				Type calibrationSetIDsType = iiAccessor.GetInstObjecTypeByName("CalibrationSetIDs", _procedure);
				object calibrationSetIDs = Activator.CreateInstance(calibrationSetIDsType);
				iiAccessor.SetObjectField("CalibrationSetIDs", tzeroProc, new object[] { calibrationSetIDs });


				// set SampleInfo
				object samp = Activator.CreateInstance(_procedure.GetType(), new object[] { true, _procedure });
				// When the selected reference entry exists, the sample procedure keeps its
				// SampleInfo but takes that entry's pan type, new CalibrationSetIDs and the file
				// path.
				tzeroSampleInfo = iiAccessor.GetObjectField("SampleInfo", samp);
				if (tzeroSampleInfo == null)
				{
					return procedures;
				}
				iiAccessor iiHelper = iiAccessor.GetInstAccessor(null);
				if (iiHelper != null)
				{
					ReferenceData[] references = iiAccessor.GetReferncePanInfoArray(iiHelper);

					if (references != null && SampleInfo_ReferencePanNumber.SelectedIndex >= 0 && references.Length > SampleInfo_ReferencePanNumber.SelectedIndex)
					{
						panType = Helpers.CloneObject(panType) as TAListSet<string>;
						ReferenceData refData = references[SampleInfo_ReferencePanNumber.SelectedIndex];

						if (refData != null && panType != null)
						{
							panType.selections[0] = iiAccessor.GetIndexFromStringArray(panType.items, refData.PanType);
							iiAccessor.SetObjectField("PanType", tzeroSampleInfo, new object[] { panType });
							calibrationSetIDs = Activator.CreateInstance(calibrationSetIDsType);
							iiAccessor.SetObjectField("CalibrationSetIDs", samp, new object[] { calibrationSetIDs });
							iiAccessor.SetObjectField("FilePath", tzeroSampleInfo, new object[] { new TAStringSet(filePath) });
						}
					}
				}

				// A checked V_DoVerification adds a procedure from the VerifyTzero template. It
				// runs this test's segments with a fixed baseline sample name, pan type None, and
				// zero sample size and pan numbers.
				int index = pnlTest.Controls.IndexOfKey("V_DoVerification");
				if (index >= 0)
					if (((CheckBox)pnlTest.Controls[index]).Checked)
					{
						object proc = iiAccessor.OpenTemplateFile(iiAccessor.LocalStdTemplatePath + @"\" + "DSC.StandardTypes.VerifyTzero" + ".tmp");
						if (proc != null)
						{
							object procedureCopy =
								Activator.CreateInstance(_procedure.GetType(), new object[] { true, _procedure });
							object verifySampleInfo = iiAccessor.GetObjectField("SampleInfo", procedureCopy);
							object tzeroTest = iiAccessor.GetObjectField("Test", procedureCopy);
							if (verifySampleInfo != null && tzeroTest != null)
							{
								panType = iiAccessor.GetObjectField("PanType", verifySampleInfo) as TAListSet<string>;
								if (panType == null)
								{
									return procedures;
								}
								panType.selections = new[] { iiAccessor.GetIndexFromStringArray(panType.items, "DSC.PanType.None") };// this is only applicable for Tzero

								iiAccessor.SetObjectField("Segments", tzeroTest, new object[] { iiAccessor.GetObjectField("Segments", Test) });
								iiAccessor.SetObjectField("Name", verifySampleInfo, new object[] { new TAStringSet("Tzero Baseline") });
								iiAccessor.SetObjectField("PanType", verifySampleInfo, new object[] { panType });
								iiAccessor.SetObjectField("SampleSize", verifySampleInfo, new object[] { new TADoubleSet(0) });
								iiAccessor.SetObjectField("ReferencePanNumber", verifySampleInfo, new object[] { new TAIntSet(0) });
								iiAccessor.SetObjectField("SamplePanNumber", verifySampleInfo, new object[] { new TAIntSet(0) });
								iiAccessor.SetObjectField("FilePath", verifySampleInfo, new object[] { new TAStringSet(filePath) });
								iiAccessor.SetObjectField("SampleInfo", proc, new object[] { verifySampleInfo });
								iiAccessor.SetObjectField("Test", proc, new object[] { tzeroTest });
							}
							procedures.Add(proc);
						}
					}
				

				procedures.Add(samp);
				procedures.Add(tzeroProc);
				// Reversing sets the run order. With verification, [verify, sample, baseline]
				// becomes [baseline, sample, verify]; without it, [sample, baseline] becomes
				// [baseline, sample].
				procedures.Reverse();

				TAMethodHelper.SaveControlLayout(pnlTest, Test, toolTip1, out _);
			}
			else if (TemplateName == "DSC.CalibrationTypes.Temperature" || TemplateName == "DSC.CalibrationTypes.KCell")
			{
				if(SampleInfo!=null)
					iiAccessor.SetObjectField("FilePath", SampleInfo, new object[] { new TAStringSet(filePath) });

				object calibrationSetIDs = iiAccessor.GetObjectField("CalibrationSetIDs", _procedure);
				// The Tzero calibration GUID is reset to the default string key before the rows
				// are built.
				TAStringSet tzCalGuid = iiAccessor.GetObjectField("TzeroCalGUID", calibrationSetIDs) as TAStringSet;
				if (tzCalGuid != null)
				{
					tzCalGuid.value = "Common.Strings.CalGuidDefault";
				}

				// dataGridView

				DataGridView dataGridView1 = pnlTest.Controls["C_DataGrid"] as DataGridView;
				string tableInformation1 = "";
				procedures = GetDataGridRowProcedures(dataGridView1, out tableInformation1);

                // The second grid's procedures follow the first grid's, and both tables are stored
                // as the last-used layout.
                if (((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked || ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked)
				{
					DataGridView dataGridView2 = pnlTest.Controls["C_DataGrid2"] as DataGridView;
					string tableInformation2 = "";
					List<object> verificationProcs = new List<object>(GetDataGridRowProcedures(dataGridView2, out tableInformation2));
					procedures.AddRange(verificationProcs);
					// Add last used tag
					SetLayoutLastUsedTemperature(tableInformation1, tableInformation2);
				}

				else // Add last used template
					SetLayoutLastUsedTemperature(tableInformation1);
			
			}
			else if (TemplateName == "DSC.ModulatedTypes.RevHeatCapacity")
			{
				if (null != SampleInfo)
					iiAccessor.SetObjectField("FilePath", SampleInfo, new object[] { new TAStringSet(filePath) });

				procedures.Add(_procedure);
			}
			else if (TemplateName == "DSC.CalibrationTypes.StdHeatCapacity")
			{
				if (null != SampleInfo)
					iiAccessor.SetObjectField("FilePath", SampleInfo, new object[] { new TAStringSet(filePath) });

				procedures.Add(_procedure);
			}
			else if (TemplateName == "DSC.StandardTypes.Cyclic" || TemplateName == "DSC.StandardTypes.Conditioning")
			{
				if (null != SampleInfo)
					iiAccessor.SetObjectField("FilePath", SampleInfo, new object[] { new TAStringSet(filePath) });

				procedures.Add(_procedure);
			}

			// Example: for calType DSC.CalibrationTypes.Temperature, the template is saved as that
			// name plus .tmp under the last-used template root.
			TAMethodHelper.SaveControlLayout(pnlSampleInfo, SampleInfo, toolTip1, out _);
			//save template to the template root folder.
			iiAccessor.SaveProcedureToXmlDoc(templatePath + calType + ".tmp", _procedure, InstType);
			
			return procedures;
		}

		/// <summary>
		/// Adds each procedure under the design accessor's selected sequence, refreshing its GUID
		/// list after each one. The first refused add returns false and leaves the earlier ones
		/// added; any exception is reported without a dialog and also gives false.
		/// </summary>
		private bool SendToDesignView(List<object> procedures)
		{
			int length = procedures.Count;
			try
			{
				iiAccessor designAccessor = iiAccessor.GetDesignAccessor(null);
				for (int i = 0; i < length; i++)
				{
					if (!designAccessor.AddProcedureUnderSequenceGuid(designAccessor.SelectedSequenceGuid, procedures[i]))
						return false;

					designAccessor.refreshOfflineProcedureGuid();
				}

			}
			catch (Exception ex)
			{
				MainAppNotify.NotifyNoDialog(NotificationLevel.Error, 0x9C8, Resources.FailedToSendToDesignView, ex, false);

				return false;
			}
			return true;
		}

		private void SetReferenceMaterial(int rowIndex, DataGridView dgv)
		{
			// Copies the material chosen in row rowIndex into its CalLimit, applies the current
			// ramp rate, refreshes the grid, clamps the row's limits, and shows the material's
			// display name. A null cell value stops it before any change.
			DataGridViewColumn dataGridViewColumn = dgv.Columns["ReferenceMaterial"];

		    if (dataGridViewColumn == null)
			    return;

            int referenceIndex = dataGridViewColumn.Index;

            if (!(dgv.Rows[rowIndex].Cells[referenceIndex] is DataGridViewTextBoxCell { Value: { } } cell))
			    return;

        	if (dgv.Name == "C_DataGrid")
				tempCalLimits[rowIndex].ReferenceMaterial = cell.Value as string;
			else
				tempCalLimits2[rowIndex].ReferenceMaterial = cell.Value as string;
            
			double rate = 10;
			Control txtRamp = pnlTest.Controls["C_3_0"];
			
			// An empty ramp box is filled with 10 in the current culture's format before being
			// read back with Convert.ToSingle.
			if (string.IsNullOrEmpty(txtRamp.Text))
				txtRamp.Text = rate.ToString(CultureInfo.CurrentCulture);
			float rampRate = Convert.ToSingle(txtRamp.Text);

			if (dgv.Name == "C_DataGrid")
				tempCalLimits[rowIndex].RampRate = rampRate;
			else
				tempCalLimits2[rowIndex].RampRate = rampRate;
				
			// EndEdit commits any pending cell edit before the refresh.
			dgv.EndEdit();
			// getting MeltTemp
			dgv.Refresh();

			dgv.Rows[rowIndex].Selected = true;
			SetLowerLimit(rowIndex, dgv);
			SetUpperLimit(rowIndex, dgv);

			
			string material = cell.Value as string;

            // An unknown material leaves the sample name as it was.
            if (material != null && _dscInstrument.Standards.MaterialNamesIDs.ContainsKey(material))
			{
			    C_SampleInfo_Name.Text = _dscInstrument.Standards.MaterialNamesIDs[material];
            }
			C_SampleInfo_Name.Focus();
			dgv.Focus();
		}

		/// <summary>
		/// Clamps the row's upper limit to CalLimit.GetLimits, taken as [minimum, maximum], and
		/// shows the result in C_3_1; an out-of-range value is also written back to the cell. With
		/// limits [0, 600], 650 becomes 600 and -5 becomes 0.
		/// </summary>
		private void SetUpperLimit(int rowIndex, DataGridView dgv)
		{
			if (dgv == null)
			{
				throw new ArgumentNullException("dgv");
			}
			int index = pnlTest.Controls.IndexOfKey("C_3_1");
			Control upperLimit = pnlTest.Controls[index];

			DataGridViewColumn dataGridViewColumn = dgv.Columns["UpperLimit"];
			if (dataGridViewColumn != null)
			{
				int uL = dataGridViewColumn.Index;
				int[] limit = CalLimit.GetLimits();
				// Convert.ToInt32 rounds half to even, for the comparison only. An in-range value
				// keeps its own text, so 155.7 is compared as 156 but shown as 155.7.
				if (Convert.ToInt32((dgv.Rows[rowIndex].Cells[uL].Value)) >= limit[0] && Convert.ToInt32((dgv.Rows[rowIndex].Cells[uL].Value)) <= limit[1])
					upperLimit.Text = Convert.ToString((dgv.Rows[rowIndex].Cells[uL].Value));
				else if (Convert.ToInt32((dgv.Rows[rowIndex].Cells[uL].Value)) > limit[1])
				{
					upperLimit.Text = Convert.ToString(limit[1]);
					dgv.Rows[rowIndex].Cells[uL].Value = limit[1];
				}
				else
				{
					upperLimit.Text = Convert.ToString(limit[0]);
					dgv.Rows[rowIndex].Cells[uL].Value = limit[0];
				}
			}
			// Focusing C_3_1 and then the grid lets whatever validation the limit box carries run
			// as it loses focus.
			upperLimit.Focus();
			dgv.Focus();
		}

		[Localizable(false)]
		private void SetLowerLimit(int rowIndex, DataGridView dgv)
		{
			// Shows the clamped lower limit in C_1_0 and focuses it and then the grid, in the same
			// order as SetUpperLimit.
			int index = pnlTest.Controls.IndexOfKey("C_1_0");
			Control lowerLimit = pnlTest.Controls[index];
			if (dgv != null)
			{
				DataGridViewColumn dataGridViewColumn = dgv.Columns["LowerLimit"];
				if (dataGridViewColumn != null)
				{
					int lL = dataGridViewColumn.Index;
					int[] limit = CalLimit.GetLimits();
					// Same clamping as SetUpperLimit.
					if (Convert.ToInt32((dgv.Rows[rowIndex].Cells[lL].Value)) >= limit[0] && Convert.ToInt32((dgv.Rows[rowIndex].Cells[lL].Value)) <= limit[1])
						lowerLimit.Text = Convert.ToString((dgv.Rows[rowIndex].Cells[lL].Value));
					else if (Convert.ToInt32((dgv.Rows[rowIndex].Cells[lL].Value)) > limit[1])
					{
						lowerLimit.Text = Convert.ToString(limit[1]);
						dgv.Rows[rowIndex].Cells[lL].Value = limit[1];
					}
					else
					{
						lowerLimit.Text = Convert.ToString(limit[0]);
						dgv.Rows[rowIndex].Cells[lL].Value = limit[0];
					}
				}
				lowerLimit.Focus();
				dgv.Focus();
			}
		}

		/// <summary>
		/// Keeps the pan number cell within 0 to 50 and copies the number to
		/// SampleInfo_SamplePanNumber, focusing it and then the grid.
		/// </summary>
		private void SetPanNumber(int rowIndex, DataGridView dgv)
		{
			if (dgv != null)
			{
				DataGridViewColumn dataGridViewColumn = dgv.Columns["PanNumber"];
				if (dataGridViewColumn != null)
				{
					int sPN = dataGridViewColumn.Index;
					int panNumber = Convert.ToInt32((dgv.Rows[rowIndex].Cells[sPN].Value));
					if (panNumber < 0)
						dgv.Rows[rowIndex].Cells[sPN].Value = "0";
					if (panNumber > 50)
						dgv.Rows[rowIndex].Cells[sPN].Value = 50;

					SampleInfo_SamplePanNumber.Text = Convert.ToString(panNumber);

				}
				SampleInfo_SamplePanNumber.Focus();
				dgv.Focus();
			}
		}

		/// <summary>
		/// Copies the row's sample size into SampleInfo_SampleSize, then focuses that box and the
		/// grid.
		/// </summary>
		private void SetSampleSize(int rowIndex, DataGridView dgv)
		{
			if (dgv != null)
			{
				DataGridViewColumn dataGridViewColumn = dgv.Columns["SampleSize"];
				if (dataGridViewColumn != null)
				{
					int sS = dataGridViewColumn.Index;
					SampleInfo_SampleSize.Text = Convert.ToString((dgv.Rows[rowIndex].Cells[sS].Value));
				}
				SampleInfo_SampleSize.Focus();
				dgv.Focus();
			}
		}

		/// <summary>
		/// Copies the row's pan mass into SampleInfo_SamplePanMass, then focuses that box and the
		/// grid.
		/// </summary>
		private void SetPanMass(int rowIndex, DataGridView dgv)
		{
			if (dgv != null)
			{
				DataGridViewColumn dataGridViewColumn = dgv.Columns["PanMass"];
				if (dataGridViewColumn != null)
				{
					int pM = dataGridViewColumn.Index;
					SampleInfo_SamplePanMass.Text = Convert.ToString((dgv.Rows[rowIndex].Cells[pM].Value));
				}
				SampleInfo_SamplePanMass.Focus();
				dgv.Focus();
			}
		}

		/// <summary>
		/// Saves the grid rows, mode controls and criteria as the last-used state. It loads the
		/// local Temperature calibration template, edits its layout entries, and writes the
		/// serialized list into this form's Test layout, which CreatCalibrationProcedure then
		/// saves. InitialDataGridView later rebuilds the rows from C_DataRowInfo and
		/// C_DataRowInfo2.
		/// </summary>
		private void SetLayoutLastUsedTemperature(string grid1RowData, string grid2RowData = "")
		{
			object template;

			if (TemplateName == "DSC.CalibrationTypes.Temperature")
				template = iiAccessor.OpenTemplateFile(iiAccessor.LocalCalTemplatePath + @"\" + "DSC.CalibrationTypes.Temperature" + ".tmp");
			else 
				template = iiAccessor.OpenTemplateFile(iiAccessor.LocalCalTemplatePath + @"\" + "DSC.CalibrationTypes.Temperature" + ".tmp");

			object templateTest = iiAccessor.GetObjectField("Test", template);

			List<ControlObj> ctrlObjs = TAMethodHelper.GetLayoutObjects(templateTest);

			foreach (ControlObj ctrlObj in ctrlObjs)
			{
				if (ctrlObj.Name == "C_DataRowInfo")
					ctrlObj.Text = grid1RowData;

				// An empty second table leaves the template's C_DataRowInfo2 text unchanged.
				if (ctrlObj.Name == "C_DataRowInfo2" && grid2RowData != String.Empty)
					ctrlObj.Text = grid2RowData;

				// Every CheckBox and RadioButton entry in the template must have a control of the
				// same name in pnlTest.
				if (ctrlObj.ControlType == "CheckBox")
					ctrlObj.Checked = ((CheckBox)pnlTest.Controls[ctrlObj.Name]).Checked;

				if (ctrlObj.ControlType == "RadioButton")
					ctrlObj.Checked = ((RadioButton)pnlTest.Controls[ctrlObj.Name]).Checked;

                if (ctrlObj.Name == "L_VerificationCriteria")
                {
                    // Criteria are stored as temperature~enthalpy in invariant form, together with
                    // the label's Enabled and Visible state.
                    ctrlObj.Text = double.Parse(pnlTest.Controls["C_TemperatureText"].Text, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + "~" +
                                    double.Parse(pnlTest.Controls["C_EnthalpyText"].Text, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    ctrlObj.Enabled = pnlTest.Controls["L_VerificationCriteria"].Enabled;
                    ctrlObj.Visible = pnlTest.Controls["L_VerificationCriteria"].Visible;
                }
            }

			XmlSerializer xmlSerializer = new XmlSerializer(ctrlObjs.GetType());
			MemoryStream ms = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);
			xmlSerializer.Serialize(writer, ctrlObjs);
			writer.Close();
			string xmlMethodTemplateLayout = new UTF8Encoding().GetString(ms.ToArray());
			iiAccessor.SetObjectField("Layout", Test, new object[] { new TAStringSet(xmlMethodTemplateLayout) });

		}

		/// <summary>
		/// Writes a heat-capacity upper limit into C_3_1 or C_7_1 depending on calType. It is
		/// capped by the max of the TADoubleSet in the control's Tag and written with two decimals
		/// in the current culture. With a max of 300, 350.456 becomes 300.00 and 250.456 becomes
		/// 250.46. Other calibration types throw NotSupportedException.
		/// </summary>
		private void SetHeatCapacityUpperLimit(float upperLimit)
		{
            string cmbName;

            switch (calType)
            {
                case "DSC.CalibrationTypes.StdHeatCapacity":
                    cmbName = "C_3_1";
                    break;
                case "DSC.ModulatedTypes.RevHeatCapacity":
                    cmbName = "C_7_1";
                    break;
                default:
                    throw new NotSupportedException(Resources.ProcedureTemplate_SetHeatCapacityUpperLimit_The_template_is_not_supported_);
            }

			int index = pnlTest.Controls.IndexOfKey(cmbName);
			Control control = pnlTest.Controls[index];
			TADoubleSet max;
		    

            if ((max = control.Tag as TADoubleSet) != null && max.max < upperLimit)
            {
                upperLimit = (float)max.max;
            }
            control.Text = upperLimit.ToString("F2");
		}

		/// <summary>
		/// Writes the lower limit into C_0_0 or C_1_0 without any cap, using Convert.ToString in
		/// the current culture.
		/// </summary>
		private void SetHeatCapacityLowerLimit(float lowerLimit)
		{
            string cmbName;

            switch (calType)
            {
                case "DSC.CalibrationTypes.StdHeatCapacity":
                    cmbName = "C_0_0";
                    break;
                case "DSC.ModulatedTypes.RevHeatCapacity":
                    cmbName = "C_1_0";
                    break;
                default:
                    throw new NotSupportedException(Resources.ProcedureTemplate_SetHeatCapacityUpperLimit_The_template_is_not_supported_);
            }

			int index = pnlTest.Controls.IndexOfKey(cmbName);
			Control control = pnlTest.Controls[index];
		
            control.Text = Convert.ToString(lowerLimit);
		}

		/// <summary>
		/// Sizes the grid to its header plus all row heights plus 3, and the form to the sample
		/// panel plus the grid's bottom plus 46. A 25-pixel header and two 22-pixel rows give a
		/// grid 72 high. The grid needs at least one column.
		/// </summary>
		private void SetGridViewHeight(DataGridView dgv)
		{
			// Layout is suspended while both heights change.
			SuspendLayout();
			int height = dgv.Columns[0].HeaderCell.Size.Height;
			for (int i = 0; i < dgv.Rows.Count; i++)
			{
				height += dgv.Rows[i].Height;
			}
			dgv.Height = height + 3;
			Height = pnlSampleInfo.Height + dgv.Bottom + 26 + 20;
			ResumeLayout();
		}

		/// <summary>
		/// Adds a new control of the kind named by the clicked menu item at the menu's top-left,
		/// converted into pnlTest coordinates, with drag and size handlers attached. New controls
		/// get fixed names such as NewLabel, and the material grid is named C_DataGrid. An unknown
		/// menu item throws NotImplementedException.
		/// </summary>
		private void OnAddControl(object sender, EventArgs e)
		{
			ToolStripDropDownItem controlToAdd = sender as ToolStripDropDownItem;
			if (controlToAdd != null)
			{
				string controlType = controlToAdd.Name;
				Point p = pnlTest.PointToClient(new Point(contextMenu4Controls.Left, contextMenu4Controls.Top));

				Control ctrl;
				if (controlType == "labelToolStripMenuItem")
				{
					ctrl = new Label
					{
						Name = "NewLabel",
						Text = Resources.Editme
					};
				}
				else if (controlType == "buttonToolStripMenuItem")
				{
					ctrl = new Button
					{
						Name = "NewButton",
						Text = Resources.Name_me
					};
				}
				else if (controlType == "textBoxToolStripMenuItem")
				{
					ctrl = new TextBox
					{
						Name = "NewTextBox"
					};
				}
				else if (controlType == "checkBoxToolStripMenuItem")
				{
					ctrl = new CheckBox
					{
						Name = "newCheckBox",
						Text = Resources.Editme
					};
				}
				else if (controlType == "radioButtonToolStripMenuItem")
				{
					ctrl = new RadioButton
					{
						Name = "NewRadioButton",
						Text = Resources.Editme
					};
				}
				else if (controlType == "comboBoxToolStripMenuItem")
				{
					ctrl = new ComboBox();
					(ctrl as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
					ctrl.Name = "NewComboBox";
					ctrl.Text = Resources.Editme;
				}
				else if (controlType == "listViewToolStripMenuItem")
				{
					ctrl = new ListView();
					(ctrl as ListView).View = View.Details;
					ctrl.Name = "NewListView";
					ctrl.Text = Resources.Editme;
				}
				else if (controlType == "materialGridToolStripMenuItem")
				{
					ctrl = new DataGridView { Name = "C_DataGrid" };
				}
				else
					throw new NotImplementedException(Resources.ProcedureTemplate_OnAddControl_The_control_type_has_not_been_implemented_);

				ctrl.Location = p;
				pnlTest.Controls.Add(ctrl);

				ctrl.MouseDown += OnControlMouseDown;
				ctrl.MouseUp += OnControlMouseUp;
				ctrl.MouseEnter += OnControlMouseEnter;
				ctrl.MouseMove += OnControlMouseMove;

			}
		}


		/// <summary>
		/// Removes from pnlTest the last control the pointer entered and forgets it; Remove leaves
		/// pnlTest unchanged for a control it does not contain.
		/// </summary>
		private void OnDeleteControl(object sender, EventArgs e)
		{
			if (_curControl != null)
			{
				pnlTest.Controls.Remove(_curControl);
				_curControl = null;
			}
		}

		/// <summary>
		/// Shows the property editor for the last control the pointer entered, applies its tooltip,
		/// then sets visibility by colour. A hidden control in the designer panel is shown with the
		/// hide mask, in its enabled or disabled variant. A control with the hide mask is made
		/// visible, one with the disable mask is enabled, and any other gets the window background.
		/// </summary>
		private void OnControlProperties(object sender, EventArgs e)
		{
			if (_curControl == null)
				return;

			ControlObjPropertyForm frmObjProp = new ControlObjPropertyForm(_curControl, toolTip1);
			frmObjProp.ShowDialog();
			toolTip1.SetToolTip(_curControl, frmObjProp.Tooltip);

			if (!_curControl.Visible && IsInDesigner(_curControl.Parent))
			{
				_curControl.Visible = true;
				_curControl.BackColor = _curControl.Enabled ? TAMethodHelper.ColorHideMask : TAMethodHelper.ColorDisableHideMask;
			}
			else if (_curControl.BackColor == TAMethodHelper.ColorHideMask)
			{
				_curControl.Visible = true;
			}
			else if (_curControl.BackColor == TAMethodHelper.ColorDisableMask)
			{
				_curControl.Enabled = true;
			}
			else
			{
				_curControl.BackColor = SystemColors.Window;
			}
		}

		/// <summary>
		/// Accepts a drop, as a copy, only when the dragged data is a selection of items from
		/// methodEditListView, and tells the list view whether a drag is in progress.
		/// </summary>
		private void pnlTest_DragEnter(object sender, DragEventArgs e)
		{
			string[] formats = e.Data.GetFormats();

			if (e.Data.GetDataPresent(formats[0]))
			{
				var selectedItems = (ListView.SelectedListViewItemCollection)e.Data.GetData("System.Windows.Forms.ListView+SelectedListViewItemCollection");
				if (selectedItems[0].ListView.Name == "methodEditListView")
				{
					e.Effect = DragDropEffects.Copy;
					methodEditListView.IsDragging = true;
					return;
				}
			}

			e.Effect = DragDropEffects.None;
			methodEditListView.IsDragging = false;
		}

		/// <summary>
		/// On drop, the segment list is refilled for editing with the design accessor's startup
		/// data, which lays out segment controls on pnlTest. The new controls then get drag and
		/// size handlers.
		/// </summary>
		private void pnlTest_DragDrop(object sender, DragEventArgs e)
		{
			string[] formats = e.Data.GetFormats();

			if (e.Data.GetDataPresent(formats[0]))
			{
				methodEditListView.Accessor = iiAccessor.GetDesignAccessor(null);
				methodEditListView.Editing = true;
				TAMethodHelper.FillSegmentList(Segments, false, true, methodEditListView.Accessor.Startup, methodEditListView, pnlTest);

				//Bind all the new controls to size/move event;
				BindSizeingMoveEvents();
			}
		}

		/// <summary>
		/// Reuses the segment source window unless it is missing or disposed, and on each click
		/// places it at the link's bottom-right corner in screen coordinates.
		/// </summary>
		private void linkAddSegments_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (segmentSourceForm == null || segmentSourceForm.IsDisposed)
			{
			    methodEditListView.Accessor = iiAccessor.GetDesignAccessor(null);
			    segmentSourceForm = new TAMethodSourceForm(methodEditListView.Accessor, methodEditListView);
			    segmentSourceForm.Show();
			}

			Point defaultPoint = new Point(linkAddSegments.Bounds.Right, linkAddSegments.Bounds.Bottom);

			segmentSourceForm.Location = pnlTestInfo.PointToScreen(defaultPoint);
			segmentSourceForm.Visible = true;
			segmentSourceForm.BringToFront();
		}

		/// <summary>
		/// Removes every C_ or L_ control from pnlTest, leaving designer controls such as sizeGrip
		/// and pnlButtons. Going from the last index down keeps the unvisited indexes stable:
		/// removing index 3 of 5 shifts only index 4, which was already checked.
		/// </summary>
		private void clearEditSpaceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int count = pnlTest.Controls.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				if (pnlTest.Controls[i].Name.StartsWith("C_") || pnlTest.Controls[i].Name.StartsWith("L_"))
					pnlTest.Controls.RemoveAt(i);
			}
		}

		/// <summary>
		/// True only for pnlTest placed directly in pnlTemplate, compared by name; a null or
		/// parentless container gives false.
		/// </summary>
		public bool IsInDesigner(Control containerIn)
		{
			if (containerIn == null || containerIn.Parent == null)
				return false;
			return containerIn.Name == pnlTest.Name && containerIn.Parent.Name == pnlTemplate.Name;
		}

        /// <summary>
        /// Refills cmbStandards from the heat-capacity or temperature standards according to
        /// calType, then restores the text it had before the refill.
        /// </summary>
        private void cmbStandards_DropDown(object sender, EventArgs e)
		{
			IHasInstrument hasInstrument = CalroVex.Utils.MainApp.App as IHasInstrument;
			if (hasInstrument != null)
			{
				string currentText = cmbStandards.Text;
				var dscInstrument = hasInstrument.Instrument as DSCInstrument;

				if (calType == "DSC.CalibrationTypes.StdHeatCapacity" || calType == "DSC.ModulatedTypes.RevHeatCapacity")
				{
					dscInstrument.HeatCapacityStandards.FillStandardsComboBox(cmbStandards);
				}
				else
				{
					dscInstrument.Standards.FillStandardsComboBox(cmbStandards);
				}

				cmbStandards.Text = currentText;
			}
		}

		/// <summary>
		/// Redoes the temperature layout, then shows the temperature criterion, and also the
		/// enthalpy criterion for templates other than Temperature.
		/// </summary>
		private void ShowVerCriteria()
		{
			UpdateTempCalLayout();
			pnlTest.Controls["L_TemperatureVerification"].Show();
			pnlTest.Controls["C_TemperatureText"].Show();
			pnlTest.Controls["L_TemperatureUnits"].Show();

			if (TemplateName != "DSC.CalibrationTypes.Temperature")
			{
				pnlTest.Controls["L_EnthalpyVerification"].Show();
				pnlTest.Controls["C_EnthalpyText"].Show();
				pnlTest.Controls["L_EnthalpyUnits"].Show();
			}
		}

		/// <summary>
		/// Hides all six criteria controls, temperature and enthalpy alike.
		/// </summary>
		private void HideCriteria()
		{
			pnlTest.Controls["L_TemperatureVerification"].Hide();
			pnlTest.Controls["C_TemperatureText"].Hide();
			pnlTest.Controls["L_TemperatureUnits"].Hide();

			pnlTest.Controls["L_EnthalpyVerification"].Hide();
			pnlTest.Controls["C_EnthalpyText"].Hide();
			pnlTest.Controls["L_EnthalpyUnits"].Hide();
		}
		#endregion private methodes
	}
}
