/*
 * Holds one filter's column name, query text and alias.
 */
namespace QuabeLor.Core.UserQueries
{
    public class FilterConfig
    {
        public string ColumnName { get; set; }

        public string Query { get; set; }

        public string Alias { get; set; }
    }
}
