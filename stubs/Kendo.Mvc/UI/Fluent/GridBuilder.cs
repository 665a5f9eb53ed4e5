// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): the Grid's fluent
// builders (columns, toolbar, paging, sorting, filtering, selection, editing, export, events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent.Infrastructure;

namespace Kendo.Mvc.UI.Fluent
{
    public class GridBuilder<T> : WidgetBuilderBase<Grid<T>, GridBuilder<T>> where T : class
    {
        public GridBuilder(Grid<T> component) : base(component) { }

        private GridBuilder<T> Settings<TSettings>(string name, Func<IDictionary<string, object>, TSettings> create, Action<TSettings> configurator)
        {
            var settings = new Dictionary<string, object>();
            Component.Settings[name] = settings;
            configurator(create(settings));
            return this;
        }

        /// <summary>settings, or false when Enabled(false) was given.</summary>
        private static Action<bool> Enabler(IDictionary<string, object> target, string name, IDictionary<string, object> settings)
        {
            return enabled => target[name] = enabled ? (object)settings : false;
        }

        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> configurator)
        {
            configurator(new GridColumnFactory<T>(Component));
            return this;
        }

        public GridBuilder<T> DataSource(Action<DataSourceBuilder<T>> configurator)
        {
            object dataSource;
            if (!Component.Settings.TryGetValue("dataSource", out dataSource)) Component.Settings["dataSource"] = dataSource = new Dictionary<string, object>();
            configurator(new DataSourceBuilder<T>((IDictionary<string, object>)dataSource, Component.ViewContext));
            return this;
        }

        public GridBuilder<T> ToolBar(Action<GridToolBarCommandFactory<T>> configurator)
        {
            configurator(new GridToolBarCommandFactory<T>(Component));
            return this;
        }

        public GridBuilder<T> Events(Action<GridEventBuilder> configurator)
        {
            configurator(new GridEventBuilder(Component.Settings));
            return this;
        }

        public GridBuilder<T> RowAction(Action<GridRow<T>> action)
        {
            Component.RowAction = action;
            return this;
        }

        public GridBuilder<T> Pageable() { return Set("pageable", new Dictionary<string, object>()); }

        public GridBuilder<T> Pageable(Action<PageableBuilder> configurator)
        {
            var pageable = new Dictionary<string, object>();
            Component.Settings["pageable"] = pageable;
            configurator(new PageableBuilder(pageable, Enabler(Component.Settings, "pageable", pageable)));
            return this;
        }

        public GridBuilder<T> Sortable() { return Set("sortable", true); }

        public GridBuilder<T> Sortable(Action<GridSortSettingsBuilder<T>> configurator)
        {
            var sortable = new Dictionary<string, object>();
            Component.Settings["sortable"] = sortable;
            configurator(new GridSortSettingsBuilder<T>(sortable, Enabler(Component.Settings, "sortable", sortable)));
            return this;
        }

        public GridBuilder<T> Filterable() { return Set("filterable", true); }

        public GridBuilder<T> Filterable(Action<GridFilterableSettingsBuilder> configurator)
        {
            var filterable = new Dictionary<string, object>();
            Component.Settings["filterable"] = filterable;
            configurator(new GridFilterableSettingsBuilder(filterable, Enabler(Component.Settings, "filterable", filterable)));
            return this;
        }

        public GridBuilder<T> Scrollable() { return Set("scrollable", true); }

        public GridBuilder<T> Scrollable(Action<GridScrollSettingsBuilder> configurator)
        {
            var scrollable = new Dictionary<string, object>();
            Component.Settings["scrollable"] = scrollable;
            configurator(new GridScrollSettingsBuilder(scrollable, Component.Settings, Enabler(Component.Settings, "scrollable", scrollable)));
            return this;
        }

        public GridBuilder<T> Selectable(Action<GridSelectionSettingsBuilder> configurator)
        {
            var selection = new GridSelectionSettingsBuilder();
            configurator(selection);
            return Set("selectable", selection.ToSetting());
        }

        public GridBuilder<T> Groupable(Action<GridGroupingSettingsBuilder> configurator)
        {
            var groupable = new GridGroupingSettingsBuilder();
            configurator(groupable);
            return Set("groupable", groupable.IsEnabled);
        }

        public GridBuilder<T> Reorderable(Action<GridReorderingSettingsBuilder> configurator)
        {
            var reorderable = new GridReorderingSettingsBuilder();
            configurator(reorderable);
            return Set("reorderable", reorderable.ColumnsEnabled);
        }

        public GridBuilder<T> Resizable(Action<GridResizingSettingsBuilder> configurator)
        {
            var resizable = new GridResizingSettingsBuilder();
            configurator(resizable);
            return Set("resizable", resizable.ColumnsEnabled);
        }

        public GridBuilder<T> Editable(Action<GridEditingSettingsBuilder<T>> configurator)
        {
            Component.Editable = Component.Editable ?? new GridEditableSettings();
            configurator(new GridEditingSettingsBuilder<T>(Component.Editable));
            return this;
        }

        public GridBuilder<T> Excel(Action<GridExcelBuilder> configurator) { return Settings("excel", s => new GridExcelBuilder(s), configurator); }
        public GridBuilder<T> Pdf(Action<PDFSettingsBuilder> configurator) { return Settings("pdf", s => new PDFSettingsBuilder(s), configurator); }

        public GridBuilder<T> AutoBind(bool autoBind) { return Set("autoBind", autoBind); }

        public GridBuilder<T> AutoGenerateColumns(bool value)
        {
            Component.AutoGenerateColumns = value;
            return this;
        }

        public GridBuilder<T> EnableCustomBinding(bool value)
        {
            Component.EnableCustomBinding = value;
            return this;
        }

        /// <summary>Marks the init script as deferred; it is still written after the element.</summary>
        public GridBuilder<T> Deferred(bool deferred = true)
        {
            Component.Deferred = deferred;
            return this;
        }

        public GridBuilder<T> ClientRowTemplate(string template) { return template == null ? this : Set("rowTemplate", template); }
        public GridBuilder<T> ClientAltRowTemplate(string template) { return template == null ? this : Set("altRowTemplate", template); }
        public GridBuilder<T> ClientDetailTemplateId(string id) { return Set("detailTemplate", ClientHandler.TemplateFromElement(id)); }

        public GridBuilder<T> TableHtmlAttributes(object attributes)
        {
            foreach (var pair in WidgetBase.ToAttributes(attributes)) Component.TableHtmlAttributes[pair.Key] = pair.Value;
            return this;
        }
    }

    public class GridColumnFactory<T> where T : class
    {
        public GridColumnFactory(Grid<T> container)
        {
            Container = container;
        }

        public Grid<T> Container { get; private set; }

        private GridBoundColumnBuilder<T> Add(GridColumn<T> column)
        {
            Container.Columns.Add(column);
            return new GridBoundColumnBuilder<T>(column);
        }

        /// <summary>An unbound column (given a template by the caller).</summary>
        public GridBoundColumnBuilder<T> Add() { return Add(new GridColumn<T>()); }

        public GridBoundColumnBuilder<T> Bound<TValue>(Expression<Func<T, TValue>> expression)
        {
            var compiled = expression.Compile();
            return Add(new GridColumn<T> { Member = ExpressionHelper.GetExpressionText(expression), Value = item => compiled(item) });
        }

        /// <summary>A column showing the text of data's value among the given items.</summary>
        public GridBoundColumnBuilder<T> ForeignKey<TValue>(Expression<Func<T, TValue>> expression, SelectList data)
        {
            var builder = Bound(expression);
            builder.Column.Values = data;
            builder.Column.EditorTemplateName = "GridForeignKey";
            return builder;
        }

        public GridBoundColumnBuilder<T> Template(Action<T> template)
        {
            return Add(new GridColumn<T> { Template = template });
        }

        public GridBoundColumnBuilder<T> Command(Action<GridActionCommandFactory<T>> configurator)
        {
            var column = new GridColumn<T> { Commands = new List<object>() };
            configurator(new GridActionCommandFactory<T>(column.Commands));
            return Add(column);
        }
    }

    public class GridBoundColumnBuilder<T> where T : class
    {
        public GridBoundColumnBuilder(GridColumn<T> column)
        {
            Column = column;
        }

        public GridColumn<T> Column { get; private set; }

        public GridBoundColumnBuilder<T> Title(string text) { Column.Title = text; return this; }
        public GridBoundColumnBuilder<T> Format(string value) { Column.Format = value; return this; }
        public GridBoundColumnBuilder<T> Encoded(bool value) { Column.Encoded = value; return this; }
        public GridBoundColumnBuilder<T> Hidden(bool value = true) { Column.Hidden = value; return this; }
        public GridBoundColumnBuilder<T> Width(int pixelWidth) { Column.Width = pixelWidth + "px"; return this; }
        public GridBoundColumnBuilder<T> Width(string value) { Column.Width = value; return this; }
        public GridBoundColumnBuilder<T> ClientTemplate(string value) { Column.ClientTemplate = value; return this; }
        public GridBoundColumnBuilder<T> HeaderTemplate(string value) { Column.HeaderTemplate = value; return this; }
        public GridBoundColumnBuilder<T> Template(Action<T> template) { Column.Template = template; return this; }
        public GridBoundColumnBuilder<T> Template(string html) { Column.TemplateHtml = html; return this; }
        public GridBoundColumnBuilder<T> EditorTemplateName(string name) { Column.EditorTemplateName = name; return this; }
        public GridBoundColumnBuilder<T> EditorViewData(object viewData) { Column.EditorViewData = viewData; return this; }

        /// <summary>Attributes of the cells; merge keeps the ones given before.</summary>
        public GridBoundColumnBuilder<T> HtmlAttributes(object attributes, bool merge = false)
        {
            Merge(Column.HtmlAttributes, attributes, merge);
            return this;
        }

        public GridBoundColumnBuilder<T> HeaderHtmlAttributes(object attributes, bool merge = false)
        {
            Merge(Column.HeaderHtmlAttributes, attributes, merge);
            return this;
        }

        private static void Merge(IDictionary<string, object> target, object attributes, bool merge)
        {
            if (!merge) target.Clear();
            foreach (var pair in WidgetBase.ToAttributes(attributes)) target[pair.Key] = pair.Value;
        }
    }

    public class GridActionCommandFactory<T> where T : class
    {
        private readonly List<object> commands;

        public GridActionCommandFactory(List<object> commands)
        {
            this.commands = commands;
        }

        public void Destroy()
        {
            commands.Add(new Dictionary<string, object> { { "name", "destroy" } });
        }
    }

    public class GridToolBarCommandFactory<T> where T : class
    {
        private readonly Grid<T> grid;

        public GridToolBarCommandFactory(Grid<T> grid)
        {
            this.grid = grid;
        }

        private GridToolBarCustomCommandBuilder<T> Command(string name, string text)
        {
            var command = new GridToolBarCustomCommandBuilder<T>(grid.ViewContext, name, text);
            grid.ToolBar.Add(null);
            var index = grid.ToolBar.Count - 1;
            command.Written = html => grid.ToolBar[index] = html;
            command.Write();
            return command;
        }

        public GridToolBarCustomCommandBuilder<T> Create() { return Command("add", "Add new record"); }
        public GridToolBarCustomCommandBuilder<T> Excel() { return Command("excel", "Export to Excel"); }
        public GridToolBarCustomCommandBuilder<T> Pdf() { return Command("pdf", "Export to PDF"); }
        public GridToolBarCustomCommandBuilder<T> Custom() { return Command(null, ""); }

        public void Template(string html) { grid.ToolBar.Add(html); }
        public void Template(Func<object, object> template) { grid.ToolBar.Add(Convert.ToString(template(null))); }
    }

    /// <summary>A toolbar button: &lt;a class="k-button k-grid-{name}" href="{url}"&gt;text&lt;/a&gt;.
    /// The html is rewritten after each setter.</summary>
    public class GridToolBarCustomCommandBuilder<T> where T : class
    {
        private readonly ViewContext viewContext;
        private readonly string kind;
        private string name, text, url = "#";
        private IDictionary<string, object> attributes = new Dictionary<string, object>();

        public GridToolBarCustomCommandBuilder(ViewContext viewContext, string kind, string text)
        {
            this.viewContext = viewContext;
            this.kind = kind;
            this.text = text;
        }

        internal Action<string> Written { get; set; }

        internal void Write()
        {
            var a = new TagBuilder("a");
            a.MergeAttributes(attributes, true);
            a.AddCssClass("k-button k-button-icontext");
            if (kind != null || name != null) a.AddCssClass("k-grid-" + (kind ?? name));
            a.MergeAttribute("href", url);
            if (kind == "add") a.InnerHtml = "<span class=\"k-icon k-i-add\"></span>";
            a.InnerHtml += HttpUtility.HtmlEncode(text);
            Written(a.ToString());
        }

        private GridToolBarCustomCommandBuilder<T> Changed()
        {
            Write();
            return this;
        }

        public GridToolBarCustomCommandBuilder<T> Name(string value) { name = value; return Changed(); }
        public GridToolBarCustomCommandBuilder<T> Text(string value) { text = value; return Changed(); }
        public GridToolBarCustomCommandBuilder<T> Url(string value) { url = value; return Changed(); }

        public GridToolBarCustomCommandBuilder<T> Action(string actionName, string controllerName, object routeValues = null)
        {
            return Url(new UrlHelper(viewContext.RequestContext).Action(actionName, controllerName, routeValues));
        }

        public GridToolBarCustomCommandBuilder<T> HtmlAttributes(object value)
        {
            attributes = WidgetBase.ToAttributes(value);
            return Changed();
        }
    }

    public class GridEventBuilder : EventBuilder
    {
        public GridEventBuilder(IDictionary<string, object> events) : base(events) { }
        public GridEventBuilder Cancel(string handler) { Handler("cancel", handler); return this; }
        public GridEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public GridEventBuilder ColumnHide(string handler) { Handler("columnHide", handler); return this; }
        public GridEventBuilder ColumnResize(string handler) { Handler("columnResize", handler); return this; }
        public GridEventBuilder ColumnShow(string handler) { Handler("columnShow", handler); return this; }
        public GridEventBuilder DataBinding(string handler) { Handler("dataBinding", handler); return this; }
        public GridEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
        public GridEventBuilder DataBound(Func<object, object> handler) { Handler("dataBound", handler); return this; }
        public GridEventBuilder Edit(string handler) { Handler("edit", handler); return this; }
        public GridEventBuilder ExcelExport(string handler) { Handler("excelExport", handler); return this; }
        public GridEventBuilder PdfExport(string handler) { Handler("pdfExport", handler); return this; }
        public GridEventBuilder Remove(string handler) { Handler("remove", handler); return this; }
        public GridEventBuilder Save(string handler) { Handler("save", handler); return this; }
        public GridEventBuilder SaveChanges(string handler) { Handler("saveChanges", handler); return this; }
    }

    /// <summary>Base of the settings builders writing into one dictionary.</summary>
    public abstract class SettingsBuilderBase<TBuilder> where TBuilder : SettingsBuilderBase<TBuilder>
    {
        protected SettingsBuilderBase(IDictionary<string, object> settings)
        {
            Settings = settings;
        }

        protected IDictionary<string, object> Settings { get; private set; }

        protected TBuilder Set(string key, object value)
        {
            Settings[key] = value;
            return (TBuilder)this;
        }
    }

    public class GridSortSettingsBuilder<T> : SettingsBuilderBase<GridSortSettingsBuilder<T>> where T : class
    {
        private readonly Action<bool> enable;

        public GridSortSettingsBuilder(IDictionary<string, object> settings, Action<bool> enable) : base(settings)
        {
            this.enable = enable;
        }

        public GridSortSettingsBuilder<T> Enabled(bool value) { enable(value); return this; }
        public GridSortSettingsBuilder<T> AllowUnsort(bool value) { return Set("allowUnsort", value); }
        public GridSortSettingsBuilder<T> ShowIndexes(bool value) { return Set("showIndexes", value); }
        public GridSortSettingsBuilder<T> SortMode(GridSortMode value) { return Set("mode", value == GridSortMode.SingleColumn ? "single" : "multiple"); }
        public GridSortSettingsBuilder<T> Mode(GridSortMode value) { return SortMode(value); }
    }

    public class GridFilterableSettingsBuilder : SettingsBuilderBase<GridFilterableSettingsBuilder>
    {
        private readonly Action<bool> enable;

        public GridFilterableSettingsBuilder(IDictionary<string, object> settings, Action<bool> enable) : base(settings)
        {
            this.enable = enable;
        }

        public GridFilterableSettingsBuilder Enabled(bool value) { enable(value); return this; }
        public GridFilterableSettingsBuilder Extra(bool value) { return Set("extra", value); }

        public GridFilterableSettingsBuilder Operators(Action<FilterableOperatorsBuilder> configurator)
        {
            var operators = new Dictionary<string, object>();
            Settings["operators"] = operators;
            configurator(new FilterableOperatorsBuilder(operators));
            return this;
        }
    }

    public class FilterableOperatorsBuilder
    {
        private readonly IDictionary<string, object> operators;

        public FilterableOperatorsBuilder(IDictionary<string, object> operators)
        {
            this.operators = operators;
        }

        public FilterableOperatorsBuilder ForString(Action<StringOperatorsBuilder> configurator)
        {
            var texts = new Dictionary<string, object>();
            operators["string"] = texts;
            configurator(new StringOperatorsBuilder(texts));
            return this;
        }
    }

    /// <summary>The string operators offered in the filter menu, each with its label.</summary>
    public class StringOperatorsBuilder : SettingsBuilderBase<StringOperatorsBuilder>
    {
        public StringOperatorsBuilder(IDictionary<string, object> settings) : base(settings) { }

        public StringOperatorsBuilder Clear() { Settings.Clear(); return this; }
        public StringOperatorsBuilder IsEqualTo(string message) { return Set("eq", message); }
        public StringOperatorsBuilder IsNotEqualTo(string message) { return Set("neq", message); }
        public StringOperatorsBuilder StartsWith(string message) { return Set("startswith", message); }
        public StringOperatorsBuilder EndsWith(string message) { return Set("endswith", message); }
        public StringOperatorsBuilder Contains(string message) { return Set("contains", message); }
        public StringOperatorsBuilder DoesNotContain(string message) { return Set("doesnotcontain", message); }
    }

    public class GridScrollSettingsBuilder : SettingsBuilderBase<GridScrollSettingsBuilder>
    {
        private readonly IDictionary<string, object> grid;
        private readonly Action<bool> enable;

        public GridScrollSettingsBuilder(IDictionary<string, object> settings, IDictionary<string, object> grid, Action<bool> enable) : base(settings)
        {
            this.grid = grid;
            this.enable = enable;
        }

        public GridScrollSettingsBuilder Enabled(bool value) { enable(value); return this; }
        public GridScrollSettingsBuilder Virtual(bool value) { return Set("virtual", value); }

        /// <summary>The grid's height ("auto", "400px").</summary>
        public GridScrollSettingsBuilder Height(string value)
        {
            grid["height"] = value;
            return this;
        }
    }

    public class GridSelectionSettingsBuilder
    {
        private bool enabled = true;
        private GridSelectionMode mode = GridSelectionMode.Single;
        private GridSelectionType type = GridSelectionType.Row;

        public GridSelectionSettingsBuilder Enabled(bool value) { enabled = value; return this; }
        public GridSelectionSettingsBuilder Mode(GridSelectionMode value) { mode = value; return this; }
        public GridSelectionSettingsBuilder Type(GridSelectionType value) { type = value; return this; }

        /// <summary>"row", "cell", "multiple, row", "multiple, cell" or false.</summary>
        internal object ToSetting()
        {
            if (!enabled) return false;
            var kind = type.ToString().ToLowerInvariant();
            return mode == GridSelectionMode.Multiple ? "multiple, " + kind : kind;
        }
    }

    public class GridGroupingSettingsBuilder
    {
        internal bool IsEnabled = true;
        public GridGroupingSettingsBuilder Enabled(bool value) { IsEnabled = value; return this; }
    }

    public class GridReorderingSettingsBuilder
    {
        internal bool ColumnsEnabled;
        public GridReorderingSettingsBuilder Columns(bool value) { ColumnsEnabled = value; return this; }
    }

    public class GridResizingSettingsBuilder
    {
        internal bool ColumnsEnabled;
        public GridResizingSettingsBuilder Columns(bool value) { ColumnsEnabled = value; return this; }
    }

    public class GridEditingSettingsBuilder<T> where T : class
    {
        private readonly GridEditableSettings editable;

        public GridEditingSettingsBuilder(GridEditableSettings editable)
        {
            this.editable = editable;
        }

        public GridEditingSettingsBuilder<T> Mode(GridEditMode mode)
        {
            editable.Mode = mode;
            return this;
        }
    }

    public class GridExcelBuilder : SettingsBuilderBase<GridExcelBuilder>
    {
        public GridExcelBuilder(IDictionary<string, object> settings) : base(settings) { }

        public GridExcelBuilder AllPages(bool value = true) { return Set("allPages", value); }
        public GridExcelBuilder FileName(string value) { return Set("fileName", value); }
        public GridExcelBuilder Filterable(bool value) { return Set("filterable", value); }
        public GridExcelBuilder ProxyURL(string value) { return Set("proxyURL", value); }
    }

    public class PDFSettingsBuilder : SettingsBuilderBase<PDFSettingsBuilder>
    {
        public PDFSettingsBuilder(IDictionary<string, object> settings) : base(settings) { }

        public PDFSettingsBuilder AllPages(bool value = true) { return Set("allPages", value); }
        public PDFSettingsBuilder AvoidLinks(bool value) { return Set("avoidLinks", value); }
        public PDFSettingsBuilder FileName(string value) { return Set("fileName", value); }
        public PDFSettingsBuilder Landscape(bool value = true) { return Set("landscape", value); }
        public PDFSettingsBuilder PaperSize(string value) { return Set("paperSize", value); }
        public PDFSettingsBuilder ProxyURL(string value) { return Set("proxyURL", value); }
    }
}
