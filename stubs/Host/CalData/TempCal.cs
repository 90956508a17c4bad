// Stand-in for the host program's temperature and cell constant calibration set (CalroVex.ThermalGeneral.Analysis):
// one item per standard run (reference and measured melting points and enthalpies for both, heating
// and cooling heat flows), and the transformation that hands the last set to the results view.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CalroVex.CommonComponents.Analysis.Models.Thermal2;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.Variables;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral.Analysis
{
    /// <summary>Which heat flow a value belongs to; Both, Heat and Cool are the three measured ones.</summary>
    public enum TempCalType
    {
        Previous = 0,
        Both = 1,
        Heat = 2,
        Cool = 3,
        Average = 4,
    }

    /// <summary>
    /// The temperature calibration transformation: one item per run of a standard (a results
    /// document whose Material scalar names the standard), its melting peak integrated over the
    /// first zone; the set it made last waits in <see cref="LastCalSet"/> for the results view.
    /// </summary>
    public static class TempCalSetTransform
    {
        public static List<tempCalItem> LastCalSet { get; set; }

        /// <summary>Makes the set of the runs and keeps it as <see cref="LastCalSet"/>.</summary>
        public static List<tempCalItem> Transform(IEnumerable<IResultsDoc> runs)
        {
            List<tempCalItem> set = new List<tempCalItem>();
            foreach (IResultsDoc run in runs)
            {
                ResultsFile rf = run?.Results;
                if (rf == null || rf.Zones.Count == 0)
                {
                    continue;
                }
                CommonComponents.General.ScalarBucket sb = rf.ScalarPool.MainBucket;
                Func<Guid, double> number = id => sb.Contains(id) ? sb[id].GetNumericValue() : double.NaN;
                tempCalItem item = new tempCalItem(sb.Contains(ScalarIds.Material) ? sb[ScalarIds.Material].GetString() : string.Empty)
                {
                    UseTemp = true,
                    UseKCell = true,
                    MyHf = TempCalType.Both,
                    Zone = rf.Zones[0],
                    SampleMass = number(ScalarIds.ThermalSampleSize),
                    RampRate = number(ScalarIds.HeatingRate),
                };
                item.Integrate(TempCalType.Both);
                set.Add(item);
            }
            LastCalSet = set;
            return set;
        }
    }

    /// <summary>
    /// One run of a calibration standard: its reference melting point (°C) and enthalpy (J/kg), and per
    /// heat flow type the measured melting point and enthalpy. The cell constant is reference over
    /// measured enthalpy, the offset measured minus reference temperature.
    /// </summary>
    [Serializable]
    public class tempCalItem
    {
        /// <summary>The name of a manual offset item (a user given reference, no standard).</summary>
        public static string manualOffsetName = "Manual Offset";

        /// <summary>Orders items by reference melting point.</summary>
        public static Comparison<tempCalItem> sortCompare = (a, b) => a.TMeltRef.CompareTo(b.TMeltRef);

        /// <summary>Ids of the columns <see cref="FillRow"/> writes into the results matrix.</summary>
        public static readonly Guid NameColumn = new Guid("5e1f0c03-0000-4000-8000-000000000001");
        public static readonly Guid TMeltRefColumn = new Guid("5e1f0c03-0000-4000-8000-000000000002");
        public static readonly Guid TmColumn = new Guid("5e1f0c03-0000-4000-8000-000000000003");
        public static readonly Guid EnthalpyRefColumn = new Guid("5e1f0c03-0000-4000-8000-000000000004");
        public static readonly Guid HfColumn = new Guid("5e1f0c03-0000-4000-8000-000000000005");
        public static readonly Guid KCellColumn = new Guid("5e1f0c03-0000-4000-8000-000000000006");

        private const int TypeCount = 5;
        private double[] tm = Enumerable.Repeat(double.NaN, TypeCount).ToArray();
        private double[] hf = Enumerable.Repeat(double.NaN, TypeCount).ToArray();
        private double[] leftPt = Enumerable.Repeat(double.NaN, TypeCount).ToArray();
        private double[] rightPt = Enumerable.Repeat(double.NaN, TypeCount).ToArray();
        private Guid[] analysisIds = new Guid[TypeCount];
        [NonSerialized]
        private IAppViewSettings[] viewSettings = new IAppViewSettings[TypeCount];
        [NonSerialized]
        private ResultsZone zone;

        public tempCalItem()
        {
            Name = string.Empty;
            MyHf = TempCalType.Average;
        }

        /// <summary>An item of that standard, with the standard's reference values.</summary>
        public tempCalItem(string name) : this()
        {
            Name = name;
            UpdateToRef();
        }

        public string Name { get; set; }

        /// <summary>An item the user added: it comes from no experiment.</summary>
        public bool IsCustom => zone == null;

        public bool IsManualOffset { get; set; }

        public bool UseTemp { get; set; }

        public bool UseKCell { get; set; }

        public bool MarkForDelete { get; set; }

        /// <summary>The heat flow type the run's calibration is made for.</summary>
        public TempCalType MyHf { get; set; }

        /// <summary>Reference melting point, °C.</summary>
        public double TMeltRef { get; set; } = double.NaN;

        /// <summary>Reference enthalpy of fusion, J/kg.</summary>
        public double EnthalpyRef { get; set; } = double.NaN;

        /// <summary>Sample mass, kg.</summary>
        public double SampleMass { get; set; } = double.NaN;

        /// <summary>Heating rate of the run, °C/s.</summary>
        public double RampRate { get; set; } = double.NaN;

        /// <summary>The results zone of the run, or null for a custom item.</summary>
        public ResultsZone Zone
        {
            get { return zone; }
            set { zone = value; }
        }

        public double GetTm(TempCalType tct) => tm[(int)tct];

        public void SetTm(double value, TempCalType tct) => tm[(int)tct] = value;

        public double GetOffset(TempCalType tct) => GetTm(tct) - TMeltRef;

        public double GetHf(TempCalType tct) => hf[(int)tct];

        public void SetHf(double value, TempCalType tct) => hf[(int)tct] = value;

        /// <summary>Reference over measured enthalpy; NaN when there is no measured enthalpy.</summary>
        public double GetKCell(TempCalType tct)
        {
            double measured = GetHf(tct);
            return double.IsNaN(measured) || measured == 0 ? double.NaN : EnthalpyRef / measured;
        }

        /// <summary>Lower limit of the melting peak's integration, °C.</summary>
        public double LeftPt(TempCalType tct) => double.IsNaN(leftPt[(int)tct]) ? TMeltRef - 5 : leftPt[(int)tct];

        /// <summary>Upper limit of the melting peak's integration, °C.</summary>
        public double RightPt(TempCalType tct) => double.IsNaN(rightPt[(int)tct]) ? TMeltRef + 5 : rightPt[(int)tct];

        public IAppViewSettings GetViewSettings(TempCalType tct) => viewSettings[(int)tct];

        public void SetViewSettings(TempCalType tct, IAppViewSettings settings) => viewSettings[(int)tct] = settings;

        public Guid GetAnalysisID(TempCalType tct) => analysisIds[(int)tct];

        public void SetAnalysisID(TempCalType tct, Guid id) => analysisIds[(int)tct] = id;

        /// <summary>Takes the reference values of the standard the item names (a manual offset keeps its own).</summary>
        public void UpdateToRef()
        {
            if (IsManualOffset)
            {
                return;
            }
            IThermalInstrument instrument = (MainApp.App as IHasInstrument)?.Instrument as IThermalInstrument;
            SampleStandardItem standard;
            if (instrument?.StandardsItems != null && instrument.StandardsItems.TryGetValue(Name, out standard))
            {
                TMeltRef = standard.UserTemperature;
                EnthalpyRef = standard.UserHf * 1000.0;
            }
        }

        /// <summary>Takes the onset and enthalpy of the integration that belongs to one of the item's types.</summary>
        public void FetchAnalysis(PeakIntegrationModel model)
        {
            if (model == null)
            {
                return;
            }
            for (int t = 1; t < 4; t++)
            {
                if (analysisIds[t] == model.Id)
                {
                    tm[t] = model.Onset;
                    hf[t] = model.Enthalpy;
                    leftPt[t] = model.Step.LimitParameters[0].Value;
                    rightPt[t] = model.Step.LimitParameters[5].Value;
                }
            }
        }

        /// <summary>Integrates the melting peak of the item's zone (heat flow over temperature) for that heat flow type.</summary>
        public void Integrate(TempCalType tct)
        {
            ResultsMatrix m = zone?.Matrix;
            Guid x = GraphXVar(tct), y = GraphYVar(tct), t = VariableConstants.ExperimentTimeSeconds;
            if (m == null || !m.HasVariable(x) || !m.HasVariable(y) || !m.HasVariable(t))
            {
                return;
            }
            PeakIntegrationModel peak = new PeakIntegrationModel();
            peak.Step.LimitParameters[0].Value = LeftPt(tct);
            peak.Step.LimitParameters[5].Value = RightPt(tct);
            List<int> points = Enumerable.Range(0, m.PointCount).ToList();
            peak.Calculate(points.Select(i => m.GetValue(t, i)).ToList(), points.Select(i => m.GetValue(x, i)).ToList(), points.Select(i => m.GetValue(y, i)).ToList(), SampleMass);
            tm[(int)tct] = peak.Onset;
            hf[(int)tct] = peak.Enthalpy;
        }

        /// <summary>
        /// Makes this item the average of the items of the same name in the set: measured temperatures
        /// over the items used for temperature, measured enthalpies over those used for the cell constant.
        /// </summary>
        public void Merge(List<tempCalItem> set)
        {
            List<tempCalItem> same = set.Where(i => i.Name == Name && !i.MarkForDelete).ToList();
            if (same.Count == 0)
            {
                return;
            }
            UseTemp = same.Any(i => i.UseTemp);
            UseKCell = same.Any(i => i.UseKCell);
            SampleMass = Mean(same.Select(i => i.SampleMass));
            for (int t = 1; t < 4; t++)
            {
                TempCalType tct = (TempCalType)t;
                tm[t] = Mean(same.Where(i => i.UseTemp || !UseTemp).Select(i => i.GetTm(tct)));
                hf[t] = Mean(same.Where(i => i.UseKCell || !UseKCell).Select(i => i.GetHf(tct)));
            }
        }

        private static double Mean(IEnumerable<double> values)
        {
            List<double> known = values.Where(v => !double.IsNaN(v)).ToList();
            return known.Count == 0 ? double.NaN : known.Average();
        }

        public tempCalItem Clone()
        {
            tempCalItem copy = (tempCalItem)MemberwiseClone();
            copy.tm = (double[])tm.Clone();
            copy.hf = (double[])hf.Clone();
            copy.leftPt = (double[])leftPt.Clone();
            copy.rightPt = (double[])rightPt.Clone();
            copy.analysisIds = (Guid[])analysisIds.Clone();
            copy.viewSettings = (IAppViewSettings[])viewSettings.Clone();
            return copy;
        }

        /// <summary>Writes an item's values into row <paramref name="row"/> of the results matrix.</summary>
        public static void FillRow(ResultsMatrix m, int row, tempCalItem tci)
        {
            TempCalType tct = tci.MyHf >= TempCalType.Both && tci.MyHf <= TempCalType.Cool ? tci.MyHf : TempCalType.Both;
            Set(m, TMeltRefColumn, row, tci.TMeltRef);
            Set(m, TmColumn, row, tci.GetTm(tct));
            Set(m, EnthalpyRefColumn, row, tci.EnthalpyRef);
            Set(m, HfColumn, row, tci.GetHf(tct));
            Set(m, KCellColumn, row, tci.GetKCell(tct));
        }

        private static void Set(ResultsMatrix m, Guid column, int row, double value)
        {
            m.AddVariable(column);
            m.SetValue(column, row, value, FromExperiment.No);
        }

        /// <summary>The variable on the X axis of an item's graph: temperature.</summary>
        public static Guid GraphXVar(TempCalType tct) => VariableConstants.Temperature;

        /// <summary>The variable on the Y axis of an item's graph: heat flow.</summary>
        public static Guid GraphYVar(TempCalType tct) => VariableConstants.HeatFlow;

        public void Dump()
        {
            Trace.WriteLine(string.Format("{0}: Tref={1} Href={2} mass={3} rate={4} useT={5} useK={6}", Name, TMeltRef, EnthalpyRef, SampleMass, RampRate, UseTemp, UseKCell));
            for (int t = 1; t < 4; t++)
            {
                Trace.WriteLine(string.Format("  {0}: Tm={1} Hf={2} k={3}", (TempCalType)t, tm[t], hf[t], GetKCell((TempCalType)t)));
            }
        }

        public bool FastRead(BinaryReader r, IFastSerializationLog log, object o)
        {
            Name = r.ReadString();
            IsManualOffset = r.ReadBoolean();
            UseTemp = r.ReadBoolean();
            UseKCell = r.ReadBoolean();
            MyHf = (TempCalType)r.ReadInt32();
            TMeltRef = r.ReadDouble();
            EnthalpyRef = r.ReadDouble();
            SampleMass = r.ReadDouble();
            RampRate = r.ReadDouble();
            for (int t = 0; t < TypeCount; t++)
            {
                tm[t] = r.ReadDouble();
                hf[t] = r.ReadDouble();
                leftPt[t] = r.ReadDouble();
                rightPt[t] = r.ReadDouble();
                analysisIds[t] = new Guid(r.ReadBytes(16));
            }
            return true;
        }

        public void FastWrite(BinaryWriter w, object o)
        {
            w.Write(Name ?? string.Empty);
            w.Write(IsManualOffset);
            w.Write(UseTemp);
            w.Write(UseKCell);
            w.Write((int)MyHf);
            w.Write(TMeltRef);
            w.Write(EnthalpyRef);
            w.Write(SampleMass);
            w.Write(RampRate);
            for (int t = 0; t < TypeCount; t++)
            {
                w.Write(tm[t]);
                w.Write(hf[t]);
                w.Write(leftPt[t]);
                w.Write(rightPt[t]);
                w.Write(analysisIds[t].ToByteArray());
            }
        }
    }
}
