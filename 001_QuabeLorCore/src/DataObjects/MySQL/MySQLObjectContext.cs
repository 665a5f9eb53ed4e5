/*
 * Adapts the generic object context to MySQL. It supplies the MySQL client factory, the MySQL
 * names of the current-date and last-insert-id functions, and reads of the server clock. It hands
 * out MySQLQuery builders for mapped tables and MySQLFinalQuery wrappers for existing queries. The
 * Query overloads here hide the base ones with new, so calls made through a base-typed reference
 * reach the base versions instead.
 */
using System;
using System.Data.Common;
using QuabeLor.Core.Validation;
using MySql.Data.MySqlClient;

namespace QuabeLor.Core.DataObjects.MySQL
{
    public abstract class MySQLObjectContext : GenericObjectContext
    {


        public MySQLObjectContext(string connectionString, ILogger logger,
            Func<DbConnection> connectionCreator = null,
            Func<DbCommand> commandCreator = null)
            : base(connectionString, logger, connectionCreator, commandCreator, MySqlClientFactory.Instance)
        {
            // Row limits go at the end of the statement, where MySQL expects its LIMIT clause.
            TopLocation = TopLocation.AtTheEnd;



        }
        public new MySQLFinalQuery<T> Query<T>(string query, string alias = "") where T : class, new()
        {
            return new MySQLFinalQuery<T>(this, query, alias);
        }

        public override string GetDateFunction { get { return "now"; } }
        public override string GetLastID { get { return "LAST_INSERT_ID"; } }

        public MySQLFinalQuery<T> Query<T>(MySQLBaseQuery<T> query, string alias = "") where T : class, new()
        {
            var qr = new MySQLFinalQuery<T>(this, query.GetQuery(false, false, true), alias);
            qr.CopyParameters(query.GetParameters());
            // The outer query selects every column of the wrapped result through its alias, e.g.
            // "MQ.*" when no alias is given.
            qr.AddColumns(qr.Alias + ".*");
            return qr;
        }



        public override IQueryBase<T> CreateQuery<T>(GenericObjectContext oc, string alias = null)
        {
            return new MySQLQuery<T>(this, alias: alias);
        }

        public override IQueryBase<T> CreateQuery<T>(IQueryBase<T> oc, string alias)
        {

            var fq = new MySQLFinalQuery<T>(this, oc, alias);
            // The inner builder's pre-query text is carried over; the Query overload taking
            // MySQLBaseQuery copies only the query text and parameters.
            fq.PreQuery(oc.GetPreQuery());
            return fq;
        }

        new public MySQLQuery<T> Query<T>(string alias = null) where T : class, IValidable, new()
        {
            // A blank or whitespace alias is passed on as the default, so the builder prefixes its
            // columns with the table name.
            if (string.IsNullOrWhiteSpace(alias))
            {
                return CreateQuery<T>(this) as MySQLQuery<T>;
            }
            return CreateQuery<T>(this, alias) as MySQLQuery<T>;
        }

        public override DateTime Now
        {
            get
            {
                // Each read runs a query on the server, so the value follows the database clock
                // and costs a round trip.
                return DB.ExecuteScalar<DateTime>("SELECT NOW()");
            }
        }

        public override DateTime NowUtc
        {
            get { return DB.ExecuteScalar<DateTime>("SELECT UTC_TIMESTAMP()"); }
        }
    }
}
