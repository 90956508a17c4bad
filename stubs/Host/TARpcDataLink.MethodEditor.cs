// Stand-in for the host program's control-to-instrument binding (CalroVex.ThermalGeneral.TARpcDataLink): each
// control is named with an instrument field ("Instrument.Sequences.Procedures.SampleInfo.Name [TAStringSet]");
// reading takes the field's value set from an instrument object (into the control's Tag) and shows it,
// saving writes the control's value into that set. The objects are the simulated instrument's own, so a
// saved value is the instrument's value.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.ThermalGeneral.TAMethodEditor;

namespace CalroVex.ThermalGeneral
{
    public partial class TARpcDataLink
    {
        /// <summary>What the link knows of one control.</summary>
        public class RpcControlInfo
        {
            /// <summary>The instrument field name, e.g. "Instrument.Preferences.CoolerType".</summary>
            public string RpcFieldName { get; set; }

            /// <summary>Whether the control's value is checked before it is saved.</summary>
            public bool ValidateClientData { get; set; } = true;

            /// <summary>The instrument object the value was read from.</summary>
            public object RpcMethodResult { get; set; }

            /// <summary>The field of that object the control shows.</summary>
            public FieldInfo LinkedFieldInfo { get; set; }
        }

        public Dictionary<Control, RpcControlInfo> ControlInfoDic { get; } = new Dictionary<Control, RpcControlInfo>();

        public iiAccessor accessor { get; set; }

        /// <summary>Whether a control's value is saved when it is validated (left after an edit).</summary>
        public bool AutoApplyData { get; set; }

        public bool AutoGetData { get; set; }

        public string ClientInterface { get; set; }

        public bool IncludeUnitInTextBox { get; set; }

        public string InstObjNamespace { get; set; }

        public string InstType { get; set; }

        public string MainAssembly { get; set; }

        public Form ParentForm { get; set; }

        public object Tag { get; set; }

        /// <summary>Raised after values were read into the controls.</summary>
        public event EventHandler<EventArgs> GetServerDataCompleted;

        /// <summary>Raised after a control's value was saved.</summary>
        public event EventHandler<EventArgs> SetServerDataCompleted;

        /// <summary>Names the instrument field a control shows ("name [type]").</summary>
        public void SetRpcFieldName(Control control, string rpcFieldName)
        {
            int bracket = rpcFieldName.IndexOf(" [", StringComparison.Ordinal);
            Info(control).RpcFieldName = bracket >= 0 ? rpcFieldName.Substring(0, bracket) : rpcFieldName;
            control.Validated -= OnControlValidated;
            control.Validated += OnControlValidated;
        }

        public void SetValidateClientData(Control control, bool validate)
        {
            Info(control).ValidateClientData = validate;
        }

        /// <summary>Reads every control's field from the instrument object and shows it, then raises <see cref="GetServerDataCompleted"/>.</summary>
        public void GetAllDataFromAccessor(iiAccessor dataAccessor, object instrumentObject, bool showUnits)
        {
            accessor = dataAccessor;
            foreach (Control control in new List<Control>(ControlInfoDic.Keys))
            {
                GetDataFromAccessor(dataAccessor, instrumentObject, control, showUnits, false);
            }
            GetServerDataCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Reads one control's field from the instrument object and shows it.</summary>
        public void GetDataFromAccessor(iiAccessor dataAccessor, object instrumentObject, Control control, bool showUnits, bool raiseEvent)
        {
            RpcControlInfo info = Info(control);
            string fieldName = info.RpcFieldName.Substring(info.RpcFieldName.LastIndexOf('.') + 1);
            info.RpcMethodResult = instrumentObject;
            info.LinkedFieldInfo = instrumentObject?.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
            control.Tag = info.LinkedFieldInfo?.GetValue(instrumentObject);
            if (control.Tag != null)
            {
                TAMethodHelper.SetControlValue(control);
            }
            if (raiseEvent)
            {
                GetServerDataCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Saves the control's value into its instrument value; false (nothing saved) when the value
        /// is refused and the control's data is validated.
        /// </summary>
        public bool ValidateAndSave(Control control, bool showError)
        {
            RpcControlInfo info;
            if (control == null || control.Tag == null || !ControlInfoDic.TryGetValue(control, out info))
            {
                return false;
            }
            CancelEventArgs e = new CancelEventArgs(false);
            TAMethodHelper.OnValidateData(control, e);
            if (e.Cancel && info.ValidateClientData)
            {
                return false;
            }
            SetServerDataCompleted?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Saves every control's value; false when any is refused.</summary>
        public bool ValidateAndSaveAllControls()
        {
            bool saved = true;
            foreach (Control control in new List<Control>(ControlInfoDic.Keys))
            {
                if (control.Tag != null)
                {
                    saved &= ValidateAndSave(control, true);
                }
            }
            return saved;
        }

        /// <summary>Empties the controls and forgets the values they showed.</summary>
        public void ClearAllData()
        {
            foreach (KeyValuePair<Control, RpcControlInfo> pair in ControlInfoDic)
            {
                pair.Key.Tag = null;
                pair.Value.RpcMethodResult = null;
                if (pair.Key is ComboBox box)
                {
                    box.SelectedIndex = -1;
                }
                else if (!(pair.Key is CheckBox))
                {
                    pair.Key.Text = string.Empty;
                }
            }
        }

        /// <summary>Shows again the values the controls hold.</summary>
        public void SetControlValues()
        {
            foreach (Control control in ControlInfoDic.Keys)
            {
                if (control.Tag != null)
                {
                    TAMethodHelper.SetControlValue(control);
                }
            }
        }

        /// <summary>The instrument value set a control shows, or null.</summary>
        public object GetControlDataObject(Control control)
        {
            return control?.Tag;
        }

        private RpcControlInfo Info(Control control)
        {
            RpcControlInfo info;
            if (!ControlInfoDic.TryGetValue(control, out info))
            {
                info = new RpcControlInfo();
                ControlInfoDic[control] = info;
            }
            return info;
        }

        private void OnControlValidated(object sender, EventArgs e)
        {
            if (AutoApplyData)
            {
                ValidateAndSave(sender as Control, true);
            }
        }
    }
}
