// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): the Grid component.
// It writes <div><toolbar/><table><thead>header cells</thead><tbody>rows bound on the server,
// RowAction applied</tbody></table></div> and the kendoGrid init script with its columns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent.Infrastructure;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Only InCell is defined in this stub; the Kendo enum also has InLine and PopUp.
    /// </summary>
    public enum GridEditMode { InCell }
    public enum GridSelectionMode { Single, Multiple }
    public enum GridSelectionType { Row, Cell }
    public enum GridSortMode { SingleColumn, MultipleColumn, Multiple }

    public class GridEditableSettings
    {
        public GridEditMode Mode { get; set; }
    }

    /// <summary>A row bound on the server, handed to RowAction before it is written.</summary>
    public class GridRow<T> where T : class
    {
        public T DataItem { get; set; }
        public int Index { get; set; }
        public IDictionary<string, object> HtmlAttributes { get; } = new Dictionary<string, object>();
    }

    public class GridColumn<T> where T : class
    {
        public string Member { get; set; }
        public Func<T, object> Value { get; set; }
        public string Title { get; set; }
        public string Format { get; set; }
        public bool Encoded { get; set; } = true;
        public bool Hidden { get; set; }
        public string Width { get; set; }
        public string ClientTemplate { get; set; }
        public string HeaderTemplate { get; set; }
        public Action<T> Template { get; set; }
        public string TemplateHtml { get; set; }
        public string EditorTemplateName { get; set; }
        public object EditorViewData { get; set; }
        public IEnumerable<SelectListItem> Values { get; set; }
        public List<object> Commands { get; set; }
        public IDictionary<string, object> HtmlAttributes { get; } = new Dictionary<string, object>();
        public IDictionary<string, object> HeaderHtmlAttributes { get; } = new Dictionary<string, object>();

        public Dictionary<string, object> Serialize()
        {
            var column = new Dictionary<string, object>();
            if (Member != null) column["field"] = Member;
            if (Title != null) column["title"] = Title;
            if (Format != null) column["format"] = Format;
            if (!Encoded) column["encoded"] = false;
            if (Hidden) column["hidden"] = true;
            if (Width != null) column["width"] = Width;
            if (ClientTemplate != null) column["template"] = ClientTemplate;
            if (HeaderTemplate != null) column["headerTemplate"] = HeaderTemplate;
            if (HtmlAttributes.Count > 0) column["attributes"] = HtmlAttributes;
            if (HeaderHtmlAttributes.Count > 0) column["headerAttributes"] = HeaderHtmlAttributes;
            if (Values != null) column["values"] = Values.Select(v => new Dictionary<string, object> { { "text", v.Text }, { "value", v.Value } }).ToList();
            if (Commands != null) column["command"] = Commands;
            return column;
        }
    }

    public class Grid<T> : WidgetBase where T : class
    {
        public Grid(HtmlHelper helper) : base(helper, "kendoGrid")
        {
            Columns = new List<GridColumn<T>>();
            ToolBar = new List<string>();
            TableHtmlAttributes = new Dictionary<string, object>();
            AutoGenerateColumns = true;
        }

        public List<GridColumn<T>> Columns { get; private set; }
        public GridEditableSettings Editable { get; set; }
        /// <summary>Items bound on the server (Grid&lt;T&gt;(items)); null for a grid read by Ajax only.</summary>
        public IEnumerable<T> DataSource { get; set; }
        public Action<GridRow<T>> RowAction { get; set; }
        public List<string> ToolBar { get; private set; }
        public IDictionary<string, object> TableHtmlAttributes { get; private set; }
        public bool AutoGenerateColumns { get; set; }
        public bool EnableCustomBinding { get; set; }
        /// <summary>
        /// Deferred is never read in this stub, so the init script is always written right after
        /// the element. Kendo holds back the script of a deferred widget until
        /// Html.Kendo().DeferredScripts() writes it.
        /// </summary>
        public bool Deferred { get; set; }

        private IEnumerable<GridColumn<T>> VisibleColumns()
        {
            if (Columns.Count == 0 && AutoGenerateColumns)
                foreach (var property in typeof(T).GetProperties().Where(p => p.GetIndexParameters().Length == 0))
                {
                    var p = property;
                    Columns.Add(new GridColumn<T> { Member = p.Name, Value = item => p.GetValue(item) });
                }
            return Columns;
        }

        private string TitleOf(GridColumn<T> column)
        {
            if (column.Title != null || column.Member == null) return column.Title ?? "";
            var property = typeof(T).GetProperty(column.Member.Split('.')[0]);
            if (property == null || column.Member.Contains(".")) return column.Member;
            return ModelMetadataProviders.Current.GetMetadataForProperty(null, typeof(T), column.Member).GetDisplayName();
        }

        protected override string WriteElement()
        {
            var div = CreateTag("div", false);
            div.AddCssClass("k-grid k-widget");
            var html = new System.Text.StringBuilder();
            if (ToolBar.Count > 0) html.Append("<div class=\"k-header k-grid-toolbar\">").Append(string.Concat(ToolBar)).Append("</div>");

            var table = new TagBuilder("table");
            table.MergeAttributes(TableHtmlAttributes, true);
            var columns = VisibleColumns().ToList();
            var header = new System.Text.StringBuilder("<thead class=\"k-grid-header\"><tr>");
            foreach (var column in columns)
            {
                var th = new TagBuilder("th");
                th.MergeAttributes(column.HeaderHtmlAttributes, true);
                th.AddCssClass("k-header");
                th.MergeAttribute("scope", "col");
                if (column.Member != null) th.MergeAttribute("data-field", column.Member);
                th.MergeAttribute("data-title", TitleOf(column));
                if (column.Hidden) th.MergeAttribute("style", "display:none");
                th.InnerHtml = column.HeaderTemplate ?? HttpUtility.HtmlEncode(TitleOf(column));
                header.Append(th);
            }
            header.Append("</tr></thead><tbody>");
            int index = 0;
            foreach (var item in DataSource ?? Enumerable.Empty<T>())
            {
                var row = new GridRow<T> { DataItem = item, Index = index++ };
                if (RowAction != null) RowAction(row);
                var tr = new TagBuilder("tr");
                tr.MergeAttributes(row.HtmlAttributes, true);
                if (row.Index % 2 == 1) tr.AddCssClass("k-alt");
                foreach (var column in columns)
                {
                    var td = new TagBuilder("td");
                    td.MergeAttributes(column.HtmlAttributes, true);
                    if (column.Hidden) td.MergeAttribute("style", "display:none");
                    td.InnerHtml = CellHtml(column, item);
                    tr.InnerHtml += td.ToString();
                }
                header.Append(tr);
            }
            table.InnerHtml = header.Append("</tbody>").ToString();
            div.InnerHtml = html.Append(table).ToString();
            return div.ToString();
        }

        /// <summary>The server template's output, else the value with Format, encoded unless Encoded(false).</summary>
        private string CellHtml(GridColumn<T> column, T item)
        {
            if (column.Template != null)
            {
                var writer = ViewContext.Writer;
                var output = new StringWriter();
                ViewContext.Writer = output;
                try { column.Template(item); }
                finally { ViewContext.Writer = writer; }
                return output.ToString();
            }
            if (column.TemplateHtml != null) return column.TemplateHtml;
            if (column.Value == null) return "";
            var value = column.Value(item);
            if (column.Values != null && value != null)
                value = column.Values.Where(v => v.Value == Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)).Select(v => v.Text).FirstOrDefault() ?? value;
            var text = value == null ? "" : column.Format != null ? string.Format(column.Format, value) : value.ToString();
            return column.Encoded ? HttpUtility.HtmlEncode(text) : text;
        }

        /// <summary>The editor of a bound column in an editable grid: its editor template
        /// (EditorTemplateName, else by type) rendered for the member, with EditorViewData and, for a
        /// foreign key column, its items as ViewData["{member}_Data"].</summary>
        private string EditorHtml(GridColumn<T> column)
        {
            var viewData = new ViewDataDictionary<T>();
            foreach (var pair in Helper.ViewData) viewData[pair.Key] = pair.Value;
            if (column.Values != null) viewData[column.Member + "_Data"] = column.Values;
            var writer = new StringWriter();
            var context = new ViewContext(ViewContext, ViewContext.View, viewData, ViewContext.TempData, writer);
            var helper = new HtmlHelper<T>(context, new ViewDataContainer { ViewData = viewData });
            return System.Web.Mvc.Html.EditorExtensions.Editor(helper, column.Member, column.EditorTemplateName, column.EditorViewData).ToHtmlString();
        }

        private class ViewDataContainer : IViewDataContainer
        {
            public ViewDataDictionary ViewData { get; set; }
        }

        protected override void AddSettings(IDictionary<string, object> settings)
        {
            settings["columns"] = VisibleColumns().Select(c =>
            {
                var column = c.Serialize();
                if (Editable != null && c.Member != null && c.Value != null) column["editor"] = EditorHtml(c);
                return column;
            }).ToList();
            if (Editable != null) settings["editable"] = new Dictionary<string, object> { { "mode", Editable.Mode.ToString().ToLowerInvariant() } };
            if (DataSource != null)
            {
                object dataSource;
                if (!settings.TryGetValue("dataSource", out dataSource))
                    dataSource = new Dictionary<string, object> { { "schema", new Dictionary<string, object> { { "data", "Data" }, { "total", "Total" } } } };
                var rows = DataSource.ToList();
                var copy = new Dictionary<string, object>((IDictionary<string, object>)dataSource);
                copy["data"] = new Dictionary<string, object> { { "Data", rows }, { "Total", rows.Count } };
                settings["dataSource"] = copy;
            }
        }
    }
}
