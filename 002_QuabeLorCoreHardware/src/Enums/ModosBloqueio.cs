/*
 * Lock mode codes; Fim is 0x00, and the two lock states are 0x0A and 0x0B.
 */
namespace QuabeLor.Core.Hardware.Enums
{
    public enum ModosBloqueio
    {
        Fim = 0x00,
        BloqueiaAberta = 0x0A,
        BloqueiaFechada = 0x0B
    }
}
