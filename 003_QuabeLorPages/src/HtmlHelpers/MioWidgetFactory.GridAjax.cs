/*
 * Renders an Ajax Kendo grid for model type T inside container divs, with an optional filter bar
 * and validation summary, a toolbar, optional save and cancel buttons, and a startup script that
 * attaches the client-side quabelorGridAjax widget. GridAjax checks the options, builds the outer
 * and content containers, configures one GridBuilder step by step (paging, toolbar, data source,
 * events, sorting, filtering, exports), and then appends the rendered grid, the button container
 * and the script in that order. The toolbar helpers send their attributes through
 * GetButtonHtmlAttributes, so every custom button carries the same set of data attributes.
 * FilterSearchBoxBuilder separately renders a text input for one filter item, plus a keyup script
 * that reloads the grid or calls a named handler. The outer container takes the id gridName and
 * the Kendo grid takes gridName + "_grid", and the script passes both to the widget.
 */
using Kendo.Mvc.UI.Fluent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using System.Reflection;
using QuabeLor.Pages.ViewModels;
using MioResources;
using System.Web.Mvc.Html;
using Newtonsoft.Json;
using SIGE.Business.Exceptions;
using QuabeLor.Core.Extensions;
using MioR = QuabeLor.Pages.Resources.QuabeLorPages;
namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory 
    {
        /// <summary>
        /// Returns the complete markup as one MvcHtmlString. layoutId is used only inside the init
        /// script, where it is prefixed with '#'.
        /// </summary>
        public MvcHtmlString GridAjax<T>(string gridName, GridAjaxViewModel<T> options,string layoutId) where T : class,new()
        {
            // Validation runs before any markup is built, so bad options throw without producing
            // any output.
            CInvalideArgumentException.CheckNull(options, "GridAjax options");
            if (string.IsNullOrEmpty(options.ModelId))
            {
                throw new CInvalideArgumentException("CrudOperations", "GridAjax ModelId not configured");
            }
            // An editable grid needs either a DefaultController or all four of ReadController,
            // CreateViewController, EditViewController and DeleteController. For example,
            // IsReadOnly false, DefaultController null, ReadController "A", CreateViewController
            // "B" and EditViewController null throws here.
            if (!options.IsReadOnly && (options.CRUDOperationsDesc.DefaultController == null &&
                 (options.CRUDOperationsDesc.ReadController == null ||        options.CRUDOperationsDesc.CreateViewController == null || 
                  options.CRUDOperationsDesc.EditViewController == null ||    options.CRUDOperationsDesc.DeleteController == null )))
            {
                throw new CInvalideArgumentException("CrudOperations", "GridAjax CrudOperations not configured");
            }
            TagBuilder gridContainerTag = new TagBuilder("div");
            // The startup script finds this container as '#' + gridName, so the generated id has
            // to match that raw name.
            gridContainerTag.GenerateId(gridName);
            gridContainerTag.AddCssClass("widget-grid-ajax");

            // Names the jQuery data key that the startup script uses to store the widget instance
            // on this container.
            gridContainerTag.MergeAttribute("data-can-be-destroyed-object", "quabelorGridAjax");

            TagBuilder gridContentContainerTag = new TagBuilder("div");
            gridContentContainerTag.AddCssClass("grid-ajax-content");

            if (options.IsInCellEditing && options.ShowSaveCancelButtons)
            {
                // The same class is added to the main buttons container further down, so both
                // containers mark the case where save and cancel are visible.
                gridContentContainerTag.AddCssClass("main-buttons-shown");
            }

            if (options.IsInCellEditing)
            {
                // Only grids edited in the cell are marked for the unsaved-data check.
                gridContainerTag.AddCssClass("check-unsaved-data");
            }

            if (options.IsInCellEditing && options.RenderValidationSummary)
            {
                // Content is built by appending strings, so the validation summary comes before
                // the filter bar and the grid.
                gridContentContainerTag.InnerHtml += Helper.ValidationSummary()?.ToString();
            }

            if (options.FilterItens != null)
            {
                // The filter bar is inserted before the grid markup, and the extra class lets the
                // content container adjust its layout.
                var filterBarTagBuilder = GetFilterBarTagBuilder(options.FilterItens, gridName);
                
                gridContentContainerTag.InnerHtml += filterBarTagBuilder.ToString();
                gridContentContainerTag.AddCssClass("filter-bar-shown");
            }

            // The caller's column delegate runs when the grid builder lays out its columns.
            Action<GridColumnFactory<T>> columns = options.Columns;

            
            // For example, gridName "orders" gives the grid element id "orders_grid".
            string gridId = gridName + "_grid";
            List<string> columnsRGPD = new List<string>();

            GridBuilder<T> gridBuilder = null;
                // With BindTo the grid starts from the supplied rows. Without it, AutoBind decides
                // whether the grid reads from its data source as soon as it initializes.
                if (options.BindTo != null) gridBuilder = Helper.Kendo().Grid<T>(options.BindTo);
                    else gridBuilder = Helper.Kendo().Grid<T>().AutoBind(options.AutoBind);

                // Column reordering and resizing are always on, and the grid height follows its
                // content.
                gridBuilder.Name(gridId)
                   .EnableCustomBinding(options.CustomBinding)
                   .HtmlAttributes(options.GridHtmlAttributes)
                   .Reorderable(r => r.Columns(true))
                   .Resizable(resize => resize.Columns(true))
                   .Scrollable(scrollable => scrollable.Height("auto")); 
                   
                if(options.SelectedPropertyToBind)
                {
                   // Row selection is configured with Enabled(false), so Kendo's own click
                   // selection stays off while the mode and type are still set. Bound selection is
                   // left to the DataBound handlers chosen later for this option.
                   gridBuilder.Selectable(s => s.Enabled(false).Mode(GridSelectionMode.Multiple).Type(GridSelectionType.Row));
                }

                // Deferred is called only when the flag is true, so the grid otherwise keeps
                // Kendo's default script rendering.
                if(options.Defered) gridBuilder.Deferred(options.Defered);

                // The ShowExcelExport and ShowPDFExport blocks near the end call Excel and Pdf
                // again on this same builder, so they run after these configurators.
                if (options.ExcelConfigurator != null) gridBuilder.Excel(options.ExcelConfigurator);

                if (options.PdfConfigurator != null) gridBuilder.Pdf(options.PdfConfigurator);

                if (options.IsInCellEditing)
                {
                    // In-cell mode goes together with the check-unsaved-data class and the
                    // optional save and cancel buttons.
                    gridBuilder.Editable(editable => editable.Mode(GridEditMode.InCell));
                }

        gridBuilder.Columns(columns);

                // The pager appears only when the server orders the data and Pageable is set, with
                // 5 numeric buttons and page sizes 10, 25, 50 and 100. Client-side ordering or
                // Pageable false switches the pager off.
                if (!options.OrderByJS && options.Pageable)
                {
                    gridBuilder.Pageable(page => page
                        .ButtonCount(5)
                        .Info(true)
                        .Input(false)
                        .Numeric(true).Messages(m => m.ItemsPerPage(MioR.RegistosPorPagina))
                        .PageSizes(new[] { 10, 25, 50, 100 })
                        .PreviousNext(true)
                        .Refresh(true));
                }
                else
                {
                    gridBuilder.Pageable(page => page.Enabled(false));
                }
            
                // Stays "" unless a DefaultController is given. It is the fallback controller for
                // the read, create, update and delete actions and for the save button URL.
                string defaultControllerName = "";
                if (!string.IsNullOrEmpty(options.CRUDOperationsDesc.DefaultController)) defaultControllerName = options.CRUDOperationsDesc.DefaultController;

                // Each template is applied only when it is non-empty.
                if (!string.IsNullOrEmpty(options.ClientAltRowTemplate)) gridBuilder.ClientAltRowTemplate(options.ClientAltRowTemplate);

                if (!string.IsNullOrEmpty(options.ClientRowTemplate)) gridBuilder.ClientRowTemplate(options.ClientRowTemplate);

                if (!string.IsNullOrEmpty(options.ClientDetailTemplateId)) gridBuilder.ClientDetailTemplateId(options.ClientDetailTemplateId);

            // Set inside the toolbar delegate and read right after ToolBar returns, so the check
            // below depends on that delegate having already run.
            bool toolbarShown = false;
            gridBuilder.ToolBar(toolbar =>
            {
                // When both a create view and a DefaultController are configured, both blocks run.
                // The toolbar then gets two "new" buttons: one that links to the create view and
                // one grid create operation.
                if (!options.IsReadOnly)
                {
                    if (options.CRUDOperationsDesc.CreateViewController != null &&
                        options.CRUDOperationsDesc.CreateViewAction != null)
                    {   
                        // This button links to CreateViewAction on CreateViewController and
                        // carries the button type "limited".
                        AddToolbarButtonControllerAction(toolbar, MioR.Novo, "limited", null,
                                                          options.CRUDOperationsDesc.CreateViewAction,
                                                          options.CRUDOperationsDesc.CreateViewController);
                              toolbarShown = true;
                    }

                    if (!string.IsNullOrEmpty(defaultControllerName))
                    {
                        // Passing "limited" replaces the helper's default type "create" while
                        // keeping its default class k-grid-add.
                        AddToolbarButtonGridOperation(toolbar, MioR.Novo, "limited");
                        toolbarShown = true;
                    }
                }

                // Extra URL buttons are left out for in-cell editing. Each one is added only when
                // its ShowCommand.IsShown() returns true.
                if (!options.IsInCellEditing && options.ExtraButtons != null && options.ExtraButtons.Count > 0)
                {
                    for (int i = 0; i < options.ExtraButtons.Count; i++)
                    {
                        var toolbarShowPromise = options.ExtraButtons[i].ShowCommand.IsShown();

                        if (toolbarShowPromise)
                        {
                            AddToolbarButtonUrl(toolbar, options.ExtraButtons[i].Text, "extra", options.ExtraButtons[i].CssClass,
                            options.ExtraButtons[i].Url);
                            toolbarShown = true;
                        }
                    }
                }
                // Event buttons follow the same rules. HasItem is passed as the lowercase text
                // "true" or "false" for the data attribute.
                if (!options.IsInCellEditing && options.ExtraEvents != null && options.ExtraEvents.Count > 0)
                {
                    for (int i = 0; i < options.ExtraEvents.Count; i++)
                    {
                        var toolbarShowPromise = options.ExtraEvents[i].ShowCommand.IsShown();

                        if (toolbarShowPromise)
                        {
                            AddToolbarButtonEvent(toolbar, options.ExtraEvents[i].Name, options.ExtraEvents[i].Text, options.ExtraEvents[i].CssClass,
                            options.ExtraEvents[i].ClickEvent, options.ExtraEvents[i].Url, options.ExtraEvents[i].ConfirmOptions.ConfirmClickEvent,
                            options.ExtraEvents[i].ConfirmOptions.ConfirmMessage, options.ExtraEvents[i].PageTitle, options.ExtraEvents[i].HasItem.ToString().ToLower());
                            toolbarShown = true;
                        }

                    }

                }
            });

            if (!toolbarShown)
            {
                // Marks the content container when no toolbar button was added, whatever the
                // reason.
                gridContentContainerTag.AddCssClass("no-grid-toolbar-header");
            }

            /* Start Search Grid */

            string searchGridFilter = "";
            string searchGridInstanceCall = "";
            // The search grid renders only when options exist and the item list has at least one
            // entry.
            bool searchGridShown = options.SearchGridOptions != null
                    && options.SearchGridOptions.SearchGridItems != null
                        && options.SearchGridOptions.SearchGridItems.Any();
            if (searchGridShown)
            {
                // The "all" entry with value "0" is inserted at the front of the options' own
                // list, so it becomes part of the serialized data below.
                if (options.SearchGridOptions.ShowOpcaoTodos) 
                    options.SearchGridOptions.SearchGridItems.Insert(0, new SearchGridItem(Strings.Todos, "0"));
                searchGridFilter = "\r\n                    explicitDataHandlerInfo['searchGrid'] = $('input[data-role=\\\"search-grid\\\"]').val();" +
                                   "\r\n                    explicitDataHandlerInfo['tipoSearchGrid'] = $('#tipo-searchGrid').val();\r\n                ";

                // For example, "orders_grid-ajax" becomes "orders", and the searchGrid plugin is
                // attached to that element.
                var gridIdSearch = gridName.Replace("_grid-ajax", "");
                var searchGridOptionsToUse = JsonConvert.SerializeObject(options.SearchGridOptions.SearchGridItems);
                // This call is appended to the end of the startup script, so it runs after the
                // widget init.
                searchGridInstanceCall = "$('#"+ gridIdSearch + "').searchGrid({data:" + searchGridOptionsToUse + "});";
            }

            /* End Search Grid */

            //Start Filter Itens
            string filterValuesFunctionName = gridName.Replace("-", "_") + "_GetFilterValues";
            // A data source is configured unless the grid is read-only and has neither a
            // DefaultController nor a VisualizarViewController. For example, read-only with both
            // null means no Ajax data source is set up here.
            if (!options.IsReadOnly || (options.CRUDOperationsDesc.DefaultController != null ||
                                         options.CRUDOperationsDesc.VisualizarViewController != null))
            {
                gridBuilder.DataSource(dataSource =>
                {
                    dataSource
                        .Ajax()
                        .Model(model =>
                        {
                            // Every public property of T is registered. Properties marked with
                            // PrimaryKeyAttribute become the model id and all others become typed
                            // fields.
                            PropertyInfo[] entityProperties = typeof(T).GetProperties();
                            foreach (PropertyInfo prop in entityProperties)
                            {
                                if (prop.GetCustomAttributes(typeof(PrimaryKeyAttribute), false).Length > 0) model.Id(prop.Name); else model.Field(prop.Name, prop.PropertyType);
                            }
                        })
                        .Read(read =>
                        {
                            // The read action defaults to "ReadAjax", and the controller defaults
                            // to ReadController and then to defaultControllerName.
                            read.Action(options.CRUDOperationsDesc.ReadAction != null ? options.CRUDOperationsDesc.ReadAction : "ReadAjax",
                                options.CRUDOperationsDesc.ReadController != null ? options.CRUDOperationsDesc.ReadController : defaultControllerName,
                                options.CRUDOperationsDesc.ReadRouteValues);
                            read.DataType("json");
                            // ReadDataHandler is a client function name whose result is sent with
                            // each read request.
                            if (options.CRUDOperationsDesc.ReadDataHandler != null)
                                read.Data(options.CRUDOperationsDesc.ReadDataHandler);
                            // OData reads use GET and all other reads use POST.
                            read.Type(options.IsUsingOData ? HttpVerbs.Get : HttpVerbs.Post);
                        });
                    // With client-side ordering the server only sends data, and sorting, paging
                    // and filtering happen in the browser. This matches the pager and the filter
                    // being switched off for that mode.
                    dataSource.Ajax().ServerOperation(!options.OrderByJS);
                    
                    // Create, update and destroy are wired only for editable grids, each falling
                    // back to defaultControllerName when its own controller is null.
                    if (!options.IsReadOnly)
                    {
                        dataSource
                            .Ajax()
                            .Create(create =>
                            {
                                create.Action(options.CRUDOperationsDesc.CreateAction, options.CRUDOperationsDesc.CreateController != null ? options.CRUDOperationsDesc.CreateController : defaultControllerName, options.CRUDOperationsDesc.CreateRouteValues);
                            })
                            .Update(update =>
                            {
                                update.Action(options.CRUDOperationsDesc.UpdateAction, options.CRUDOperationsDesc.UpdateController != null ? options.CRUDOperationsDesc.UpdateController : defaultControllerName, options.CRUDOperationsDesc.UpdateRouteValues);
                                update.Type(HttpVerbs.Post);
                            })
                            .Destroy(delete =>
                            {
                                delete.Action(options.CRUDOperationsDesc.DeleteAction, options.CRUDOperationsDesc.DeleteController != null ? options.CRUDOperationsDesc.DeleteController : defaultControllerName, options.CRUDOperationsDesc.DeleteRouteValues);
                                delete.Type(HttpVerbs.Post);
                            });
                    }
                });
            }

            // RowAction is the server-side callback for each row and applies only to rows rendered
            // on the server.
            if (options.RowAction != null)  gridBuilder.RowAction(options.RowAction);

            // Custom GridEvents replace the built-in DataBound handlers entirely. Otherwise
            // SelectedPropertyToBind is checked first, then StartAllSelected. For example, no
            // GridEvents with both flags true gives
            // onGridDataBoundSelectedPropertyToBindSelectAll.
            if (options.GridEvents != null)
            {
                gridBuilder.Events(options.GridEvents);
            }
            else if (options.SelectedPropertyToBind)
            {
                if (options.StartAllSelected)
                {
                    gridBuilder.Events(e =>
                    {
                        e.DataBound("quabelor.widget.gridAjax.helpers.onGridDataBoundSelectedPropertyToBindSelectAll");
                    });
                }
                else
                {
                    gridBuilder.Events(e =>
                    {
                        e.DataBound("quabelor.widget.gridAjax.helpers.onGridDataBoundSelectedPropertyToBind");
                    });
                }
            }
            else if (options.StartAllSelected)
            {
                gridBuilder.Events(e =>
                {
                    e.DataBound("quabelor.widget.gridAjax.helpers.onGridDataBoundSelectAll");
                });
            }
            else gridBuilder.Events(e => e.DataBound("quabelor.widget.gridAjax.helpers.onGridDataBound"));

            // Server-ordered grids get default sorting first, and a supplied GridSort configures
            // it further.
            if (!options.OrderByJS)
            {
                gridBuilder.Sortable(); //-> default
            }

            if (!options.OrderByJS && options.GridSort != null)
            {
                gridBuilder.Sortable(options.GridSort);
            }

            // Client-side ordering turns column filters off. Otherwise a supplied GridFilter wins
            // over the default below.
            if (options.OrderByJS)
            {
                gridBuilder.Filterable(filter => filter.Enabled(false));
            } 
            else if(!options.OrderByJS && options.GridFilter != null)
            {
                gridBuilder.Filterable(options.GridFilter);
            }
            else 
            {
                // The default filter shows one condition for each column (Extra(false)) and
                // changes only the string operators.
                gridBuilder.Filterable(filter =>
                    filter.Enabled(true).Extra(false).Operators(op => 
                        op.ForString(str => { str.Clear();
                            str.Contains(MioR.Contem);
                            str.DoesNotContain(MioR.Nao_contem);
                            str.IsEqualTo(MioR.Igual_a);
                            str.IsNotEqualTo(MioR.Diferente_de);
                            str.StartsWith(MioR.Comeca_com);
                            str.EndsWith(MioR.Termina_com);
                        })
                    )
                );
            }
            if (options.GridHtmlAttributes != null)
            {
                gridBuilder.HtmlAttributes(options.GridHtmlAttributes);
            }
            // Excel export covers all pages, names the file after gridName, and posts through a
            // proxy URL built from the OData proxy action and controller.
            if (options.ShowExcelExport)
            {
                gridBuilder.Excel(m =>
                {
                m
                .AllPages(true)
                .FileName(gridName + "-export.xlsx")
                .Filterable(true)
                .ProxyURL(Url.Action(options.ODataProxyAction, options.ODataProxyController));
                });
            }
            if (options.ShowPDFExport)
            {
                // PDF export prints all pages in landscape on A4, without links, through the
                // export controller's proxy action.
                gridBuilder.Pdf(pdf => pdf.AllPages().Landscape().PaperSize("A4").AvoidLinks(true).FileName(gridName + "-export.pdf").
                ProxyURL(Url.Action(options.ExportPdfAction, options.ExportController)));
            }
            // Renders the grid in a form that can be embedded inside a Kendo client template.
            if (options.ToClientTemplate) gridBuilder.ToClientTemplate();
            // The grid goes after any validation summary and filter bar already appended to the
            // content container.
            gridContentContainerTag.InnerHtml += gridBuilder.ToString();

            gridContainerTag.InnerHtml += gridContentContainerTag.ToString();

            var gridAjaxMainButtonsContainerTag = new TagBuilder("div");
            gridAjaxMainButtonsContainerTag.AddCssClass("grid-ajax-main-buttons");

            if (options.IsInCellEditing && options.ShowSaveCancelButtons)
            {
                gridAjaxMainButtonsContainerTag.AddCssClass("main-buttons-shown");
                // Cancel is an anchor to "#" marked with the data-grid-ajax-btn role "cancel" and
                // Kendo's cancel-changes class.
                gridAjaxMainButtonsContainerTag.InnerHtml +=
                    Helper.Kendo().Button()
                    .Name(gridName + "_cancel-button")
                    .Content(MioR.Cancel)
                    .HtmlAttributes(new { data_grid_ajax_btn = "cancel", data_prevent_default = "true", @class ="k-grid-cancel-changes", href = "#"})
                    .Tag("a")
                    ?.ToString();

                // The save anchor's href is the URL of the update action, resolved with the same
                // controller fallback as the data source update.
                gridAjaxMainButtonsContainerTag.InnerHtml +=
                   Helper.Kendo().Button()
                   .Name(gridName + "_save-button")
                   .Content(MioR.Guardar)
                   .HtmlAttributes(new { data_grid_ajax_btn = "save", data_prevent_default = "true", @class = "k-grid-save-changes", href = Url.Action(options.CRUDOperationsDesc.UpdateAction, options.CRUDOperationsDesc.UpdateController != null? options.CRUDOperationsDesc.UpdateController : defaultControllerName, options.CRUDOperationsDesc.UpdateRouteValues) })
                   .Tag("a")
                   ?.ToString();
            }

            // The buttons container is appended after the content even when it holds no buttons.
            gridContainerTag.InnerHtml += gridAjaxMainButtonsContainerTag.ToString();

            var scriptTag = new TagBuilder("script");
            scriptTag.MergeAttribute("type", "text/javascript");
            // On DOM ready the script creates the widget, stores it under the 'quabelorGridAjax'
            // key and calls init. Booleans such as "True" are lowercased so they become JavaScript
            // literals, but selectedPropertyToBind is quoted and arrives as the text 'true' or
            // 'false'.
            scriptTag.InnerHtml += "$(function(){\r\n                                        " +
                                        "$('#" + gridName + "').data('quabelorGridAjax', quabelor.widget.gridAjax());" +
                                        "$('#" + gridName + $"').data('quabelorGridAjax').init({{layoutId: '#{layoutId}'," +
                                                                                                    $"mainContainerId: '#{gridName}'," +
                                                                                                    $"gridId: '#{gridId}'," +
                                                                                                    $"modelIdLabel: '{options.ModelId}'," +
                                                                                                    $"isReadOnly: {options.IsReadOnly.ToString().ToLowerCaseFirstLetter()},"+
                                                                                                    $"isInCellEditing: {options.IsInCellEditing.ToString().ToLowerCaseFirstLetter()},"+
                                                                                                    $"orderByJs: {options.OrderByJS.ToString().ToLowerCaseFirstLetter()}," +
                                                                                                    $"saveState: {options.SaveState.ToString().ToLowerCaseFirstLetter()}," +
                                                                                                    $"parentViewModelPropertyName: '{options.ParentViewModelPropertyName}'," +
                                                                                                    $"orderByJSColumnName: '{options.OrderByJSColumnName}'," +
                                                                                                    $"singleSelection: {options.SingleSelection.ToString().ToLowerCaseFirstLetter()}," +
                                                                                                    $"onRowClickHandler: '{options.RowClickHandler}'," +
                                                                                                    $"sendAllGridItems: {options.SendAllGridItems.ToString().ToLowerCaseFirstLetter()}," +
                                                                                                    $"sendSelectedGridItems: {options.SendSelectedGridItems.ToString().ToLowerCaseFirstLetter()}," +
                                                                                                    $"backOnSubmit:{options.BackOnSubmit.ToString().ToLower()}," +
                                                                                                    $"validationSummaryOnPopup:{options.ValidationSummaryOnPopup.ToString().ToLower()}," +
                                                                                                    $"extraDataToSend:'{options.ExtraDataToSend}'," +
                                                                                                    $"onSave:'{options.OnSave}'," +
                                                                                                    $"rgpdColumns:{JsonConvert.SerializeObject(columnsRGPD)}," +
                                                                                                    $"selectedPropertyToBind:'{options.SelectedPropertyToBind.ToString().ToLowerCaseFirstLetter()}',}});" +
                                    searchGridInstanceCall +
            "});";
            // The script sits inside the container, after the grid and the buttons, so those
            // elements already exist when it runs.
            gridContainerTag.InnerHtml += scriptTag.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(gridContainerTag.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// Adds a custom toolbar link to url. The button text doubles as its data-page-title, and
        /// no click callback is set.
        /// </summary>
        private void AddToolbarButtonUrl<T>(Kendo.Mvc.UI.Fluent.GridToolBarCommandFactory<T> toolbar, string text = "", string data_grid_ajax_btn_type = "", string buttonCssClass = "", string url = "") where T : class
        {
            toolbar.Custom().Url(url).Text(text).HtmlAttributes(GetButtonHtmlAttributes(data_grid_ajax_btn_type,
                                                                                    buttonCssClass, "", text));
        }

        /// <summary>
        /// Same as the URL button, but the link is resolved from an action and controller name.
        /// </summary>
        private void AddToolbarButtonControllerAction<T>(Kendo.Mvc.UI.Fluent.GridToolBarCommandFactory<T> toolbar, string text = "", string data_grid_ajax_btn_type = "", string buttonCssClass = "", string actionName = "", string controllerName = "") where T : class
        {
            toolbar.Custom().Action(actionName, controllerName).Text(text).HtmlAttributes(GetButtonHtmlAttributes(data_grid_ajax_btn_type,
                                                                                                                buttonCssClass, "", text));
        }

        /// <summary>
        /// Adds a toolbar button with no URL. By default its type is "create" and its class is
        /// k-grid-add, the class Kendo grids use for their add-row command.
        /// </summary>
        private void AddToolbarButtonGridOperation<T>(Kendo.Mvc.UI.Fluent.GridToolBarCommandFactory<T> toolbar,
         string text = "", string data_grid_ajax_btn_type = "create", string cssClass = "k-grid-add" ) where T : class
        {
            toolbar.Custom().Text(text).HtmlAttributes(GetButtonHtmlAttributes(data_grid_ajax_btn_type,
                                                                              cssClass, "", text));
        }

        /// <summary>
        /// The toolbar name gets the "-custom-button" suffix. The arguments below map by position:
        /// data-prevent-default is "false" when no clickEvent is given and "true" otherwise.
        /// </summary>
        private void AddToolbarButtonEvent<T>(Kendo.Mvc.UI.Fluent.GridToolBarCommandFactory<T> toolbar, string name, string text = "", string buttonCssClass = "", string clickEvent = "",
            string url = "#", string data_grid_ajax_btn_confirm = "", string data_grid_ajax_btn_confirm_message = "", string data_page_title ="", string data_grid_ajax_btn_item = "false") where T : class
        {
            toolbar.Custom().Name(name + "-custom-button").Text(text).Url(url)
                   .HtmlAttributes(GetButtonHtmlAttributes("extra",                                                    buttonCssClass,
                                                            clickEvent,                                                data_page_title,
                                                            data_grid_ajax_btn_item,                                   string.IsNullOrEmpty(clickEvent) ? "false" : "true",
                                                            data_grid_ajax_btn_confirm,                                data_grid_ajax_btn_confirm_message));
        }

        /// <summary>
        /// Builds an anonymous object whose underscored property names Kendo renders as hyphenated
        /// data attributes, such as data-grid-ajax-btn. A null confirm message becomes "" instead
        /// of being passed on as null.
        /// </summary>
        private object GetButtonHtmlAttributes(string data_grid_ajax_btn_, string cssClass, string data_grid_ajax_btn_callback_ = "", string data_page_title_ = "",
            string data_grid_ajax_btn_item_ = "false", string data_prevent_default_ = "true", string data_grid_ajax_btn_confirm_ = "",
            string data_grid_ajax_btn_confirm_message_ = "", string cssStyle = "")
        {
            return new
            {
                data_grid_ajax_btn = data_grid_ajax_btn_,
                data_prevent_default = data_prevent_default_,
                @class = cssClass,
                style = cssStyle,
                data_grid_ajax_btn_callback = data_grid_ajax_btn_callback_,
                data_grid_ajax_btn_item = data_grid_ajax_btn_item_,
                data_page_title = data_page_title_,
                data_grid_ajax_btn_confirm = data_grid_ajax_btn_confirm_,
                data_grid_ajax_btn_confirm_message = data_grid_ajax_btn_confirm_message_ ?? ""
            };
        }

        /// <summary>
        /// Returns raw markup for a labelled text filter input, plus a script that reacts to every
        /// keyup in it.
        /// </summary>
        private string FilterSearchBoxBuilder(GridAjaxFilterItem item, string filterItemIdToUse, string gridAjaxId, bool isGridTouch = false)
        {
            string keyboardHtml = "";
            string keyboardScript = "";
            // Touch grids reload their data source directly. Other grids go back to the first page
            // through the quabelorGridAjax widget.
            string eventFunction = isGridTouch ? $"$('#{gridAjaxId}').data('kendoGrid').dataSource.read();"
                                               : $"$('#{gridAjaxId}').data('quabelorGridAjax').page(0);";

            // A named ChangeEventHandler replaces the default reload entirely and is called by
            // name through quabelor.executeFunctionByName.
            if (!string.IsNullOrWhiteSpace(item.ChangeEventHandler))
            {
                eventFunction = $"quabelor.executeFunctionByName('{item.ChangeEventHandler}');";
            }

            TagBuilder tag = new TagBuilder("input");
            tag.MergeAttribute("id", filterItemIdToUse);
            tag.MergeAttribute("type", "text");
            // data-role "search-grid" is the attribute that search-grid lookups select inputs by.
            tag.MergeAttribute("data-role", "search-grid");
            tag.MergeAttribute("placeholder", item.Label);
            if(item.HtmlAttributes != null)
            {
                IDictionary<string, object> attributes = new Dictionary<string, object>();
                // MergeAttributes does not replace attributes that already exist, so the id, type,
                // data-role and placeholder set above win over keys of the same name in
                // HtmlAttributes.
                attributes = item.HtmlAttributes.DictionaryFromAnonymousObject();

                tag.MergeAttributes(attributes);
            }

            if(item.KeyboardOptions != null)
            {
                var showKeyboardClass = "showKeyboard";
                // The keyboard widget receives the same handler name as its callback, and the
                // class chooses a numeric or full keyboard.
                tag.MergeAttribute("data-keyboard-callback", item.ChangeEventHandler);
                tag.AddCssClass(item.KeyboardOptions.Numeric ? "num-keyboard" : "keyboard");
                if (item.KeyboardOptions.ShowButton)
                {
                    // The optional keyboard button gets the id "bt-keyboard-" plus the input id
                    // and carries the class that the keyboard script binds to.
                    keyboardHtml = Helper.Kendo().Button().Name("bt-keyboard-"+ filterItemIdToUse)
                                                    .HtmlAttributes(new { @class = showKeyboardClass + " showKeyboard-btn"})
                                                    .ToClientTemplate().ToString();
                }
                // Starts the keyboard on DOM ready with the numeric flag, the input selector and
                // the button class selector.
                keyboardScript = "$(function () { quabelor.keyboard.keyboard(" + item.KeyboardOptions.Numeric.ToString().ToLower() + ", '#" + filterItemIdToUse + "', '." + showKeyboardClass + "')});";
            }

           
            tag.AddCssClass("k-textbox");
           
            // Markup order is a wrapper div with the label, the input and any keyboard button,
            // then one script. That script starts the keyboard and binds keyup to eventFunction.
            return "<div class='inline-block filter-item'> <label>" + item.Label + "</label>" + tag.ToString() + keyboardHtml + "</div> <script type='text/javascript'>" +
                    keyboardScript +
                    "$('#" + filterItemIdToUse + "').keyup(function(){" +
                    eventFunction  +
                    "}); </script>";
        }
    }
}
