/*
 * Parses and builds the text frames exchanged with the CAN converter: a net digit, the board ID, a
 * one-character command, then data. Incoming data is either literal after a "c" or groups of three
 * decimal digits, each one character code; outgoing frames always use the "c" form and end with a
 * two-digit XOR checksum.
 */
using QuabeLor.Core.Utils;
using NLog;
using System;

namespace QuabeLor.Core.Hardware.CAN.Models
{
    public class CanFrame
    {
        private static NLog.Logger Log = LogManager.GetCurrentClassLogger();
        private CanFrame() { }

        private CanFrame(int net, int cancardid, string cmd, string data): this()
        {
            this.NetId = net;
            this.CanCardID = cancardid;
            this.Cmd = cmd;
            this.Data = data;
        }

        public int NetId { get; private set; }
        public int CanCardID { get; private set; }

        public string Cmd { get; private set; }

        public string Data { get; private set; }

        public static CanFrame FromCanConvFrame(string frame)
        {
            try
            {
                // Subtracting 48 turns the ASCII digit into its value, so '3' gives 3.
                int cnet = frame[0] - 48;
                int cancardid = Parser.Parse<int>(frame.BetweenIndexes(0, 4));
                string cmd = frame.Substring(4, 1);
                string datastr = "";

                string data = "";
                if (frame.Length > 5)
                {
                    // Without the "c" marker each three-digit group is a character code, so
                    // "065066" becomes "AB"; a trailing group shorter than three digits is
                    // ignored.
                    if (frame.Substring(5, 1) == "c") data = frame.Substring(6);
                    else
                    {
                        for (var sa = frame.Substring(5); sa.Length >= 3; sa = sa.Substring(3))
                        {
                            data += ((char)Parser.Parse<int>(sa.Substring(0, 3))).ToString();
                        }
                    }
                }
                datastr = data;

                return new CanFrame(cnet, cancardid, cmd, datastr);

            }
            catch(Exception ex)
            {
                Log.Error("FromCanConvFrame exception: " + ex.Message);
                return null;
            }
    
        }

        public string ToFrame()
        {
            string result = "";

            // Only the first digit of NetId is kept, and CanCardID is padded to three digits then
            // cut to three, so 7 gives "007" and 1234 gives "123".
            result += this.NetId.ToString().Substring(0, 1);
            result += this.CanCardID.ToString("000").Substring(0, 3);
            result += Cmd;
            result += "c";
            result += Data;

            // XOR of every character before it, as two upper-case hex digits: for "AB", 0x41 ^
            // 0x42 = 0x03 gives "03".
            byte checksum = 0x00;
            for (int i = 0; i < result.Length; i++)
                checksum = (byte)(checksum ^ (byte)result[i]);
            string hex = checksum.ToString("x");
            if (hex.Length < 2)
                hex = "0" + hex;
            result += hex.ToUpper();

            return result;
        }

        /// <summary>
        /// Log form: no "c" marker and no checksum.
        /// </summary>
        public override string ToString() => this.NetId.ToString().Substring(0, 1) + this.CanCardID.ToString("000").Substring(0, 3) + this.Cmd + this.Data;

        public static CanFrame Create(int net, int cancardid, string cmd, string data)
        {
            CanFrame frame = new CanFrame(net, cancardid, cmd, data);
            return frame;
        }

        /// <summary>
        /// Compares Cmd and Data only.
        /// </summary>
        internal bool IsTheSameExcluginCanCardID(CanFrame frame)
        {
            return frame.Data == Data && frame.Cmd == Cmd;
        }

        internal bool IsTheSame(CanFrame frame)
        {
            return frame.Data == Data && frame.Cmd == Cmd && frame.CanCardID == CanCardID;
        }
    }
}
