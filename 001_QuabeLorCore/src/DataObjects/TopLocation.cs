namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Enumeration that specifies the place in the final query where the TOP statement should be located
    /// </summary>
    public enum TopLocation
    {
        /// <summary>
        /// After SELECT (immediately after SELECT and before SELECT LIST)
        /// </summary>
        AfterSelect = 1,

        /// <summary>
        /// At the end of the query statement (after all the parts of the query including named invokes and parameters)
        /// </summary>
        AtTheEnd = 2
    }
}
