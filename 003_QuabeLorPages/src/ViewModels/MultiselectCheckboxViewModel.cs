using QuabeLor.Core.Extensions;
using QuabeLor.Core.Types;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// A drop-down list of rows with a check box each. The rows are AvailableValues or are read from
    /// ReadAction of ReadController; the ids already chosen are IdsToSelect or are read from
    /// ReadSelectedIdsAction.
    /// </summary>
    public class MultiselectCheckboxViewModel<T>
    {
        public string Display { get; set; }

        public string IdFieldName { get; set; }

        public List<T> AvailableValues { get; set; }

        public List<long> IdsToSelect { get; set; }

        public string ReadController { get; set; }

        public string ReadAction { get; set; }

        public object ReadParameters { get; set; }

        public string ReadDataParametersHandler { get; set; }

        public string ReadSelectedIdsAction { get; set; }

        public object ReadSelectedIdsParameters { get; set; }

        public int NumberOfSelectedItemsToShow { get; set; }

        public string OnClose { get; set; }

        public bool SelectSingleRow { get; set; }

        public bool CloseOnSingleSelect { get; set; }

        public string ButtonTextNoSelectedItem { get; set; }

        public string ButtonTextNoSelectedItems { get; set; }

        public List<MultiSelectColumn> Columns { get; set; }

        /// <summary>
        /// The columns as JSON text, written by the widget inside a single-quoted script string; empty
        /// when there are none.
        /// </summary>
        public string GetColumnsJS()
        {
            if (Columns == null || Columns.Count == 0)
                return "";

            return JsonConvert.SerializeObject(Columns.Select(c => new
            {
                field = c.Name,
                type = c.Type.GetDescription(),
                title = c.Title,
                width = c.Width,
                filterable = c.Filterable
            }));
        }
    }

    /// <summary>
    /// The multi-select check box over named items.
    /// </summary>
    public class MultiselectCheckboxViewModel : MultiselectCheckboxViewModel<NamedItemSelection>
    {
    }

    public class MultiSelectColumn
    {
        public MultiSelectColumn(string name, FieldType type, string title, string width, bool filterable)
        {
            Name = name;
            Type = type;
            Title = title;
            Width = width;
            Filterable = filterable;
        }

        public string Name { get; set; }

        public FieldType Type { get; set; }

        public string Title { get; set; }

        public string Width { get; set; }

        public bool Filterable { get; set; }
    }
}
