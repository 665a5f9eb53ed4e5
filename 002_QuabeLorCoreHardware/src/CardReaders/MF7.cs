using System;
using System.ComponentModel.Composition;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Leitor de cartão MF7 (Futuro M14443)
    /// </summary>
    [Export(typeof(IHardware))]
    public class MF7 : CardReader<string, SerialTransport>
    {
        /// <summary>
        /// Start of File utilizado na serial do MF7
        /// </summary>
        public const Char SOF = (char)0x02;

        /// <summary>
        /// End of File utilizado na serial do MF7
        /// </summary>
        public const Char EOF = (char)0x03;

        /// <summary>
        /// Construtor da classe MF7
        /// </summary>
        public MF7()
        {
            // Same 9600 8N1 link as the other serial readers; the reader itself must be set the
            // same way.
            Transport.Port.BaudRate = 9600;
            Transport.Port.DataBits = 8;
            Transport.Port.Parity = System.IO.Ports.Parity.None;
            Transport.Port.StopBits = System.IO.Ports.StopBits.One;
        }

        /// <summary>
        /// Método para ler o MF7 via serial
        /// </summary>
        /// <param name="data">Dados recebidos da serial</param>
        /// <returns>Dados formatados</returns>
        public override string Parse(ref string data)
        {
            string tmp = Parser.Frame(SOF, EOF, ref data, true).Replace("\n", "").Replace("\r", "");
            // Frames shorter than 14 characters are cut to 8, longer ones to 14. A 12-character
            // frame gives its first 8, a 20-character frame its first 14.
            if (tmp.Length < 14)
                //Trata os DOB, DE, RNE, RNM...
                return StringUtils.SafeLeft(tmp, 8);
            else 
                return StringUtils.SafeLeft(tmp, 14);
        }

        /// <summary>
        /// Método para retornar o tipo do hardware
        /// </summary>
        public override int Tipo
        {
            get { return 1012; }
        }
    }
}
