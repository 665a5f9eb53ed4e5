/*
 * Holds a column, a list of long IDs and a filter type, and renders them as an SQL IN clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace QuabeLor.Core.DataObjects
{
	public class DataFilter
	{
		public string ColumnName { get; set; }
		public List<Int64> Values { get; set; }
		public FilterTypes Type { get; set; }
		public string TableName { get; set; }

		protected internal string GetFilter(string tableName)
		{
			// The tableName argument is used, not the TableName property; empty Values gives IN
			// (NULL), which matches no row, and values 3 and 7 give T.Col IN (3,7).
			return tableName + "." + ColumnName + " IN (" + (Values.Count == 0 ? "NULL" : string.Join(",", Values)) + ")";
		}
	}
}
