using System.Drawing;

using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	using ThermalGeneral.Calibrations;

	using Utils;
	using XmlRpc.BaseInterface;

	/// <summary>
	/// Document for the verification screen. It reuses the General16 icon and always reports the
	/// Verification name.
	/// </summary>
	internal sealed class VerificationDoc : ThermalCalibrationBaseDoc
	{
		#region Constructors

		public VerificationDoc()
            : base(AppViewType.IstVerification, typeof(DSCAppViewFactory))
		{
		}

		#endregion Constructors

		#region Public Properties

		public override ThermalCalibrationDocumentType DocumentType {get{ return ThermalCalibrationDocumentType.Verification;}}

		/// <summary>
		/// The getter ignores assigned names and returns the fixed title.
		/// </summary>
		public override string FileName
		{
			get{return  Resources.Verification;}
			set{base.FileName = value;}
		}

		#endregion Public Properties

		#region Protected Properties

		protected override AppViewType AppViewType{ get { return AppViewType.IstVerification;}}

		#endregion Protected Properties

		#region Static Reading/Writing Registry stuff

		public static string DocumentTitle{get{return  Resources.Verification;}}
		public static string DocumentDescription{get{return Resources.VerificationDescription;}}
		public static Image DocumentImage{get{return Resources.General16;}}

        public override System.Drawing.Image Image16 { get { return this.MakeFullImage(DocumentImage); } }

		#endregion Static Reading/Writing Registry stuff

	}
}
