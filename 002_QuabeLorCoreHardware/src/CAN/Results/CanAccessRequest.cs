/*
 * Holds one access request reported by a CAN card: the card, the card serial, the direction, the
 * card-read and verification types, and the frame it came from. All constructors are private, so
 * instances are built only through the static factories. Each factory passes every value to the
 * full constructor, which chains through the two-argument one to set the type and the card. Tlc,
 * TipoVerificacoes and Tipo cannot change after creation, while the other properties have public
 * setters. ToString builds a single log line.
 */
namespace QuabeLor.Core.Hardware.CAN.Results
{
    using Enums;
    using QuabeLor.Core.Enums;
    using QuabeLor.Core.Hardware.CAN.Models;

    public class CanAccessRequest
    {
        public enum Tipos
        {
            Mxs_V = 0,
            Mxs_K = 1
        }

        public TipoLeituraCartoes Tlc { get; private set; }
        public TipoVerificacoes TipoVerificacoes { get; private set; }
        private Tipos _tipo;
        /// <summary>
        /// Read-only, backed by _tipo, which only the constructors set.
        /// </summary>
        public Tipos Tipo { get { return _tipo; } }
        public CanCard CanCard { get; set; }
        public string Serial { get; set; }
        public AcessoTipos Sentido { get; set; }
        public CanFrame FrameReceived { get; set; }

        private CanAccessRequest() { }

        /// <summary>
        /// Called only through the chain from the full constructor below.
        /// </summary>
        private CanAccessRequest(Tipos tipo, CanCard canCard)
            : this()
        {
            this._tipo = tipo;
            this.CanCard = canCard;
        }

        private CanAccessRequest(Tipos tipo, CanCard CanCard, string serial, AcessoTipos sentido,
             TipoLeituraCartoes tlc, TipoVerificacoes tipoVerificacoes, CanFrame requestFrame)
            : this(tipo, CanCard)
        {
            _tipo = tipo;
            Serial = serial;
            Sentido = sentido;
            Tlc = tlc;
            TipoVerificacoes = tipoVerificacoes;
            this.FrameReceived = requestFrame;
        }

        /// <summary>
        /// Each factory differs only in the Tipos value it passes to the constructor.
        /// </summary>
        public static CanAccessRequest Mxs_V(CanCard CanCard, string serial, AcessoTipos sentido, TipoLeituraCartoes tlc, TipoVerificacoes TipoVerificacoes, CanFrame frame)
        {
            return new CanAccessRequest(Tipos.Mxs_V, CanCard, serial, sentido, tlc, TipoVerificacoes, frame);
        }

        public static CanAccessRequest Mxs_K(CanCard CanCard, string serial, AcessoTipos sentido, TipoLeituraCartoes tlc, TipoVerificacoes TipoVerificacoes, CanFrame frame)
        {
            return new CanAccessRequest(Tipos.Mxs_K, CanCard, serial, sentido, tlc, TipoVerificacoes, frame);
        }

        public static CanAccessRequest Mxs_B18(CanCard CanCard, string serial, AcessoTipos sentido, TipoLeituraCartoes tlc, TipoVerificacoes TipoVerificacoes, CanFrame frame)
        {
            return new CanAccessRequest(Tipos.Mxs_V, CanCard, serial, sentido, tlc, TipoVerificacoes, frame);
        }

        public static CanAccessRequest Mxs_M20(CanCard CanCard, string serial, AcessoTipos sentido, TipoLeituraCartoes tlc, TipoVerificacoes TipoVerificacoes, CanFrame frame)
        {
            return new CanAccessRequest(Tipos.Mxs_V, CanCard, serial, sentido, tlc, TipoVerificacoes, frame);
        }

        public override string ToString()
        {
            string r = "CanAccessRequest:";
            // CanCard and Serial are dereferenced here, so ToString throws NullReferenceException
            // if a factory was given a null card or serial.
            r += " CanCardID:" + CanCard.CardID.ToString();
            r += " Tipo:" + Tipo.ToString();
            r += " Sentido:" + Sentido.ToString();
            r += " Serial:" + Serial.ToString();
            r += " TipoVerificacoes:" + TipoVerificacoes.ToString();
            r += " TipoLeituraCartoes:" + Tlc.ToString();
            return r;
        }
    }
}
