using System;
using System.ComponentModel;
using System.IO;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	/// <summary>
	/// The default ViewSettings class for thermal objects.  The default class provides some
	/// basic documentation/persistence mechanisms.  Specific implementations are used
	/// for each tab.
	/// </summary>
	public class ThermalViewSettingsBase : AppViewSettingsBase
	{

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewType">Describes the general type of view to be re-instantiated.</param>
		public ThermalViewSettingsBase(AppViewType viewType) : base((int)viewType)
		{
			// Each settings instance gets its own experiment id, and FillCalDetails copies it into
			// every record it fills, so all calibrations from one view share this id.
			CalibrationId = Guid.NewGuid();
			// by default, the tzero id is empty, because nothing is being shared... set only
			// by the calstd and tzerofull autocals
			TZeroCalId = Guid.Empty;
			// These are resource-style key strings rather than display text, which is why the
			// properties are marked not localizable.
			PanType = "DSC.PanType.None";
			GasType = "Common.GasType.None";
			// Zero stands for no rate chosen yet; FillCalDetails stores it as a float as it is.
			HeatingRate = 0.0;
			HeatFlowType = "T4P";
		}

		/// <summary>
		/// For views that go back to the calibration form, this will go to the calibration object for that experiment.
		/// </summary>
		public Guid CalibrationId
		{
			get;
			set;
		}

		/// <summary>
		/// For views that might share an tzero calibration GUID.  Presently, this is only relevant to the autocals for
		/// calstd and tzero full.
		/// </summary>
		public Guid TZeroCalId
		{
			get;
			set;
		}

		/// <summary>
		/// The pan type for the calibration.
		/// </summary>
		[Localizable(false)]
		public string PanType { get; set; }

		/// <summary>
		/// The gas type of the calibration.
		/// </summary>
		[Localizable(false)]
		public string GasType { get; set; }

		/// <summary>
		/// The heating rate of the calibration.
		/// </summary>
		public double HeatingRate { get; set; }

		/// <summary>
		/// The heat flow type of the calibration.
		/// </summary>
		[Localizable(false)]
		public string HeatFlowType { get; set; }

		/// <summary>
		/// This will be used by the AutoCals to indicate what mode of operation they should be going into
		/// when they were launched.
		/// </summary>
		public AutoCalAction AnalysisMode { get; set; }

		/// <summary>
		/// Fills calibration details of the calibration entry.
		/// </summary>
		/// <param name="calData">The calibration data for which to fill the calibration results.</param>
		public void FillCalDetails(dbBaseCalData calData)
		{
			calData.datetime = DateTime.Now;
			// The experiment id ties the record back to this view's calibration, while the
			// calibration id below is new on every call, so filling twice gives two distinct
			// records.
			calData.experimentGuid = CalibrationId.ToString();
			calData.calibrationGuid = Guid.NewGuid().ToString();
			calData.panType = PanType;
			calData.purgeGas = GasType;
			calData.heatingRate = (float)HeatingRate;
			calData.heatFlowType = HeatFlowType;

			// default value for now
			calData.mass = (float)0.0;
			// Mass, material, cell serial and cooler type are placeholder values, not measurements
			// taken from the view.
			calData.material = Resources.ThermalViewSettingsBase_FillCalDetails_Unobtainium;
			calData.cellSerialNumber = Resources.StringDoNotCare;
			calData.coolerType = Resources.StringDoNotCare;
		}

		/// <summary>
		/// Do the fast read.
		/// </summary>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="log">The associated log.</param>
		/// <param name="o">The opaque source object.</param>
		/// <returns>True if the operation succeeded, false otherwise.</returns>
		public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
		{
			// Read and write share the same lock so one instance is never read and written at the
			// same time.
			lock (Key)
			{
				FastSerializationReadHelper2 helper = new FastSerializationReadHelper2(ObjectTypeId, Version, reader, log, this);
				byte thisVersion; int thisByteCount;
				// The content is read only when the header check passes, and the result of
				// FastReadContent is ignored; the return value reflects only the header.
				bool doRead = helper.PreRead(out thisVersion, out thisByteCount);
				if (doRead)
				{
					FastReadContent(reader, log, thisVersion, thisByteCount, o);
					helper.PostRead();
				}
				return doRead;
			}
		}

		/// <summary>
		/// Do the fast write.
		/// </summary>
		/// <param name="writer">The writer to write to.</param>
		/// <param name="o">The source to write from.</param>
		public override void FastWrite(BinaryWriter writer, object o)
		{
			lock (Key)
			{
				// The type id and version written here must match what FastRead passes to its
				// helper, or saved settings will fail to read back.
				FastSerializationWriteHelper2 helper = new FastSerializationWriteHelper2(ObjectTypeId, Version, writer);
				helper.PreWrite();
				FastWriteContent(writer, o);
				helper.PostWrite();
			}
		}

		/// <summary>
		/// Do the contents of the fast read.  This is provided so that derived classes can override.
		/// </summary>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="log">The associated log.</param>
		/// <param name="thisVersion">The instantiated version.</param>
		/// <param name="thisByteCount">The instantiated byte count.</param>
		/// <param name="o">The opaque source object.</param>
		/// <returns>True if successful, false otherwise.</returns>
		protected virtual bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
		{
			// The base class adds no fields of its own to the stream, so derived classes own the
			// whole content layout.
			return true;
		}

		/// <summary>
		/// Do the write mechanism.  This is provided so that derived tabs can override.
		/// </summary>
		/// <param name="writer">The writer to write to.</param>
		/// <param name="o">The source opaque object.</param>
		protected virtual void FastWriteContent(BinaryWriter writer, object o)
		{
		}

		/// <summary>
		/// Comes from objTypeId, which derived classes set; if they never set it, it stays zero.
		/// </summary>
		private short ObjectTypeId
		{
			get { return objTypeId; }
		}

		private byte Version
		{
			// Raise this when the written layout changes, so older data can be told apart by
			// thisVersion.
			get { return 1; }
		}


		/// <summary>
		/// Connects the view.
		/// </summary>
		/// <param name="tab">The view to connect to.</param>
		public void ConnectView(IAppView tab)
		{
			PhysicalView = tab;
		}

		/// <summary>
		/// Disconnects the view.
		/// </summary>
		public void DisconnectView()
		{
			PhysicalView = null;
		}

		/// <summary>
		/// Type ID used for serialization.
		/// </summary>
		protected short objTypeId;
	}
}
