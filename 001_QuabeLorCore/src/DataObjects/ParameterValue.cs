using System;


namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Valor para atualização de parametro. Utilizado quando for necessário informar o tipo de dado a ser alterado.
    /// </summary>
    public class ParameterValue
    {
        /// <summary>
        /// Construtor padrão. Valor inicial é nulo.
        /// </summary>
        public ParameterValue() { }

        /// <summary>
        /// Construtor parametrizado.
        /// </summary>
        /// <param name="type">Tipo do dado que é passado como valor.</param>
        /// <param name="value">Valor que será utilizado.</param>
        public ParameterValue(Type type, object value)
        {
            Value = value;
            Type = type;
        }

        /// <summary>
        /// O valor a ser utilizado como parametro.
        /// </summary>
        public object Value { get; set; }


        /// <summary>
        /// O tipo do dado a ser utilizado.
        /// </summary>
        public Type Type { get; set; }
    }
}
