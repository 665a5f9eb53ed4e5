namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Enumeration that specifies the type of join being performed
    /// </summary>
    public enum JoinType
    {
        /// <summary>
        /// Represents an inner join
        /// </summary>
        /// <remarks>
        /// Only the records common to both tables participating in the join are returned
        /// </remarks>
        InnerJoin = 0,

        /// <summary>
        /// Represents a left join
        /// </summary>
        /// <remarks>
        /// All the records from the left side table participating in the join are returned
        /// plus the common records from the right side table participating in the join are returned
        /// </remarks>
        LeftJoin = 1,

        /// <summary>
        /// Represents a right join
        /// </summary>
        /// <remarks>
        /// All the records from the right side table participating in the join are returned
        /// plus the common records from the left side table participating in the join are returned
        /// </remarks>
        RightJoin = 2,

        /// <summary>
        /// Represents a full join
        /// </summary>
        /// <remarks>
        /// All the records from both tables participating in the join are returned
        /// </remarks>
        FullJoin = 3,

        /// <summary>
        /// The members below carry no remarks; how each is rendered into SQL depends on the query
        /// builder that consumes this value.
        /// </summary>
        SelfJoin = 4,

        CrossApply = 5,

        OuterApply = 6,
    }
}
