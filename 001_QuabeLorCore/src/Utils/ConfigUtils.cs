using System.Configuration;

namespace QuabeLor.Core.Utils
{
    public static class ConfigUtils
    {
        /// <summary>
        /// The appSetting key as T, or the default when it is missing.
        /// </summary>
        public static T GetValue<T>(string key, T defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : Parser.Parse<T>(value);
        }

        public static string GetValue(string key, string defaultValue)
        {
            return GetValue<string>(key, defaultValue);
        }
    }
}
