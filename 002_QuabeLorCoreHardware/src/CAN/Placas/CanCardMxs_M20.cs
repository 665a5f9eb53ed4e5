/*
 * Drives one Mxs_M20 card on a CAN converter. Maintenance commands go out as "D" frames, and
 * frames the card starts are classed by their leading letters and answered straight away. Received
 * and sent text use separate prefix tables, and the resulting CommandTypes picks the handler for
 * card frames; ShouldWaitResponse decides from a CommandTypes whether a reply is awaited. An
 * access frame becomes an access or refeitorio request chosen by Mode, and ToFrameMxsM20AndMxsV
 * turns the result into the reply. A door frame is decoded into a ModosPortas value and raised as
 * an event before it is echoed back.
 */
using System;
using QuabeLor.Core.Hardware.CAN.Enums;
using QuabeLor.Core.Hardware.CAN.Models;
using QuabeLor.Core.Hardware.CAN.Results;
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware.CAN.Placas
{
    /// <summary>
    /// Driver for the M20 board. The command builders match Mxs_K, but the prefix tables are
    /// reversed: upper case means received and lower case means sent (the maintenance "D" commands
    /// are sent upper case, as built). The board also has door-mode
    /// and RelogioPonto frames.
    /// </summary>
    public class CanCardMxs_M20 : CanCard
    {
        
        /// <summary>
        /// Every argument goes unchanged to the CanCard constructor; the class adds no fields, so
        /// CardID, Mode, Tlc and ForcedSentido come from the base.
        /// </summary>
        public CanCardMxs_M20(CANConvComm canconvcomm, long bdid,int id, CanCardModes mode, TipoLeituraCartoes tlc, AcessoTipos sentido, CanCardTypes tipoCanCard, long pontoAcessoId, long refeitorioId) :
            base(canconvcomm, bdid,id, mode, tlc, sentido, tipoCanCard, pontoAcessoId, refeitorioId)
        {
        }

        #region Commandos de Envio
        /// <summary>
        /// The text "DV" is classed VersionFW by GetSendFrameType, so the reply is awaited.
        /// </summary>
        public override CanFrame VersaoFW()
        {
            return CanFrame.Create(0, CardID, "D", "V");
        }

        public override CanFrame ResetUC()
        {
            // Data "Tt" gives "DTt", the only text GetSendFrameType accepts as ResetUC. Received
            // ResetUC frames are recognised by "DR" instead.
            return CanFrame.Create(0, CardID, "D", "Tt");
        }

        /// <summary>
        /// The parts are joined unchecked after "M": "00", "1A" and "FF" give the text "DM001AFF",
        /// which is classed EepromWrite.
        /// </summary>
        public override CanFrame EscritaE2Prom(string endH, string endL, string value)
        {
            return CanFrame.Create(0, CardID, "D", "M" + endH + endL + value);
        }

        /// <summary>
        /// Sent as "DN..." and classed EepromRead on the way out, but the read reply is recognised
        /// by the received prefix "Dm".
        /// </summary>
        public override CanFrame LeituraE2Prom(string endH, string endL,string qtd)
        {
            return CanFrame.Create(0, CardID, "D", "N" + endH + endL + qtd);
        }

        /// <summary>
        /// Either choice gives text starting "DD", which is classed DebugMode.
        /// </summary>
        public override CanFrame DebugMode(bool liga)
        {
            if (liga)
                return CanFrame.Create(0, CardID, "D", "D1");
            else
                return CanFrame.Create(0, CardID, "D", "D0");
        }
        #endregion

        #region Envio e Receimento Comandos Assincronos

        protected override CommandTypes GetReceivedFrameType(CanFrame frame)
        {
            var s = frame.Cmd + frame.Data;

            // Tests are case-sensitive, so "DM" (EepromWrite) and "Dm" (EepromRead) differ only in
            // the case of the second letter. ResetUC needs at least one character after "DR". A
            // single leading A, O, B, M or R then gives Access, Door, Rex, Master or RelogioPonto.
            if (s.Length > 2 && s.Substring(0, 2) == "DR")
                return CommandTypes.ResetUC;
            else if (s.Length > 1 && s.Substring(0, 2) == "DV")
                return CommandTypes.VersionFW;
            else if (s.Length > 1 && s.Substring(0, 2) == "DD")
                return CommandTypes.DebugMode;
            else if (s.Length > 1 && s.Substring(0, 2) == "DM")
                return CommandTypes.EepromWrite;
            else if (s.Length > 1 && s.Substring(0, 2) == "Dm")
                return CommandTypes.EepromRead;

            else if (s.Length > 0 && s.Substring(0, 1) == "A")
                return CommandTypes.Access;
            else if (s.Length > 0 && s.Substring(0, 1) == "O")
                return CommandTypes.Door;
            else if (s.Length > 0 && s.Substring(0, 1) == "B")
                return CommandTypes.Rex;
            else if (s.Length > 0 && s.Substring(0, 1) == "M")
                return CommandTypes.Master;
            else if (s.Length > 0 && s.Substring(0, 1) == "R")
                return CommandTypes.RelogioPonto;
            
            else
                return CommandTypes.Unknown;
        }

        protected override CommandTypes GetSendFrameType(CanFrame frame)
        {
            var s = frame.Cmd + frame.Data;

            // Maintenance text stays upper case, while replies use lower case. Both "a" and "n"
            // count as Access, and "r" counts as RelogioPonto.
            if (s.Length > 2 && s.Substring(0, 3) == "DTt")
                return CommandTypes.ResetUC;
            else if (s.Length > 1 && s.Substring(0, 2) == "DV")
                return CommandTypes.VersionFW;
            else if (s.Length > 1 && s.Substring(0, 2) == "DD")
                return CommandTypes.DebugMode;
            else if (s.Length > 1 && s.Substring(0, 2) == "DM")
                return CommandTypes.EepromWrite;
            else if (s.Length > 1 && s.Substring(0, 2) == "DN")
                return CommandTypes.EepromRead;

            else if (s.Length > 0 && (s.Substring(0, 1) == "a" || s.Substring(0, 1) == "n"))
                return CommandTypes.Access;
            else if (s.Length > 0 && s.Substring(0, 1) == "o")
                return CommandTypes.Door;
            else if (s.Length > 0 && s.Substring(0, 1) == "b")
                return CommandTypes.Rex;
            else if (s.Length > 0 && s.Substring(0, 1) == "m")
                return CommandTypes.Master;
            else if (s.Length > 0 && s.Substring(0, 1) == "r")
                return CommandTypes.RelogioPonto;

            else
                return CommandTypes.Unknown;
        }

        /// <summary>
        /// Door frames pass only their Data to handleDoorRequestReceived, while Access, Rex and
        /// Master get the whole frame. RelogioPonto has no case and falls to default, so like
        /// Unknown and the debug and EEPROM types it gets only the log line.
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
                case CommandTypes.Door:
                    handleDoorRequestReceived(frameReceived.Data);
                    break;
                case CommandTypes.Access:
                    handleAcessRequestReceived(frameReceived);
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
        /// Only ResetUC and VersionFW replies raise events with the reply Data; the rest are logged
        /// and dropped.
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
        /// Logs the unanswered frame, then passes a message with the card identification to the
        /// converter's RaiseError.
        /// </summary>
        protected override void HandleNoResponse(CanFrame frameSent)
        {
            Log.Debug(CanCardIdentification() + "HandleNoResponse frameSent:" + frameSent.ToString());

            CanConv.RaiseError(CanCardIdentification() + "No response received for frame:" + frameSent.ToString());
        }

        protected override bool ShouldWaitResponse(CanFrame frameToSend, CommandTypes tipoCommando)
        {
            Log.Debug(CanCardIdentification() + "ShouldWaitResponse tipoCommandoFrameToSend:" + tipoCommando.ToString());


            // Only the five maintenance commands wait for a reply. RelogioPonto has no case, so it
            // falls to the final false along with any other unlisted value.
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
        /// <summary>
        /// Each Send...Request method pairs a builder above with AddCommandToSend, so the frame
        /// text and its class come from that builder.
        /// </summary>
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
        /// Cmd starts empty and ends up as whatever ToFrameMxsM20AndMxsV leaves in it through the
        /// ref argument.
        /// </summary>
        public override void SendEntradasResponse(CanAccessRequestResult res)
        {
            String Cmd = "";
            var data = res.ToFrameMxsM20AndMxsV(ref Cmd);

            var frame = CanFrame.Create(0, CardID, Cmd, data);
            AddCommandToSend(frame);
        }

        /// <summary>
        /// A lower-case "m" with no data, which GetSendFrameType classes as Master, so nothing is
        /// awaited.
        /// </summary>
        public override void SendMasterResponse()
        {
            String Cmd = "m";
            string data = "";

            var frame = CanFrame.Create(0, CardID, Cmd, data);
            AddCommandToSend(frame);
        }

        public override void SendREXResponse(string dataRecebido)
        {
            String Cmd = "b";
            string data = dataRecebido;
            // Only the last character is kept: "x3" sends "3". An empty string makes Substring(-1,
            // 1) throw ArgumentOutOfRangeException.
            data = data.Substring(data.Length - 1, 1);


            var frame = CanFrame.Create(0, CardID, Cmd, data);
            AddCommandToSend(frame);
        }

        public override void SendPortasResponse(string dataRecebido)
        {
            // The whole received door data is echoed under Cmd "o".
            String Cmd = "o";
            string data = dataRecebido;

            var frame = CanFrame.Create(0, CardID, Cmd, data);
            AddCommandToSend(frame);
        }
        #endregion

        private void handleDoorRequestReceived(string dataReceived)
        {
            ModosPortas Modo;

            string data = dataReceived;
            // The mode is read from the last character only. Empty data makes Substring(-1, 1)
            // throw ArgumentOutOfRangeException.
            data = data.Substring(data.Length - 1, 1);
            switch (data)
            {
                case "0":
                    Modo = ModosPortas.Normal;
                    break;
                case "1":
                    Modo = ModosPortas.Aberta;
                    break;
                case "2":
                    Modo = ModosPortas.TrancadoNormal;
                    break;
                case "3":
                    Modo = ModosPortas.Trancada;
                    break;
                case "9":
                    Modo = ModosPortas.Presa;
                    break;
                // Any character other than 0, 1, 2, 3 or 9 returns with neither an event nor an
                // echo.
                default:
                    return;
            }

            // The event is raised before the echo, and the echo carries the full received data:
            // for example, "P2" raises TrancadoNormal and sends "o" with "P2".
            RaiseOnDoorRequest(Modo);
            SendPortasResponse(dataReceived);
        }

        private void handleAcessRequestReceived(CanFrame frameReceived)
        {
            AcessoTipos sentido;
            CanAccessRequestResult res = null;

            string serial = "";
            string data = frameReceived.Data;

            // The direction never comes from the data. It is Entrar unless forced to Sair,
            // SairParcial or EntrarForcado, and EntrarForcado is reported as Entrar.
            if (ForcedSentido != AcessoTipos.Sair && ForcedSentido != AcessoTipos.SairParcial && ForcedSentido != AcessoTipos.EntrarForcado)
            {
                sentido = AcessoTipos.Entrar;
            }
            else
            {
                if (ForcedSentido == AcessoTipos.EntrarForcado) sentido = AcessoTipos.Entrar;
                else sentido = ForcedSentido;
            }

            // Every character, the last one included, becomes its code in decimal with at least
            // two digits, whatever Tlc is: codes 1, 2 and 3 give "010203". Empty data gives an
            // empty serial without throwing.
            for (int i = 0; i < data.Length; i++)
                serial += ((byte)data[i]).ToString("00");

            // AcessoERefeitorio raises the refeitorio request but with an Acesso check; Acesso and
            // AcessoSemLeitoraSaida use the access request.
            switch (Mode)
            {
                case CanCardModes.Acesso:
                case CanCardModes.AcessoSemLeitoraSaida:
                    res = RaiseOnAccessRequest(CanAccessRequest.Mxs_M20(this, serial, sentido, Tlc, TipoVerificacoes.Acesso, frameReceived));
                    break;
                case CanCardModes.Refeitorio:
                    res = RaiseOnRefeitorioRequest(CanAccessRequest.Mxs_M20(this, serial, sentido, Tlc, TipoVerificacoes.Refeitorio, frameReceived));
                    break;
                case CanCardModes.AcessoERefeitorio:
                    res = RaiseOnRefeitorioRequest(CanAccessRequest.Mxs_M20(this, serial, sentido, Tlc, TipoVerificacoes.Acesso, frameReceived));
                    break;
                default:
                    break;
            }

            // Any other Mode, or a null handler result, means no reply frame is sent.
            if (res == null) return;

            SendEntradasResponse(res);
        }

        private void handleRexRequestReceived(CanFrame frameReceived)
        {
            // The reply with the last data character is queued before the Rex event handlers run.
            string data = frameReceived.Data;
            data = data.Substring(data.Length - 1, 1);
            SendREXResponse(data);
            RaiseOnRexRequest();
        }

        private void handleMasterRequestReceived(CanFrame frameReceived)
        {
            // The "m" reply is queued before the master event is raised; the frame's contents are
            // not read.
            SendMasterResponse();
            RaiseOnMasterRequest();
        }
    }
}
