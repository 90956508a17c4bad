// Stand-in for the host program's options dialog (CalroVex.Utils): a list of the pages of the option
// items the instruments added, the chosen page's header, picture and panel, and OK / Cancel. OK saves
// every page that was opened (each page's IOptionsPanel, in order); either button tells every page
// the dialog closed. A test may set Answer to work the dialog instead of a person.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;

namespace CalroVex.Utils
{
    public class OptionsDialog : Form
    {
        private readonly List<IOptionSubForm> pages = new List<IOptionSubForm>();
        private readonly List<IOptionSubForm> opened = new List<IOptionSubForm>();
        private readonly Dictionary<IOptionSubForm, Panel> panels = new Dictionary<IOptionSubForm, Panel>();
        private readonly ListBox pageList = new ListBox { Dock = DockStyle.Left, Width = 200, IntegralHeight = false };
        private readonly Label header = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Left, Width = 40, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Panel content = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.Window };

        /// <summary>
        /// When set, <see cref="ShowOptions"/> shows the dialog without blocking and hands it to this
        /// function, whose answer (OK or Cancel) closes it.
        /// </summary>
        public static Func<OptionsDialog, DialogResult> Answer { get; set; }

        public OptionsDialog(IEnumerable<IOptionItem> items)
        {
            Text = "Options";
            Size = new Size(820, 600);
            StartPosition = FormStartPosition.CenterParent;
            foreach (IOptionItem item in items)
            {
                foreach (IOptionSubForm page in item.OptionItems)
                {
                    // An item may leave slots empty (a page that does not apply).
                    if (page != null)
                    {
                        pages.Add(page);
                        pageList.Items.Add(item.Title + " - " + page.ComboListString);
                    }
                }
            }
            Panel top = new Panel { Dock = DockStyle.Top, Height = 44 };
            top.Controls.Add(header);
            top.Controls.Add(picture);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(content);
            Controls.Add(top);
            Controls.Add(pageList);
            Controls.Add(buttons);
            pageList.SelectedIndexChanged += (s, e) => ShowPage(pageList.SelectedIndex);
        }

        /// <summary>The pages, in the order shown.</summary>
        public IReadOnlyList<IOptionSubForm> Pages => pages;

        /// <summary>The page shown, or null.</summary>
        public IOptionSubForm CurrentPage { get; private set; }

        /// <summary>The panel of the page shown that saves it, or null.</summary>
        public IOptionsPanel CurrentPanel => PanelOf(CurrentPage);

        /// <summary>Shows the page whose list name or panel name is <paramref name="name"/>; false when there is none.</summary>
        public bool SelectPage(string name)
        {
            int index = pages.FindIndex(p => p.ComboListString == name);
            for (int i = 0; index < 0 && i < pages.Count; i++)
            {
                if (PanelOf(pages[i], true)?.PanelName == name)
                {
                    index = i;
                }
            }
            if (index >= 0)
            {
                pageList.SelectedIndex = index;
            }
            return index >= 0;
        }

        /// <summary>Saves every opened page, in order; false when one of them fails.</summary>
        public bool SaveOpenedPages()
        {
            bool succeeded = true;
            foreach (IOptionSubForm page in opened)
            {
                IOptionsPanel panel = PanelOf(page);
                if (panel != null)
                {
                    succeeded &= panel.SaveDataChanges(succeeded);
                }
            }
            return succeeded;
        }

        /// <summary>Tells every opened page that the dialog closed.</summary>
        public void CloseOpenedPages()
        {
            content.Controls.Clear();
            foreach (IOptionSubForm page in opened)
            {
                page.DialogClosed();
            }
            opened.Clear();
            panels.Clear();
            CurrentPage = null;
        }

        /// <summary>
        /// Shows the options dialog over <paramref name="owner"/> on the named page (or the first),
        /// saves the opened pages on OK and closes them; the dialog's answer.
        /// </summary>
        public static DialogResult ShowOptions(IWin32Window owner, IEnumerable<IOptionItem> items, string pageName)
        {
            using (OptionsDialog dialog = new OptionsDialog(items))
            {
                if (string.IsNullOrEmpty(pageName) || !dialog.SelectPage(pageName))
                {
                    if (dialog.pages.Count > 0)
                    {
                        dialog.pageList.SelectedIndex = 0;
                    }
                }
                DialogResult result;
                if (Answer != null)
                {
                    dialog.Show(owner);
                    result = Answer(dialog);
                }
                else
                {
                    result = dialog.ShowDialog(owner);
                }
                if (result == DialogResult.OK)
                {
                    dialog.SaveOpenedPages();
                }
                dialog.CloseOpenedPages();
                dialog.Close();
                return result;
            }
        }

        private void ShowPage(int index)
        {
            if (index < 0 || index >= pages.Count)
            {
                return;
            }
            IOptionSubForm page = pages[index];
            // The page left is hidden before it is taken away: taken away while visible, its
            // panel would see itself shown again (a control without a parent counts as visible).
            foreach (Control shown in content.Controls)
            {
                shown.Visible = false;
            }
            content.Controls.Clear();
            Panel panel = Open(page);
            CurrentPage = page;
            header.Text = page.LabelHeader;
            picture.Image = page.PictureHeader;
            panel.Dock = DockStyle.Fill;
            panel.Visible = true;
            content.Controls.Add(panel);
        }

        /// <summary>The panel that saves a page: its panel itself, or the form embedded in a base panel.</summary>
        private IOptionsPanel PanelOf(IOptionSubForm page, bool build = false)
        {
            if (page == null || (!build && !opened.Contains(page)))
            {
                return null;
            }
            Panel panel = Open(page);
            return panel as IOptionsPanel ?? (panel as ThermalOptionBasePanel)?.DerivedOptionPanel;
        }

        /// <summary>The page's panel, asked of the page once while the dialog is open.</summary>
        private Panel Open(IOptionSubForm page)
        {
            Panel panel;
            if (!panels.TryGetValue(page, out panel))
            {
                panel = page.OptionForm;
                panels[page] = panel;
                opened.Add(page);
            }
            return panel;
        }
    }
}
