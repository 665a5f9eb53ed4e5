namespace QuabeLor.Core.Enums
{
    public enum CanCardTypes
    {
        /// <summary>
        /// Card type identifiers; the numeric values are fixed, so reordering members keeps them
        /// unchanged.
        /// </summary>
        Mxs_V = 0,
        Mxs3_1B18 = 1,
        Mxs_K = 2,
        Mxs_M20 = 3
    }
}
