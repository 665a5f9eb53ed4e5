/*
 * Caches reflection data per type and builds typed property accessors. ReflectionCache keeps one
 * ReflectionCacheType<T> per Type, created by a factory that closes the generic over the requested
 * type. ReflectionCacheProperty<T> builds getter and setter expression trees in its constructor
 * and compiles each into a delegate on first use, then reuses it. The object-typed interface
 * methods cast the item to T and forward to the typed ones.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;


namespace QuabeLor.Core.DataObjects
{
    public static class ReflectionCache
    {
        public static readonly Cache<Type, IReflectionCacheType> Instance;



        static ReflectionCache()
        {
            // Activator needs ReflectionCacheType<> to have a public parameterless constructor;
            // the cast gives the interface view of the new instance.
            Instance = new Cache<Type, IReflectionCacheType>(p => Activator.CreateInstance(typeof(ReflectionCacheType<>).MakeGenericType(p)) as IReflectionCacheType);
        }

        public static ReflectionCacheType<T> Get<T>()
        {
            // Returns the same cached instance as Get(typeof(T)), viewed as the typed class.
            return Get(typeof(T)) as ReflectionCacheType<T>;
        }

        public static IReflectionCacheType Get(Type type)
        {
            return ReflectionCache.Instance.Get(type);
        }

        public static IReflectionCacheType Get(object type)
        {
            // Uses the object's runtime type, so an instance of a derived class maps to the
            // derived type's entry.
            return ReflectionCache.Instance.Get(type.GetType());
        }
    }


    /// <summary>
    /// Gerenciador de Cache para leitura rápida de tipos de dados.
    /// </summary>
    /// <typeparam name="T">Tipo que será analisado no Cache</typeparam>
    public class ReflectionCacheProperty<T> : IReflectionCacheProperty
    {
        public Type PropertyType { get; private set; }

        public Expression<Func<T, object>> GetterExpression { get; private set; }
        public Expression<Action<T, object>> SetterExpression { get; private set; }
        private Func<T, object> Getter;
        private Action<T, object> Setter;


        NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        public ReflectionCacheProperty(PropertyInfo pi)
        {
            GetterExpression = CreatePropertyGet(pi);
            SetterExpression = CreatePropertySet(pi);

            PropertyType = pi.PropertyType;
        }

        private Expression<Func<T, object>> CreatePropertyGet(PropertyInfo pi)
        {
            // Write-only properties get no getter expression.
            if (!pi.CanRead) return null;

            var tThis = Expression.Parameter(typeof(T));
            // Convert to object boxes value types; for example, an int property is returned as a
            // boxed int.
            var propertyGet = Expression.Convert(Expression.Property(tThis, pi), typeof(object));
            var lambda = Expression.Lambda<Func<T, object>>(propertyGet, tThis);

            return lambda;
        }

        private Expression<Action<T, object>> CreatePropertySet(PropertyInfo pi)
        {
            // Read-only properties get no setter expression.
            if (!pi.CanWrite) return null;

            var tThis = Expression.Parameter(typeof(T));
            var oValue = Expression.Parameter(typeof(object));
            // Convert from object unboxes for value-type properties, so the value must have the
            // exact type: a boxed 0L fits a long property, while a boxed int 0 throws
            // InvalidCastException.
            var propertyAssign = Expression.Assign(Expression.Property(tThis, pi), Expression.Convert(oValue, pi.PropertyType));
            var lambda = Expression.Lambda<Action<T, object>>(propertyAssign, tThis, oValue);
            return lambda;
        }

        public object Get(T iten)
        {

            // Compiled on the first call and kept in the field for later calls.
            if (Getter == null) Getter = GetterExpression.Compile();
            return Getter(iten);
        }

        public void Set(T iten, object value)
        {
            try
            {
                if (Setter == null) Setter = SetterExpression.Compile();
                Setter(iten, value);
            }
            catch (Exception ex)
            {
                // Logs at debug level, then rethrows with the original stack trace.
                Log.DebugException("Setter___", ex);
                throw;
            }
        }

        object IReflectionCacheProperty.Get(object iten)
        {
            return Get((T)iten);
        }

        void IReflectionCacheProperty.Set(object iten, object value)
        {
            Set((T)iten, value);
        }
    }
}
