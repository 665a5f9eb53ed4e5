/*
 * Turns SQL text plus a loosely typed parameter object into ADO.NET commands and runs them through
 * a provider factory, returning scalars, affected-row counts, readers or filled DataSets. Each
 * Execute or Get call goes through CreateCommand, which calls GetParamters to pick one of four
 * parameter shapes, then GetDbType and ConvertIfNeeded to type and convert each value. Calls that
 * take no connection open their own and dispose it afterwards; calls that take one leave it to the
 * caller. Work is serialized on the shared Key lock, and the mutable ConnectionString applies to
 * every connection created afterwards. Failures go to DatabaseErro, are logged, and are rethrown,
 * except in GetDataSet.
 */
using QuabeLor.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Transactions;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace QuabeLor.Core.DataObjects
{
    public class Database : IDisposable
    {
        /// <summary>
        /// Factory used for connections when no ConnectionCreator is set, and for every parameter
        /// built here.
        /// </summary>
        DbProviderFactory Provider;

        /// <summary>
        /// Invocado quando ocorre uma exceção no controle do banco de dados
        /// </summary>
        public Action<Exception> DatabaseErro { get; set; }

        /// <summary>
        /// Connection string usada
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Muda o database atual
        /// </summary>
        /// <param name="database"></param>
        public void ChangeDataBase(string database)
        {
            // Blank names are ignored so the current catalog stays in effect.
            if (string.IsNullOrWhiteSpace(database)) return;
            // The string is parsed and rebuilt so only Initial Catalog changes. Connections
            // already created keep their old string; only those made by later GetDBConnection
            // calls see the new database.
            SqlConnectionStringBuilder builder
                = new SqlConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            builder.InitialCatalog = database;
            ConnectionString = builder.ConnectionString;
        }

        /// <summary>
        /// Retorna o nome do Banco de Dados
        /// </summary>
        public string DatabaseName
        {
            get
            {
                // Parsed fresh on each read, so it follows ChangeDataBase; with no catalog in the
                // string the builder yields an empty string.
                SqlConnectionStringBuilder builder
                         = new SqlConnectionStringBuilder();
                builder.ConnectionString = ConnectionString;
                return builder.InitialCatalog;
            }
        }

        /// <summary>
        /// Logger
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Lets related data classes build parameters of the same provider type as this instance.
        /// </summary>
        protected internal DbParameter CreateParameter()
        {
            return Provider.CreateParameter();
        }

        void LogDebug(string msg)
        {
            if (Logger != null) Logger.LogDebug(msg);
        }

        void LogError(string error)
        {
            if (Logger != null) Logger.LogError(error);
        }

        /// <summary>
        /// Optional override for making connections; when set, GetDBConnection uses it instead of
        /// Provider.
        /// </summary>
        public Func<DbConnection> ConnectionCreator { get; private set; }
        public Database(string connectionString, DbProviderFactory provider, ILogger logger, Func<DbConnection> connectionCreator = null)
        {
            try
            {
                // Only assignments happen here; the catch still reports through DatabaseErro,
                // although it cannot be set before the object exists.
                ConnectionCreator = connectionCreator;
                Logger = logger;
                ConnectionString = connectionString;
                Provider = provider;
            }
            catch (Exception ex)
            {
                SendError(ex);
                LogError(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Shared lock for command work on this instance. Monitor locks are reentrant, so a public
        /// method that holds it can call another that locks it again on the same thread without
        /// deadlock.
        /// </summary>
        object Key = new object();

      
        /// <summary>
        /// Returns an unopened connection carrying the current ConnectionString; the caller owns it
        /// and must dispose it.
        /// </summary>
        public DbConnection GetDBConnection()
        {
            DbConnection conn = null;
            if (this.ConnectionCreator != null)
                conn = ConnectionCreator();
            else
                conn = Provider.CreateConnection();

            conn.ConnectionString = ConnectionString;
            return conn;
        }

        /// <summary>
        /// An exception from Open leaves the new connection undisposed, because no using covers it
        /// yet.
        /// </summary>
        public DbConnection OpenDBConnection()
        {
            var conn = GetDBConnection();
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Takes the lock, opens a fresh connection for the one query, and disposes it on return.
        /// </summary>
        public T ExecuteScalarSingleConnection<T>(string Query, object parameters = null)
        {
            lock (Key)
            {
                using (var conn = OpenDBConnection())
                    return ExecuteScalar<T>(conn, Query, parameters);
            }
        }

        /// <summary>
        /// Same lock-then-open pattern as ExecuteScalarSingleConnection, returning the provider's
        /// affected-row count.
        /// </summary>
        public int ExecuteNonQuerySingleConnection(string Query, object parameters, bool recompile = true)
        {
            lock (Key)
            {
                using (var conn = OpenDBConnection())
                {
                    return ExecuteNonQuery(conn, Query, parameters, recompile);
                }
            }

        }

        /// <summary>
        /// Opens and disposes a connection around the reader overload below; the reader and
        /// connection exist only while toExecute runs.
        /// </summary>
        public void ExecuteOnReader(Action<DbDataReader> toExecute,
            string query,
            object parameters,
            bool option = true,
            int commandTimeout = -1)
        {
            // Errors are reported and logged, then rethrown, so the caller can tell a failure from
            // an empty read.
            try
            {
                lock (Key)
                {
                    using (var conn = OpenDBConnection())
                    {
                        ExecuteOnReader(conn, toExecute, query, parameters, option, commandTimeout);
                    }
                }
            }
            catch (Exception eX)
            {
                SendError(eX);
                Debug.WriteLine("Connection Error");
                LogError(eX.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs the query on the caller's connection, which must already be open. The reader is
        /// disposed right after toExecute returns, so the callback must copy out anything it needs.
        /// </summary>
        public void ExecuteOnReader(DbConnection conn, Action<DbDataReader> toExecute,
            string query,
            object parameters,
            bool option = true,
            int commandTimeout = -1)
        {
            try
            {
                lock (Key)
                {
                    using (var command = this.CreateCommand(conn, query, parameters, option, commandTimeout))
                    {
                        LogDebug("ExecuteReader Start:" + GetDebug(command));
                        // A null callback still executes the query, so this also works for
                        // statements run only for their side effects.
                        using (var reader = command.ExecuteReader())
                        {
                            if (toExecute != null)
                                toExecute(reader);

                        }
                        LogDebug("ExecuteReader End");
                    }
                }
            }
            catch (Exception eX)
            {
                SendError(eX);
                Debug.WriteLine("Connection Error");
                LogError(eX.ToString());
                throw;
            }
        }


        /// <summary>
        /// Returns the first result table, or null when the query gave none. GetDataSet swallows
        /// errors, so a failed query also ends in null here.
        /// </summary>
        public DataTable GetDataTable(
            string query,
            object parameters,
            bool option = true,
            int commandTimeout = -1)
        {
            var ds = GetDataSet(query, parameters, option, commandTimeout);
            if (ds.Tables.Count == 0) return null;
            return ds.Tables[0];
        }

        /// <summary>
        /// Executa a query e retorna um dataset
        /// </summary>
        /// <param name="query">Query</param>
        /// <param name="parameters">parametros</param>
        /// <param name="option">opcional</param>
        /// <param name="commandTimeout">timeout do comando sql</param>
        /// <returns>DataSet com as tabelas resultantes</returns>
        public DataSet GetDataSet(string query,
            object parameters,
            bool option = true,
            int commandTimeout = -1)
        {
            // Created before the try so a failure still returns an object, possibly with no
            // tables.
            var ds = new DataSet();
            try
            {
                lock (Key)
                {

                    using (var conn = OpenDBConnection())
                    {
                        using (var command = this.CreateCommand(conn, query, parameters, option, commandTimeout))
                        {
                            LogDebug("GetDataTable Start:" + GetDebug(command));
                            // The adapter factory is taken from the live connection, not from
                            // Provider, so it matches whatever ConnectionCreator produced.
                            using (var da = DbProviderFactories.GetFactory(conn).CreateDataAdapter())
                            {
                                da.SelectCommand = command;
                                da.Fill(ds);
                            }
                            LogDebug("GetDataTable End");
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                // Unlike the other execute methods, nothing is rethrown here; the caller gets the
                // DataSet as filled so far.
                SendError(eX);
                Debug.WriteLine("Connection Error");
                LogError(eX.ToString());
            }
            return ds;
        }

        /// <summary>
        /// Builds the debug log text: the command text, then one "name=value" line per parameter,
        /// with "null" for a null value. Parameter values therefore reach the debug log.
        /// </summary>
        private string GetDebug(DbCommand command)
        {
            string result = command.CommandText + "\r\n";
            Enumerable.Range(0, command.Parameters.Count).ToList().ForEach(j =>
            {
                DbParameter sqlp = command.Parameters[j];
                result += sqlp.ParameterName + "=" + (sqlp.Value == null ? "null" : sqlp.Value.ToString()) + "\r\n";
            });
            return result;
        }

        /// <summary>
        /// Executa uma expressão e retorna o escalar da query
        /// </summary>
        /// <typeparam name="T">Tipo de resultado desejado</typeparam>
        /// <param name="Query">Query</param>
        /// <param name="parameters">parametros da query. propriedades devem coincidir com parametros</param>
        /// <returns></returns>
        public T ExecuteScalar<T>(string Query, object parameters = null)
        {
            lock (Key)
            {
                using (var conn = OpenDBConnection())
                    return ExecuteScalar<T>(conn, Query, parameters);
            }

        }

        /// <summary>
        /// Works on a connection the caller opened and disposes; it takes no lock itself, so both
        /// public callers lock first.
        /// </summary>
        private T ExecuteScalar<T>(DbConnection conn, string Query, object parameters = null)
        {
            try
            {
                using (var command = CreateCommand(conn, Query, parameters, true))
                {
                    LogDebug("ExecuteScalar Start:" + GetDebug(command));
                    var result = command.ExecuteScalar();
                    LogDebug("ExecuteScalar End");

                    // Nullable targets are unwrapped so Convert.ChangeType receives a concrete
                    // type. For T = int? and a long 5 from the server, t becomes int, 5 is
                    // converted, and the boxed int unboxes to int?.
                    var t = typeof(T);
                    t = Nullable.GetUnderlyingType(t) ?? t;
                    // DBNull or no row gives default(T): null for nullable or reference types, 0
                    // or DateTime.MinValue for value types.
                    if (result == DBNull.Value || result == null)
                        return default(T);
                    return (T)Convert.ChangeType(result, t);

                }
            }
            catch (Exception ex)
            {
                SendError(ex);
                LogError(ex.ToString());
                throw;
            }

        }

        /// <summary>
        /// Executa uma expressão e retorna o numero de linhas afetadas
        /// </summary>
        /// <param name="Query">Query</param>
        /// <param name="parameters">parametros da query. propriedades devem coincidir com parametros</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string Query, object parameters, bool recompile = true)
        {
            // Unlike ExecuteNonQuerySingleConnection, no lock is taken around opening; the
            // overload below locks only while the command runs.
            using (var conn = OpenDBConnection())
                return ExecuteNonQuery(conn, Query, parameters, recompile);
        }

        /// <summary>
        /// The caller owns conn, which must be open. commandTimeout is in seconds, and -1 keeps the
        /// provider default.
        /// </summary>
        public int ExecuteNonQuery(
            DbConnection conn,
            string Query,
            object parameters,
            bool recompile = true,
            int commandTimeout = -1)
        {
            try
            {
                lock (Key)
                {
                    using (var command = CreateCommand(conn, Query, parameters, recompile, commandTimeout))
                    {
                        LogDebug("ExecuteNonQuery Start:" + GetDebug(command));
                        int result = command.ExecuteNonQuery();
                        LogDebug("ExecuteNonQuery End");

                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                SendError(ex);
                LogError(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Optional override for making commands; when set, CreateCommand uses it instead of
        /// conn.CreateCommand().
        /// </summary>
        public Func<DbCommand> CommandCreator { get; set; }

        public DbCommand CreateCommand(DbConnection conn,
            string Query,
            object parameters,
            bool recompile = true,
            int commandTimeout = -1)
        {
            try
            {
                // A command from CommandCreator has no connection of its own, hence the assignment
                // below.
                DbCommand command = CommandCreator == null ? conn.CreateCommand() : CommandCreator();
                if (commandTimeout != -1) command.CommandTimeout = commandTimeout;
                command.Connection = conn;
                // Positional arrays are addressed as @p0, @p1…: every "@" in the text becomes
                // "@p", e.g. "where id=@0" becomes "where id=@p0". A DbParameter[] is itself
                // IEnumerable<DbParameter>, so it keeps its text unchanged.
                if (parameters != null && !(parameters is IEnumerable<DbParameter>) && parameters.GetType().IsArray)
                    command.CommandText = Query.Replace("@", "@p");
                else
                    command.CommandText = Query;
                // The original Query, not the rewritten text, is passed so array handling can read
                // the numeric indexes.
                if (parameters != null) command.Parameters.AddRange(GetParamters(parameters, Query));
                command.Connection = conn;
                return command;
            }
            catch (Exception ex)
            {
                SendError(ex);
                Logger.LogError(ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// A handler that throws is logged and swallowed, so the original exception still reaches
        /// the catch that called this and is rethrown there.
        /// </summary>
        private void SendError(Exception ex)
        {
            try
            {
                if (DatabaseErro != null) DatabaseErro(ex);
            }
            catch (Exception errInTry)
            {
                LogError("SendError:" + errInTry.ToString());
            }
        }

        /// <summary>
        /// Order of checks matters: ready-made DbParameters are passed through, then
        /// name/ParameterValue pairs, then arrays, and any other object is read property by
        /// property. A null input gives an empty array.
        /// </summary>
        public DbParameter[] GetParamters(object pars, string query)
        {
            lock (Key)
            {
                if (pars == null)
                    return new List<DbParameter>().ToArray();

                if (pars is IEnumerable<DbParameter>)
                    return (pars as IEnumerable<DbParameter>).ToArray();

                var kvs = pars as IEnumerable<KeyValuePair<string, ParameterValue>>;
                if (kvs != null)
                    return GetKeyValueParameters(kvs);

                if (pars.GetType().IsArray)
                    return GetArrayParameters(((Array)pars).Cast<object>().ToArray(), query);
                return GetDynamicParameters(pars);
            }
        }

        /// <summary>
        /// Each pair supplies its own declared Type, so the DbType does not depend on the runtime
        /// value, which may be null. Names are lowercased.
        /// </summary>
        private DbParameter[] GetKeyValueParameters(IEnumerable<KeyValuePair<string, ParameterValue>> pars)
        {
            return pars.Select(p =>
            {
                var param = Provider.CreateParameter();
                param.DbType = GetDbType(p.Value.Type);
                param.ParameterName = p.Key.ToLower();
                param.Value = ConvertIfNeeded(p.Value.Type, p.Value.Value);
                return param;
            }).ToArray();
        }

        /// <summary>
        /// Null becomes DBNull; an enum becomes its underlying integer; an IEntity becomes its ID;
        /// an Image becomes a byte array of the IOUtils.CopyImage result. Other values pass through
        /// unchanged.
        /// </summary>
        private object ConvertIfNeeded(Type type, object p)
        {
            if (p == null) return DBNull.Value;
            if (type.IsEnum)
                return Convert.ChangeType(p, Enum.GetUnderlyingType(type));
            if (type.GetInterface("IEntity") != null)
                return (p as IEntity).ID;

            if (p is System.Drawing.Image)
            {
                return (byte[])new System.Drawing.ImageConverter().ConvertTo(IOUtils.CopyImage(p as System.Drawing.Image), typeof(byte[]));
            }

            return p;
        }

        private DbParameter[] GetArrayParameters(object[] p, string query)
        {
            var paramsname = Helper.ParameterNames(query)
                .Select(j => int.Parse(j.Substring(1)));

            return paramsname
               .Select(x =>
               {
                   var param = Provider.CreateParameter();
                   // The type is read from the element itself; a null element keeps the
                   // provider's default type and is sent as DBNull.
                   if (p[x] != null) param.DbType = GetDbType(p[x].GetType());
                   param.ParameterName = "p" + x;
                   param.Value = p[x] == null ? DBNull.Value : ConvertIfNeeded(p[x].GetType(), p[x]);
                   return param;
               }).ToArray();

        }
        /// <summary>
        /// Builds parameters from the given properties of item only, using plain reflection reads.
        /// </summary>
        public DbParameter[] GetDynamicParametersByProperties(List<PropertyInfo> props, object item)
        {
            return GetDynamicParameters(props.ToArray(), p => p.GetValue(item));
        }
        /// <summary>
        /// Property list and getter come from ReflectionCache for the runtime type of pars.
        /// </summary>
        private DbParameter[] GetDynamicParameters(object pars)
        {
            var typeInfo = ReflectionCache.Get(pars.GetType());

            return GetDynamicParameters(typeInfo.Properties, p => typeInfo.Get(pars, p.Name));
        }

        /// <summary>
        /// Properties whose type GetDbTypeInternal cannot map are skipped silently, so GetDbType
        /// below never throws for them.
        /// </summary>
        private DbParameter[] GetDynamicParameters(PropertyInfo[] properties, Func<PropertyInfo, object> getPropertyValueFunc)
        {
            return properties.Where(j => GetDbTypeInternal(j.PropertyType) != null)
                .Select(p =>
                {
                    var param = Provider.CreateParameter();
                    // Only SqlClient parameters get SqlDbType.Time for TimeSpan; other providers
                    // take DbType.Time from the map.
                    if (param is SqlParameter &&
                        (p.PropertyType == typeof(TimeSpan) ||
                        p.PropertyType == typeof(TimeSpan?))
                        )
                        (param as SqlParameter).SqlDbType = SqlDbType.Time;
                    else
                        param.DbType = GetDbType(p.PropertyType);

                    // The name comes from ColumnAttribute.GetName and is lowercased, as in the
                    // key/value path.
                    param.ParameterName = ColumnAttribute.GetName(p).ToLower();
                    param.Value = ConvertIfNeeded(p.PropertyType, getPropertyValueFunc == null ? null : getPropertyValueFunc(p));
                    return param;

                }).ToArray();
        }

        /// <summary>
        /// Strict form of the map: an unmapped type throws with its name instead of returning null.
        /// </summary>
        private DbType GetDbType(Type type)
        {
            var result = GetDbTypeInternal(type);
            if (result == null)
                throw new Exception("Type not mapped:" + type.Name);

            return result.Value;
        }

        /// <summary>
        /// Nullable&lt;T&gt; is unwrapped recursively, so int? maps like int.
        /// </summary>
        private static DbType? GetDbTypeInternal(Type type)
        {
            var uderType = Nullable.GetUnderlyingType(type);
            if (uderType != null)
                return GetDbTypeInternal(uderType);

            if (type == typeof(Int64)) return DbType.Int64;
            if (type == typeof(decimal)) return DbType.Decimal;
            if (type == typeof(String)) return DbType.String;
            if (type == typeof(Char[])) return DbType.String;
            if (type == typeof(TimeSpan)) return DbType.Time;
            if (type == typeof(DateTime)) return DbType.DateTime;
            if (type == typeof(byte[])) return DbType.Binary;
            if (type == typeof(Boolean)) return DbType.Boolean;
            if (type == typeof(Int16)) return DbType.Int16;
            // Enums map to Int16, while ConvertIfNeeded sends their underlying value, which is
            // Int32 unless the enum declares otherwise.
            if (type.IsEnum) return DbType.Int16;
            if (type == typeof(DateTimeOffset)) return DbType.DateTimeOffset;
            if (type == typeof(double)) return DbType.Double;
            // Any type implementing IEntity is sent as Int32, matching ConvertIfNeeded, which
            // sends its ID.
            if (type.GetInterface("IEntity") != null) return DbType.Int32;
            if (type == typeof(Int32)) return DbType.Int32;
            if (type == typeof(float)) return DbType.Single;
            if (type == typeof(byte[])) return DbType.Binary;
            if (type == typeof(Byte)) return DbType.Byte;
            if (type == typeof(Guid)) return DbType.Guid;
            if (type == typeof(sbyte)) return DbType.SByte;
            if (type.IsSubclassOf(typeof(System.Drawing.Image)) || type == typeof(System.Drawing.Image))
                return DbType.Binary;

            return null;
        }
        /// <summary>
        /// Public form of the map, true when a type can be bound as a parameter.
        /// </summary>
        public static bool IsDBType(Type type)
        {
            return GetDbTypeInternal(type) != null;

        }

        public void Dispose()
        {

        }

        public TransactionScope GetTransationScope()
        {
            // Joins an ambient transaction or starts one at ReadUncommitted; callers must call
            // Complete before disposing, or the work rolls back.
            return new TransactionScope(TransactionScopeOption.Required,
                new System.Transactions.TransactionOptions() { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted });
        }

        public TransactionScope GetTransationScopeSupress()
        {
            // Suppress runs the enclosed work outside any ambient transaction.
            return new TransactionScope(TransactionScopeOption.Suppress,
                new System.Transactions.TransactionOptions() { Timeout = TimeSpan.FromMinutes(1) });
        }
        public TransactionScope GetTransationScopeRequiresNew()
        {
            // Always starts an independent transaction with default options, even inside another
            // scope.
            return new TransactionScope(TransactionScopeOption.RequiresNew);
        }
        /// <summary>
        /// Returns the database server's clock, not the local machine's, on a connection opened and
        /// disposed for this call.
        /// </summary>
        public DateTime GetDate()
        {
            return this.ExecuteScalar<DateTime>("select getdate()");
        }

        /// <summary>
        /// Same as GetDate but returns the server's UTC time.
        /// </summary>
        public DateTime GetDateUtc()
        {
            return this.ExecuteScalar<DateTime>("select getutcdate()");
        }
    }
}
