/*
 * Loads, creates and saves thermal results files; the two small factories each hand back a new
 * ResultsFileFactory. Loading probes the file in a fixed order: the first specialised format
 * check, then text import, then the NG data-file header. Only when the header yields an unknown
 * instrument type does it fall back to the QS loader. Progress from either thermal loader is
 * relayed through LoadProgressChanged. Creation maps a stored object type id to an empty results
 * object, and saving writes the document's results in UA format, logging a save error instead of
 * throwing.
 */
using System;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.Variables;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Legacy;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.Utils;
using CalroVex.TextImport;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Instruments
{
    /// <summary>
    /// Each call returns a new ResultsFileFactory, so each loader keeps its own LoadProgressChanged
    /// subscribers.
    /// </summary>
    public class ResultsFileLoaderFactory : IResultsFileLoaderFactory
    {
        #region IResultsFileLoaderFactory Members

  	    public IResultsFileLoader CreateResultsFileLoader()
  	    {
            return new ResultsFileFactory();
  	    }

	    #endregion
    }
    public class ResultsFileSaverFactory : IResultsFileSaverFactory
    {
        public IResultsFileSaver CreateResultsFileSaver()
        {
            return new ResultsFileFactory();
        }
    }
    
    public class ResultsFileFactory : IResultsFileLoader, IResultsFileFactory, IResultsFileSaver
    {
        #region IResultsFileLoader Members

        /// <summary>
        /// A file accepted by an earlier probe never reaches the later ones, so moving a check
        /// changes which loader reads an ambiguous file; the text and first-format branches raise
        /// no progress events.
        /// </summary>
        public ResultsFile LoadResultsFile(string filename, IFastSerializationLog log)
        {
            short parseId;
            if (ResultsFileLoaderDSCSeiko.IsSeikoFile(filename, out parseId))
            {
                return ResultsFileLoaderDSCSeiko.LoadFile(filename, log);
            }
            if (ResultsFileLoaderText.IsTextFile(filename))
            {
                return ResultsFileLoaderText.LoadFile(filename, log);
            }
            // NG file:
            int productLine;
            bool productUsesFirmware; // Not used
            NGDataFileInfo datafileInfo = new NGDataFileInfo();
            InstrumentType instrumentType = datafileInfo.GetFileInstrumentType(filename, out productLine, out productUsesFirmware);
            // Unknown here means the header named no NG instrument, which sends the file to the QS
            // loader instead.
            if (instrumentType == InstrumentType.Unknown)
            {
                ResultsFileLoaderThermal loader = new ResultsFileLoaderThermalQS();
                // The handler is attached before LoadFile so progress raised during the load
                // reaches LoadProgressChanged; subscribers to this factory must therefore attach
                // before calling LoadResultsFile.
                loader.ProgressChanged += new EventHandler<ProgressChangeEventArgs>(loader_ProgressChanged);
                return loader.LoadFile(filename, log);
            }
            else
            {
                ResultsFileLoaderThermalNG loaderNG = new ResultsFileLoaderThermalNG();
                loaderNG.ProgressChanged += new EventHandler<ProgressChangeEventArgs>(loader_ProgressChanged);
                ResultsFile resultsFile = loaderNG.LoadFile(filename, log);
                ResultsFileThermalNG newNGFile = resultsFile as ResultsFileThermalNG;
                // This runs after LoadFile so it works on the fully loaded file, and the original
                // reference is returned, so the caller gets the same object it filled.
                ResultsFileThermalNG.FillAdditionalDataPoints(loaderNG, newNGFile, true); //DCN3072
                return resultsFile;
            }
        }

        public event EventHandler<CalroVex.Utils.ProgressChangeEventArgs> LoadProgressChanged;

        /// <summary>
        /// The loader, not this factory, is passed on as sender. The delegate is copied to a local
        /// first, so an unsubscribe between the null check and the call cannot cause a null
        /// invocation.
        /// </summary>
        private void loader_ProgressChanged(object sender, ProgressChangeEventArgs e)
        {
            EventHandler<ProgressChangeEventArgs> handler = this.LoadProgressChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion

        #region IResultsFileFactory Members

        /// <summary>
        /// Both out values are reset on every call, so callers get false and Unknown whatever the
        /// id; an id other than the four handled returns null.
        /// </summary>
        public ResultsFile CreateResultsFile(short objectTypeId, out bool requiresInstrumentForResultsLoad, out InstrumentType instrumentType)
        {
            requiresInstrumentForResultsLoad = false;
            instrumentType = InstrumentType.Unknown;

            // Create results files of the supported types.
            if (objectTypeId == 12289)
            {
                return new ResultsFileThermalNG(InstrumentType.ThermalNG_DSC);
            }
            else if (objectTypeId == 12544)
            {
                return new ResultsFileThermalQS();
            }
            else if (objectTypeId == 12552)
            {
                return new ResultsFileDSCSeiko();
            }
            else if (objectTypeId == 12553)
            {
                // The data-import file is bound to the thermal analysis range and the DSC type,
                // and receives the same id it was matched on.
                return new ResultsFileDataImport(InstrumentRange.ThermalAnalysis, InstrumentType.ThermalNG_DSC, 12553);
            }
            // Add more results file types here.
            return null;
        }

        #endregion

        #region IResultsFileSaver Members
        /// <summary>
        /// Returns true only when the UA saver reports no error; results that cannot be saved as UA
        /// raise a fatal notification and return false before any file is touched.
        /// </summary>
        public bool SaveResultsFile(IResultsDoc document, string filename, IFastSerializationLog log)
        {
            if (!document.Results.CanSaveAsUA)
            {
                MainAppNotify.NotifyDialog(NotificationLevel.Fatal, 1159,
                    string.Format(CalroVex.ThermalResources.Properties.Resources.ResultsFileFactory_SaveResultsFile_The_file__0__is_not_a_thermal_results_file_and_cannot_be_saved_to_UA_format_, document.DisplayFileName()));
                return false;
            }
            else
            {
                bool fileUaSaved = false;

                // There is a bug where the LastWriteTime of the new (written) TGA file can have a date in the future.
                // We try to get around this with an extra check - we update the saved TGA file in ResultsFileSaverUA if the
                // LastWriteTime is greater than current time, and use our FileInfo object below to confirm the file timestamp.
                // The FileTime parameter in the ResultsFileSaverUA constructor will then be the correct timestamp.

                // Obtain the last write time of the original NG file
                FileInfo fileInfo = new FileInfo(((IAppDocMain)document).FileName);
                DateTime origFileLastWriteTime = fileInfo.LastWriteTime;

                // Include temp event table in results in .tga file
                bool includeEvents = (Path.GetExtension(filename).ToLower() == ".tga");

                // includeEvents compares the lower-cased extension, so "run.TGA" also gets the
                // event table while any other extension does not; FileTime is set by the object
                // initializer right after construction, before Save runs.
                ResultsFileSaverUA uaSaver = new ResultsFileSaverUA(filename, document.Results, document.VariablePreferences, includeEvents)
                    { FileTime = origFileLastWriteTime };

                // Save the physical data in UA format.
                string error = uaSaver.Save();
                // A non-empty string from Save is the only failure signal; it is logged as an
                // error with the document's display name and target filename, and false is
                // returned.
                if (!string.IsNullOrEmpty(error))
                {
                    log.Add(string.Format(CalroVex.ThermalResources.Properties.Resources.FailSaveQSFile,
                        document.DisplayFileName(), filename, error), FastSerializationLogEventType.Error, this);
                }
                else
                {
                    fileUaSaved = true;
                }
                return fileUaSaved;
            }
        }
        #endregion
    }
}
