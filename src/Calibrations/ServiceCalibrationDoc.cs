/*
 * Defines the service calibration document, a ThermalCalibrationBaseDoc whose constructor passes
 * the service view type and DSCAppViewFactory to the base, and whose DocumentType and AppViewType
 * both name the service calibration. Its static item name, description and toolbox image serve the
 * document registry, and Image16 is built from that image by MakeFullImage.
 */
using System.Drawing;

using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	using ThermalGeneral.Calibrations;

	using Utils;

	internal sealed class ServiceCalibrationDoc : ThermalCalibrationBaseDoc
	{
		#region Constructors

		public ServiceCalibrationDoc()
            : base(AppViewType.IstServiceCalibration, typeof(DSCAppViewFactory))
		{
		}

		#endregion Constructors

		#region Public Properties

		public override ThermalCalibrationDocumentType DocumentType {get{ return ThermalCalibrationDocumentType.ServiceCalibration;}}

		/// <summary>
		/// Reads always give the fixed resource title; the setter only forwards to the base, so an
		/// assigned name does not show through this getter.
		/// </summary>
		public override string FileName
		{
			get{return  Resources.ServiceCalibrationTitle;}
			set{base.FileName = value;}
		}

		#endregion Public Properties

		#region Protected Properties

		protected override AppViewType AppViewType{ get { return AppViewType.IstServiceCalibration;}}

		#endregion Protected Properties

		#region Static Reading/Writing Registry stuff

		public static string DocumentTitle{get{return Resources.ServiceCalibrationItemName;}}
		public static string DocumentDescription{get{return Resources.ServiceCalibrationDescription;}}
		public static Image DocumentImage{get{return Resources.toolbox16;}}

        public override System.Drawing.Image Image16 { get { return this.MakeFullImage(DocumentImage); } }

		#endregion Static Reading/Writing Registry stuff

	}
}
