using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>The grid requests the controllers bind with [DataSourceRequest] and answer with
    /// ToDataSourceResult (Kendo stand-in, stubs/Kendo.Mvc).</summary>
    public class KendoDataTests
    {
        public class Row
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public decimal Total { get; set; }
            public DateTime? Created { get; set; }
            public bool Active { get; set; }
        }

        private static DataSourceRequest Bind(params string[] pairs)
        {
            var values = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2) values.Add(pairs[i], pairs[i + 1]);
            var context = new ModelBindingContext
            {
                ModelName = "request",
                ValueProvider = new NameValueCollectionValueProvider(values, CultureInfo.InvariantCulture),
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(DataSourceRequest))
            };
            var binder = new DataSourceRequestAttribute().GetBinder();
            return (DataSourceRequest)binder.BindModel(new ControllerContext(), context);
        }

        [Fact]
        public void Binder_ReadsPagingSortsGroupsAndANestedTypedFilter()
        {
            var request = Bind("page", "3", "pageSize", "20", "sort", "Name-asc~Total-desc", "group", "Active-desc",
                "filter", "Name~contains~'d''Ana'~and~(Total~gt~5~or~Created~lt~datetime'2024-01-05T10-30-00')~and~Active~eq~true~and~Created~neq~null~and~Total~lte~2.5");

            Assert.Equal(3, request.Page);
            Assert.Equal(20, request.PageSize);
            Assert.Equal(new[] { "Name Ascending", "Total Descending" }, request.Sorts.Select(s => s.Member + " " + s.SortDirection));
            Assert.Equal("Active", request.Groups.Single().Member);
            Assert.Equal(ListSortDirection.Descending, request.Groups.Single().SortDirection);

            var and = Assert.IsType<CompositeFilterDescriptor>(request.Filters.Single());
            Assert.Equal(FilterCompositionLogicalOperator.And, and.LogicalOperator);
            Assert.Equal(5, and.FilterDescriptors.Count);
            var name = Assert.IsType<FilterDescriptor>(and.FilterDescriptors[0]);
            Assert.Equal(("Name", FilterOperator.Contains, (object)"d'Ana"), (name.Member, name.Operator, name.Value));
            var or = Assert.IsType<CompositeFilterDescriptor>(and.FilterDescriptors[1]);
            Assert.Equal(FilterCompositionLogicalOperator.Or, or.LogicalOperator);
            var total = (FilterDescriptor)or.FilterDescriptors[0];
            var created = (FilterDescriptor)or.FilterDescriptors[1];
            Assert.Equal((FilterOperator.IsGreaterThan, (object)5), (total.Operator, total.Value));
            Assert.Equal((FilterOperator.IsLessThan, (object)new DateTime(2024, 1, 5, 10, 30, 0)), (created.Operator, created.Value));
            Assert.Equal(true, ((FilterDescriptor)and.FilterDescriptors[2]).Value);
            Assert.Null(((FilterDescriptor)and.FilterDescriptors[3]).Value);
            Assert.Equal(2.5, ((FilterDescriptor)and.FilterDescriptors[4]).Value);

            // nothing sent: first page, everything
            var empty = Bind();
            Assert.Equal((1, 0), (empty.Page, empty.PageSize));
            Assert.Empty(empty.Filters);

            Assert.Throws<FormatException>(() => Bind("filter", "Name~eq~'x'~and~(Total~gt~5"));
            Assert.Throws<FormatException>(() => Bind("filter", "Name~like~'x'"));
        }

        private static readonly Row[] Rows =
        {
            new Row { ID = 1, Name = "Ana", Total = 10, Created = new DateTime(2024, 1, 1), Active = true },
            new Row { ID = 2, Name = "Mariana", Total = 3, Created = new DateTime(2024, 2, 1), Active = true },
            new Row { ID = 3, Name = "Bruno", Total = 7, Created = null, Active = false },
            new Row { ID = 4, Name = null, Total = 9, Created = new DateTime(2023, 5, 1), Active = true },
            new Row { ID = 5, Name = "JOANA", Total = 1, Created = new DateTime(2024, 3, 1), Active = false },
        };

        [Fact]
        public void ToDataSourceResult_FiltersSortsAndPagesInMemoryAndCountsBeforePaging()
        {
            // text filters ignore case and skip null names; numbers and dates compare on the member's type
            var request = Bind("page", "2", "pageSize", "2", "sort", "Total-desc",
                "filter", "Name~contains~'ana'~or~(Total~gte~7~and~Created~lt~datetime'2024-01-01T00-00-00')");
            var result = Rows.ToDataSourceResult(request);

            Assert.Equal(4, result.Total); // Ana, Mariana, JOANA, and the null name with Total 9 from 2023
            Assert.Equal(new[] { 2, 5 }, result.Data.Cast<Row>().Select(r => r.ID));

            var notContains = Rows.AsQueryable().ToDataSourceResult(Bind("filter", "Name~doesnotcontain~'an'", "sort", "ID-asc"));
            Assert.Equal(new[] { 3, 4 }, notContains.Data.Cast<Row>().Select(r => r.ID));
            var equal = Rows.ToDataSourceResult(Bind("filter", "Name~eq~'bruno'~or~Name~gt~'k'", "sort", "ID-asc"));
            Assert.Equal(new[] { 2, 3 }, equal.Data.Cast<Row>().Select(r => r.ID));

            var grouped = Rows.ToDataSourceResult(Bind("group", "Active-asc", "sort", "ID-desc"));
            var groups = grouped.Data.Cast<IDictionary<string, object>>().ToList();
            Assert.Equal(new object[] { false, true }, groups.Select(g => g["Key"]));
            Assert.Equal(new[] { 5, 3 }, ((IEnumerable<object>)groups[0]["Items"]).Cast<Row>().Select(r => r.ID));

            var modelState = new ModelStateDictionary();
            modelState.AddModelError("Name", "Nome obrigatório");
            var invalid = new[] { Rows[0] }.ToDataSourceResult(new DataSourceRequest(), modelState);
            var errors = (IDictionary<string, object>)invalid.Errors;
            Assert.Equal(new[] { "Nome obrigatório" }, ((IDictionary<string, object>)errors["Name"])["errors"]);
            Assert.Null(new[] { Rows[0] }.ToDataSourceResult(new DataSourceRequest(), new ModelStateDictionary()).Errors);
        }
    }
}
