// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): the data descriptors
// the project reads (filters, sorts, groups), written from the project's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Kendo.Mvc
{
    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
        IsContainedIn,
        DoesNotContain
    }

    public enum FilterCompositionLogicalOperator
    {
        And,
        Or
    }

    /// <summary>A filter that can turn itself into a predicate over an item.</summary>
    public interface IFilterDescriptor
    {
        Expression CreateFilterExpression(Expression instance);
    }

    public class FilterDescriptor : IFilterDescriptor
    {
        public FilterDescriptor() { }

        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue)
        {
            Member = member;
            Operator = filterOperator;
            Value = filterValue;
        }

        public string Member { get; set; }
        public FilterOperator Operator { get; set; }
        /// <summary>The value as the query sent it: string, int/long/double, bool, DateTime or null.</summary>
        public object Value { get; set; }

        /// <summary>The typed value (the parser already types it; converted to the member's type
        /// when the filter is applied).</summary>
        public object ConvertedValue
        {
            get { return Value; }
        }

        public Expression CreateFilterExpression(Expression instance)
        {
            return Infrastructure.FilterExpressionBuilder.Build(this, instance);
        }
    }

    public class CompositeFilterDescriptor : IFilterDescriptor
    {
        public CompositeFilterDescriptor()
        {
            FilterDescriptors = new Collection<IFilterDescriptor>();
        }

        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
        public IList<IFilterDescriptor> FilterDescriptors { get; set; }

        public Expression CreateFilterExpression(Expression instance)
        {
            Expression result = null;
            foreach (var descriptor in FilterDescriptors)
            {
                var part = descriptor.CreateFilterExpression(instance);
                result = result == null ? part
                    : LogicalOperator == FilterCompositionLogicalOperator.And ? Expression.AndAlso(result, part) : Expression.OrElse(result, part);
            }
            return result ?? Expression.Constant(true);
        }
    }

    public class SortDescriptor
    {
        public SortDescriptor() { }

        public SortDescriptor(string member, ListSortDirection order)
        {
            Member = member;
            SortDirection = order;
        }

        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    public class GroupDescriptor
    {
        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }
}
