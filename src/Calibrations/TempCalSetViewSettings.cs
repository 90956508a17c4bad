/*
 * Keeps the view state for a temperature and cell-constant calibration results view: a raw list of
 * calibration items and an averaged list derived from it. BuildAverageSet removes items flagged
 * for deletion from CalSet, keeps one copy per item name, passes the full CalSet to each copy's
 * Merge and sorts the copies. UpdateResults writes the averaged list into the first results matrix
 * of the view's document inside a transaction. Only CalSet is serialized; reading it back rebuilds
 * the averaged list and marks the settings as loaded from file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.ThermalCommon;
using CalroVex.Utils;
using CalroVex.ThermalGeneral.Analysis;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    public class TempCalSetViewSettings : ThermalViewSettingsBase
    {
        private List<tempCalItem> avgSet;

        public TempCalSetViewSettings()
            : base( AppViewType.TempKCellCalibrationResultsView )
        {
            objTypeId = (short)ThermalScalarIds.ThermalAutoCalibration;
            ShowAvg = true;
            FromFile = false;
            MyHf = TempCalType.Average;
        }

        public List<tempCalItem> CalSet
        {
            get;
            set;
        }

        public List<tempCalItem> AvgSet
        {
            get
            {
                return avgSet;
            }
        }

        public bool ShowAvg
        {
            get;
            set;
        }

        public TempCalType MyHf
        {
            get;
            set;
        }

        public bool FromFile
        {
            get;
            set;
        }

        public List<tempCalItem> BuildAverageSet()
        {
            avgSet = new List<tempCalItem>();
            if (CalSet != null)
            {
                removeDeleted();
                foreach (tempCalItem tci in CalSet)
                {
                    // Each manual offset is kept even when its name repeats, while other items
                    // keep only the first of each name; for example A, A, B(manual), B(manual)
                    // gives A, B, B.
                    if( tci.IsManualOffset)
                        avgSet.Add(tci.Clone() as tempCalItem);
                    else if (! avgSet.Exists(p => p.Name == tci.Name))
                        avgSet.Add(tci.Clone() as tempCalItem);
                }

                foreach (tempCalItem tci in avgSet)
                    tci.Merge(CalSet);
            }
            // When CalSet is null this sorts an empty list, so after this call the averaged list
            // is never null.
            AvgSet.Sort( tempCalItem.sortCompare);
            return avgSet;
        }
        
        /// <summary>
        /// Needs BuildAverageSet to have run first, because AvgSet stays null until then.
        /// </summary>
        public void UpdateResults()
        {
            if (PhysicalView != null)
            {
                if (PhysicalView.Doc is IResultsDoc)
                {
                    ResultsFile rf = (PhysicalView.Doc as IResultsDoc).Results;
                    using( Transaction t = Transaction.On(rf))
                    {
                        ResultsMatrix mtrx = rf[0].Matrix;
                        int row = 0;
                        // The matrix is sized to the averaged count, then rows are filled from 0
                        // in list order.
                        mtrx.PointCount = AvgSet.Count;
                        foreach (tempCalItem tci in avgSet)
                            tempCalItem.FillRow(mtrx, row++, tci);
                    }
                }
            }
        }

        private void removeDeleted()
        {
            // Runs backward so that RemoveAt does not shift items that have not been checked yet.
            for (int j = CalSet.Count - 1; j >= 0; j--)
            {
                if( CalSet[j].MarkForDelete)
                    CalSet.RemoveAt(j);
            }
        }

        #region FastReadWrite

        protected override bool FastReadContent(BinaryReader r, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
        {
            base.FastReadContent(r, log, thisVersion, thisByteCount, o);

            // The item count prefix matches what FastWriteContent writes.
            int calsetCount = r.ReadInt32();
            CalSet = new List<tempCalItem>(calsetCount);
            for (int i = 0; i < calsetCount; i++)
            {
                tempCalItem tci = new tempCalItem();
                tci.FastRead(r, log, o);
                CalSet.Add(tci);
            }
            BuildAverageSet();
            FromFile = true;
            return true;
        }

        protected override void FastWriteContent(BinaryWriter w, object o)
        {
            base.FastWriteContent(w, o);

            // The averaged list is not stored, since reading rebuilds it from CalSet.
            w.Write(CalSet.Count);
            foreach (tempCalItem tci in CalSet)
                tci.FastWrite(w, o);

        }
        #endregion // FastReadWrite
    }
}
