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

        /// <summary>
        /// Names CanAccessRequestResult uses: the main dish, an extra dish, and two permits the
        /// board shows apart.
        /// </summary>
        Autorizado = Autorizado_PratoPrincipal,
        AutorizadoExtra = Autorizado_OutroPrato,
        AutorizadoComAlerta = 0x03,
        JaFezRefeicao = 0x04,
    }
}
