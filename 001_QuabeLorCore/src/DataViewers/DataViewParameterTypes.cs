namespace QuabeLor.Core.DataViewers
{
    /// <summary>
    /// Enumerator que contem os tipos de parametros que um DataViwer pode ter
    /// </summary>
    public enum DataViewParameterTypes
    {
        /// <summary>
        /// Kind of input a data viewer parameter takes.
        /// </summary>
        Text = 1,

        Numeric = 2,

        DropDownList = 3,

        MultiSelect = 4,
    }
}
