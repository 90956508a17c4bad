// Stand-in for the host program's status-bar panels (CalroVex.ThermalGeneral): a panel shows one
// status value or real-time signal of the instrument in a status-bar label.
using System;
using System.Drawing;
using System.Globalization;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    public class StatusLabelArgs : EventArgs
    {
        public StatusLabelArgs(string text, Image image)
        {
            Text = text;
            Image = image;
        }

        public string Text { get; }
        public Image Image { get; }
    }

    /// <summary>A status-bar panel for one named value.</summary>
    public abstract class StatusPanelBase
    {
        /// <summary>The name of the status value or signal shown.</summary>
        public string StatusItemText { get; set; }

        /// <summary>The description shown before the value.</summary>
        public string StatusDescText { get; set; }
    }

    /// <summary>A panel that shows its value in a status-bar label of the host.</summary>
    public abstract class ThermalStatPanelBase : StatusPanelBase
    {
        protected ThermalStatPanelBase(IStatusBarLabel label)
        {
            TheLabel = label;
        }

        public IStatusBarLabel TheLabel { get; }

        public iiAccessor Accessor { get; set; }

        public void OnUpdateLabelText(object sender, StatusLabelArgs e)
        {
            if (TheLabel != null)
            {
                TheLabel.Text = e.Text;
            }
        }

        /// <summary>The label's text: the description and the value as this panel formats it.</summary>
        public string GetStatusText()
        {
            string value = FormatValue();
            return string.IsNullOrEmpty(StatusDescText) ? value : StatusDescText + ": " + value;
        }

        protected virtual string FormatValue()
        {
            return Accessor != null ? Accessor.GetInstString(iiAccessor.GetStatusValue(StatusItemText)) : iiAccessor.GetStatusValue(StatusItemText);
        }

        protected double SignalValue()
        {
            return Accessor != null ? Accessor.GetRealTimeValue(StatusItemText) : double.NaN;
        }
    }

    public class StatusPanelString : ThermalStatPanelBase
    {
        public StatusPanelString(IStatusBarLabel label) : base(label)
        {
        }
    }

    public class StatusPanelInt : ThermalStatPanelBase
    {
        public StatusPanelInt(IStatusBarLabel label) : base(label)
        {
        }

        protected override string FormatValue()
        {
            return iiAccessor.GetStatusValue(StatusItemText);
        }
    }

    /// <summary>Shows a temperature signal in °C.</summary>
    public class TempStatPanel : ThermalStatPanelBase
    {
        public TempStatPanel(IStatusBarLabel label) : base(label)
        {
        }

        protected override string FormatValue()
        {
            return SignalValue().ToString("F2", CultureInfo.CurrentCulture) + " °C";
        }
    }

    /// <summary>Shows the instrument clock signal (seconds) as a time of day.</summary>
    public class ClockStatPanel : ThermalStatPanelBase
    {
        public ClockStatPanel(IStatusBarLabel label) : base(label)
        {
        }

        protected override string FormatValue()
        {
            double seconds = SignalValue();
            return double.IsNaN(seconds) ? string.Empty : TimeSpan.FromSeconds(Math.Floor(seconds) % 86400).ToString();
        }
    }
}
