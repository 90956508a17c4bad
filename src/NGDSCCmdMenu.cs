/*
 * Defines the string ids of menu commands as compile-time constants, grouped as commands shared
 * with the Standard Utilities PUI, thermal instrument commands and one service command. The class
 * holds no state and no methods. Because the fields are const, each value is copied into the code
 * that uses it at compile time, so changing a value needs that code rebuilt.
 */
using System.Windows.Forms;

using CalroVex.ThermalGeneral;
using CalroVex.ThermalCommonUI;
using CalroVex;

using CalroVex.UI.Components;

namespace CalroVex.ThermalInstruments.NGDSC
{
    public class NGDSCCmdMenu
    {
    #region Command Ids ************************************************************************        
        #region Commands shared with Standard Utilities PUI
        /// <summary>
        /// Each value equals its field name except three, noted where they occur.
        /// </summary>
        public const string LidAction = "LidAction";
        public const string TouchScreenInterface = "TouchScreenInterface";
        public const string InstrumentReset = "InstrumentReset";
        public const string InstrumentRestart = "InstrumentRestart";
        public const string InstrumentShutdown = "InstrumentShutdown";
        public const string ResetAutoSampler = "ResetAutoSampler";
        public const string ParkAutoSampler = "ParkAutoSampler";
        #endregion
    
        #region Thermal Commands
        public const string DSCEvent = "DSCEvent";
        public const string DSCAirCool ="DSCAirCool";
        public const string DSCToggleLNPPump = "DSCToggleLNPPump";
        public const string DSCToggleLNPFill = "DSCToggleLNPFill";
        public const string DSCGas = "DSCGas";
        public const string DSCShutter = "DSCShutter";
        
        public const string ShowDMC = "ShowDMC";
        
        public const string ThermalOpenEditor = "ThermalOpenEditor";
        public const string ThermalGotoNextSegment = "ThermalGotoNextSegment";
        public const string ThermalGotoSegmentNumber = "ThermalGotoSegmentNumber";
        
        public const string TableViewProperties = "TableViewProperties";
        /// <summary>
        /// The value leaves out "View", so the id this constant carries is
        /// "HistoryTableProperties".
        /// </summary>
        public const string HistoryTableViewProperties = "HistoryTableProperties";
        
        /// <summary>
        /// The value is "HeatCapCal", not the field name, so any string comparison against this id
        /// must use that text.
        /// </summary>
        public const string StopAndGo = "HeatCapCal";
        public const string StopAfterRun = "StopAfterRun";
        public const string StopAndContinueNext = "StopAndContinueNext";
        
        public const string MonitorUsersToggle = "MonitorUsersToggle";
        
        public const string ResultsManagerTZeroCalibrationTransformation = "ResultsManagerTZeroCalibrationTransformation";
        public const string ResultsManagerTempCalSetTransformation = "ResultsManagerTempCalSetTransformation";
        public const string ResultsManagerHeatCapCalTransformation = "ResultsManagerHeatCapCalTransformation";

        public const string Calibrate = "Calibrate";

        #endregion

        #region Service Related Commands
        /// <summary>
        /// The value is "SpeedTestStart", which differs from the field name, so this id is seen as
        /// that string.
        /// </summary>
        public const string DebugAutoCal = "SpeedTestStart"; 
        #endregion

    #endregion
    }
}
