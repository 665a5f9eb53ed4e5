using System;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Define o tamada máximo de uma propriedade.
    /// </summary>
    public class MaxLength : System.Attribute
    {
        public MaxLength(int maxLength)
        {
            // No range check is made, so zero or negative values are accepted.
            Length = maxLength;
        }

        /// <summary>
        /// Tamanho máximo que pode ter a proriedade
        /// </summary>
        public int Length { get; set; }
    }

}
