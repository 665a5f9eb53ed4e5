/*
 * Single-byte result codes for a CAN access request, from Negado 0x00 to Erro 0x09.
 */
namespace QuabeLor.Core.Hardware.CAN.Enums
{
    public enum AccessResults
    {
        Erro = 0x09,
        Desconhecido = 0x08,
        DiaErrado = 0x07,
        Anulado = 0x06,
        NaoEntrou = 0x05,
        SaidasExcedidas = 0x04,
        NaoSaiu = 0x03,
        EntradasExcedidas = 0x02,
        Autorizado = 0x01,
        Negado = 0x00,
    }
}
