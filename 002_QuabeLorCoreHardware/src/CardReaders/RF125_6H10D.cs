using System;
using System.ComponentModel.Composition;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Leitor de cartão RF125 in SD.FL.170.6H10D.152 hard coded
    /// </summary>
    [Export(typeof(IHardware))]
    public class RF125_6H10D : CardReader<string, SerialTransport>
    {
        /// <summary>
        /// Start of File utilizado na serial do RF125
        /// </summary>
        public const Char SOF = (char)0x02;

        /// <summary>
        /// End of File utilizado na serial do RF125
        /// </summary>
        public const Char EOF = (char)0x03;

        /// <summary>
        /// Construtor da classe RF125
        /// </summary>
        public RF125_6H10D()
        {
            Transport.Port.BaudRate = 9600;
            Transport.Port.DataBits = 8;
            Transport.Port.Parity = System.IO.Ports.Parity.None;
            Transport.Port.StopBits = System.IO.Ports.StopBits.One;
        }

        /// <summary>
        /// Método para ler o RF125 via serial
        /// </summary>
        /// <param name="data">Dados recebidos da serial</param>
        /// <returns>Dados formatados</returns>
        public override string Parse(ref string data)
        {
            // Takes at most 10 characters of the framed data without CR/LF, then drops the first
            // 4. "0102ABCDEF99" gives "0102ABCDEF" and returns "ABCDEF". Anything shorter than 10
            // returns "".
            var retorno = StringUtils.SafeLeft(Parser.Frame(SOF, EOF, ref data, true).Replace("\r","").Replace("\n",""), 10);
            return retorno.Length == 10 ? retorno.Substring(4) : "";
        }

        /// <summary>
        /// Método para retornar o tipo do hardware
        /// </summary>
        public override int Tipo
        {
            get { return 1020; }
        }
    }
}
