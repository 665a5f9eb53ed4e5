/*
 * Generic base exposing T as ModelType, hidden from script serialization, and an ExtensionProperty
 * marked dynamic. Both are marked NotMapped.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using System;
using System.Web.Script.Serialization;

namespace QuabeLor.Pages.MVC
{
    public class ExtensibleModel<T> where T: class, new()
    {
        [NotMapped]
        [ScriptIgnore()]
        public Type ModelType
        {
            get
            {
                return typeof(T);
            }
        }

        [NotMapped]
        [DynamicPropertyAttribute()]
        public Object ExtensionProperty { get; set; }
    }
}
