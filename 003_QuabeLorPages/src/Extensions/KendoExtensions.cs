/*
 * Turns a Kendo grid DataSourceRequest into calls on IQueryBase. Groups and sorts become GroupBy
 * and OrderBy calls. Each filter, including nested And/Or groups, becomes a SQL condition string
 * whose value is bound as a named query parameter. ToDataSourceResult then reads one page,
 * projected or not, and packs it with the total into a DataSourceResult. Parameter names come from
 * one process-wide counter, and every member name is checked against memberPattern before it is
 * placed in SQL.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.Infrastructure;
using Kendo.Mvc.UI;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;

namespace QuabeLor.Pages.Extensions
{
    public static class KendoExtensions
    {
        // Classe estatica global usada para atribuir nomes de parametros unicos
        private static object key = new object();
        private static int parameterNumber = 0;
        /// <summary>
        /// Only letters, digits, underscore, dots and square brackets are allowed. "Orders.Total"
        /// and "Items[0]" pass, and "Name desc" fails because of the space. An empty string also
        /// matches.
        /// </summary>
        private static readonly Regex memberPattern = new Regex(@"^[\w\.\[\]]*$");
        /// <summary>
        /// Names run pke1, pke2, up to pke2147483646. Once the counter reaches 2147483646 (above
        /// MaxValue - 2), it is reset to 0 before the increment, so the next name is pke1 and the
        /// addition never overflows. The lock keeps two threads from receiving the same name.
        /// </summary>
        public static string GetNextParameter()
        {
            lock (key)
            {
                if (parameterNumber > Int32.MaxValue - 2) parameterNumber = 0;
                parameterNumber = parameterNumber + 1;
                return string.Format("pke{0}",parameterNumber);
            }
        }
        public static string Translate<T>(this CompositeFilterDescriptor filterDescriptor, IQueryBase<T> query) where T : class, new() 
        {
            String filter = "";

            switch (filterDescriptor.LogicalOperator)
            {
                case FilterCompositionLogicalOperator.And:
                    filter = " And ";
                    break;
                case FilterCompositionLogicalOperator.Or:
                    filter = " Or ";
                    break;
            }
            return "(" + String.Join(filter, filterDescriptor.FilterDescriptors.Select(p => p.Translate(query))) + ")";
        }

        /// <summary>
        /// Anything that is not a CompositeFilterDescriptor is cast to FilterDescriptor, so any
        /// other IFilterDescriptor type throws InvalidCastException.
        /// </summary>
        public static string Translate<T>(this IFilterDescriptor filterDescriptor, IQueryBase<T> query) where T : class, new() 
        {
            if (filterDescriptor is CompositeFilterDescriptor) return ((CompositeFilterDescriptor)filterDescriptor).Translate(query);
            return ((FilterDescriptor)filterDescriptor).TranslateFilterDescriptor(query);
        }

        private static void ValidateMember(string member)
        {
            // The member text goes into the SQL as written, without quoting or a parameter, which
            // is why it must match memberPattern; a null member is let through.
            if (member != null && !memberPattern.IsMatch(member))
                throw new ArgumentException("Invalid filter member.", "member");
        }

        /// <summary>
        /// Each call takes a fresh parameter name, binds ConvertedValue under that name and returns
        /// its condition for the caller's query.Where. ConvertedValue must not be null, because its GetType
        /// supplies the parameter type. An operator not listed leaves filter as "".
        /// </summary>
        public static string TranslateFilterDescriptor<T>(this FilterDescriptor filterDescriptor, IQueryBase<T> query )where T : class, new() 
        {
            string filter = "";
            ValidateMember(filterDescriptor.Member);
            
            string parameterName = GetNextParameter(); 
            // MySQL joins text with CONCAT and its default collation already ignores case and
            // accents; SQL Server joins with + and is told Latin1_General_CI_AI.
            bool mySql = query.DB is QuabeLor.Core.DataObjects.MySQL.MySQLObjectContext;
            string collate = mySql ? "" : " COLLATE Latin1_General_CI_AI";
            Func<string[], string> concat = parts => mySql ? "CONCAT(" + String.Join(", ", parts) + ")" : String.Join(" + ", parts);
            switch (filterDescriptor.Operator)
            {
                case FilterOperator.Contains:
                    // The value stays a parameter and the % signs are added on the server, so
                    // @pke3 = "ana" matches "Mariana".
                    filter = filterDescriptor.Member + collate + " LIKE " + concat(new[] { "'%'", "@" + parameterName, "'%'" });
                    break;
                // Same pattern as Contains with NOT LIKE, so a row is kept only when the value
                // appears nowhere in the member.
                case FilterOperator.DoesNotContain:
                    filter = filterDescriptor.Member + collate + " NOT LIKE " + concat(new[] { "'%'", "@" + parameterName, "'%'" });
                    break;
                // Only a leading %, so "den" matches "garden" but not "dentist".
                case FilterOperator.EndsWith:
                    filter = filterDescriptor.Member + collate + " LIKE " + concat(new[] { "'%'", "@" + parameterName });
                    break;
                // The sides are reversed here: the member's text is searched for inside the bound
                // value, so a value of "blue-green" matches a row whose member holds "green". The
                // collation is applied to the parameter side.
                case FilterOperator.IsContainedIn:
                    filter = "@" + parameterName + collate + " LIKE " + concat(new[] { "'%'", filterDescriptor.Member, "'%'" });
                    break;
                // The comparison operators add no collation, so they follow the column's own
                // collation on both databases.
                case FilterOperator.IsEqualTo:
                    filter = filterDescriptor.Member + " = @" + parameterName;
                    break;
                case FilterOperator.IsGreaterThan:
                    filter = filterDescriptor.Member + " > @" + parameterName;
                    break;
                case FilterOperator.IsGreaterThanOrEqualTo:
                    filter = filterDescriptor.Member + " >= @" + parameterName;
                    break;
                case FilterOperator.IsLessThan:
                    filter = filterDescriptor.Member + " < @" + parameterName;
                    break;
                case FilterOperator.IsLessThanOrEqualTo:
                    filter = filterDescriptor.Member + " <= @" + parameterName;
                    break;
                case FilterOperator.IsNotEqualTo:
                    filter = filterDescriptor.Member + " <> @" + parameterName;
                    break;
                // Only a trailing %, so "gar" matches "garden".
                case FilterOperator.StartsWith:
                    filter = filterDescriptor.Member + collate + " LIKE " + concat(new[] { "@" + parameterName, "'%'" });
                    break;
            }
            query.Parameters(parameterName, filterDescriptor.ConvertedValue, filterDescriptor.ConvertedValue.GetType());
            return filter;
        }

        public static DataSourceResult ToDataSourceResult<T>(this IQueryBase<T> q, DataSourceRequest request, Boolean propagateSorts = false) where T : class, new()
        {
            // A query already marked IsFinal is used as is. Any other query is wrapped by its
            // context's CreateQuery under the name "__DataSourceRequest", so the request's groups,
            // sorts and filters go onto the wrapper rather than onto q.
            var query = q.IsFinal ? q : q.DB.CreateQuery<T>(q, "__DataSourceRequest");
            if (propagateSorts)
            {
                // The caller's sorts are copied onto the query before SetGroupsSortsAndFilters
                // adds the request's sorts.
                query.CopyOrderBys(q.orderBys);
            } 
            SetGroupsSortsAndFilters(query, request);

            Page<T> results = query.Page(request.PageSize, request.Page);

            DataSourceResult result = new DataSourceResult();
            result.Data = results;
            // RecreateParameters runs only after Page, so the parameters bound during filter
            // translation are still in place when the page is read.
            query.RecreateParameters();
            // Total is read from the page object rather than counted from Data.
            result.Total = results.Total;

            return result;
        }
        public static DataSourceResult ToDataSourceResult<T, P>(this IQueryBase<T> q, DataSourceRequest request, Func<T, P> projector) where T : class, new()
        {
            // This overload always wraps q, with no IsFinal check, and never copies q's sorts. The
            // projector runs once on each row of the page, and only the projected values reach
            // Data, while Total still comes from the unprojected page.
            var query = q.DB.CreateQuery<T>(q, "__DataSourceRequest");
            SetGroupsSortsAndFilters(query, request);
            
            Page<T> results = query.Page(request.PageSize, request.Page);

            DataSourceResult result = new DataSourceResult();
            result.Data = results.ConvertAll(projector.Invoke);
            query.RecreateParameters();
            result.Total = results.Total;

            return result;
        }
        /// <summary>
        /// Converte um BaseQuery para DataSource, projetando cada item da pagina.
        /// </summary>
        public static DataSourceResult ToDataSourceResult<T, X, P>(this IQueryBase<T> q, DataSourceRequest request, Func<X, P> projector) where T : class, new() where X : class, new() 
        {
            // The wrapping query is the context's own (SQL Server or MySQL). Rows are read as X, not T.
            var query = q.DB.CreateQuery<T>(q, "__DataSourceRequest");
            SetGroupsSortsAndFilters(query, request);
            
            // Any IQueryBase that is neither BaseQuery<T> nor MySQLBaseQuery<T> fails the second
            // cast with InvalidCastException.
            Page<X> results = query is BaseQuery<T> ? ((BaseQuery<T>)query).Page<X>(request.PageSize, request.Page)
                : ((QuabeLor.Core.DataObjects.MySQL.MySQLBaseQuery<T>)query).Page<X>(request.PageSize, request.Page);

            DataSourceResult result = new DataSourceResult();
            result.Data = results.ConvertAll(projector.Invoke);
            query.RecreateParameters();
            result.Total = results.Total;

            return result;
        }

        /// <summary>
        /// The order is groups, then sorts, then filters, and each member is validated before it
        /// reaches the query. Sorts are added in request order. Each top-level filter becomes its
        /// own query.Where call, and translating it binds its parameters on this same query, so a
        /// filter's text and its values always land on one query object.
        /// </summary>
        private static void SetGroupsSortsAndFilters<T>(IQueryBase<T> query, DataSourceRequest request) where T : class, new()
        {
            if (request.Groups != null) request.Groups.ToList().ForEach(g =>
            {
                ValidateMember(g.Member);
                query.GroupBy(g.Member);
            });

            if (request.Sorts != null)
            {
                request.Sorts.ToList().ForEach(s =>
                {
                    ValidateMember(s.Member);
                    if (s.SortDirection == ListSortDirection.Ascending) query.OrderBy(s.Member);
                    else query.OrderByDescending(s.Member);
                });
            }

            var visitor = new PredicateVisitor<T>();
            if (request.Filters != null)
            {
                var rct = ReflectionCache.Get<T>();
                request.Filters.ToList().ForEach(w => query.Where(w.Translate(query)));
            }
        }

    }
    /// <summary>
    /// Carries a single integer in Value.
    /// </summary>
    public class CountResult
    {
        public Int32 Value { get; set; }
    }
}
