/*
 * Byte codes for MxR frames. Received and sent frame types are separate enums, and both use 0x00
 * for Ack. TipoLog numbers the connect, disconnect and ack log entries.
 */
namespace QuabeLor.Core.Hardware.Ethernet
{
    public enum TipoLog
    {
        Connect = 0,
        Disconnect = 1,
        Ack = 2
    }

    public enum MxRRecivedFrameTypes
    {
        Ack = 0x00,
        CardReaded = 0x01,
        IOChange = 0x02,
        TamperChange = 0x03,
        PinReaded = 0x04,
        CardReadedEx = 0x05
    }

    public enum MxRSendedFrameTypes
    {
        Ack = 0x00,
        Ping = 0x01,
        CardResponse = 0x02, //Responde a trama 0x01
        TestaElectrica = 0x03,
        AlarmeSonoro = 0x04,
        PinResponse = 0x05,
        CardResponseEx = 0x06 //Responde a trama 0x01
    }
}
