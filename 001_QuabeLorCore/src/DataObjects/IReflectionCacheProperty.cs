/*
 * Accessor that gets or sets one property value on objects.
 */
using System;

namespace QuabeLor.Core.DataObjects
{
    public interface IReflectionCacheProperty
    {
        object Get(object iten);
        void Set(object iten, object value);
        Type PropertyType { get; }
    }
}
