using System;
using System.Linq;
using System.Reflection;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Nome da coluna da base de dados associada a uma propriedade.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ColumnAttribute : Attribute
    {
        public string Name { get; private set; }

        public ColumnAttribute(string name = "")
        {
            Name = name;
        }

        /// <summary>
        /// O nome da coluna: o do atributo quando não é vazio, senão o nome da propriedade.
        /// </summary>
        public static string GetName(PropertyInfo prp)
        {
            var att = prp.GetCustomAttributes(typeof(ColumnAttribute), true).Cast<ColumnAttribute>()
                .FirstOrDefault(a => !string.IsNullOrEmpty(a.Name));
            return att == null ? prp.Name : att.Name;
        }
    }
}
