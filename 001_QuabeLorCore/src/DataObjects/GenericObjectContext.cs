 /*
  * Wraps a Database so that typed objects, dynamic rows, single columns and scalars can be read
  * and written through adapters taken from AdapterCache. Reads run the query through
  * DB.ExecuteOnReader and map each row inside the callback, most of them under one shared lock.
  * Writes build their SQL with the adapter's QueryBuilder, pass in the SQL date function and
  * last-ID text from the derived class, and add the current user and PC ids as audit values.
  * Virtual Before and After hooks run around inserts and updates, and several save methods choose
  * insert when the key is 0 and update otherwise. The constructor increments a shared connection
  * counter and Dispose decrements it, so each context must be disposed once.
  */
 using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Dynamic;
using System.Reflection;
using System.Collections;
using System.Linq.Expressions;
using QuabeLor.Core.Validation;
using System.Transactions;
using System.Linq;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using System.Data;
using Newtonsoft.Json;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Derived classes supply the provider-specific SQL fragments, the query factories, the
    /// soft-delete methods and the user and PC ids used for auditing.
    /// </summary>
    public abstract class GenericObjectContext : IDisposable
    {

        /// <summary>
        /// Set to TopLocation.AfterSelect by the constructor; it is protected internal, so derived
        /// classes and code in this assembly can change it.
        /// </summary>
        protected internal TopLocation TopLocation { get; set; }

        /// <summary>
        /// Every command in this class goes through this Database. Dispose disposes it.
        /// </summary>
        public Database DB { get; internal set; }

        /// <summary>
        /// Increments CommonServices.ActiveConnections, which Dispose decrements. When factory is
        /// null, SqlClientFactory.Instance is used, and the optional creators let the caller choose
        /// how connections and commands are made.
        /// </summary>
        public GenericObjectContext(string connectionString, ILogger logger, Func<DbConnection> connectionCreator = null, Func<DbCommand> commandCreator=null,DbProviderFactory factory=null)
        {
            CommonServices.ActiveConnections++;
            DB = new Database(connectionString, factory ?? System.Data.SqlClient.SqlClientFactory.Instance, logger, connectionCreator);
            DB.CommandCreator = commandCreator;
            DB.Logger = logger;
            this.TopLocation = TopLocation.AfterSelect;
        }

       

        /// <summary>
        /// Serializes the reads that take it on this instance: Read, ReadComTotal, ReadValues,
        /// ReadToDynamicList and the two expando readers. ReadDynamic, ReadAsDataTable and
        /// ReadAsDataSet do not take it.
        /// </summary>
        private readonly object readLock = new object();

        /// <summary>
        /// Maps each row to a T paired with an int, using the adapter for T. Option and
        /// commandTImeout go straight to ExecuteOnReader, and -1 is the default timeout.
        /// </summary>
        public IEnumerable<Tuple<T,int>> ReadComTotal<T>( string query, object parameters = null, bool Option = true, int commandTImeout = -1) where T : class, new()
        {
            IEnumerable<Tuple<T, int>> List = null;
            lock (readLock)
            {
                DB.ExecuteOnReader(x =>
            {
                try
                {
                    // ToList runs inside the callback, so every row is read while the reader
                    // passed to the callback is still open, and no lazy enumeration is left
                    // behind.
                    List = AdapterCache.Instance.Get<T>().ReadComTotal(x).ToList();
                }
                catch (Exception ex)
                {
                    // The full exception text is logged, and the bare throw rethrows the exception
                    // with its original stack trace.
                    DB.Logger.LogError(ex.ToString());
                    throw;
                }
            }, query, parameters, Option, commandTImeout);
                // List is still null here only if ExecuteOnReader never invokes the callback.
                return List;

            }
        }

        /// <summary>
        /// Same flow as ReadComTotal, but the adapter's Read yields plain T instances.
        /// </summary>
        public IEnumerable<T> Read<T>(string query, object parameters = null, bool Option = true, int commandTImeout = -1) where T : class, new()
        {
            IEnumerable<T> List = null;
            lock (readLock)
            {
                DB.ExecuteOnReader(x =>
            {
                try
                {
                    List = AdapterCache.Instance.Get<T>().Read(x).ToList();
                }
                catch (Exception ex)
                {
                    DB.Logger.LogError(ex.ToString());
                    throw;
                }
            }, query, parameters, Option, commandTImeout);
                return List;

            }
        }

        /// <summary>
        /// Unlike the typed reads, this does not take readLock. It passes true and a timeout of -1
        /// to the database.
        /// </summary>
        public DataTable ReadAsDataTable(string query, object parameters = null)
        {
            return DB.GetDataTable(query, parameters, true, -1);
        }

        public System.Data.DataSet ReadAsDataSet(string query, object parameters = null)
        {
            return DB.GetDataSet(query, parameters, true, -1);
        }


        /// <summary>
        /// Each row becomes an ExpandoObject keyed by column name. ExpandoObject's Add throws on a
        /// repeated key, so a query that returns two columns with the same name fails here.
        /// ReadExpandoListWithDuplicateColumnNames handles that case.
        /// </summary>
        public IEnumerable<dynamic> ReadDynamic(string query, object parameters = null)
        {
            var list = new List<object>();

            DB.ExecuteOnReader(x =>
            {
                try
                {
                    while (x.Read())
                    {
                        IDictionary<string, object> expando = new ExpandoObject();

                        for (int col = 0; col < x.FieldCount; col++)
                        {
                            expando.Add(x.GetName(col), x.GetValue(col));
                        }
                        list.Add(expando);
                    }
                }
                catch (Exception ex)
                {
                    DB.Logger.LogError(ex.ToString());
                    throw;
                }

            }, query, parameters, true, -1);

            return list;
        }

        /// <summary>
        /// Builds a two-column ID/Name list for the table of type, sorted by displayName, which is
        /// inserted into the SQL text as given. The filter from GetFilterForType is joined with AND
        /// when the deleted=0 condition is present and with WHERE when it is not. For example, the
        /// filter "A=1" on a table that has a deleted column gives "... where deleted=0  AND A=1
        /// order by ...".
        /// </summary>
        public List<NamedItem> GetNamedItemList(Type type,string displayName)
        {
            String filter=GetFilterForType(type);
            String query;
            if (CommonServices.ExistsColumnDeleted)
                query = String.Format("SELECT {0} as ID, {1} as Name from {2} where deleted=0 {3} order by {1} ASC", AdapterCache.Instance.Get(type).KeyColumnName, displayName, Table.GetName(type),(String.IsNullOrEmpty(filter)?"":" AND "+filter));
            else
               query = String.Format("SELECT {0} as ID, {1} as Name from {2} {3} order by {1} ASC", AdapterCache.Instance.Get(type).KeyColumnName, displayName, Table.GetName(type), (String.IsNullOrEmpty(filter) ? "" : " WHERE " + filter)); 
            
            return this.Read<NamedItem>(query).ToList();
        }

        /// <summary>
        /// Returns one value per row from a single column: ordinal 0 when columnName is empty,
        /// otherwise the ordinal of the named column. DB nulls become null entries. recompile is
        /// passed where the other reads pass their option flag.
        /// </summary>
        public List<object> ReadValues<T>(string query, object parameters = null, string columnName = "",bool recompile=true)
        {
            lock (readLock)
            {
                
                var lst = new List<object>();

                DB.ExecuteOnReader(reader =>
                {
                    try
                    {
                        // For a T that GetFieldReader does not handle, reader1 is null, so the
                        // first row throws, and the error is logged and rethrown. With no rows,
                        // nothing is thrown.
                        var reader1 = GetFieldReader<T>();
                        var ordinal = columnName == "" ? 0 : reader.GetOrdinal(columnName);

                        while (reader.Read())
                        {
                            lst.Add(reader1(reader, ordinal));
                        }
                    }
                    catch (Exception ex)
                    {
                        DB.Logger.LogError(ex.ToString());
                        throw;
                    }

                }, query, parameters,recompile);



                return lst;

            }

        }

        /// <summary>
        /// Chooses a typed getter from the TypeCode of T. Nullable types report TypeCode.Object,
        /// and enums report the code of their underlying type. Any code not listed below returns
        /// null.
        /// </summary>
        public Func<DbDataReader, int, object> GetFieldReader<T>()
        {
            var code = Type.GetTypeCode(typeof(T));
            switch (code)
            {

                    
                case TypeCode.Boolean:
                    // Each call builds a new MakeReader closure bound to this reader's typed
                    // getter, then applies it at once to the same reader and index.
                    return (reader, index) => MakeReader<bool>(reader.GetBoolean).Invoke(reader, index);
                case TypeCode.Byte:
                    return (reader, index) => MakeReader<byte>(reader.GetByte).Invoke(reader, index);
                case TypeCode.Char:
                    return (reader, index) => MakeReader<char>(reader.GetChar).Invoke(reader, index);
                case TypeCode.DateTime:
                    return (reader, index) => MakeReader<DateTime>(reader.GetDateTime).Invoke(reader, index);
                case TypeCode.Decimal:
                    return (reader, index) => MakeReader<decimal>(reader.GetDecimal).Invoke(reader, index);
                case TypeCode.Double:
                    return (reader, index) => MakeReader<double>(reader.GetDouble).Invoke(reader, index);
                case TypeCode.Int16:
                    return (reader, index) => MakeReader<Int16>(reader.GetInt16).Invoke(reader, index);
                case TypeCode.Int32:
                    return (reader, index) => MakeReader<Int32>(reader.GetInt32).Invoke(reader, index);
                case TypeCode.Int64:
                    return (reader, index) => MakeReader<Int64>(reader.GetInt64).Invoke(reader, index);
                case TypeCode.Single:
                    return (reader, index) => MakeReader<float>(reader.GetFloat).Invoke(reader, index);
                case TypeCode.String:
                    return (reader, index) => MakeReader<string>(reader.GetString).Invoke(reader, index);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The returned delegate checks DBNull on the reader it is given, then calls func, which is
        /// already bound to a reader. A null column therefore yields null instead of an exception
        /// from the typed getter, and other values are boxed to object.
        /// </summary>
        public Func<DbDataReader, int, object> MakeReader<T>(Func<int, T> func)
        {
            return (reader,index) =>
                {
                    if (reader.IsDBNull(index)) return null;
                    return func(index);
                };
        }

        /// <summary>
        /// Returns the value of DB.ExecuteNonQuery, which UpdateRange and Delete treat as the
        /// number of affected rows.
        /// </summary>
        public int Execute(string query, object pars = null,bool recompile=true)
        {
            return DB.ExecuteNonQuery(query, pars,recompile);
        }

        public List<T> List<T>(string query, object parameters = null) where T : class, IValidable, new()
        {
            return Read<T>(query, parameters).ToList();
        }

        /// <summary>
        /// Validation runs only when the item is not already marked as validated. A failed
        /// validation returns without touching the database, and its result is converted to
        /// Result&lt;long&gt;. The affected row count is not checked, so this returns Ok even if no
        /// row matched.
        /// </summary>
        public virtual Result Update<T>(T item) where T : class, IValidable, new()
        {
            
            try
            {
                if (!item.IsValidated)
                {
                    var result = item.IsValid();
                    if (!result.Ok)
                        return Types.Result<long>.FromResult(result);
                }

                BeforeUpdate(item);

                ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

                IReflectionCacheType type = ReflectionCache.Get(item);

                // The SQL date function is built into the UPDATE text. The parameters come from the
                // adapter reading the item, with the current user id and PC id.
                DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdate(GetUSR(), GetPC(), GetDateFunction), WithAudit(adapter.ReadObject(item, null)), true);

                // This runs only after the command succeeds. If the command throws, the exception
                // is rethrown before this point and the item keeps its tracked changes.
                item.ChangedProperties.Clear();

                AfterUpdate(item);

                // Each auto-save entry builds a related object from the item and its key, and
                // Save(object, Type) stores it with the paired type. Save inserts when that
                // object's key is 0 and updates otherwise.
                adapter.AutoSaveProperties.ForEach(p => Save(p.Item2(item, adapter.GetKey(item)), p.Item1));

                return QuabeLor.Core.Types.Result.NewOk("");
            }
            catch (System.Exception ex)
            {
                DB.Logger.LogError(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Non-generic update: no validation, ChangedProperties is not cleared, and no auto-save
        /// properties are processed.
        /// </summary>
        public virtual Result Update(object item, Type type)
        {
            try
            {
                BeforeUpdate(item);
                IObjectAdapter adapter = AdapterCache.Instance.Get(type);

                IReflectionCacheType reflectionType = ReflectionCache.Get(item);

                DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdate(GetUSR(), GetPC(), GetDateFunction), WithAudit(adapter.ReadObject(item, null)), true);

                AfterUpdate(item);

                return QuabeLor.Core.Types.Result.NewOk("");
            }
            catch (System.Exception ex)
            {
                DB.Logger.LogError(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Updates only the columns named by the properties of item's own runtime type, so a small
        /// anonymous object updates just those columns. filter is used as the WHERE text exactly as
        /// given.
        /// </summary>
        public Result UpdateProperties<T>(object item, string filter) where T : class, new()
        {


            try
            {
                ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

                IReflectionCacheType reflectionType = ReflectionCache.Get(item);

                DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdate(reflectionType.Properties, filter, GetDateFunction, GetUSR(), GetPC(), false), WithAudit(item), true);

                return QuabeLor.Core.Types.Result.NewOk("");
            }
            catch (System.Exception ex)
            {
                DB.Logger.LogError(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// The WHERE text is built by INBuilder over the key column for all the given ids. The
        /// values come from item plus the audit parameters.
        /// </summary>
        public Result UpdateProperties<T>(object item, long[] ids) where T : class, new()
        {

            ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

            IReflectionCacheType reflectionType = ReflectionCache.Get(item);

            string where = new INBuilder<long>(ids, adapter.KeyColumnName, 0, false).WhereWithParameters();

            DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdate(reflectionType.Properties, where, GetDateFunction, GetUSR(), GetPC(), false), WithAudit(item), true);

            return QuabeLor.Core.Types.Result.NewOk("");

        }

        /// <summary>
        /// The column list is the dictionary's keys, and the dictionary itself supplies the
        /// parameter values.
        /// </summary>
        public Result UpdateProperties<T>(Dictionary<string,ParameterValue> item, long[] ids) where T : class, new()
        {

            ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

            string where = new INBuilder<long>(ids, adapter.KeyColumnName, 0, false).WhereWithParameters();

            DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdate(item.Keys.ToArray(), where, GetDateFunction, GetUSR(), GetPC(), false), WithAudit(item), true);

            return QuabeLor.Core.Types.Result.NewOk("");

        }

        /// <summary>
        /// With the default -1, the key is read through the adapter for item's runtime type, not T.
        /// The key is then written into the filter text, so key column "ID" and key 5 give the
        /// filter "ID=5".
        /// </summary>
        public Result UpdateProperties<T>(object item, long ID = -1) where T : class, new()
        {

            ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

            if (ID == -1)
            {
                ID = AdapterCache.Instance.Get(item.GetType()).GetKey(item);
            }

            return UpdateProperties<T>(item, adapter.KeyColumnName + "=" + ID);


        }

        public Result UpdateProperties<T>(Dictionary<string, ParameterValue> item, long ID = -1) where T : class, new()
        {
            // With the default of -1, the key is read from the item's entry for the key column.
            if (ID == -1)
                ID = Convert.ToInt64(item[AdapterCache.Instance.Get<T>().KeyColumnName].Value);

            return UpdateProperties<T>(item, new long[] { ID });

        }

        #region IGastSimpleObjectContext Members

        /// <summary>
        /// Maps a view model onto the table of modelType. A model is built and validated only when
        /// executeValidation is true and modelType implements IValidable. Otherwise model stays
        /// null, and the hooks and SetKey receive null. An ID of 0 inserts, and any other value
        /// updates the row whose key column equals that ID.
        /// </summary>
        public Result<long> SaveByViewModel<DOType, VMType>(Type modelType, object item, bool executeValidation = true, long ID = -1,bool isRGPD=false, List<string> vistasRGPD=null)
        {
            object model = null;

            if (executeValidation && modelType.TypeHaveInterface<IValidable>())
            {
                model = Mapper.ModelFromViewModel(modelType, item);

                var result = (model as IValidable).IsValid();
                if (!result.Ok)
                    return Result<long>.FromResult(result);
            }

            var adapter = AdapterCache.Instance.Get(modelType);

            if (ID == -1)
            {

                // With the default -1, the key is read from the view model through the adapter for
                // its own runtime type.
                ID = AdapterCache.Instance.Get(item.GetType()).GetKey(item);
            }


            var filter = adapter.KeyColumnName + "=" + ID;
            PropertyInfo[] properties=null;

            // The restricted column set applies only to updates of existing rows (ID > 0), so an
            // insert always uses all of the view model's properties.
            var saveRGPD=isRGPD&&ID>0;
            if (saveRGPD)
            {
                // Keeps the properties of VMType selected for the given views whose names also
                // exist among DOType's saved columns. For example, if VMType marks A and B and
                // DOType marks only A, only A is updated.
                var colunasDO=RGPDAttribute.GetColunasToSave<DOType>(null).Select(x => x.Name);
                properties = RGPDAttribute.GetColunasToSave<VMType>(vistasRGPD)
                    .Where(x => colunasDO.Contains(x.Name))
                    .ToArray();
            }
            else
            {
                properties = ReflectionCache.Get(item).Properties;
            }



            if (ID == 0)
            {
                BeforeInsert(model);

                // The insert text includes GetLastID, so ExecuteScalar returns the new key. That
                // key is then written back to the model.
                ID = DB.ExecuteScalar<long>(adapter.QueryBuilder.GetInsert(properties, filter, GetDateFunction, GetLastID, GetUSR(), GetPC(), true), WithAudit(item));

                adapter.SetKey(model, ID);

                AfterInsert(model);
            }
            else
            {
                BeforeUpdate(model);
                if (saveRGPD)
                {
                    // Parameters are built only from the selected properties, so the values match
                    // the restricted column list in the UPDATE.
                    var parametersRGPD=DB.GetDynamicParametersByProperties(properties.ToList(), item);
                    DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdate(properties, filter, GetDateFunction, GetUSR(), GetPC(), true), WithAudit(parametersRGPD), true);
                }
                else
                {
                    DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdate(properties, filter, GetDateFunction, GetUSR(), GetPC(), true), WithAudit(item), true);
                    
                }
                
                AfterUpdate(model);
            }

            return QuabeLor.Core.Types.Result.NewOk(ID);
        }

        /// <summary>
        /// The dictionary must hold "ID" as a boxed long, because the unboxing cast throws for any
        /// other boxed type, including int. It is also passed directly as the parameters, without
        /// the audit parameters that WithAudit adds elsewhere.
        /// </summary>
        public Result<long> Save(string tableName, IDictionary<string,object> model)
        {


            long ID = (long)model["ID"];


            if (ID == 0)
                ID = DB.ExecuteScalar<long>(DynamicQueryBuilder.GetInsert(tableName, model, GetUSR(), GetPC()), model);
            else
            {
                DB.ExecuteNonQuery(DynamicQueryBuilder.GetUpdate(tableName, model, GetUSR(), GetPC()), model, true);

            }

            return QuabeLor.Core.Types.Result.NewOk(ID);
        }


        /// <summary>
        /// Same insert-or-update choice as the other SaveByViewModel, with the model type fixed to
        /// T. It always uses all of the view model's properties. When executeValidation is false,
        /// model stays null and is passed to the hooks and to SetKey as null.
        /// </summary>
        public Result<long> SaveByViewModel<T>(object item, bool executeValidation = true, long ID = -1) where T : class, IValidable, new()
        {
            T model = null;
            if (executeValidation)
            {

                model = Mapper.ModelFromViewModel<T>(item,false);

                var result = model.IsValid();
                if (!result.Ok)
                    return Result<long>.FromResult(result);
            }


            var adapter = AdapterCache.Instance.Get<T>();

            if (ID == -1)
            {
              
                ID = AdapterCache.Instance.Get(item.GetType()).GetKey(item);
            }


            var filter = adapter.KeyColumnName + "=" + ID;

            var reflectionType = ReflectionCache.Get(item);

            if (ID == 0)
            {
                BeforeInsert(model);

                ID = DB.ExecuteScalar<long>(adapter.QueryBuilder.GetInsert(reflectionType.Properties, filter, GetDateFunction, GetLastID, GetUSR(), GetPC(), true), WithAudit(item));

                adapter.SetKey(model, ID);

                AfterInsert(model);
            }
            else
            {
                BeforeUpdate(model);

                DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdate(reflectionType.Properties, filter, GetDateFunction, GetUSR(), GetPC(), true), WithAudit(item), true);

                AfterUpdate(model);
            }

            return QuabeLor.Core.Types.Result.NewOk(ID);
        }

        /// <summary>
        /// Validation is skipped when the item is already marked as validated. Parameters come from
        /// adapter.ReadObject alone, and the scalar result of the insert becomes the item's key.
        /// </summary>
        public Result<long> Insert<T>(T item) where T : class, IValidable, new()
        {

            if (!item.IsValidated)
            {
                var result = item.IsValid();
                if (!result.Ok)
                {
                    return Result<long>.FromResult(result);
                }
            }


            BeforeInsert(item);

            ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

            var ID = DB.ExecuteScalar<long>(adapter.QueryBuilder.GetInsert(GetDateFunction, GetLastID), adapter.ReadObject(item, null));
            item.ChangedProperties.Clear();
            adapter.SetKey(item, ID);

            AfterInsert(item);

            // Auto-save entries are built from the item and the new ID, and each is inserted with
            // its paired type. Unlike Update<T>, these entries are always inserted, never updated.
            adapter.AutoSaveProperties.ForEach(p => Insert(p.Item2(item, ID), p.Item1));

            return QuabeLor.Core.Types.Result.NewOk(ID);
        }

        /// <summary>
        /// Non-generic insert without validation and without clearing ChangedProperties.
        /// Update&lt;T&gt; reaches it through Save(object, Type).
        /// </summary>
        protected Result<long> Insert(object item, Type type)
        {


            BeforeInsert(item);

            IObjectAdapter adapter = AdapterCache.Instance.Get(type);

            var ID = DB.ExecuteScalar<long>(adapter.QueryBuilder.GetInsert(GetDateFunction, GetLastID), adapter.ReadObject(item, null));

            adapter.SetKey(item, ID);

            AfterInsert(item);

            return QuabeLor.Core.Types.Result.NewOk(ID);
        }

        /// <summary>
        /// The value of the key property decides the path: 0 inserts through Insert&lt;T&gt;, and
        /// anything else updates through Update&lt;T&gt;. A failed update is returned as an error
        /// carrying the update's message.
        /// </summary>
        public Result<long> Save<T>(T item)
            where T : class, IValidable, new()
        {
            ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

            ReflectionCacheProperty<T> prop = adapter.GetAcessor(adapter.KeyPropertyName);

            var ID = (long)prop.Get(item);

            if (ID == 0)
                return Insert(item);
            else
            {
                var result = Update(item);
                if (result.Ok)
                    return QuabeLor.Core.Types.Result.NewOk(ID);
                else return Result.Error<long>(result.Message);
            }

        }

        /// <summary>
        /// Same choice as Save&lt;T&gt;, but through the non-generic adapter, Insert(object, Type)
        /// and Update(object, Type).
        /// </summary>
        public Result<long> Save(object item, Type type)
        {
            IObjectAdapter adapter = AdapterCache.Instance.Get(type);

            IReflectionCacheProperty prop = adapter.GetAcessor(adapter.KeyPropertyName);

            var ID = (long)prop.Get(item);

            if (ID == 0)
                return Insert(item, type);
            else
            {
                var result = Update(item, type);
                if (result.Ok)
                    return QuabeLor.Core.Types.Result.NewOk(ID);
                else return QuabeLor.Core.Types.Result.Error<long>(result.Message);
            }
        }


        /// <summary>
        /// Inserts every item in one TransactionScope, without validating them. If any insert or
        /// hook throws, Complete is never reached, and disposing the scope rolls back the whole
        /// batch. The new keys are returned in the list's order.
        /// </summary>
        public List<long> InsertRange<T>(IEnumerable<T> list) where T : class, IValidable, new()
        {
            var t = list.GetType();

            var refList = list as ReferenceList<T>;
            // A ReferenceList has ResetID called before any insert runs.
            if (refList != null)
                refList.ResetID();

            var lst = new List<long>();
            using (TransactionScope transaction = DB.GetTransationScope())
            {


                ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

                ReflectionCacheProperty<T> prop = adapter.GetAcessor(adapter.KeyPropertyName);
                foreach (var item in list)
                {
                    BeforeInsert(item);

                    var ID = DB.ExecuteScalar<long>(adapter.QueryBuilder.GetInsert(GetDateFunction, GetLastID), adapter.ReadObject(item, null));

                    lst.Add(ID);

                    prop.Set(item, ID);
                    item.ChangedProperties.Clear();
                    AfterInsert(item);
                }

                transaction.Complete();
            }

            return lst;

        }


        /// <summary>
        /// Inside one transaction, items with key 0 are inserted and the others are updated by key.
        /// The returned list holds, in input order, the new keys for inserted items and the
        /// existing keys for updated ones.
        /// </summary>
        public List<long> SaveRange<T>(IEnumerable<T> list) where T : class, IValidable, new()
        {
          
            var lst = new List<long>();

            using (TransactionScope transaction = DB.GetTransationScope())
            {
                ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

                ReflectionCacheProperty<T> prop = adapter.GetAcessor(adapter.KeyPropertyName);
                foreach (var item in list)
                {
                    long ID = 0;
                    if ((long)prop.Get(item) == 0)
                    {
                        BeforeInsert(item);

                        ID = DB.ExecuteScalar<long>(adapter.QueryBuilder.GetInsert(GetDateFunction, GetLastID), adapter.ReadObject(item, null));

                        prop.Set(item, ID);
                        item.ChangedProperties.Clear();

                        AfterInsert(item);
                    }
                    else
                    {
                        BeforeUpdate(item);

                        // Updates by key with every value from ReadObject. The affected row count
                        // is not checked here, unlike UpdateRange.
                        DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdateByKey(GetDateFunction), adapter.ReadObject(item, null), true);

                        ID = (long)prop.Get(item);

                        item.ChangedProperties.Clear();

                        AfterUpdate(item);
                    }

                    lst.Add(ID);

                }

                transaction.Complete();
            }

            return lst;

        }


        /// <summary>
        /// Each update must affect at least one row. Otherwise it throws a message naming the key,
        /// which ends the loop before Complete and rolls back every update already made in the
        /// scope.
        /// </summary>
        public Result UpdateRange<T>(IEnumerable<T> list) where T : class, IValidable, new()
        {
            using (TransactionScope transaction = DB.GetTransationScope())
            {
                ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

                ReflectionCacheProperty<T> prop = adapter.GetAcessor(adapter.KeyPropertyName);
                var lst = new List<long>();
                foreach (var item in list)
                {
                    BeforeUpdate(item);

                    if (DB.ExecuteNonQuery(adapter.QueryBuilder.GetUpdateByKey(GetDateFunction), adapter.ReadObject(item, null), true) <= 0)
                        throw new Exception("O ID " + adapter.GetKey(item) + " não foi alterado");

                    item.ChangedProperties.Clear();

                    AfterUpdate(item);
                }

                transaction.Complete();
            }
            return QuabeLor.Core.Types.Result.NewOk("");
        }

        public virtual Result Delete<T>(T item) where T : class, IValidable, new()
        {

            ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

            int result = DB.ExecuteNonQuery(adapter.QueryBuilder.Delete, new { ID = adapter.GetKey(item) }, true);

            if (result == 0)
                throw new Exception("O ID " + adapter.GetKey(item) + " não foi alterado");

            item.ChangedProperties.Clear();

            AfterDelete(item);

            return QuabeLor.Core.Types.Result.NewOk("");
        }

        /// <summary>
        /// Deletes by id with the same zero-row check, but runs no hooks because there is no item.
        /// </summary>
        public virtual Result Delete<T>(long id) where T : class, IValidable, new()
        {

            ObjectAdapter<T> adapter = AdapterCache.Instance.Get<T>();

            int result = DB.ExecuteNonQuery(adapter.QueryBuilder.Delete, new { ID = id }, true);

            if (result == 0)
                throw new Exception("O ID " + id + " não foi alterado");


            return QuabeLor.Core.Types.Result.NewOk("");
        }

        /// <summary>
        /// where is appended after WHERE as raw text, with parameters bound separately. The
        /// affected count is ignored, so Ok is returned even when nothing was deleted.
        /// </summary>
        public virtual Result Delete<T>(string where, object parameters = null) where T : class, IValidable, new()
        {
            int result = DB.ExecuteNonQuery("Delete from " + Helper.GetTableName(typeof(T)) + " WHERE " + where, parameters, true);
            return QuabeLor.Core.Types.Result.NewOk("");
        }

        public T Scalar<T>(string query, object pars = null)
        {
            return DB.ExecuteScalar<T>(query, pars);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes DB, then undoes the constructor's increment of the shared counter.
        /// Debug.WriteLine is compiled only into debug builds.
        /// </summary>
        public void Dispose()
        {
            
            if (DB != null)
                DB.Dispose();

            CommonServices.ActiveConnections--;

            System.Diagnostics.Debug.WriteLine("ActiveConnections:" + CommonServices.ActiveConnections);
        }

        /// <summary>
        /// These three methods return the matching TransactionScope variants from DB.
        /// </summary>
        public TransactionScope GetTransationScope()
        {
            return DB.GetTransationScope();
        }

        public TransactionScope GetTransationScopeSupress()
        {
            return DB.GetTransationScopeSupress();
        }

        public TransactionScope GetTransationScopeRequiresNew()
        {
            return DB.GetTransationScopeRequiresNew();
        }


        #endregion

        #region new methods

        /// <summary>
        /// Per-instance counter behind the generated "__SN" names. It starts at 0 and has no lock.
        /// </summary>
        private Int32 lastNumber=0;

        /// <summary>
        /// Increments before formatting, so the first call returns "__SN1" and the second "__SN2".
        /// </summary>
        internal String GetNewSequencialName()
        {
            lastNumber++;
            return "__SN" + lastNumber;
        }

        /// <summary>
        /// Returns the most recently issued name without incrementing. Before any call to
        /// GetNewSequencialName it returns "__SN0".
        /// </summary>
        internal String GetCurrentSequencialName()
        {
            return "__SN" + lastNumber;
        }

        internal DbParameter[] GetParameters(Object pars, string query)
        {
            return DB.GetParamters(pars, query);

        }


        internal bool IsDBType(Type type)
        {
            return Database.IsDBType(type);
        }

        /// <summary>
        /// A property is included only if it has a database type, does not implement IEntity, is
        /// not marked NotMapped, and is both readable and writable.
        /// </summary>
        internal static bool IncludeInSelect(PropertyInfo pi)
        {
            return Database.IsDBType(pi.PropertyType) && pi.PropertyType.GetInterface("IEntity") == null && !NotMapped.Exists(pi) && pi.CanRead && pi.CanWrite;
        }
        #endregion

        /// <summary>
        /// The time comes from DB.GetDate rather than the local clock.
        /// </summary>
        public virtual DateTime Now
        {
            get { return DB.GetDate(); }
        }

        /// <summary>
        /// Date and hour in UTC
        /// </summary>
        public virtual DateTime NowUtc
        {
            get { return DB.GetDateUtc(); }
        }

        /// <summary>
        /// The FirstOrDefault and FindByKey helpers build their queries through this factory.
        /// </summary>
        public abstract QuabeLor.Core.DataObjects.IQueryBase<T> CreateQuery<T>(GenericObjectContext oc, string alias = null) where T : class, new();

        public abstract QuabeLor.Core.DataObjects.IQueryBase<T> CreateQuery<T>(IQueryBase<T> oc, string alias) where T : class, new();

        /// <summary>
        /// SQL text for the current date, placed into generated INSERT and UPDATE statements.
        /// </summary>
        public abstract string GetDateFunction { get; }

        /// <summary>
        /// SQL text added to generated INSERTs so that ExecuteScalar returns the new key.
        /// </summary>
        public abstract string GetLastID { get; }

        /// <summary>
        /// Limits the query to one row with Top(1), applies whereClause and pars, and returns null
        /// when no row matches.
        /// </summary>
        public T FirstOrDefault<T>(string whereClause,object pars=null)
                    where T : class, new()
        {
            return CreateQuery<T>(this).Top(1).Where(whereClause).Parameters(pars).AsEnumerable().FirstOrDefault();

        }

        public T FindByKey<T>(long key)
                where T : class, new()
        {
            var query= CreateQuery<T>(this);
            // Filters on the query's key column with the key bound as @ID.
            return query.Top(1).Where(query.KeyColumnName + " = @ID").Parameters(new { ID = key }).AsEnumerable().FirstOrDefault();

        }

        public T FindByKey<T>(long? key)
                where T : class, new()
        {
            // A null key returns null without running any query.
            if (!key.HasValue)
                return null;
            return FindByKey<T>(key.Value);
        }

        public IEnumerable<T> FindByReference<T>(string referenceColumn, long key)
               where T : class, new()
        {
            // Filters on referenceColumn, with key bound under the same name.
            return CreateQuery<T>(this).ColumnFilter(referenceColumn).Parameters(referenceColumn,key).AsEnumerable();

        }

        /// <summary>
        /// Soft deletion in all its forms is left to the derived class.
        /// </summary>
        public abstract Result SoftDelete<T>(T iten) where T : class, IValidable, new();

        public abstract Result SoftDelete<T>(string where, object parameters = null) where T : class,IValidable, new();

        public abstract Result SoftDelete<T>(long id) where T : class, IValidable, new();

        public abstract Result SoftDeleteRange<T>(IEnumerable<T> range) where T : class, IValidable, new();

        public abstract Result SoftDeleteRange<T>(List<long> ids) where T : class, IValidable,new();

        /// <summary>
        /// Empty hooks for derived classes. The insert and update paths call Before before the
        /// command and After once it succeeds. In the view-model save paths the argument is the
        /// mapped model, which may be null.
        /// </summary>
        protected virtual void AfterUpdate(object iten)
        {
        }

        protected virtual void AfterInsert(object iten)
        {
        }

        protected virtual void AfterDelete(object iten)
        {
        }

        protected virtual void BeforeUpdate(object iten)
        {
        }

        protected virtual void BeforeInsert(object iten)
        {
        }

        protected virtual void BeforeDelete(object iten)
        {
        }

        /// <summary>
        /// The parameters pars with the current user id and PC id that SqlQueryBuilder's statements
        /// write into the audit columns (@AuditUSR, @AuditPC).
        /// </summary>
        private DbParameter[] WithAudit(object pars)
        {
            var usr = DB.CreateParameter();
            usr.ParameterName = "AuditUSR";
            usr.Value = GetUSR();
            var pc = DB.CreateParameter();
            pc.ParameterName = "AuditPC";
            pc.Value = GetPC();
            // pars is converted with a null query text, and the two audit parameters are appended
            // after its own parameters.
            return DB.GetParamters(pars, null).Concat(new[] { usr, pc }).ToArray();
        }

        /// <summary>
        /// The current user id. WithAudit and the query builders use it, together with GetPC, for
        /// the audit columns.
        /// </summary>
        protected abstract long GetUSR();

        protected abstract long GetPC();


        /// <summary>
        /// Each row is turned into an ExpandoObject and then serialized to a JSON string, so the
        /// list holds strings. For example, a row with Id 1 and Name "A" becomes
        /// {"Id":1,"Name":"A"}. Duplicate column names throw, as in ReadDynamic.
        /// </summary>
        public List<object> ReadToDynamicList(string query, object parameters = null)
        {
            var expando=new List<object>();

            
            lock (readLock)
            {
                DB.ExecuteOnReader(reader =>
            {
                while (reader.Read())
                {
                    IDictionary<string, object> lineWithKey = new ExpandoObject();
                    for(int col = 0; col < reader.FieldCount; col++)
                    {
                        lineWithKey.Add(reader.GetName(col), reader.GetValue(col));
                    }
                    string json = JsonConvert.SerializeObject(lineWithKey);
                    expando.Add(json);
                }
            }, query, parameters,false);
            }
            return expando;

        }

        /// <summary>
        /// Like ReadToDynamicList, but keeps each row as an ExpandoObject instead of serializing
        /// it.
        /// </summary>
        public List<ExpandoObject> ReadExpandoList(string query, object parameters = null)
        {
            var expando = new List<ExpandoObject>();

            lock(readLock)
            {
                DB.ExecuteOnReader(reader =>
                {
                    while (reader.Read())
                    {
                        IDictionary<string, object> lineWithKey = new ExpandoObject();
                        for (int col = 0; col < reader.FieldCount; col++)
                        {
                            lineWithKey.Add(reader.GetName(col), reader.GetValue(col));
                        }
                        expando.Add(lineWithKey as ExpandoObject);
                    }
                }, query, parameters, false);
            }
            
            return expando;

        }

        /// <summary>
        /// retorna a lista dinamicamente e é possivel ter colunas com nomes duplicados. Colunas com nomes duplicados são incrementadas um número a frente de forma a nao existir duplicados
        /// Ex: ColName,Colname,Colname => ColName,ColName1,ColName2
        /// </summary>
        public List<ExpandoObject> ReadExpandoListWithDuplicateColumnNames(string query, object parameters = null)
        {
            var expando = new List<ExpandoObject>();

            lock (readLock)
            {
                DB.ExecuteOnReader(reader =>
                {
                    var columnNames = new List<string>();

                    for (int col = 0; col < reader.FieldCount; col++)
                    {
                        columnNames.Add(reader.GetName(col));
                    }

                    // Unique names are worked out once from the reader's columns before any row is
                    // read. Every row then uses the same names by position.
                    var bestNames = GatherColumnNames(columnNames).ToList();

                    while (reader.Read())
                    {
                        IDictionary<string, object> lineWithKey = new ExpandoObject();
                        for (int col = 0; col < bestNames.Count(); col++)
                        {
                            var col_name = bestNames[col];
                            lineWithKey.Add(col_name, reader.GetValue(col));
                        }
                        expando.Add(lineWithKey as ExpandoObject);
                    }
                }, query, parameters, false);
            }

            return expando;

        }

        /// <summary>
        /// Resolves the names in column order, each against the names already accepted. For
        /// example, Id, Name, Id1, Id gives Id, Name, Id1, Id2, because Id and Id1 are both taken
        /// when the last column is reached.
        /// </summary>
        private static IEnumerable<String> GatherColumnNames(List<string> cells)
        {
            List<string> columnNames = new List<string>();

            foreach (var cell in cells)
            {
                columnNames.Add(GetUniqueColumnName(columnNames, cell));
            }
            return columnNames;
        }

        /// <summary>
        /// Tries the base name, then the base name followed by 1, 2 and so on, until a free one is
        /// found. The comparison is the default case-sensitive string equality.
        /// </summary>
        private static string GetUniqueColumnName(IEnumerable<string> columnNames, string columnName)
        {
            var uniqueColumnName = columnName;

            int i = 1;

            while (columnNames.Contains(uniqueColumnName))
            {
                uniqueColumnName = columnName + i;
                i++;
            }

            return uniqueColumnName;
        }

        /// <summary>
        /// When null, the filter methods below return an empty filter.
        /// </summary>
        public List<DataFilter> DataFilters { get; set; }

        /// <summary>
        /// Starts with the filter of the first DataFilter whose TableName equals the type's table
        /// name. It then appends, joined with AND, one filter for each FilterAttribute on the type
        /// (including inherited ones) whose matching DataFilter has at least one value. For
        /// example, a table filter "X" and one attribute filter "Y" give "X AND Y".
        /// </summary>
        public string GetFilterForType(Type type)
        {
            if (DataFilters == null)
                return "";
            String tableName = Table.GetName(type);
            String filter="";
            var f = DataFilters.FirstOrDefault(p => p.TableName == tableName);
            if (f != null)
                filter=f.GetFilter(tableName);
            
            var atts = type.GetCustomAttributes(typeof(FilterAttribute), true).Select(p => p as FilterAttribute).ToList();

            if (atts == null || atts.Count == 0)
                return filter;
            foreach (var att in atts)
            {
                f = DataFilters.FirstOrDefault(p => p.Type == att.Type);
                if (f != null && f.Values.Count > 0)
                {

                    if (filter!="")
                        filter += " AND "; 
                    
                    filter += att.GetFilter(tableName, f.Values);
                }
            }

            return filter;
        }

        /// <summary>
        /// Returns only the filter matched by table name. The attribute-based filters of
        /// GetFilterForType are not included.
        /// </summary>
        public string GetFilterForTableName(String tableName)
        {
            if (DataFilters == null)
                return "";
             var f = DataFilters.FirstOrDefault(p => p.TableName == tableName);
            if (f != null)
                return f.GetFilter(tableName);
            return "";
        }

    }
}
