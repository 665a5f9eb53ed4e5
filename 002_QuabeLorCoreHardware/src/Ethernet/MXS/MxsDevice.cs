/*
 * Runs the access-control exchange over the connection provided by MxsTCPClient. When
 * ConnectionStateChange reports CONNECTED, it posts "DV". The reply whose payload starts with 'd'
 * picks the IMxs parser: MxsRabbit if the text contains "mXSRabbit", otherwise Mxs4. Until that
 * reply arrives, device is null, so access and security messages fail inside their try blocks and
 * are only logged. Payloads starting with 'a' or 'm' become a Command, which OnAccessRequest
 * decides when an answer is needed. 'o' goes to OnSecurityRequest, and other first characters are
 * ignored.
 */
using System;
using System.Collections.Generic;

using System.Timers;

using System.Security.Cryptography;

using Newtonsoft.Json;

namespace QuabeLor.Core.Hardware.Ethernet.MXS
{
    public class MxsDevice : MxsTCPClient
    {

        private IMxs device;

        public Core.Enums.CanCardModes Modo { get; set; }
        public Core.Enums.AcessoTipos ForcedSentido { get; set; }
        public Core.Enums.TipoLeituraCartoes TipoLeituraCartao { get; set; }

        public long refAcessoPonto { get; set; }
        public long refRefeitorio { get; set; }



        public MxsDevice(long id, string ip, int port, Core.Enums.CanCardModes modo, Core.Enums.TipoLeituraCartoes tipoLeituraCartao, long refAcessoPonto, long refRefeitorio, Core.Enums.AcessoTipos forcedSentido)
            : base(id, ip, port, true, 2000)
        {
            this.Modo = modo;
            this.TipoLeituraCartao = tipoLeituraCartao;
            this.refAcessoPonto = refAcessoPonto;
            this.refRefeitorio = refRefeitorio;
            this.ForcedSentido = forcedSentido;
        }

        public override void Connect()
        {
            base.Connect();
        }

        protected override void ProcessMessage(Mensage msg)
        {
            Log.Debug("ProcessMessage > Command: " + msg.Msg[0].ToString());
            // Dispatch uses the first payload character, so the payload must be non-empty.
            switch (msg.Msg[0])
            {
                case 'a':
                case 'm':
                    ProcessaAcesso(msg);
                    break;
                case 'o':
                    ProcessaSeguranca(msg);
                    break;
                case 'd':
                    SetTipoPlaca(msg.Msg.Substring(1));
                    break;
            }
        }

        protected override void ConnectionStateChange(Core.Tcp.ConnectionStatus status)
        {
            if (status == Core.Tcp.ConnectionStatus.CONNECTED)
                LoadVersion();
        }

        private void ProcessaAcesso(Mensage msg)
        {
            try
            {

                bool? permitido = null;
                Command op;
                // The flag is true only when TipoLeituraCartao is Cartao; security messages get
                // the same flag.
                op = device.AccessMessageFromString(msg.Msg, TipoLeituraCartao == Core.Enums.TipoLeituraCartoes.Cartao);

                // Nothing is sent back when the command needs no answer or nobody subscribes to
                // OnAccessRequest.
                if (op.NeedAnswer)
                {
                    if (OnAccessRequest != null)
                    {
                        permitido = OnAccessRequest(this, op);
                        // A null decision from the handler is treated as a refusal.
                        op.Permit = permitido.GetValueOrDefault(false);
                        Log.Debug(connection.IP + ":" + connection.Port + "->OnAccessRequest_Result:" + JsonConvert.SerializeObject(op));
                        // The reply text comes from the selected parser, so its format follows the
                        // board type found by SetTipoPlaca.
                        PostMessage(device.AccessAnswer(op), "");
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void ProcessaSeguranca(Mensage msg)
        {
            try
            {
                if (OnSecurityRequest != null)
                    OnSecurityRequest(this, device.AccessMessageFromString(msg.Msg, TipoLeituraCartao == Core.Enums.TipoLeituraCartoes.Cartao));
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void LoadVersion()
        {
            PostMessage("DV", "");
        }

        private void SetTipoPlaca(string valor)
        {
            try
            {
                // Any text without "mXSRabbit" picks Mxs4, an empty reply included; a later 'd'
                // reply replaces the parser.
                if (valor.IndexOf("mXSRabbit") != -1)
                {
                    device = new MxsRabbit();
                    Log.Debug("Device set: mXSRabbit");
                }
                else
                {
                    device = new Mxs4();
                    Log.Debug("Device set: mXS4");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        public void OpenDoor(TerminalInfo doorInfo)
        {
            // Example: Leitor 1 and a Sentido whose integer value is 1 give "AB110000"; any other
            // Leitor selects A.
            PostMessage(String.Format("A{0}{1}10000", doorInfo.Leitor == 1 ? "B" : "A", (int)doorInfo.Sentido), "");
        }

        #region Logging & events

        // ---------------------------------------------------------
        /// <summary>
        /// Handler de Access Request de cartão
        /// </summary>
        public event Func<MxsDevice, Command, bool?> OnAccessRequest;

        /// <summary>
        /// ProcessaSeguranca does not use the bool that subscribers return.
        /// </summary>
        public event Func<MxsDevice, Command, bool> OnSecurityRequest;

        #endregion

        NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
    }
}
