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
        Mxs_M20 = 3,

        /// <summary>
        /// Names CanCard.Create uses; V2 is the Mxs3 board with model 1B18.
        /// </summary>
        MXS_IP_V1 = Mxs_V,
        MXS_IP_V2 = Mxs3_1B18,
        MXS_IP_K = Mxs_K,
        MXS_IP_M20 = Mxs_M20
    }
}
