using System;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// Service panel of the liquid nitrogen pump cooler: shows the pump state and toggles the pump
    /// and the fill.
    /// </summary>
    public class LNP : UserControl
    {
        private const string PumpStateStatus = "LN2PumpState";
        private const string PumpToggleCmd = "Instrument.LNP.Cmd.PumpToggle";
        private const string FillToggleCmd = "Instrument.LNP.Cmd.FillToggle";

        private readonly Label labelPumpState;
        private readonly Button buttonPump;
        private readonly Button buttonFill;

        /// <summary>
        /// Initializes a new instance of the <see cref="LNP"/> class.
        /// </summary>
        public LNP()
        {
            FlowLayoutPanel layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            layout.Controls.Add(new Label { Text = "LNP", AutoSize = true });
            labelPumpState = new Label { AutoSize = true, Name = "labelPumpState" };
            buttonPump = new Button { Text = "Pump", AutoSize = true, Name = "buttonPump" };
            buttonFill = new Button { Text = "Fill", AutoSize = true, Name = "buttonFill" };
            buttonPump.Click += (sender, e) => SendCommand(PumpToggleCmd);
            buttonFill.Click += (sender, e) => SendCommand(FillToggleCmd);
            layout.Controls.Add(labelPumpState);
            layout.Controls.Add(buttonPump);
            layout.Controls.Add(buttonFill);
            Controls.Add(layout);
        }

        /// <summary>
        /// The pump state as shown.
        /// </summary>
        public string PumpStateText
        {
            get { return labelPumpState.Text; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RefreshState();
        }

        /// <summary>
        /// Shows the pump state status value of the instrument; the buttons work only online.
        /// </summary>
        public void RefreshState()
        {
            iiAccessor accessor = iiAccessor.GetInstAccessor();
            bool online = accessor != null && !accessor.Startup.InstOffline;
            labelPumpState.Text = online ? PumpStateStatus + ": " + iiAccessor.GetStatusValue(PumpStateStatus) : string.Empty;
            buttonPump.Enabled = buttonFill.Enabled = online;
        }

        private void SendCommand(string command)
        {
            iiAccessor accessor = iiAccessor.GetInstAccessor();
            if (accessor == null || accessor.Startup.InstOffline)
                return;
            TAXmlRpcProxyBase.CallRemoteMethod(command, accessor.Startup);
            RefreshState();
        }
    }
}
