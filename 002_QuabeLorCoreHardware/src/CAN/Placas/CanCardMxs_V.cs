/*
 * Talks to one kind of CAN access-control board. It builds the board's maintenance frames
 * (firmware version, reset, EEPROM write and read, debug mode) and classifies frames by the
 * leading characters of command plus data. It also turns the board's card and door requests into
 * events and sends their results back. Every outgoing frame goes through AddCommandToSend, and
 * ShouldWaitResponse marks only the maintenance commands as awaiting an answer. Those answers are
 * handled in HandleResponseReceived, and a missing one is reported through CanConv.RaiseError;
 * unsolicited frames are handled in HandleMessageReceivedFromCard, which hands door and access
 * requests to the private handlers at the end of the class.
 */
using System.Security.Cryptography;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware.CAN.Enums;
using QuabeLor.Core.Hardware.CAN.Models;
using QuabeLor.Core.Hardware.CAN.Results;
using QuabeLor.Core.Models;
using NLog;

namespace QuabeLor.Core.Hardware.CAN.Placas
{
    public class CanCardMxs_V : CanCard
    {
        public CanCardMxs_V(CANConvComm canconvcomm, long bdid, int id, CanCardModes mode,TipoLeituraCartoes tlc,AcessoTipos sentido,
            CanCardTypes tipoCanCard, long pontoAcessoId, long refeitorioId)
            : base(canconvcomm, bdid,id, mode, tlc, sentido,tipoCanCard,pontoAcessoId,refeitorioId)
        {
        }
        /// <summary>
        /// Data "V" after command "D" gives "DV", which both classifiers map to VersionFW.
        /// </summary>
        public override CanFrame VersaoFW()
        {
            return CanFrame.Create(0, CardID, "D", "V");
        }

        /// <summary>
        /// Sent as "DTt", the three-character prefix GetSendFrameType checks for ResetUC; incoming
        /// reset frames are matched by "DR" instead.
        /// </summary>
        public override CanFrame ResetUC()
        {
            return CanFrame.Create(0, CardID, "D", "Tt");
        }

        /// <summary>
        /// The strings are joined as given with no separators or padding, so their widths are up to
        /// the caller; for example endH "00", endL "1A" and value "FF" give data "M001AFF", which
        /// classifies as "DM", EepromWrite.
        /// </summary>
        public override CanFrame EscritaE2Prom(string endH, string endL, string value)
        {
            return CanFrame.Create(0, CardID, "D", "M" + endH + endL + value);
        }

        /// <summary>
        /// Same layout as EscritaE2Prom but with "N" and a quantity, so it classifies as "DN" when
        /// sent, while incoming EEPROM-read frames are matched by lowercase "Dm".
        /// </summary>
        public override CanFrame LeituraE2Prom(string endH, string endL, string qtd)
        {
            return CanFrame.Create(0, CardID, "D", "N" + endH + endL + qtd);
        }

        /// <summary>
        /// The on or off state is a single digit after "D", so command and data joined read "DD1"
        /// or "DD0", both classified as DebugMode.
        /// </summary>
        public override CanFrame DebugMode(bool liga)
        {
            if (liga) return CanFrame.Create(0, CardID, "D", "D1");
            return CanFrame.Create(0, CardID, "D", "D0");
        }

        protected override CommandTypes GetReceivedFrameType(CanFrame frame)
        {
            // Command and data are joined so a prefix can span both fields, e.g. command "D" with
            // data "V" gives "DV". Each test checks the length first so Substring never reads past
            // a short string, and anything matching no prefix is Unknown. The two-character
            // maintenance prefixes all start with "D", so they cannot collide with the
            // single-letter "A", "O" and "R" tests.
            var frm = frame.Cmd + frame.Data;
            if (frm.Length > 1 && frm.Substring(0, 2) == "DR") return CommandTypes.ResetUC;
            if (frm.Length > 1 && frm.Substring(0, 2) == "DV") return CommandTypes.VersionFW;
            if (frm.Length > 1 && frm.Substring(0, 2) == "DM") return CommandTypes.EepromWrite;
            if (frm.Length > 1 && frm.Substring(0, 2) == "Dm") return CommandTypes.EepromRead;
            if (frm.Length > 1 && frm.Substring(0, 2) == "DD") return CommandTypes.DebugMode;
            if (frm.Length > 0 && frm.Substring(0, 1) == "A") return CommandTypes.Access;
            if (frm.Length > 0 && frm.Substring(0, 1) == "O") return CommandTypes.Door;
            if (frm.Length > 0 && frm.Substring(0, 1) == "R") return CommandTypes.RelogioPonto;            
            return CommandTypes.Unknown;
        }

        protected override CommandTypes GetSendFrameType(CanFrame frame)
        {
                var frm = frame.Cmd + frame.Data;
            // Maintenance commands are matched as this class builds them: "D" plus "Tt" (reset),
            // "V", "M" (EEPROM write), "N" (EEPROM read) or "D" (debug); the answers to the
            // board's own requests are lowercase.
            if (frm.Length > 2 && frm.Substring(0, 3) == "DTt") return CommandTypes.ResetUC;
            if (frm.Length > 1 && frm.Substring(0, 2) == "DV") return CommandTypes.VersionFW;
            if (frm.Length > 1 && frm.Substring(0, 2) == "DM") return CommandTypes.EepromWrite;
            if (frm.Length > 1 && frm.Substring(0, 2) == "DN") return CommandTypes.EepromRead;
            if (frm.Length > 1 && frm.Substring(0, 2) == "DD") return CommandTypes.DebugMode;
            // Access answers may start with "a" or "n"; that letter is chosen by
            // CanAccessRequestResult in SendEntradasResponse.
            if (frm.Length > 0 && (frm.Substring(0, 1) == "a" || frm.Substring(0, 1) == "n")) return CommandTypes.Access;
            if (frm.Length > 0 && frm.Substring(0, 1) == "o") return CommandTypes.Door;
            if (frm.Length > 0 && frm.Substring(0, 1) == "r") return CommandTypes.RelogioPonto;
            return CommandTypes.Unknown;

        }
        #region Handle received frames
        /// <summary>
        /// Only ResetUC, VersionFW, Door and Access lead to any action. Unknown, DebugMode and the
        /// EEPROM types are dropped, and RelogioPonto has no case, so it is dropped as well. Reset
        /// and version frames raise the same events as in HandleResponseReceived, passing only the
        /// data part.
        /// </summary>
        protected override void HandleMessageReceivedFromCard(CanFrame frameReceived, CommandTypes tipoFrameReceived)
        {
            Log.Debug(CanCardIdentification() +  "HandleMessageReceivedFromCard tipoFrameReceived:" + tipoFrameReceived.ToString());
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
            }
        }

        /// <summary>
        /// Handles answers to the maintenance commands that ShouldWaitResponse marks as awaited;
        /// only reset and version answers are passed on as events, and the EEPROM and debug answers
        /// are dropped.
        /// </summary>
        protected override void HandleResponseReceived(CanFrame ResponseReceived, CommandTypes tipoFrameReceived)
        {
            Log.Debug(CanCardIdentification() +  "HandleResponseReceived ResponseReceived:" + ResponseReceived.ToString());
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
            }
        }
        #endregion
        #region No response handling 
        protected override void HandleNoResponse(CanFrame frameSent)
        {
            Log.Debug(CanCardIdentification() +  "HandleNoResponse frameSent:" + frameSent.ToString());
            // The error text carries the card identification and the unanswered frame, so the
            // failure can be traced to one card and one command.
            CanConv.RaiseError(CanCardIdentification() + "No response received for frame:" + frameSent.ToString());
        }
        #endregion
        #region Misc
        /// <summary>
        /// Door and access frames are sent without waiting, since they are themselves answers to
        /// the board; any type not listed, such as RelogioPonto, also falls to the default and does
        /// not wait.
        /// </summary>
        protected override bool ShouldWaitResponse(CanFrame frameToSend, CommandTypes tipoCommando)
        {
            Log.Debug(CanCardIdentification() +  "ShouldWaitResponse tipoCommandoFrameToSend:" + tipoCommando.ToString());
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
                default:
                    return false;
            }
        }
        #endregion
        #region Frames sent
        public override void SendVersaoFWRequest()
        {
            var frm = VersaoFW();
            AddCommandToSend(frm);
        }
        public override void SendResetUCRequest()
        {
            var frm = ResetUC();
            AddCommandToSend(frm);
        }
        public override void SendEscritaE2PromRequest(string endH, string endL, string value)
        {
            var frm = EscritaE2Prom(endH, endL, value);
            AddCommandToSend(frm);
        }
        public override void SendLeituraE2PromRequest(string endH, string endL, string qtd)
        {
            var frm = LeituraE2Prom(endH, endL, qtd);
            AddCommandToSend(frm);
        }
        public override void SendDebugModeRequest(bool liga)
        {
            var frm = DebugMode(liga);
            AddCommandToSend(frm);
        }
        public override void SendEntradasResponse(CanAccessRequestResult res)
        {
            string cmd = "";
            // cmd starts empty and is filled through the ref parameter, so the result object
            // decides both the command letter and the data; the frame is built only after that
            // call returns.
            string Data = res.ToFrameMxsM20AndMxsV(ref cmd);
            var frame = CanFrame.Create(0,CardID,cmd,Data);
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

        /// <summary>
        /// Echoes the data of the door request back under command "o", which GetSendFrameType
        /// classifies as Door, so the echo is sent without waiting for an answer.
        /// </summary>
        public override void SendPortasResponse(string dataRecebido)
        {
            string cmd = "o";
            string Data = dataRecebido;
            var frame = CanFrame.Create(0, CardID, cmd, Data);
            AddCommandToSend(frame);
        }
        #endregion

        #region Handling functions
        private void handleDoorRequestReceived(string dataReceived)
        {
            var tipoOperacao = ModosPortas.None;//default

            // The mode is the last character of the data, so the data must hold at least one
            // character or Substring throws; for example data "x2" gives "2", ModosPortas.Entrada.
            var nHabPort = dataReceived;
            //Retira o delimitador 'placa'
            nHabPort = nHabPort.Substring(nHabPort.Length - 1, 1);
            switch (nHabPort)
            {
                case "0": //normal
                    tipoOperacao = ModosPortas.Normal;
                    break;
                case "1": //saida
                    tipoOperacao = ModosPortas.Saida;
                    break;
                case "2": //entrada
                    tipoOperacao = ModosPortas.Entrada;
                    break;
                case "3": //ambas
                    tipoOperacao = ModosPortas.Duas;
                    break;
                case "9": //ambas neste caso
                    tipoOperacao = ModosPortas.AbreAmbas;
                    break;
                default:
                // An unrecognised mode digit ends the handler here, so no door event is raised and
                // no echo is sent.
                return;

            }

            RaiseOnDoorRequest(tipoOperacao);
            //manda a resposta padrão apenas para continuar a rotina (pois ele não depende de uma resposta por parte do cliente, ela apenas complementa ha abertura da porta)
            SendPortasResponse(dataReceived);
        }
        private void handleAcessRequestReceived(CanFrame frameReceived)
        {
            CanAccessRequestResult resultado = null;            
            var sentido = AcessoTipos.SentidoPadrao;
            var cardNumber = "";
            var cardNumberStr = "";
            var dataReceived = frameReceived.Data;
            // The last character is the direction flag and is left out of the card number below;
            // an empty data string makes this index throw.
            var tsec = dataReceived[dataReceived.Length-1];
            // A forced Entrada or Saida overrides the flag, and ValidaOffline also ignores the
            // flag but uses SentidoPadrao; any other ForcedSentido value lets the flag decide.
            if (ForcedSentido != AcessoTipos.Entrada && ForcedSentido != AcessoTipos.Saida && ForcedSentido != AcessoTipos.ValidaOffline)
            {
                switch (tsec)
                {
                    case '\u0001': //entrada
                        sentido = AcessoTipos.Entrada;
                        break;

                    case '\t': //saida
                        sentido = AcessoTipos.Saida;
                        break;
                    default: //padrão
                        sentido = AcessoTipos.SentidoPadrao;
                        break;
                }
            }
            else
            {
                if (ForcedSentido == AcessoTipos.ValidaOffline)
                    sentido = AcessoTipos.SentidoPadrao;
                else 
                    sentido = ForcedSentido;
            }

            // HID readers give the number in hex: each character is cast to a byte and written as
            // two uppercase hex digits, e.g. characters 0x0A and 0x1F give "0A1F". Other reader
            // types write each byte in decimal with at least two digits, so bytes 5 and 200 give
            // "05200", and the number of digits per byte varies.
            if (Tlc == TipoLeituraCartoes.HID)
            {
                for (var i = 0; i < dataReceived.Length - 1; i++)
                {
                    cardNumberStr = ((byte) dataReceived[i]).ToString("X").PadLeft(2, '0');
                    cardNumber += cardNumberStr.Substring(cardNumberStr.Length - 2, 2);
                }
            }
            else
                for (var i = 0; i < dataReceived.Length - 1; i++)
                    cardNumber += ((byte) dataReceived[i]).ToString("00");
                
            // Normal and Autoatendimento check access, and Refeitorio checks a meal through the
            // refeitorio event; Multi uses the refeitorio event but with an access check. Any
            // other mode leaves resultado null.
            switch (Mode)
            {
                case CanCardModes.Normal:
                case CanCardModes.Autoatendimento:
                    resultado = RaiseOnAccessRequest(CanAccessRequest.Mxs_V(this, cardNumber, sentido,
                        Tlc, TipoVerificacoes.VerificaAcesso,frameReceived));
                    break;
                case CanCardModes.Refeitorio:
                    resultado = RaiseOnRefeitorioRequest(CanAccessRequest.Mxs_V(this, cardNumber, sentido,
                        Tlc, TipoVerificacoes.VerificaRefeicao,frameReceived));
                    break;
                case CanCardModes.Multi:
                    resultado = RaiseOnRefeitorioRequest(CanAccessRequest.Mxs_V(this, cardNumber, sentido,
                        Tlc, TipoVerificacoes.VerificaAcesso, frameReceived));
                    break;

            }
            // A null result sends no answer to the board.
            if (resultado == null) return;
            SendEntradasResponse(resultado);
        }
        #endregion

    }
}
