/*
 * Queries a named table into dynamic rows and builds parameterized UPDATE and INSERT statements
 * from a dictionary of column values. DynamicQuery takes its source from the table name and reads
 * through ReadDynamic with the accumulated parameters. The built statements reference one
 * @parameter per dictionary key, so parameters with those names must be bound.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Core.DataObjects
{
    public class DynamicQuery : BaseQuery<dynamic>
    {
        public DynamicQuery(ObjectContext db, string tableName, params string[] properties)
            : base(db)
        {
            source = tableName;
            if (properties != null)
                Columns(properties);
        }

        private string source;

        protected override string Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }

        public override IEnumerable<dynamic> AsEnumerable()
        {
            return DB.ReadDynamic(GetQuery(true, false, true), ParameterList);
        }
    }

    public static class DynamicQueryBuilder
    {
        public static string GetUpdate(string TableName, IDictionary<string, object> model, long usr, long pc)
        {
            // Sets every key from its @parameter and stamps upd, pc and usr; the WHERE clause also
            // needs an @ID parameter. Keys Name and Age with usr 7 and pc 3 give SET
            // Name=@Name,Age=@Age,upd=getdate(),pc=3,usr=7.
            return "UPDATE " + TableName + " SET " + string.Join(",", model.Select(p => p.Key + "=@" + p.Key)) + ",upd=getdate(),pc=" + pc + ",usr=" + usr + " WHERE ID = @ID";
        }

        public static string GetInsert(string TableName, IDictionary<string, object> model, long usr, long pc)
        {
            string inserts = "(" + string.Join(",", model.Select(p => p.Key)) + ", deleted, USR, PC, UPD)";
            string values = "(" + string.Join(",", model.Select(p => "@" + p.Key)) + ", 0," + usr + "," + pc + ",getDate())";
            // Appends deleted = 0 and the audit columns, and SCOPE_IDENTITY in the same batch
            // returns the new row's identity.
            return string.Format("INSERT INTO {0} {1} VALUES {2} ;SELECT  SCOPE_IDENTITY()", TableName, inserts, values);
        }


    }
}
