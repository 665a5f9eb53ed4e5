using System;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class GridPagerOptionsViewModelGeneric.
    /// Implements the <see cref="QuabeLor.Pages.ViewModels.GridPagerOptionsViewModel" />
    /// </summary>
    /// <typeparam name="TModel">The type of the t model.</typeparam>
    /// <seealso cref="QuabeLor.Pages.ViewModels.GridPagerOptionsViewModel" />
    public class GridPagerOptionsViewModelGeneric<TModel> : GridPagerOptionsViewModel where TModel : class
    {
        /// <summary>
        /// Gets or sets the model factory.
        /// </summary>
        /// <value>The model factory.</value>
        public Action<DataSourceModelDescriptorFactory<TModel>> ModelFactory { get; set; }
    }
}
