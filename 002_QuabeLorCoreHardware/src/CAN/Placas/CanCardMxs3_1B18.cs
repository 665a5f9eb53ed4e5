/*
 * Builds the text command frames for one CAN card type and interprets the frames it exchanges with
 * that card, mostly by overriding hooks of CanCard. Outgoing requests are built by the frame
 * methods and queued with AddCommandToSend. Frame types are classified from the leading characters
 * of Cmd plus Data. Replies carrying version or reset data raise the matching events. An incoming
 * access frame is decoded into reader data and a direction, then passed to an access or canteen
 * event chosen by Mode. If that event returns a result, an "A" reply frame is queued back to the
 * same card.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware.CAN.Enums;
using QuabeLor.Core.Hardware.CAN.Models;
using QuabeLor.Core.Hardware.CAN.Results;
using System;

namespace QuabeLor.Core.Hardware.CAN.Placas
{
    public class CanCardMxs3_1B18 : CanCard
    {
        public CanCardMxs3_1B18(CANConvComm canconvcomm, Int64 bdid, int id, CanCardModes mode, TipoLeituraCartoes tlc,
            AcessoTipos sentido, CanCardTypes tipoCanCard, Int64 pontoAcessoId, Int64 refeitorioId) :
            base(canconvcomm, bdid, id, mode, tlc, sentido, tipoCanCard, pontoAcessoId, refeitorioId)
        {

        }
        /// <summary>
        /// Cmd "D" with Data "V" joins to "DV", which GetSendFrameType classifies as VersionFW, so
        /// this request waits for a reply.
        /// </summary>
        public override CanFrame VersaoFW()
        {
            return CanFrame.Create(0, CardID, "D", "V");
        }
        /// <summary>
        /// "D" + "Tt" joins to "DTt", the only three-character prefix GetSendFrameType tests, so
        /// the frame is classified as ResetUC.
        /// </summary>
        public override CanFrame ResetUC()
        {
            return CanFrame.Create(0, CardID, "D", "Tt");
        }
        /// <summary>
        /// The address halves and value are concatenated with no padding or separator, so callers
        /// must pass them already in the width the card expects. The resulting "DM..." falls to
        /// Unknown in GetSendFrameType.
        /// </summary>
        public override CanFrame EscritaE2Prom(string endH, string endL, string value)
        {
            return CanFrame.Create(0, CardID, "D", "M" + endH + endL + value);
        }
        public override CanFrame LeituraE2Prom(string endH, string endL, string qtd)
        {
            return CanFrame.Create(0, CardID, "D", "N" + endH + endL + qtd);
        }
        public override CanFrame DebugMode(bool liga)
        {
            if (liga)
                return CanFrame.Create(0, CardID, "D", "D1");
            else
                return CanFrame.Create(0, CardID, "D", "D0");
        }

        /// <summary>
        /// The length guards keep Substring from throwing on short frames. For example, Cmd "d"
        /// with Data "v1.2" joins to "dv1.2" and gives VersionFW, while a bare "d" gives Unknown.
        /// </summary>
        protected override CommandTypes GetReceivedFrameType(CanFrame frame)
        {
            string fullFrame = frame.Cmd + frame.Data;

            if (fullFrame.Length > 1 && fullFrame.Substring(0, 2) == "dr")
                return CommandTypes.ResetUC;
            else if (fullFrame.Length > 1 && fullFrame.Substring(0, 2) == "dv")
                return CommandTypes.VersionFW;
            else if (fullFrame.Length > 0 && fullFrame.Substring(0, 1) == "a")
                return CommandTypes.Access;
            else
                return CommandTypes.Unknown;
        }
        /// <summary>
        /// Only frames built by VersaoFW, ResetUC and SendEntradasResponse get a known type here.
        /// EEPROM and debug frames start with "DM", "DN" or "DD" and come out as Unknown.
        /// </summary>
        protected override CommandTypes GetSendFrameType(CanFrame frame)
        {
            string fullFrame = frame.Cmd + frame.Data;

            if (fullFrame.Length > 2 && fullFrame.Substring(0, 3) == "DTt")
                return CommandTypes.ResetUC;
            else if (fullFrame.Length > 1 && fullFrame.Substring(0, 2) == "DV")
                return CommandTypes.VersionFW;
            else if (fullFrame.Length > 0 && fullFrame.Substring(0, 1) == "A")
                return CommandTypes.Access;
            else
                return CommandTypes.Unknown;
        }
        /// <summary>
        /// Unknown frames are dropped silently. Only access frames go on to a reply, through
        /// handleAcessRequestReceived.
        /// </summary>
        protected override void HandleMessageReceivedFromCard(CanFrame frameReceived, CommandTypes tipoFrameReceived)
        {
            Log.Debug(CanCardIdentification() + "HandleMessageReceivedFromCard " + "tipoFrameReceived:" + tipoFrameReceived.ToString());

            switch (tipoFrameReceived)
            {
                case CommandTypes.Unknown:
                    break;
                case CommandTypes.ResetUC:
                    RaiseOnResetUCReceived(frameReceived.Data);
                    break;
                case CommandTypes.VersionFW:
                    RaiseOnVersaoReceived(frameReceived.Data);
                    break;
                case CommandTypes.Access:
                    handleAcessRequestReceived(frameReceived);
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Only reset and version replies raise events. The other listed types are accepted without
        /// action.
        /// </summary>
        protected override void HandleResponseReceived(CanFrame ResponseReceived, CommandTypes tipoFrameReceived)
        {
            Log.Debug(CanCardIdentification() + "HandleResponseReceived " + "ResponseReceived:" + ResponseReceived.ToString());

            switch (tipoFrameReceived)
            {
                case CommandTypes.ResetUC:
                    RaiseOnResetUCReceived(ResponseReceived.Data);
                    break;
                case CommandTypes.VersionFW:
                    RaiseOnVersaoReceived(ResponseReceived.Data);
                    break;
                case CommandTypes.DebugMode:
                    break;
                case CommandTypes.EepromWrite:
                    break;
                case CommandTypes.EepromRead:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The failure goes to the converter's error channel as well as the debug log, so listeners
        /// on CanConv see every missed reply.
        /// </summary>
        protected override void HandleNoResponse(CanFrame frameSent)
        {
            Log.Debug(CanCardIdentification() + "HandleNoResponse " + "frameSent:" + frameSent.ToString());
            CanConv.RaiseError(CanCardIdentification() + "No response received for frame:" + frameSent.ToString());
        }
        /// <summary>
        /// Only version and reset requests wait for an answer. Access replies are sent and not
        /// awaited, so HandleNoResponse is never reached for them through this method.
        /// </summary>
        protected override bool ShouldWaitResponse(CanFrame frameToSend, CommandTypes tipoCommando)
        {
            Log.Debug(CanCardIdentification() + "ShouldWaitResponse " + "tipoCommandoFrameToSend:" + tipoCommando.ToString());

            switch (tipoCommando)
            {
                case CommandTypes.VersionFW:
                case CommandTypes.ResetUC:
                    return true;
                case CommandTypes.Access:
                default:
                    return false;
            }
        }
        public override void SendVersaoFWRequest()
        {
            CanFrame frame = VersaoFW();
            AddCommandToSend(frame);
        }
        public override void SendResetUCRequest()
        {
            CanFrame frame = ResetUC();
            AddCommandToSend(frame);
        }
        public override void SendEscritaE2PromRequest(string endH, string endL, string value)
        {
            Log.Debug(CanCardIdentification() + "SendEscritaE2PromRequest not implemented");
        }
        public override void SendLeituraE2PromRequest(string endH, string endL, string qtd)
        {
            Log.Debug(CanCardIdentification() + "SendLeituraE2PromRequest not implemented");
        }
        public override void SendDebugModeRequest(bool liga)
        {
            Log.Debug(CanCardIdentification() + "SendDebugModeRequest not implemented");
        }
        /// <summary>
        /// The data is one result character, three time characters, a literal "0", then one
        /// direction character. Each is a raw char whose code is the value. For example, result
        /// value 1 at 14:05:30 gives codes 1, 14, 5, 30, then '0', then the direction's enum value.
        /// </summary>
        public override void SendEntradasResponse(CanAccessRequestResult res)
        {
            string cmd = "A";
            string data = GetAccessResultFrame(res.AccessResult) + GetHora(res.Hora) + "0" + GetSentidoFrame(res.Sentido);
            CanFrame frame = CanFrame.Create(0, CardID, cmd, data);
            AddCommandToSend(frame);
        }
        public override void SendMasterResponse()
        {
            Log.Debug(CanCardIdentification() + "SendMasterResponse not implemented");
        }
        public override void SendREXResponse(string pinoRecebido)
        {
            Log.Debug(CanCardIdentification() + "SendREXResponse not implemented");
        }
        public override void SendPortasResponse(string dataRecebido)
        {
            Log.Debug(CanCardIdentification() + "SendPortasResponse not implemented");
        }
        /// <summary>
        /// Data holds reader bytes followed by one direction character. It must be non-empty on the
        /// unforced path, or indexing its last character throws.
        /// </summary>
        private void handleAcessRequestReceived(CanFrame frameReceived)
        {
            AcessoTipos sentido;
            string dadoLido;

            string dadoRecebido = frameReceived.Data;

            // A ForcedSentido of Entrada or Saida overrides the card's direction character. The
            // value -5 forces NaoIdentificado. Any other value lets the last character decide: '1'
            // means Entrada, '9' means Saida, anything else means NaoIdentificado.
            if (ForcedSentido != AcessoTipos.Entrada && ForcedSentido != AcessoTipos.Saida && (int)ForcedSentido != -5)
            {
                switch (dadoRecebido[dadoRecebido.Length - 1])
                {
                    case '1':
                        sentido = AcessoTipos.Entrada;
                        break;
                    case '9':
                        sentido = AcessoTipos.Saida;
                        break;
                    default:
                        sentido = AcessoTipos.NaoIdentificado;
                        break;
                }
            }
            else
            {
                if ((int)ForcedSentido == -5)
                    sentido = AcessoTipos.NaoIdentificado;
                else
                    sentido = ForcedSentido;
            }

            // Every character except the last becomes its code as at least two decimal digits. For
            // example, codes 5 and 31 give "0531". Codes of 100 or more give three digits, so the
            // string length is not fixed per byte.
            dadoLido = "";
            for (int i = 0; i < (dadoRecebido.Length - 1); i++)
                dadoLido += ((byte)dadoRecebido[i]).ToString("00");

            CanAccessRequestResult req = null;

            // Rpnt and Access use the access event. The two canteen modes use the canteen event,
            // with Guiche or BiometriaSomente. Any other mode leaves req null, so no reply is
            // sent.
            switch (Mode)
            {
                case CanCardModes.Rpnt:
                case CanCardModes.Access:
                    req = RaiseOnAccessRequest(CanAccessRequest.Mxs_B18(this, dadoLido, sentido, Tlc, TipoVerificacoes.BiometriaSomente, frameReceived));
                    break;
                case CanCardModes.Refeitorio:
                    req = RaiseOnRefeitorioRequest(CanAccessRequest.Mxs_B18(this, dadoLido, sentido, Tlc, TipoVerificacoes.Guiche, frameReceived));
                    break;
                case CanCardModes.RefeitorioCartao:
                    req = RaiseOnRefeitorioRequest(CanAccessRequest.Mxs_B18(this, dadoLido, sentido, Tlc, TipoVerificacoes.BiometriaSomente, frameReceived));
                    break;
                default:
                    break;
            }

            if (req == null)
                return;

            // The locally decoded or forced direction overwrites whatever the handler set, so the
            // reply always echoes what this method derived.
            req.Sentido = sentido;

            SendEntradasResponse(req);
        }
        private string GetSentidoFrame(AcessoTipos sentido)
        {
            int num;
            string sent;

            num = (int)sentido;
            // The enum's integer value becomes one character with that code, not its decimal
            // digits.
            sent = ((char)num).ToString() ?? "";

            return sent;
        }
        /// <summary>
        /// Each time part becomes one character whose code is the number. For example, 14:05:30
        /// gives three characters with codes 14, 5 and 30.
        /// </summary>
        private string GetHora(DateTime dt)
        {
            string hora = "";
            hora += ((char)dt.Hour).ToString();
            hora += ((char)dt.Minute).ToString();
            hora += ((char)dt.Second).ToString();
            return hora;
        }
        private string GetAccessResultFrame(AccessResults result)
        {
            //01 permitido, 00 negado
            return ((char)result).ToString();
        }
    }
}
