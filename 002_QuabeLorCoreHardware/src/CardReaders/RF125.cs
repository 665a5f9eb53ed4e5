using System;
using System.ComponentModel.Composition;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Leitor de cartão RF125
    /// </summary>
    [Export(typeof(IHardware))]
    public class RF125 : CardReader<string, SerialTransport>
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
        public RF125()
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
            // At most the first 10 characters of the framed data with CR and LF removed. The same
            // frame "0102ABCDEF99" gives "0102ABCDEF" here, all 10 kept.
            return StringUtils.SafeLeft(Parser.Frame(SOF, EOF, ref data, true).Replace("\r","").Replace("\n",""), 10);
        }

        /// <summary>
        /// Método para retornar o tipo do hardware
        /// </summary>
        public override int Tipo
        {
            get { return 1004; }
        }
    }
}
