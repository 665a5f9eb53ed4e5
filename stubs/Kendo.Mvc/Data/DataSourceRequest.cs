// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): the grid/list request,
// its [DataSourceRequest] model binder and the result the actions return as JSON.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Infrastructure;

namespace Kendo.Mvc.UI
{
    public class DataSourceRequest
    {
        public DataSourceRequest()
        {
            Page = 1;
            Sorts = new List<SortDescriptor>();
            Filters = new List<IFilterDescriptor>();
            Groups = new List<GroupDescriptor>();
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        public IList<SortDescriptor> Sorts { get; set; }
        public IList<IFilterDescriptor> Filters { get; set; }
        public IList<GroupDescriptor> Groups { get; set; }
    }

    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
        public object Errors { get; set; }
    }

    /// <summary>Binds a DataSourceRequest from the query string / form the client data source sends
    /// (page, pageSize, sort, filter, group in the "aspnetmvc" format).</summary>
    public class DataSourceRequestAttribute : CustomModelBinderAttribute
    {
        public override IModelBinder GetBinder()
        {
            return new DataSourceRequestModelBinder();
        }
    }

    public class DataSourceRequestModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var request = new DataSourceRequest();
            string text;
            if (TryGet(bindingContext, "page", out text)) request.Page = int.Parse(text);
            if (TryGet(bindingContext, "pageSize", out text)) request.PageSize = int.Parse(text);
            if (TryGet(bindingContext, "sort", out text)) request.Sorts = DataSourceQueryParser.ParseSorts(text);
            if (TryGet(bindingContext, "group", out text))
                request.Groups = DataSourceQueryParser.ParseSorts(text).Select(s => new GroupDescriptor { Member = s.Member, SortDirection = s.SortDirection }).ToList();
            if (TryGet(bindingContext, "filter", out text)) request.Filters = DataSourceQueryParser.ParseFilters(text);
            return request;
        }

        private static bool TryGet(ModelBindingContext context, string key, out string value)
        {
            var result = context.ValueProvider.GetValue(key);
            value = result == null ? null : result.AttemptedValue;
            return !string.IsNullOrEmpty(value);
        }
    }
}
