// Stand-in for the Suprema BioStar 2 device SDK's C# wrapper: its Util helpers (not the vendor's code).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Suprema
{
    public static class Util
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>A zeroed structure whose fixed-size arrays are allocated at their marshalled sizes.</summary>
        public static T AllocateStructure<T>() where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr p = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(new byte[size], 0, p, size);
                return (T)Marshal.PtrToStructure(p, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        public static T[] AllocateStructureArray<T>(int num) where T : struct
        {
            T[] items = new T[num];
            for (int i = 0; i < num; i++)
                items[i] = AllocateStructure<T>();
            return items;
        }

        /// <summary>Seconds since 1970-01-01; the DateTime's Kind is not looked at.</summary>
        public static double ConvertToUnixTimestamp(DateTime date)
        {
            return (date - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        public static DateTime ConvertFromUnixTimestamp(double timestamp)
        {
            return Epoch.AddSeconds(timestamp);
        }

        public static string GetLogMsg(BS2Event eventLog)
        {
            string userID = eventLog.userID == null ? "" : Encoding.ASCII.GetString(eventLog.userID).TrimEnd('\0');
            return string.Format("Device[{0}] {1:yyyy-MM-dd HH:mm:ss} event[{2}] code[0x{3:X4}] userID[{4}] tna[{5}]",
                eventLog.deviceID, ConvertFromUnixTimestamp(eventLog.dateTime), eventLog.id, eventLog.code, userID, eventLog.tnaKey);
        }
    }
}
