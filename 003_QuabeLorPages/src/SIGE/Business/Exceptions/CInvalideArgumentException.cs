using System;

namespace SIGE.Business.Exceptions
{
    /// <summary>
    /// Argumento inválido: indica onde (o método ou widget) e porquê.
    /// </summary>
    public class CInvalideArgumentException : ArgumentException
    {
        public CInvalideArgumentException(string where, string message) : base(where + ": " + message)
        {
        }

        /// <summary>
        /// Lança a exceção quando o valor é nulo.
        /// </summary>
        public static void CheckNull(object value, string name)
        {
            if (value == null)
                throw new CInvalideArgumentException(name, "Value cannot be null");
        }
    }
}
