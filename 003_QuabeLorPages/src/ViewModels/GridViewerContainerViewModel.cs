using QuabeLor.Pages.DynamicForms;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;

namespace QuabeLor.Pages.ViewModels
{
   /// <summary>
   /// A concrete ViewModel that implements BlockContainerViewModel to show
   /// a GridAjax with any data from the Database
   /// </summary>
   public class GridViewerContainerViewModel<T> : BlockContainerViewModel where T : class
   {
      /// <summary>
      /// Created here so views can add menu items without a null check; GridOptions is left null
      /// and must be set by the caller.
      /// </summary>
      public GridViewerContainerViewModel()
      {
         ContextMenuItems = new MenuItemBuilder();
      }

      /// <summary>
      /// GridOptions that define how the Grid will behave and be rendered client side
      /// </summary>
      public GridAjaxViewModel<T> GridOptions { get; set; }

      /// <summary>
      /// Menu de conteto da página mãe do conteudo que o container ira exibir
      /// </summary>
      public MenuItemBuilder ContextMenuItems { get; set; }
   }
}
