/*
 * Holds one property name, which the constructor sets to an empty string instead of null.
 */
namespace QuabeLor.Pages.ViewModels
{
    public class SelectReceiverViewModel
    {
        public SelectReceiverViewModel()
        {
            ParentViewModelPropertyName = "";
        }

        public string ParentViewModelPropertyName { get; set; }
    }
}
