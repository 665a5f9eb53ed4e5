namespace QuabeLor.Core.Hardware.CAN.Enums
{
    /// <summary>
    /// Canteen result codes; the values skip 0x03 to 0x07.
    /// </summary>
    public enum RefeitorioResults
    {
        Outros = 0x00,
        Autorizado_PratoPrincipal = 0x01,
        NaoAutorizado = 0x02,
        Saida = 0x08,
        Autorizado_OutroPrato = 0x09,
    }
}
