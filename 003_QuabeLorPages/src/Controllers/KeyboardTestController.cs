/*
 * Answers one MVC action by rendering this controller's Index view by convention, passing no
 * model.
 */
using QuabeLor.Core;
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.Controllers
{
    public class KeyboardTestController : Controller
    {
        // GET: KeyboardTest
        public ActionResult Index()
        {
            return View();
        }
    }
}
