using System;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Nome da tabela da base de dados associada a uma classe.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class Table : Attribute
    {
        public string Name { get; private set; }

        public Table(string name)
        {
            Name = name;
        }

        /// <summary>
        /// O nome da tabela: o do atributo quando não é vazio, senão o nome do tipo.
        /// </summary>
        public static string GetName(Type type)
        {
            var att = Attribute.GetCustomAttribute(type, typeof(Table), true) as Table;
            return att == null || string.IsNullOrEmpty(att.Name) ? type.Name : att.Name;
        }
    }
}
