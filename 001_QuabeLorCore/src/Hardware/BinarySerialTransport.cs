/*
 * Wraps a SerialPort as a byte-array transport. DoStart opens the port under PortName and starts a
 * background loop that polls BytesToRead. Each pass appends up to 25 received bytes to Buffer
 * under the Key lock, then calls DataChanged. DoStop clears the running flag, waits up to a second
 * for the loop, then closes the port. Enabled pauses reading without closing the port, and the
 * Send overloads write straight to the port through Execute.Try.
 */
using QuabeLor.Core.Types;
using System;
using System.IO.Ports;
using System.Threading;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Collects incoming serial bytes into the shared Buffer and signals DataChanged after each
    /// read. The port is polled on a background thread: Mono never raises DataReceived.
    /// </summary>
    public class BinarySerialTransport : Transport<Byte[]>
    {
        public Boolean Enabled { get; set; }

        public SerialPort Port { get; set; }


        public BinarySerialTransport()
        {
            Port = new SerialPort();
            Enabled = true;
            Buffer = new Byte[] { };
        }

        private Thread reader;
        /// <summary>
        /// Marked volatile so the loop thread sees the false written by DoStop without locking; the
        /// loop then exits within one pass.
        /// </summary>
        private volatile bool running;

        void ReadLoop()
        {
            while (running)
            {
                if (Enabled && Port.IsOpen && PendingBytes() > 0)
                    ReadAvailable();
                else
                    Thread.Sleep(10);
            }
        }

        /// <summary>
        /// BytesToRead throws once the port is closed, so a failure counts as zero and the loop
        /// sleeps instead of ending.
        /// </summary>
        int PendingBytes()
        {
            try { return Port.BytesToRead; }
            catch (Exception) { return 0; }
        }

        void ReadAvailable()
        {
            try
            {
                if (!Enabled)
                    return;

                lock (Key)
                {
                    var d = new Byte[25];
                    var len = 0;
                    // Reads at most 25 bytes per pass; any extra stays queued in the port and
                    // arrives with the next pass.
                    if ((len = Port.Read(d, 0, 25)) > 0)
                    {
                        var oldLen = Buffer.Length;
                        // Array.Resize allocates a new array, so the Buffer reference changes on
                        // every read; a 40-byte Buffer plus a 25-byte read becomes 65 bytes, with
                        // d[0..24] copied to indexes 40..64.
                        Array.Resize(ref Buffer, Buffer.Length + len);
                        Array.Copy(d, 0, Buffer, oldLen, len);
                    }
                    DataChanged();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, never rethrown, because this runs on the reading thread.
                il.ErrorException(PortName + ":ReadAvailable", ex);
            }
        }

        protected override void DoStart()
        {
            Port.PortName = PortName;
            Port.Open();
            running = true;
            reader = new Thread(ReadLoop) { IsBackground = true };
            reader.Start();
        }

        protected override void DoStop()
        {
            running = false;
            // Skipping Join when DoStop runs on the reader thread itself keeps that thread from
            // waiting on its own exit.
            if (reader != null && reader != Thread.CurrentThread)
                reader.Join(1000);
            Port.Close();
        }

        public void Send(byte[] data)
        {
            Execute.Try(() => Port.Write(data, 0, data.Length), null);
        }

        public override void Send(byte data)
        {
            Execute.Try(() => Port.Write(new[] { data }, 0, 1), null);
        }

        public override void Send(int data)
        {
            var dataBytes = BitConverter.GetBytes(data);

            Execute.Try(() => Port.Write(dataBytes, 0, 1), null);
        }

        public override void Send(string data)
        {
            var dataBytes = System.Text.Encoding.ASCII.GetBytes(data);
            Execute.Try(() => Port.Write(dataBytes, 0, dataBytes.Length), null);
        }

    }


}
