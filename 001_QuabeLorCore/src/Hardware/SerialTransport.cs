using QuabeLor.Core.Types;
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Text transport over a serial port. The port is read by polling on a background thread
    /// (Mono never raises SerialPort.DataReceived), in Latin-1 so bytes 0x80-0xFF keep their value.
    /// </summary>
    public class SerialTransport : Transport<string>
    {
        public static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        public SerialPort Port { get; set; }

        /// <summary>
        /// When set, a partial frame left in the buffer is dropped after TimeOutMessage ms without
        /// new data, so a broken read does not prefix the next one.
        /// </summary>
        public bool UseTimeOutMessage { get; set; }

        public int TimeOutMessage { get; set; }

        private Thread reader;
        private volatile bool running;

        public SerialTransport()
        {
            Port = new SerialPort();
            Port.Encoding = Latin1;
            TimeOutMessage = 500;
            Buffer = "";
        }

        protected override void DoStart()
        {
            Port.PortName = PortName;
            Port.Open();
            lock (Key)
                Buffer = "";
            running = true;
            reader = new Thread(ReadLoop) { IsBackground = true, Name = "SerialTransport " + PortName };
            reader.Start();
        }

        protected override void DoStop()
        {
            running = false;
            if (reader != null && reader != Thread.CurrentThread)
                reader.Join(1000);
            reader = null;
            if (Port.IsOpen)
                Port.Close();
        }

        private void ReadLoop()
        {
            var lastData = DateTime.Now;
            while (running)
            {
                try
                {
                    if (Port.IsOpen && Port.BytesToRead > 0)
                    {
                        var s = Port.ReadExisting();
                        lastData = DateTime.Now;
                        lock (Key)
                        {
                            Buffer += s;
                            DataChanged();
                        }
                        continue;
                    }

                    if (UseTimeOutMessage && (DateTime.Now - lastData).TotalMilliseconds > TimeOutMessage)
                    {
                        lock (Key)
                        {
                            if (Buffer.Length > 0)
                            {
                                il.Debug(PortName + ":partial message dropped:" + Buffer);
                                Buffer = "";
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    il.Error(ex, PortName + ":ReadLoop");
                }
                Thread.Sleep(10);
            }
        }

        public override void Send(byte data)
        {
            Execute.Try(() => Port.Write(new[] { data }, 0, 1), null);
        }

        public override void Send(int data)
        {
            // Only the lowest byte of the int is sent.
            var dataBytes = BitConverter.GetBytes(data);
            Execute.Try(() => Port.Write(dataBytes, 0, 1), null);
        }

        public override void Send(string data)
        {
            var dataBytes = Latin1.GetBytes(data);
            Execute.Try(() => Port.Write(dataBytes, 0, dataBytes.Length), null);
        }
    }
}
