/*
 * Connects one serial link to a list of CAN cards. The constructor creates the SerialTransport,
 * subscribes to its NewFrame event and registers itself as the transport's parser. Incoming text
 * is cut into frames by Parse, decoded into a CanFrame, and passed to the card whose CardID
 * matches. Outgoing frames are wrapped between SOF and EOF before sending. Cards must be added
 * before Start, so that Start starts them and incoming frames can find them. Failures in Start,
 * Stop and card lookup are logged and passed to OnError subscribers.
 */
namespace QuabeLor.Core.Hardware.CAN
{
    using System;
    using NLog;
    using System.Collections.Generic;
    using QuabeLor.Core.Hardware;
    using System.Threading.Tasks;
    using QuabeLor.Core.Utils;
    using QuabeLor.Core.Hardware.CAN.Models;

    public class CANConvComm : IFrameParser<string>
    {
        public CANConvComm()
        {
            this.CanCards = new List<CanCard>();
            // Runs in the constructor, so Transport is set before PortName, Start or any Send is
            // used.
            InitTransport();
        }

        public SerialTransport Transport { get; private set; }

        public List<CanCard> CanCards { get; set; }

        private NLog.Logger Log = LogManager.GetCurrentClassLogger();

        public event Func<string, Task<bool>> OnError;

        public const char SOF = (char)0x7F;
        public const char EOF = (char)0x7E;

        private void InitTransport()
        {
            Transport = new SerialTransport();

            Transport.NewFrame += RaiseNewFrame;

            Transport.Parser = this;
        }

        public virtual void Start()
        {
            try
            {
                // A second Start call does not reopen a port that is already open, but it calls
                // Start again on every card in CanCards.
                if (!Transport.Port.IsOpen)
                    Transport.Start();

                foreach (CanCard c in CanCards)
                {
                    c.Start();
                }

                Log.Debug("CANConvComm Started", LogString());
            }
            catch (Exception e)
            {
                // Exceptions are not rethrown, and any cards after the one that failed are left
                // unstarted.
                RaiseError("Start:" + e.Message);
            }
        }

        public virtual void Stop()
        {
            try
            {
                Transport.Stop();
                Log.Debug("CANConvComm Stoped", LogString());
            }
            catch (Exception e)
            {
                RaiseError("Stop:" + e.Message);
            }
        }

        protected void RaiseNewFrame(string canConvFrame)
        {
            CanFrame frame = CanFrame.FromCanConvFrame(canConvFrame);

            // FindCanCard throws when no card has this ID, so an exception comes out of the
            // transport's NewFrame handler.
            CanCard c = FindCanCard(frame.CanCardID);
            c.FrameReceived(frame);
        }

        public void RaiseError(string val)
        {
            Log.Debug("CANConvComm RaiseError: " + val);
            // With no subscriber, the error is only logged.
            if (OnError != null)
                OnError.Invoke(val);
        }

        public string Parse(ref string data)
        {
            // The same SOF and EOF delimiters that SendCmd adds are used here, and data is passed
            // by ref, so the call may change the caller's buffer.
            return Parser.Frame(SOF, EOF, ref data, true);
        }

        public string PortName
        {
            get
            {
                return Transport.PortName;
            }
            set
            {
                Transport.PortName = value;
            }
        }

        public string LogString()
        {
            return "Port: " + PortName;
        }

        public void AddCanCard(CanCard item)
        {
            CanCards.Add(item);
        }

        public void SendCmd(int netID, int cancardID, string cmd, string msg)
        {
            CanFrame frame = CanFrame.Create(netID, cancardID, cmd, msg);

            // For example, frame text X is sent as SOF, then X, then EOF.
            Transport.Send(SOF + frame.ToFrame() + EOF);
        }

        public void SendCmd(CanFrame canFrameToSend)
        {
            Transport.Send(SOF + canFrameToSend.ToFrame() + EOF);
        }

        public void SendAllResetUCRequest()
        {
            foreach (CanCard c in CanCards)
            {
                c.SendResetUCRequest();
            }
        }

        public void SendAllVersaoFWRequest()
        {
            foreach (CanCard c in CanCards)
            {
                c.SendVersaoFWRequest();
            }
        }

        public CanCard FindCanCard(int cancardID)
        {
            foreach (CanCard i in this.CanCards)
                if (i.CardID == cancardID)
                    return i;

            // The error is reported before the throw, so OnError subscribers see it even if the
            // caller catches the exception.
            RaiseError("CanCard com ID: " + cancardID.ToString() + " não encontrada.");

            throw new Exception("CanCard com ID: " + cancardID.ToString() + " não encontrada.");
        }
    }
}
