/*
 * Per-type reflection cache: gets or sets a property by name, lists the type's properties, returns
 * one property's accessors, and creates new instances.
 */
namespace QuabeLor.Core.DataObjects
{
    using System.Reflection;

    public interface IReflectionCacheType
    {
        object Get(object iten, string propertyName);
        void Set(object iten, string propertyName, object value);
        PropertyInfo[] Properties { get; }
        IReflectionCacheProperty GetAcessors(string propertyName);

        object New();
    }
}
