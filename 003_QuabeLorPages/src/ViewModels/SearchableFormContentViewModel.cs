/*
 * Pairs a block of content with the id of a panel bar.
 */
namespace QuabeLor.Pages.ViewModels
{
    public class SearchableFormContentViewModel
    {
        public string PanelBarId { get; set; }

        public string Content { get; set; }
    }
}
