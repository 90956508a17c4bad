// Stand-in for the host program's plug-in interfaces (CalroVex.Utils, CalroVex.CommonComponents.ResultsHandler(.InstrumentGeneral),
// CalroVex.ThermalGeneral): what the host asks of an instrument plug-in and the host services it offers
// (status bar, options dialog, tool windows, panes).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.Utils;

namespace CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral
{
    /// <summary>An instrument the host has connected to.</summary>
    public partial interface IInstrument
    {
        object GetUIRequest();
        bool HandleCmd(MenuItemWrapper mi);
        bool TweakMenuItem(MenuItemWrapper mi);
        void CloseConnection();
    }

    /// <summary>Makes the instrument of a plug-in from the host's access data.</summary>
    public interface IInstrumentFactory
    {
        IInstrument CreateInstrument(INST_ACCESS instAccess);
    }
}

namespace CalroVex.CommonComponents.ResultsHandler
{
    /// <summary>A results file as the host's token and export helpers see it.</summary>
    public partial interface IResultsFile
    {
    }

    /// <summary>Tells when parameters change.</summary>
    public partial interface IParametersChange
    {
        event EventHandler ParametersChanged;
    }

    /// <summary>The sample and procedure parameters of a results file, as rows for the host's tokens.</summary>
    public interface IExperimentTokensHelper
    {
        bool HasSample { get; }
        List<IParameterInformation> SampleParameters { get; }
        IParametersChange GetSampleMonitor();
        bool HasProcedure { get; }
        List<IParameterInformation> ProcedureParameters { get; }
        IParametersChange GetProcedureMonitor();
    }

    /// <summary>Writes a results file as XML.</summary>
    public partial interface IResultsXmlExporter
    {
    }
}

namespace CalroVex.Utils
{
    /// <summary>One row of parameters: a name and its value, or a section heading.</summary>
    public interface IParameterInformation
    {
        string Name { get; }
        string Value { get; }
        bool IsSection { get; }
    }

    /// <summary>An instrument that gives experiment tokens for its results files.</summary>
    public interface IExperimentTokens
    {
        IExperimentTokensHelper GetExperimentTokensHelper(IResultsFile resultsFile);
    }

    /// <summary>A tool window the host docks.</summary>
    public partial interface IDockCntrl
    {
        string Key { get; }
    }

    public enum StatusBarItem { Label, ProgressBar }

    public enum StatusBarPosition { Left, Right }

    public interface IStatusBarItem
    {
        void Add(StatusBarPosition position);
    }

    public interface IStatusBarLabel : IStatusBarItem
    {
        string Text { get; set; }
    }

    public interface IStatusBarProgress : IStatusBarItem
    {
    }

    public interface IStatusBarHost
    {
        object CreateNewStatusBarItem(StatusBarItem kind);
    }

    public interface IToolWindowHost
    {
        void ToggleToolWindowViewState(string key);
        bool ToolWindowPresent(string key);
        void HideToolWindow(string key);
    }

    /// <summary>The limits an instrument imposes on procedure values.</summary>
    public interface ILimitsPool
    {
    }

    /// <summary>A record of the instrument's notification log.</summary>
    public class NotifyRecord
    {
        public DateTime Time { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
    }

    /// <summary>A pane of the host's pane area: a control with its key, title and images.</summary>
    public class PaneContents
    {
        public PaneContents(Control control, string key, string title, Image smallImage, Image largeImage)
        {
            Control = control;
            Key = key;
            Title = title;
            SmallImage = smallImage;
            LargeImage = largeImage;
        }

        public Control Control { get; }
        public string Key { get; }
        public string Title { get; }
        public Image SmallImage { get; }
        public Image LargeImage { get; }
    }

    /// <summary>Which panes the host shows, under which profile, and which one is active.</summary>
    public class RealTimePanes
    {
        public RealTimePanes(List<string> keys, string profile, string visibleKey, string activeKey)
        {
            Keys = keys;
            Profile = profile;
            VisibleKey = visibleKey;
            ActiveKey = activeKey;
        }

        public List<string> Keys { get; }
        public string Profile { get; }
        public string VisibleKey { get; }
        public string ActiveKey { get; }
    }
}
