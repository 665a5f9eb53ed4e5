using QuabeLor.Pages.MVC;
using QuabeLor.Pages.Forms;

namespace QuabeLor.Pages.Menus
{
    public interface IMenuExtension
    {
        string MenuName { get; }
        
        void Extend(CMenu menu);
    }
}
