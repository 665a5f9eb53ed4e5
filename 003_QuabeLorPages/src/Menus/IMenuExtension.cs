/*
 * Exposes a menu name and a hook that modifies a CMenu.
 */
using QuabeLor.Pages.MVC;

namespace QuabeLor.Pages.Menus
{
    public interface IMenuExtension
    {
        string MenuName { get; }
        
        void Extend(CMenu menu);
    }
}
