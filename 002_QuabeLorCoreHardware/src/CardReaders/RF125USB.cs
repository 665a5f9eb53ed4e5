using System.ComponentModel.Composition;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Leitor de cartão RF125
    /// </summary>
    [Export(typeof(IHardware))]
    public class RF125USB : CardReader<string, USBTransport>
    {
        /// <summary>
        /// Passes straight through to the transport; the reader keeps no value of its own.
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject
        {
            get
            {
                return Transport.SynchronizingObject;
            }
            set
            {
                Transport.SynchronizingObject = value;
            }
        }

        /// <summary>
        /// Construtor da classe RF125
        /// </summary>
        public RF125USB()
        {
        }

        /// <summary>
        /// Leitura não é feita via serial; o transporte USB entrega o cartão
        /// </summary>
        /// <param name="data">Dados recebidos da serial</param>
        /// <returns>Dados formatados</returns>
        public override string Parse(ref string data)
        {
            // Always empty, because the card number comes from the USB transport rather than from
            // a text buffer.
            return "";
        }

        /// <summary>
        /// Método para retornar o tipo do hardware
        /// </summary>
        public override int Tipo
        {
            get { return 1013; }
        }
    }
}
