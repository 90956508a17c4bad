// Stand-in for the host program's document tabs (CalroVex.Utils.DocTabBase, PrintableDocTabFromStringBase):
// the document and view settings a tab shows, its title, the host's menu commands and printing of a
// tab's text report.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace CalroVex.Utils
{
    public partial class DocTabBase
    {
        private IAppDoc doc;
        private string title;

        public DocTabBase()
        {
        }

        public DocTabBase(IAppDoc doc, IAppViewSettings settings)
        {
            this.doc = doc;
            Settings = settings;
        }

        /// <summary>The document the tab shows, as the host's documents are: with a file name.</summary>
        public IAppDocMain Doc => doc as IAppDocMain;

        IAppDoc IAppView.Doc => doc;

        /// <summary>The settings of the view the tab is.</summary>
        public IAppViewSettings Settings { get; }

        /// <summary>The tab's title in the document area.</summary>
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                Text = value;
            }
        }

        /// <summary>Brings the tab's controls up to date with its settings.</summary>
        public virtual void RefreshFromSettings()
        {
        }

        /// <summary>The host tells the tab that its view became the active one.</summary>
        public virtual void OnViewActivated(bool viewTypeChanged)
        {
        }

        /// <summary>Sets the state of a host menu item the tab handles; true when it handled it.</summary>
        public virtual bool TweakMenuItem(MenuItemWrapper mi)
        {
            return false;
        }

        /// <summary>Runs a host menu command; true when the tab handled it.</summary>
        public virtual bool HandleCmd(MenuItemWrapper mi)
        {
            return false;
        }
    }

    public partial class PrintableDocTabFromStringBase
    {
        public PrintableDocTabFromStringBase()
        {
        }

        public PrintableDocTabFromStringBase(IAppDoc doc, IAppViewSettings settings) : base(doc, settings)
        {
        }

        /// <summary>Every report printed, in order (the text handed to the printer).</summary>
        public static List<string> PrintedReports { get; } = new List<string>();

        /// <summary>The text report of the tab.</summary>
        protected virtual string PrintString => string.Empty;

        /// <summary>The report as it was last printed from this tab.</summary>
        public string LastPrinted { get; private set; }

        /// <summary>Prints the tab's report: on the default printer when there is one.</summary>
        protected void OnPrint()
        {
            string text = PrintString.Replace("\\n", "\n").Replace("\\t", "\t");
            LastPrinted = text;
            PrintedReports.Add(text);
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                return;
            }
            using (PrintDocument document = new PrintDocument())
            {
                string[] lines = text.Split('\n');
                int next = 0;
                document.PrintPage += (s, e) =>
                {
                    using (Font font = new Font(FontFamily.GenericMonospace, 9))
                    {
                        float y = e.MarginBounds.Top;
                        while (next < lines.Length && y + font.Height < e.MarginBounds.Bottom)
                        {
                            e.Graphics.DrawString(lines[next++].TrimEnd('\r'), font, Brushes.Black, e.MarginBounds.Left, y);
                            y += font.Height;
                        }
                    }
                    e.HasMorePages = next < lines.Length;
                };
                document.Print();
            }
        }

        public override bool TweakMenuItem(MenuItemWrapper mi)
        {
            if (mi.MenuCmd == "FilePrint")
            {
                mi.Enabled = true;
                return true;
            }
            return base.TweakMenuItem(mi);
        }

        public override bool HandleCmd(MenuItemWrapper mi)
        {
            if (mi.MenuCmd == "FilePrint")
            {
                OnPrint();
                return true;
            }
            return base.HandleCmd(mi);
        }
    }
}
