/*
 * Runs a vending terminal session over TCP. Incoming data is buffered and cut into frames between
 * "##" and "**", and each frame is dispatched by its first letter; outgoing messages are wrapped
 * in '#' and '*' and sent one at a time. With NeedAck, a sent message stays at the head of
 * Messages until an acknowledging frame removes it and sends the next. If timeOutTimer fires
 * first, the queue is cleared, OnError reports "Timeout" and the link drops. UtilizadorID and the
 * selected product and price are shared session state.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core.Tcp;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Timers;
using NLog;
using QuabeLor.Core.Utils;
using QuabeLor.Core.Hardware.Ethernet.Vending.Enums;
using QuabeLor.Core.Extensions;

namespace QuabeLor.Core.Hardware.Ethernet.Vending
{
    public class mXSRabbitVending
    {
        public long Id { get; set; }
        public long UtilizadorID { get; set; }

        protected CTcpClient connection = null;
        
        private Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Holds received text that is not yet a complete frame, carried over between DataReceived
        /// calls.
        /// </summary>
        private string Buffer = "";
        private List<string> Messages = new List<string>();
        private Timer timeOutTimer = null;
        private Timer timerPing = null;

        private object RabbitLock = new object();
        private char _index;

        /// <summary>
        /// The handler's VendingStartSession supplies the user id and balance that are sent back in
        /// the B message.
        /// </summary>
        public event Func<mXSRabbitVending, string, string, VendingStartSession> OnCardReaded;
        public event Action<mXSRabbitVending, string, string> OnProductSelect;
        public event Action<mXSRabbitVending, string, string, string> OnBuy;
        public event Action<mXSRabbitVending, string> OnDebug;
        public event Action<long, string> OnError;
        string ipp = "";


        public mXSRabbitVending(long id, string ip, int port, bool needAck = true, int timeOut = 2000)
        {
            // Assigned rather than added, so OnError starts with a logging handler; += adds
            // further handlers to it.
            OnError = new Action<long, string>((p,j) => Log.Debug("ID" + p.ToString()+"," + j));
            Id = id;

            ipp = ip + ":" + port.ToString();

            this.NeedAck = needAck; 
            this.TimeOut = timeOut;
            connection = new CTcpClient(IPAddress.Parse(ip), port, true);

            connection.ConnectionStatusChanged += connection_ConnectionStatusChanged;
            connection.DataReceived += connection_DataReceived;

            // One-shot reply timeout: started by each send and stopped by ReciveAck. Its Interval
            // moves to 15000 after Init and to 3000 after startup.
            timeOutTimer = new System.Timers.Timer(TimeOut);
            timeOutTimer.Elapsed += timeOutTimer_Elapsed;
            timeOutTimer.AutoReset = false;


            // One-shot ten-second ping timer, first started when startup ends and restarted in the
            // finally block after each ping.
            timerPing = new System.Timers.Timer(10000);
            timerPing.Elapsed += timerPing_Elapsed;
            timerPing.AutoReset = false;
            timerPing.Enabled = false;
        }

        void timerPing_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // "A1" goes through the queue like any other message, so a missing reply lets
                // timeOutTimer drop the link.
                this.PostMessage("A1");
            }
            catch (Exception ex)
            {
                this.Log.Error(ex, nameof(timerPing_Elapsed));

            }
            finally
            {
                // Restarting in finally keeps the ping cycle going even when posting throws.
                timerPing.Start();
            }

        }

        void timeOutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The pending queue is dropped before disconnecting, so nothing is resent on the next
            // session.
            Messages.Locked(p => p.Clear());
            if (OnError != null)
                this.OnError(this.Id, "Timeout");

            this.Debug(nameof(timeOutTimer_Elapsed));
            connection.DisconnectByHost();
        }

        protected bool NeedAck { get; private set; }
        protected int TimeOut { get; private set; }

        protected void PostMessage(string msg)
        {
            msg = "#" + msg + "*";

            Messages.Locked(p =>
            {
                // An idle timer means nothing is awaiting an answer, so the message is sent now
                // and kept as queue head only when NeedAck. Otherwise it is queued behind the
                // message in flight, and ReciveAck sends it later.
                if (!timeOutTimer.Enabled)
                {
                    if (NeedAck)
                        p.Add(msg);
                    SendMessage(msg);
               
                }
                else
                    p.Add(msg);
            });
        }

        protected void SendMessage(string msg)
        {
            // Starting the timer first means that even a message sent without NeedAck must be
            // answered within TimeOut.
            timeOutTimer.Start();
            this.connection.Send(msg.ToString());
            Log.Trace(ipp+" | SendMessage:" + msg.ToString());
            this.OnDebug?.Invoke(this,"Send: "+msg.ToString());
        }

        protected void SendACK(string msg)
        {
            msg = "#" + msg + "*";
            this.connection.Send(msg.ToString());
            Log.Trace(ipp + " | SendACK:" + msg.ToString());
            this.OnDebug?.Invoke(this, "Send: " + msg.ToString());
        }

        protected void SendNextMessage()
        {
            Messages.Locked(list =>
            {
                if (list.Count > 0)
                    SendMessage(list[0]);
            });
        }

        /// <summary>
        /// Frames are processed under RabbitLock in arrival order, and the loop runs until
        /// Parser.Frame returns an empty string.
        /// </summary>
        void connection_DataReceived(CTcpClient sender, string message)
        {
            lock (RabbitLock)
            {
                Log.Trace(ipp + " | connection_DataReceived: " + message);
                this.OnDebug?.Invoke(this, "Recived: " + message);
                Buffer = Buffer + message;
                string frame;
                while ((frame = QuabeLor.Core.Utils.Parser.Frame("##", "**", ref Buffer)) != "")
                {
                    var command = GetCommand(frame);

                    // The first Reset or TransCancel after connecting acknowledges the queue head,
                    // ends startup, shortens the timeout, starts pinging and posts "A1". The
                    // return leaves any further frames in Buffer until more data arrives.
                    if (inStartup && (command == Enums.Commands.Reset || command == Enums.Commands.TransCancel))
                    {
                        ReciveAck();
                        inStartup = false;
                        timeOutTimer.Interval = 3000;
                        timerPing.Start();
                        this.PostMessage("A1");
                        return;
                    }
                    
                    switch (command)
                    {
                        case Enums.Commands.Init:
                            AnswerInit();
                            break;
                        case Enums.Commands.Reset:
                            AnswerReset();
                            break;
                        case Enums.Commands.CardReaded:
                            RcvPassgemDeCartao(frame);
                            break;
                        case Enums.Commands.TransBegin:
                            AnswerInicioSessao();
                            break;
                        case Enums.Commands.ProductSelect:
                            RcvProductSelect(frame);
                            break;
                        case Enums.Commands.VendaRealizada:
                            Venda(frame, command);
                            break;
                        case Enums.Commands.VendaRegeitada:
                        case Enums.Commands.VendaCancelada:
                            CancelarVenda();
                            break;
                        case Enums.Commands.TransCancel:
                            AnswerCancelarVenda();
                            break;
                        case Enums.Commands.Ping:
                            AnswerPing();
                            break;
                        default:
                            Error(Enums.Errors.Frame_Invalida);
                            break;
                    }
                }
                };
        }

        bool inStartup = false;

        /// <summary>
        /// Only the first letter counts, in either case. 'v' also needs a second character of 1, 2
        /// or 3; anything unmatched is none, which DataReceived reports as Frame_Invalida.
        /// </summary>
        Enums.Commands GetCommand(string frame)
        {
            if (frame.Length < 1)
                return Enums.Commands.none;

            if (frame[0] == 'x' || frame[0] == 'X')
                return Enums.Commands.Init;
            else if (frame[0] == 'r' || frame[0] == 'R')
                return Enums.Commands.Reset;
            else if (frame[0] == 'c' || frame[0] == 'C')
                return Enums.Commands.CardReaded;
            else if (frame[0] == 'b' || frame[0] == 'B')
                return Enums.Commands.TransBegin;
            else if (frame[0] == 'p' || frame[0] == 'P')
                return Enums.Commands.ProductSelect;
            else if (frame[0] == 'v' || frame[0] == 'V')
            {
                if (frame.Length < 2)
                    return Enums.Commands.none;

                switch (frame[1])
                {
                    case '1':
                        return Enums.Commands.VendaRealizada;
                    case '2':
                        return Enums.Commands.VendaRegeitada;
                    case '3':
                        return Enums.Commands.VendaCancelada;
                }
            }
            else if (frame[0] == 'e' || frame[0] == 'E')
                return Enums.Commands.TransCancel;
            else if (frame[0] == 'a' || frame[0] == 'A')
                return Enums.Commands.Ping;

            return Enums.Commands.none;
        }
        void RcvPassgemDeCartao(string frame)
        {
            // The ACK goes out before validation, so even a rejected frame is acknowledged.
            SendACK("c");

            if (frame.Length < 6)
            {
                Error(Enums.Errors.Frame_Invalida);
                return;
            }

            // Once the command letter is dropped, the last four characters are the pass and the
            // rest is the card: "c12345678" gives card "1234" and pass "5678".
            frame = frame.Substring(1);

            var cartao = frame.Substring(0, frame.Length - 4);
            var pass = frame.Substring(frame.Length - 4);

            // The handler's result drives the reply: a positive Saldo starts a session, otherwise
            // E1 cancels it.
            VendingStartSession resul = this.OnCardReaded(this, cartao, pass);

            SendTransBegin(resul.UtilizadorID, resul.Saldo);
        }

        string rcvProduto;
        string rcvPreco;
        void RcvProductSelect(string frame)
        {
            SendACK("P1");

            if (frame.Length < 6)
            {
                Error(Enums.Errors.Frame_Invalida);
                return;
            }

            // The price is the five characters after the letter and the product is the rest:
            // "p00150A3" gives price "00150" and product "A3". Both are kept for OnBuy.
            rcvPreco = frame.Substring(1, 5);
            rcvProduto = frame.Substring(6);

            OnProductSelect(this, rcvProduto, rcvPreco);

        }

        void CancelarVenda()
        {
            SendACK("V");
            UtilizadorID = 0;
            rcvProduto = "";
            rcvPreco = "";
        }

        void Venda(string frame, Commands command)
        {
            SendACK("V");

            // Only a two-character frame such as "v1" is accepted; its second character is passed
            // on as motor.
            if (frame.Length != 2)
            {
                Error(Enums.Errors.Frame_Invalida);
                return;
            }

            var motor = frame.Substring(1);

            // Uses the product and price stored by the last RcvProductSelect; both are empty if
            // none arrived since the session began.
            OnBuy(this,rcvProduto, rcvPreco, motor);

            UtilizadorID = 0;
            rcvProduto = "";
            rcvPreco = "";
        }

        void SendTransBegin(long utilidadorID, decimal saldo)
        {
            // A zero or negative balance cancels instead of opening a session.
            if (saldo <= 0)
            {
                SendCancel();
                return;
            }

            UtilizadorID = utilidadorID;
            rcvProduto = "";
            rcvPreco = "";

            // The balance goes out in whole cents, truncated and left-padded to five digits. 12.34
            // gives "B01234", and 12.345 also gives 1234; 1000.00 or more gives more than five
            // digits.
            int iSaldoPendente = (int)(saldo * 100);

            string strSaldoPendente = iSaldoPendente.ToString().PadLeft(5, '0');

            PostMessage("B" + strSaldoPendente);
        }

        void SendCancel()
        {
            UtilizadorID = 0;
            rcvProduto = "";
            rcvPreco = "";

            PostMessage("E1");
        }

        void AnswerInit()
        {
            // Init from the terminal discards queued messages, gives the reply a 15-second window
            // and then posts "R1".
            Messages.Locked(p => p.Clear());
            timeOutTimer.Interval = 15000;
            this.PostMessage("R1");
        }

        void AnswerReset()
        {
            // Reset, TransBegin, TransCancel and Ping frames all count as the acknowledgement of
            // the message at the queue head.
            ReciveAck();
        }

        void AnswerInicioSessao()
        {
            ReciveAck();
        }

        void AnswerCancelarVenda()
        {
            ReciveAck();
        }

        void AnswerPing()
        {
            ReciveAck();
        }

        void Error(Errors erro)
        {
            // The error enum value is passed in the id position, with an empty message.
            this.OnError((long)erro, "");
        }

        void ReciveAck()
        {
            // Stopping the timer first lets SendNextMessage restart it for the next queued
            // message; an empty queue leaves it stopped.
            timeOutTimer.Enabled = false;
            Messages.Locked( list =>
            {
                if (list.Count > 0)
                {
                    list.RemoveAt(0);
                    this.SendNextMessage();
                }
            });
            
        }

        void connection_ConnectionStatusChanged(CTcpClient tcpClient, ConnectionStatus connectionStatus)
        {
            try
            {
                Debug("Connection status: " + connectionStatus.ToString());
                if (connectionStatus == ConnectionStatus.Connected)
                {
                    this.Debug("inStartup");
                    // Connected starts startup mode, in which DataReceived waits for Reset or
                    // TransCancel before it starts pinging.
                    inStartup = true;
                }

                // After any kind of disconnect the queue is cleared and the reply timeout stopped, so
                // messages are not replayed to a new session nor does a stale timeout drop it.
                if (connectionStatus == ConnectionStatus.ConnectingFailed ||
                    connectionStatus == ConnectionStatus.ConnectionRefused ||
                    connectionStatus == ConnectionStatus.ConnectionFailed ||
                    connectionStatus == ConnectionStatus.ConnectionLost ||
                    connectionStatus == ConnectionStatus.Disconnected)
                {
                    Messages.Locked(p => p.Clear());
                    timeOutTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, nameof(connection_ConnectionStatusChanged));

            }
        }

        private void Debug(string msg)
        {
            this.Log.Debug(this.connection.IP.ToString() + ":" + this.connection.Port.ToString() + " -> " + msg);
        }


        public virtual void Connect()
        {
            connection.Connect();
            // Connected follows the calls to Connect and Disconnect, not the status events from
            // connection.
            Connected = true;

        }

        public bool Connected { get; private set; }

        public virtual void Disconnect()
        {
            connection.Disconnect(true);
            Connected = false;
        }

        public void StartSession(long utilizadorID, decimal saldo)
        {
            // Lets the host open a session without a card read; a balance of zero or less posts E1
            // instead.
            this.SendTransBegin(utilizadorID, saldo);
        }
    }
}
