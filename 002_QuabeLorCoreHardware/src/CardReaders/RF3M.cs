/*
 * A card reader over USBTransport, exported through MEF as IHardware so that a composition
 * container can discover it. It forwards to the base class only card strings of length 8 or 14,
 * and logs the rest.
 */
namespace QuabeLor.Core.Hardware.CardReaders
{
    using QuabeLor.Core.Hardware;
    using NLog;
    using System.ComponentModel.Composition;
    [Export(typeof(IHardware))]
    public class RF3M : CardReader<string, USBTransport>
    {
        protected NLog.Logger Log = LogManager.GetLogger("TransportCommunication");

        public RF3M() { }

        public override string Parse(ref string data)
        {
            return "";
        }

        protected override void RaiseNewCard(string card)
        {
            // For example, a 10-character string is dropped and logged together with this reader's
            // Tipo value.
            if ( card.Length == 8 || card.Length == 14)
                base.RaiseNewCard(card);
            else
                Log.Debug("Tamanho de cartão invalido para o tipo de leitor :" + Tipo.ToString());
        }

        public override int Tipo
        {
            get
            {
                return 0x3F0;
            }
        }
    }
}
