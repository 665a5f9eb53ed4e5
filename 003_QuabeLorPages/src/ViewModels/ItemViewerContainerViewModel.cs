/*
 * Holds the settings a view uses to render one item inside a block container with a form toolbar:
 * which controller and action receive the update, which buttons show and with what text, and how
 * the page behaves on save and on leaving.
 */
using QuabeLor.Pages.DynamicForms;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace QuabeLor.Pages.ViewModels
{
   /// <summary>
   /// Presentational model that will be used by controller to populate view data
   /// </summary>
   public class ItemViewerContainerViewModel : BlockContainerViewModel
   {
      /// <summary>
      /// Defaults set AskOnLeavingWithoutSave, ExitOnSave, IsModelDataBase and both buttons to
      /// true, and ShowAsPopup to false. The title and save text come from localized resources,
      /// while UpdateControllerName and ModelIdName are left null.
      /// </summary>
      public ItemViewerContainerViewModel()
      {
         ContextMenuItems = new MenuItemBuilder();
         UpdateActionName = "Update";
         EditViewTitle = QuabeLor.Pages.Resources.QuabeLorPages.Editar;
         IsModelDataBase = true;
         IsDisplayItem = false;
         SaveButtonText = QuabeLor.Pages.Resources.QuabeLorPages.Guardar;
         SaveButtonEnabled = true;
         AskOnLeavingWithoutSave = true;
         ExitOnSave = true;
         OnSave = "";
         ValidationAction = "";
         ShowSaveButton = true;
         ShowCancelButton = true;
         SubHeaderContent = "";
         ShowAsPopup = false;
         // Starts as an empty list, so callers can add parameters without a null check.
         ReportParametersToHide = new List<Models.ReportParameter>();
      }
      public bool ShowAsPopup { get; set; }
      public string OnSave { get; set; }
      public bool ExitOnSave { get; set; }
      public MenuItemBuilder ContextMenuItems { get; set; }
      public ButtonBuilder ExtraToolbarButtons { get; set; }
      public string UpdateControllerName { get; set; }
      public string UpdateActionName { get; set; }
      public string ValidationAction { get; set; }
      public bool IsModelDataBase { get; set; }
      public string ModelIdName { get; set; }
      public string EditViewUrl { get; set; }
      public string EditViewTitle { get; set; }
      public bool IsDisplayItem { get; set; }
      public string SaveButtonText { get; set; }
      public bool SaveButtonEnabled { get; set; }
      public bool ShowSaveButton { get; set; }
      public bool ShowCancelButton { get; set; }
      public bool AskOnLeavingWithoutSave { get; set; }
      public string ExtraDataToSendHandler { get; set; }
      public ButtonBuilder ExtraFormButtons { get; set; }
      public string SubHeaderContent { get; set; }
      public List<Models.ReportParameter> ReportParametersToHide { get; set; }

      
	   public bool IsDisabled { get; set; }
   }
}
