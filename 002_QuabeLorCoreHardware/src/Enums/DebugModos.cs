/*
 * Debug mode byte values: Desliga is 0x00 and Liga is 0x01.
 */
namespace QuabeLor.Core.Hardware.Enums
{
    public enum DebugModos
    {
        Desliga = 0x00,
        Liga = 0x01
    }
}
