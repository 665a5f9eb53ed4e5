/*
 * Lets a view page receive an engine (write-only) and render extensions for a key with a typed
 * context.
 */
namespace QuabeLor.Pages.MVC.Views
{
    using QuabeLor.Pages.MVC.Views;
    using System.Web;
    using System.Web.Mvc;

    public interface IExtensibleViewPage
    {
        ExtensibleViewEngine Engine { set; }

        IHtmlString RenderExtensions<J>(string key, J context);
    }
}
