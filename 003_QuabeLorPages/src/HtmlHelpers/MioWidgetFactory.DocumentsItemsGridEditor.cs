/*
 * Builds HTML fragments for MVC views: dashboard list items that carry widget position data, a
 * document-items grid editor that wraps an AJAX grid and emits a script to start its client
 * widget, and converters that turn anonymous objects and AjaxOptions into attribute dictionaries.
 * The editor checks its recalculation action before it renders anything. It then adds the grid
 * markup and the start-up script to one div, and the script finds the grid by the ids it was
 * given. The last members return fixed markup and CSS class strings for the personal-data button.
 */
using QuabeLor.Pages.ViewModels;
using SIGE.Business.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Routing;
namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory
    {
        #region Dashboard WidgetEditor

        /// <summary>
        /// Items with ShownByDefault false add nothing. Each visible item is appended as an empty
        /// li that carries its data attributes, so repeated calls build the list in call order.
        /// </summary>
        private static void AddDashboardList(TagBuilder gridsterListTag, DashBoardItem item) 
        {
            if (item.ShownByDefault) {
                TagBuilder listItem = new TagBuilder("li");
                IDictionary<string, object> dashBoardItemsHTMLAttrs = GetDashBoardItemsHTMLAttrs(item);
                listItem.MergeAttributes(dashBoardItemsHTMLAttrs, true);
                // The += concatenation keeps the items added by earlier calls.
                gridsterListTag.InnerHtml += listItem.ToString(TagRenderMode.Normal);
            } 
        }

        /// <summary>
        /// Row, column and size values go under the data-row, data-col, data-sizex and data-sizey
        /// keys. MergeAttributes turns every value into a string when the li is built.
        /// </summary>
        private static IDictionary<string, object> GetDashBoardItemsHTMLAttrs(DashBoardItem item)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("data-widget-id", item.ID);
            dictionary.Add("data-widget-name", item.Name);
            dictionary.Add("data-widget-viewurl", item.ViewUrl);
            dictionary.Add("data-widget-refdashboardwidget", item.refDashBoardWidget);
            dictionary.Add("data-row", item.Row);
            dictionary.Add("data-col", item.Col);
            dictionary.Add("data-sizex", item.SizeX);
            dictionary.Add("data-sizey", item.SizeY);
            return dictionary;
        }

        #endregion Dashboard WidgetEditor


        #region DocumentsItemsGridEditor (Venda a dinheiro / Venda manual / Nota de crédito / Fatura recibo...) | Entrada de mercadorias (Nota de encomenda, Fatura, Guia de remessa, Guia de transporte e afins)

        /// <summary>
        /// The method throws before building any markup when RecalculateLineAction is null or
        /// empty, because the client widget is always given a recalculateLineUrl built from it.
        /// </summary>
        public MvcHtmlString DocumentsItemsGridEditor<T>(string name, DocumentItemsGridEditorViewModel<T> options, string layoutId) where T : class, new()
        {
            if (string.IsNullOrEmpty(options.RecalculateLineAction))
                throw new CInvalideArgumentException("CrudOperations", "DocumentsItemsGridEditor RecalculateLineAction not configured");

            var div = new TagBuilder("div");
            div.GenerateId(name);
            div.AddCssClass("widget-grid-document-items-grid-editor");
            // This value matches the jQuery data key under which the script below stores the
            // widget instance.
            div.MergeAttribute("data-can-be-destroyed-object", "quabelorDocumentItemsGridEditor");

            // The grid id is derived from name so the script can select both elements. For
            // example, name "items" gives "#items" and "#items_grid-ajax".
            var gridAjaxName = name + "_grid-ajax";
            var gridHandle = GridAjax<T>(gridAjaxName, options, "");

            // When GridAjax returns null, the null-conditional operator yields null and the
            // concatenation adds nothing.
            div.InnerHtml += gridHandle?.ToString();

            var script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");
            // FromVendaManual, refFornecedor and refUtilizador are written as lower-cased ToString
            // output, so booleans become the JavaScript literals true and false. String options go
            // inside single quotes as they are. For example, columns Qty and Price become
            // ['Qty','Price'], and an empty list becomes [''].
            script.InnerHtml +=
                @"$(function(){" +
                    "$('#" + name + "').data('quabelorDocumentItemsGridEditor', quabelor.widget.documentItemsGridEditor());" +
                    "$('#" + name + "').data('quabelorDocumentItemsGridEditor').init({" +
                        "mainContainerId: '#" + name + "'," +
                        "gridAjaxId: '#" + gridAjaxName + "'," +
                        "getUserIDFunction:'" + options.GetUserIDFunction + "'," +
                        "recalculateLineUrl: '" + Url.Action(options.RecalculateLineAction, options.RecalculateLineController) + "'," +
                        "fromVendaManual: " + options.FromVendaManual.ToString().ToLower() + "," +
                        "refFornecedor: " + options.refFornecedor.ToString().ToLower() + "," +
                        "refUtilizador: " + options.refUtilizador.ToString().ToLower() + "," +
                        "callbackAfterRecalculationCompletes: '" + options.CallbackAfterRecalculationCompletes + "'," +
                        "propertyToCheckIfDataItemIsSaved: '" + options.PropertyToCheckIfDataItemIsSaved + "'," +
                        "columnsThatCannotChangeAfterSaved: ['" + string.Join("','", options.ColumnsThatCannotChangeAfterSaved) + "']," +
                    "});" +
                "});";

            // The script is appended after the grid markup inside the same div. It runs on
            // document ready, by which time the selected elements exist.
            div.InnerHtml += script.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }

        #endregion DocumentsItemsGridEditor

        #region HTML Helpers

        /// <summary>
        /// Helper method to create an HTML attribute object from a .NET Type. Examples follow.
        /// Simple property name: ( "ClassName"  => "ClassName" ) 
        /// Underscore replacement: ( "class_name" => "class-name" ) 
        /// </summary>
        /// <param name="htmlAttributes">The object to create the HTML attribute object from</param>
        /// <returns>The HTML attribute RouteValueDictionary object</returns>
        public static RouteValueDictionary AnonymousObjectToHtmlAttributes(object htmlAttributes)
        {
            RouteValueDictionary result = new RouteValueDictionary();
            if (htmlAttributes != null)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(htmlAttributes))
                {
                    // Each public property becomes one entry, with underscores turned into
                    // hyphens, so data_id = 5 becomes data-id = 5. A null argument returns an
                    // empty dictionary.
                    result.Add(property.Name.Replace('_', '-'), property.GetValue(htmlAttributes));
                }
            }
            return result;
        }

        public static RouteValueDictionary GetDictionaryFromAjaxOptions(AjaxOptions ajaxOptions)
        {
            RouteValueDictionary result = new RouteValueDictionary();
            // A null argument gives an empty dictionary. Otherwise all eight keys are added, even
            // when the option value is null.
            if (ajaxOptions != null)
            {
                result.Add("data-ajax", "true");
                result.Add("data-ajax-method", ajaxOptions.HttpMethod);
                // The insertion mode is written as the unobtrusive script reads it, e.g.
                // InsertionMode.InsertBefore becomes "before".
                result.Add("data-ajax-mode", GetUnobtrusiveInsertionMode(ajaxOptions.InsertionMode));
                result.Add("data-ajax-update", ajaxOptions.UpdateTargetId);
                result.Add("data-ajax-loading", ajaxOptions.LoadingElementId);
                result.Add("data-ajax-success", ajaxOptions.OnSuccess);
                result.Add("data-ajax-begin", ajaxOptions.OnBegin);
                result.Add("data-ajax-failure", ajaxOptions.OnFailure);
            }
            return result;
        }

        private static string GetUnobtrusiveInsertionMode(InsertionMode mode)
        {
            switch (mode)
            {
                case InsertionMode.InsertBefore: return "before";
                case InsertionMode.InsertAfter: return "after";
                case InsertionMode.ReplaceWith: return "replace-with";
                // InsertionMode.Replace and any value not listed map to "replace".
                default: return "replace";
            }
        }

        /// <summary>
        /// Método que gera o conteudo do botão de acesso aos dados pessoais
        /// </summary>
        public IHtmlString GetContentBtnRGPD()
        {
            // Returns fixed markup; its newlines and indentation are part of the string.
            return MvcHtmlString.Create(
                "\r\n                <span class='spanDadosPessoais'>\r\n                    Visualizar dados pessoais\r\n                </span>\r\n                <span class='spanTextoDadosPessoais'>\r\n                    (ao clicar consente o registo desta consulta)\r\n                </span>\r\n            ");
        }

        /// <summary>
        /// Método que dado uma permissão, dá as classes do botão de acesso aos dados pessoais
        /// </summary>
        /// <param name="podeConsultarDados"></param>
        public string GetCssBtnRGPD(bool podeConsultarDados)
        {
            // A permitted user gets the three base classes plus a trailing space. Without
            // permission, k-state-disabled is appended.
            return "k-save-button k-button btnRGPD " + (podeConsultarDados ? "" : "k-state-disabled");
        }

        #endregion
    }

}
