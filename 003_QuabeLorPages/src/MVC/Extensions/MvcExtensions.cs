using System.Web;

namespace QuabeLor.Pages.MVC.Extensions
{
    public static class MvcExtensions
    {
        /// <summary>The text written as is, without HTML encoding.</summary>
        public static IHtmlString Raw(this string text)
        {
            return new HtmlString(text);
        }
    }
}
