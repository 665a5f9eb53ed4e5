using QuabeLor.Core.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using NLog;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Classe contexto para utilização do ORM.
    /// </summary>
    public abstract class ObjectContext : GenericObjectContext, IDisposable
    {
        /// <summary>
        /// Every constructor sets AfterSelect, so TOP is written right after SELECT, as SQL Server
        /// expects.
        /// </summary>
        protected internal TopLocation TopLocation { get; set; }

        /// <summary>
        /// Name of the SQL Server function that query builders use for the current date and time.
        /// </summary>
        public override string GetDateFunction
        {
            get { return "getdate"; }
        }


        /// <summary>
        /// SCOPE_IDENTITY returns the identity created in the current scope, so identities inserted
        /// by triggers are not returned.
        /// </summary>
        public override string GetLastID
        {
            get { return "SCOPE_IDENTITY"; }
        }


        /// <summary>
        /// Inicializa uma nova instancia do contexto.
        /// </summary>
        /// <param name="connectionString">A string de conexão a ser utilizada pelo contexto.</param>
        public ObjectContext(string connectionString, ILogger logger)
            : base(connectionString, logger, () => new SqlConnection(connectionString), () => new SqlCommand(), null)
        {
            TopLocation = TopLocation.AfterSelect;
        }


        /// <summary>
        /// Inicializa uma instancia do contexto que irá usar uma nova sessão. Os resultados são imediatos com o banco de dados.
        /// Caso o connectionString seja nulo, passe uma Func que retorne um novo DbConnection. Ex.: ()=>new MySqlConnection(string.Format("Server={0};Database={1};Uid={2};Pwd={3};{4}", server, database, user, password, param))
        /// </summary>
        /// <param name="connectionString">A string de conexão a ser utilizada pelo contexto.  Se passar null, deverá mandar o connectionCreator.</param>     
        /// <param name="connectionCreator">Func para a criação da conexão.</param>
        /// <param name="commandCreator">Func para a criação do comando.</param>
        /// <param name="factory">Factory de provedor do Sql Server.</param>
        public ObjectContext(string connectionString, ILogger logger, Func<DbConnection> connectionCreator = null, Func<DbCommand> commandCreator = null, SqlClientFactory factory = null)
            : base(connectionString, logger, connectionCreator, commandCreator, factory)

        {
            TopLocation = TopLocation.AfterSelect;
        }

        public ObjectContext(string connectionString, ILogger logger, Func<DbConnection> connectionCreator = null)
            : this(connectionString, logger, connectionCreator, null, null)
        {
            TopLocation = TopLocation.AfterSelect;
        }

        /// <summary>
        /// Create a query with given query string.
        /// </summary>
        /// <typeparam name="T">O tipo base da consulta</typeparam>
        /// <param name="query">A string sql da consulta</param>
        /// <param name="alias">O alias que será utilizado na consulta.</param>
        /// <returns>A instancia da consulta já configurada.</returns>
        public FinalQuery<T> Query<T>(string query, string alias = "")
            where T : class, new()
        {
            return new FinalQuery<T>(this, query, alias);
        }


        /// <summary>
        /// Cria uma consulta baseada em outra, usando a requação Sql Server.
        /// </summary>
        /// <typeparam name="T">O tipo base da consulta que está sendo executada.</typeparam>
        /// <param name="query">A consulta que será utilizada como base.</param>
        /// <param name="alias">O alias a ser utilizado na consulta.</param>
        /// <returns></returns>
        public FinalQuery<T> Query<T>(BaseQuery<T> query, string alias = "")
            where T : class, new()
        {
            // The inner query is wrapped in parentheses and used as a derived table. Its
            // parameters are copied because the inner SQL still refers to them by name.
            FinalQuery<T> f = new FinalQuery<T>(this, "(" + query.GetQuery(false, true, true) + ")", alias);
            f.CopyParameters(query.GetParameters());
            // Only the columns of the derived table are selected, qualified by its alias.
            f.AddColumns(f.Alias + ".*");
            return f;
        }

        /// <summary>
        /// Maps a CLR type to a DbType. A null result means the type is not a copyable column, and
        /// bulk copy skips such properties. Nullable types are unwrapped first, so int? maps like
        /// int.
        /// </summary>
        static DbType? GetDbTypeInternal(Type type)
        {
            var t = Nullable.GetUnderlyingType(type);
            if (t != null) return GetDbTypeInternal(t);
            else if (type == typeof(long)) return DbType.Int64;
            else if (type == typeof(decimal)) return DbType.Decimal;
            else if (type == typeof(string)) return DbType.String;
            else if (type == typeof(char[])) return DbType.String;
            else if (type == typeof(DateTime)) return DbType.DateTime;
            else if (type == typeof(byte[])) return DbType.Binary;
            else if (type == typeof(bool)) return DbType.Boolean;
            else if (type == typeof(short)) return DbType.Int16;
            else if (type.IsEnum) return DbType.Int16;
            else if (type == typeof(DateTimeOffset)) return DbType.DateTimeOffset;
            else if (type == typeof(double)) return DbType.Double;
            else if (type == typeof(int)) return DbType.Int32;
            else if (type == typeof(float)) return DbType.Single;
            else if (type == typeof(byte[])) return DbType.Binary;
            else if (type == typeof(TimeSpan)) return DbType.Time;
            else if (type == typeof(byte)) return DbType.Byte;
            else if (type == typeof(Guid)) return DbType.Guid;
            else if (type.IsSubclassOf(typeof(System.Drawing.Image)) || type == typeof(System.Drawing.Image)) return DbType.Binary;

            return null;
        }


        /// <summary>
        /// Converte um objeto em datatap para alimentar o SqlBulkCopy.
        /// </summary>
        /// <typeparam name="T">O tipo do objeto que será convertido.</typeparam>
        /// <param name="data">A lista de dados que serão convertidos</param>
        /// <param name="bcopy">A instancia do SqlBulkCopy.</param>
        /// <returns></returns>
        private DataTable ConvertToDataTable<T>(IList<T> data, SqlBulkCopy bcopy)
        {
            PropertyInfo[] properties = typeof(T).GetProperties();
            DataTable table = new DataTable();
            foreach (PropertyInfo prop in properties)
            {
                // Columns and bulk copy mappings are added in the same pass, so every DataTable
                // column maps to a destination column of the same name.
                if (!GetDbTypeInternal(prop.PropertyType).HasValue) continue;
                if (NotMapped.Exists(prop)) continue;
                // DataTable columns cannot be Nullable<T>, so the underlying type is used. Null
                // values are stored as DBNull in the row loop.
                table.Columns.Add(prop.Name, GetDbTypeInternal(prop.PropertyType) == DbType.Binary ? typeof(byte[]) : (Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType));
                bcopy.ColumnMappings.Add(prop.Name, prop.Name);
            }

            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyInfo prop in properties)
                {
                    // The same two skip rules as the column loop, so a row never gets a value for
                    // a column that was not added.
                    if (!GetDbTypeInternal(prop.PropertyType).HasValue) continue;
                    if (NotMapped.Exists(prop)) continue;
                    object o = prop.GetValue(item, null);
                    row[prop.Name] = o is System.Drawing.Image ? new System.Drawing.ImageConverter().ConvertTo(o, typeof(byte[])) : (o ?? DBNull.Value);
                }
                table.Rows.Add(row);
            }

            return table;
        }


        /// <summary>
        /// Retorna uma lista de colunas de um sql.
        /// </summary>
        /// <param name="query">A query Sql.</param>
        /// <param name="parameters">Os parâmetros a serem utilizados na consulta</param>
        /// <returns></returns>
        public List<QueryColumn> GetColumnsFromQuery(string query, object parameters = null)
        {
            List<QueryColumn> cols = new List<QueryColumn>();
            // FMTONLY ON makes SQL Server return only column metadata, with no rows. It is
            // switched off again at the end so the session is not left in that mode.
            string sql = "SET FMTONLY ON;" + query + ";SET FMTONLY OFF;";
            DB.ExecuteOnReader(reader =>
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    QueryColumn col = new QueryColumn()
                    {
                        Name = reader.GetName(i),
                        Type = reader.GetFieldType(i).Name
                    };
                    cols.Add(col);
                }
            }, sql, parameters, false);
            return cols;
        }


        /// <summary>
        /// Copia os dados de uma lista de objeto para o banco de dados através da utilização do SqlBulkCopy.
        /// Devido ao caráter especial do SqlBulkCopy, a velocidadde de inserção é alta, porém não existem validações de estrutura durante a operação.
        /// </summary>
        /// <typeparam name="T">O tipo dos dados que serão copiados.</typeparam>
        /// <param name="values">A lista de dados que serão copiados.</param>
        public void BulkCopy<T>(List<T> values)
        {
            // SqlBulkCopy built from a connection string opens its own connection, so the copy
            // runs outside any connection or transaction held by this context.
            using (SqlBulkCopy bulk = new SqlBulkCopy(DB.ConnectionCreator().ConnectionString))
            {
                string tableName = Helper.GetTableName(typeof(T));
                bulk.DestinationTableName = tableName;
                // Rows are sent in batches of 1000. For example, 2500 items go as 1000, 1000 and
                // 500.
                bulk.BatchSize = 1000;
                DataTable t = ConvertToDataTable(values, bulk);
                bulk.WriteToServer(t);
            }
        }

        public override IQueryBase<T> CreateQuery<T>(GenericObjectContext oc, string alias = null)
        {
            return new Query<T>(this, true, alias, true);
        }

        /// <summary>
        /// Cria uma instância de consulta filtrando os dados pelo tipo de dado informado.
        /// </summary>
        /// <typeparam name="T">Tipo dos dados que serão utilizados na consulta.</typeparam>
        /// <returns></returns>
        public Query<T> Query<T>()
            where T : class, new()
        {
            return new Query<T>(this, dataSecurity: true);
        }


        public Query<T> Query<T>(bool excludeDeleted = true, bool dataSecurity = true)
            where T : class, new()
        {
            // The deleted filter applies only if the caller asks for it and the deleted column
            // exists globally.
            return new Query<T>(this, excludeDeleted && CommonServices.ExistsColumnDeleted, dataSecurity: dataSecurity);
        }


        /// <summary>
        /// Cria uma instancia de consulta filtrando os dados pelo tipo de dado informado.
        /// </summary>
        /// <param name="tableName">Nome da tabela.</param>
        /// <param name="properties">Propriedades a serem utilizadas na tabela, caso o array esteja nulo o padrão é utilizar o alias "*" ou vazio.</param>
        /// <returns></returns>
        public DynamicQuery Dynamic(string tableName, params string[] properties)
        {
            return new DynamicQuery(this, tableName, properties);
        }



        /// <summary>
        /// Realiza busca de ID e Descrição a partir de uma tabela./
        /// </summary>
        /// <typeparam name="J">Tabela que será utilizada para realização da busca</typeparam>
        /// <param name="filterColumnName">Nome da coluna onde o valor deverá ser filtrado.</param>
        /// <param name="parameterValue">Valor a ser filtrado</param>
        /// <param name="outputColumnName">Nome da coluna que será retornada como descrição, caso não seje informado será utilizado o mesmo nome do campo com o qual a chave será filtrada</param>
        /// <param name="filter">Filtro extra a ser utilizado durante a consulta.</param>
        /// <returns></returns>
        public List<CKeyValue<long, long>> GetKeyValueFilteredByReference<J>(string filterColumnName, long parameterValue, string outputColumnName = "", string filter = "")
            where J : class, new()
        {
            // A reference value of 0 means no reference. It returns an empty list without running
            // a query.
            if (parameterValue == 0) return new List<CKeyValue<long, long>>();
            string keyColumn = AdapterCache.Instance.Get<J>().KeyColumnName;

            // When no output column is given, the filtered column itself is returned as Value.
            if (outputColumnName == "")
                outputColumnName = filterColumnName;

            var query = Query<J>()
                .ColumnFilter(filterColumnName, parameterValue)
                .Columns(keyColumn + " as [Key]", outputColumnName + " as Value");

            if (!string.IsNullOrEmpty(filter)) { query.Where(filter); }

            return query.ToList<CKeyValue<long, long>>();
        }


        /// <summary>
        /// Retorna um único registro a partir do tipo e chave da consulta.
        /// </summary>
        /// <typeparam name="T">Tipo de dado que será utilizado para localizar o dado.</typeparam>
        /// <param name="key">Chave do dado que será localizado.</param>
        /// <returns></returns>
        public T FindByKey<T>(long key)
            where T : class, new()
        {
            // Deleted rows are excluded, but the data security filter is off, so a key lookup
            // ignores the type's filter.
            var q = this.Query<T>(true, false);
            return q.Top(1).Where(q.KeyColumnName + " = @ID").Parameters(new { ID = key }).AsEnumerable().FirstOrDefault();
        }


        /// <summary>
        /// Retorna um único registro a partir do tipo e chave da consulta.
        /// </summary>
        /// <param name="key">Chave do dado que será localizado.</param>
        /// <returns></returns>
        public object FindDynamicByKey(string tableName, long key, string[] oderProperties)
        {
            var q = new DynamicQuery(this, tableName, oderProperties);
            return q.Top(1).Where(q.KeyColumnName + " = @ID").Parameters(new { ID = key }).AsEnumerable().FirstOrDefault();
        }

        /// <summary>
        /// Retorna um único registro a partir do tipo e chave da consulta.
        /// </summary>
        /// <typeparam name="T">Tipo de dado que será utilizado para localizar o dado.</typeparam>
        /// <param name="key">Chave do dado que será localizado.</param>
        /// <returns></returns>
        public T FindByKey<T>(long? key)
            where T : class, new()
        {
            // A null key returns null without querying.
            if (key == null) return null;
            return FindByKey<T>(key.Value);
        }


        /// <summary>
        /// Retorna um lista de dados com base na referência informada.
        /// </summary>
        /// <typeparam name="T">Tipo de dado que será utilizado para localizar o dado.</typeparam>
        /// <param name="referenceColumn">Nome da coluna onde será feita a comparação.</param>
        /// <param name="key">Valor a ser filtrado na consulta.</param>
        /// <returns></returns>
        public IEnumerable<T> FindByReference<T>(string referenceColumn, long key)
            where T : class, new()
        {
            // The column name is also used as the parameter name.
            return Query<T>().ColumnFilter(referenceColumn).Parameters(referenceColumn, key).AsEnumerable();
        }

        public override IQueryBase<T> CreateQuery<T>(IQueryBase<T> oc, string alias)
        {
            var f = new FinalQuery<T>(this, oc, alias);
            f.PreQuery(oc.GetPreQuery());
            return f;
        }
    }
}
