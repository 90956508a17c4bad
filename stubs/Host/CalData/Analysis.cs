// Stand-in for the host program's analysis framework as the temperature calibration set uses it
// (CalroVex.CommonComponents.Analysis, .Models, .Models.Thermal2): analyses made by the manager, the
// peak integration of a melting peak (onset and enthalpy from a linear baseline), analyseable graph
// views of a document and their axis defaults.
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.Utils;

namespace CalroVex.CommonComponents.Analysis
{
    /// <summary>The kinds of analysis the manager makes.</summary>
    public enum AnalysisModels
    {
        PeakIntegration,
    }

    /// <summary>The parameters of an analysis.</summary>
    public class AnalysisStep
    {
    }

    /// <summary>An analysis: its parameters (step) and results; tells when its state changes.</summary>
    public class AnalysisModel
    {
        public AnalysisModel(AnalysisStep step)
        {
            Step = step;
        }

        public Guid Id { get; } = Guid.NewGuid();

        public AnalysisStep Step { get; }

        public event EventHandler<AnalysisModelStateChangedEventArgs> StateChanged;

        /// <summary>Raises <see cref="StateChanged"/> after the analysis was (re)calculated.</summary>
        protected void OnStateChanged()
        {
            StateChanged?.Invoke(this, new AnalysisModelStateChangedEventArgs(this));
        }
    }

    public class AnalysisModelStateChangedEventArgs : EventArgs
    {
        public AnalysisModelStateChangedEventArgs(AnalysisModel model)
        {
            Model = model;
        }

        public AnalysisModel Model { get; }
    }

    /// <summary>Makes analyses by kind.</summary>
    public class AnalysisManager
    {
        public static AnalysisManager Instance { get; } = new AnalysisManager();

        public AnalysisModel Create(AnalysisModels kind)
        {
            return kind == AnalysisModels.PeakIntegration ? new Models.Thermal2.PeakIntegrationModel() : null;
        }
    }

    /// <summary>A view of a document on which analyses run (a graph).</summary>
    public interface IAnalyseableView
    {
        string Title { get; set; }

        IAppViewSettings Settings { get; }

        bool UseUIThreadForNextAnalysis { get; set; }

        /// <summary>Adds the analysis to the view, with its data; gives the analysis the view runs.</summary>
        AnalysisModel CreateAndInitializeAnalysis(AnalysisModel model);

        /// <summary>Runs the analyses added to the view.</summary>
        void AcceptAnalysis();
    }

    /// <summary>A document with views.</summary>
    public interface IViewableDoc
    {
        IEnumerable<IAppView> PhysicalViews { get; }

        ICollection<IAppViewSettings> Views { get; }

        IAppViewSettings ActiveView { get; set; }
    }

    /// <summary>Which axis of a graph a variable goes on.</summary>
    public enum VariableType
    {
        XAxis,
        YAxis0,
        YAxis1,
    }

    /// <summary>The variables a new graph shows on each axis.</summary>
    public class GraphAxisDefaultsCollection : Dictionary<VariableType, Guid>
    {
        public void AddVariable(VariableType axis, Guid variable)
        {
            this[axis] = variable;
        }
    }
}

namespace CalroVex.CommonComponents.Analysis.Models
{
    /// <summary>A numeric parameter of an analysis.</summary>
    public class AnalysisParameter
    {
        public double Value { get; set; }
    }

    public enum TangentType
    {
        Standard,
    }
}

namespace CalroVex.CommonComponents.Analysis.Models.Thermal2
{
    using CalroVex.CommonComponents.Analysis.Models;

    public enum PeakIntegrationBaseline
    {
        Linear,
        Sigmoidal,
    }

    public enum PeakIntegrationLinearBaseline
    {
        TwoPoint,
        MultiPoint,
    }

    /// <summary>
    /// The parameters of a peak integration: the baseline and onset kind, and the limits
    /// (LimitParameters[0] the start temperature, LimitParameters[5] the end temperature).
    /// </summary>
    public class PeakIntegrationStep : AnalysisStep
    {
        public PeakIntegrationBaseline BaselineType { get; set; }

        public PeakIntegrationLinearBaseline LinearBaselineType { get; set; }

        public bool CalculateOnset { get; set; }

        public TangentType OnsetType { get; set; }

        public AnalysisParameter[] LimitParameters { get; } = Enumerable.Range(0, 6).Select(i => new AnalysisParameter()).ToArray();
    }

    /// <summary>
    /// A peak integration: between the limits, the area of the signal above the straight baseline
    /// through its end points, per sample mass (the enthalpy, J/kg), and the onset (°C), where the
    /// tangent at the steepest point of the leading edge meets the baseline.
    /// </summary>
    public class PeakIntegrationModel : AnalysisModel
    {
        public PeakIntegrationModel() : base(new PeakIntegrationStep())
        {
        }

        public new PeakIntegrationStep Step => (PeakIntegrationStep)base.Step;

        public double Onset { get; private set; } = double.NaN;

        public double Enthalpy { get; private set; } = double.NaN;

        /// <summary>
        /// Integrates the signal y (W) between the limits of x (°C) over time t (s): the enthalpy is the
        /// area above the baseline per sample mass (kg); the onset is where the tangent at the steepest
        /// point of the peak's leading edge meets the baseline.
        /// </summary>
        public void Calculate(IList<double> time, IList<double> x, IList<double> y, double sampleMass)
        {
            double lo = Step.LimitParameters[0].Value;
            double hi = Step.LimitParameters[5].Value;
            List<int> points = Enumerable.Range(0, x.Count).Where(i => x[i] >= lo && x[i] <= hi).ToList();
            if (points.Count < 3)
            {
                return;
            }
            int first = points[0];
            int last = points[points.Count - 1];
            double baseSlope = (y[last] - y[first]) / (x[last] - x[first]);
            Func<int, double> baseline = i => y[first] + baseSlope * (x[i] - x[first]);
            double area = 0;
            for (int k = 1; k < points.Count; k++)
            {
                int i = points[k];
                int p = points[k - 1];
                area += ((y[i] - baseline(i)) + (y[p] - baseline(p))) / 2 * (time[i] - time[p]);
            }
            int peak = points.OrderByDescending(i => Math.Abs(y[i] - baseline(i))).First();
            int steepest = first;
            double slope = 0;
            for (int k = 1; k < points.Count && points[k] <= peak; k++)
            {
                int i = points[k];
                int p = points[k - 1];
                double s = (y[i] - y[p]) / (x[i] - x[p]);
                if (Math.Abs(s) > Math.Abs(slope))
                {
                    slope = s;
                    steepest = p;
                }
            }
            Enthalpy = sampleMass > 0 ? Math.Abs(area) / sampleMass : double.NaN;
            Onset = slope == baseSlope ? x[steepest] : x[steepest] + (baseline(steepest) - y[steepest]) / (slope - baseSlope);
            OnStateChanged();
        }
    }
}
