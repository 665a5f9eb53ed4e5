namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Enumerator para a direção da translação das Annotations do StimulSoft
    /// </summary>
    public enum SentidoTranslacao
    {
        /// <summary>
        /// LeftToRight is 0, so the default direction is left to right.
        /// </summary>
        LeftToRight = 0,
        RightToLeft = 1
    }
}
