namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Interface for the allowed operations to be done in the propert metadata object
    /// Provided for clients using the Reflection cache
    /// </summary>
    public interface IReflectionCacheProperty
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="iten">The iten.</param>
        /// <returns></returns>
        object Get(object iten);

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="iten">The item.</param>
        /// <param name="value">The value.</param>
        void Set(object iten, object value);

        /// <summary>
        /// Sets the value and records it as a change, unlike Set.
        /// </summary>
        void SetWithChange(object entity, object value);
        /// <summary>
        /// Tells whether this property has been recorded as changed on the entity.
        /// </summary>
        bool HasChanged(object entity);

        /// <summary>
        /// Creates a new instance of the property's type.
        /// </summary>
        object NewInstance();
    }
}
