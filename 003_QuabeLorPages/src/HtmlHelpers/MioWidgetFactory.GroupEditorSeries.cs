/*
 * Builds the HTML for a Kendo grid that shows a series of items with up and down buttons for
 * changing their order, and returns through an out parameter a callback for configuring a
 * filter-values data source. The grid loads its rows by Ajax from the destination read action, and
 * after each data bind it calls updateExchangeButtons on the quabelorGroupEditor object stored on
 * the element with the grid's name. Caller hooks run after the defaults are set.
 */
using Kendo.Mvc.UI;

using QuabeLor.Pages.ViewModels;

using System;
using System.Web;
using System.Web.Mvc;

using QuabeLor.Pages.Resources;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory
    {
        #region 1- GroupEditor - Controle para adição, remoção, mudança de posição de itens numa série

        #region 2 - GroupEditor

        HtmlString GetGroupEditor<T>(string name, GroupEditorViewModel<T> options, out ConfigurarDS<T> configurarDS)
             where T : class
        {
            // The callback adds a Read only when both the filter action and the filter controller
            // are non-blank; otherwise it leaves the data source unchanged.
            configurarDS = ds =>
            {
                if (!string.IsNullOrWhiteSpace(options.FilterValuesAction) &&
                    !string.IsNullOrWhiteSpace(options.FilterValuesController))
                {
                    ds.Read(options.FilterValuesAction, options.FilterValuesController, options.FilterValuesRouteValues);
                }
            };

            // PageSize(0) and ServerOperation(false) load the series in one read and sort it in
            // the browser. Click handler names swap hyphens for underscores, so "a-b" gives
            // "a_b_upClick" and "a_b_downClick".
            var grid = Helper.Kendo().Grid<T>()
                .Name(name)
                .Selectable(sel => sel.Mode(options.SelectionMode))
                .HtmlAttributes(new { hidesave = "true", created = options.Html.CreateMethod })
                .Sortable(c => c.Enabled(options.Sortable))
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .PageSize(0)
                    .Read(j => j.Action(options.DestinationReadAction,
                                        options.ReadController,
                                        options.ReadDestinationRouteValues))
                    .Model(m => m.Id(options.ModelIdLabel))
                    .ServerOperation(false))
                .Events(evt => evt.DataBound(p => "function(evt){$('#" + name + "').data('quabelorGroupEditor').updateExchangeButtons();}"))
                .ToolBar(tbc => tbc.Template(j =>
                        "<div class='row'><div class='col-xs-12 col-md-6 form-group'>"
                            + Helper.Kendo().Button().Name(name + "_up").Content(QuabeLorPages.SubirOrdem).HtmlAttributes(new { @class = "group-editor-up", type = "button" })
                                .Events(e => e.Click(name.Replace("-", "_") + "_upClick"))
                            + "</div>"
                        + "<div class='col-xs-12 col-md-6'>"
                            + Helper.Kendo().Button().Name(name + "_down").Content(QuabeLorPages.DescerOrdem).HtmlAttributes(new { @class = "group-editor-down", type = "button" })
                                .Events(e => e.Click(name.Replace("-", "_") + "_downClick"))
                        + "</div></div>"
                ));

            // Editor runs before GridOptions, so GridOptions gets the last word on any setting
            // that both of them change.
            options.Editor?.Invoke(grid);

            if (options != null && options.GridOptions != null)
                options.GridOptions(grid);

            return new HtmlString(grid.ToHtmlString());
        }

        #endregion 2 - GroupEditor

        #endregion 1 - GroupEditor - Controle para adição, remoção, mudança de posição de itens numa série
    }
}
