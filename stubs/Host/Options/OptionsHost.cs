// Stand-in for the host program's options framework (CalroVex.Utils): the interfaces of an options
// page and its panel, the host's options dialog (shows the pages of the instruments' option items
// and saves them on OK), the docked control-panel base and the tool strip of the control panels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    /// <summary>One page of the options dialog: its name in the page list, header and panel.</summary>
    public interface IOptionSubForm
    {
        string ComboListString { get; }

        void DialogClosed();

        string LabelHeader { get; }

        Panel OptionForm { get; }

        Image PictureHeader { get; }
    }

    /// <summary>A group of options pages that an instrument adds to the options dialog.</summary>
    public interface IOptionItem
    {
        IOptionSubForm[] OptionItems { get; set; }

        string Title { get; }
    }

    /// <summary>The panel of an options page: known by name, it saves its changes when the dialog is accepted.</summary>
    public interface IOptionsPanel
    {
        string PanelName { get; }

        bool SaveDataChanges(bool allPanelsBeforeSucceeded);
    }

    /// <summary>The host that keeps the options dialog's items.</summary>
    public interface IOptionsHost
    {
        void AddOptionItem(IOptionItem item);
    }

    /// <summary>The tool strip of the control panels, which the user cannot drag about.</summary>
    public class ToolStripNoDrag : ToolStrip
    {
        public ToolStripNoDrag()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            CanOverflow = true;
        }
    }

    /// <summary>A control panel the host docks in its pane area.</summary>
    public class DockCntrlBase : UserControl, IDockCntrl
    {
        /// <summary>The key of the pane: the control's name.</summary>
        public virtual string Key => Name;

        /// <summary>
        /// Mono's WinForms never raises the Load event of a tool strip container's content panel, which
        /// .NET raises when the panel is first shown; the panel raises it here, with its own Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Type.GetType("Mono.Runtime") != null)
            {
                RaiseContentPanelLoad(this);
            }
        }

        private static void RaiseContentPanelLoad(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is ToolStripContainer container)
                {
                    typeof(ToolStripContentPanel).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                        ?.Invoke(container.ContentPanel, new object[] { EventArgs.Empty });
                }
                RaiseContentPanelLoad(child);
            }
        }
    }
}
