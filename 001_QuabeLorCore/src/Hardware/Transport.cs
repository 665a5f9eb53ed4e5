using NLog;
using System;
using System.Collections;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Base of the device transports: incoming data collects in Buffer (under Key), and each change
    /// hands it to the Parser, which cuts frames out of it; every frame is raised through NewFrame.
    /// </summary>
    public abstract class Transport<T>
    {
        protected Logger il = LogManager.GetLogger("TransportCommunication");

        protected T Buffer;

        public object Key { get; private set; }

        public string PortName { get; set; }

        public IFrameParser<T> Parser { get; set; }

        public event Action<T> NewFrame;

        protected Transport()
        {
            Key = new object();
        }

        public void Start()
        {
            DoStart();
        }

        public void Stop()
        {
            DoStop();
        }

        protected abstract void DoStart();

        protected abstract void DoStop();

        /// <summary>
        /// Takes every complete frame out of Buffer while the parser consumes data; null or an empty
        /// frame is not raised. A parser that consumes nothing ends the round; the data it left
        /// waits for the next change.
        /// </summary>
        protected void DataChanged()
        {
            if (Parser == null)
                return;

            while (true)
            {
                var before = Buffer;
                T frame;
                try
                {
                    frame = Parser.Parse(ref Buffer);
                }
                catch (Exception ex)
                {
                    il.Error(ex, PortName + ":Parse");
                    // A parser that consumed data before failing may have more frames behind it.
                    if (ReferenceEquals(before, Buffer))
                        return;
                    continue;
                }

                if (!IsEmpty(frame))
                    RaiseNewFrame(frame);

                // A parser that returns without consuming anything would loop forever.
                if (ReferenceEquals(before, Buffer))
                    return;
            }
        }

        protected void RaiseNewFrame(T frame)
        {
            try
            {
                NewFrame?.Invoke(frame);
            }
            catch (Exception ex)
            {
                il.Error(ex, PortName + ":NewFrame");
            }
        }

        private static bool IsEmpty(T frame)
        {
            if (frame == null)
                return true;
            var e = frame as IEnumerable;
            return e != null && !e.GetEnumerator().MoveNext();
        }

        public virtual void Send(byte data)
        {
            throw new NotSupportedException();
        }

        public virtual void Send(int data)
        {
            throw new NotSupportedException();
        }

        public virtual void Send(string data)
        {
            throw new NotSupportedException();
        }
    }
}
