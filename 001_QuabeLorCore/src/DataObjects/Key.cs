using System.Reflection;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Atributo que indica que a propriedade a que este atributo esta associado é a propriedade key
    /// </summary>
    public class Key : ColumnAttribute
    {
        /// <summary>
        /// An empty name means the column name comes from the property name.
        /// </summary>
        public Key(string name = "") : base(name) { }
        public static bool Exists(PropertyInfo prp)
        {
            // The inherit flag is true here, unlike NotMapped.Exists.
            return System.Attribute.GetCustomAttribute(prp, typeof(Key), true) != null;
        }
    }
}
