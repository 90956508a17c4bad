/*
 * Defines the temperature system calibration document, a ThermalCalibrationBaseDoc that passes the
 * temperature view type and DSCAppViewFactory to the base constructor. Its static title,
 * description and image feed the document registry. The title and the file name come from the same
 * resource, and Image16 wraps the small image through MakeFullImage.
 */
using System.Drawing;

using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	using ThermalGeneral.Calibrations;

	using Utils;
	using XmlRpc.BaseInterface;

	internal sealed class TemperatureCalibrationDoc : ThermalCalibrationBaseDoc
	{
		#region Constructors

		public TemperatureCalibrationDoc()
            : base(AppViewType.IstTemperatureCalibration, typeof(DSCAppViewFactory))
		{
		}

		#endregion Constructors

		#region Public Properties

		public override ThermalCalibrationDocumentType DocumentType {get{ return ThermalCalibrationDocumentType.TemperatureSystem;}}

		/// <summary>
		/// The getter returns the fixed resource text whatever was last assigned; the setter only
		/// stores the value in the base.
		/// </summary>
		public override string FileName
		{
			get{return  Resources.Temperature;}
			set{base.FileName = value;}
		}

		#endregion Public Properties

		#region Protected Properties

		protected override AppViewType AppViewType{ get { return AppViewType.IstTemperatureCalibration;}}

		#endregion Protected Properties

		#region Static Reading/Writing Registry stuff

		public static string DocumentTitle{get{return  Resources.Temperature;}}
		public static string DocumentDescription{get{return Resources.TemperatureCalibrationDescription;}}
		public static Image DocumentImage{get{return Resources.environmental_small;}}

        public override System.Drawing.Image Image16 { get { return this.MakeFullImage(DocumentImage); } }

		#endregion Static Reading/Writing Registry stuff

	}
}
