using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Builds the INSERT, UPDATE and DELETE statements of one entity type from its mapped
    /// properties. Parameters are named as Database names them: the entity's own values
    /// (ObjectAdapter.ReadObject) by property name, other objects' properties by column name.
    /// The key is left out of an INSERT unless the type is InsertKey or NoAutoID; the audit
    /// columns USR, PC and UPD, when the entity has them, take the user and the PC (parameters
    /// @AuditUSR and @AuditPC) and the date function.
    /// </summary>
    public class SqlQueryBuilder
    {
        private readonly PropertyInfo[] Properties;
        private readonly PropertyInfo KeyProperty;
        private readonly string TableName;
        private readonly bool InsertKey;

        public string KeyColumnName { get; private set; }

        public SqlQueryBuilder(PropertyInfo[] properties)
        {
            Properties = properties;
            KeyProperty = properties.First(Key.Exists);
            KeyColumnName = ColumnAttribute.GetName(KeyProperty);
            var type = KeyProperty.ReflectedType;
            TableName = Helper.GetTableName(type);
            InsertKey = InsertKeyAttribute.Exists(type) || NoAutoIDAttribute.Exists(type);
        }

        /// <summary>
        /// DELETE by key, parameter @ID.
        /// </summary>
        public string Delete
        {
            get { return "DELETE FROM " + TableName + " WHERE " + KeyColumnName + "=@ID"; }
        }

        #region audit columns

        private bool HasColumn(string name)
        {
            return Properties.Any(p => string.Equals(ColumnAttribute.GetName(p), name, StringComparison.OrdinalIgnoreCase));
        }

        private string ColumnOf(string name)
        {
            return ColumnAttribute.GetName(Properties.First(p => string.Equals(ColumnAttribute.GetName(p), name, StringComparison.OrdinalIgnoreCase)));
        }

        private static bool IsAudit(string column)
        {
            return string.Equals(column, "USR", StringComparison.OrdinalIgnoreCase)
                || string.Equals(column, "PC", StringComparison.OrdinalIgnoreCase)
                || string.Equals(column, "UPD", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The audit columns the entity has, with their values: UPD always takes the date
        /// function; USR and PC the parameters @AuditUSR and @AuditPC when usr and pc are given.
        /// </summary>
        private List<KeyValuePair<string, string>> AuditValues(string dateFunction, long? usr, long? pc)
        {
            var list = new List<KeyValuePair<string, string>>();
            if (usr.HasValue && HasColumn("USR")) list.Add(new KeyValuePair<string, string>(ColumnOf("USR"), "@AuditUSR"));
            if (pc.HasValue && HasColumn("PC")) list.Add(new KeyValuePair<string, string>(ColumnOf("PC"), "@AuditPC"));
            if (HasColumn("UPD")) list.Add(new KeyValuePair<string, string>(ColumnOf("UPD"), dateFunction + "()"));
            return list;
        }

        #endregion

        #region columns

        /// <summary>
        /// The entity's own columns but the excluded ones, each with its parameter (the property
        /// name).
        /// </summary>
        private List<KeyValuePair<string, string>> EntityColumns(bool withKey, params string[] excluded)
        {
            return Properties
                .Where(p => withKey || p != KeyProperty)
                .Select(p => new KeyValuePair<string, string>(ColumnAttribute.GetName(p), "@" + p.Name))
                .Where(c => !excluded.Any(e => string.Equals(e, c.Key, StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>
        /// The columns of other properties (a view model, an anonymous object), each with its
        /// parameter (the column name). With onlyExisting, only those the entity maps; the key and
        /// the audit columns are left to the caller.
        /// </summary>
        private List<KeyValuePair<string, string>> OtherColumns(IEnumerable<PropertyInfo> properties, bool onlyExisting)
        {
            return properties
                .Where(p => Database.IsDBType(p.PropertyType) && !NotMapped.Exists(p) && p.CanRead)
                .Select(p => ColumnAttribute.GetName(p))
                .Where(c => !onlyExisting || HasColumn(c))
                .Where(c => !string.Equals(c, KeyColumnName, StringComparison.OrdinalIgnoreCase) && !IsAudit(c))
                .Select(c => new KeyValuePair<string, string>(HasColumn(c) ? ColumnOf(c) : c, "@" + c))
                .ToList();
        }

        private static IEnumerable<KeyValuePair<string, string>> Distinct(IEnumerable<KeyValuePair<string, string>> columns)
        {
            return columns.GroupBy(c => c.Key.ToLower()).Select(g => g.Last());
        }

        #endregion

        #region statements

        private string Insert(IEnumerable<KeyValuePair<string, string>> columns, string lastId)
        {
            var cols = Distinct(columns).ToList();
            string sql = "INSERT INTO " + TableName + " (" + string.Join(", ", cols.Select(c => c.Key)) + ") VALUES (" + string.Join(", ", cols.Select(c => c.Value)) + ")";
            // An inserted key is returned as given; otherwise the database's new identity.
            var key = cols.FirstOrDefault(c => string.Equals(c.Key, KeyColumnName, StringComparison.OrdinalIgnoreCase));
            return sql + "; SELECT " + (key.Key != null ? key.Value : lastId + "()");
        }

        private string Update(IEnumerable<KeyValuePair<string, string>> columns, string where)
        {
            return "UPDATE " + TableName + " SET " + string.Join(", ", Distinct(columns).Select(c => c.Key + "=" + c.Value)) + " WHERE " + where;
        }

        private string WhereKey
        {
            get { return KeyColumnName + "=@" + KeyProperty.Name; }
        }

        /// <summary>
        /// INSERT of every mapped property (ObjectAdapter.ReadObject); UPD takes the date.
        /// </summary>
        public string GetInsert(string dateFunction, string lastId)
        {
            return Insert(EntityColumns(InsertKey, "UPD").Concat(AuditValues(dateFunction, null, null)), lastId);
        }

        /// <summary>
        /// INSERT of the given properties of another object (a view model); with onlyExisting only
        /// those the entity maps.
        /// </summary>
        public string GetInsert(PropertyInfo[] properties, string filter, string dateFunction, string lastId, long usr, long pc, bool onlyExisting)
        {
            var cols = OtherColumns(properties, onlyExisting);
            if (InsertKey)
                cols.Insert(0, new KeyValuePair<string, string>(KeyColumnName, "@" + KeyColumnName));
            return Insert(cols.Concat(AuditValues(dateFunction, usr, pc)), lastId);
        }

        /// <summary>
        /// UPDATE of every mapped property by key (ObjectAdapter.ReadObject), with the user and PC.
        /// </summary>
        public string GetUpdate(long usr, long pc, string dateFunction)
        {
            return Update(EntityColumns(false, "USR", "PC", "UPD").Concat(AuditValues(dateFunction, usr, pc)), WhereKey);
        }

        /// <summary>
        /// UPDATE of every mapped property by key; USR and PC keep the item's values.
        /// </summary>
        public string GetUpdateByKey(string dateFunction)
        {
            return Update(EntityColumns(false, "UPD").Concat(AuditValues(dateFunction, null, null)), WhereKey);
        }

        /// <summary>
        /// UPDATE of the given properties of another object where filter.
        /// </summary>
        public string GetUpdate(PropertyInfo[] properties, string filter, string dateFunction, long usr, long pc, bool onlyExisting)
        {
            return Update(OtherColumns(properties, onlyExisting).Concat(AuditValues(dateFunction, usr, pc)), filter);
        }

        /// <summary>
        /// UPDATE of the named columns (parameters of the same names) where filter.
        /// </summary>
        public string GetUpdate(string[] columns, string filter, string dateFunction, long usr, long pc, bool onlyExisting)
        {
            var cols = columns
                .Where(c => !onlyExisting || HasColumn(c))
                .Where(c => !string.Equals(c, KeyColumnName, StringComparison.OrdinalIgnoreCase) && !IsAudit(c))
                .Select(c => new KeyValuePair<string, string>(c, "@" + c));
            return Update(cols.Concat(AuditValues(dateFunction, usr, pc)), filter);
        }

        #endregion
    }
}
