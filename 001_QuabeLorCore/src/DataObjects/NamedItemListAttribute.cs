using System;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Core.DataObjects
{
    public class NamedItemListAttribute : System.Attribute
    {
        /// <summary>
        /// Attributo que define onde ir buscar a lista de itens a apresentar nas dropdownlist
        /// O nome do método, deve estar declarado no mesmo tipo do attributo, tem que ser "static" e tem que ter um tipo IEnumerable como valor de retorno
        /// </summary>
        /// <param name="methodName"></param>
        public NamedItemListAttribute(string methodName)
        {
            // The name is stored only; it is not checked here that the method exists, is static or
            // returns IEnumerable.
            MethodName = methodName;
        }

        /// <summary>
        /// Nome do método que returna a lista de itens
        /// </summary>
        public string MethodName { get; set; }

        public static NamedItemListAttribute Get(System.Type type)
        {
            // Only the first attribute is returned, and null when none is present; inherited
            // attributes are included.
            return type.GetCustomAttributes(typeof(NamedItemListAttribute), true).FirstOrDefault() as NamedItemListAttribute;
        }
    }
}
