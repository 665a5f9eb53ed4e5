/*
 * Renders an editor template with a Kendo color picker. Its name, id and initial value come from
 * ViewData "Name", "Id" and "Value". Selecting a color sets a "changed" attribute on the element
 * with that id.
 */
namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using Kendo.Mvc.UI;

    /// <summary>
    /// Class ColorPickerDynamic_.
    /// Implements the <see cref="System.Web.Mvc.WebViewPage{Object}" />
    /// </summary>
    /// <seealso cref="System.Web.Mvc.WebViewPage{Object}" />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ColorPickerDynamic.cshtml")]
    public class ColorPickerDynamic_ : System.Web.Mvc.WebViewPage<object>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorPickerDynamic_"/> class.
        /// </summary>
        public ColorPickerDynamic_()
        {
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute()
        {

            
            #nullable restore
#line 14 "..\..\Views\Shared\EditorTemplates\ColorPickerDynamic.cshtml"
// Only "Name" falls back to an empty string. "Id" and "Value" are read with ToString() directly,
// so both must be in ViewData or rendering throws.
Write(Html.Kendo().ColorPicker()
        .HtmlAttributes(new { tabindex = 1, name = (ViewData["Name"] == null) ? "" : ViewData["Name"].ToString(), @class = "width90" })
        .Name(ViewData["Id"].ToString())
        .Value(ViewData["Value"].ToString())
        .Events(ev => ev.Select("function(){ $('#" + ViewData["Id"].ToString() + "').attr('changed',true);}"))
        );

            
            #line default
            #line hidden
            
            #nullable disable
}
    }
}
#pragma warning restore 1591
