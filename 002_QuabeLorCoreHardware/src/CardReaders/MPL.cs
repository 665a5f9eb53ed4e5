using System.ComponentModel.Composition;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Leitor de Codigo de barras MPL
    /// </summary>
    [Export(typeof(IHardware))]
    public class MPL : CardReader<string, SerialTransport>
    {

        /// <summary>
        /// Construtor da classe MPL
        /// </summary>
        public MPL()
        {
            Transport.Port.BaudRate = 9600;
            Transport.Port.DataBits = 8;
            Transport.Port.Parity = System.IO.Ports.Parity.None;
            Transport.Port.StopBits = System.IO.Ports.StopBits.One;

            Transport.UseTimeOutMessage = true;
        }

        /// <summary>
        /// Método para ler o MPL via serial
        /// </summary>
        /// <param name="data">Dados recebidos da serial</param>
        /// <returns>Dados formatados</returns>
        public override string Parse(ref string data)
        {
            // This reader has no framing, so length alone decides a complete read. Under 10
            // characters returns null and keeps the buffer for the next call.
            if (data.Length < 10) return null;
            string retorno = StringUtils.SafeLeft(data, 10);
            // The whole buffer is dropped, including anything after the tenth character. For
            // example, "1234567890AB" yields "1234567890" and leaves "".
            data = "";
            return retorno;
        }
        /// <summary>
        /// Método para retornar o tipo do hardware
        /// </summary>
        public override int Tipo
        {
            get { return 1019; }
        }
    }
}
