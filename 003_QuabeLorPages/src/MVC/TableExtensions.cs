using System;
using System.Collections.Generic;

namespace QuabeLor.Pages.MVC
{
    /// <summary>
    /// An extra field of a table, kept in the ExtensionProperty of its ExtensibleModel.
    /// </summary>
    public class TableExtensions
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        /// <summary>The field is shown as a column of the table's lists.</summary>
        public bool VisibleInLists { get; set; }
    }

    public static class TableExtensionsProvider
    {
        /// <summary>
        /// The application's extra fields of a model type; none by default.
        /// </summary>
        public static Func<Type, List<TableExtensions>> Source { get; set; } = type => new List<TableExtensions>();

        public static List<TableExtensions> GetTableExtensios(Type modelType)
        {
            return Source(modelType);
        }
    }
}
