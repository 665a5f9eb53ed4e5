/*
 * Returns the current entry counts of the adapter, reflection, view and controller caches as one
 * JSON object, so their sizes can be checked over a GET request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Plugins.MVC;
using QuabeLor.Pages.MVC.Views;

namespace QuabeLor.Pages.Controllers
{
    public class CacheController : Controller
    {
        public ActionResult GetCounts()
        {
            // The cast gives access to Count; it throws InvalidCastException if the instance is
            // not a Cache<Type, IObjectAdapter>.
            var t = new
            {
                Adapters = ((Cache<Type, IObjectAdapter>)AdapterCache.Instance).Count,
                Reflection = ReflectionCache.Instance.Count,
                Views = ExtensibleViewEngine.Default.Count,
                Controllers = CompositeControllerFactory.ControllerFactory.Count
            };
            return Json(t, JsonRequestBehavior.AllowGet);
        }
    }
}
