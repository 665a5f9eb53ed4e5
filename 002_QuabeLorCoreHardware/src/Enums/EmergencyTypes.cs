/*
 * Emergency state byte codes; Normal is 0x00 and the enum default.
 */
namespace QuabeLor.Core.Hardware.Enums
{
    public enum EmergencyTypes
    {
        Normal = 0x00,        
        EmPortaAberta = 0x01,
        EmPortaFechada = 0x02
    }
}
