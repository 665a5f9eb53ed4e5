namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Paper cut style used when ending a ticket on the thermal printer.
    /// </summary>
    public enum CutMode
    {
        /// <summary>
        /// Full cut
        /// </summary>
        FULL = 0,

        /// <summary>
        /// Partial cut(One point left uncut)
        /// </summary>
        PARTIAL = 1
    }
}
