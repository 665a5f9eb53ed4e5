namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Enumeration that specifies the type of ordering beiung used for a given column
    /// </summary>
    public enum OrderByTypes
    {
        /// <summary>
        /// Ascending order, 0 - 999 | A - Z | False - True
        /// </summary>
        Ascending = 0,

        /// <summary>
        /// Descending order, 999 - 0 | Z - A | True - False
        /// </summary>
        Descending = 1,
    }
}
