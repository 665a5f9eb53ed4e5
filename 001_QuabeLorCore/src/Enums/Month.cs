namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Enumeracion Auxiliar dos meses do ano
    /// </summary>
    public enum Month
    {
        /// <summary>
        /// NotSet is 0, so the default value means no month and January to December map to 1 to 12.
        /// </summary>
        NotSet = 0,
        January = 1,
        February = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        December = 12,
    }
}
