// Stand-in for the host program's calibration document framework (CalroVex.ThermalGeneral.Calibrations):
// the kinds of calibration document, the entries of the calibration list, the base of the plug-in's
// document manager and the base of its calibration documents. A document opens by making its view
// through the plug-in's view factory, as the host's document area does.
using System;
using System.Collections.Generic;
using System.Drawing;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral.Calibrations
{
    /// <summary>The kinds of calibration document; two names of one kind are one value.</summary>
    public enum ThermalCalibrationDocumentType
    {
        General,
        ExperimentList,
        Temperature,
        Verification,
        Service,
        TemperatureSystem = Temperature,
        ServiceCalibration = Service,
    }

    /// <summary>An entry of the calibration list: the kind of document it opens, with its title, description and image.</summary>
    public class CalibrationDocumentSettings
    {
        public CalibrationDocumentSettings(int type, string title, string description, Image image)
        {
            Type = type;
            Title = title;
            Description = description;
            Image = image;
        }

        public int Type { get; }

        public string Title { get; }

        public string Description { get; }

        public Image Image { get; }
    }

    /// <summary>
    /// Keeps the list of calibration documents an instrument offers and opens them: each kind is
    /// made once by the plug-in's <see cref="CreateDocument"/> and then reused.
    /// </summary>
    public abstract class CalibrationDocumentsManagerBase
    {
        /// <summary>The entries of the list, filled by the plug-in's <see cref="AddDocumentSettings"/>.</summary>
        protected readonly List<CalibrationDocumentSettings> settings = new List<CalibrationDocumentSettings>();

        private readonly Dictionary<ThermalCalibrationDocumentType, ThermalCalibrationBaseDoc> openDocuments =
            new Dictionary<ThermalCalibrationDocumentType, ThermalCalibrationBaseDoc>();

        /// <summary>The entries of the list, in the order they were added.</summary>
        public IList<CalibrationDocumentSettings> DocumentSettings => settings.AsReadOnly();

        /// <summary>The host's instrument.</summary>
        public IInstrument Instrument => (MainApp.App as IHasInstrument)?.Instrument;

        /// <summary>Adds the entries of the list.</summary>
        protected virtual void AddDocumentSettings()
        {
        }

        /// <summary>Makes a new document of that kind, or null when the plug-in has none.</summary>
        protected virtual ThermalCalibrationBaseDoc CreateDocument(ThermalCalibrationDocumentType type)
        {
            return null;
        }

        /// <summary>
        /// Opens the document of that kind: the one already open, else a new one from
        /// <see cref="CreateDocument"/>; it becomes the host's active document, which shows its
        /// view. Null when the plug-in makes no document of that kind.
        /// </summary>
        public ThermalCalibrationBaseDoc OpenDocument(ThermalCalibrationDocumentType type)
        {
            ThermalCalibrationBaseDoc doc;
            if (!openDocuments.TryGetValue(type, out doc) || doc.IsClosed)
            {
                doc = CreateDocument(type);
                if (doc == null)
                {
                    return null;
                }
                openDocuments[type] = doc;
            }
            IDocViewApp host = MainApp.App as IDocViewApp;
            if (host != null)
            {
                host.ActiveDoc = doc;
            }
            return doc;
        }
    }

    public abstract partial class ThermalCalibrationBaseDoc
    {
        private readonly AppViewType viewType;

        protected ThermalCalibrationBaseDoc(AppViewType viewType, Type factoryType)
        {
            this.viewType = viewType;
            FactoryType = factoryType;
        }

        /// <summary>The name of the calibration document whose view was shown last.</summary>
        public static string ActiveDocumentName { get; set; }

        public abstract ThermalCalibrationDocumentType DocumentType { get; }

        public virtual string FileName { get; set; }

        /// <summary>The kind of view the document opens in.</summary>
        protected virtual AppViewType AppViewType => viewType;

        /// <summary>The plug-in's view factory (an <see cref="IAppViewFactory"/> with a parameterless constructor).</summary>
        public Type FactoryType { get; }

        /// <summary>The accessor of the instrument the document belongs to.</summary>
        public iiAccessor Accessor { get; set; }

        public virtual Image Image16 => null;

        private IDocTab view;

        /// <summary>The document's view, made at first use through the plug-in's view factory.</summary>
        public IDocTab ActivePhysicalView => view ?? (view = CreateView());

        /// <summary>True once the document's view was made and has been closed (disposed).</summary>
        public bool IsClosed => (view as System.Windows.Forms.Control)?.IsDisposed == true;

        /// <summary>Makes the document's view: default settings of its view kind, then the view, from its factory.</summary>
        protected virtual IDocTab CreateView()
        {
            IAppViewFactory factory = (IAppViewFactory)Activator.CreateInstance(FactoryType);
            IAppViewSettings viewSettings = factory.CreateViewSettings(AppViewType);
            return factory.CreateView(this, viewSettings);
        }

        /// <summary>The image drawn on a 16 x 16 canvas, as the list and the tabs show it.</summary>
        protected Image MakeFullImage(Image image)
        {
            Bitmap full = new Bitmap(16, 16);
            if (image != null)
            {
                using (Graphics g = Graphics.FromImage(full))
                {
                    g.DrawImage(image, 0, 0, 16, 16);
                }
            }
            return full;
        }
    }
}
