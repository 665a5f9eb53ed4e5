using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;

namespace QuabeLor.Tests.Helpers.Services
{
    /// <summary>Points the settings the services read (Core's Properties.Settings, appSettings) at a test peer.</summary>
    public static class CoreSettings
    {
        /// <summary>Sets a value of QuabeLor.Core.Properties.Settings (internal; the SOAP proxies' URLs).</summary>
        public static void Set(string name, string value)
        {
            var type = typeof(QuabeLor.Core.SMS.ISMSServico).Assembly.GetType("QuabeLor.Core.Properties.Settings");
            var settings = (SettingsBase)type.GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            settings[name] = value;
        }

        /// <summary>Sets an appSettings value of this process (ConfigUtils reads them).</summary>
        public static void SetAppSetting(string key, string value)
        {
            var appSettings = ConfigurationManager.AppSettings;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(appSettings, false);
            appSettings[key] = value;
        }
    }
}
