/*
 * Byte codes for CAN command kinds 0x01 to 0x0A; Unknown is 0x00, the enum's default value.
 */
namespace QuabeLor.Core.Hardware.CAN.Enums
{
    public enum CommandTypes
    {
        Unknown = 0x00,
        ResetUC = 0x01,
        VersionFW = 0x02,
        DebugMode = 0x03,
        EepromWrite = 0x04,
        EepromRead = 0x05,
        Door = 0x06,
        Access = 0x07,
        Rex = 0x08,
        Master = 0x09,
        RelogioPonto = 0x0A
    }
}
