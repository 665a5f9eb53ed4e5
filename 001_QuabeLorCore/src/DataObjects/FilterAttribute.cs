/*
 * Repeatable class attribute describing how to filter rows by a list of IDs, either through a
 * custom SQL template or a plain IN clause on a column.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Core.DataObjects
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class FilterAttribute : Attribute
	{
		public FilterAttribute(FilterTypes type, string columnName)
		{
			Type = type;
			ColumnName = columnName;
		}
		public FilterAttribute(FilterTypes type)
		{
			Type = type;
		}
		public FilterTypes Type { get; set; }
		public string ColumnName { get; set; }
		public string Filter { get; set; }

		public string GetFilter(string tableName, List<long> values)
		{
			var val = String.Join(",", values);
			// A non-empty Filter wins, with every @values in it replaced by the comma-joined IDs;
			// otherwise IDs 1 and 2 give T.Col in (1,2).
			if (!string.IsNullOrEmpty(Filter))
				return Filter.Replace("@values", val);
			else
				return tableName + "." + ColumnName + " in (" + val + ") ";
		}
	}
}
