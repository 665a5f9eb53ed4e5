/*
 * Renders a nullable decimal model as a Kendo numeric text box shown as currency. The number of
 * decimals comes from the current culture unless the model metadata gives a positive
 * "DecimalDigits" value, and metadata "Min"/"Max" values set the bounds.
 */
namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using QuabeLor.Core.Extensions;
    using Kendo.Mvc.UI;
    using System;

    /// <summary>
    /// Produce a Kendo NumericTextBox
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Currency.cshtml")]
    public class Currency_ : System.Web.Mvc.WebViewPage<Nullable<decimal>>
    {
        public override void Execute()
        {

            // A missing Security_CanEdit counts as permission, so only an explicit false blocks
            // editing.
            bool securityEdit = ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null;
            bool enabled = (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);

            WriteLiteral("\r\n");

            // Display the Currency with the correct number of decimal places
            int DecimalDigits = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
            object LocalDecimalPlaces = 0;
            ViewData.ModelMetadata.AdditionalValues.TryGetValue("DecimalDigits", out LocalDecimalPlaces);
            // If the culture gives 2 and the metadata gives 4, the format becomes "{0:C4}" with 4
            // decimals; a missing or zero value keeps 2.
            if (LocalDecimalPlaces != null && (int)LocalDecimalPlaces > 0) { DecimalDigits = (int)LocalDecimalPlaces; }

            var numericTextBox = Html.Kendo().NumericTextBoxFor(m => m).HtmlAttributes(new { style = "width:100%" })
                .Format("{0:C" + DecimalDigits.ToString() + "}")
                .Decimals(DecimalDigits)
                .Enable(securityEdit && enabled);

            // Apply extra min/max HTML5 validation if it exists in the AdditionalValues
            object LocalMin = 0, LocalMax = 0;
            // Missing or null bounds become 0d, because the casts below unbox these values as
            // double.
            if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("Min", out LocalMin) || LocalMin == null) { LocalMin = 0d; }
            if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("Max", out LocalMax) || LocalMax == null) { LocalMax = 0d; }

            // When neither bound is set, only a minimum of zero is applied.
            if ((double)LocalMin != 0 || (double)LocalMax != 0)
            {
                numericTextBox.Min((decimal)(double)LocalMin);
                numericTextBox.Max((decimal)(double)LocalMax);
            }
            else
            {
                numericTextBox.Min(0);
            }

            WriteLiteral("\r\n\r\n");
            Write(numericTextBox);
            WriteLiteral("\r\n");
        }

    }
}
#pragma warning restore 1591
