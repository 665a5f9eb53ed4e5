// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): turns the filter,
// sort and group descriptors into LINQ expressions, for ToDataSourceResult.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Kendo.Mvc.Infrastructure
{
    /// <summary>
    /// Build walks a dotted member path into a property or field chain and then takes one of three
    /// routes. IsContainedIn with a non-string enumerable value becomes Enumerable.Contains over an
    /// array typed to the member. String members and the text operators go to BuildText. Any other
    /// case is converted with ConvertTo and compared with the matching binary operator. BuildText
    /// compares lower-cased text and uses a member's ToString when the member is not a string; a
    /// string IsContainedIn value tests whether the value text contains the member text. A null
    /// member fails the positive tests but passes DoesNotContain and IsNotEqualTo. Sort, Where,
    /// Call and Count hand Queryable calls to the source's provider.
    /// </summary>
    public static class FilterExpressionBuilder
    {
        private static readonly MethodInfo StringContains = typeof(string).GetMethod("Contains", new[] { typeof(string) });
        private static readonly MethodInfo StringStartsWith = typeof(string).GetMethod("StartsWith", new[] { typeof(string) });
        private static readonly MethodInfo StringEndsWith = typeof(string).GetMethod("EndsWith", new[] { typeof(string) });
        private static readonly MethodInfo StringToLower = typeof(string).GetMethod("ToLower", Type.EmptyTypes);
        private static readonly MethodInfo StringCompare = typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) });

        /// <summary>instance.A.B for member "A.B".</summary>
        public static Expression Member(Expression instance, string member)
        {
            return member.Split('.').Aggregate(instance, Expression.PropertyOrField);
        }

        public static Expression Build(FilterDescriptor filter, Expression instance)
        {
            var member = Member(instance, filter.Member);
            var type = member.Type;
            var op = filter.Operator;

            if (op == FilterOperator.IsContainedIn && !(filter.Value is string) && filter.Value is IEnumerable values)
            {
                var items = values.Cast<object>().Select(v => ConvertTo(v, type)).ToArray();
                var array = Expression.Constant(Array.CreateInstance(type, items.Length));
                for (int i = 0; i < items.Length; i++) ((Array)array.Value).SetValue(items[i], i);
                return Expression.Call(typeof(Enumerable), "Contains", new[] { type }, array, member);
            }

            if (type == typeof(string) || op == FilterOperator.Contains || op == FilterOperator.DoesNotContain
                || op == FilterOperator.StartsWith || op == FilterOperator.EndsWith || op == FilterOperator.IsContainedIn)
                return BuildText(member, filter.Value, op);

            var value = Expression.Constant(ConvertTo(filter.Value, type), type);
            switch (op)
            {
                case FilterOperator.IsEqualTo: return Expression.Equal(member, value);
                case FilterOperator.IsNotEqualTo: return Expression.NotEqual(member, value);
                case FilterOperator.IsLessThan: return Expression.LessThan(member, value);
                case FilterOperator.IsLessThanOrEqualTo: return Expression.LessThanOrEqual(member, value);
                case FilterOperator.IsGreaterThan: return Expression.GreaterThan(member, value);
                case FilterOperator.IsGreaterThanOrEqualTo: return Expression.GreaterThanOrEqual(member, value);
            }
            throw new NotSupportedException("Filter operator " + op + " is not supported on " + type.Name + ".");
        }

        /// <summary>Text operators compare without regard to case; a null member never matches.</summary>
        private static Expression BuildText(Expression member, object rawValue, FilterOperator op)
        {
            if (member.Type != typeof(string))
            {
                var boxed = Expression.Convert(member, typeof(object));
                member = Expression.Condition(Expression.Equal(boxed, Expression.Constant(null)), Expression.Constant(null, typeof(string)),
                    Expression.Call(boxed, typeof(object).GetMethod("ToString")));
            }
            if (rawValue == null)
            {
                var nullConstant = Expression.Constant(null, typeof(string));
                if (op == FilterOperator.IsEqualTo) return Expression.Equal(member, nullConstant);
                if (op == FilterOperator.IsNotEqualTo) return Expression.NotEqual(member, nullConstant);
                return Expression.Constant(false);
            }
            var text = Convert.ToString(rawValue, CultureInfo.InvariantCulture);
            var notNull = Expression.NotEqual(member, Expression.Constant(null, typeof(string)));
            var lower = Expression.Call(member, StringToLower);
            var value = Expression.Constant(text.ToLower());
            Expression test;
            switch (op)
            {
                case FilterOperator.Contains: test = Expression.Call(lower, StringContains, value); break;
                case FilterOperator.DoesNotContain: return Expression.OrElse(Expression.Not(notNull), Expression.Not(Expression.Call(lower, StringContains, value)));
                case FilterOperator.StartsWith: test = Expression.Call(lower, StringStartsWith, value); break;
                case FilterOperator.EndsWith: test = Expression.Call(lower, StringEndsWith, value); break;
                case FilterOperator.IsContainedIn: test = Expression.Call(value, StringContains, lower); break;
                case FilterOperator.IsNotEqualTo: return Expression.OrElse(Expression.Not(notNull), Expression.NotEqual(lower, value));
                case FilterOperator.IsEqualTo: test = Expression.Equal(lower, value); break;
                default:
                    var compare = Expression.Call(StringCompare, lower, value);
                    var zero = Expression.Constant(0);
                    switch (op)
                    {
                        case FilterOperator.IsLessThan: test = Expression.LessThan(compare, zero); break;
                        case FilterOperator.IsLessThanOrEqualTo: test = Expression.LessThanOrEqual(compare, zero); break;
                        case FilterOperator.IsGreaterThan: test = Expression.GreaterThan(compare, zero); break;
                        default: test = Expression.GreaterThanOrEqual(compare, zero); break;
                    }
                    break;
            }
            return Expression.AndAlso(notNull, test);
        }

        /// <summary>Converts a parsed filter value (string, number, bool, DateTime, null) to the member's type.</summary>
        public static object ConvertTo(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
            {
                if (target == type && type.IsValueType) throw new ArgumentException("null is not a value of " + type.Name + ".");
                return null;
            }
            if (target.IsInstanceOfType(value)) return value;
            if (target.IsEnum)
                return value is string s ? Enum.Parse(target, s, true) : Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            if (target == typeof(Guid)) return Guid.Parse(value.ToString());
            if (target == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target == typeof(DateTimeOffset)) return new DateTimeOffset(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
            if (target == typeof(TimeSpan)) return value is DateTime d ? d.TimeOfDay : TimeSpan.Parse(value.ToString(), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>OrderBy/ThenBy (or the Descending forms) over one member.</summary>
        public static IQueryable Sort(IQueryable source, string member, ListSortDirection direction, bool first)
        {
            var parameter = Expression.Parameter(source.ElementType, "item");
            var body = Member(parameter, member);
            var name = (first ? "OrderBy" : "ThenBy") + (direction == ListSortDirection.Descending ? "Descending" : "");
            var call = Expression.Call(typeof(Queryable), name, new[] { source.ElementType, body.Type },
                source.Expression, Expression.Quote(Expression.Lambda(body, parameter)));
            return source.Provider.CreateQuery(call);
        }

        public static IQueryable Where(IQueryable source, IFilterDescriptor filter)
        {
            var parameter = Expression.Parameter(source.ElementType, "item");
            var call = Expression.Call(typeof(Queryable), "Where", new[] { source.ElementType },
                source.Expression, Expression.Quote(Expression.Lambda(filter.CreateFilterExpression(parameter), parameter)));
            return source.Provider.CreateQuery(call);
        }

        public static IQueryable Call(IQueryable source, string method, int count)
        {
            return source.Provider.CreateQuery(Expression.Call(typeof(Queryable), method, new[] { source.ElementType }, source.Expression, Expression.Constant(count)));
        }

        public static int Count(IQueryable source)
        {
            return source.Provider.Execute<int>(Expression.Call(typeof(Queryable), "Count", new[] { source.ElementType }, source.Expression));
        }

        /// <summary>The value of member "A.B" on item, read by reflection.</summary>
        public static object Read(object item, string member)
        {
            foreach (var part in member.Split('.'))
            {
                if (item == null) return null;
                var type = item.GetType();
                var property = type.GetProperty(part);
                item = property != null ? property.GetValue(item) : type.GetField(part)?.GetValue(item);
            }
            return item;
        }
    }
}
