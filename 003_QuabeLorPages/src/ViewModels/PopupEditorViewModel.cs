namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// A form shown in a modal window, submitted to UpdateActionName of UpdateControllerName.
    /// </summary>
    public class PopupEditorViewModel
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public string UpdateActionName { get; set; }

        public string UpdateControllerName { get; set; }

        public string SaveButtonText { get; set; }

        public ButtonBuilder ExtraFormButtons { get; set; }
    }
}
