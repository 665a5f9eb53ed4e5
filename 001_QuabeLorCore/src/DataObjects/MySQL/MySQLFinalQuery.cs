/*
 * Wraps raw query text, or another builder's query text and parameters, as a derived table
 * "(query) as Alias". That derived table becomes the source of an outer query marked final through
 * IsFinal. An empty alias falls back to "MQ".
 */
using System.Data.SqlClient;

namespace QuabeLor.Core.DataObjects.MySQL
{
    /// <summary>
    /// Esse é o ultimo select, não pode adicionar mais nada na query complexa.
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>

    public class MySQLFinalQuery<T> : MySQLBaseQuery<T> where T : class, new()
    {
        readonly string _alias;
        string InitialQuery = "";



        public MySQLFinalQuery(GenericObjectContext db, string query, string alias = "") : base(db)
        {
            InitialQuery = query;
            this._alias = alias;
            IsFinal = true;
        }
        public MySQLFinalQuery(GenericObjectContext db, IQueryBase<T> query, string alias = "") : base(db)
        {
            InitialQuery = query.GetQuery(false, false, true);
            // Parameters are copied so placeholders inside the inner text still have values when
            // the outer query runs.
            CopyParameters(query.ParameterList);
            this._alias = alias;
            IsFinal = true;
        }

        public string Alias
        {
            get
            {
                return (_alias == "" ? "MQ" : _alias);
            }
        }





        protected override string Source
        {
            get { return " (" + InitialQuery + ") as " + Alias; }
        }



    }
}
