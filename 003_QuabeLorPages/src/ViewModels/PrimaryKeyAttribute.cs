using System;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Marks the property that identifies a grid row (the id of the grid data source's model).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }
}
