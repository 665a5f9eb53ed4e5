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
            // inheritance. DataAnnotations' NotMapped (used by Entity) counts as well.
            return Attribute.GetCustomAttribute(prp, typeof(NotMapped)) != null
                || Attribute.GetCustomAttribute(prp, typeof(System.ComponentModel.DataAnnotations.Schema.NotMappedAttribute)) != null;
        }
    }
}
