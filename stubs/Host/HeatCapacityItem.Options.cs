// Stand-in for the host program's heat capacity standard (CalroVex.ThermalCommon.Analysis.HeatCapacityItem):
// a material's heat capacity table (temperature, Cp), the temperature range the user calibrates over
// and the variable that carries its curve.
using System;
using System.Collections.Generic;

namespace CalroVex.ThermalCommon.Analysis
{
    public partial class HeatCapacityItem
    {
        /// <summary>For the standards file.</summary>
        public HeatCapacityItem()
        {
        }

        /// <summary>A standard from its Cp table and the temperatures of its points.</summary>
        public HeatCapacityItem(string nameId, Guid variableId, float lowLimit, float highLimit, List<float> cpTable, List<float> temperatureTable, bool readOnly)
        {
            NameId = nameId;
            VariableId = variableId;
            UserLowLimit = lowLimit;
            UserHighLimit = highLimit;
            HtcTable = cpTable ?? new List<float>();
            TmpTable = temperatureTable ?? new List<float>();
            ReadOnly = readOnly;
        }

        /// <summary>The instrument string id (or the user's name) of the material.</summary>
        public string NameId { get; set; }

        /// <summary>The variable that carries the standard's Cp curve.</summary>
        public Guid VariableId { get; set; }

        /// <summary>A built-in standard, which the user can't change.</summary>
        public bool ReadOnly { get; set; }

        public float UserLowLimit { get; set; }

        public float UserHighLimit { get; set; }

        /// <summary>The temperatures of the points (°C).</summary>
        public List<float> TmpTable { get; set; } = new List<float>();

        /// <summary>The heat capacities of the points (J/(g·°C)).</summary>
        public List<float> HtcTable { get; set; } = new List<float>();

        /// <summary>Orders the points by temperature and drops the points that have neither value.</summary>
        public void Sort()
        {
            int count = Math.Min(TmpTable.Count, HtcTable.Count);
            List<KeyValuePair<float, float>> points = new List<KeyValuePair<float, float>>();
            for (int i = 0; i < count; i++)
            {
                if (!(float.IsNaN(TmpTable[i]) && float.IsNaN(HtcTable[i])))
                {
                    points.Add(new KeyValuePair<float, float>(TmpTable[i], HtcTable[i]));
                }
            }
            // A point without a temperature goes last.
            points.Sort((a, b) => float.IsNaN(a.Key) ? (float.IsNaN(b.Key) ? 0 : 1) : float.IsNaN(b.Key) ? -1 : a.Key.CompareTo(b.Key));
            TmpTable = new List<float>(points.Count);
            HtcTable = new List<float>(points.Count);
            foreach (KeyValuePair<float, float> point in points)
            {
                TmpTable.Add(point.Key);
                HtcTable.Add(point.Value);
            }
        }
    }
}
