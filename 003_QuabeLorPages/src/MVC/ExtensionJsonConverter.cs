/*
 * Lets JavaScriptSerializer handle ExpandoObject: serializing copies the object's key/value pairs
 * into a plain dictionary, and deserializing creates an instance of the requested type and fills
 * the properties whose names appear as JSON keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Web.Script.Serialization;
using QuabeLor.Core.DataObjects;

namespace QuabeLor.Pages.MVC
{
    public class ExtensionJsonConverter : JavaScriptConverter
    {
        public override object Deserialize(
            IDictionary<string, object> dictionary,
            Type type,
            JavaScriptSerializer serializer)
        {
            var refType = ReflectionCache.Get(type);
            object oRet = refType.New();
            foreach(var prop in refType.Properties)
            {
                // JSON keys with no matching property are ignored, and properties missing from the
                // JSON keep the value that New() gave them.
                if (!dictionary.ContainsKey(prop.Name))
                    continue;
                refType.Set(oRet, prop.Name, dictionary[prop.Name]);

            }
            return oRet;
        }

        public override IDictionary<string, object> Serialize(
            object obj, JavaScriptSerializer serializer)
        {
            var result = new Dictionary<string, object>();
            var refType = ReflectionCache.Get(obj.GetType());

            // ExpandoObject exposes its members as IDictionary<string, object>, so its pairs are
            // copied unchanged into the result.
            var dictionary = obj as IDictionary<string, object>;
            foreach (KeyValuePair<string, object> item in dictionary)
                result.Add(item.Key, item.Value);
            return result;


        }

        public override IEnumerable<Type> SupportedTypes
        {
            get
            {
                return new ReadOnlyCollection<Type>(
                    new[] { typeof(ExpandoObject) });
            }
        }
    }

}
