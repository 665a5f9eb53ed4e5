/*
 * Maps objects to and from database rows: Read turns a DbDataReader into objects, and ReadObject
 * yields name and ParameterValue pairs, optionally only for listed properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace QuabeLor.Core.DataObjects
{
    public interface IObjectAdapter
    {
        IEnumerable Read(DbDataReader dataReader);
        IEnumerable<KeyValuePair<string, ParameterValue>> ReadObject(object item, List<string> properies = null);

        /// <summary>
        /// Get and Set come in generic and object forms, each naming the property to access.
        /// </summary>
        P Get<P>(object iten, string propertyName);
        object Get(object iten, string propertyName);
        void Set<P>(object iten, string propertyName, P value);
        void Set(object iten, string propertyName, object value);
        long GetKey(object iten);
        void SetKey(object iten, long value);
        IReflectionCacheProperty GetAcessor(string propertyName);
        String KeyColumnName { get; }
        SqlQueryBuilder QueryBuilder { get; }
        String KeyPropertyName { get; }
    }
}
