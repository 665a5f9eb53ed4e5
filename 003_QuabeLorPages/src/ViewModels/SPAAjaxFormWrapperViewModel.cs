/*
 * Holds the settings for wrapping form content in a form that submits to a named action and
 * controller. The constructor enables the save button, sets ModelIdName to "ID" and sets
 * CancelButtonCallback to an empty string, while every other string property starts as null.
 */
namespace QuabeLor.Pages.ViewModels
{
    public class SPAAjaxFormWrapperViewModel
    {
        public SPAAjaxFormWrapperViewModel()
        {
            SaveButtonEnabled = true;
            ModelIdName = "ID";
            CancelButtonCallback = "";
        }

        public string SubmitActionName { get; set; }

        public string SubmitControllerName { get; set; }

        public string FormContent { get; set; }

        public string SaveButtonText { get; set; }

        public bool SaveButtonEnabled { get; set; }

        public string ModelIdName { get; set; }

        public string SpaRouterObject { get; set; }

        public string CancelButtonCallback { get; set; }
    }
}
