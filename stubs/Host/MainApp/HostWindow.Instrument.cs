// Stand-in for the host program's main window, its instrument part (CalroVex.Utils.MainApp): it holds
// the instrument, shows its ribbon, status-bar panels, panes, documents and calibration list, routes
// a clicked ribbon item to the instrument's HandleCmd (then to the active view), tweaks the ribbon's
// items after each command and whenever another document becomes the active one, and shows the
// experiment of an NG data file that holds a procedure.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.ThermalGeneral;

namespace CalroVex.Utils
{
    /// <summary>The user levels of the host, from the most to the least privileged.</summary>
    public enum UserLevel { Developer, Factory, Service, Advanced, Standard, Operator }

    public delegate void NoParametersDelegate();

    public partial interface IHasInstrument
    {
        IInstrument Instrument { get; }
    }

    public partial interface IDocViewApp
    {
        List<IAppDoc> GetSelectedDocuments();
    }

    public partial class HostWindow : ICmdConsumer, IDocViewApp, IStatusBarHost, IToolWindowHost, IHasInstrument
    {
        private readonly StatusStrip statusStrip = new StatusStrip();
        private readonly Panel ribbonArea = new Panel { Dock = DockStyle.Top, Height = 120 };
        private readonly TabControl panes = new TabControl { Dock = DockStyle.Left, Width = 320 };
        private readonly Dictionary<string, Control> toolWindows = new Dictionary<string, Control>();
        private readonly Dictionary<IAppDoc, TabPage> docPages = new Dictionary<IAppDoc, TabPage>();
        private Control ribbon;

        public IInstrument Instrument { get; private set; }

        public UserLevel UserLevel { get; set; } = UserLevel.Advanced;

        public Guardian Guardian { get; set; } = new Guardian();

        public Form MainForm => this;

        public bool InvokeRequiredForUI => InvokeRequired;

        public void BeginInvokeForUI(Delegate method)
        {
            BeginInvoke(method);
        }

        public IAppDoc ActiveAppDoc => ActiveDoc;

        /// <summary>
        /// Takes the instrument as the host does: its ribbon from GetUIRequest, its panes, its
        /// calibration document list, its sequence view, and the rest of its UI requests.
        /// </summary>
        public void SetInstrument(IInstrument instrument)
        {
            Instrument = instrument;
            ThermalInstrument thermal = instrument as ThermalInstrument;
            Controls.Add(panes);
            Controls.Add(ribbonArea);
            Controls.Add(statusStrip);
            ribbonArea.BringToFront();
            MainMenuStrip?.SendToBack();
            object ui;
            while ((ui = instrument.GetUIRequest()) != null)
            {
                if (ui is Control control && ribbon == null)
                {
                    ribbon = control;
                    control.Dock = DockStyle.Fill;
                    ribbonArea.Controls.Add(control);
                }
            }
            if (thermal != null)
            {
                foreach (PaneContents pane in thermal.GetPanes())
                {
                    AddPane(pane.Title, pane.Control);
                }
                Panel calibrations = thermal.CalibrationFilePanel;
                if (calibrations != null)
                {
                    AddPane("Calibration", calibrations);
                }
                Panel sequences = new Panel();
                if (thermal.CreateInstrumentObject(sequences, "SequenceView", out Type _, null) != null)
                {
                    AddPane("Sequences", sequences);
                }
            }
            documents.BringToFront();
            AddHostMenus();
            TweakRibbon();
            // The simulated instrument's time passes on the UI thread, where its events are handled.
            Timer clock = new Timer { Interval = 1000 };
            clock.Tick += (s, e) => CalroVex.Instrument.SimulatedInstrument.Current.Tick();
            clock.Start();
        }

        /// <summary>
        /// Shows the experiment of an NG data file that holds a procedure in a tab of the document: the
        /// instrument's experiment form of a data-file accessor that holds the file's procedure (selected)
        /// and preferences and is attached to the file.
        /// </summary>
        private void ShowExperiment(ResultsDocument doc)
        {
            ResultsFileThermalNG results = doc.Results as ResultsFileThermalNG;
            ThermalInstrument thermal = Instrument as ThermalInstrument;
            if (results?.Procedure == null || thermal?.Accessor == null)
            {
                return;
            }
            iiAccessor accessor = new iiAccessor(iiAccessor.AccessorKind.DataFile, thermal.Accessor.Startup) { AttachedDataFileInfo = results.DatafileInfo, InstrumentPreferences = results.DatafileInfo.Preferences };
            accessor.AddProcedureUnderSequenceGuid(accessor.SelectedSequenceGuid, results.Procedure);
            accessor.SelectedProcedureGuid = accessor.procedureGUIDs[0];
            TabPage page = new TabPage("Experiment of " + doc.DisplayFileName()) { Tag = doc };
            documents.TabPages.Add(page);
            documents.SelectedTab = page;
            Type type;
            thermal.CreateInstrumentObject(page, "NGExperimentForm", out type, new object[] { accessor, results });
        }

        private void AddPane(string title, Control control)
        {
            TabPage page = new TabPage(title);
            control.Dock = DockStyle.Fill;
            if (control is Form form)
            {
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Visible = true;
            }
            page.Controls.Add(control);
            panes.TabPages.Add(page);
        }

        #region ICmdConsumer

        /// <summary>Hands a command to the instrument, then to the active view; the host's own commands run when neither takes it.</summary>
        public bool HandleCmd(MenuItemWrapper mi)
        {
            bool handled = (Instrument != null && Instrument.HandleCmd(mi)) || (ActiveView?.HandleCmd(mi) ?? false);
            if (!handled)
            {
                handled = HandleHostCmd(mi);
            }
            TweakRibbon();
            return handled;
        }

        private bool HandleHostCmd(MenuItemWrapper mi)
        {
            switch (mi.MenuCmd)
            {
                case "Exit":
                    Close();
                    return true;
                case "ControlStop":
                    return StopRun();
                default:
                    return HandleOptionsCmd(mi);
            }
        }

        /// <summary>The options dialog's part of the host commands, given by the options stand-in.</summary>
        partial void HandleOptionsCommand(MenuItemWrapper mi, ref bool handled);

        private bool HandleOptionsCmd(MenuItemWrapper mi)
        {
            bool handled = false;
            HandleOptionsCommand(mi, ref handled);
            return handled;
        }

        /// <summary>Lets the instrument set each ribbon item's enabled, visible and checked state.</summary>
        public void TweakRibbon()
        {
            if (ribbon == null || Instrument == null)
            {
                return;
            }
            foreach (MenuItemWrapper item in RibbonItems(ribbon))
            {
                Instrument.TweakMenuItem(item);
            }
        }

        /// <summary>The command items of the ribbon, each wrapped as the ribbon support wraps a clicked one.</summary>
        partial void CollectRibbonItems(Control ribbonControl, List<MenuItemWrapper> items);

        private List<MenuItemWrapper> RibbonItems(Control ribbonControl)
        {
            List<MenuItemWrapper> items = new List<MenuItemWrapper>();
            CollectRibbonItems(ribbonControl, items);
            return items;
        }

        #endregion

        #region IDocViewApp

        private IAppDoc activeDoc;

        /// <summary>The active document; setting one shows its view in a tab of its own.</summary>
        public IAppDoc ActiveDoc
        {
            get { return activeDoc; }
            set
            {
                activeDoc = value;
                if (value == null)
                {
                    return;
                }
                TabPage page;
                if (!docPages.TryGetValue(value, out page))
                {
                    page = new TabPage((value as IAppDocMain)?.FileName ?? value.ToString()) { Tag = value };
                    object view = iiAccessor.DocumentView(value);
                    if (view is Control control)
                    {
                        control.Dock = DockStyle.Fill;
                        page.Controls.Add(control);
                    }
                    docPages[value] = page;
                    documents.TabPages.Add(page);
                }
                documents.SelectedTab = page;
            }
        }

        /// <summary>Makes a document shown in a tab the active one.</summary>
        private void ShowDocument(IAppDoc doc, TabPage page)
        {
            docPages[doc] = page;
            activeDoc = doc;
            documents.SelectedTab = page;
            TweakRibbon();
        }

        public List<IAppDoc> GetSelectedDocuments()
        {
            return activeDoc == null ? new List<IAppDoc>() : new List<IAppDoc> { activeDoc };
        }

        #endregion

        #region IStatusBarHost

        public object CreateNewStatusBarItem(StatusBarItem kind)
        {
            return kind == StatusBarItem.ProgressBar ? (object)new StatusBarProgressItem(statusStrip) : new StatusBarLabelItem(statusStrip);
        }

        private class StatusBarLabelItem : IStatusBarLabel
        {
            private readonly StatusStrip strip;
            private readonly ToolStripStatusLabel label = new ToolStripStatusLabel();

            public StatusBarLabelItem(StatusStrip strip)
            {
                this.strip = strip;
            }

            public string Text
            {
                get { return label.Text; }
                set { label.Text = value; }
            }

            /// <summary>Shows the label; the status strip lays its items out from the left whatever the position.</summary>
            public void Add(StatusBarPosition position)
            {
                label.BorderSides = ToolStripStatusLabelBorderSides.Left;
                strip.Items.Add(label);
            }
        }

        private class StatusBarProgressItem : IStatusBarProgress
        {
            private readonly StatusStrip strip;
            private readonly Divelements.SandRibbon.ProgressBar BaseUIItem = new Divelements.SandRibbon.ProgressBar();

            public StatusBarProgressItem(StatusStrip strip)
            {
                this.strip = strip;
            }

            public void Add(StatusBarPosition position)
            {
                ToolStripProgressBar bar = new ToolStripProgressBar();
                strip.Items.Add(bar);
                strip.HandleCreated += (s, e) => bar.Visible = BaseUIItem.Visible;
            }
        }

        #endregion

        #region IToolWindowHost

        /// <summary>Shows the instrument's tool window of that key, or hides it when it is shown.</summary>
        public void ToggleToolWindowViewState(string key)
        {
            Control window;
            if (toolWindows.TryGetValue(key, out window))
            {
                HideToolWindow(key);
                return;
            }
            ThermalInstrument thermal = Instrument as ThermalInstrument;
            if (thermal != null && thermal.HandlesToolWindow(key) && thermal.CreateToolWindow(key) is Control created)
            {
                toolWindows[key] = created;
                AddPane(key, created);
            }
        }

        public bool ToolWindowPresent(string key)
        {
            return toolWindows.ContainsKey(key);
        }

        public void HideToolWindow(string key)
        {
            Control window;
            if (toolWindows.TryGetValue(key, out window))
            {
                ThermalInstrument thermal = Instrument as ThermalInstrument;
                if (thermal == null || !(window is IDockCntrl dock) || thermal.CanCloseToolWindow(dock))
                {
                    panes.TabPages.Remove((TabPage)window.Parent);
                    toolWindows.Remove(key);
                }
            }
        }

        #endregion
    }
}
