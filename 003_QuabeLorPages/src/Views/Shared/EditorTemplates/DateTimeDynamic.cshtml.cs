namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Utils;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/DateTimeDynamic.cshtml")]
    public class DateTimeDynamic_ : System.Web.Mvc.WebViewPage<object>
    {
        public DateTimeDynamic_()
        {
        }
        public override void Execute()
        {
            Write(Html.Kendo().DateTimePicker()
                        .HtmlAttributes(new { tabindex = 1, name = (ViewData["Name"] == null ? "":ViewData["Name"].ToString() ), @class = "width90"})
                        .Name(ViewData["Id"].ToString())
                        .Value(Parser.Parse<DateTime>(ViewData["Value"].ToString()))
                        .Events(ev => ev.Change("function(){ $('#" + ViewData["Id"].ToString() + "').attr('changed',true);}"))
                        );
        }
    }
}
#pragma warning restore 1591
