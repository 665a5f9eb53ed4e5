namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Tipos de Can de Comunicacao
    /// </summary>
    public enum CanNetTypes
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no member.
        /// </summary>
        Ethernet = 1,
        CANConv = 2,
        PCI = 3
    }
}
