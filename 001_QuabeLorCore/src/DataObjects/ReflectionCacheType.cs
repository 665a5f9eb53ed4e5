/*
 * Caches reflection data for one type T: its public properties, per-property accessor objects
 * built by name, and a compiled delegate for the parameterless constructor. Typed members work on
 * T; the object overloads and explicit interface members cast to T and forward, so callers can use
 * it without knowing T.
 */
using NLog;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace QuabeLor.Core.DataObjects
{
    public class ReflectionCacheType<T> : IReflectionCacheType
    {
        Cache<string, ReflectionCacheProperty<T>> propertiesAcessors;
        Func<T> Constructor;
        public PropertyInfo[] Properties { get; private set; }

        Logger Log = LogManager.GetCurrentClassLogger();
        public ReflectionCacheType()
        {
            // The lambda matches names case-sensitively and throws for an unknown one; it reads
            // Properties when it runs, not when it is created.
            propertiesAcessors = new Cache<string, ReflectionCacheProperty<T>>(p =>
            {
                var prop = Properties.FirstOrDefault(j => j.Name == p);

                if (prop == null)
                    throw new Exception("Nome não encontrado:" + p);

                return new ReflectionCacheProperty<T>(prop);
            });

            Properties = typeof(T).GetProperties();

            // Compile a delegate for the parameterless constructor, if the type has one
            if (typeof(T).GetConstructor(new Type[] { }) != null)
                Constructor = Expression.Lambda<Func<T>>(Expression.New(typeof(T))).Compile();
        }

        public object Get(T iten, String propertyName)
        {
            return propertiesAcessors.Get(propertyName).Get(iten);
        }

        /// <summary>
        /// Returns null for an unknown name, whereas Get and Set throw through the accessor cache.
        /// </summary>
        public PropertyInfo GetPropertyInfo(String name)
        {
            return Properties.FirstOrDefault(p => p.Name == name);
        }
        /// <summary>
        /// The cast unboxes exactly, so reading an int property as Get&lt;long&gt; throws
        /// InvalidCastException instead of widening.
        /// </summary>
        public J Get<J>(T iten, String propertyName)
        {
            return (J)propertiesAcessors.Get(propertyName).Get(iten);
        }


        public bool ExistsCaseInsencitive(string propertyName)
        {
            return Properties.FirstOrDefault(p => p.Name.ToLower() == propertyName.ToLower()) != null;
        }

        /// <summary>
        /// Requires an exact name and the exact property type; a base or derived type of J does not
        /// match.
        /// </summary>
        public bool Exists<J>(T iten, String propertyName)
        {
            return Properties.FirstOrDefault(p => p.Name == propertyName && p.PropertyType == typeof(J)) != null;
        }

        public void Set(T iten, String propertyName, Object value)
        {

            propertiesAcessors.Get(propertyName).Set(iten, value);
        }

        /// <summary>
        /// Passing an object that is not a T throws InvalidCastException here.
        /// </summary>
        public object Get(object iten,String propertyName)
        {
            return Get((T)iten, propertyName);
        }


        public void Set(object iten, string propertyName, object value)
        {
            Set((T)iten, propertyName, value);
        }

        public ReflectionCacheProperty<T> GetAcessors(String propertyName)
        {
            return propertiesAcessors.Get(propertyName);
        }

        IReflectionCacheProperty IReflectionCacheType.GetAcessors(string propertyName)
        {
            return GetAcessors(propertyName);
        }

        /// <summary>
        /// Without a parameterless constructor this yields default(T), null for reference types,
        /// rather than throwing.
        /// </summary>
        public T New()
        {
            if (Constructor == null)
                return default(T);

            return Constructor();
        }
        object IReflectionCacheType.New()
        {
            return New();
        }
    }
}
