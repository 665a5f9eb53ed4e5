/*
 * Maps the rows of a DbDataReader onto new instances of T and offers reflection-based get and set
 * of T's properties, including its key. The constructor compiles one reader delegate for each
 * selectable property, keyed case-insensitively by column name, and builds the SqlQueryBuilder
 * when a Key property exists. ReadComTotal picks the delegates that match the reader's columns and
 * fills one T per row. It gathers unmatched columns into an ExpandoObject for a dynamic property
 * and pairs each item with a total read from a Total__RN column. The object overloads cast to T
 * and forward to the typed members, so the adapter also works through IObjectAdapter.
 */
using QuabeLor.Core.Utils;
using QuabeLor.Core.Validation;
using NLog;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace QuabeLor.Core.DataObjects
{
    public class ObjectAdapter<T> : IObjectAdapter where T : class, new()
    {        
        private Logger Log = NLog.LogManager.GetLogger("SQLLog");
        /// <summary>
        /// These are the properties of T that GenericObjectContext.IncludeInSelect admits; the
        /// column readers and ReadObject both work from this set, not from every property of T.
        /// </summary>
        PropertyInfo[] Properties;

        /// <summary>
        /// Faz as ligações dos valores de uma DataReader s um valor de uma propriedade de um objecto
        /// </summary>
        private Dictionary<string, Action<DbDataReader, T>> Readers = new Dictionary<string, Action<DbDataReader, T>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// This is the shared reflection cache entry for T; every Get, Set and compiled setter goes
        /// through its accessors.
        /// </summary>
        ReflectionCacheType<T> typeInfo = ReflectionCache.Get<T>();

        public SqlQueryBuilder QueryBuilder { get; private set; }
        /// <summary>
        /// This reads through QueryBuilder, which the constructor sets only when T has a Key
        /// property, so without one the getter has no builder to read from.
        /// </summary>
        public string KeyColumnName { get { return QueryBuilder.KeyColumnName; } }
        public string KeyPropertyName { get; private set; }

        private object readLock = new object();

        public ObjectAdapter()
        {
            Properties = typeInfo.Properties.Where(GenericObjectContext.IncludeInSelect).ToArray();
            // Dictionary.Add throws ArgumentException when two properties map to the same column
            // name, compared case-insensitively, so such a T makes construction fail.
            Properties.ToList().ForEach(p => { Readers.Add(ColumnAttribute.GetName(p), CreateDataReaderGet(p)); });

            // The first property carrying Key becomes the key, and the SqlQueryBuilder is built
            // only in this case.
            if (Properties.Any(Key.Exists))
            {
                this.KeyPropertyName = Properties.FirstOrDefault(Key.Exists).Name;
                this.QueryBuilder = new SqlQueryBuilder(Properties);
            }

            // For each AutoSave property p this compiles (item, id) => { item.p.Ref = id; return
            // (object)item.p; }, where Ref is the attribute's ReferenceProperty, and pairs the
            // delegate with p's type.
            AutoSaveProperties = typeInfo.Properties.Where(p => p.GetCustomAttributes(typeof(AutoSaveAttribute), true).Any())
                                            .Select(p =>
                                            {
                                                AutoSaveAttribute uaa = p.GetCustomAttributes(typeof(AutoSaveAttribute), true).FirstOrDefault() as AutoSaveAttribute;
                                                var Param1 = Expression.Parameter(typeof(T), "p1");
                                                var SearchModelType = ReflectionCache.Get(p.PropertyType).GetAcessors(uaa.ReferenceProperty).PropertyType;
                                                // Param2 takes the referenced property's own type,
                                                // but the delegate's second parameter is long?, so
                                                // the Lambda call below accepts it only when that
                                                // property is long?; any other type throws during
                                                // construction.
                                                var Param2 = Expression.Parameter(SearchModelType, "p2");

                                                //Expression.Property(Param1, p) <- retorna os dados a actualizar
                                                var Setter = Expression.Property(Expression.Property(Param1, p), uaa.ReferenceProperty);
                                                var Assign = Expression.Assign(Setter, Param2);

                                                // A block's value is its last expression, here the
                                                // nested object boxed, so the caller gets back the
                                                // object that was just updated.
                                                var expBlock = Expression.Block(Assign, Expression.Convert(Expression.Property(Param1, p), typeof(object)));


                                                return new Tuple<Type, Func<T, long?, object>>(p.PropertyType,
                                                    Expression.Lambda<Func<T, long?, object>>(expBlock, Param1, Param2).Compile());

                                            }).ToList();
        }

        /// <summary>
        /// This is the open generic definition; CreateDataReaderGet closes it over each column's
        /// read type with MakeGenericMethod.
        /// </summary>
        static readonly MethodInfo GetFieldValue = typeof(DbDataReader).GetMethod("GetFieldValue");
        static readonly MethodInfo GetOrdinal = typeof(DbDataReader).GetMethod("GetOrdinal");
        static readonly MethodInfo IsDBNull = typeof(DbDataReader).GetMethod("IsDBNull");
        static readonly MethodInfo ToImage = typeof(Helper).GetMethod("ByteArrayToImage", BindingFlags.Static | BindingFlags.Public);


        /// <summary>
        /// It drops the total from ReadComTotal and, like it, reads nothing from the reader until
        /// enumerated.
        /// </summary>
        public IEnumerable<T> Read(DbDataReader dataReader)
        {
            foreach (Tuple<T, int> item in this.ReadComTotal(dataReader))
                yield return item.Item1;

        }

       

        public IEnumerable<Tuple<T, int>> ReadComTotal(DbDataReader dataReader)
        {
            // The delegates are chosen once per result set, and every row is filled by the same
            // set.
            var currentReaders = GetReaders(dataReader);

            var rci = ReflectionCache.Get<T>();
            // Only the first property marked DynamicProperty receives the extra columns.
            var dynamicProp = rci.Properties.Where(QuabeLor.Core.Types.DynamicPropertyAttribute.Exists).FirstOrDefault();

            var dynamicIndexex = GetDynamicIndexes(rci, dataReader);

            int total = 0;
            string colTotal = "Total__RN";
            // The Total__RN column is optional and matched case-insensitively; without it every
            // tuple carries 0.
            bool temColunaTotal = Enumerable.Range(0, dataReader.FieldCount).Any(i => string.Equals(dataReader.GetName(i), colTotal, StringComparison.OrdinalIgnoreCase));
                       

            while (dataReader.Read())
            {
                
                        T Item = new T();

                    // The total is parsed from the first row that gives a nonzero number and then
                    // reused. For example, rows with Total__RN 42, 42, 42 parse once and all carry
                    // 42, while a value that fails to parse leaves 0 and is tried again on the
                    // next row.
                    if (temColunaTotal && total == 0)
                    {
                        int.TryParse(dataReader[colTotal].ToString(), out total);
                    }

                    
                        // Each delegate sets one property; a failure is rethrown with the column
                        // name prefixed and the original kept as the inner exception.
                        currentReaders.ForEach(p =>
                        {
                            try
                            {
                                p.Value(dataReader, Item);
                            }
                            catch (Exception exc)
                            {
                                throw new Exception("Error a ler a coluna:" + p.Key + "->" + exc.Message, exc);
                            }
                        });

                        #region colunas dynamicas
                        // Columns that have no same-named property go into a new ExpandoObject for
                        // each row, keyed by column name. Total__RN lands here too unless T has a
                        // property of that name.
                        if (dynamicProp != null)
                        {
                            IDictionary<string, object> expandoObject = new ExpandoObject() as IDictionary<string, object>;
                            foreach (var kc in dynamicIndexex)
                            {
                                expandoObject[kc.Value] = dataReader.GetValue(kc.Key);
                                System.Diagnostics.Debug.WriteLine(dataReader.GetValue(kc.Key));
                            }
                            rci.Set(Item, dynamicProp.Name, expandoObject);
                        }
                        #endregion

                        // The list is cleared after all of the row's values are set, so the
                        // yielded item starts with no changed properties.
                        var iv = (Item as QuabeLor.Core.Validation.IValidable);
                        if (iv != null)
                            iv.ChangedProperties.Clear();

                        yield return Tuple.Create<T, int>(Item, total);
                    
                
            }
        }

        /// <summary>
        /// This returns the ordinal and name of each column that no property of T matches by exact,
        /// case-sensitive property name, skipping names that start with RN__SN. Unlike the readers,
        /// which use mapped column names, it compares property names: a property Nome mapped to
        /// column NAME leaves NAME in this list.
        /// </summary>
        private List<KeyValuePair<int, string>> GetDynamicIndexes(ReflectionCacheType<T> rci, DbDataReader dataReader)
        {
            List<KeyValuePair<int, string>> res = new List<KeyValuePair<int, string>>();

            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                if (rci.Properties.Where(p => p.Name == dataReader.GetName(i)).FirstOrDefault() == null)
                {
                    if(!dataReader.GetName(i).StartsWith("RN__SN"))
                    res.Add(new KeyValuePair<int,string>(i,  dataReader.GetName(i)));
                }
            }

            return res;
        }

        /// <summary>
        /// This compiles (reader, item) =&gt; reader.IsDBNull(ord) ? set(item, default) : set(item,
        /// value). The ord expression, GetOrdinal(column), is evaluated in both places it appears,
        /// so each row looks the ordinal up by name twice.
        /// </summary>
        private Action<DbDataReader, T> CreateDataReaderGet(PropertyInfo pi)
        {
            var Param_0 = Expression.Parameter(typeof(DbDataReader));
            var Param_1 = Expression.Parameter(typeof(T));

            // The read type is byte[] for images and the underlying integer type for enums and
            // nullable enums; otherwise it is the property type itself.
            Type type = null;
            if (IsImage(pi))
                type = typeof(byte[]);
            else if (pi.PropertyType.IsEnum)
                type = Enum.GetUnderlyingType(pi.PropertyType);
            else if (IsEnum(pi))
                type = Enum.GetUnderlyingType(Nullable.GetUnderlyingType(pi.PropertyType));

            if (type == null)
                type = pi.PropertyType;

            var methodGetFieldValue = GetFieldValue.MakeGenericMethod(type);

            var ColumnName = ColumnAttribute.GetName(pi);

            var ordinal = Expression.Call(Param_0, GetOrdinal, Expression.Constant(ColumnName));


            var readExpression = Expression.Call(Param_0, methodGetFieldValue, ordinal);
            Expression setter = null;

            if (IsImage(pi))
            {
                // The bytes pass through Helper.ByteArrayToImage before the boxed image reaches
                // the setter.
                setter = Expression.Invoke(typeInfo.GetAcessors(pi.Name).SetterExpression, Param_1, Expression.Convert(Expression.Call(ToImage, readExpression), typeof(object)));
            }
            else if (IsEnum(pi))
            {
                // For a nullable enum such as a Status? backed by int, the value is read as int,
                // converted to Status? and boxed for the setter.
                setter = Expression.Invoke(typeInfo.GetAcessors(pi.Name).SetterExpression, Param_1, Expression.Convert(Expression.Convert(Expression.Convert(readExpression, type), pi.PropertyType), typeof(object)));
            }
            else
            {
                setter = Expression.Invoke(typeInfo.GetAcessors(pi.Name).SetterExpression, Param_1, Expression.Convert(readExpression, typeof(object)));
            }

            // A DBNull column sets default(PropertyType): null for reference and nullable types,
            // and 0 or false for value types, replacing whatever new T() left there.
            var defaultValue = Expression.Invoke(typeInfo.GetAcessors(pi.Name).SetterExpression, Param_1, Expression.Convert(Expression.Default(pi.PropertyType), typeof(object)));


            var impl = Expression.IfThenElse(Expression.Call(Param_0, IsDBNull, ordinal), defaultValue, setter);
            

            return Expression.Lambda<Action<DbDataReader, T>>(impl, Param_0, Param_1).Compile();
        }

        /// <summary>
        /// This is true only for Nullable&lt;enum&gt;; a plain enum is caught earlier by the check
        /// on the property type itself.
        /// </summary>
        private static bool IsEnum(PropertyInfo pi)
        {
            var pt = Nullable.GetUnderlyingType(pi.PropertyType);
            if (pt != null && pt.IsEnum)
                return true;
            return false;
        }

        /// <summary>
        /// This is also true for subclasses of Image such as Bitmap.
        /// </summary>
        private static bool IsImage(PropertyInfo pi)
        {
            return pi.PropertyType == typeof(Image) || pi.PropertyType.IsSubclassOf(typeof(Image));
        }

        private List<KeyValuePair<string, Action<DbDataReader, T>>> GetReaders(DbDataReader dataReader)
        {
            List<KeyValuePair<string, Action<DbDataReader, T>>> res = null;
            // When the counts match and every reader's column is present, all readers are used.
            if (dataReader.FieldCount == this.Readers.Count
                && this.Readers.Keys.All(k => Enumerable.Range(0, dataReader.FieldCount).Any(i => string.Equals(dataReader.GetName(i), k, StringComparison.OrdinalIgnoreCase))))
            {
                res = Readers.ToList();
            }
            else
            {
                // Otherwise the reader's columns are walked in order and only those with a reader
                // are kept, so 3 columns of which 2 match give 2 delegates. Properties whose
                // column is absent keep the value new T() gave them.
                res = new List<KeyValuePair<string, Action<DbDataReader, T>>>();
                for (int i = 0; i < dataReader.FieldCount; i++)
                {
                    Action<DbDataReader, T> setter;
                    var colName = dataReader.GetName(i);
                    if (this.Readers.TryGetValue(colName, out setter))
                        res.Add(new KeyValuePair<string, Action<DbDataReader, T>>(colName, setter));
                }
            }
            return res;
        }

        /// <summary>
        /// This explicit IObjectAdapter member returns the same lazy sequence as Read.
        /// </summary>
        System.Collections.IEnumerable IObjectAdapter.Read(DbDataReader dataReader)
        {
            return this.Read(dataReader);
        }

        /// <summary>
        /// This pairs each selected property's name with its type and current value. The filter
        /// matches property names exactly, not column names, and values are read only when the
        /// sequence is enumerated.
        /// </summary>
        public IEnumerable<KeyValuePair<string, ParameterValue>> ReadObject(T item, List<String> properties = null)
        {
            return properties == null ? Properties.Select(p => new KeyValuePair<string, ParameterValue>(p.Name, new ParameterValue() { Type = p.PropertyType, Value = typeInfo.Get(item, p.Name) })).AsEnumerable() :
                                        Properties.Where(p => properties.Exists(j => j == p.Name)).Select(p => new KeyValuePair<string, ParameterValue>(p.Name, new ParameterValue() { Type = p.PropertyType, Value = typeInfo.Get(item, p.Name) })).AsEnumerable();
        }

        /// <summary>
        /// The item is cast to T, so an item of another type throws InvalidCastException; the
        /// object overloads below behave the same way.
        /// </summary>
        public IEnumerable<KeyValuePair<string, ParameterValue>> ReadObject(object item, List<String> properties = null)
        {
            return ReadObject(((T)item), properties);
        }

        public P Get<P>(T iten, string propertyName)
        {
            // This is an unboxing cast, so P must match the stored type exactly; for example,
            // Get<long> on an int value throws InvalidCastException.
            return (P)Get(iten, propertyName);
        }

        public object Get(T iten, string propertyName)
        {
            return typeInfo.Get(iten, propertyName);
        }

        public void Set<P>(T iten, string propertyName, P value)
        {
            Set(iten, propertyName, (object)value);
        }

        public void Set(T iten, string propertyName, object value)
        {
            typeInfo.Set(iten, propertyName, value);
        }

        /// <summary>
        /// This needs a Key property whose value is a long, given the unboxing cast in
        /// Get&lt;P&gt;.
        /// </summary>
        public long GetKey(T iten)
        {
            return this.Get<long>(iten, this.KeyPropertyName);
        }
        public void SetKey(T iten, long value)
        {
            this.Set<long>(iten, this.KeyPropertyName, value);
        }

        public ReflectionCacheProperty<T> GetAcessor(string propertyName)
        {
            return typeInfo.GetAcessors(propertyName);
        }
        
        /// <summary>
        /// The constructor fills this list; each entry pairs an AutoSave property's type with the
        /// delegate that sets its reference property and returns it.
        /// </summary>
        public List<Tuple<Type, Func<T, long?, object>>> AutoSaveProperties { get; private set; }

        public P Get<P>(object iten, string propertyName)
        {
            return this.Get<P>((T)iten, propertyName);
        }

        public object Get(object iten, string propertyName)
        {
            return this.Get((T)iten, propertyName);
        }

        public void Set<P>(object iten, string propertyName, P value)
        {
            this.Set<P>((T)iten, propertyName, value);
        }

        public void Set(object iten, string propertyName, object value)
        {
            this.Set((T)iten, propertyName, value);
        }

        public long GetKey(object iten)
        {
            return this.GetKey((T)iten);
        }
        public void SetKey(object iten, long value)
        {
            this.SetKey((T)iten, value);
        }




        /// <summary>
        /// This explicit IObjectAdapter member returns the typed accessor through its interface.
        /// </summary>
        IReflectionCacheProperty IObjectAdapter.GetAcessor(string propertyName)
        {
            return this.GetAcessor(propertyName);
        }
    }
}
