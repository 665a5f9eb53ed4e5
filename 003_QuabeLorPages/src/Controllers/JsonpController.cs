/*
 * Base MVC controller whose Jsonp helper wraps any object in a JsonpResult.
 */
using QuabeLor.Pages.MVC;
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.Controllers
{
    public class JsonpController : Controller
    {
        public ActionResult Jsonp(object obj)
        {
            return new JsonpResult(obj);
        }
    }
}
