using QuabeLor.Pages.Resources;
using System.Web;
using MioResources;

namespace QuabeLor.Pages.ViewModels
{
#pragma warning disable CS0436

    /// <summary>
    /// Class DashBoardViewModel.
    /// </summary>
    public class DashBoardViewModel
    {
        /// <summary>
        /// Gets or sets the tituloModoEdição.
        /// </summary>
        /// <value>The tituloModoEdição.</value>
        public string TituloModoEdicao {get;set;}//tituloAEditar

        /// <summary>
        /// Gets or sets the HTML attributes.
        /// </summary>
        /// <value>The HTML attributes.</value>
        public object HtmlAttributes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [height100].
        /// </summary>
        /// <value><c>true</c> if [height100]; otherwise, <c>false</c>.</value>
        public bool Height100 { get; set; }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public DashBoardItemBuilder Items { get; set; }  //itens do DashBoard

        /// <summary>
        /// Gets or sets the widget base dimensions.
        /// </summary>
        /// <value>The widget base dimensions.</value>
        public int WidgetBaseDimensions { get; set; }  
        /// <summary>
        /// Gets or sets the widget margins.
        /// </summary>
        /// <value>The widget margins.</value>
        public int WidgetMargins { get; set; }  

        /// <summary>
        /// Gets or sets the name of the save action.
        /// </summary>
        /// <value>The name of the save action.</value>
        public string SaveActionName { get; set; }
        /// <summary>
        /// Gets or sets the name of the save controller.
        /// </summary>
        /// <value>The name of the save controller.</value>
        public string SaveControllerName { get; set; }
        /// <summary>
        /// Gets or sets the name of the get saved state action.
        /// </summary>
        /// <value>The name of the get saved state action.</value>
        public string GetSavedStateActionName { get; set; }
        /// <summary>
        /// Gets or sets the name of the get saved state controller.
        /// </summary>
        /// <value>The name of the get saved state controller.</value>
        public string GetSavedStateControllerName { get; set; }

        /// <summary>
        /// Gets or sets the dash board profile identifier to edit.
        /// </summary>
        /// <value>The dash board profile identifier to edit.</value>
        public long DashBoardProfileIdToEdit { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [show restore button].
        /// </summary>
        /// <value><c>true</c> if [show restore button]; otherwise, <c>false</c>.</value>
        public bool ShowRestoreButton { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [starts in edit mode].
        /// </summary>
        /// <value><c>true</c> if [starts in edit mode]; otherwise, <c>false</c>.</value>
        public bool StartsInEditMode { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DashBoardViewModel"/> is editable.
        /// </summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        public bool IsEditable { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashBoardViewModel"/> class.
        /// </summary>
        public DashBoardViewModel()
        {
            // HtmlAttributes starts as an empty object so views can pass it on without a null
            // check. Items is not set here and stays null until a caller assigns a builder.
            HtmlAttributes = new object();
            Height100 = true;
            // The edit-mode title comes from the resources, so it follows the current culture.
            TituloModoEdicao = QuabeLorPages.A_editar_dashboard;   //tituloAEditar
            // The base widget size is 100 and the margin 8; with the dashboard item defaults of
            // SizeX and SizeY both 2, a widget spans two base units each way.
            WidgetBaseDimensions = 100;
            WidgetMargins = 8;
            ShowRestoreButton = false;
            // The dashboard starts not editable, not in edit mode and without the restore button,
            // so editing must be switched on explicitly.
            StartsInEditMode = false;
            IsEditable = false;
            
        }
    }

#pragma warning restore CS0436

}
