namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// A tab whose content is loaded by script from ContentUrl into the element TabId.
    /// </summary>
    public class TabPageConfig
    {
        public string TabId { get; set; }

        public string Title { get; set; }

        public string ContentUrl { get; set; }
    }
}
