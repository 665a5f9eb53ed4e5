using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
    public interface ICrudController
    {
        bool MainController { get; }
    }
}
