namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class DashBoardItem.
    /// </summary>
    public class DashBoardItem
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string ID { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the view URL.
        /// </summary>
        /// <value>The view URL.</value>
        public string ViewUrl { get; set; }
        /// <summary>
        /// Gets or sets the ref dash board widget.
        /// </summary>
        /// <value>The ref dash board widget.</value>
        public long refDashBoardWidget { get; set; }
        /// <summary>
        /// Gets or sets the row.
        /// </summary>
        /// <value>The row.</value>
        public int Row { get; set; }
        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>The column.</value>
        public int Col { get; set; }
        /// <summary>
        /// Gets or sets the size x (number of columns).
        /// </summary>
        /// <value>The size x.</value>
        public int SizeX { get; set; }
        /// <summary>
        /// Gets or sets the size y (number of rows).
        /// </summary>
        /// <value>The size y.</value>
        public int SizeY { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [shown by default].
        /// </summary>
        /// <value><c>true</c> if [shown by default]; otherwise, <c>false</c>.</value>
        public bool ShownByDefault { get; set; }
        /// <summary>
        /// Gets or sets the security key.
        /// </summary>
        /// <value>The security key.</value>
        public string SecurityKey { get; set; }
    }
}
