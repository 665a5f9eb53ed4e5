/*
 * A view fragment that reports whether it applies to a view and key, and renders against a page
 * and its HtmlHelper using a dynamic context.
 */
namespace QuabeLor.Pages.MVC.Views
{
    using System.Web;
    using System.Web.Mvc;

    public interface IViewExtension
    {
        bool CanApply(ViewContext view, string Key);
        HtmlHelper Html { get; }
        WebViewPage Page { get; set; }
        void Render(dynamic context);

        IHtmlString InternalRender(WebViewPage page, dynamic context);
    }
}
