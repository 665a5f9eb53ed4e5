using System;

namespace QuabeLor.Pages.MVC
{
    /// <summary>
    /// Action that lists the items a parameter's drop-down offers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class NamedItemListActionAttribute : Attribute
    {
        public NamedItemListActionAttribute(string actionName)
        {
            ActionName = actionName;
        }

        public string ActionName { get; set; }
    }
}
