namespace DRANOVIK.Windows.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::DRANOVIK.DS3.Core.Views.ViewGroupsVisibility GroupVisibility {
            get {
                return ((global::DRANOVIK.DS3.Core.Views.ViewGroupsVisibility)(this["GroupVisibility"]));
            }
            set {
                this["GroupVisibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
		[System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPortId {
            get {
                return ((string)(this["LastPortId"]));
            }
            set {
                this["LastPortId"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastBaudRate {
            get {
                return ((string)(this["LastBaudRate"]));
            }
            set {
                this["LastBaudRate"] = value;
            }
        }
    }
}
