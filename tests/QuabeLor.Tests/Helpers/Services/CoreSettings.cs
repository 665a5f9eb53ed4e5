using System.Configuration;
using System.Reflection;

namespace QuabeLor.Tests.Helpers.Services
{
    /// <summary>Points the settings the services read (Core's Properties.Settings) at a test peer.</summary>
    public static class CoreSettings
    {
        /// <summary>Sets a value of QuabeLor.Core.Properties.Settings (internal; the SOAP proxies' URLs).</summary>
        public static void Set(string name, string value)
        {
            var type = typeof(QuabeLor.Core.SMS.ISMSServico).Assembly.GetType("QuabeLor.Core.Properties.Settings");
            var settings = (SettingsBase)type.GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            settings[name] = value;
        }
    }
}
