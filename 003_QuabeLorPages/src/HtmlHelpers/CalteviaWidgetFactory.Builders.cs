/*
 * Builds Kendo UI widget configurations for pages: a paged list view, schedulers and the pieces of
 * an Ajax grid. Each Create method wraps a configuration lambda in a helper object and hands it
 * the options view model. Every data source follows the same rule: with no ReadActionName it works
 * client-side on data it already has, otherwise it reads from a controller action with server
 * paging and sorting. GridAjaxBuildState holds the state that the grid's column, reorder, resize,
 * scroll and toolbar callbacks share. BuildToolbar records in ToolbarShown whether it added
 * generated toolbar content, and may fill ColumnsRGPD and append to Options.SearchGridOptions, so
 * these hold their final values only after it has run.
 */
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.ErrorHandling;
using QuabeLor.Core.Extensions;
using QuabeLor.Core.Properties;
using QuabeLor.Pages.Models;
using QuabeLor.Pages.ViewModels;
using QuabeLor.Pages.Models.Components;
using System;
using System.Collections.Generic;
using Kendo.Mvc.UI;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Linq.Expressions;
using System.Web.Hosting;
using QuabeLor.Core.Constants;
using Newtonsoft.Json;
using QuabeLor.Pages.Helpers;
using System.ComponentModel.DataAnnotations;
using QuabeLor.Pages.Resources;
using CalteviaResources;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class CalteviaWidgetFactory
    {
        /// <summary>
        /// Returns a list-view helper whose configuration lambda captures options and
        /// updatePagerHandler; it reads their values whenever the helper invokes it, not at this
        /// call.
        /// </summary>
        public CalteviaListPagerHelper<T> CreateListPagerHelper<T>(ListPagerOptionsViewModel options, String updatePagerHandler = null) where T : class
        {
            return new CalteviaListPagerHelper<T>((HtmlHelper)HtmlHelper,
                listViewFactory =>
                    {
                        // The element id comes from options.ListId, which the request-blocking
                        // script below also selects. The pager shows a refresh button, no
                        // page-size picker, and sits at the bottom.
                        var lstViewbuilder = listViewFactory.ClientTemplateId(options.ClientTemplateId)
                                .HtmlAttributes(new { @id = options.ListId, @class = "ui-widget-container" })
                                .ClientTemplateId(options.ClientTemplateId)
                                .BindTo(options.DataSource)
                                .Pageable(pageable => pageable.Refresh(true)
                                    .ButtonCount(options.PageButtonCount)
                                    .PageSizes(false)
                                    .Position(PagerPosition.Bottom)
                                    .Enabled(options.PagerEnabled)
                                    .Input(options.Input)
                                    .Messages(messages =>
                                        messages.Display(CalteviaResources.Strings.DisplayingXofY)
                                            .Empty(CalteviaResources.Strings.NoData)
                                            .ItemsPerPage("elementos por página")
                                    )
                                )
                                .DataSource(dataSource =>
                                    {
                                        // A null or empty ReadActionName means client mode: paging
                                        // and sorting of options.DataSource happen in the browser
                                        // with ServerOperation(false).
                                        if (options.ReadActionName == null || options.ReadActionName == "")
                                        {
                                            dataSource.PageSize(options.PageSize)
                                                .ServerOperation(false).Model(m => { m.Id(options.ModelId); })
                                                .Sort(sort =>
                                                {
                                                    // SortDir is matched case-insensitively, so "ASC"
                                                    // and "Asc" both sort ascending on SortField. A null
                                                    // SortDir or any other value adds no sort
                                                    // descriptor, and items keep the order the source
                                                    // gives.
                                                    if (options.SortDir != null && options.SortDir.ToLower() == "asc")
                                                        sort.Add(options.SortField).Ascending();
                                                    else if (options.SortDir != null && options.SortDir.ToLower() == "desc")
                                                        sort.Add(options.SortField).Descending();
                                                });
                                        }
                                        else
                                        {
                                            // Server mode: paging and sorting go to ReadActionName
                                            // on ReadControllerName, and
                                            // ReadActionDataParametersHandler is passed to Data,
                                            // Kendo's hook for extra request parameters.
                                            dataSource.PageSize(options.PageSize)
                                                .ServerOperation(true).Model(m => { m.Id(options.ModelId); })
                                                .Sort(sort =>
                                                {
                                                    if (options.SortDir != null && options.SortDir.ToLower() == "asc")
                                                        sort.Add(options.SortField).Ascending();
                                                    else if (options.SortDir != null && options.SortDir.ToLower() == "desc")
                                                        sort.Add(options.SortField).Descending();
                                                })
                                                .Read(read => read.Action(options.ReadActionName, options.ReadControllerName)
                                                    .Data(options.ReadActionDataParametersHandler));

                                            // Only server mode can block the list during requests.
                                            // The C# literal "\\#" emits \# before the id. For
                                            // ListId "orders" the start handler text is
                                            // function(e){$('\#orders').block({ message: null
                                            // });}, and the end handler calls unblock on the same
                                            // element.
                                            if (options.BlockWidgetDuringRequest)
                                                dataSource.Events(e => e.RequestStart(p => { return "function(e){$('\\#" + options.ListId + "').block({ message: null });}"; })
                                                .RequestEnd(p => { return "function(e){$('\\#" + options.ListId + "').unblock();}"; }));
                                        }
                                    }
                                );
                        // Three DataBound cases. With no updatePagerHandler, a built-in pager
                        // handler is chosen by ContasUtilizador, and options.Events is not
                        // applied. With a handler and options.Events, both are configured on one
                        // event builder. With a handler alone, only DataBound is set.
                        if (string.IsNullOrEmpty(updatePagerHandler))
                        {
                            lstViewbuilder = lstViewbuilder.Events(e => e.DataBound(options.ContasUtilizador ?
                                "quabelor.kendo.listPagerHelperContasUtilizador.updatePager" :
                                "quabelor.kendo.listPagerHelper.updatePager"));
                        }
                        else if (options.Events != null)
                        {
                            lstViewbuilder = lstViewbuilder.Events(e =>
                            {
                                // options.Events receives the same event builder, so it can add
                                // more handlers next to this DataBound.
                                e.DataBound(updatePagerHandler);
                                options.Events(e);
                            });
                        }
                        else
                        {
                            lstViewbuilder = lstViewbuilder.Events(e => e.DataBound(updatePagerHandler));
                        }
                    }
                )
                .Options(options);
        }

        /// <summary>
        /// Scheduler with the same client/server read choice as the list helper. No page size or
        /// sort is set, and every event comes from options.Events, which the lambda invokes
        /// unconditionally, so it must be set.
        /// </summary>
        public CalteviaSchedulerHelper<T> CreateScheduler<T>(
            SchedulerPagerOptionViewModel options
            ) where T : class, ISchedulerEvent
        {
            return new CalteviaSchedulerHelper<T>((HtmlHelper)HtmlHelper,
                    scheduler => scheduler.HtmlAttributes(new { @id = options.ListId, @class = "ui-widget-container" })
                                .DataSource(dataSource =>
                                {
                                    if (options.ReadActionName == null || options.ReadActionName == "")
                                    {
                                        // No read action: the scheduler works client-side on
                                        // whatever data the helper binds.
                                        dataSource.ServerOperation(false);
                                    }
                                    else
                                    {
                                        dataSource.ServerOperation(true)
                                            .Read(read => read.Action(options.ReadActionName, options.ReadControllerName)
                                                .Data(options.ReadActionDataParametersHandler));
                                    }
                                })
                                .Events(e => options.Events(e))
                )
                .Options(options);
        }

        /// <summary>
        /// Same as the other overload, except that a fixed Edit handler is registered on the
        /// scheduler before the caller's events.
        /// </summary>
        public CalteviaSchedulerHelper<T> CreateScheduler<T>(
           SchedulerPagerOptionViewModel options,
           string updatePagerHandler) where T : class, ISchedulerEvent
        {
            return new CalteviaSchedulerHelper<T>((HtmlHelper)HtmlHelper,
                    scheduler => {
                        var schedulerBuilder = scheduler.HtmlAttributes(new { @id = options.ListId, @class = "ui-widget-container" })
                                .DataSource(dataSource =>
                                    {
                                        if (options.ReadActionName == null || options.ReadActionName == "")
                                        {
                                            dataSource.ServerOperation(false);
                                        }
                                        else
                                        {
                                            dataSource.ServerOperation(true)
                                                .Read(read => read.Action(options.ReadActionName, options.ReadControllerName)
                                                    .Data(options.ReadActionDataParametersHandler));
                                        }
                                    }
                                );

                        // The Edit handler is added first, then options.Events configures the
                        // rest. As in the other overload, options.Events must be non-null.
                        schedulerBuilder.Events(e => e.Edit("quabelor.kendo.scheduler.updateScheduler"));

                        schedulerBuilder.Events(e => options.Events(e));
                    }
                )
                .Options(options);
        }

        private sealed partial class GridAjaxBuildState<T> where T : class, new()
        {
            /// <summary>
            /// The grid view model that drives every build step. BuildToolbar also writes into it
            /// by creating or extending SearchGridOptions.
            /// </summary>
            public GridAjaxViewModel<T> Options;
            /// <summary>
            /// Owning factory, used for toolbar button helpers, URL building and column extensions.
            /// </summary>
            public CalteviaWidgetFactory Factory;
            /// <summary>
            /// Set true by BuildToolbar when it adds a toolbar template, a create, edit, remove,
            /// view or order button, or when ExtraToolbarButtons is set. The Excel, PDF,
            /// information-text and RGPD entries leave it unchanged.
            /// </summary>
            public bool ToolbarShown;
            /// <summary>
            /// Prefix for custom button names; GridName "grid1" gives "grid1-custom-create-button".
            /// </summary>
            public string GridName;
            /// <summary>
            /// Fallback used whenever a CRUD controller name in CRUDOperationsDesc is null.
            /// </summary>
            public string DefaultControllerName;
            /// <summary>
            /// Personal-data column names. BuildToolbar replaces the list when RGPDOptions.Vista is
            /// set; otherwise it keeps whatever value it already had.
            /// </summary>
            public List<string> ColumnsRGPD;
            public string FilterValuesFunctionName;
            public string SearchGridFilter;
            public string GridId;
            public GridBuilder<T> GridBuilder;

            /// <summary>
            /// Column order is fixed: the checkbox selector first, then the caller's columns, then
            /// factory extensions, then an optional destroy command last. The checkbox column is
            /// always added and only hidden, so it keeps the first position either way.
            /// </summary>
            internal void BuildColumns(GridColumnFactory<T> columns)
            {
                string selectedBinding = "";
                // Adds an MVVM binding that ties each row checkbox to a Selected field on the row
                // item.
                if (Options.SelectedPropertyToBind)
                    selectedBinding = "data-bind='checked:Selected'";

                // The server template is empty; the checkbox exists only in the client and header
                // templates.
                columns.Template(c => { })
                    .ClientTemplate("<input type='checkbox' class='item-checkbox k-checkbox' data-row-item='true' " + selectedBinding + " /><label class='k-checkbox-label'>&nbsp;</label>")
                    .Width("40px")
                    .HeaderTemplate("<input type='checkbox' class='item-all-checkbox k-checkbox' /><label class='k-checkbox-label'>&nbsp;</label>")
                    .HtmlAttributes(new { @class = "checkbox-column" }, true)
                    .HeaderHtmlAttributes(new { @class = "checkbox-column" }, true)
                    .Hidden(!Options.ShowCheckboxColumn);

                Options.Columns(columns);
                Factory.HandleColumnExtension<T>(columns);

                // A destroy command column, 60 px wide, appears only when in-cell editing and
                // ShowRemoveColumn are both on.
                if (Options.IsInCellEditing && Options.ShowRemoveColumn)
                    columns.Command(command => command.Destroy()).Width(60);
            }

            internal void BuildReorder(GridReorderingSettingsBuilder reorder)
            {
                reorder.Columns(Options.ColumnsReordable);
            }

            internal void BuildResize(GridResizingSettingsBuilder resize)
            {
                resize.Columns(Options.ColumnsResizable);
            }

            /// <summary>
            /// A height is set only when HeightContent is non-empty; otherwise the grid keeps its
            /// default height.
            /// </summary>
            internal void BuildScroll(GridScrollSettingsBuilder scroll)
            {
                scroll.Enabled(Options.Scrollable);
                if (!string.IsNullOrEmpty(Options.HeightContent))
                    scroll.Height(Options.HeightContent);
            }

            internal void BuildToolbar(GridToolBarCommandFactory<T> toolbar)
            {
                // A non-empty ToolBarTemplate replaces every generated create, edit, remove, view,
                // order and extra button. The Excel, PDF, information-text and RGPD entries
                // further down are still added after it.
                if (!string.IsNullOrEmpty(Options.ToolBarTemplate))
                {
                    toolbar.Template(Options.ToolBarTemplate);
                    ToolbarShown = true;
                }
                else
                {
                    // Button captions fall back to resource strings when no custom text is given;
                    // Edit, Remove and View below do the same.
                    string createText = string.IsNullOrEmpty(Options.AddText) ? QuabeLorPages.Adicionar : Options.AddText;

                    // A read-only grid can show only the view button. An editable grid gets
                    // create, edit and remove buttons, depending on its editing mode.
                    if (!Options.IsReadOnly)
                    {
                        // In-cell editing offers only a create button: either a custom click
                        // action or Kendo's built-in create operation, marked with k-grid-add.
                        // Edit and remove are never added in this mode.
                        if (Options.IsInCellEditing)
                        {
                            if (Options.ShowCreateButton)
                            {
                                if (!string.IsNullOrEmpty(Options.CreateButtonClickAction))
                                {
                                    Factory.AddToolbarButtonEvent<T>(toolbar, GridName + "-custom-create-button", createText, "k-button-create", Options.CreateButtonClickAction, "#", "", "", "", "false");
                                    ToolbarShown = true;
                                }
                                else
                                {
                                    Factory.AddToolbarButtonGridOperation<T>(toolbar, createText, "create", "k-grid-add");
                                    ToolbarShown = true;
                                }
                            }
                        }
                        else
                        {
                            if (Options.ShowCreateButton)
                            {
                                // A custom click action takes precedence over CreateViewAction. If
                                // neither is set, no create button appears even with
                                // ShowCreateButton on, and ToolbarShown is left unchanged.
                                if (!string.IsNullOrEmpty(Options.CreateButtonClickAction))
                                {
                                    Factory.AddToolbarButtonEvent<T>(toolbar, GridName + "-custom-create-button", createText, "k-button-create", Options.CreateButtonClickAction, "#", "", "", "", "false");
                                    ToolbarShown = true;
                                }
                                else if (!string.IsNullOrEmpty(Options.CRUDOperationsDesc.CreateViewAction))
                                {
                                    // The create URL is built by routing, falling back to
                                    // DefaultControllerName, with CreateViewRouteValues.
                                    string createUrl = Factory.Url.Action(Options.CRUDOperationsDesc.CreateViewAction, Options.CRUDOperationsDesc.CreateViewController ?? DefaultControllerName, Options.CRUDOperationsDesc.CreateViewRouteValues);
                                    Factory.AddToolbarButtonUrl<T>(toolbar, createText, "create", "k-button-create", createUrl);
                                    ToolbarShown = true;
                                }
                            }

                            // Same precedence as create: a click action first, then
                            // EditViewAction; with neither set, no edit button is added.
                            if (Options.ShowEditButton)
                            {
                                string editText = string.IsNullOrEmpty(Options.EditText) ? QuabeLorPages.Editar : Options.EditText;
                                if (!string.IsNullOrEmpty(Options.EditButtonClickAction))
                                {
                                    Factory.AddToolbarButtonEvent<T>(toolbar, GridName + "-custom-edit-button", editText, "k-button-edit", Options.EditButtonClickAction, "#", "", "", "", "false");
                                    ToolbarShown = true;
                                }
                                else if (!string.IsNullOrEmpty(Options.CRUDOperationsDesc.EditViewAction))
                                {
                                    string editUrl = "";
                                    // With route values, the URL is built by hand from the
                                    // object's public properties instead of through Url.Action.
                                    // For new { id = 5, tipo = "a" } on controller Ctrl and action
                                    // Edit at the site root this gives "/Ctrl/Edit?id=5&tipo=a&", with a trailing
                                    // '&'. A null property yields "name=&".
                                    if (Options.CRUDOperationsDesc.EditRouteValues != null)
                                    {
                                        string action = Options.CRUDOperationsDesc.EditViewAction;
                                        string controller = Options.CRUDOperationsDesc.EditViewController ?? DefaultControllerName;
                                        string query = "";
                                        Type routeValuesType = Options.CRUDOperationsDesc.EditRouteValues.GetType();
                                        foreach (PropertyInfo property in routeValuesType.GetProperties())
                                        {
                                            query = query + HttpUtility.UrlEncode(property.Name) + "=" + HttpUtility.UrlEncode(property.GetValue(Options.CRUDOperationsDesc.EditRouteValues, null)?.ToString()) + "&";
                                        }
                                        editUrl = Factory.Url.Content("~/") + controller + "/" + action + "?" + query;
                                    }
                                    else
                                    {
                                        // This branch runs only when EditRouteValues is null, so
                                        // the URL carries no route values.
                                        editUrl = Factory.Url.Action(Options.CRUDOperationsDesc.EditViewAction, Options.CRUDOperationsDesc.EditViewController ?? DefaultControllerName, Options.CRUDOperationsDesc.EditRouteValues);
                                    }
                                    Factory.AddToolbarButtonUrl<T>(toolbar, editText, "edit", "k-button-edit", editUrl);
                                    ToolbarShown = true;
                                }
                            }

                            // Delete follows the same precedence, but its fallback posts to a
                            // controller action instead of opening a view URL.
                            if (Options.ShowRemoveButton)
                            {
                                string deleteText = string.IsNullOrEmpty(Options.DeleteText) ? QuabeLorPages.Remover : Options.DeleteText;
                                if (!string.IsNullOrEmpty(Options.DeleteButtonClickAction))
                                {
                                    Factory.AddToolbarButtonEvent<T>(toolbar, GridName + "-custom-delete-button", deleteText, "k-button-delete", Options.DeleteButtonClickAction, "#", "", "", "", "false");
                                    ToolbarShown = true;
                                }
                                else if (!string.IsNullOrEmpty(Options.CRUDOperationsDesc.DeleteAction))
                                {
                                    Factory.AddToolbarButtonControllerAction<T>(toolbar, deleteText, "delete", "k-button-delete", Options.CRUDOperationsDesc.DeleteAction, Options.CRUDOperationsDesc.DeleteController ?? DefaultControllerName);
                                    ToolbarShown = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The view URL is built with no route values, from VisualizarViewAction
                        // and its controller or the default.
                        if (Options.ShowVisualizarItemButton)
                        {
                            string viewUrl = Factory.Url.Action(Options.CRUDOperationsDesc.VisualizarViewAction, Options.CRUDOperationsDesc.VisualizarViewController ?? DefaultControllerName);
                            Factory.AddToolbarButtonUrl<T>(toolbar, string.IsNullOrEmpty(Options.ViewText) ? QuabeLorPages.Visualizar : Options.ViewText, "view", "k-button-view", viewUrl);
                            ToolbarShown = true;
                        }
                    }

                    // Reordering by JavaScript adds up and down grid operations. This happens
                    // outside the read-only check, so read-only grids get them too.
                    if (Options.OrderByJS)
                    {
                        Factory.AddToolbarButtonGridOperation<T>(toolbar, QuabeLorPages.SubirOrdem, "order-up", "k-button-order-up");
                        Factory.AddToolbarButtonGridOperation<T>(toolbar, QuabeLorPages.DescerOrdem, "order-down", "k-button-order-down");
                        ToolbarShown = true;
                    }

                    if (Options.ExtraToolbarButtons != null)
                    {
                        foreach (var button in Options.ExtraToolbarButtons)
                        {
                            // ItemCommand and ItemCommandConfirmBefore are turned to strings with
                            // ToString, then ToLowerCaseFirstLetter, before being passed.
                            // button.Content is passed both as the caption and as a later
                            // argument, and a null confirm message becomes "".
                            string itemCommand = button.ItemCommand.ToString().ToLowerCaseFirstLetter();
                            Factory.AddToolbarButtonEvent<T>(toolbar, button.Name, button.Content, button.ExtraClass, button.ClickHandler, button.Url,
                                button.ItemCommandConfirmBefore.ToString().ToLowerCaseFirstLetter(), button.ItemCommandConfirmMessage ?? "", button.Content, itemCommand);
                        }
                        // ToolbarShown becomes true as soon as the list is non-null, even when it
                        // is empty.
                        ToolbarShown = true;
                    }
                }

                // Export entries are added regardless of template, read-only state or editing
                // mode, and they do not set ToolbarShown.
                if (Options.ShowExcelExport)
                {
                    toolbar.Excel().Text(QuabeLorPages.ExportarParaExcel).HtmlAttributes(new { @class = "icon-white" });
                }

                if (Options.ShowPDFExport)
                {
                    toolbar.Pdf().Text(QuabeLorPages.ExportarParaPdf).HtmlAttributes(new { @class = "icon-white" });
                }

                // The information text is rendered as a custom toolbar link whose onclick returns
                // false, so clicking it does not follow the "#" URL.
                if (!string.IsNullOrWhiteSpace(Options.InformationText))
                {
                    toolbar.Custom().Url("#").Name(Options.InformationTextName).Text(Options.InformationText)
                        .HtmlAttributes(new { onclick = "return false;", @class = "" });
                }

                // When RGPDOptions is set, personal-data columns are collected from the view, and
                // a consult button is always added, even if no columns are found.
                if (Options.RGPDOptions != null)
                {
                    if (!string.IsNullOrWhiteSpace(Options.RGPDOptions.Vista))
                        ColumnsRGPD = RGPDAttribute.GetColunasComDadosPessoais<T>(Options.RGPDOptions.Vista);

                    if (ColumnsRGPD != null && ColumnsRGPD.Any())
                    {
                        // In company mode the "Escalao" column is removed from the personal-data
                        // list.
                        if (Options.RGPDOptions.ModoEmpresa)
                            ColumnsRGPD.RemoveAll(x => x.Equals("Escalao"));

                        // Makes sure a search list exists before items are appended. An existing
                        // SearchGridOptions with a non-null item list is kept and extended.
                        if (Options.SearchGridOptions == null || Options.SearchGridOptions.SearchGridItems == null)
                            Options.SearchGridOptions = new SearchGridOptions(new List<SearchGridItem>(), true);

                        Assembly resourcesAssembly = typeof(CalteviaResources.Strings).Assembly;
                        // Each personal-data column adds one search item, with its display name
                        // resolved against the CalteviaResources assembly and its order value.
                        // Columns with no matching property on T are skipped, and nothing prevents
                        // an item from being appended twice.
                        foreach (string column in ColumnsRGPD)
                        {
                            PropertyInfo property = RGPDAttribute.GetPropertyInfo<T>(column);
                            if (property == null)
                                continue;

                            string displayName = RGPDAttribute.GetDisplayName(property, resourcesAssembly);
                            string order = RGPDAttribute.GetOrdem(property);
                            Options.SearchGridOptions.SearchGridItems.Add(new SearchGridItem(displayName, order));
                        }
                    }

                    // The button caption is the factory's RGPD content followed by a hidden
                    // checkbox carrying InputCheckboxID, presumably so client script can use it to
                    // track state.
                    string buttonText = Factory.GetContentBtnRGPD() + "<input type='checkbox' id='" + Options.RGPDOptions.InputCheckboxID + "' style='display: none'>";
                    string buttonName = "custom-rgpd-button";
                    // Only IsQuabelor callers are limited by the view's permission. For all
                    // others, canConsult is always true.
                    bool canConsult = !Options.RGPDOptions.IsQuabelor || RGPDAttribute.QuabelorPodeConsutlar<T>(Options.RGPDOptions.Vista);
                    // canConsult only changes the CSS that GetCssBtnRGPD picks; the button is
                    // added whether or not consulting is allowed.
                    object buttonAttributes = Factory.GetButtonHtmlAttributes(buttonName, Factory.GetCssBtnRGPD(canConsult), "", "", "false", "true", "", "", "");
                    toolbar.Custom().Name(buttonName).Text(buttonText).Url("#").HtmlAttributes(buttonAttributes);
                }
            }
        }
    }
}
