// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): ToDataSourceResult,
// which filters, sorts, groups and pages a sequence in memory (LINQ expressions built from the
// request's descriptors) and reports the total before paging.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Infrastructure;
using Kendo.Mvc.UI;

namespace Kendo.Mvc.Extensions
{
    public static class QueryableExtensions
    {
        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request)
        {
            return enumerable.AsQueryable().ToDataSourceResult(request);
        }

        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request, ModelStateDictionary modelState)
        {
            var result = enumerable.ToDataSourceResult(request);
            if (modelState != null && !modelState.IsValid)
                result.Errors = modelState.Where(e => e.Value.Errors.Count > 0).ToDictionary(e => e.Key,
                    e => (object)new Dictionary<string, object> { { "errors", e.Value.Errors.Select(x => x.ErrorMessage ?? (x.Exception == null ? "" : x.Exception.Message)).ToArray() } });
            return result;
        }

        public static DataSourceResult ToDataSourceResult(this IQueryable queryable, DataSourceRequest request)
        {
            foreach (var filter in request.Filters ?? new List<IFilterDescriptor>())
                queryable = FilterExpressionBuilder.Where(queryable, filter);

            var result = new DataSourceResult { Total = FilterExpressionBuilder.Count(queryable) };

            var groups = request.Groups ?? new List<GroupDescriptor>();
            bool first = true;
            foreach (var group in groups)
            {
                queryable = FilterExpressionBuilder.Sort(queryable, group.Member, group.SortDirection, first);
                first = false;
            }
            foreach (var sort in request.Sorts ?? new List<SortDescriptor>())
            {
                queryable = FilterExpressionBuilder.Sort(queryable, sort.Member, sort.SortDirection, first);
                first = false;
            }

            if (request.PageSize > 0)
            {
                if (request.Page > 1) queryable = FilterExpressionBuilder.Call(queryable, "Skip", (request.Page - 1) * request.PageSize);
                queryable = FilterExpressionBuilder.Call(queryable, "Take", request.PageSize);
            }

            var page = queryable.Cast<object>().ToList();
            result.Data = groups.Count == 0 ? (IEnumerable)page : Group(page, groups, 0);
            return result;
        }

        /// <summary>Rows of one page in nested groups {Member, Key, HasSubgroups, Items}, as the client reads them.</summary>
        private static IList Group(IEnumerable<object> items, IList<GroupDescriptor> groups, int level)
        {
            var member = groups[level].Member;
            // Each group gets an empty Aggregates dictionary, and request aggregates are never
            // computed, neither per group nor as totals on the result. Kendo's ToDataSourceResult
            // instead fills them from the request's aggregate descriptors.
            return items.GroupBy(i => FilterExpressionBuilder.Read(i, member)).Select(g => (object)new Dictionary<string, object>
            {
                { "Member", member },
                { "Key", g.Key },
                { "HasSubgroups", level + 1 < groups.Count },
                { "Items", level + 1 < groups.Count ? Group(g, groups, level + 1) : g.ToList() },
                { "Aggregates", new Dictionary<string, object>() }
            }).ToList();
        }
    }
}
