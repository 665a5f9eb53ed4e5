namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// The user's details shown across the page, with the page's icon and title beside them.
    /// </summary>
    public class UserPersonalDetailsFullWidthViewModel : UserPersonalDetailsViewModel
    {
        public string IconUrl { get; set; }

        public string Title { get; set; }
    }
}
