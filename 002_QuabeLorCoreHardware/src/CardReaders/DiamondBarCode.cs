using System;
using System.ComponentModel.Composition;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Utils;
using NLog;

namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Leitor de Codigo de barras Diamond ExcelPoint
    /// </summary>
    [Export(typeof(IHardware))]
    public class DiamondBarCode : CardReader<string, SerialTransport>
    {
        
        /// <summary>
        /// Start of File utilizado na serial do leitor Diamond
        /// </summary>
        public const Char SOF = (char)0x02;

        /// <summary>
        /// End of File utilizado na serial do leitor Diamond
        /// </summary>
        public const Char EOF = (char)0x03;
        
        /// <summary>
        /// Construtor da classe DiamondBarCode
        /// </summary>
        public DiamondBarCode()
        {
            // 9600 baud, 8 data bits, no parity and one stop bit. These must match the scanner's
            // own serial settings or frames arrive garbled.
            Transport.Port.BaudRate = 9600;
            Transport.Port.DataBits = 8;
            Transport.Port.Parity = System.IO.Ports.Parity.None;
            Transport.Port.StopBits = System.IO.Ports.StopBits.One;
        }

        /// <summary>
        /// Método para ler o leitor Diamond via serial
        /// </summary>
        /// <param name="data">Dados recebidos da serial</param>
        /// <returns>Dados formatados</returns>
        public override string Parse(ref string data)
        {
            // CR and LF are removed after the frame is cut out, so a line break the scanner sends
            // inside the STX/ETX pair never ends up in the code.
            return Parser.Frame(SOF, EOF, ref data, true).Replace("\n", "").Replace("\r", "");
        }

        /// <summary>
        /// Método para retornar o tipo do hardware
        /// </summary>
        public override int Tipo
        {
            get { return 1014; }
        }
    }
}
