using System;
using System.Reflection;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Indica que a propriedade associada, não pertence ao modelo (DataBase)
    /// </summary>
    public class NotMapped : System.Attribute
    {
        public static bool Exists(PropertyInfo prp)
        {
            // This overload also searches inherited attributes; it is not a one-off exception to
            // inheritance.
            return Attribute.GetCustomAttribute(prp, typeof(NotMapped)) != null;
        }
    }
}
