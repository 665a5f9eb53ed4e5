/*
 * Builds one SELECT statement from pieces gathered on this instance (columns, FROM source, joins,
 * parenthesised conditions joined by AND, grouping, ordering and a dialect's TOP text) and runs it
 * with a list of named DbParameter through the context's Read and Scalar calls. Every builder call
 * mutates this object and returns it as ImpT, so calls chain, and sets HaveChanges, which tells
 * GetQuery to rebuild its cached text. Parameters are kept unique by name, and before each
 * execution the whole list is replaced by fresh copies. Pre-query SQL is put in front of the
 * statement; dialect subclasses supply Top and Page and wrap GetQuery(false, true, false) for
 * paging and counting.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Provider-neutral SELECT builder. The dialects (BaseQuery for SQL Server, MySQLBaseQuery)
    /// give TOP/LIMIT and paging; ImpT is the dialect's own type, so the fluent calls chain.
    /// </summary>
    public abstract class GenericBaseQuery<T, ImpT> : IQueryBase<T>, IQuery<T, ImpT>
        where T : class, new()
        where ImpT : GenericBaseQuery<T, ImpT>
    {
        /// <summary>
        /// Holds the dialect's formatted clause, e.g. " TOP 10 "; GetQuery trims it and places it
        /// after SELECT or at the end, as DB.TopLocation says.
        /// </summary>
        protected string top = "";
        /// <summary>
        /// Starts true so the first GetQuery builds the text; each builder sets it and GetQuery
        /// clears it after caching.
        /// </summary>
        protected bool HaveChanges = true;
        /// <summary>
        /// One-based page number; Page stores it before GetPageQuery reads it.
        /// </summary>
        protected int _Page = 1;
        /// <summary>
        /// Item1 is the joined source, Item2 its ON condition, Item3 the kind; GetQuery appends
        /// them in list order.
        /// </summary>
        protected List<Tuple<string, string, JoinType>> Joins = new List<Tuple<string, string, JoinType>>();

        private readonly List<string> columns = new List<string>();
        private readonly List<string> wheres = new List<string>();
        private readonly List<string> groupBys = new List<string>();
        private readonly List<TempTableResult> preQueries = new List<TempTableResult>();
        /// <summary>
        /// Cached text of the last build, valid only while HaveChanges is false and the flags below
        /// match.
        /// </summary>
        private string lastQuery;
        private string lastQueryFlags;
        private string keyColumnName;

        protected GenericBaseQuery(GenericObjectContext db)
        {
            DB = db;
            ReflectionInfo = ReflectionCache.Get<T>();
            ParameterList = new List<DbParameter>();
            orderBys = new List<KeyValuePair<OrderByTypes, string>>();
        }

        public GenericObjectContext DB { get; private set; }

        public bool IsFinal { get; protected set; }

        public bool IgnoreFilters { get; set; }

        public bool ExcludeDeleteds { get; set; }

        public ReflectionCacheType<T> ReflectionInfo { get; private set; }

        public List<DbParameter> ParameterList { get; private set; }

        public List<KeyValuePair<OrderByTypes, string>> orderBys { get; private set; }

        /// <summary>
        /// The FROM source: a table name, or a derived table with its alias.
        /// </summary>
        protected virtual string Source { get; set; }

        /// <summary>
        /// The key column of T (its Key property), unless set.
        /// </summary>
        public string KeyColumnName
        {
            get
            {
                // An explicitly set name wins; otherwise the adapter's key column, or "ID" when
                // the adapter has no QueryBuilder.
                if (keyColumnName != null)
                    return keyColumnName;
                var adapter = AdapterCache.Instance.Get<T>();
                return adapter.QueryBuilder != null ? adapter.KeyColumnName : "ID";
            }
            set { keyColumnName = value; }
        }

        #region builder

        public abstract ImpT Top(int val);

        public abstract ImpT Top(string val);

        public abstract Page<T> Page(int rowsPerPage, int page);

        public abstract Page<J> Page<J>(int rowsPerPage, int page) where J : class, new();

        public ImpT Columns(params string[] columns)
        {
            // Columns replaces the list and AddColumns appends to it; blank names are dropped, and
            // an empty list selects "*".
            this.columns.Clear();
            return AddColumns(columns);
        }

        public ImpT AddColumns(params string[] columns)
        {
            if (columns != null)
                this.columns.AddRange(columns.Where(c => !string.IsNullOrWhiteSpace(c)));
            HaveChanges = true;
            return (ImpT)this;
        }

        public ImpT Where(string condition)
        {
            // Parentheses keep each condition whole when joined: "a=1 OR b=2" then "c=3" give (a=1
            // OR b=2) AND (c=3). A blank condition is ignored but still marks the query changed.
            if (!string.IsNullOrWhiteSpace(condition))
                wheres.Add("(" + condition + ")");
            HaveChanges = true;
            return (ImpT)this;
        }

        public ImpT Where(Expression<Func<T, bool>> predicate)
        {
            // The expression becomes SQL text through PredicateVisitor and then follows the string
            // Where.
            return Where(new PredicateVisitor<T>().Translate(predicate.Body));
        }

        /// <summary>
        /// column = @column; the value is given with Parameters under the column's name.
        /// </summary>
        public ImpT ColumnFilter(string column)
        {
            // ColumnFilter("Name") adds (Name = @Name); the value must be given through Parameters
            // under the same name.
            return Where(column + " = @" + column);
        }

        public ImpT ColumnFilter<J>(string columnName, J value)
        {
            ColumnFilter(columnName);
            return Parameters<J>(columnName, value);
        }

        public ImpT In<J>(string columnName, IEnumerable<J> values)
        {
            // INBuilder gets the current parameter count; its condition and its parameters are
            // added together.
            var builder = new INBuilder<J>(values, columnName, ParameterList.Count);
            Where(builder.Where());
            return Parameters(builder.Parameters());
        }

        public ImpT GroupBy(params string[] names)
        {
            groupBys.AddRange(names);
            HaveChanges = true;
            return (ImpT)this;
        }

        public ImpT OrderBy(params string[] orders)
        {
            // New orderings go after the existing ones, so the first added is the primary sort
            // key.
            orderBys.AddRange(orders.Select(o => new KeyValuePair<OrderByTypes, string>(OrderByTypes.Ascending, o)));
            HaveChanges = true;
            return (ImpT)this;
        }

        public ImpT OrderByDescending(params string[] orders)
        {
            orderBys.AddRange(orders.Select(o => new KeyValuePair<OrderByTypes, string>(OrderByTypes.Descending, o)));
            HaveChanges = true;
            return (ImpT)this;
        }

        public void CopyOrderBys(List<KeyValuePair<OrderByTypes, string>> ob)
        {
            // The list is copied, so later changes to ob leave this query's ordering as it is.
            orderBys = new List<KeyValuePair<OrderByTypes, string>>(ob);
            HaveChanges = true;
        }

        #endregion

        #region parameters

        /// <summary>
        /// The parameters of an object (its properties), of key/value pairs or a list of DbParameter.
        /// </summary>
        public ImpT Parameters(object pars)
        {
            // Each parameter from the object goes through AddParameter, so a name given again
            // replaces the earlier value.
            if (pars != null)
                foreach (var p in DB.GetParameters(pars, ""))
                    AddParameter(p);
            return (ImpT)this;
        }

        public ImpT Parameters<J>(string name, J value)
        {
            return Parameters(name, value, typeof(J));
        }

        public ImpT Parameters(string name, object value, Type type)
        {
            // The value travels with its declared type, so a null value still has a type for the
            // parameter.
            return Parameters(new[] { new KeyValuePair<string, ParameterValue>(name, new ParameterValue(type, value)) });
        }

        public void CopyParameters(IEnumerable<DbParameter> parameters)
        {
            // ToList takes a snapshot: if this query's own ParameterList is passed, AddParameter
            // changes it while it is being walked.
            if (parameters != null)
                foreach (var p in parameters.ToList())
                    AddParameter(CloneParameter(p));
        }

        public List<DbParameter> GetParameters()
        {
            // The live list, not a copy; RecreateParameters swaps in a new list, so a reference
            // held from here stops tracking the query.
            return ParameterList;
        }

        /// <summary>
        /// Replaces every parameter with a fresh copy: a provider refuses a parameter already held
        /// by another command's collection.
        /// </summary>
        public void RecreateParameters()
        {
            // Runs before every execution, so the same query can be executed again with parameters
            // no command yet holds.
            ParameterList = ParameterList.Select(CloneParameter).ToList();
        }

        /// <summary>
        /// A parameter of the same name (with or without @) replaces the one given before.
        /// </summary>
        private void AddParameter(DbParameter p)
        {
            // Names are compared without leading @ or ? and ignoring case, so "@Id" replaces
            // "?ID"; the new one goes to the end.
            var name = p.ParameterName.TrimStart('@', '?');
            ParameterList.RemoveAll(x => string.Equals(x.ParameterName.TrimStart('@', '?'), name, StringComparison.OrdinalIgnoreCase));
            ParameterList.Add(p);
        }

        private DbParameter CloneParameter(DbParameter p)
        {
            // Providers whose parameters are ICloneable copy themselves; otherwise only name,
            // type, direction, size and value are copied onto a parameter from DB.DB.
            var cloneable = p as ICloneable;
            if (cloneable != null)
                return (DbParameter)cloneable.Clone();

            var n = DB.DB.CreateParameter();
            n.ParameterName = p.ParameterName;
            n.DbType = p.DbType;
            n.Direction = p.Direction;
            n.Size = p.Size;
            n.Value = p.Value;
            return n;
        }

        #endregion

        #region pre-queries

        public ImpT PreQuery(TempTableResult preQuery)
        {
            // A pre-query already present (by Contains) is not added twice; null is ignored.
            if (preQuery != null && !preQueries.Contains(preQuery))
                preQueries.Add(preQuery);
            HaveChanges = true;
            return (ImpT)this;
        }

        public ImpT PreQuery(IEnumerable<TempTableResult> preQueries)
        {
            if (preQueries != null)
                foreach (var p in preQueries.ToList())
                    PreQuery(p);
            return (ImpT)this;
        }

        public List<TempTableResult> GetPreQuery()
        {
            return preQueries;
        }

        /// <summary>
        /// The pre-queries' SQL, each ended by ';', to run before the main query.
        /// </summary>
        public string GetPreQueriesText()
        {
            // A pre-query "CREATE TABLE #t (x int);" becomes "CREATE TABLE #t (x int); ": it is
            // trimmed, one trailing ';' is dropped, and "; " is appended.
            return string.Concat(preQueries.Select(p => p.Query.Trim().TrimEnd(';') + "; "));
        }

        #endregion

        #region text

        /// <summary>
        /// " ORDER BY a ASC, b DESC", or "" without orderings.
        /// </summary>
        public string GetOrderrBys()
        {
            var list = GetOrderByList();
            return list == "" ? "" : " ORDER BY " + list;
        }

        protected string GetOrderByList()
        {
            // Orderings (Ascending, "a") and (Descending, "b") give "a ASC, b DESC"; none gives
            // "".
            return string.Join(", ", orderBys.Select(o => o.Value + (o.Key == OrderByTypes.Descending ? " DESC" : " ASC")));
        }

        public string GetQuery(bool handleOrderBys = true, bool force = false, bool preQuery = true)
        {
            // The flags are part of the cache key: text built without ORDER BY or pre-queries is
            // not reused for a call that wants them; force always rebuilds.
            string flags = handleOrderBys + "|" + preQuery;
            if (!force && !HaveChanges && lastQuery != null && lastQueryFlags == flags)
                return lastQuery;

            var sb = new StringBuilder();
            if (preQuery)
                sb.Append(GetPreQueriesText());

            sb.Append("SELECT ");
            // With TOP after SELECT, " TOP 10 " yields "SELECT TOP 10 *".
            if (DB.TopLocation == TopLocation.AfterSelect && !string.IsNullOrEmpty(top))
                sb.Append(top.Trim()).Append(" ");
            sb.Append(columns.Count == 0 ? "*" : string.Join(", ", columns));
            sb.Append(" FROM ").Append(Source);

            foreach (var join in Joins)
                sb.Append(GetJoin(join));

            if (wheres.Count > 0)
                sb.Append(" WHERE ").Append(string.Join(" AND ", wheres));

            if (groupBys.Count > 0)
                sb.Append(" GROUP BY ").Append(string.Join(", ", groupBys));

            if (handleOrderBys)
                sb.Append(GetOrderrBys());

            // Dialects that place the limit last get it after ORDER BY.
            if (DB.TopLocation == TopLocation.AtTheEnd && !string.IsNullOrEmpty(top))
                sb.Append(" ").Append(top.Trim());

            // A forced build also refreshes the cache and clears HaveChanges.
            lastQuery = sb.ToString();
            lastQueryFlags = flags;
            HaveChanges = false;
            return lastQuery;
        }

        private static string GetJoin(Tuple<string, string, JoinType> join)
        {
            switch (join.Item3)
            {
                case JoinType.InnerJoin:
                    return " INNER JOIN " + join.Item1 + " ON " + join.Item2;
                case JoinType.LeftJoin:
                    return " LEFT JOIN " + join.Item1 + " ON " + join.Item2;
                case JoinType.RightJoin:
                    return " RIGHT JOIN " + join.Item1 + " ON " + join.Item2;
                case JoinType.FullJoin:
                    return " FULL JOIN " + join.Item1 + " ON " + join.Item2;
                case JoinType.SelfJoin:
                    return " JOIN " + join.Item1 + " ON " + join.Item2;
                case JoinType.CrossApply:
                    return " CROSS APPLY " + join.Item1;
                case JoinType.OuterApply:
                    return " OUTER APPLY " + join.Item1;
                default:
                    // An unknown join kind throws here, while the text is being built, before any
                    // command runs.
                    throw new NotSupportedException(join.Item3.ToString());
            }
        }

        #endregion

        #region execution

        public virtual IEnumerable<T> AsEnumerable()
        {
            // Fresh parameter copies, then the full text, with ordering and pre-queries, read as
            // T.
            RecreateParameters();
            return DB.Read<T>(GetQuery(true, false, true), ParameterList);
        }

        public List<T> ToList()
        {
            return AsEnumerable().ToList();
        }

        public List<J> ToList<J>() where J : class, new()
        {
            RecreateParameters();
            return DB.Read<J>(GetQuery(true, false, true), ParameterList).ToList();
        }

        public T FirstOrDefault()
        {
            return AsEnumerable().FirstOrDefault();
        }

        public int Count()
        {
            RecreateParameters();
            // The counted query is built without ORDER BY and without pre-queries, which are
            // placed once in front of the outer SELECT COUNT(*); the derived table gets a new
            // alias from the context.
            string sql = GetPreQueriesText() + "SELECT COUNT(*) FROM (" + GetQuery(false, true, false) + ") as " + DB.GetNewSequencialName();
            return DB.Scalar<int>(sql, ParameterList);
        }

        #endregion

        #region IQueryBase

        /// <summary>
        /// These explicit implementations forward to the typed methods, so callers using IQueryBase
        /// get the same instance back and chain on it.
        /// </summary>
        IQueryBase<T> IQueryBase<T>.Top(string t) { return Top(t); }

        IQueryBase<T> IQueryBase<T>.Top(int t) { return Top(t); }

        IQueryBase<T> IQueryBase<T>.Where(string s) { return Where(s); }

        IQueryBase<T> IQueryBase<T>.OrderBy(string s) { return OrderBy(s); }

        IQueryBase<T> IQueryBase<T>.Parameters(object par) { return Parameters(par); }

        IQueryBase<T> IQueryBase<T>.Parameters<J>(string key, J value) { return Parameters<J>(key, value); }

        IQueryBase<T> IQueryBase<T>.Parameters(string key, object value, Type type) { return Parameters(key, value, type); }

        IQueryBase<T> IQueryBase<T>.ColumnFilter(string column) { return ColumnFilter(column); }

        IQueryBase<T> IQueryBase<T>.GroupBy(string name) { return GroupBy(name); }

        IQueryBase<T> IQueryBase<T>.OrderByDescending(string name) { return OrderByDescending(name); }

        #endregion
    }
}
