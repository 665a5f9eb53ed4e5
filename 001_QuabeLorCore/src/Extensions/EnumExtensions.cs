using System;
using System.ComponentModel;
using System.Reflection;

namespace QuabeLor.Core.Extensions
{
    /// <summary>
    /// Métodos de extensão para Enumerations (<see cref="Enum"/>)
    /// Provém métodos que retornam o valor da propriedade <see cref="Description"/> do item da enumeração.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        ///  Retorna o valor da propriedade <see cref="Description"/> do item da enumeração.
        /// </summary>
        /// <param name="enumValue">Item da enumeração.</param>
        /// <returns>Valor da propriedade <see cref="Description"/> do item da enumeração.</returns>
        /// <exception cref="ArgumentException">O item da enumeração não existe.</exception>
        public static string GetDescription(this Enum enumValue)
        {
            // For a value with no named member, or a combination of flags, GetField returns null
            // and GetCustomAttribute throws.
            var enumField = enumValue.GetType().GetField(enumValue.ToString());

            var attr = Attribute.GetCustomAttribute(enumField, typeof(DescriptionAttribute)) as DescriptionAttribute;

            if (attr != null)
            {
                return attr.Description;
            }

            // Also thrown when the member exists but has no Description attribute.
            throw new ArgumentException("Item não encontrado.", "enumValue");
        }


    }
}
