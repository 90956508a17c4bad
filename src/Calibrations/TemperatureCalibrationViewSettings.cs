/*
 * Holds the view settings for the temperature calibration tab, tying them to one tab through
 * PhysicalView and persisting them with the fast binary serializer. FastRead and FastWrite each
 * lock Key and place the content between a helper's pre and post steps, with ObjectTypeId 0 and
 * Version 1 identifying the record.
 */
using System.IO;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	using CommonComponents.General.FastSerialization;
	using Utils;

	public class TemperatureCalibrationViewSettings : AppViewSettingsBase
	{
		public TemperatureCalibrationViewSettings() : base(AppViewType.IstTemperatureCalibration)
		{
		}

		#region FastRead

		/// <summary>
		/// Content is read, and PostRead run, only when PreRead returns true; that same flag goes
		/// back to the caller.
		/// </summary>
		public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
		{
			lock (Key)
			{
				var helper = new FastSerializationReadHelper2(ObjectTypeId, Version, reader,
					log, this);
				byte thisVersion;
				int thisByteCount;
				bool doRead = helper.PreRead(out thisVersion, out thisByteCount);

				if (doRead)
				{
					FastReadContent(reader, log, thisVersion, thisByteCount, o);
					helper.PostRead();
				}

				return doRead;
			}
		}

		#endregion FastRead

		#region FastWrite

		public override void FastWrite(BinaryWriter writer, object o)
		{
			lock (Key)
			{
				var helper = new FastSerializationWriteHelper2(ObjectTypeId, Version, writer);
				helper.PreWrite();

				FastWriteContent(writer, o);

				helper.PostWrite();
			}
		}
		#endregion
  
		/// <summary>
		/// Reads and writes carry no content of their own, so nothing is stored between the
		/// helpers' pre and post steps.
		/// </summary>
		private bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
		{
			return true;
		}

		private void FastWriteContent(BinaryWriter writer, object o)
		{
		}

		#region FastSerialization Helpers

		/// <summary>
		/// Defines the Version for this class.  This should be the 
		/// only place where Version; is defined!!  Any Read/Write
		/// class depends on this being correct!
		/// </summary>
		private short ObjectTypeId
		{
			get
			{
				return 0;
			}
		}

		private byte Version
		{
			get
			{
				// main version = 1
				return 1;
			}
		}
		#endregion

		#region Connect/Dispose

		/// <summary>
		/// The tab calls this before InitializeComponent; DisconnectView clears the link again
		/// during disposal.
		/// </summary>
		public void ConnectView(IAppView tab)
		{
			PhysicalView = tab;
		}

		public void DisconnectView()
		{
			PhysicalView = null;
		}
		#endregion Connect/Dispose
	}
}
