using System;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// SQL Server dialect: TOP n after SELECT, paging through ROW_NUMBER() with the total from
    /// COUNT(*) OVER().
    /// </summary>
    public abstract class BaseQuery<T> : GenericBaseQuery<T, BaseQuery<T>> where T : class, new()
    {
        public BaseQuery(GenericObjectContext db)
            : base(db)
        {
        }

        public override BaseQuery<T> Top(int val)
        {
            top = " TOP " + val.ToString() + " ";
            HaveChanges = true;
            return this;
        }

        public override BaseQuery<T> Top(string val)
        {
            top = " TOP " + val + " ";
            HaveChanges = true;
            return this;
        }

        public override Page<T> Page(int rowsPerPage, int page)
        {
            return Page<T>(rowsPerPage, page);
        }

        public override Page<J> Page<J>(int rowsPerPage, int page)
        {
            _Page = page;
            RecreateParameters();
            return new Page<J>(DB.ReadComTotal<J>(GetPageQuery(rowsPerPage), ParameterList, true, -1));
        }

        /// <summary>
        /// Rows numbered by the query's orderings (RN__SN…) and counted (Total__RN) over the
        /// whole result; the page keeps rows ((page-1)*size, page*size].
        /// </summary>
        internal string GetPageQuery(int rowsPerPage)
        {
            string order = GetOrderByList();
            if (order == "")
                order = "(SELECT NULL)";
            string rn = "RN" + DB.GetNewSequencialName();

            string sql = String.Format(@"SELECT * FROM (SELECT *, ROW_NUMBER() OVER(ORDER BY {0}) AS {1}, COUNT(*) OVER() AS Total__RN FROM ({2}) as {3}) as {4}",
                order, rn, GetQuery(false, true, false), DB.GetNewSequencialName(), DB.GetNewSequencialName());

            if (rowsPerPage > 0)
                sql += String.Format(" WHERE {0} > {1} AND {0} <= {2}", rn, (_Page - 1) * rowsPerPage, _Page * rowsPerPage);

            return GetPreQueriesText() + sql + " ORDER BY " + rn;
        }
    }
}
