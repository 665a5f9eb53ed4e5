/*
 * Builds MySQL-flavoured SQL on top of GenericBaseQuery. Row limits become LIMIT/OFFSET text,
 * joins are queued in Joins with an optional soft-delete filter, and paging wraps the generated
 * query in a derived table. Each builder method mutates this same instance, sets HaveChanges and
 * returns this, so calls chain and all of them shape the later GetQuery or Page call.
 */
using QuabeLor.Core;
using System;
using System.Linq;

namespace QuabeLor.Core.DataObjects.MySQL
{
    public abstract class MySQLBaseQuery<T> : GenericBaseQuery<T, MySQLBaseQuery<T>> where T : class, new()
    {
        public MySQLBaseQuery(GenericObjectContext db)
            : base(db)
        {
        }

        /// <summary>
        /// Each Top overload overwrites the single top field, so only the last call's limit
        /// survives; Top(10) stores " LIMIT 10 ".
        /// </summary>
        public override MySQLBaseQuery<T> Top(int val)
        {
            top = " LIMIT " + val.ToString() + " ";
            HaveChanges = true;
            return this;
        }

        /// <summary>
        /// The text is concatenated as-is, so it can be a parameter name or an expression rather
        /// than a number.
        /// </summary>
        public override MySQLBaseQuery<T> Top(string val)
        {
            top = " LIMIT " + val + " ";
            HaveChanges = true;
            return this;
        }

        /// <summary>
        /// Top(20, 40) stores " LIMIT 20 OFFSET 40": skip 40 rows, return the next 20.
        /// </summary>
        public MySQLBaseQuery<T> Top(int val, int offset)
        {
            top = " LIMIT " + val.ToString() + " OFFSET " + offset.ToString();
            HaveChanges = true;
            return this;
        }

        public MySQLBaseQuery<T> Top(string val, string offset)
        {
            top = "LIMIT " + val + " OFFSET " + offset;
            HaveChanges = true;
            return this;
        }

        /// <summary>
        /// Makes the current SQL the source of a new query over J under the given alias, and copies
        /// the parameters so placeholders in the inner text still receive values.
        /// </summary>
        public MySQLBaseQuery<J> Convert<J>(string alias = "_Converted") where J : class, new()
        {
            var result = (DB as MySQLObjectContext).Query<J>(GetQuery(true, false, true), alias);
            result.CopyParameters(ParameterList);
            result.GetQuery(true, false, true);

            return result;
        }

        /// <summary>
        /// When soft deletes apply, the condition is wrapped in parentheses before the filter is
        /// added, so "a.id=b.aid OR b.x=1" with alias "b" becomes "(a.id=b.aid OR b.x=1) AND
        /// b.deleted=0" and the OR cannot bypass it; with no alias the filter is qualified by the
        /// table name.
        /// </summary>
        public MySQLBaseQuery<T> InnerJoin<J>(string condition, string alias = "", bool excludeDeleteds = true)
        {
            string _alias = alias == "" ? Helper.GetTableName(typeof(J)) : alias;
            Joins.Add(new Tuple<string, string, JoinType>(Helper.GetTableName(typeof(J)) + " " + alias, excludeDeleteds && CommonServices.ExistsColumnDeleted ? "(" + condition + ") AND " + _alias + ".deleted=0" : condition, JoinType.InnerJoin));

            HaveChanges = true;
            return this;
        }

        public MySQLBaseQuery<T> InnerJoinTableName(string tableName, string condition, string alias = "", bool excludeDeleteds = true)
        {
            string _alias = alias == "" ? tableName : alias;
            Joins.Add(new Tuple<string, string, JoinType>(tableName + " " + alias, excludeDeleteds && CommonServices.ExistsColumnDeleted ? "(" + condition + ") AND " + _alias + ".deleted=0" : condition, JoinType.InnerJoin));

            HaveChanges = true;
            return this;
        }

        /// <summary>
        /// The dynamic joins add the deleted=0 filter unconditionally, without checking
        /// CommonServices.ExistsColumnDeleted, and qualify it with tableName.
        /// </summary>
        public MySQLBaseQuery<T> InnerJoinDynamic(string tableName, string condition)
        {
            Joins.Add(new Tuple<string, string, JoinType>(tableName, "(" + condition + ") AND " + tableName + ".deleted=0", JoinType.InnerJoin));
            HaveChanges = true;
            return this;
        }
        public MySQLBaseQuery<T> LeftJoinDynamic(string tableName, string condition)
        {
            Joins.Add(new Tuple<string, string, JoinType>(tableName, "(" + condition + ") AND " + tableName + ".deleted=0", JoinType.LeftJoin));
            HaveChanges = true;
            return this;
        }
        public MySQLBaseQuery<T> FullJoinDynamic(string tableName, string condition)
        {
            Joins.Add(new Tuple<string, string, JoinType>(tableName, "(" + condition + ") AND " + tableName + ".deleted=0", JoinType.FullJoin));
            HaveChanges = true;
            return this;
        }



        /// <summary>
        /// COUNT(*) OVER () is evaluated before LIMIT, so Total__RN on every row holds the full row
        /// count, not the page size. page is 1-based: rowsPerPage 20 and page 3 give Limit 40,20,
        /// rows 41 to 60; rowsPerPage 0 drops the Limit and returns all rows.
        /// </summary>
        public override Page<J> Page<J>(int rowsPerPage, int page)
        {
            string sql = "";
            _Page = page;

            if (rowsPerPage == 0)
            {
                sql = String.Format(@" SELECT *, COUNT(*) OVER () AS Total__RN FROM  
                                     ( {0}
                                     ) as {1}
                                     {2}",
                                     GetQuery(false, true, false),
                                     DB.GetNewSequencialName(),
                                     this.GetOrderrBys());
            }
            else
            {
                sql = String.Format(@" SELECT *, COUNT(*) OVER () AS Total__RN FROM  
                                     ( {0}
                                     ) as {1}
                                     {2} Limit {3},{4}",
                                     GetQuery(false, true, false),
                                     DB.GetNewSequencialName(),
                                     this.GetOrderrBys(),
                                     (_Page - 1) * rowsPerPage, rowsPerPage);
            }

            // Pre-query text is prepended so it goes out in the same command text as the paged
            // SELECT.
            sql = GetPreQueriesText() + " " + sql;
            return new Page<J>(DB.ReadComTotal<J>(sql, ParameterList, true, -1));
        }

        /// <summary>
        /// Same paging as Page&lt;J&gt; but for T, with a different third GetQuery argument and no
        /// pre-query text.
        /// </summary>
        public override Page<T> Page(int rowsPerPage, int page)
        {
            string sql = "";
            _Page = page;

            if (rowsPerPage == 0)
            {
                sql = String.Format(@" SELECT *, COUNT(*) OVER () AS Total__RN FROM  
                                     ( {0}
                                     ) as {1}
                                     {2}",
                                         GetQuery(false, true, true),
                                         DB.GetNewSequencialName(),
                                         this.GetOrderrBys());
            }
            else
            {
                sql = String.Format(@" SELECT *, COUNT(*) OVER () AS Total__RN FROM  
                                     ( {0}
                                     ) as {1}
                                     {2} Limit {3},{4}",
                                     GetQuery(false, true, true),
                                     DB.GetNewSequencialName(),
                                     this.GetOrderrBys(),
                                     (_Page - 1) * rowsPerPage, rowsPerPage);
            }
            return new Page<T>(DB.ReadComTotal<T>(sql, ParameterList, true, -1));
        }
    }
}
