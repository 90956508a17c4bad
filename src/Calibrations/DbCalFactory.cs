/*
 * Turns a loaded DSC results document into calibration records for the instrument database, and
 * saves the document into a per-instrument calibration folder. The constructor takes the results
 * file, its first zone and main scalar bucket, sets IsValid from the application's instrument
 * type, and creates a new calibration id. Each Build method returns null unless IsValid. Otherwise
 * it creates a record, fills the shared fields through updateBase or updateBaseTCal, then adds its
 * own fields from scalars, per-standard items or the zone's data matrix. getString and getFloat
 * return resource placeholders or NaN for absent scalars, so records can still be built from
 * incomplete results.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.Analysis;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.ThermalInstruments.NGDSC.Calibrations;
using CalroVex.ThermalGeneral.Analysis.ThermalYRV;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

// Thermal LIB
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Analysis;
using Properties = CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral;
using CalroVex.CommonComponents.Variables;
using PIUE = CalroVex.PublicInterfaces.Utils.Enums;


namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
	/// <summary>
	/// All ids and data sources are fixed at construction, so every record built by one instance
	/// carries the same experiment id and, unless overwritten, the same calibration id.
	/// </summary>
	public class DbCalFactory
	{
		#region Constants
		/// <summary>
		/// getFloat multiplies the stored scalar by these factors; for example, a heating rate
		/// stored as 0.1 is written as 6.0 after scaling by secPerMin.
		/// </summary>
		private const double secPerMin = 60.0;    // seconds per minute conversion
		private const double toMicro = 1e6;       // convert base to scale
		private const double toMGrams = 1e6;      // convert base to scale
		#endregion
		#region Members
		private readonly ResultsFile rf;
		private readonly ResultsZone rz;
		private readonly ScalarBucket sb;

		private readonly string nameStr;
		private readonly string descStr;
		private readonly string calId;        // unique for this cal data
		private readonly string tzeroId;      // TZero used during this calibration
		private readonly string expId;

		/// <summary>
		/// Formatted with the product folder name and the instrument serial number, then joined
		/// under the common application data folder by BuildCalibrationFile.
		/// </summary>
		private const string calDirTemplate = @"TA Instruments\TRIOS\{0}\CalibrationDocs\{1}";
		private const String dscName = "Discovery DSC";
		#endregion
		
		#region Con/Dest
		/// <summary>
		/// descStr must not be null; an empty description is replaced by the CalFactory_Empty
		/// resource. With a null doc, rf, rz and sb stay null and IsValid is false, so every
		/// builder returns null and DumpScalars does nothing.
		/// </summary>
		public DbCalFactory(IResultsDoc doc, string nameStr, string descStr)
		{
			this.nameStr = nameStr;
			this.descStr = descStr.Length>0 ? descStr : Properties.Resources.CalFactory_Empty;
			if (doc != null) {
				rf = doc.Results;
				rz = rf[0];
				sb = rf.ScalarPool.MainBucket;
				// Validity depends only on the application's instrument, not on what the document
				// contains.
				IsValid = isDSC();
				calId = Guid.NewGuid().ToString("D");
				tzeroId = getString(ThermalScalarIds.TZereoCalId);
				expId = getString(ThermalScalarIds.ExperimentId); 
			}
			else
				IsValid = false;
		}

		/// <summary>
		/// Returns true only when the application object exposes an instrument whose type is DISC;
		/// any other application object yields false.
		/// </summary>
		private bool isDSC()
		{
			// check if DSC
            IHasInstrument hasInstrument = MainApp.App as IHasInstrument;
			if (hasInstrument != null) {
                if (hasInstrument.Instrument.InstrumentType == InstrumentType.DISC) {
                    return true;
                }
			}
            return false;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Public setter lets callers override the DSC check; builders trust it and will
		/// dereference rf and sb.
		/// </summary>
		public bool IsValid { get; set; }
		#endregion

		#region Public Methods
		[Localizable(false)]
		public void DumpScalars()
		{
			if (IsValid) {
				Trace.WriteLine("DbCalFactory.DumpScalars(): " + sb.Count);
				foreach (Scalar s in this.sb) {
					Trace.WriteLine("   " + s);
				}
			}
		}
		[Localizable(false)]
		private void dumpBaseCal(dbBaseTCalData baseCal)
		{
			Trace.WriteLine("Name      : " + baseCal.name);
			Trace.WriteLine("Desc      : " + baseCal.description);
			Trace.WriteLine("CalType   : " + baseCal.calibrationType);
			Trace.WriteLine("CellSerial: " + baseCal.cellSerialNumber);
			Trace.WriteLine("Cooler    : " + baseCal.coolerType);
			Trace.WriteLine("GasType   : " + baseCal.purgeGas);
			Trace.WriteLine("HeatRate  : " + baseCal.heatingRate);
			Trace.WriteLine("");
			Trace.WriteLine("TZeroId  : " + baseCal.tzeroguid);
			Trace.WriteLine("ExpId    : " + baseCal.experimentGuid);
			Trace.WriteLine("CalId    : " + baseCal.calibrationGuid);
		}

		[Localizable(false)]
		public void DumpTempCal(dbTempCalData tempCal)
		{
			dumpBaseCal(tempCal);
			// Table
			int colMax = tempCal.temperatureTable.standardNames.GetLength(1);
			int rowMax = tempCal.temperatureTable.standardNames.GetLength(0);
			Trace.WriteLine("Standards: " + colMax + " HeatFlows: " + rowMax);
			for (int c = 0; c < colMax; c++) {
				for (int r = 0; r < rowMax; r++) {
					Trace.WriteLine("[" + c + "," + r + "] String: " + tempCal.temperatureTable.standardNames[r, c]);
					Trace.Write(" Ref: " + tempCal.temperatureTable.tempValues[r, c, 0]);
					Trace.Write(" Meas: " + tempCal.temperatureTable.tempValues[r, c, 1]);
					Trace.WriteLine("");
				}
			}
		}

		[Localizable(false)]
		public void DumpKCellCal(dbKCellCalData kCellCal)
		{
			dumpBaseCal(kCellCal);
			// Expects cellConstant to hold at least three entries, one per heat flow type.
			for (int i = 0; i < 3; i++) {
				Trace.WriteLine(i + " : " + kCellCal.cellConstant[i]);
			}
		}
		#region cals
		/// <summary>
		/// Unlike the other builders, this record is keyed by calId and filled by updateBaseTCal,
		/// which sets no mass; mass is set here instead, scaled by toMGrams. Any absent limit or
		/// delta scalar becomes NaN.
		/// </summary>
		public dbTZeroCalData BuildTZeroCalibration()
		{
			dbTZeroCalData calData = null;
			if (IsValid) {
				calData = new dbTZeroCalData(calId);
				updateBaseTCal(calData);
				calData.heatFlowType = "T4P";
				calData.lowerTemp = getFloat(ThermalScalarIds.LowerTempLimit);
				calData.upperTemp = getFloat(ThermalScalarIds.UpperTempLimit);
				calData.deltaT_Slope = getFloat(ThermalScalarIds.DeltaTCalSlope, toMicro);
				calData.deltaT_Offset = getFloat(ThermalScalarIds.DeltaTCalOffset, toMicro);
				calData.deltaT0_Slope = getFloat(ThermalScalarIds.DeltaTZeroCalSlope, toMicro);
				calData.deltaT0_Offset = getFloat(ThermalScalarIds.DeltaTZeroCalOffset, toMicro);
				calData.material = getString(ScalarIds.Material);
				calData.mass = getFloat(ScalarIds.ThermalSampleSize, toMGrams);
				calData.csrs = TZeroCalResultsFactory.TZeroBlob(rf);
			}
			return calData;
		}

		/// <summary>
		/// Averages each heat flow type's cell constant over items with UseKCell, skipping NaN
		/// values; for example, Type-1 constants 1.02, 1.04 and NaN give 1.03, and a type with no
		/// values defaults to 1.0. usedCnt counts used items even when all their constants are NaN.
		/// calibrationGuid set by updateBase is then replaced by the AltCalibrationId scalar.
		/// </summary>
		public dbKCellCalData BuildKCellCalibration(List<tempCalItem> tciSet,
													out int usedCnt)
		{
			dbKCellCalData calData = null;
			usedCnt = 0;
			if (IsValid) {
				calData = new dbKCellCalData(tzeroId);
				updateBase(calData);
				calData.calibrationGuid = getString(ThermalScalarIds.AltCalibrationId);

				double[] sums = new double[3];
				// most or all items will have the same heatflow type, so
				// we'll just use the last one for our record
				// (but we only use the ones that match it)
				int[] hits = new int[3] {0, 0, 0};
				TempCalType type = TempCalType.Previous;
				double mass = 0.0;
				foreach (tempCalItem tci in tciSet) {
					if (tci.UseKCell) {
						usedCnt++;
						// sum into matching kcell
						for (int i = 0; i < 3; i++) {
							// After the loop, type holds the heat flow of the last used item; it
							// stays Previous only when no item had UseKCell set.
							type = tci.MyHf;
							// Heat flow types 1 to 3 map to array slots 0 to 2.
							double kCell = tci.GetKCell((TempCalType)(i + 1));
							if (!Double.IsNaN(kCell)) {
								sums[i] += kCell;
								hits[i]++;
							}
						}
						mass += tci.SampleMass;
					}
				}
				float[] array = new float[3];
				for (int i = 0; i < 3; i++)
					array[i] = hits[i] > 0 ? (float)(sums[i] / hits[i]) : 1.0f;
				calData.cellConstant = array;
				calData.heatFlowType = type.ToString();
				calData.material = getString(ScalarIds.Material);
				// Overwrites the mass set by updateBase with the mean sample mass of used items
				// times 1e6; for example, masses 0.005 and 0.007 give 6000.
				calData.mass = usedCnt > 0 ? (float)((mass / usedCnt) * toMicro) : 0;
			}
			return calData;
		}

		/// <summary>
		/// tciSet must hold at least one item, because heatFlowType is read from its first entry
		/// even when that item is not used.
		/// </summary>
		public dbTempCalData BuildTempCellConstCalibration(
			List<tempCalItem> tciSet,
			out int usedCnt)
		{
			dbTempCalData calData = null;
			usedCnt = 0;
			if (IsValid) {
				calData = new dbTempCalData(tzeroId);
				updateBase(calData);
				usedCnt = fillTempStruct(calData, tciSet);
				calData.heatFlowType = tciSet[0].MyHf.ToString();
				calData.material = getString(ScalarIds.Material);
			}
			return calData;
		}

		/// <summary>
		/// Only the first five items are read. Each used standard writes column i in all three heat
		/// flow rows, and unused items leave their column as the record initialised it. A NaN
		/// measured melt temperature falls back to the reference, so that cell stores an equal
		/// pair, for example 156.6 and 156.6. Returns the number of used standards.
		/// </summary>
		private int fillTempStruct(dbTempCalData tempCal, List<tempCalItem> calSet)
		{
			int max = calSet.Count;	// up to max:5 standards
			if (max > 5)
				max = 5;
			int usedCnt = 0;
			double mass = 0.0;
			dbTempCalData.tempTableStruct tt = tempCal.temperatureTable;

			// for each standard
			for (int i = 0; i < max; i++) {
				tempCalItem tci = calSet[i];
				if (tci.UseTemp) {
					usedCnt++;
					// for each heat flow
					for (int type = 0; type < 3; type++) {
						TempCalType tct = (TempCalType)(type + 1);

						// this is row: heatFlow, column: standard
						tt.standardNames[type, i] = tci.Name;

						// this is column: ref/meas;, depth: set of tables
						double refTemp = tci.TMeltRef;
						double measTemp = tci.GetTm(tct);
						tt.tempValues[type, i, 0] = (float)refTemp;
						tt.tempValues[type, i, 1] = (float)(Double.IsNaN(measTemp) ? refTemp : measTemp);
					}
					mass += tci.SampleMass;
				}
			}
			// Mean mass of used standards scaled by 1e6, or 0 when none were used, replacing the
			// value from updateBase.
			tempCal.mass = usedCnt > 0 ? (float)((mass / usedCnt) * toMicro) : 0;
			return usedCnt;
		}

		/// <summary>
		/// Mass is re-read with toMicro, which equals toMGrams, so it matches the value updateBase
		/// already set.
		/// </summary>
		public dbStdHCCalData BuildStdHeatCapCalibration()
		{
			dbStdHCCalData calData = null;
			if (IsValid) {
				calData = new dbStdHCCalData(tzeroId);
				updateBase(calData);
				calData.material = getString(ScalarIds.Material);
				calData.heatFlowType = getString(ThermalScalarIds.SelectHeatFlow);
				calData.mass = getFloat(ScalarIds.ThermalSampleSize, toMicro);
				calData.directHeatCapacity = buildCpArray();
			}
			return calData;
		
		}

		/// <summary>
		/// Returns one (column 0 value, heat capacity factor) row per data point only when the zone
		/// is an EditVariables procedure with a DirectHeatCapacity ramp and the matrix holds the
		/// factor variable. Otherwise it returns the single row (0, 1). Column 0 is read by
		/// position, not by variable lookup.
		/// </summary>
		private float[,] buildCpArray()
		{
			Guid heatCapacityFactorsGuid = ThermalVariableConstants.HeatCapacityCalFactor;
			if (IsValid) {
				if (rz.ProcedureType == ProcedureType.EditVariables && rz.RampType == RampType.DirectHeatCapacity.ToUShort())    // Direct Heat Capacity
				{
					ResultsMatrix rm = rf[0].Matrix;
					if (rm.ContainsVariable(heatCapacityFactorsGuid)) {
						int count = rm.PointCount;
						float[,] array = new float[count, 2];
						for (int i = 0; i < count; i++) {
							array[i, 0] = (float)rm.GetDouble(0, i);
							array[i, 1] = (float)rm.GetDouble(heatCapacityFactorsGuid, i);
						}
						return array;
					}
				}
			}
			// default data, because there is no data in the file
			float[,] data = new float[1, 2];
			data[0,0] = 0.0f;
			data[0,1] = 1.0f;
			return data;
		}

		public dbRevHCCalData BuildRevHeatCapCalibration()
		{
			dbRevHCCalData calData = null;
			if (IsValid) {
				calData = new dbRevHCCalData(tzeroId);
				updateBase(calData);
				calData.material = getString(ScalarIds.Material);
				calData.heatFlowType = getString(ThermalScalarIds.SelectHeatFlow);
				calData.mass = getFloat(ScalarIds.ThermalSampleSize, toMicro);
				calData.reversingHeatCapacity = buildRevCpArray();
			}
			return calData;

		}

		/// <summary>
		/// Same shape as buildCpArray, but for the DSCCAL ramp. The first column comes from the
		/// temperature variable, found by its index, and both variables must be present; otherwise
		/// it returns the single default row (0, 1).
		/// </summary>
		private float[,] buildRevCpArray()
		{
			Guid temperatureGuid = VariableConstants.Temperature;
			Guid heatCapacityFactorsGuid = ThermalVariableConstants.HeatCapacityCalFactor;
			if (IsValid) {
				if (rz.ProcedureType == ProcedureType.EditVariables && rz.RampType == RampType.DSCCAL.ToUShort())    // Reversing Heat Capacity
				{
					ResultsMatrix rm = rf[0].Matrix;
					if (rm.ContainsVariable(temperatureGuid) &&
						rm.ContainsVariable(heatCapacityFactorsGuid)) {
						int tIndex = rm.GetVariableIndex(temperatureGuid);
						int count = rm.PointCount;
						float[,] array = new float[count, 2];
						for (int i = 0; i < count; i++) {
							array[i, 0] = (float)rm.GetDouble(tIndex, i);
							array[i, 1] = (float)rm.GetDouble(heatCapacityFactorsGuid, i);
						}
						return array;
					}
				}
			}
			// default data, because there is no data in the file
			float[,] data = new float[1, 2];
			data[0, 0] = 0.0f;
			data[0, 1] = 1.0f;
			return data;
		}
		#endregion
		#endregion

		#region Protected Methods
		/// <summary>
		/// Shared header for non-TZero records; unlike updateBaseTCal it also sets mass. The
		/// instrument serial number is read straight from the bucket, bypassing getString's
		/// placeholder handling.
		/// </summary>
		private void updateBase(dbBaseCalData calBase)
		{
			calBase.mass = getFloat(ScalarIds.ThermalSampleSize, toMGrams);
			calBase.coolerType = getString(ThermalScalarIds.CoolerTypeId);
			calBase.cellSerialNumber = getString(ThermalScalarIds.CellSerialNumber);
			calBase.heatingRate = getFloat(ScalarIds.HeatingRate, secPerMin);
			calBase.panType = getString(ThermalScalarIds.PanTypeId);
			calBase.purgeGas = getString(ThermalScalarIds.GasTypeId);
			calBase.experimentGuid = expId;
			calBase.calibrationGuid = calId;
			calBase.name = nameStr;
			calBase.description = descStr;
			calBase.instrumentID = InstStartupInfo.GetInstrumentTypeID(rf.InstrumentType.ToString());
			calBase.instrumentSerialNumber = ((SuperValue)rf.ScalarPool.MainBucket[ScalarIds.InstrumentSerialNumber]).GetString();
		}

		/// <summary>
		/// Same fields as updateBase except mass, which BuildTZeroCalibration sets itself.
		/// </summary>
		private void updateBaseTCal(dbBaseTCalData calBase)
		{
			calBase.coolerType = getString(ThermalScalarIds.CoolerTypeId);
			calBase.cellSerialNumber = getString(ThermalScalarIds.CellSerialNumber);
			calBase.heatingRate = getFloat(ScalarIds.HeatingRate, secPerMin);
			calBase.panType = getString(ThermalScalarIds.PanTypeId);
			calBase.purgeGas = getString(ThermalScalarIds.GasTypeId);
			calBase.experimentGuid = expId;
			calBase.calibrationGuid = calId;
			calBase.name = nameStr;
			calBase.description = descStr;
			calBase.instrumentID = InstStartupInfo.GetInstrumentTypeID(rf.InstrumentType.ToString());
			calBase.instrumentSerialNumber = ((SuperValue)rf.ScalarPool.MainBucket[ScalarIds.InstrumentSerialNumber]).GetString();
		}

		/// <summary>
		/// An absent scalar yields CalFactory_Missing and a present but blank one yields
		/// CalFactory_Empty, so the two cases stay distinguishable in stored records.
		/// </summary>
		private string getString(Guid id)
		{
			if (sb.Contains(id)) {
				string s = ((SuperValue)sb[id]).GetString();
				return s.Length > 0 ? s : Properties.Resources.CalFactory_Empty;
			} else
				return Properties.Resources.CalFactory_Missing;
		}

		/// <summary>
		/// The stored value is multiplied while still a double, then narrowed to float; for
		/// example, 2.5e-6 with factor 1e6 gives 2.5f. An absent scalar gives NaN.
		/// </summary>
		private float getFloat(Guid id, double factor)
		{
				return sb.Contains(id) ? (float)(((SuperValue)sb[id]).GetDouble() * factor) : Single.NaN;
		}

		private float getFloat(Guid id)
		{
				return sb.Contains(id) ? (float)((SuperValue)sb[id]).GetDouble() : Single.NaN;
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// fileName is checked for invalid file-name characters before anything touches the disk;
		/// on that failure fullPathName stays empty. Otherwise the folder is created, or left as is
		/// if it already exists. The combined path is then checked for invalid path characters, and
		/// fullPathName keeps that path even when this second check fails.
		/// </summary>
		public static bool BuildCalibrationFile(DSCInstrument dsc, string fileName,
													out string fullPathName)
		{
			fullPathName = "";
			char[] invalidChars = Path.GetInvalidFileNameChars();
			if (fileName.IndexOfAny(invalidChars) >= 0)
				return false;

			// full path to our typical write folder
			string appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			string calFolder = String.Format(calDirTemplate, dscName, dsc.SerialNumber);
			String dirPath = Path.Combine(appData, calFolder);
			Directory.CreateDirectory(dirPath);

			// We leave the constructed path in the output parameter
			fullPathName = Path.Combine(dirPath, fileName);

			// check for illegal filename
			invalidChars = Path.GetInvalidPathChars();
			if (fullPathName.IndexOfAny(invalidChars) >= 0)
				return false;

			return true;    // since we got this far, we'll try to save the doc
		}


		/// <summary>
		/// The extension is forced to .tri and doc.FileName is changed before saving, so the
		/// document keeps the new name even if Save fails. Success is announced without a dialog
		/// under code 10800. A failed save or an invalid path shows a warning dialog under code
		/// 10801.
		/// </summary>
		public static bool SaveCalibrationFile(DSCInstrument dsc, string fileNameNew, IResultsDoc doc, string calTypeStr)
		{
			bool result = false;
			string full;
			if (BuildCalibrationFile(dsc, fileNameNew, out full)) {
				full = Path.ChangeExtension(full, ".tri");
				doc.FileName = full;
				if (doc.Save(null)) {
					string message = String.Format(Properties.Resources.CalFactory_SaveOk, calTypeStr, full);
					MainAppNotify.NotifyNoDialog(PIUE.NotificationLevel.Info, 10800, message);      // Saved document ok
					result = true;
				} else {
					string message = String.Format(Properties.Resources.CalFactory_SaveFailed, calTypeStr, full);
					MainAppNotify.NotifyDialog(PIUE.NotificationLevel.Warning, 10801, message);     // Failed to Save document file
				}
			} else {
				string message = String.Format(Properties.Resources.CalFactory_SaveException, calTypeStr);
				MainAppNotify.NotifyDialog(PIUE.NotificationLevel.Warning, 10801, message);     // Failed to Save document file
			}
			return result;
		}
		#endregion

	}
}
