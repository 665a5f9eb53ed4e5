/*
 * Operating mode byte codes 0x00 to 0x02; Dia is the enum default.
 */
namespace QuabeLor.Core.Hardware.Enums
{
    public enum FuncionamentoModos
    {
        Dia = 0x00,
        Noite = 0X01,
        Ronda = 0x02,
    }
}
