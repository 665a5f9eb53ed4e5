#pragma warning disable 1591
namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using Kendo.Mvc.UI;
    using Microsoft.CSharp.RuntimeBinder;
    using RazorGenerator.Mvc;
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Web.WebPages;
    
    
    [GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Int32.cshtml")]
    public class Int32_ : System.Web.Mvc.WebViewPage<int?>
    {
        public Int32_()
        {
        }
        public override void Execute()
        {
            var enabled = (this.ViewBag.Security_CanEdit == true || this.ViewBag.Security_CanEdit == null) && (this.ViewData["ForceEnable"] == null || (bool)this.ViewData["ForceEnable"]);
            
            WriteLiteral("\r\n\r\n");
            
            int min = this.ViewData["min"] == null ? int.MinValue : (int)this.ViewData["min"];
            int max = this.ViewData["max"] == null ? int.MaxValue : (int)this.ViewData["max"];
            string onchange = this.ViewData["onchange"] == null ? string.Empty : this.ViewData["onchange"].ToString();
            string onspin = this.ViewData["onspin"] == null ? string.Empty : this.ViewData["onspin"].ToString();
            string format = this.ViewData["format"] == null ? "n0" : this.ViewData["format"].ToString();
            
            WriteLiteral("\r\n\r\n");
            
            WriteLiteral("\r\n\r\n");
            
            Kendo.Mvc.UI.Fluent.NumericTextBoxBuilder<int> numeric = Html.Kendo().IntegerTextBoxFor(m => m)
                .HtmlAttributes(this.ViewData["htmlAttr"])
                .Min(min)
                .Max(max)
                .Format(format)
                .Enable(enabled);
            
            
            if (!string.IsNullOrWhiteSpace(onchange))
            {
                numeric.Events(e => e.Change(onchange));
            }
            
            
            if (!string.IsNullOrWhiteSpace(onspin))
            {
                numeric.Events(e => e.Spin(onspin));
            }
            
            WriteLiteral("\r\n\r\n");
            
            WriteLiteral("\r\n");
            
            Write(numeric);
        }
    }
}
#pragma warning restore 1591
