namespace ControlLibrary2015.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("http://ec.europa.eu/taxation_customs/vies/services/checkVatService")]
        public string ControlLibrary2015_eu_europa_ec_checkVatService {
            get {
                return ((string)(this["ControlLibrary2015_eu_europa_ec_checkVatService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://secure.mobilpay.ro/api/payment2/")]
        public string ControlLibrary2015_ro_mobilpay_secure_payment2 {
            get {
                return ((string)(this["ControlLibrary2015_ro_mobilpay_secure_payment2"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://sandboxsecure.mobilpay.ro/api/payment2/")]
        public string ControlLibrary2015_ro_mobilpay_sandboxsecure_payment2 {
            get {
                return ((string)(this["ControlLibrary2015_ro_mobilpay_sandboxsecure_payment2"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://secure.euplatesc.ro/tdsprocess/tranzactd.php")]
        public string ControlLibrary2015_ro_euplatesc_secure_tranzactd {
            get {
                return ((string)(this["ControlLibrary2015_ro_euplatesc_secure_tranzactd"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://webservicesp.anaf.ro/PlatitorTvaRest/api/v6/ws/tva")]
        public string ControlLibrary2015_ro_anaf_webservicesp_PlatitorTvaRest {
            get {
                return ((string)(this["ControlLibrary2015_ro_anaf_webservicesp_PlatitorTvaRest"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.torvovel.ro/infoTert_URL.txt")]
        public string ControlLibrary2015_ro_torvovel_www_infoTert_URL {
            get {
                return ((string)(this["ControlLibrary2015_ro_torvovel_www_infoTert_URL"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://ec.europa.eu/taxation_customs/vies/rest-api/ms/")]
        public string ControlLibrary2015_eu_europa_ec_vies_rest_api {
            get {
                return ((string)(this["ControlLibrary2015_eu_europa_ec_vies_rest_api"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.anaf.ro")]
        public string ControlLibrary2015_ro_anaf_api {
            get {
                return ((string)(this["ControlLibrary2015_ro_anaf_api"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://logincert.anaf.ro/anaf-oauth2/v1/authorize")]
        public string ControlLibrary2015_ro_anaf_logincert_authorize {
            get {
                return ((string)(this["ControlLibrary2015_ro_anaf_logincert_authorize"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://logincert.anaf.ro/anaf-oauth2/v1/token")]
        public string ControlLibrary2015_ro_anaf_logincert_token {
            get {
                return ((string)(this["ControlLibrary2015_ro_anaf_logincert_token"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.anaf.ro/")]
        public string ControlLibrary2015_ro_anaf_www {
            get {
                return ((string)(this["ControlLibrary2015_ro_anaf_www"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("YOUR_CLIENT_ID")]
        public string ControlLibrary2015_ro_anaf_client_id {
            get {
                return ((string)(this["ControlLibrary2015_ro_anaf_client_id"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("YOUR_CLIENT_SECRET")]
        public string ControlLibrary2015_ro_anaf_client_secret {
            get {
                return ((string)(this["ControlLibrary2015_ro_anaf_client_secret"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("YOUR_TOKENS_SECRET")]
        public string ControlLibrary2015_ro_anaf_tokens_secret {
            get {
                return ((string)(this["ControlLibrary2015_ro_anaf_tokens_secret"]));
            }
        }
    }
}
