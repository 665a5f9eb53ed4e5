using QuabeLor.Core.Types;
using System;
using System.IO.Ports;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Collects incoming serial bytes into the shared Buffer and signals DataChanged after each
    /// read.
    /// </summary>
    public class BinarySerialTransport : Transport<Byte[]>
    {
        public Boolean Enabled { get; set; }

        public SerialPort Port { get; set; }


        public BinarySerialTransport()
        {
            Port = new SerialPort();
            Port.DataReceived += Port_DataReceived;
            Enabled = true;
            Buffer = new Byte[] { };
        }

        void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Reading stops while disabled, so bytes arriving then stay in the port's own
                // receive buffer.
                if (!Enabled || e.EventType == SerialData.Eof)
                    return;

                // Appends under Key so the buffer is not resized while another thread reads or
                // clears it.
                lock (Key)
                {
                    var d = new Byte[25];
                    var len = 0;
                    // Reads at most 25 bytes per event; any extra stays queued in the port and
                    // arrives with a later event.
                    if ((len = Port.Read(d, 0, 25)) > 0)
                    {
                        var oldLen = Buffer.Length;
                        Array.Resize(ref Buffer, Buffer.Length + len);
                        Array.Copy(d, 0, Buffer, oldLen, len);
                    }
                    // Called even when nothing was read, so listeners may be notified with an
                    // unchanged buffer.
                    DataChanged();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, never rethrown, because this runs on the serial port's
                // event thread.
                il.ErrorException(PortName + ":Port_DataReceived", ex);
            }
        }

        protected override void DoStart()
        {
            // The port name must be assigned before Open, and it cannot change while the port is
            // open.
            Port.PortName = PortName;
            Port.Open();
        }

        protected override void DoStop()
        {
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

            // Only the lowest byte of the int is sent, since BitConverter gives little-endian
            // bytes on the usual platforms.
            Execute.Try(() => Port.Write(dataBytes, 0, 1), null);
        }

        public override void Send(string data)
        {
            // Characters outside ASCII are sent as '?'.
            var dataBytes = System.Text.Encoding.ASCII.GetBytes(data);
            Execute.Try(() => Port.Write(dataBytes, 0, dataBytes.Length), null);
        }

    }


}
