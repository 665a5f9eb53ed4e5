/*
 * Configures the application at startup: it sets the shared translation lookup, registers areas,
 * Web API, filters and routes, then puts the extensible view engine first and swaps in a composite
 * controller factory and a custom default model binder.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.WebPages;
using QuabeLor.Core.Plugins.MVC;
using QuabeLor.Pages.MVC.Views;

namespace QuabeLor.Pages
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            // The second resource set is consulted only when the first returns null for that key
            // and culture.
            QuabeLor.Core.CommonServices.Translator = (key, culture) => Resources.QuabeLorPages.ResourceManager.GetString(key, culture) ?? MioResources.Strings.ResourceManager.GetString(key, culture);
            AreaRegistration.RegisterAllAreas();

            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);

            ViewEngines.Engines.Insert(0, ExtensibleViewEngine.Default);
            VirtualPathFactoryManager.RegisterVirtualPathFactory(ExtensibleViewEngine.Default);
            ControllerBuilder.Current.SetControllerFactory(new CompositeControllerFactory());
            ModelBinders.Binders.DefaultBinder = new QuabeLor.Pages.MVC.CustomModelBinder();
        }
    }
}
