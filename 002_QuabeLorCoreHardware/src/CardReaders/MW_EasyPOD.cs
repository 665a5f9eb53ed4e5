namespace QuabeLor.Core.Hardware.CardReaders
{
    /// <summary>
    /// Device descriptor for an EasyPOD reader, laid out as sequential unsigned integers.
    /// </summary>
    public struct MW_EasyPOD
    {
        public uint VID;           // USB Verdor ID # Default = 1506
        public uint PID;           // USB Product ID # Default = EasyPOD
        public uint ReadTimeOut;   // Timeout reading from the USB port. Default is 3000 mS.
        public uint WriteTimeOut;  // Timeout writing to the USB port. Default is 3000 mS
        /// <summary>
        /// Zero means the device is unavailable.
        /// </summary>
        public uint Handle;        // If greater than zero, the POD is available, but may not be present.
        public uint FeatureReportSize;
        public uint InputReportSize;
        public uint OutputReportSize;
    }
}
