/*
 * Renders a partial view to a string by running it against a StringWriter instead of the response.
 */
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.Extensions
{
    public static class ControllerExtensions
    {
        public static string RenderViewToString(this Controller controller, string viewName, object model)
        {
            // This sets the controller's own ViewData.Model, so the model stays on the controller
            // after the call. The view is released to its engine before the written text is read
            // out.
            controller.ViewData.Model = model;
            using (var sw = new StringWriter())
            {
                var viewResult = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName);
                var viewContext = new ViewContext(controller.ControllerContext, viewResult.View, controller.ViewData, controller.TempData, sw);

                viewResult.View.Render(viewContext, sw);
                viewResult.ViewEngine.ReleaseView(controller.ControllerContext, viewResult.View);

                return sw.GetStringBuilder().ToString();
            }
        }
    }
}
