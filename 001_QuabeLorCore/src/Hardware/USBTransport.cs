using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Transport for USB readers that present themselves as a HID keyboard. PortName is the path of
    /// the device's raw HID node (on Linux /dev/hidrawN); its 8-byte keyboard reports are turned
    /// into text, and each Enter ends one card, raised through NewFrame. With SynchronizingObject
    /// set, the frame is raised on that object's thread.
    /// </summary>
    public class USBTransport : Transport<string>
    {
        public ISynchronizeInvoke SynchronizingObject { get; set; }

        private const int ReportSize = 8;
        private const byte KeyEnter = 0x28;

        private Thread reader;
        private volatile bool running;
        private Stream stream;

        public USBTransport()
        {
            Buffer = "";
        }

        protected override void DoStart()
        {
            running = true;
            reader = new Thread(ReadLoop) { IsBackground = true, Name = "USBTransport " + PortName };
            reader.Start();
        }

        protected override void DoStop()
        {
            running = false;
            var s = stream;
            if (s != null)
                s.Dispose();
        }

        private void ReadLoop()
        {
            var report = new byte[ReportSize];
            var pressed = new HashSet<byte>();
            while (running)
            {
                try
                {
                    using (stream = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
                    {
                        while (running)
                        {
                            int got = 0;
                            while (got < ReportSize)
                            {
                                int n = stream.Read(report, got, ReportSize - got);
                                if (n <= 0)
                                    break;
                                got += n;
                            }
                            if (got < ReportSize)
                                break;
                            KeyboardReport(report, pressed);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (running)
                        il.Error(ex, PortName + ":ReadLoop");
                }
                stream = null;
                // The device went away (or the writer closed the FIFO): try again shortly.
                if (running)
                    Thread.Sleep(100);
            }
        }

        /// <summary>
        /// A boot keyboard report: byte 0 the modifiers, bytes 2-7 the keys held down. Only keys not
        /// held in the previous report count as new key presses.
        /// </summary>
        private void KeyboardReport(byte[] report, HashSet<byte> pressed)
        {
            var now = new HashSet<byte>();
            for (int i = 2; i < ReportSize; i++)
            {
                var k = report[i];
                if (k == 0)
                    continue;
                now.Add(k);
                if (pressed.Contains(k))
                    continue;

                if (k == KeyEnter || k == 0x58)
                {
                    string card;
                    lock (Key)
                    {
                        card = Buffer;
                        Buffer = "";
                    }
                    if (card.Length > 0)
                        Raise(card);
                }
                else
                {
                    var c = KeyChar(k, (report[0] & 0x22) != 0);
                    if (c != '\0')
                        lock (Key)
                            Buffer += c;
                }
            }
            pressed.Clear();
            pressed.UnionWith(now);
        }

        private static char KeyChar(byte k, bool shift)
        {
            if (k >= 0x04 && k <= 0x1D)
                return (char)((shift ? 'A' : 'a') + (k - 0x04));
            if (k >= 0x1E && k <= 0x26)
                return (char)('1' + (k - 0x1E));
            if (k == 0x27)
                return '0';
            // Keypad digits.
            if (k >= 0x59 && k <= 0x61)
                return (char)('1' + (k - 0x59));
            if (k == 0x62)
                return '0';
            return '\0';
        }

        private void Raise(string card)
        {
            var sync = SynchronizingObject;
            if (sync != null && sync.InvokeRequired)
                sync.BeginInvoke(new Action<string>(RaiseNewFrame), new object[] { card });
            else
                RaiseNewFrame(card);
        }
    }
}
