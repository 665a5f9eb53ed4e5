using System;
using System.Linq;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Attributo que deve ser utilizado qundo a propriedade chave/ID tem que ser inseridas explicitamente
    /// </summary>
    public class InsertKeyAttribute : System.Attribute
    {
        public static bool Exists(Type type)
        {
            // Inherited attributes count too, so a subclass of a marked type is also treated as
            // marked.
            return type.GetCustomAttributes(typeof(InsertKeyAttribute), true).Any();
        }
    }
}
