// Stand-in for the host program's heat capacity standards (CalroVex.CommonComponents.Analysis.ThermalTransforms,
// CalroVex.ThermalCommon.Analysis.CpStandardVariableFactory): the Cp curves of sapphire and polystyrene,
// the curve of a user's table, and the factory that keeps a curve (and a variable) per standard.
using System;
using System.Collections.Generic;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalCommon.Analysis;
using CpCurve = CalroVex.CommonComponents.General.ThermalTransforms.ICpStandardEx;

namespace CalroVex.CommonComponents.Analysis.ThermalTransforms
{
    /// <summary>A heat capacity curve over a temperature range.</summary>
    public interface ICpStandardEx
    {
        /// <summary>The lowest temperature of the curve (°C).</summary>
        double TMin { get; }

        /// <summary>The highest temperature of the curve (°C).</summary>
        double TMax { get; }

        /// <summary>The heat capacity at a temperature (J/(g·°C)).</summary>
        double Cp(double temperature);

        /// <summary>Makes the curve again from its source.</summary>
        void Rebuild();
    }

    /// <summary>
    /// Sapphire (corundum, Al2O3): the Shomate equation of corundum, in J/(g·°C), 0 to 700 °C.
    /// </summary>
    public class CpSapphire : CpCurve
    {
        private const double MolarMass = 101.961;

        public double TMin => 0;

        public double TMax => 700;

        public double Cp(double temperature)
        {
            double t = (temperature + 273.15) / 1000.0;
            double molar = 102.4290 + 38.74980 * t - 15.91090 * t * t + 2.628181 * t * t * t - 3.007551 / (t * t);
            return molar / MolarMass;
        }

        public void Rebuild()
        {
        }
    }

    /// <summary>
    /// Polystyrene: a straight line below its glass transition (100 °C) and another above, in
    /// J/(g·°C), 0 to 200 °C.
    /// </summary>
    public class CpSRM705PolyStyrene : CpCurve
    {
        private const double GlassTransition = 100;

        public double TMin => 0;

        public double TMax => 200;

        public double Cp(double temperature)
        {
            return temperature < GlassTransition
                ? 1.07 + 0.0045 * temperature
                : 1.80 + 0.0025 * (temperature - GlassTransition);
        }

        public void Rebuild()
        {
        }
    }

    /// <summary>The curve of a standard's own table: straight lines between its points.</summary>
    public class CpTableStandard : CpCurve
    {
        private readonly List<KeyValuePair<double, double>> points = new List<KeyValuePair<double, double>>();

        public CpTableStandard(HeatCapacityItem item)
        {
            Item = item;
            Rebuild();
        }

        public HeatCapacityItem Item { get; set; }

        public double TMin => points.Count > 0 ? points[0].Key : double.NaN;

        public double TMax => points.Count > 0 ? points[points.Count - 1].Key : double.NaN;

        public double Cp(double temperature)
        {
            if (points.Count == 0)
            {
                return double.NaN;
            }
            if (temperature <= points[0].Key)
            {
                return points[0].Value;
            }
            for (int i = 1; i < points.Count; i++)
            {
                if (temperature <= points[i].Key)
                {
                    KeyValuePair<double, double> a = points[i - 1], b = points[i];
                    return b.Key == a.Key ? b.Value : a.Value + (b.Value - a.Value) * (temperature - a.Key) / (b.Key - a.Key);
                }
            }
            return points[points.Count - 1].Value;
        }

        /// <summary>Takes the table's points that have both values, in order of temperature.</summary>
        public void Rebuild()
        {
            points.Clear();
            int count = Math.Min(Item.TmpTable.Count, Item.HtcTable.Count);
            for (int i = 0; i < count; i++)
            {
                if (!float.IsNaN(Item.TmpTable[i]) && !float.IsNaN(Item.HtcTable[i]))
                {
                    points.Add(new KeyValuePair<double, double>(Item.TmpTable[i], Item.HtcTable[i]));
                }
            }
            points.Sort((a, b) => a.Key.CompareTo(b.Key));
        }
    }

    public static class CpStandardFactory
    {
        /// <summary>
        /// Evenly spaced points of a curve from TMin to TMax: their temperatures and heat capacities.
        /// With <paramref name="includeEnd"/> the last point is TMax itself.
        /// </summary>
        public static void FillRange(ICpStandardEx standard, int count, out List<float> temperatures, out List<float> cps, bool includeEnd)
        {
            temperatures = new List<float>(count);
            cps = new List<float>(count);
            double step = (standard.TMax - standard.TMin) / (includeEnd ? Math.Max(1, count - 1) : count);
            for (int i = 0; i < count; i++)
            {
                double t = standard.TMin + i * step;
                temperatures.Add((float)t);
                cps.Add((float)standard.Cp(t));
            }
        }
    }
}

namespace CalroVex.CommonComponents.General
{
    /// <summary>The heat capacity curves, as the host's general components name them.</summary>
    public static class ThermalTransforms
    {
        public interface ICpStandardEx : global::CalroVex.CommonComponents.Analysis.ThermalTransforms.ICpStandardEx
        {
        }
    }
}

namespace CalroVex.ThermalCommon.Analysis
{
    using CalroVex.CommonComponents.Analysis.ThermalTransforms;

    /// <summary>
    /// Keeps a Cp curve per standard variable: the built-in sapphire and polystyrene curves and a
    /// table curve for each user standard, and registers each standard's variable by its name.
    /// </summary>
    public class CpStandardVariableFactory
    {
        private readonly Dictionary<Guid, CpCurve> curves = new Dictionary<Guid, CpCurve>();

        public static CpStandardVariableFactory Instance { get; } = new CpStandardVariableFactory();

        private CpStandardVariableFactory()
        {
            curves[ThermalVariableConstants.HeatCapacitySapphire] = new CpSapphire();
            curves[ThermalVariableConstants.HeatCapacityPolystyrene] = new CpSRM705PolyStyrene();
        }

        /// <summary>The curve of a standard variable, or null.</summary>
        public CpCurve FromVariable(Guid variableId)
        {
            CpCurve curve;
            return curves.TryGetValue(variableId, out curve) ? curve : null;
        }

        /// <summary>Registers the standard's variable under its name and makes (or remakes) its curve.</summary>
        public void CreateCpUserVariables(HeatCapacityItem item, string name)
        {
            VariablesManager.Instance.Register(new Variable(item.VariableId, name, "J/(g·°C)"));
            CpCurve curve;
            if (curves.TryGetValue(item.VariableId, out curve))
            {
                if (curve is CpTableStandard table)
                {
                    table.Item = item;
                    table.Rebuild();
                }
                return;
            }
            curves[item.VariableId] = new CpTableStandard(item);
        }
    }
}
