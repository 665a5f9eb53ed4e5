using System;
using System.Data;
using System.Linq;
using System.Transactions;


namespace QuabeLor.Core.DataObjects
{
    public class Query<T> : BaseQuery<T> where T : class, new()
    {

        private string source = "";

        public Query(ObjectContext db, bool excludeDeleted = true, string alias = null, bool dataSecurity = true)
            : base(db)
        {
            // The type filter is not used when IgnoreFilters is set.
            string filter = this.IgnoreFilters ? "" : DB.GetFilterForType(typeof(T));

            this.ExcludeDeleteds = excludeDeleted;
            // The columns and the deleted filter name the table by its alias when one is given.
            var tableName = string.IsNullOrWhiteSpace(alias) ? Helper.GetTableName(typeof(T)) : alias;

            // The security filter is joined to deleted=0 only when dataSecurity is on. Without a
            // deleted column, the else branch applies the filter as it stands.
            if (this.ReflectionInfo.Properties.Any(p => p.Name.ToLower() == "deleted") && excludeDeleted && CommonServices.ExistsColumnDeleted) this.Where(tableName + ".deleted=0 " + ((dataSecurity && filter != "") ? " AND " + filter : ""));
            else this.Where(filter == "" ? "" : filter);

            // Only properties accepted by IncludeInSelect are selected, each qualified by the
            // table name (or alias).
            this.Columns(this.ReflectionInfo.Properties.Where(GenericObjectContext.IncludeInSelect).Select(v => tableName + "." + Helper.GetColumnName(v)).ToArray());


            // An alias, when given, is added to the FROM source as "table as alias".
            if (string.IsNullOrWhiteSpace(alias))
                source = Helper.GetTableName(typeof(T));
            else
                source = Helper.GetTableName(typeof(T)) + " as " + alias;
        }


        protected override string Source
        {
            get { return source; }
            set { source = value; }
        }
    }
}
