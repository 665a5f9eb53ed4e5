// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): data source builders.
// They fill the widget's "dataSource" setting: transport (read/create/update/destroy urls),
// paging and server operations, schema (Data/Total/Errors, model id and field types), sort,
// events. Type "aspnetmvc-ajax" makes the client send page/sort/filter in the format the
// [DataSourceRequest] binder reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent.Infrastructure;

namespace Kendo.Mvc.UI.Fluent
{
    public class CrudOperationBuilder
    {
        private readonly IDictionary<string, object> operation;
        private readonly ViewContext viewContext;

        public CrudOperationBuilder(IDictionary<string, object> operation, ViewContext viewContext)
        {
            this.operation = operation;
            this.viewContext = viewContext;
        }

        public CrudOperationBuilder Action(string actionName, string controllerName, object routeValues = null)
        {
            return Url(new UrlHelper(viewContext.RequestContext).Action(actionName, controllerName, routeValues));
        }

        public CrudOperationBuilder Url(string url)
        {
            operation["url"] = url;
            return this;
        }

        /// <summary>The client function whose result is sent with the request.</summary>
        public CrudOperationBuilder Data(string handler)
        {
            if (!string.IsNullOrEmpty(handler)) operation["data"] = new ClientHandler(handler);
            return this;
        }

        public CrudOperationBuilder Data(Func<object, object> handler)
        {
            operation["data"] = new ClientHandler(handler);
            return this;
        }

        public CrudOperationBuilder DataType(string dataType)
        {
            operation["dataType"] = dataType;
            return this;
        }

        public CrudOperationBuilder HttpMethod(string httpMethod)
        {
            operation["type"] = httpMethod;
            return this;
        }

        public CrudOperationBuilder Type(HttpVerbs verb)
        {
            return HttpMethod(verb.ToString().ToUpperInvariant());
        }
    }

    /// <summary>Shared part of the data source builders over one "dataSource" dictionary.</summary>
    public abstract class DataSourceBuilderBase<TBuilder> where TBuilder : DataSourceBuilderBase<TBuilder>
    {
        protected DataSourceBuilderBase(IDictionary<string, object> dataSource, ViewContext viewContext)
        {
            DataSource = dataSource;
            ViewContext = viewContext;
        }

        protected IDictionary<string, object> DataSource { get; private set; }
        protected ViewContext ViewContext { get; private set; }

        protected IDictionary<string, object> Part(string name)
        {
            object part;
            if (!DataSource.TryGetValue(name, out part)) DataSource[name] = part = new Dictionary<string, object>();
            return (IDictionary<string, object>)part;
        }

        protected TBuilder Operation(string name, Action<CrudOperationBuilder> configurator)
        {
            var transport = Part("transport");
            object operation;
            if (!transport.TryGetValue(name, out operation)) transport[name] = operation = new Dictionary<string, object> { { "type", "POST" } };
            configurator(new CrudOperationBuilder((IDictionary<string, object>)operation, ViewContext));
            return (TBuilder)this;
        }

        public TBuilder Read(Action<CrudOperationBuilder> configurator) { return Operation("read", configurator); }

        public TBuilder Read(string actionName, string controllerName, object routeValues = null)
        {
            return Operation("read", read => read.Action(actionName, controllerName, routeValues));
        }

        protected TBuilder Set(string setting, object value)
        {
            DataSource[setting] = value;
            return (TBuilder)this;
        }

        /// <summary>Paging, sorting, filtering, grouping and aggregates on the server (true) or on the client.</summary>
        public TBuilder ServerOperation(bool enabled)
        {
            foreach (var operation in new[] { "serverPaging", "serverSorting", "serverFiltering", "serverGrouping", "serverAggregates" })
                DataSource[operation] = enabled;
            return (TBuilder)this;
        }
    }

    /// <summary>Data source of ComboBox, DropDownList and MultiSelect.</summary>
    public class ReadOnlyDataSourceBuilder : DataSourceBuilderBase<ReadOnlyDataSourceBuilder>
    {
        public ReadOnlyDataSourceBuilder(IDictionary<string, object> dataSource, ViewContext viewContext) : base(dataSource, viewContext)
        {
            dataSource["type"] = "aspnetmvc-ajax";
        }

        public ReadOnlyDataSourceBuilder ServerFiltering(bool enabled) { return Set("serverFiltering", enabled); }
    }

    /// <summary>Data source of Grid and ListView: an Ajax source returning DataSourceResult.</summary>
    public class DataSourceBuilder<TModel> where TModel : class
    {
        private readonly IDictionary<string, object> dataSource;
        private readonly ViewContext viewContext;

        public DataSourceBuilder(IDictionary<string, object> dataSource, ViewContext viewContext)
        {
            this.dataSource = dataSource;
            this.viewContext = viewContext;
        }

        public AjaxDataSourceBuilder<TModel> Ajax()
        {
            return new AjaxDataSourceBuilder<TModel>(dataSource, viewContext);
        }
    }

    public abstract class AjaxDataSourceBuilderBase<TModel, TBuilder> : DataSourceBuilderBase<TBuilder>
        where TModel : class where TBuilder : AjaxDataSourceBuilderBase<TModel, TBuilder>
    {
        protected AjaxDataSourceBuilderBase(IDictionary<string, object> dataSource, ViewContext viewContext) : base(dataSource, viewContext)
        {
            dataSource["type"] = "aspnetmvc-ajax";
            var schema = Part("schema");
            schema["data"] = "Data";
            schema["total"] = "Total";
            schema["errors"] = "Errors";
            if (!dataSource.ContainsKey("serverPaging")) ServerOperation(true);
        }

        public TBuilder PageSize(int pageSize) { return Set("pageSize", pageSize); }

        public TBuilder Model(Action<DataSourceModelDescriptorFactory<TModel>> configurator)
        {
            if (configurator != null)
            {
                object model;
                var schema = Part("schema");
                if (!schema.TryGetValue("model", out model)) schema["model"] = model = new Dictionary<string, object>();
                configurator(new DataSourceModelDescriptorFactory<TModel>((IDictionary<string, object>)model));
            }
            return (TBuilder)this;
        }

        public TBuilder Sort(Action<DataSourceSortDescriptorFactory<TModel>> configurator)
        {
            object sort;
            if (!DataSource.TryGetValue("sort", out sort)) DataSource["sort"] = sort = new List<object>();
            configurator(new DataSourceSortDescriptorFactory<TModel>((List<object>)sort));
            return (TBuilder)this;
        }

        public TBuilder Events(Action<DataSourceEventBuilder> configurator)
        {
            configurator(new DataSourceEventBuilder(DataSource));
            return (TBuilder)this;
        }
    }

    public class AjaxDataSourceBuilder<TModel> : AjaxDataSourceBuilderBase<TModel, AjaxDataSourceBuilder<TModel>> where TModel : class
    {
        public AjaxDataSourceBuilder(IDictionary<string, object> dataSource, ViewContext viewContext) : base(dataSource, viewContext) { }

        public AjaxDataSourceBuilder<TModel> Create(Action<CrudOperationBuilder> configurator) { return Operation("create", configurator); }
        public AjaxDataSourceBuilder<TModel> Update(Action<CrudOperationBuilder> configurator) { return Operation("update", configurator); }
        public AjaxDataSourceBuilder<TModel> Destroy(Action<CrudOperationBuilder> configurator) { return Operation("destroy", configurator); }
        public AjaxDataSourceBuilder<TModel> Batch(bool enabled) { return Set("batch", enabled); }

        public AjaxDataSourceBuilder<TModel> Filter(Action<DataSourceFilterDescriptorFactory<TModel>> configurator)
        {
            object filter;
            if (!DataSource.TryGetValue("filter", out filter)) DataSource["filter"] = filter = new List<object>();
            configurator(new DataSourceFilterDescriptorFactory<TModel>((List<object>)filter));
            return this;
        }
    }

    public class ListViewAjaxDataSourceBuilder<TModel> : AjaxDataSourceBuilderBase<TModel, ListViewAjaxDataSourceBuilder<TModel>> where TModel : class
    {
        public ListViewAjaxDataSourceBuilder(IDictionary<string, object> dataSource, ViewContext viewContext) : base(dataSource, viewContext) { }
    }

    public class SchedulerAjaxDataSourceBuilder<TModel> : DataSourceBuilderBase<SchedulerAjaxDataSourceBuilder<TModel>> where TModel : class
    {
        public SchedulerAjaxDataSourceBuilder(IDictionary<string, object> dataSource, ViewContext viewContext) : base(dataSource, viewContext)
        {
            dataSource["type"] = "aspnetmvc-ajax";
            Part("schema")["data"] = "Data";
            Part("schema")["total"] = "Total";
            Part("schema")["errors"] = "Errors";
        }
    }

    public class DataSourceModelDescriptorFactory<TModel> where TModel : class
    {
        private readonly IDictionary<string, object> model;

        public DataSourceModelDescriptorFactory(IDictionary<string, object> model)
        {
            this.model = model;
        }

        public DataSourceModelDescriptorFactory<TModel> Id(string fieldName)
        {
            model["id"] = fieldName;
            return this;
        }

        public DataSourceModelDescriptorFactory<TModel> Id<TValue>(Expression<Func<TModel, TValue>> expression)
        {
            return Id(ExpressionHelper.GetExpressionText(expression));
        }

        /// <summary>A typed field: "number", "date", "boolean" or "string" on the client.</summary>
        public DataSourceModelDescriptorFactory<TModel> Field(string memberName, Type memberType)
        {
            object fields;
            if (!model.TryGetValue("fields", out fields)) model["fields"] = fields = new Dictionary<string, object>();
            var type = Nullable.GetUnderlyingType(memberType) ?? memberType;
            string clientType = type == typeof(bool) ? "boolean"
                : type == typeof(DateTime) || type == typeof(DateTimeOffset) ? "date"
                : type.IsPrimitive || type == typeof(decimal) ? "number" : "string";
            ((IDictionary<string, object>)fields)[memberName] = new Dictionary<string, object> { { "type", clientType } };
            return this;
        }
    }

    public class DataSourceSortDescriptorFactory<TModel> where TModel : class
    {
        private readonly List<object> sorts;

        public DataSourceSortDescriptorFactory(List<object> sorts)
        {
            this.sorts = sorts;
        }

        public DataSourceSortDescriptorBuilder<TModel> Add(string memberName)
        {
            var sort = new Dictionary<string, object> { { "field", memberName }, { "dir", "asc" } };
            sorts.Add(sort);
            return new DataSourceSortDescriptorBuilder<TModel>(sort);
        }
    }

    public class DataSourceSortDescriptorBuilder<TModel> where TModel : class
    {
        private readonly IDictionary<string, object> sort;

        public DataSourceSortDescriptorBuilder(IDictionary<string, object> sort)
        {
            this.sort = sort;
        }

        public void Ascending() { sort["dir"] = "asc"; }
        public void Descending() { sort["dir"] = "desc"; }
    }

    /// <summary>Preset filters of a data source; the project adds none itself, the
    /// configurators it is handed may.</summary>
    public class DataSourceFilterDescriptorFactory<TModel> where TModel : class
    {
        /// <summary>
        /// The filter list is accepted but never written to, and the factory has no Add, so Filter
        /// leaves the data source's "filter" list as it was. In Kendo, this factory's Add methods
        /// append filter descriptors that go out with the first request.
        /// </summary>
        public DataSourceFilterDescriptorFactory(List<object> filters) { }
    }

    public class DataSourceEventBuilder : EventBuilder
    {
        public DataSourceEventBuilder(IDictionary<string, object> events) : base(events) { }
        public DataSourceEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public DataSourceEventBuilder Error(string handler) { Handler("error", handler); return this; }
        public DataSourceEventBuilder Error(Func<object, object> handler) { Handler("error", handler); return this; }
        public DataSourceEventBuilder RequestEnd(string handler) { Handler("requestEnd", handler); return this; }
        public DataSourceEventBuilder RequestEnd(Func<object, object> handler) { Handler("requestEnd", handler); return this; }
        public DataSourceEventBuilder RequestStart(string handler) { Handler("requestStart", handler); return this; }
        public DataSourceEventBuilder RequestStart(Func<object, object> handler) { Handler("requestStart", handler); return this; }
    }
}
