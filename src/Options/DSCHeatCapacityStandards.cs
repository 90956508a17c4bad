/*
 * Keeps the NGDSC heat-capacity standards as a set of HeatCapacityItem entries, looked up by key
 * and backed by a file. The constructor loads that file. If the file is missing or fails to load,
 * it rebuilds the built-in defaults and writes them out. Callers then read or change each entry's
 * user low and high limits by key, and each change to an existing entry sets Dirty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.CommonComponents.Analysis.ThermalTransforms;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.PublicInterfaces;
using CalroVex.PublicInterfaces.InstrumentInterfaces.LiquidHandlerTypes;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalResources;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    public class DSCHeatCapacityStandards : SampleStandardsBase<HeatCapacityItem>
    {
        /// <summary>
        /// Fixed ID for the UserTestVar entry that InitialStandards builds. It is static, so every
        /// instance shares it.
        /// </summary>
        public static Guid testVarId = new Guid("{9C031C46-65D3-4C86-8310-68E32795A0D3}");

        public DSCHeatCapacityStandards(string standardsFile)
        {
            InstrumentType = "NGDSC";
            StandardsFilePath = standardsFile;
            // If the file doesn't exist, create the default and save it
            if (!File.Exists(standardsFile))
            {
                // Missing file: build the defaults and write them, so that the file exists for the
                // next load. Dirty is set for the write and cleared afterwards, so the new
                // instance starts clean.
                InitialStandards();
                Dirty = true;
                FlushToFile();
                Dirty = false;
            }
            else
            {
                // If failed to load, make file from defaults
                if (!(LoadSampleStandards()))
                {
                    // A file that exists but does not load is overwritten with the defaults.
                    InitialStandards();
                    FlushToFile();
                }
            }
        }

        /// <summary>
        /// Sealed because the constructor calls it, which stops a further subclass from overriding
        /// it. Clearing first leaves only the three entries below, even when it is called after a
        /// load.
        /// </summary>
        public override sealed void InitialStandards()
        {
            StandardsDic.Clear();

            #region Sapphire
            ICpStandardEx cpStandard = new CpSapphire();
            List<float> TList, CpList;
            // FillRange fills TList and CpList from the standard. The item stores them together
            // with the standard's own TMin and TMax as its range.
            CpStandardFactory.FillRange(cpStandard, 100, out TList, out CpList, true);
            StandardsDic.Add("Trios.DSC.Standard.Sapphire", new HeatCapacityItem("Trios.DSC.Standard.Sapphire", ThermalVariableConstants.HeatCapacitySapphire, (float)cpStandard.TMin, (float)cpStandard.TMax, CpList, TList, true));
            #endregion
            #region Polystyrene
            cpStandard = new CpSRM705PolyStyrene();
            CpStandardFactory.FillRange(cpStandard, 100, out TList, out CpList, true);
            StandardsDic.Add("Trios.DSC.Standard.Polystyrene", new HeatCapacityItem("Trios.DSC.Standard.Polystyrene", ThermalVariableConstants.HeatCapacityPolystyrene, (float)cpStandard.TMin, (float)cpStandard.TMax, CpList, TList, true));
            #endregion

            #region UserTestVar
            // Four fixed points pair temperatures 10, 20, 30 and 40 with Cp values 1, 2, 3 and 4.
            // The range of 10 to 40 matches the first and last temperatures.
            var TListU = new List<float> { 10, 20, 30, 40 };
            var CpListU = new List<float> { 1, 2, 3, 4 };
            StandardsDic.Add("UserTestVar", new HeatCapacityItem("UserTestVar", testVarId, 10, 40, CpListU, TListU, false));
            #endregion UserTestVar
        }

        public float GetUserHighLimit(string id)
        {
            // An unknown id returns 0, which callers cannot tell apart from a stored limit of 0.
            // GetUserLowLimit falls back the same way.
            HeatCapacityItem item = GetStandard(id);
            if (item != null)
                return item.UserHighLimit;

            return 0;
        }
        public float GetUserLowLimit(string id)
        {
            HeatCapacityItem item = GetStandard(id);
            if (item != null)
                return item.UserLowLimit;

            return 0;
        }
        public void SetUserHighLimit(string id, float highLimit)
        {
            // An unknown id is ignored and Dirty keeps its value. SetUserLowLimit behaves the same
            // way.
            HeatCapacityItem item = GetStandard(id);
            if (item != null)
            {
                item.UserHighLimit = highLimit;
                Dirty = true;
            }
        }
        public void SetUserLowLimit(string id, float lowLimit)
        {
            HeatCapacityItem item = GetStandard(id);
            if (item == null)
                return;

            item.UserLowLimit = lowLimit;
            Dirty = true;
        }
    }
}
