/*
 * Reads and writes comma-separated text frames delimited by '$' and '#', in which header fields
 * (type, version, sequence number, E, size) come before the data fields and a trailing checksum.
 * Received frames are cut out of a running buffer and split; outgoing frames are put together the
 * same way. Both directions share CalculaCRC, the XOR of every character from the '$' through the
 * last comma, written in hex.
 */
using System;
using System.Linq;
using NLog;

namespace QuabeLor.Core.Hardware.Ethernet
{
    public class mXReaderRecivedFrame
    {
        public const char SOF = '$';
        public const char EOF = '#';

        const int TOFPos = 0;
        const int VERPos = 1;
        const int SNPos = 2;
        const int EPos = 3;
        const int SIZEPos = 4;

        private Logger Log = LogManager.GetCurrentClassLogger();

        public mXReaderRecivedFrame()
        {
            this.E = "0";
            this.VER = "0";
        }

        public MxRRecivedFrameTypes TOF { get; set; }

        public string VER { get; set; }
        public uint SN { get; set; }
        public string E { get; set; }

        public uint SIZE { get; set; }

        public uint CRC { get; set; }

        public string[] Data { get; set; }

        public string Frame { get; internal set; }

        /// <summary>
        /// Returns null when Load fails, so callers must test for null before using the frame.
        /// </summary>
        public static mXReaderRecivedFrame Parse(ref string s)
        {
            var frame = new mXReaderRecivedFrame();
            if (frame.Load(ref s))
                return frame;

            return null;
        }

        private bool Load(ref string s)
        {
            try
            {
                // $11,V,E,E,SIZE,.....,C#
                if (s == null) return false;

                Frame = Core.Utils.Parser.Frame(SOF, EOF, ref s, true);
                var framesData = Frame.Split(',');

                // Fewer than 7 fields means at least one data field is missing; Parser.Frame has
                // already taken the frame out of s, so the next call moves past it.
                if (framesData.Length < 7)
                {
                    return false;
                }

                // TOF, SN and SIZE are hexadecimal text; a non-hex field throws, and the catch
                // below turns that into false.
                TOF = (MxRRecivedFrameTypes)Convert.ToUInt32(framesData[TOFPos], 16);
                VER = framesData[VERPos];
                SN = Convert.ToUInt32(framesData[SNPos], 16);
                E = framesData[EPos];
                SIZE = Convert.ToUInt32(framesData[SIZEPos], 16);

                var lastIndexOf = Frame.LastIndexOf(',');
                CRC = Convert.ToUInt32(Frame.Substring(lastIndexOf + 1, Frame.Length - (lastIndexOf + 1)), 16);

                // lastIndexOf + 1 is that comma's index once '$' is prepended, so the XOR covers
                // everything from the '$' through the final comma.
                var crc = CalculaCRC("$" + Frame, lastIndexOf + 1);

                if (CRC != crc)
                {
                    return true;
                }

                // Data holds the fields between SIZE and the checksum: a 7-field frame yields one
                // entry, framesData[5].
                var dataLenght = framesData.Length - 6;
                Data = new string[dataLenght];

                for (int i = 0; i < dataLenght; i++)
                {
                    Data[i] = framesData[5 + i];
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.ErrorException("mXReaderRecivedFrame.Load", ex);
                return false;
            }
        }

        public static int CalculaCRC(string frame, int lastSeparator)
        {
            // lastSeparator is inclusive. Each char's UTF-16 value is XORed in, so over ASCII-only
            // text the result stays below 128.
            string substring = frame.Substring(0, lastSeparator + 1);

            int result = 0;

            // This section calculations the XOR checksum
            for (int i = 0; i < substring.Length; i++)
            {
                result = result ^ substring[i];
            }

            return result;
        }

    }

    /// <summary>
    /// Trama so terminal para o protocolo
    /// </summary>
    public class mXReaderSendedFrame
    {
        public MxRSendedFrameTypes TOF{ get; set;}
        public string VER { get; set; }

        /// <summary>
        /// Numério de Sequência
        /// </summary>
        public uint SN { get; set; }

        public string E { get; set; }

        public string[] Data { get; set; }

        public mXReaderSendedFrame()
        {
            this.Data = new string[0];
            this.VER = "0";
            this.E = "0";
        }

        /// <summary>
        /// Declared without override, so it hides object.ToString and runs only when called through
        /// an mXReaderSendedFrame reference.
        /// </summary>
        public string ToString()
        {
            var dataStr = string.Join(",", Data);
            // The size field is the length of the joined data text in hex: Data {"AB","C"} joins
            // to "AB,C" and gives 4.
            var result = string.Concat(mXReaderRecivedFrame.SOF.ToString(), string.Join(",", ((int)TOF).ToString("X"), VER, SN.ToString("X"), E, dataStr.Length.ToString("X")), ",");
            if (dataStr!="")
            {
                result = result + dataStr + ",";
            }
            var frameLast = result.Length;

            // frameLast - 1 is the trailing comma, so the checksum covers all the text built so
            // far; '#' then closes the frame.
            result = result + mXReaderRecivedFrame.CalculaCRC(result,  frameLast-1).ToString("X")+mXReaderRecivedFrame.EOF;
            return result;

        }
    }
}
