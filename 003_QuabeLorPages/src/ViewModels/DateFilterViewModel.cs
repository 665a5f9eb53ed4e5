using System;
using System.Web;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class DateFilterViewModel.
    /// </summary>
    public class DateFilterViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateFilterViewModel"/> class.
        /// </summary>
        public DateFilterViewModel()
        {
            // Filter starts empty rather than null, while Value stays at its default DateTime
            // until set.
            Filter = "";
            
        }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public DateTime Value { get; set; }
        /// <summary>
        /// Gets or sets the on change.
        /// </summary>
        /// <value>The on change.</value>
        public string OnChange { get; set; }
        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        public string Filter { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is range.
        /// </summary>
        /// <value><c>true</c> if this instance is range; otherwise, <c>false</c>.</value>
        public bool isRange { get; set; }
    }
}
