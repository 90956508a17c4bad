// Stand-in for the host program's service panels of instrument parts (CalroVex.ThermalGeneral.ThermalControls:
// GDM (gas delivery module), HubControl (instrument hub); CalroVex.ThermalGeneral.Calibrations: the
// service AutoSampler panel). Each shows the instrument values of its part, read when it is loaded,
// and has buttons for the part's commands; all calls go to the instrument through TAXmlRpcProxyBase.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral.ThermalControls
{
    /// <summary>
    /// A service panel of one instrument part: a title, one line per named value (read when the
    /// panel is loaded and after each command) and one button per command.
    /// </summary>
    public class ServicePartPanel : UserControl
    {
        private readonly FlowLayoutPanel layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private readonly Dictionary<string, Label> valueLabels = new Dictionary<string, Label>();

        protected ServicePartPanel(string title, string[] valueNames, string[] commandNames)
        {
            layout.Controls.Add(new Label { Text = title, AutoSize = true, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) });
            foreach (string name in valueNames)
            {
                Label label = new Label { AutoSize = true, Name = name };
                valueLabels[name] = label;
                layout.Controls.Add(label);
            }
            foreach (string command in commandNames)
            {
                Button button = new Button { Text = command.Substring(command.LastIndexOf('.') + 1), AutoSize = true, Tag = command };
                button.Click += (s, e) => RunCommand((string)((Button)s).Tag);
                layout.Controls.Add(button);
            }
            Controls.Add(layout);
        }

        /// <summary>The text shown for each value, by value name.</summary>
        public IDictionary<string, string> ValueTexts
        {
            get
            {
                Dictionary<string, string> texts = new Dictionary<string, string>();
                foreach (KeyValuePair<string, Label> pair in valueLabels)
                {
                    texts[pair.Key] = pair.Value.Text;
                }
                return texts;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RefreshValues();
        }

        /// <summary>Reads the part's values from the instrument; with no instrument connected they show as "-".</summary>
        public void RefreshValues()
        {
            iiAccessor accessor = iiAccessor.GetInstAccessor();
            foreach (KeyValuePair<string, Label> pair in valueLabels)
            {
                object value = null;
                if (accessor != null && !accessor.Startup.InstOffline)
                {
                    object set = TAXmlRpcProxyBase.CallRemoteMethod(pair.Key, null, accessor.Startup, new object[] { TACommandType.GetValue, null });
                    value = set?.GetType().GetProperty("value")?.GetValue(set);
                }
                string shortName = pair.Key.Substring(pair.Key.LastIndexOf('.') + 1);
                pair.Value.Text = shortName + ": " + (value == null ? "-" : Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>Sends a command of the part to the instrument, then reads the values again.</summary>
        public void RunCommand(string command)
        {
            iiAccessor accessor = iiAccessor.GetInstAccessor();
            if (accessor == null || accessor.Startup.InstOffline)
            {
                return;
            }
            TAXmlRpcProxyBase.CallRemoteMethod(command, accessor.Startup);
            RefreshValues();
        }
    }

    /// <summary>Service panel of the gas delivery module: selected gas and flow rate, gas toggle.</summary>
    public class GDM : ServicePartPanel
    {
        public GDM()
            : base("GDM",
                   new[] { "Instrument.GDM.USBSetting.GasSelectorSetting", "Instrument.GDM.USBSetting.Flow2Rate" },
                   new[] { "Instrument.GDM.Cmd.GasToggle" })
        {
        }
    }

    /// <summary>Service panel of the instrument hub: transducer serial number, event one toggle.</summary>
    public class HubControl : ServicePartPanel
    {
        public HubControl()
            : base("Hub",
                   new[] { "Instrument.Hub.USBSetting.TransducerSerialNumber" },
                   new[] { "Instrument.Hub.Cmd.EventOneToggle" })
        {
        }
    }
}

namespace CalroVex.ThermalGeneral.Calibrations
{
    using CalroVex.ThermalGeneral.ThermalControls;

    /// <summary>Service panel of the autosampler: its calibration mode, reset home and park.</summary>
    public class AutoSampler : ServicePartPanel
    {
        public AutoSampler()
            : base("AutoSampler",
                   new[] { "Instrument.AutoSampler.USBSetting.AutoSamplerCalMode" },
                   new[] { "Instrument.AutoSampler.Cmd.ResetHome", "Instrument.AutoSampler.Cmd.Park" })
        {
        }
    }
}
