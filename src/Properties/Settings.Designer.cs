namespace CalroVex.ThermalInstruments.NGDSC.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MainFormLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["MainFormLocation"]));
            }
            set
            {
                this["MainFormLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size MainFormSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["MainFormSize"]));
            }
            set
            {
                this["MainFormSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("890")]
        public int ExpFormRightSpliterDistance
        {
            get
            {
                return ((int)(this["ExpFormRightSpliterDistance"]));
            }
            set
            {
                this["ExpFormRightSpliterDistance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("231")]
        public int ExpFormLeftSplitterDistance
        {
            get
            {
                return ((int)(this["ExpFormLeftSplitterDistance"]));
            }
            set
            {
                this["ExpFormLeftSplitterDistance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("26")]
        public int rightSplitterDistance
        {
            get
            {
                return ((int)(this["rightSplitterDistance"]));
            }
            set
            {
                this["rightSplitterDistance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MonitorUsers
        {
            get
            {
                return ((bool)(this["MonitorUsers"]));
            }
            set
            {
                this["MonitorUsers"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DBFilterTZeroCal
        {
            get
            {
                return ((string)(this["DBFilterTZeroCal"]));
            }
            set
            {
                this["DBFilterTZeroCal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DBFilterTempCal
        {
            get
            {
                return ((string)(this["DBFilterTempCal"]));
            }
            set
            {
                this["DBFilterTempCal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DBFilterKCellCal
        {
            get
            {
                return ((string)(this["DBFilterKCellCal"]));
            }
            set
            {
                this["DBFilterKCellCal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DBFilterHCCal
        {
            get
            {
                return ((string)(this["DBFilterHCCal"]));
            }
            set
            {
                this["DBFilterHCCal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DBFilterRHCCal
        {
            get
            {
                return ((string)(this["DBFilterRHCCal"]));
            }
            set
            {
                this["DBFilterRHCCal"] = value;
            }
        }
    }
}
