// Stand-in for host program types that several parts of the plug-in share (CalroVex.Utils,
// CalroVex.ThermalGeneral and its sub-namespaces, CalroVex.ThermalCommon.*, CalroVex.Misc.CustomControls,
// CalroVex.InstrumentGeneralUI): the type declarations, with the members each part uses added in
// partial files beside the part's other stand-ins.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    /// <summary>The host holds an instrument.</summary>
    public partial interface IHasInstrument
    {
    }

    /// <summary>A tab of the host's document area (a control) that shows a view of a document.</summary>
    public partial class DocTabBase : UserControl, IDocTab, IAppView
    {
    }

    /// <summary>A document tab that prints a text report.</summary>
    public partial class PrintableDocTabFromStringBase : DocTabBase
    {
    }

    /// <summary>The settings of a view, by view type.</summary>
    public partial class AppViewSettingsBase : IAppViewSettings
    {
        public AppViewSettingsBase(int type)
        {
            Type = type;
        }

        public int Type { get; protected set; }
    }

    public partial class VariablePreferenceEventArgs : EventArgs
    {
    }

    /// <summary>A dictionary the host can serialize.</summary>
    [Serializable]
    public partial class DictionarySr<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }

    /// <summary>A framed box that groups controls on an options page.</summary>
    public partial class OptionsBorderBox : GroupBox
    {
    }
}

namespace CalroVex.ThermalGeneral
{
    /// <summary>A thermal instrument as the host and its forms see it.</summary>
    public partial interface IThermalInstrument
    {
    }

    public partial class RunStateEventArgs : EventArgs
    {
    }

    /// <summary>A calibration or sample standard: a material with its reference values.</summary>
    public partial class SampleStandardItem
    {
    }

    /// <summary>Binds controls to instrument values named in their Rpc field names.</summary>
    public partial class TARpcDataLink : System.ComponentModel.Component
    {
        public TARpcDataLink()
        {
        }

        public TARpcDataLink(System.ComponentModel.IContainer container)
        {
            container?.Add(this);
        }
    }
}

namespace CalroVex.ThermalGeneral.Calibrations
{
    using CalroVex.Utils;

    /// <summary>A calibration document of the host's calibration list.</summary>
    public abstract partial class ThermalCalibrationBaseDoc : IAppDocMain
    {
        public Guid Id { get; } = Guid.NewGuid();

    }
}

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    /// <summary>The procedure (method) editor form.</summary>
    public partial class TAMethodForm : Form
    {
    }

    /// <summary>The table view of a sequence's procedures.</summary>
    public partial class TATableViewForm : Form
    {
    }

    /// <summary>A control of a procedure template's layout, as saved in the layout XML.</summary>
    [Serializable]
    public partial class ControlObj
    {
    }
}

namespace CalroVex.ThermalCommon.Analysis
{
    /// <summary>A heat capacity standard: a material with its heat capacity curve.</summary>
    public partial class HeatCapacityItem
    {
    }
}

namespace CalroVex.ThermalCommon.Calibration
{
    /// <summary>What an automatic calibration does with its results.</summary>
    public enum AutoCalAction { None, Analyze, SAVE_LOAD_VERIFY, NoAutoCalFile = None, NONE = None }
}

namespace CalroVex.CommonComponents.General
{
    /// <summary>A set of scalar results (named values) of a results file.</summary>
    public partial class ScalarBucket
    {
    }
}

namespace CalroVex.Misc.CustomControls
{
    /// <summary>A panel with a header that expands and collapses its content.</summary>
    public partial class ControlExpander : Panel
    {
    }
}

namespace CalroVex.InstrumentGeneralUI
{
    /// <summary>The header strip of a view.</summary>
    public partial class TriosHeaderControl : UserControl
    {
    }
}
