// Stand-in for the host program's main window, its options part (CalroVex.Utils.MainApp): it keeps the
// option items the instrument adds and opens the options dialog for the "ToolsOptions" command (its
// parameter names the page) and for a page asked through iiAccessor.ShowOptionsDialog.
using System.Collections.Generic;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;

namespace CalroVex.Utils
{
    public partial class HostWindow : IOptionsHost
    {
        static HostWindow()
        {
            iiAccessor.OptionsDialogRequested += (sender, pageName) => MainApp.App?.ShowOptionsDialog(pageName);
        }

        /// <summary>The option items the instrument added, in order.</summary>
        public List<IOptionItem> OptionItems { get; } = new List<IOptionItem>();

        public void AddOptionItem(IOptionItem item)
        {
            OptionItems.Add(item);
        }

        /// <summary>Shows the options dialog on a page (its list name or panel name; the first page when null).</summary>
        public DialogResult ShowOptionsDialog(string pageName)
        {
            return OptionsDialog.ShowOptions(this, OptionItems, pageName);
        }

        partial void HandleOptionsCommand(MenuItemWrapper mi, ref bool handled)
        {
            if (mi.MenuCmd == "ToolsOptions")
            {
                ShowOptionsDialog(mi.Parameter);
                handled = true;
            }
        }
    }
}
