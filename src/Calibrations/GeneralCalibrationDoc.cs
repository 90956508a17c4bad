/*
 * Defines the general calibration document, a ThermalCalibrationBaseDoc that passes its view type
 * and DSCAppViewFactory to the base constructor and reports itself as the General document type.
 * Its static title, description and image feed the document registry. Title and description come
 * from the same resource, and Image16 passes the image through MakeFullImage.
 */
using System.Drawing;

using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	using ThermalGeneral.Calibrations;

	using Utils;
	using XmlRpc.BaseInterface;

	internal sealed class GeneralCalibrationDoc : ThermalCalibrationBaseDoc
	{
		#region Constructors

		public GeneralCalibrationDoc()
            : base(AppViewType.IstUnversalCalibration, typeof(DSCAppViewFactory))
		{
		}

		#endregion Constructors

		#region Public Properties

		public override ThermalCalibrationDocumentType DocumentType {get{ return ThermalCalibrationDocumentType.General;}}

		/// <summary>
		/// The getter always returns the resource title, so a value given to the setter is stored
		/// by the base but never read back through this property.
		/// </summary>
		public override string FileName
		{
			get{return  Resources.CalibrationDataTitle;}
			set{base.FileName = value;}
		}

		#endregion Public Properties

		#region Protected Properties

		protected override AppViewType AppViewType{ get { return AppViewType.IstUnversalCalibration;}}

		#endregion Protected Properties

		#region Static Reading/Writing Registry stuff

		public static string DocumentTitle{get{return Resources.CalibrationDataTitle;}}
		public static string DocumentDescription{get{return Resources.CalibrationDataTitle;}}
		public static Image DocumentImage{get{return Resources.General16;}}

        public override System.Drawing.Image Image16 { get { return this.MakeFullImage(DocumentImage); } }

		#endregion Static Reading/Writing Registry stuff

	}
}
