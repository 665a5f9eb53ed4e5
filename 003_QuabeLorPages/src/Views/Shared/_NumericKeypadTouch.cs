#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using QuabeLor;
    using QuabeLor.Core;
    using QuabeLor.Core.Services;
    using QuabeLor.Pages;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.ViewModels;
    using Newtonsoft.Json;
    using Telerik.Reporting;
    using Telerik.Reporting.Processing;

    #line default
    #line hidden
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_NumericKeypadTouch.cshtml")]
    public partial class _NumericKeypadTouch : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _NumericKeypadTouch()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
  
    
    #line default
    #line hidden
WriteLiteral("<script");

WriteLiteral(" id=\"numeric-keypad-templateId\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    #\r\n    var startValueNumber = (startValue == null) ? 0 : startValue;\r\n    v" +
"ar startValueString = \"\";\r\n    if (isCurrency)\r\n    {\r\n    startValueString = " +
"kendo.toString(startValueNumber, \"c\");\r\n    }\r\n    else if (isNumberWithDeci" +
"mals)\r\n    {\r\n    startValueString = kendo.toString(startValueNumber, \"n\");\r" +
"\n    }\r\n    else\r\n    {\r\n    startValueString = kendo.toString(startValueNu" +
"mber, \"\\\\#\");\r\n    }\r\n    #\r\n\r\n    <div id=\"#: keypadId #\" class=\"keypadHel" +
"perContainer #: extraClass #\" style=\"width:#:(keypadWidth == null) ? \'100%\' : " +
"keypadWidth #\">\r\n\r\n        <input type=\"text\" data-maxlength=\"#: maxLength #" +
"\" class=\"numBox k-input k-block\" value=\"#: startValueString #\" onkeypress=\"#:" +
" (isCurrency) ? \'return quabelor.helpers.isNumberOrDotAndNotMaxLength(event," +
" \"\' + keypadId + \' .numBox\", \' + isCurrency + \', \' + isNumberWithDecimals +" +
" \')\' : \'return quabelor.helpers.isNumberAndNotMaxLength(event, \"\' + keypadId + " +
"\' .numBox\", \' + isCurrency + \', \' + isNumberWithDecimals + \')\'#\" />\r\n      " +
"  <div class=\"#: (alwaysOpen) ? \'\' : \'floating\' # keypad\">\r\n\r\n                " +
"<button class=\"key k-button\">1</button>\r\n                <button class=\"key k" +
"-button\">2</button>\r\n                <button class=\"key k-button\">3</button>\r\n" +
"                <button class=\"key k-button\">4</button>\r\n                <but" +
"ton class=\"key k-button\">5</button>\r\n                <button class=\"key k-butt" +
"on\">6</button>\r\n                <button class=\"key k-button\">7</button>\r\n    " +
"            <button class=\"key k-button\">8</button>\r\n                <button c" +
"lass=\"key k-button\">9</button>\r\n\r\n                # if(comVirgula) { #\r\n     " +
"               <button class=\"fakekey k-button\">&nbsp;</button>\r\n                   " +
" <button class=\"key k-button\">0</button>\r\n                    <button class=" +
"\"key k-button\">");

            
            #line 31 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
               Write(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n                # } else { #\r\n                    <button cl" +
"ass=\"btn k-button\" style=\"line-height: 1;\" data-op=\"del\"><img src=\"");

            
            #line 33 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                                                        Write(Url.Content("~/Content/icons/limpar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 33 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                                                                                           Write(QuabeLorPages.Apagar);

            
            #line default
            #line hidden
WriteLiteral("\" width=\"20\" /><p style=\"text-align: center;font-size: 14px;\">Apagar</p></butto" +
"n>\r\n                    <button class=\"key k-button\">0</button>\r\n                " +
"    <button class=\"btn k-button\" style=\"line-height: 1;\" data-op=\"clr\"><img src=" +
"\"");

            
            #line 35 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                                                        Write(Url.Content("~/Content/icons/remover_keypad.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 35 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                                                                                                 Write(QuabeLorPages.Limpar);

            
            #line default
            #line hidden
WriteLiteral("\" width=\"20\" /><p style=\"text-align: center;font-size: 14px;\">Limpar</p></butt" +
"on>\r\n                # } #\r\n\r\n                # if(comVirgula) { #\r\n          " +
"          <div style=\"width: 100%; display: inline-flex;\">\r\n                    " +
"    <button class=\"btn k-button\" data-op=\"del\" style=\"width: 48%; height: " +
"65px; margin-bottom: 0; display: flex; justify-content: center; align-items:" +
" center;\">\r\n                            <img src=\"");

            
            #line 41 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                                                  Write(Url.Content("~/Content/icons/limpar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 41 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                                                                                                 Write(QuabeLorPages.Apagar);

            
            #line default
            #line hidden
WriteLiteral("\" width=\"20\" />\r\n                        </button>\r\n                      " +
"  <button class=\"btn k-button\" data-op=\"clr\" style=\"width: 48%; height: 65px; " +
"margin-bottom: 0; display: flex; justify-content: center; align-items: cente" +
"r;\">\r\n                            <img src=\"");

            
            #line 44 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                                                  Write(Url.Content("~/Content/icons/cancelar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 44 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                                                                                                      Write(QuabeLorPages.Limpar);

            
            #line default
            #line hidden
WriteLiteral("\" width=\"20\" />\r\n                        </button>\r\n                    </d" +
"iv>\r\n                # } #\r\n\r\n        </div>\r\n\r\n        # if(renderWindowBut" +
"tons) { #\r\n            <div class=\"keypad-window-buttons\">\r\n                <" +
"button class=\"k-cancel-button k-button\">");

            
            #line 53 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                     Write(QuabeLorPages.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n                <button class=\"k-ok-button k-button\">");

            
            #line 54 "..\..\Views\Shared\_NumericKeypadTouch.cshtml"
                                                Write(QuabeLorPages.Ok);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n            </div>\r\n        # } #\r\n\r\n    </div>\r\n</script>\r\n" +
"");

        }
    }
}
#pragma warning restore 1591
