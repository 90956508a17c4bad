/*
 * Holds the NGDSC calibration standards, loading them from a file when constructed and exposing
 * per-standard user values by id. The constructor seeds the nine built-in entries through
 * InitialStandards and writes them out when the file is absent or loading reports failure. Getters
 * and setters find items through GetStandard, and setters only mark the set Dirty, so edits
 * persist only through a later save.
 */
using CalroVex.ThermalGeneral;
using System.IO;

namespace CalroVex.ThermalInstruments.NGDSC.Options
{
    public class DSCSampleStandards: SampleStandardsBase<SampleStandardItem>
    {
        public DSCSampleStandards(string standardsFile)
        {
            InstrumentType = "NGDSC";
            // The path is assigned before LoadSampleStandards runs, and that call is given no path
            // argument.
            StandardsFilePath = standardsFile;

            if (!File.Exists(standardsFile))
            {
                InitialStandards();
                SaveSampleStandards(standardsFile);
            }
            else
            {
                // A false return replaces the loaded entries with the defaults and overwrites the
                // file.
                if (!LoadSampleStandards())
                {
                    InitialStandards();
                    SaveSampleStandards(standardsFile);
                }
            }
        }

        public sealed override void InitialStandards()
        {
            // Clearing first lets this run after a load has filled the dictionary, so the result
            // is exactly these nine entries, each keyed by the same string passed as its item's
            // name.
            StandardsDic.Clear();
            StandardsDic.Add("Trios.DSC.Standard.Indium", new SampleStandardItem("Trios.DSC.Standard.Indium", (float) 156.5980d, (float) 28.71d));
            StandardsDic.Add("Trios.DSC.Standard.Mercury", new SampleStandardItem("Trios.DSC.Standard.Mercury", (float) -38.8344d, (float) 11.443d));
            StandardsDic.Add("Trios.DSC.Standard.Water", new SampleStandardItem("Trios.DSC.Standard.Water", (float) 0.01d, (float) 335d));
            StandardsDic.Add("Trios.DSC.Standard.Tin", new SampleStandardItem("Trios.DSC.Standard.Tin", (float) 231.928d, (float) 60.6d));
            StandardsDic.Add("Trios.DSC.Standard.Lead", new SampleStandardItem("Trios.DSC.Standard.Lead", (float) 327.502d, (float) 23.1d));
            StandardsDic.Add("Trios.DSC.Standard.Zinc", new SampleStandardItem("Trios.DSC.Standard.Zinc", (float) 419.527d, (float) 108d));
            StandardsDic.Add("Trios.DSC.Standard.Aluminum", new SampleStandardItem("Trios.DSC.Standard.Aluminum", (float) 660.325d, (float) 400.1d));
            StandardsDic.Add("Trios.DSC.Standard.Adamantane", new SampleStandardItem("Trios.DSC.Standard.Adamantane", (float) -65.5400d, (float) 20.57d));
            StandardsDic.Add("Trios.DSC.Standard.Cyclopentane", new SampleStandardItem("Trios.DSC.Standard.Cyclopentane", (float) -93.5d, (float) 8.6d));
        }

        public float GetUserTemparature(string id)
        {
            var preset = GetStandard(id);
            if (preset != null)
            {
                return preset.UserTemperature;
            }
            // An unknown id yields 0, which callers cannot tell apart from a stored value of 0.
            return 0;
        }

        public float GetUserHeatOfFusion(string id)
        {
            var presetItem = GetStandard(id);
            if (presetItem != null)
            {
                return presetItem.UserHf;
            }
            return 0;
        }
        public void SetUserTemperature(string id, float meltingPoint)
        {
            // An unknown id is ignored and leaves Dirty unchanged.
            var preset = GetStandard(id);
            if (preset != null)
            {
                preset.UserTemperature = meltingPoint;
                Dirty = true;
            }
        }

        public void SetUserHf(string id, float hf)
        {
            var preset = GetStandard(id);
            if (preset == null)
                return;

            preset.UserHf = hf;
            Dirty = true;
        }
    }
}
