// Stand-in for the host program's main window, its calibration results part (CalroVex.Utils.MainApp):
// the results views of a calibration run made through the instrument's view factory and shown as
// tabs of the document, and graph views of a run's zones on which the melting peaks are integrated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.Analysis.Models.Thermal2;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalGeneral;

namespace CalroVex.Utils
{
    /// <summary>The host application.</summary>
    public interface IApp
    {
        Form MainForm { get; }
    }

    public partial class HostWindow : IApp
    {
        /// <summary>
        /// Shows a view of the document made by the instrument's view factory (e.g. a calibration results
        /// view) in a tab of its own and tells it that it is active; gives the view.
        /// </summary>
        public DocTabBase ShowResultsView(IAppDoc doc, AppViewType type)
        {
            IAppViewFactory factory = (Instrument as ThermalInstrument)?.AppViewFactory;
            if (factory == null)
            {
                return null;
            }
            IAppViewSettings settings = factory.CreateViewSettings(type);
            DocTabBase view = factory.CreateView(doc, settings) as DocTabBase;
            if (view == null)
            {
                return null;
            }
            AppViewSettingsBase baseSettings = settings as AppViewSettingsBase;
            if (baseSettings != null)
            {
                baseSettings.PhysicalView = view;
            }
            (doc as CalibrationResultsDocument)?.AddView(settings, view);
            TabPage page = new TabPage(view.Title ?? type.ToString()) { Tag = doc };
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            documents.TabPages.Add(page);
            documents.SelectedTab = page;
            view.OnViewActivated(true);
            return view;
        }

        /// <summary>
        /// Adds a graph of the zones (of any open results document) to the document's views; only
        /// documents with views have graphs.
        /// </summary>
        public void AddGraphView(IAppDoc doc, List<Guid> zoneIds, GraphAxisDefaultsCollection axisDefaults)
        {
            CalibrationResultsDocument viewable = doc as CalibrationResultsDocument;
            if (viewable == null)
            {
                return;
            }
            List<ResultsZone> zones = ResultsDocuments.Select(d => d.Results)
                .Concat(CalibrationResultsDocument.Opened.Select(d => d.Results))
                .Where(r => r != null)
                .SelectMany(r => r.Zones)
                .Where(z => zoneIds.Contains(z.Id))
                .Distinct()
                .ToList();
            GraphView graph = new GraphView(doc, zones, axisDefaults);
            viewable.AddView(graph.Settings, graph);
        }
    }

    /// <summary>A results document whose views (results views, graphs) the host keeps.</summary>
    public class CalibrationResultsDocument : ResultsDocument, IViewableDoc
    {
        private readonly List<IAppView> physicalViews = new List<IAppView>();
        private readonly List<IAppViewSettings> views = new List<IAppViewSettings>();

        public CalibrationResultsDocument(string fileName, ResultsFile results) : base(fileName, results)
        {
            Opened.Add(this);
        }

        /// <summary>The documents of this kind made so far.</summary>
        public static List<CalibrationResultsDocument> Opened { get; } = new List<CalibrationResultsDocument>();

        public IEnumerable<IAppView> PhysicalViews => physicalViews;

        public ICollection<IAppViewSettings> Views => views;

        public IAppViewSettings ActiveView { get; set; }

        public void AddView(IAppViewSettings settings, IAppView view)
        {
            views.Add(settings);
            physicalViews.Add(view);
            ActiveView = settings;
        }
    }

    /// <summary>
    /// A graph of zones of a results document: the axes' variables, and the analyses run on its data
    /// (a peak integration runs on the first zone, with the sample mass of the run's scalars).
    /// </summary>
    public class GraphView : Control, IAnalyseableView, IAppView
    {
        private readonly List<ResultsZone> zones;
        private readonly GraphAxisDefaultsCollection axes;
        private readonly List<AnalysisModel> analyses = new List<AnalysisModel>();

        public GraphView(IAppDoc doc, List<ResultsZone> zones, GraphAxisDefaultsCollection axes)
        {
            Doc = doc;
            this.zones = zones;
            this.axes = axes;
            Settings = new AppViewSettingsBase((int)AppViewType.None) { PhysicalView = this };
        }

        public IAppDoc Doc { get; }

        public string Title { get; set; }

        public IAppViewSettings Settings { get; }

        public bool UseUIThreadForNextAnalysis { get; set; }

        public AnalysisModel CreateAndInitializeAnalysis(AnalysisModel model)
        {
            if (model != null)
            {
                analyses.Add(model);
            }
            return model;
        }

        /// <summary>
        /// Runs the view's analyses on its data: later on the UI thread (after the caller has hooked the
        /// analyses' events) when <see cref="UseUIThreadForNextAnalysis"/> is set, else at once.
        /// </summary>
        public void AcceptAnalysis()
        {
            System.Threading.SynchronizationContext ui = System.Threading.SynchronizationContext.Current;
            if (UseUIThreadForNextAnalysis && ui != null)
            {
                UseUIThreadForNextAnalysis = false;
                ui.Post(state => RunAnalyses(), null);
            }
            else
            {
                RunAnalyses();
            }
        }

        private void RunAnalyses()
        {
            ResultsZone zone = zones.FirstOrDefault();
            Guid x, y;
            if (zone == null || !axes.TryGetValue(VariableType.XAxis, out x) || !axes.TryGetValue(VariableType.YAxis0, out y))
            {
                return;
            }
            ResultsMatrix m = zone.Matrix;
            if (!m.HasVariable(x) || !m.HasVariable(y) || !m.HasVariable(VariableConstants.ExperimentTimeSeconds))
            {
                return;
            }
            int n = m.PointCount;
            List<double> time = Enumerable.Range(0, n).Select(i => m.GetValue(VariableConstants.ExperimentTimeSeconds, i)).ToList();
            List<double> xs = Enumerable.Range(0, n).Select(i => m.GetValue(x, i)).ToList();
            List<double> ys = Enumerable.Range(0, n).Select(i => m.GetValue(y, i)).ToList();
            CommonComponents.General.ScalarBucket sb = zone.File?.ScalarPool.MainBucket;
            double mass = sb != null && sb.Contains(ScalarIds.ThermalSampleSize) ? sb[ScalarIds.ThermalSampleSize].GetNumericValue() : double.NaN;
            foreach (PeakIntegrationModel peak in analyses.OfType<PeakIntegrationModel>())
            {
                peak.Calculate(time, xs, ys, mass);
            }
        }
    }
}
