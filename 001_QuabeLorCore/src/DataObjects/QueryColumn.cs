/*
 * Describes one result column: its name and its field type name, as filled by GetColumnsFromQuery,
 * plus optional named values.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core.Types;


namespace QuabeLor.Core.DataObjects
{
    public class QueryColumn
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public List<NamedItem> Values { get; set; }

        public QueryColumn()
        {

        }
    }
}
