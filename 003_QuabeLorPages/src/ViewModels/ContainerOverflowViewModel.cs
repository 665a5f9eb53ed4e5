namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class ContainerOverflowViewModel.
    /// </summary>
    public class ContainerOverflowViewModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the content of the HTML.
        /// </summary>
        /// <value>The content of the HTML.</value>
        public string HtmlContent { get; set; }
        /// <summary>
        /// Gets or sets the increment.
        /// </summary>
        /// <value>The increment.</value>
        public int Increment { get; set; }
        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public int Duration { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [to client template].
        /// </summary>
        /// <value><c>true</c> if [to client template]; otherwise, <c>false</c>.</value>
        public bool ToClientTemplate { get; set; }
    }
}
