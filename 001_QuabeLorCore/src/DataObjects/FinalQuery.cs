/*
 * Wraps a finished query, given as SQL text or as another query, as a derived table so it can be
 * queried again. Each constructor stores the inner SQL, copies parameters and pre-queries where
 * the source supplies them, and marks the query final. Source then renders it as "(inner) as
 * alias".
 */
using QuabeLor.Core.DataObjects;

namespace QuabeLor.Core.DataObjects
{
    public class FinalQuery<T> : BaseQuery<T> where T : class, new()
    {
        private string InitialQuery = "";
        private string _alias;
        internal bool isString = false;

        public FinalQuery(ObjectContext db, string query, string alias = "")
            : base(db)
        {
            InitialQuery = query;
            _alias = alias;
            isString = true;
            IsFinal = true;
        }

        public FinalQuery(ObjectContext db, string query, string alias = "", TempTableResult prequery = null)
            : base(db)
        {
            if (prequery != null)
                PreQuery(prequery);
            if (prequery != null)
                CopyParameters(prequery.ParameterList);
            InitialQuery = query;
            _alias = alias;
            isString = true;
            IsFinal = true;
        }

        public FinalQuery(ObjectContext db, IQueryBase<T> query, string alias = "")
            : base(db)
        {
            // isString is still false at this point, so the inner query is rendered with that flag
            // off.
            InitialQuery = query.GetQuery(false, isString, false);
            CopyParameters(query.ParameterList);
            _alias = alias;
            PreQuery(query.GetPreQuery());
            IsFinal = true;
        }

        public string Alias
        {
            get
            {
                // An empty alias falls back to MQ.
                return _alias == "" ? "MQ" : _alias;
            }
        }

        protected override string Source
        {
            get
            {
                return " (" + InitialQuery + ") as " + Alias;
            }
            set
            {
                base.Source = value;
            }
        }
    }
}
