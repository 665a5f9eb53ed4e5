using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace QuabeLor.Tests.Helpers.Hardware
{
    /// <summary>
    /// Test helper: stands in for a USB card reader that types as a HID keyboard, writing its
    /// 8-byte boot keyboard reports (a press then a release per character, Enter at the end) into a
    /// FIFO that the driver reads as its device path.
    /// </summary>
    public static class HidKeyboard
    {
        [DllImport("libc", SetLastError = true)] static extern int mkfifo(string path, uint mode);

        public static string NewFifo()
        {
            var path = Path.Combine(Path.GetTempPath(), "ql-hid-" + Guid.NewGuid().ToString("N"));
            if (mkfifo(path, Convert.ToUInt32("600", 8)) != 0)
                throw new IOException("mkfifo " + Marshal.GetLastWin32Error());
            return path;
        }

        public static byte[] Reports(string digits)
        {
            var bytes = new List<byte>();
            foreach (var ch in digits + "\n")
            {
                var key = ch == '\n' ? 0x28 : ch == '0' ? 0x27 : 0x1E + (ch - '1');
                bytes.AddRange(new byte[] { 0, 0, (byte)key, 0, 0, 0, 0, 0 });
                bytes.AddRange(new byte[8]);
            }
            return bytes.ToArray();
        }
    }
}
