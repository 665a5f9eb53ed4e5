/*
 * Extends GridPagerOptionsViewModel with a basket container id and two bool flags,
 * ChangeQuantityWithDecimals and ComVirgula.
 */
namespace QuabeLor.Pages.ViewModels
{
    public class ShoppingBasketViewModel : GridPagerOptionsViewModel
    {
        public string BasketContainerId { get; set; }

        public bool ChangeQuantityWithDecimals { get; set; }

        public bool ComVirgula { get; set; }
    }
}
