using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;

namespace QuabeLor.Pages.HtmlHelpers
{
    /// <summary>
    /// Renders Razor views to text where no live request exists, by borrowing a controller whose
    /// context is built in memory.
    /// </summary>
    public class MvcUtils
    {
        /// <summary>
        /// The view is found with FindPartialView and the model becomes its ViewData.Model; see
        /// ControllerExtensions.RenderViewToString.
        /// </summary>
        public static string RenderViewToStringWithoutContext(string viewName, object model)
        {
            //create a FakeController instance to
            //access the Controller.RenderViewToString(..) extension method
            var fakeController = new MockHelper.FakeController();

            //use the extension method
            return Extensions.ControllerExtensions.RenderViewToString(fakeController, viewName, model);
        }
        public class MockHelper
        {
            /// <summary>
            /// Create a mock Http context and request object.
            /// Real HttpContext cannot be instantiated outside the ASP.NET runtime.
            /// </summary>
            public static HttpContext FakeHttpContext()
            {
                // Anything written to this response goes into stringWriter, never to a client. The request
                // stands on a worker request (a bare HttpRequest throws under Mono when a view asks IsLocal).
                var stringWriter = new StringWriter();
                var httpContext = new HttpContext(new RootWorkerRequest(stringWriter));

                // Arguments in order: session id "id", a 10-minute timeout, a new session, cookie
                // mode AutoDetect, in-process mode, not read-only.
                var sessionContainer =
                    new HttpSessionStateContainer("id",
                                                   new SessionStateItemCollection(),
                                                   new HttpStaticObjectsCollection(),
                                                   10,
                                                   true,
                                                   HttpCookieMode.AutoDetect,
                                                   SessionStateMode.InProc,
                                                   false);
                // Attaches the session to the context; the framework's own call works on .NET and on Mono
                // (setting Items["AspSession"] by hand does not reach HttpContext.Session under Mono).
                SessionStateUtility.AddHttpSessionStateToContext(httpContext, sessionContainer);

                return httpContext;
            }

            /// <summary>
            /// A request for the application's root, "/" also as its raw URL (Mono's SimpleWorkerRequest
            /// leaves it empty, and UrlHelper.Content builds on it).
            /// </summary>
            private class RootWorkerRequest : SimpleWorkerRequest
            {
                public RootWorkerRequest(TextWriter output)
                    : base("/", AppDomain.CurrentDomain.BaseDirectory, string.Empty, string.Empty, output)
                {
                }

                public override string GetRawUrl()
                {
                    return "/";
                }
            }

            /// <summary>
            /// A simple controller that lets us render a RazorView without an action
            /// </summary>
            public class FakeController : Controller
            {
                /// <summary>
                /// The route data names the controller "Fake", which the view engines require to search for a
                /// view by name (~/Views/Fake/, then ~/Views/Shared/); a view elsewhere is given by its path.
                /// </summary>
                public FakeController()
                {
                    var httpContext = FakeHttpContext();
                    var contextWrapper = new HttpContextWrapper(httpContext);

                    //finally - the routedata
                    var routeData = new RouteData();
                    routeData.Values.Add("controller", "Fake");

                    //pass everything to this class context
                    this.ControllerContext = new ControllerContext(new RequestContext(contextWrapper, routeData), this);
                }
            }
        }

    }
}
