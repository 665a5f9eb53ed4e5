using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace QuabeLor.Tests.Helpers.Hardware
{
    /// <summary>
    /// Test helper: a pseudo-terminal pair standing in for a device on a serial port. The driver
    /// opens SlavePath as its port; the test plays the device on the master side. Mono's
    /// SerialPort.Open needs the ptyshim.so LD_PRELOAD shim (built by the test project) on a pty.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100, POLLIN = 1;

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int ptsname_r(int fd, byte[] buf, IntPtr len);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int poll(PollFd[] fds, uint nfds, int timeout);
        [DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int fd; public short events; public short revents; }

        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        readonly int master, slave;
        readonly StringBuilder pending = new StringBuilder();

        public string SlavePath { get; private set; }

        public PtyPair()
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new InvalidOperationException("posix_openpt: " + Marshal.GetLastWin32Error());
            var name = new byte[128];
            ptsname_r(master, name, (IntPtr)name.Length);
            SlavePath = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
            // Kept open (raw, never read) so the master side never sees a hang-up between the
            // driver's open and close.
            slave = open(SlavePath, O_RDWR | O_NOCTTY);
            var t = new byte[256];
            tcgetattr(slave, t);
            cfmakeraw(t);
            tcsetattr(slave, 0, t);
        }

        /// <summary>What the device sends (Latin-1: one char, one byte).</summary>
        public void Write(string data)
        {
            var b = Latin1.GetBytes(data);
            write(master, b, (IntPtr)b.Length);
        }

        /// <summary>
        /// Reads what the driver sent until done says it is complete (or the timeout); returns
        /// the text read and keeps nothing back.
        /// </summary>
        public string ReadUntil(Func<string, bool> done, int timeoutMs = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            var buf = new byte[1024];
            while (!done(pending.ToString()) && DateTime.UtcNow < end)
            {
                var fds = new[] { new PollFd { fd = master, events = POLLIN } };
                if (poll(fds, 1, 50) > 0 && (fds[0].revents & POLLIN) != 0)
                {
                    var n = (int)read(master, buf, (IntPtr)buf.Length);
                    if (n > 0)
                        pending.Append(Latin1.GetString(buf, 0, n));
                }
            }
            var s = pending.ToString();
            pending.Clear();
            return s;
        }

        /// <summary>Reads whatever arrives within the quiet time.</summary>
        public string ReadFor(int ms)
        {
            Thread.Sleep(ms);
            return ReadUntil(s => false, 50);
        }

        public void Dispose()
        {
            close(slave);
            close(master);
        }
    }
}
