using System;

namespace QuabeLor.Pages.MVC
{
    /// <summary>
    /// Editor template of a parameter, instead of the one its type chooses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ParameterTemplateAttribute : Attribute
    {
        public ParameterTemplateAttribute(string key)
        {
            Key = key;
        }

        /// <summary>Name of the editor template.</summary>
        public string Key { get; set; }
    }
}
