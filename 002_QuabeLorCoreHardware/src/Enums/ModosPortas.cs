/*
 * Door event codes; the values jump from 0x03 to 0x09 for NaoAbriu.
 */
namespace QuabeLor.Core.Hardware.Enums
{
    public enum ModosPortas
    {
        FechoPorta = 0x00,
        AberturaPorta = 0x01,
        DemasiadoTempoAberta = 0x02,
        AberturaNaoEsperada = 0x03,
        NaoAbriu = 0x09
    }
}
