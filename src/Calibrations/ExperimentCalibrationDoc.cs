using System;
using System.Drawing;

using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Utils;
using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    // class to create a specialized Results Document
    sealed class ExperimentCalibrationDoc : ThermalCalibrationBaseDoc
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ExperimentCalibrationDoc"/> class.
        /// </summary>
        public ExperimentCalibrationDoc()
            : base(AppViewType.ExperimentCalibration, typeof(DSCAppViewFactory))
        {}
        #endregion

        #region Properties
        /// <summary>
        /// Gets the type of the document.
        /// </summary>
        /// <value>The type of the document.</value>
        public override ThermalCalibrationDocumentType DocumentType
        {
            get
            {
                return ThermalCalibrationDocumentType.ExperimentList;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The file name is always the localized title; a value set is passed to the base but never
        /// read back here.
        /// </summary>
        public override string FileName
        {
            get { return Resources.CalExperimentListTitle; }
            set { base.FileName = value; }
        }
        protected override AppViewType AppViewType
        {
            get
            {
                return AppViewType.ExperimentCalibration;
            }
        }

        /// <summary>
        /// Title, description and image are static so the manager can list this document before any
        /// instance exists.
        /// </summary>
        public static string DocumentTitle
        {
            get { return Resources.CalExperimentListTitle; }
        }
        public static string DocumentDescription
        {
            get { return Resources.CalExperimentFlyOver; }
        }
        /// <summary>
        /// Gets the document image.
        /// </summary>
        /// <value>The document image.</value>
        public static Image DocumentImage
        {
            get
            {
                return Resources.General16;
            }
        }

        /// <summary>
        /// Gets the image for the document Single Calibration.
        /// </summary>
        /// <value></value>
        public override Image Image16 { get { return MakeFullImage(DocumentImage); } }
        #endregion
    }
}
