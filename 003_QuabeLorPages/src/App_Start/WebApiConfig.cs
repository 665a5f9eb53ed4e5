/*
 * Configures Web API: controllers are resolved through an AssembliesResolver built from
 * PluginEngine.Files, attribute routes are mapped, and then api/controller/action routes with an
 * optional id.
 */
using System.Web.Http;
using System.Web.Http.Dispatcher;
using QuabeLor.Core.Plugins;
using QuabeLor.Pages.MVC;

namespace QuabeLor.Pages
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Services.Replace(typeof(IAssembliesResolver), new AssembliesResolver(PluginEngine.Files));
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
