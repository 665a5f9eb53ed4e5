/*
 * Looks up object adapters by type through the Cache base, passing a factory that builds
 * ObjectAdapter<T> directly or by reflection from a runtime Type; a shared static instance is
 * provided.
 */
using System;

namespace QuabeLor.Core.DataObjects
{
	public class AdapterCache : Cache<Type, IObjectAdapter>
	{
		public static readonly AdapterCache Instance = new AdapterCache();

		public AdapterCache()
			: base(null)
		{
		}

		public ObjectAdapter<T> Get<T>() where T : class, new()
		{
			return Get(typeof(T), j => new ObjectAdapter<T>()) as ObjectAdapter<T>;
		}

		public IObjectAdapter Get(Type type)
		{
			return Get(type, MakeAdapter);
		}

		public IObjectAdapter MakeAdapter(Type type)
		{
			return Activator.CreateInstance(typeof(ObjectAdapter<>).MakeGenericType(type)) as IObjectAdapter;
		}
	}
}
