namespace QuabeLor.Core.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.8.1.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://smsexpress.cloud.altice-empresas.pt/webservices-smsexpress/SubmissionMana" +
            "ger2")]
        public string QuabeLor_Core_Altice_smsexpress_SubmissionManagerService {
            get {
                return ((string)(this["QuabeLor_Core_Altice_smsexpress_SubmissionManagerService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://smspro.nos.pt/SmsPro/DEMO/smsproservices.asmx")]
        public string QuabeLor_Core_Nos_smspro_WebServices {
            get {
                return ((string)(this["QuabeLor_Core_Nos_smspro_WebServices"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.usendit.pt/v2/remoteusendit.asmx")]
        public string QuabeLor_Core_Usendit_api_RemoteUsendit {
            get {
                return ((string)(this["QuabeLor_Core_Usendit_api_RemoteUsendit"]));
            }
        }
    }
}
