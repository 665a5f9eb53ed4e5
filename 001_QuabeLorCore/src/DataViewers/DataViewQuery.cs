/*
 * Holds a data view's SQL and runs it with the view's parameters, returning rows as ExpandoObjects
 * or the result's column list. When Dynamic is set, Query is run first and its result supplies the
 * SQL actually used. Every method binds parameters the same way: scalar ones become SqlParameters,
 * and MultiSelect values are written into the SQL text as a comma list of ints.
 */
using QuabeLor.Core.DataObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;

namespace QuabeLor.Core.DataViewers
{
	public class DataViewQuery
	{
		List<QueryColumn> Columns = null;
		public string Query { get; set; }

		public bool Dynamic { get; set; }

		public string GetQuery(List<DataViewParameter> parameters)
		{
			if (Dynamic)
			{
				string query = Query;
				List<DbParameter> values = new List<DbParameter>();
				foreach (var item in parameters)
				{
					if (item.Type != DataViewParameterTypes.MultiSelect)
					{
						DbParameter value = new SqlParameter
						{
							ParameterName = item.Name,
							DbType = item.GetDbType(),
							Value = item.Value == null ? DBNull.Value : item.Value
						};
						values.Add(value);
					}
					else
					{
						query = query.Replace("@" + item.Name, item.Value == null ? "null" : string.Join(",", ((int[])item.Value)));
					}
				}
				// Dynamic mode needs the generator query to return at least one row; that row is
				// copied into a dictionary and its first value, as text, becomes the SQL used by
				// GetColumns and GetValues.
				return new Dictionary<string, object>(((ObjectContext)CommonServices.GetObjectContext()).ReadExpandoList(query, values).FirstOrDefault()).Values.First().ToString();
			}
			else
				return Query;
		}
		public List<QueryColumn> GetColumns(List<DataViewParameter> parameters)
		{
			// After the first call the cached columns are returned, and the parameters passed to
			// later calls are ignored.
			if (Columns != null)
				return Columns;

			// In dynamic mode GetQuery has already run the generator query with its own bindings;
			// the loop below binds the parameters again for the generated SQL.
			string query = this.GetQuery(parameters);

			List<DbParameter> values = new List<DbParameter>();
			foreach (var item in parameters)
			{
				if (item.Type != DataViewParameterTypes.MultiSelect)
				{
					DbParameter value = new SqlParameter
					{
						ParameterName = item.Name,
						DbType = item.GetDbType(),
						Value = item.Value == null ? DBNull.Value : item.Value
					};
					values.Add(value);
				}
				else
				{
					query = query.Replace("@" + item.Name, item.Value == null ? "null" : string.Join(",", ((int[])item.Value)));
				}
			}

			Columns = ((ObjectContext)CommonServices.GetObjectContext()).GetColumnsFromQuery(query, values);
			return Columns;
		}
		public List<ExpandoObject> GetValues(List<DataViewParameter> parameters)
		{
			string query = this.GetQuery(parameters);
			List<DbParameter> values = new List<DbParameter>();

			foreach (var item in parameters)
			{
				if (item.Type != DataViewParameterTypes.MultiSelect)
				{
					DbParameter value = new SqlParameter
					{
						ParameterName = item.Name,
						DbType = item.GetDbType(),
						Value = item.Value == null ? DBNull.Value : item.Value
					};
					values.Add(value);
				}
				else
				{
					// MultiSelect placeholders are replaced in the generated SQL too, so a
					// generated query may refer to a multi-select parameter as @Name.
					query = query.Replace("@" + item.Name, item.Value == null ? "null" : string.Join(",", ((int[])item.Value)));
				}
			}

			return ((ObjectContext)CommonServices.GetObjectContext()).ReadExpandoList(query, values);
		}
	}
}
