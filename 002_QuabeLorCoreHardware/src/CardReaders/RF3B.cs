using System;
using System.ComponentModel.Composition;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Leitor de cartão RF3B
    /// </summary>
    [Export(typeof(IHardware))]
    public class RF3B : CardReader<string, SerialTransport>
    {
        /// <summary>
        /// Start of File utilizado na serial do RF3B
        /// </summary>
        public const Char SOF = '%';

        /// <summary>
        /// End of File utilizado na serial do RF3B
        /// </summary>
        public const Char EOF = '?';

        /// <summary>
        /// Método para ler o RF3B via serial
        /// </summary>
        /// <param name="data">Dados recebidos da serial</param>
        /// <returns>Dados formatados</returns>
        public override string Parse(ref string data)
        {
            var dados = Parser.Frame(SOF, EOF, ref data, true);

            // Frames of 2 to 11 characters count as a broken read, so the buffer is cleared and ""
            // returned. Lengths 0 and 1 go on to the checks below.
            if (dados.Length > 1 && dados.Length < 12)
            {
                //Zera o valor achado
                data = "";
                return "";
            }

            var retorno = dados.Replace("\r", "").Replace("\n", "");

            if (retorno.Length <= 6)
                return "";

            // Drops two characters at each end. "XY0000123456ZW" gives "0000123456", which then
            // becomes "123456".
            var retornoOnly = retorno.Substring(2, retorno.Length - 4);

            // The six-zero test must come before the four-zero one, or a six-zero prefix would
            // keep two of its zeros.
            if (retornoOnly.StartsWith("000000"))
                return retornoOnly.Substring(6);

            if (retornoOnly.StartsWith("0000"))
                return retornoOnly.Substring(4);

            return retornoOnly;
        }

        /// <summary>
        /// Método para retornar o tipo do hardware
        /// </summary>
        public override int Tipo
        {
            get { return 1006; }
        }
    }
}
