/*
 * Keeps a TCP conversation with an MXS device. Outgoing messages are queued, and when
 * acknowledgements are required only the head of the queue is on the wire; the next message goes
 * out once a matching "gsw" frame arrives. Each send starts a one-shot timeout timer, and if no
 * ack stops it in time the queue is cleared, OnError reports "Timeout" and the connection is
 * dropped. Incoming text is buffered and split into '%'…'?' frames, and "mxs" frames are
 * acknowledged and handed to the subclass through ProcessMessage. While connected, a "DP1" ping is
 * posted every five seconds, and the listed disconnect statuses empty the queue.
 */
using QuabeLor.Core.Extensions;
using QuabeLor.Core.Tcp;
using QuabeLor.Core.Utils;
using NLog;
using System;
using System.Collections.Generic;

namespace QuabeLor.Core.Hardware.Ethernet.MXS
{
    public abstract class MxsTCPClient
    {
        protected CTcpClient connection;
        protected abstract void ProcessMessage(Mensage ms);
        public event Action<long, string> OnError;
        char _index = '0';
        /// <summary>
        /// Increments before returning, so the first call yields '1' and the call after '9' wraps
        /// to '0'.
        /// </summary>
        protected char NextIndex { get { _index++; if (_index > '9') _index = '0'; return _index; } }
        string LastIndexRecived = "-1";
        public long Id { get; set; }
        Logger Log = LogManager.GetCurrentClassLogger();
        string Buffer = "";
        List<Mensage> Messages  = new List<Mensage>();
        public MxsTCPClient(long id, string ip, int port, bool needAck = true, int timeOut = 2000)
        {
            // Default handler that logs at debug level, so OnError is non-null and later
            // subscribers run alongside it.
            OnError = new Action<long, string>((p, j) => Log.Debug("ID" + p + "," + j));
            Id = id;
            ipp = ip + ":" + port;
            NeedAck = needAck;
            TimeOut = timeOut;
            connection = new CTcpClient(System.Net.IPAddress.Parse(ip), port, true);
            connection.ConnectionStatusChanged += new Action<CTcpClient, ConnectionStatus>(connection_ConnectionStatusChanged);
            connection.DataReceived += connection_DataReceived;
            
            // One-shot timer: SendMessage starts it and ReciveAck stops it, so while Enabled a
            // sent message is awaiting its acknowledgement.
            timeOutTimer = new System.Timers.Timer(TimeOut);
            timeOutTimer.Elapsed += new System.Timers.ElapsedEventHandler(timeOutTimer_Elapsed);
            timeOutTimer.AutoReset = false;
            // Also one-shot, but its handler restarts it in finally, and the status handler
            // enables it only while Connected.
            timerPing = new System.Timers.Timer(5000);
            timerPing.Elapsed += new System.Timers.ElapsedEventHandler(timerPing_Elapsed);
            timerPing.AutoReset = false;

        }

        void timerPing_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                PostMessage("DP1", "");
               
            }
            catch(Exception ex)
            {
                Log.ErrorException("timerPing_Elapsed", ex);
            }
            finally
            {
                timerPing.Start();
            }
        }

        void timeOutTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Pending messages are discarded rather than resent after a timeout.
            Messages.Locked(p => p.Clear());
            if (OnError != null) OnError(Id, "Timeout");
            Debug(ipp + "| timeOutTimer_Elapsed");
            connection.DisconnectByHost();
        }
         protected bool NeedAck { get; private set; }
        protected int TimeOut { get; private set; }

        /// <summary>
        /// With no send pending (timer off), the message goes out at once. With NeedAck it is
        /// queued first and the head is sent, which may be an older message left by an out-of-sync
        /// ack. Without NeedAck it is sent unqueued. While a send is pending, it is only queued and
        /// later goes out from ReciveAck.
        /// </summary>
        protected void PostMessage(Mensage msg)
        {
            
            Messages.Locked(p=>
                {
                    if (!timeOutTimer.Enabled)
                    {
                        if (NeedAck)
                            p.Add(msg);
                        SendMessage(NeedAck ? p[0] : msg);
                    }
                    else
                        p.Add(msg);
                });


        }

        protected void SendMessage(Mensage msg)
        {
            timeOutTimer.Start();
            Log.Debug(ipp + "->SendMessage:" + msg.ToString());
            connection.Send(msg.ToString());

        }
        /// <summary>
        /// Sends the head without removing it; removal happens only when its acknowledgement
        /// arrives.
        /// </summary>
        protected void SendNextMessage()
        {

            Messages.Locked(list =>
            {
                if (list.Count > 0)
                    SendMessage(list[0]);
            });
        }

        object RabbitLock = new object();
        void connection_DataReceived(CTcpClient arg1, string arg2)
        {
            // Serializes received chunks so that Buffer is appended to and parsed by one caller at
            // a time.
            lock (RabbitLock)
            {
                Log.Debug(ipp + "->connection_DataReceived:" + arg2);
                Buffer += arg2;
                string frame = "";
                // Loops until Parser.Frame returns an empty string. Frame types other than "gsw"
                // and "mxs" are ignored.
                while ((frame = Parser.Frame('%', '?', ref Buffer, false)) != "")
                {
                    var ms = Mensage.FromString(frame);
                    switch (ms.Tipo)
                    {
                        case "gsw":
                            {
                                ReciveAck(ms);
                            }
                            break;
                        case "mxs":
                            ReciveMessage(ms);
                            break;
                    }
                }
            }
        }


        private void ReciveMessage(Mensage msg)
        {
            LastIndexRecived = msg.Index;
            Log.Debug("ReciveMessage:" + msg);
            Log.Debug("SendMessage:" + msg.MakeAck().ToString());
            // The ack is sent before ProcessMessage runs, so a slow or throwing handler does not
            // hold it back.
            connection.Send(msg.MakeAck().ToString());
            ProcessMessage(msg);
        }
        private void ReciveAck(Mensage msg)
        {
            // Turning the timer off also lets the next PostMessage send directly.
            timeOutTimer.Enabled = false;
            Messages.Locked(
                (list) =>
                {
                    if (list.Count > 0)
                    {
                        // On a mismatch the head stays queued and is not resent here; with the
                        // timer off, the next PostMessage (such as the ping) sends it again.
                        // Without NeedAck, any ack advances the queue.
                        if (!msg.IsResponseTo(list[0]) && NeedAck)
                        {
                            if (OnError != null) OnError(Id, "Out of sync");


                        }
                        else
                        {
                            list.RemoveAt(0);
                            SendNextMessage();
                        }
                    }
                });
        }
        protected virtual void ConnectionStateChange(ConnectionStatus status)
        {
        }
        void connection_ConnectionStatusChanged(CTcpClient arg1, ConnectionStatus arg2)
        {
            try
            {
                HardwareEventsNotification.Send("ra_" + Id, NotificationType.Message, "New Connection status:" + arg2);

                Debug(arg2.ToString());
                ConnectionStateChange(arg2);
                if (timerPing != null)
                    timerPing.Enabled = (arg2 == ConnectionStatus.Connected);
                // Each listed non-connected status drops queued messages and the pending timeout,
                // so nothing queued carries over to a later connection.
                if (arg2 == ConnectionStatus.Disconnected || arg2 == ConnectionStatus.ControlledDisconnection || arg2 == ConnectionStatus.ClosedByHost || arg2 == ConnectionStatus.DownAfterTimeout || arg2 == ConnectionStatus.Error)
                {
                    Messages.Locked(p => p.Clear());
                    timeOutTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                Log.Debug("connection_ConnectionStatusChanged", ex);
            }
        }

        void Debug(string msg)
        {
            Log.Debug(connection.IP + ":" + connection.Port + "->" + msg);
        }
        System.Timers.Timer timeOutTimer = null;
        System.Timers.Timer timerPing = null;
        public virtual void Connect()
        {
            connection.Connect();
            // Set right after the call, whatever status is reported later.
            Connected = true;
        }


        public bool Connected { get; private set; }
        public virtual void Disconnect()
        {
            connection.Disconnect(true);
            Connected = false;
        }
        string ipp = "";

        protected void PostMessage(string msg, string cmd = "")
        {
            // Len is the payload length padded to two digits: "DP1" gives "03", and payloads over
            // 99 characters give three digits.
            Mensage ms = new Mensage() { Index = NextIndex.ToString(), Msg = msg, Cmd = cmd, Len = msg.Length.ToString().PadLeft(2, '0'), Tipo = "GSW" };
            PostMessage(ms);
        }
    }
}
