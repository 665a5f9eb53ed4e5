    #pragma warning disable 1591

    namespace QuabeLor.Pages.Views.Shared
    {
        using System.Web;
        using System.Web.Helpers;
        using System.Web.Mvc;
        using System.Web.Mvc.Ajax;
        using System.Web.Mvc.Html;
        using System.Web.Routing;
        using System.Web.Security;
        using System.Web.UI;
        using System.Web.WebPages;
        
        #line 2 "CurrencyKeypadTouch.cshtml"
        using Kendo.Mvc.UI;
        
        #line default
        #line hidden
        
        #line 3 "CurrencyKeypadTouch.cshtml"
        
        #line default
        #line hidden
        using MioResources;
        
        #line 1 "CurrencyKeypadTouch.cshtml"
        using Telerik.Reporting.Processing;
        
        #line default
        #line hidden
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_CurrencyKeypadTouch.cshtml")]
        public class _CurrencyKeypadTouch : System.Web.Mvc.WebViewPage<dynamic>
        {
            public _CurrencyKeypadTouch()
            {
            }
            public override void Execute()
            {
WriteLiteral("<script");

WriteLiteral(" id=\"currency-keypad-templateId\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    #\r\n      var startValueNumber = (startValue == null) ? 0 : startValue;\r\n      var" +
" startValue = kendo.toString(startValueNumber, \"c\");\r\n      var isMacauNumk" +
"eypad = isMacauNumkeypad ;\r\n    #\r\n\r\n    <div id=\"#: keypadId #\" class=\"keyp" +
"adHelperContainer currency-type #: extraClass #\" style=\"width:#:(keypadWidth" +
" == null) ? \'100%\' : keypadWidth #\">\r\n        <input type=\"text\" data-maxl" +
"ength=\"#: maxLength #\" class=\"numBox k-input  k-block\" value=\"#: startValue" +
" #\" onkeypress=\"return quabelor.helpers.isNumberOrDotAndNotMaxLength(event, \'" +
"#: keypadId # .numBox\');\" style=\"height: 50px; font-size: larger;\"\" />\r\n  " +
"  <div class=\"#: (alwaysOpen) ? \'\' : \'floating\' # keypad\">\r\n                " +
"<div class=\"numeric-mode\" style=\"height: #: isMacauNumkeypad ? \'90%\' : \'\' #" +
";\">\r\n                <button class=\"key k-button\">1</button>\r\n              " +
"  <button class=\"key k-button\">2</button>\r\n                <button class=\"k" +
"ey k-button\">3</button>\r\n                <button class=\"key k-button\">4</bu" +
"tton>\r\n                <button class=\"key k-button\">5</button>\r\n           " +
"     <button class=\"key k-button\">6</button>\r\n                <button class" +
"=\"key k-button\">7</button>\r\n                <button class=\"key k-button\">8</" +
"button>\r\n                <button class=\"key k-button\">9</button>\r\n          " +
"      <button class=\"btn k-button\" data-op=\"" +
" #: isMacauNumkeypad ? \'del\' : \'\' #\">\r\n                    # if (isMacauNumk" +
"eypad) { #\r\n                        <img src=\"");

            
            #line 18 "CurrencyKeypadTouch.cshtml"
                                                        Write(Url.Content("~/Content/icons/limpar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 18 "CurrencyKeypadTouch.cshtml"
                                                                                           Write(QuabeLor.Pages.Resources.QuabeLorPages.Apagar);

            
            #line default
            #line hidden
WriteLiteral("\" width=\"20\" />\r\n                    # } else { #\r\n                     " +
"   &nbsp;\r\n                    # } #\r\n                </button>\r\n   " +
"             <button class=\"key k-button\">0</button>\r\n               <butto" +
"n class=\"btn k-button\" data-op=\"" +
" #: isMacauNumkeypad ? \'clr\' : \'\' #\">\r\n               # if (isMacauNumkeypad" +
") { #\r\n                    <img src=\"");

            
            #line 25 "CurrencyKeypadTouch.cshtml"
                                  Write(Url.Content("~/Content/icons/cancelar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 25 "CurrencyKeypadTouch.cshtml"
                                                                                Write(QuabeLor.Pages.Resources.QuabeLorPages.Limpar);

            
            #line default
            #line hidden
WriteLiteral("\" width=\"20\" />&nbsp;\r\n               # } else { #\r\n                   " +
"&nbsp;\r\n               # } #\r\n\r\n            </div>\r\n\r\n            <div cl" +
"ass=\"money-mode\">\r\n                <button class=\"money k-button # if (isMac" +
"auNumkeypad) { # key-btn-macau # } #\">");

Write(50.ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeyp" +
"ad) { # key-btn-macau # } #\">");

Write(20.ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypa" +
"d) { # key-btn-macau # } #\">");

Write(10.ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypad" +
") { # key-btn-macau # } #\">");

Write(5.ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypa" +
"d) { # key-btn-macau # } #\">");

Write(2.ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypad" +
") { # key-btn-macau # } #\">");

Write(1.ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypad" +
") { # key-btn-macau # } #\">");

Write((0.5).ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypad" +
") { # key-btn-macau # } #\">");

Write((0.2).ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypad" +
") { # key-btn-macau # } #\">");

Write((0.1).ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypad" +
") { # key-btn-macau # } #\">");

Write((0.05).ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypad" +
") { # key-btn-macau # } #\">");

Write((0.02).ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n                <button class=\"money k-button # if (isMacauNumkeypad" +
") { # key-btn-macau # } #\">");

Write((0.01).ToString("C" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits));

WriteLiteral("</button>\r\n            </div>\r\n\r\n         # if (!isMacauNumkeypad ) { #\r\n    " +
"        <div class=\"common-buttons-container\">\r\n                <button cla" +
"ss=\"btn k-button\" data-op=\"del\" style=\"height: 70px;\" ><img src=\"");

            
            #line 51 "CurrencyKeypadTouch.cshtml"
                                                                                                         Write(Url.Content("~/Content/icons/limpar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 51 "CurrencyKeypadTouch.cshtml"
                                                                                                                                        Write(QuabeLor.Pages.Resources.QuabeLorPages.Apagar);

            
            #line default
            #line hidden
WriteLiteral("\" width=\"20\" /></button>\r\n                <button class=\"btn k-button\" d" +
"ata-op=\"mode\" style=\"height: 70px; font-size: x-large;\" >");

            
            #line 52 "CurrencyKeypadTouch.cshtml"
                                                                                                                             Write(QuabeLor.Pages.Resources.QuabeLorPages.Modo);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n                <button class=\"btn k-button\" data-op=\"clr\" style=\"he" +
"ight: 70px;\"><img src=\"");

            
            #line 53 "CurrencyKeypadTouch.cshtml"
                                                                                                             Write(Url.Content("~/Content/icons/cancelar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 53 "CurrencyKeypadTouch.cshtml"
                                                                                                                                                         Write(QuabeLor.Pages.Resources.QuabeLorPages.Limpar);

            
            #line default
            #line hidden
WriteLiteral("\" width=\"20\" />&nbsp;</button>\r\n            </div>\r\n      # } #\r\n\r\n     " +
"   </div>\r\n        # if(renderWindowButtons) { #\r\n        <div class=\"keypa" +
"d-window-buttons\">\r\n            <button class=\"k-cancel-button k-button\">");

            
            #line 58 "CurrencyKeypadTouch.cshtml"
                                                Write(QuabeLor.Pages.Resources.QuabeLorPages.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n            <button class=\"k-ok-button k-button\">");

            
            #line 59 "CurrencyKeypadTouch.cshtml"
                                            Write(QuabeLor.Pages.Resources.QuabeLorPages.Ok);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n        </div>\r\n        # } #\r\n    </div>\r\n\r\n</script>");

            
            #line 64 "CurrencyKeypadTouch.cshtml"
}
        }
    }
    #pragma warning restore 1591
