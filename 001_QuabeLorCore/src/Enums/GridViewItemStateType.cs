namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Estados dos registos a inserir/actualizar/eliminar na Gridview
    /// </summary>
    public enum GridViewItemStateType
    {
        /// <summary>
        /// Unchanged is 0, so a default-initialised state reads as unchanged.
        /// </summary>
        Unchanged = 0,
        Deleted = 1,
        Updated = 2,
        Created = 3,
    }
}
