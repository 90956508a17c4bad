// Stand-in for the host program's application interfaces (CalroVex.Utils): how the host hands an
// instrument its access data, routes commands, shows messages and hosts views; other parts of the
// stand-in add members in partial files.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    /// <summary>How the host reaches an instrument, as its connection list holds it.</summary>
    public partial class INST_ACCESS
    {
        public string type;
        public bool offline;
        public string instVersion;
        public bool beMaster;
        public bool connected;
        public int nAccy;
        public string dotIP;
        public string language;
        public string location;
        public string name;
        public int portNo;
        public string instSerialNo;
        public bool myFavorite;
        public int userLevel;
        public string CabinetSerialNumber;
    }

    /// <summary>A menu or ribbon item as the host hands it to a command consumer.</summary>
    public partial class MenuItemWrapper
    {
        /// <summary>Separates a command from its parameter in an item's tag.</summary>
        public const string ParameterSeperator = "|";

        public MenuItemWrapper(string tag)
        {
            Tag = tag;
        }

        /// <summary>A command whose tag is a value of its own, as a segment number is for ThermalGotoSegmentNumber.</summary>
        public MenuItemWrapper(string command, object tag)
        {
            this.command = command;
            Tag = tag;
        }

        private readonly string command;

        /// <summary>The item's tag: the command, optionally followed by the separator and a parameter.</summary>
        public virtual object Tag { get; set; }

        /// <summary>The command part of the tag.</summary>
        public string MenuCmd
        {
            get
            {
                string tag = Convert.ToString(Tag);
                int separator = tag.IndexOf(ParameterSeperator, StringComparison.Ordinal);
                return command ?? (separator >= 0 ? tag.Substring(0, separator) : tag);
            }
        }

        /// <summary>The parameter part of the tag, or null.</summary>
        public string Parameter
        {
            get
            {
                string tag = Convert.ToString(Tag);
                int separator = tag.IndexOf(ParameterSeperator, StringComparison.Ordinal);
                return separator >= 0 ? tag.Substring(separator + ParameterSeperator.Length) : null;
            }
        }

        public virtual bool Enabled { get; set; } = true;

        public virtual bool Visible { get; set; } = true;

        public virtual bool Checked { get; set; }
    }

    public interface ICmdConsumer
    {
        bool HandleCmd(MenuItemWrapper mi);
    }

    /// <summary>
    /// The host's message box. A test may set <see cref="Answer"/> to give the answers instead of a
    /// person; each message shown is kept in <see cref="Shown"/>.
    /// </summary>
    public static partial class TAMessageBox
    {
        public static Func<string, string, DialogResult> Answer { get; set; }

        public static List<string> Shown { get; } = new List<string>();

        public static DialogResult Show(IWin32Window owner, string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon, string detail)
        {
            Shown.Add(caption + ": " + text);
            if (Answer != null)
            {
                return Answer(caption, text);
            }
            return MessageBox.Show(owner, string.IsNullOrEmpty(detail) ? text : text + Environment.NewLine + detail, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, caption, text, buttons, icon, null);
        }

        public static DialogResult Show(IWin32Window owner, string caption, string text, MessageBoxButtons buttons)
        {
            return Show(owner, caption, text, buttons, MessageBoxIcon.None, null);
        }

        public static DialogResult Show(IWin32Window owner, string caption, string text)
        {
            return Show(owner, caption, text, MessageBoxButtons.OK, MessageBoxIcon.None, null);
        }
    }

    /// <summary>The kinds of view the host shows; two names of one view are one value.</summary>
    public enum AppViewType
    {
        None,
        HistoryView,
        ParameterView,
        GeneralCalibrationView,
        TemperatureCalibrationView,
        ServicesView,
        CalibrationExperimentView,
        VerificationView,
        TZeroView,
        TempCalSetView,
        HeatCapView,
        IstUnversalCalibration = GeneralCalibrationView,
        IstTemperatureCalibration = TemperatureCalibrationView,
        IstServiceCalibration = ServicesView,
        ExperimentCalibration = CalibrationExperimentView,
        IstVerification = VerificationView,
        CellConstantCalibration = HeatCapView,
        TempKCellCalibrationResultsView = TempCalSetView,
    }

    /// <summary>The settings of a view: which kind it is and what it shows.</summary>
    public partial interface IAppViewSettings
    {
        int Type { get; }
    }

    /// <summary>A view of a document.</summary>
    public partial interface IAppView
    {
    }

    /// <summary>A tab of the host's document area that shows a view.</summary>
    public partial interface IDocTab
    {
    }

    /// <summary>Makes the views and view settings of an instrument's documents.</summary>
    public partial interface IAppViewFactory
    {
        IDocTab CreateView(IAppDoc doc, IAppViewSettings settings);
        IAppViewSettings CreateViewSettings(AppViewType type);
        IAppViewSettings CreateViewSettings(short objectTypeId);
    }

    public partial interface IDocViewApp
    {
        IAppDoc ActiveDoc { get; set; }
    }
}
