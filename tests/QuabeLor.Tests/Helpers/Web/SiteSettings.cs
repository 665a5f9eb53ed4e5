using System;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Xunit;

namespace QuabeLor.Tests.Helpers.Web
{
    /// <summary>
    /// Changes an appSetting of the started site (its Web.config under QL_SCRATCH/site). The site restarts on the
    /// change, so the tests that use this run in the non-parallel collection below.
    /// </summary>
    public static class SiteSettings
    {
        public const string Collection = "Site settings";

        static string WebConfig
        {
            get
            {
                var scratch = Environment.GetEnvironmentVariable("QL_SCRATCH")
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".scratch");
                return Path.Combine(scratch, "site", "Web.config");
            }
        }

        public static void Set(string key, string value)
        {
            var doc = XDocument.Load(WebConfig);
            doc.Root.Element("appSettings").Elements("add").Single(e => (string)e.Attribute("key") == key).SetAttributeValue("value", value);
            doc.Save(WebConfig);
        }
    }

    [CollectionDefinition(SiteSettings.Collection, DisableParallelization = true)]
    public class SiteSettingsCollection
    {
    }
}
