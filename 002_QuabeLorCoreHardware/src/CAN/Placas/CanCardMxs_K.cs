/*
 * Drives one Mxs_K card on a CAN converter by turning commands into text frames and text frames
 * back into CommandTypes. VersaoFW, ResetUC, EscritaE2Prom, LeituraE2Prom and DebugMode build
 * maintenance frames with Cmd "D", and the Send...Request methods queue them with
 * AddCommandToSend. A frame is classed from its Cmd plus Data: upper-case prefixes for sent text,
 * lower-case for received text. Frames the card starts are answered straight away with a reply
 * frame. For access frames, the answer is the result of the access or refeitorio event chosen by
 * Mode.
 */
using System;
using QuabeLor.Core.Hardware.CAN.Enums;
using QuabeLor.Core.Hardware.CAN.Models;
using QuabeLor.Core.Hardware.CAN.Results;
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware.CAN.Placas
{
    public class CanCardMxs_K : CanCard
    {
        /// <summary>
        /// Every argument goes unchanged to the CanCard constructor. The class keeps no fields of
        /// its own, so CardID, Mode, Tlc and ForcedSentido all come from the base.
        /// </summary>
        public CanCardMxs_K(CANConvComm canconvcomm, long bdid, int id, CanCardModes mode, TipoLeituraCartoes tlc, AcessoTipos sentido, CanCardTypes tipoCanCard, long pontoAcessoId, long refeitorioId) :
            base(canconvcomm, bdid, id, mode, tlc, sentido, tipoCanCard, pontoAcessoId, refeitorioId)
        {
        }

        #region Commandos de Envio

        /// <summary>
        /// Cmd "D" plus data "V" gives the text "DV". GetSendFrameType classes that as VersionFW,
        /// and ShouldWaitResponse answers true for it.
        /// </summary>
        public override CanFrame VersaoFW()
        {
            return CanFrame.Create(0, CardID, "D", "V");
        }

        public override CanFrame ResetUC()
        {
            // The data is "Tt", so the outgoing text is "DTt", which GetSendFrameType classes as
            // ResetUC.
            return CanFrame.Create(0, CardID, "D", "Tt");
        }

        /// <summary>
        /// The address halves and the value are joined as given, with no length or format check.
        /// For example, "00", "1A" and "FF" give data "M001AFF" and text "DM001AFF", which is
        /// classed EepromWrite.
        /// </summary>
        public override CanFrame EscritaE2Prom(string endH, string endL, string value)
        {
            return CanFrame.Create(0, CardID, "D", "M" + endH + endL + value);
        }

        /// <summary>
        /// Same layout as the write, with "N" in place of "M", so the text starts "DN" and is
        /// classed EepromRead.
        /// </summary>
        public override CanFrame LeituraE2Prom(string endH, string endL, string qtd)
        {
            return CanFrame.Create(0, CardID, "D", "N" + endH + endL + qtd);
        }

        /// <summary>
        /// Both "D1" and "D0" give text starting "DD", which is classed DebugMode.
        /// </summary>
        public override CanFrame DebugMode(bool liga)
        {
            if (liga)
                return CanFrame.Create(0, CardID, "D", "D1");
            else
                return CanFrame.Create(0, CardID, "D", "D0");
        }

        #endregion

        #region Envio e Recebimento Comandos Assincronos

        /// <summary>
        /// Matching is case-sensitive, so only lower-case prefixes are recognised here.
        /// </summary>
        protected override CommandTypes GetReceivedFrameType(CanFrame frame)
        {
            var s = frame.Cmd + frame.Data;

            // A ResetUC reply needs at least one character after "dr"; the other "d" replies need
            // only their two letters. After these, a single leading a, o, b or m classes a frame
            // as Access, Door, Rex or Master, and anything else is Unknown.
            if (s.Length > 2 && s.Substring(0, 2) == "dr")
                return CommandTypes.ResetUC;
            else if (s.Length > 1 && s.Substring(0, 2) == "dv")
                return CommandTypes.VersionFW;
            else if (s.Length > 1 && s.Substring(0, 2) == "dm")
                return CommandTypes.EepromWrite;
            else if (s.Length > 1 && s.Substring(0, 2) == "dn")
                return CommandTypes.EepromRead;
            else if (s.Length > 1 && s.Substring(0, 2) == "dd")
                return CommandTypes.DebugMode;

            else if (s.Length > 0 && s.Substring(0, 1) == "a")
                return CommandTypes.Access;
            else if (s.Length > 0 && s.Substring(0, 1) == "o")
                return CommandTypes.Door;
            else if (s.Length > 0 && s.Substring(0, 1) == "b")
                return CommandTypes.Rex;
            else if (s.Length > 0 && s.Substring(0, 1) == "m")
                return CommandTypes.Master;

            else
                return CommandTypes.Unknown;
        }

        /// <summary>
        /// ResetUC needs the full "DTt". The replies built below with lower-case Cmd "o" and "b"
        /// match no prefix here and are classed Unknown, which ShouldWaitResponse also answers
        /// false.
        /// </summary>
        protected override CommandTypes GetSendFrameType(CanFrame frame)
        {
            var s = frame.Cmd + frame.Data;

            if (s.Length > 2 && s.Substring(0, 3) == "DTt")
                return CommandTypes.ResetUC;
            else if (s.Length > 1 && s.Substring(0, 2) == "DV")
                return CommandTypes.VersionFW;
            else if (s.Length > 1 && s.Substring(0, 2) == "DM")
                return CommandTypes.EepromWrite;
            else if (s.Length > 1 && s.Substring(0, 2) == "DN")
                return CommandTypes.EepromRead;
            else if (s.Length > 1 && s.Substring(0, 2) == "DD")
                return CommandTypes.DebugMode;

            else if (s.Length > 0 && s.Substring(0, 1) == "A")
                return CommandTypes.Access;
            else if (s.Length > 0 && s.Substring(0, 1) == "O")
                return CommandTypes.Door;
            else if (s.Length > 0 && s.Substring(0, 1) == "B")
                return CommandTypes.Rex;
            else if (s.Length > 0 && s.Substring(0, 1) == "M")
                return CommandTypes.Master;

            else
                return CommandTypes.Unknown;
        }

        /// <summary>
        /// ResetUC and VersionFW raise their events with the frame's Data. Access, Rex and Master
        /// go to the private handlers below. Unknown, DebugMode and the EEPROM types are only
        /// logged.
        /// </summary>
        protected override void HandleMessageReceivedFromCard(CanFrame frameReceived, CommandTypes tipoFrameReceived)
        {
            Log.Debug(CanCardIdentification() + "HandleMessageReceivedFromCard tipoFrameReceived:" + tipoFrameReceived.ToString());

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
                case CommandTypes.DebugMode:
                    break;
                case CommandTypes.EepromWrite:
                    break;
                case CommandTypes.EepromRead:
                    break;
                case CommandTypes.Access:
                    handleAcessRequestReceived(frameReceived);
                    break;
                case CommandTypes.Door:
                    // The door data goes back unchanged under Cmd "o"; this board raises no door
                    // event.
                    SendPortasResponse(frameReceived.Data);
                    break;
                case CommandTypes.Rex:
                    handleRexRequestReceived(frameReceived);
                    break;
                case CommandTypes.Master:
                    handleMasterRequestReceived(frameReceived);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only ResetUC and VersionFW replies are passed on through events; every other type is
        /// logged and dropped.
        /// </summary>
        protected override void HandleResponseReceived(CanFrame ResponseReceived, CommandTypes tipoFrameReceived)
        {
            Log.Debug(CanCardIdentification() + "HandleResponseReceived ResponseReceived:" + ResponseReceived.ToString());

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
        /// Logs the unanswered frame, then reports it through the converter's RaiseError with the
        /// card identification in front.
        /// </summary>
        protected override void HandleNoResponse(CanFrame frameSent)
        {
            Log.Debug(CanCardIdentification() + "HandleNoResponse frameSent:" + frameSent.ToString());

            CanConv.RaiseError(CanCardIdentification() + "No response received for frame:" + frameSent.ToString());
        }

        /// <summary>
        /// The answer rests on tipoCommando alone. Only the five maintenance commands wait for a
        /// reply, and any value not listed falls through to the final false.
        /// </summary>
        protected override bool ShouldWaitResponse(CanFrame frameToSend, CommandTypes tipoCommando)
        {
            Log.Debug(CanCardIdentification() + "ShouldWaitResponse tipoCommandoFrameToSend:" + tipoCommando.ToString());

            switch (tipoCommando)
            {
                case CommandTypes.ResetUC:
                case CommandTypes.VersionFW:
                case CommandTypes.DebugMode:
                case CommandTypes.EepromWrite:
                case CommandTypes.EepromRead:
                    return true;

                case CommandTypes.Unknown:
                case CommandTypes.Door:
                case CommandTypes.Access:
                case CommandTypes.Rex:
                case CommandTypes.Master:
                    return false;

                default:
                    break;
            }

            return false;
        }

        #endregion

        #region Envio manual de Comandos

        public override void SendVersaoFWRequest()
        {
            var cf = VersaoFW();
            AddCommandToSend(cf);
        }

        public override void SendResetUCRequest()
        {
            var cf = ResetUC();
            AddCommandToSend(cf);
        }

        public override void SendEscritaE2PromRequest(string endH, string endL, string value)
        {
            var cf = EscritaE2Prom(endH, endL, value);
            AddCommandToSend(cf);
        }

        public override void SendLeituraE2PromRequest(string endH, string endL, string qtd)
        {
            var cf = LeituraE2Prom(endH, endL, qtd);
            AddCommandToSend(cf);
        }

        public override void SendDebugModeRequest(bool liga)
        {
            var cf = DebugMode(liga);
            AddCommandToSend(cf);
        }

        /// <summary>
        /// ToFrameMxs4K returns the data and sets Cmd through the ref argument, so both come from
        /// the access result.
        /// </summary>
        public override void SendEntradasResponse(CanAccessRequestResult res)
        {
            String Cmd = "";
            var data = res.ToFrameMxs4K(ref Cmd);

            var frame = CanFrame.Create(0, CardID, Cmd, data);
            AddCommandToSend(frame);
        }

        /// <summary>
        /// An "M" frame with no data; GetSendFrameType classes it as Master, so no reply is
        /// awaited.
        /// </summary>
        public override void SendMasterResponse()
        {
            String Cmd = "M";
            string data = "";

            var frame = CanFrame.Create(0, CardID, Cmd, data);
            AddCommandToSend(frame);
        }

        /// <summary>
        /// Only the last character is echoed: for example, "x3" sends "3". An empty string makes
        /// Substring(-1, 1) throw ArgumentOutOfRangeException.
        /// </summary>
        public override void SendREXResponse(string dataRecebido)
        {
            String Cmd = "b";
            string data = dataRecebido;
            data = data.Substring(data.Length - 1, 1);

            var frame = CanFrame.Create(0, CardID, Cmd, data);
            AddCommandToSend(frame);
        }

        public override void SendPortasResponse(string dataRecebido)
        {
            String Cmd = "o";
            string data = dataRecebido;

            var frame = CanFrame.Create(0, CardID, Cmd, data);
            AddCommandToSend(frame);
        }
        #endregion

        /// <summary>
        /// Acesso and AcessoSemLeitoraSaida raise the access request with an Acesso check.
        /// Refeitorio raises the refeitorio request with a Refeitorio check. AcessoERefeitorio
        /// raises the refeitorio request but with an Acesso check.
        /// </summary>
        private void handleAcessRequestReceived(CanFrame frameReceived)
        {
            var responseInfo = GetAcessData(frameReceived.Data, Tlc, ForcedSentido);
            CanAccessRequestResult res = null;

            switch (Mode)
            {
                case CanCardModes.Acesso:
                case CanCardModes.AcessoSemLeitoraSaida:
                    res = RaiseOnAccessRequest(CanAccessRequest.Mxs_K(this, responseInfo.Serial, responseInfo.AccessTypes, Tlc, TipoVerificacoes.Acesso, frameReceived));
                    break;
                case CanCardModes.Refeitorio:
                    res = RaiseOnRefeitorioRequest(CanAccessRequest.Mxs_K(this, responseInfo.Serial, responseInfo.AccessTypes, Tlc, TipoVerificacoes.Refeitorio, frameReceived));
                    break;
                case CanCardModes.AcessoERefeitorio:
                    res = RaiseOnRefeitorioRequest(CanAccessRequest.Mxs_K(this, responseInfo.Serial, responseInfo.AccessTypes, Tlc, TipoVerificacoes.Acesso, frameReceived));
                    break;
                default:
                    break;
            }

            // Any other Mode, or a handler returning null, leaves res null, and the card gets no
            // reply.
            if (res == null) return;

            SendEntradasResponse(res);
        }

        private static ResponseInfo GetAcessData(string s, TipoLeituraCartoes tlc, AcessoTipos ForcedSentido)
        {
            AcessoTipos sentido;
            string serial = "";

            // Unless the direction is forced to Sair, SairParcial or EntrarForcado, the last
            // character decides it: code 1 is Sair, code 9 is SairParcial, anything else is
            // Entrar. Empty data throws IndexOutOfRangeException here.
            if (ForcedSentido != AcessoTipos.Sair && ForcedSentido != AcessoTipos.SairParcial && ForcedSentido != AcessoTipos.EntrarForcado)
            {
                switch (s[s.Length - 1])
                {
                    case (char)1:
                        sentido = AcessoTipos.Sair;
                        break;
                    case (char)9:
                        sentido = AcessoTipos.SairParcial;
                        break;
                    default:
                        sentido = AcessoTipos.Entrar;
                        break;
                }
            }
            else
            {
                // A forced EntrarForcado is reported as plain Entrar, while forced Sair and
                // SairParcial pass through as they are.
                if (ForcedSentido == AcessoTipos.EntrarForcado) sentido = AcessoTipos.Entrar;
                else sentido = ForcedSentido;
            }

            // The last character is left out of the serial in every branch. Invertida and the
            // default branch write each code in decimal with at least two digits, so codes 12, 5,
            // 200 then 1 give "1205200" and Sair. Wiegand passes each code through Hex instead.
            switch (tlc)
            {
                case TipoLeituraCartoes.Invertida:
                    for (int i = 0; i < s.Length - 1; i++)
                        serial += ((byte)s[i]).ToString("00");
                    break;
                case TipoLeituraCartoes.Wiegand:
                    for (int i = 0; i < s.Length - 1; i++)
                        serial += Hex((byte)s[i]).ToString();
                    break;
                default:
                    for (int i = 0; i < s.Length - 1; i++)
                        serial += ((byte)s[i]).ToString("00");
                    break;
            }

            return new ResponseInfo(sentido, serial);
        }

        /// <summary>
        /// The reply goes to AddCommandToSend before the Rex event handlers run. SendREXResponse
        /// trims to the last character again, which leaves this single character unchanged.
        /// </summary>
        private void handleRexRequestReceived(CanFrame frameReceived)
        {
            string data = frameReceived.Data;
            data = data.Substring(data.Length - 1, 1);

            SendREXResponse(data);
            RaiseOnRexRequest();
        }

        /// <summary>
        /// The empty "M" reply is queued before the master event is raised; the frame's contents
        /// play no part.
        /// </summary>
        private void handleMasterRequestReceived(CanFrame frameReceived)
        {
            SendMasterResponse();
            RaiseOnMasterRequest();
        }
    }
}
