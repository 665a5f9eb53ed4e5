/*
 * Describes one XML-configured data view parameter and maps its type to a DbType and a CLR type.
 * GetValues runs this parameter's own Query with the other parameters applied. Scalar types are
 * bound as SqlParameters, while MultiSelect values are written into the SQL text. Rows are read
 * back as NamedItem through the common object context.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Xml.Serialization;

namespace QuabeLor.Core.DataViewers
{
	public class DataViewParameter
	{
		public string Text { get; set; }
		public string Name { get; set; }
		public DataViewParameterTypes Type { get; set; }
		public string Query { get; set; }
		/// <summary>
		/// Set at run time and kept out of the XML.
		/// </summary>
		[XmlIgnore]
		public object Value { get; set; }

		/// <summary>
		/// Null parameters are bound as DBNull, or written as null for MultiSelect.
		/// </summary>
		public List<NamedItem> GetValues(List<DataViewParameter> parameters)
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
					// Value must be an int[] here: a parameter Ids holding {3,5} turns @Ids in the
					// query into 3,5.
					query = query.Replace("@" + item.Name, item.Value == null ? "null" : string.Join(",", ((int[])item.Value)));
				}
			}

			// The object context from CommonServices must be an ObjectContext for this cast to
			// succeed.
			return ((ObjectContext)CommonServices.GetObjectContext()).Read<NamedItem>(query, values, true, -1).ToList();
		}
		public DbType GetDbType()
		{
			// Numeric maps to a 32-bit type and both list-based types to 64-bit; any other enum
			// value throws.
			switch (this.Type)
			{
				case DataViewParameterTypes.Text:
					return DbType.String;
				case DataViewParameterTypes.Numeric:
					return DbType.Int32;
				case DataViewParameterTypes.DropDownList:
					return DbType.Int64;
				case DataViewParameterTypes.MultiSelect:
					return DbType.Int64;
				default:
					throw new Exception("Tipo desconhecido:" + Enum.GetName(typeof(DataViewParameterTypes), this.Type));
			}
		}
		public Type GetSystemType()
		{
			// Matches GetDbType case by case, for example DropDownList is long here and Int64
			// there.
			switch (this.Type)
			{
				case DataViewParameterTypes.Text:
					return typeof(string);
				case DataViewParameterTypes.Numeric:
					return typeof(int);
				case DataViewParameterTypes.DropDownList:
					return typeof(long);
				case DataViewParameterTypes.MultiSelect:
					return typeof(long);
				default:
					throw new Exception("Tipo desconhecido:" + Enum.GetName(typeof(DataViewParameterTypes), this.Type));
			}
		}
	}
}
