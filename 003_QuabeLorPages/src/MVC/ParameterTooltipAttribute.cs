using System;

namespace QuabeLor.Pages.MVC
{
    /// <summary>
    /// Tooltip shown beside a parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ParameterTooltipAttribute : Attribute
    {
        public ParameterTooltipAttribute(string key)
        {
            Key = key;
        }

        /// <summary>Key of the tooltip's text in MioResources.Strings.</summary>
        public string Key { get; set; }
    }
}
