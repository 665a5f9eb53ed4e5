using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Extensions;
using QuabeLor.Core.Interfaces;
using QuabeLor.Core.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace QuabeLor.Core
{
    /// <summary>
    /// Services the application shares with the core. The settable delegates are the application's hooks;
    /// their defaults let the core run on its own.
    /// </summary>
    public static class CommonServices
    {
        /// <summary>Open contexts (each context adds one while it lives).</summary>
        public static int ActiveConnections;

        /// <summary>The tables have the soft-delete column "deleted".</summary>
        public static bool ExistsColumnDeleted { get; set; } = true;

        /// <summary>Creates the application's data context.</summary>
        public static Func<GenericObjectContext> GetObjectContext { get; set; }

        /// <summary>The object whose methods the enums' EnumFilter attributes call.</summary>
        public static object SistemaConfigs { get; set; }

        /// <summary>Text shown for an enum value (by default its Description, else its name).</summary>
        public static Func<Type, object, string> EnumTranslator { get; set; } = DescriptionOrName;

        /// <summary>The rule that allows the security keys; null allows all.</summary>
        public static Func<string[], bool> CanExecuteRule { get; set; }

        /// <summary>Translates a text key; null keeps the key.</summary>
        public static Func<string, CultureInfo, string> Translator { get; set; }

        /// <summary>The reports registered for a "controller/action" location.</summary>
        public static Func<string, List<IReport>> GetReportsByLocation { get; set; } = location => new List<IReport>();

        /// <summary>The names of the report groups.</summary>
        public static Func<List<NamedItem>> GetNameReports { get; set; } = () => new List<NamedItem>();

        private static string DescriptionOrName(Type type, object value)
        {
            if (value == null)
                return "";
            var item = value as Enum ?? (Enum)Enum.ToObject(type, value);
            var field = item.GetType().GetField(item.ToString());
            return field != null && field.IsDefined(typeof(DescriptionAttribute), false) ? item.GetDescription() : item.ToString();
        }

        public static bool CanExecute(string[] securityKeys)
        {
            return CanExecuteRule == null || CanExecuteRule(securityKeys);
        }

        public static bool CanExecuteMethod(string securityKey)
        {
            return CanExecute(new[] { securityKey });
        }

        public static bool CanExecuteMethod(string[] securityKeys)
        {
            return CanExecute(securityKeys);
        }

        public static string Translate(this string key, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(key) || Translator == null)
                return key;
            return Translator(key, culture) ?? key;
        }

        public static string TryTranslateOrReturn(string key)
        {
            return Translate(key, CultureInfo.CurrentCulture);
        }
    }
}
