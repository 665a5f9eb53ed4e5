/*
 * MVC controller with no actions, only a parameterless constructor.
 */
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.Controllers
{
    public class NotificationEditorController : Controller
    {
        public NotificationEditorController()
        {
        }
    }
}
