/*
 * Builds the list of calibration documents offered for the DSC instrument and creates document
 * instances by type. The constructor fills the inherited settings list, adding the experiment-list
 * and service entries only when the current user is permitted them. CreateDocument then maps a
 * document type to a new document and hands it the instrument's accessor.
 */
using System.Windows.Forms;

using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.Utils;
using CalroVex.PublicInterfaces.Guardian;

using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalInstruments.NGDSC;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// A controller class to manage the different documents associated 
    /// with Calibration process
    /// </summary>
    public class CalibrationDocumentsManager : CalibrationDocumentsManagerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationDocumentsManager"/> class.
        /// </summary>
		public CalibrationDocumentsManager()
        {
            // Populates the settings list as soon as the manager is constructed.
            AddDocumentSettings();
        }

        /// <summary>
        /// Adds the document settings.
        /// </summary>
        protected override sealed void AddDocumentSettings()
        {
            // The general document is added unconditionally.
            settings.Add(new CalibrationDocumentSettings((int)ThermalCalibrationDocumentType.General,
                        GeneralCalibrationDoc.DocumentTitle, GeneralCalibrationDoc.DocumentDescription, GeneralCalibrationDoc.DocumentImage));

            // With no Guardian configured, every user gets the experiment list; otherwise only
            // users who have the calibrate instrument setting enabled get it.
            if (MainApp.App.Guardian == null ||  MainApp.App.Guardian.CurrentUser.IsEnabled(SettingConstants.CalibrateInstrumentSettingGuid))
            settings.Add(new CalibrationDocumentSettings((int)ThermalCalibrationDocumentType.ExperimentList,
                        ExperimentCalibrationDoc.DocumentTitle, ExperimentCalibrationDoc.DocumentDescription, ExperimentCalibrationDoc.DocumentImage));

            // Relies on the UserLevel ordering: Advanced, and any level that compares lower, sees
            // the service document.
            if (MainApp.App.UserLevel <= UserLevel.Advanced)
	            {
                    settings.Add(new CalibrationDocumentSettings((int)ThermalCalibrationDocumentType.Service,
                                ServiceCalibrationDoc.DocumentTitle, ServiceCalibrationDoc.DocumentDescription, ServiceCalibrationDoc.DocumentImage));
                }
        }

        /// <summary>
        /// creates a new document instance of the specified type
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        protected override ThermalCalibrationBaseDoc CreateDocument(ThermalCalibrationDocumentType type)
        {
            ThermalCalibrationBaseDoc newDoc = null;

            // Temperature and Verification documents can be created here even though
            // AddDocumentSettings lists neither of them.
            switch (type)
            {
                case ThermalCalibrationDocumentType.General:
                    newDoc = new GeneralCalibrationDoc();
                    break;
                case ThermalCalibrationDocumentType.ExperimentList:
                    newDoc = new ExperimentCalibrationDoc();
                    break;
                case ThermalCalibrationDocumentType.Temperature:
                    newDoc = new TemperatureCalibrationDoc();
                    break;
                case ThermalCalibrationDocumentType.Verification:
                    newDoc = new VerificationDoc();
                    break;
                case ThermalCalibrationDocumentType.Service:
                    newDoc = new ServiceCalibrationDoc();
                    break;
                // Any other type leaves newDoc null, and null is returned.
                default:                    
                    break;
            }

            // The accessor is set only when the instrument is a DSCInstrument; otherwise the
            // document is returned without one.
            if (newDoc != null && this.Instrument is DSCInstrument)
            {
                newDoc.Accessor = (this.Instrument as DSCInstrument).Accessor;
            }

            return newDoc;
        }

    }
}
