/*
 * Renders server-side HTML for filter and grid widgets: a grid viewer inside a block container
 * with a reports context menu, a multiselect checkbox dropdown, and week and date filters. Markup
 * is built with TagBuilder or interpolated strings, and each root element carries a
 * data-can-be-destroyed-object marker. GridViewerContainer, the generic MultiselectCheckbox and
 * DateFilter also emit a DOM-ready script that attaches the client widget. All element ids derive
 * from the name argument, so the ids in the markup and in the scripts must keep the same suffixes.
 * WeekFilter and DateFilter share GetDateFilterTypesList and GetEditAreaByFilterType.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using QuabeLor.Pages.DynamicForms;
using QuabeLor.Pages.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory
    {
        /// <summary>
        /// Changes the caller's options before rendering: it may create ContextMenuItems and fill
        /// GridOptions.ExportFileName. It also sets ViewBag.Title from options.Title.
        /// </summary>
        public MvcHtmlString GridViewerContainer<T>(string name,
            GridViewerContainerViewModel<T> options,
            string layoutId) where T : class, new()
        {
            // Builds a "controller/action" key from the current route to look up the reports for
            // this page. For example, controller Orders and action Index give "Orders/Index".
            var route = $"{Helper.ViewContext.RouteData.Values["controller"].ToString()}/{Helper.ViewContext.RouteData.Values["action"].ToString()}";
            var reports = CommonServices.GetReportsByLocation(route);

            // When there are no reports, the context menu is left as the caller supplied it,
            // possibly null.
            if (reports.Count > 0)
            {
                // The menu is created here so that the reports submenu always has a parent to
                // attach to.
                if (options.ContextMenuItems == null)
                {
                    options.ContextMenuItems = new MenuItemBuilder();
                }

                var reportsMenu = options.ContextMenuItems.AddAtTop(Resources.QuabeLorPages.Relatorios, "SemSeguranca");

                foreach (var report in reports)
                {
                    // The label comes from the report's Description passed through
                    // TryTranslateOrReturn. The file name and SecurityKey go to AddReport
                    // unchanged.
                    var securityFeatureText = CommonServices.TryTranslateOrReturn(report.Description);

                    AddReport(reportsMenu, report.FileName, securityFeatureText, securityKey: report.SecurityKey);
                }
            }

            Helper.ViewBag.Title = options.Title;

            // Cria a div que envolve o resultado
            var div = new TagBuilder("div");
            div.GenerateId(name);
            div.MergeAttribute("data-can-be-destroyed-object", "quabelorGridViewer");
            // The height100 class is added only when Height100 is true.
            div.AddCssClass($"widget-grid-viewer {(options.Height100 ? "height100" : "")}");

            // The grid's id derives from name and is reused as gridId in the init script below, so
            // both must stay the same.
            var gridAjaxId = $"{name}_grid-ajax";

            // When no export name is given, the title is used. This writes into the caller's
            // GridOptions object.
            if (string.IsNullOrEmpty(options.GridOptions.ExportFileName))
            {
                options.GridOptions.ExportFileName = options.Title;
            }

            // The context menu and the grid are rendered to HTML strings first and then handed to
            // the block container as its right menu and its content.
            var blockContainer = Helper.Micro().BlockContainer(name + "_block-container", new BlockContainerViewModel
            {
                HtmlAttributes = options.HtmlAttributes,
                Title = options.Title,
                IconeImageUrl = options.IconeImageUrl,
                ShowRightMenu = options.ShowRightMenu,
                UserManual = options.UserManual,
                RightMenuAlwaysVisible = options.RightMenuAlwaysVisible,
                RightMenuStartOpen = options.RightMenuStartOpen,
                RightMenuContent = Helper.Micro().ContextMenu($"{name}_context-menu", options.ContextMenuItems).ToHtmlString(),
                Content = Helper.Micro().GridAjax<T>(gridAjaxId, options.GridOptions, layoutId).ToHtmlString()
            });

            div.InnerHtml += blockContainer;

            // Adiciona o script em que é executado depois
            var script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");
            // The widget instance is stored in the container's jQuery data under
            // 'quabelorGridViewer', the same key written to data-can-be-destroyed-object, and is
            // initialised only after DOM ready so the grid rendered inside the block container
            // exists.
            script.InnerHtml += $@"$(function(){{$('#{name}').data('quabelorGridViewer', quabelor.widget.gridViewer());$('#{name}').data('quabelorGridViewer').init({{mainContainerId: '#{name}',gridId: '#{gridAjaxId}',}});}});";
            // The script goes inside the container div, so it is removed or replaced together with
            // the widget markup.
            div.InnerHtml += script.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// Non-generic overload that renders rows typed as NamedItemSelection.
        /// </summary>
        public MvcHtmlString MultiselectCheckbox(string name, MultiselectCheckboxViewModel options, string layoutId, bool forceLocalPaging = false)
        {
            return MultiselectCheckbox<NamedItemSelection>(name, options, layoutId, forceLocalPaging);
        }

        public MvcHtmlString MultiselectCheckbox<T>(string name, MultiselectCheckboxViewModel<T> options, string layoutId, bool forceLocalPaging = false)
        {
            // The outer span gets the "_container" suffix. The hidden input keeps the bare name,
            // and that input is the element the script turns into the widget.
            var mainContainerId = $"{name}_container";

            // The markup copies a Kendo dropdown's class structure. The list-count span is emitted
            // only when NumberOfSelectedItemsToShow is positive.
            var containerHtml = $@"<span id='{mainContainerId}' class='widget-multiselect-checkbox k-widget k-dropdown k-header'>
                                <span class='k-dropdown-wrap k-state-default'>
                                    <span unselectable='on' class='k-input'>{options.Display}{(options.NumberOfSelectedItemsToShow > 0 ? "<span class='list-count'></span>" : "")} </span>
                                        <span unselectable='on' class='k-select'>
                                            <span unselectable='on' class='k-icon k-i-arrow-s'>select</span>
                                        </span>
                                </span>
                                <input class='multi-select-check-box' id='{name}' name='{name}' type='text' style='display: none;' data-can-be-destroyed-object='quabelorMultiselectCheckbox'>
                           </span>";

            var columnsJS = options.GetColumnsJS();

            var script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");

            // Stays the JavaScript literal null when no ids are given or the list is empty.
            // Otherwise it becomes an unquoted array; for example, ids 3 and 7 give "[3,7]".
            var idsToSelect = "null";
            if (options.IdsToSelect != null && options.IdsToSelect.Any())
                idsToSelect = $"[{string.Join(",", options.IdsToSelect.Select(p =>p.ToString()).ToArray())}]";

            // Most settings are emitted as quoted strings, including booleans such as 'true' or
            // 'false' and the columns text. availableValues is JSON and
            // numberOfSelectedItemsToShow is a bare number. Both read URLs are resolved with
            // Url.Action from the configured actions and controller.
            script.InnerHtml += $@"$(function(){{$('#{name}').multiselectCheckbox({{" +
                $"elementId:'{name}'," +
                $"mainContainerId: '#{mainContainerId}'," +
                $"idFieldName: '{options.IdFieldName}'," +
                $"availableValues:{(options.AvailableValues == null ? "null" : JsonConvert.SerializeObject(options.AvailableValues))}," +
                $"forceLocalPaging: '{forceLocalPaging.ToString().ToLower()}'," +
                $"readUrl: '{Url.Action(options.ReadAction, options.ReadController, options.ReadParameters)}'," +
                $"readDataParametersHandler: '{(options.ReadDataParametersHandler == null ? "" : options.ReadDataParametersHandler)}'," +
                $"numberOfSelectedItemsToShow: {options.NumberOfSelectedItemsToShow.ToString()}," +
                $"onClose: '{options.OnClose}'," +
                $"selectSingleRow: '{options.SelectSingleRow.ToString().ToLower()}'," +
                $"closeOnSingleSelect: '{options.CloseOnSingleSelect.ToString().ToLower()}'," +
                $"readIdsUrl: '{Url.Action(options.ReadSelectedIdsAction, options.ReadController, options.ReadSelectedIdsParameters)}'," +
                $"columns: '{(string.IsNullOrWhiteSpace(columnsJS) ? "{}" : columnsJS)}'," +
                $"idsToSelect: {idsToSelect}," +
                $"btnTextNoSelectedItem:'{options.ButtonTextNoSelectedItem}'," +
                $"btnTextNoSelectedItems:'{options.ButtonTextNoSelectedItems}'" +
            $"}});}});";

            return MvcHtmlString.Create(containerHtml + script.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// Renders only the edit areas. Unlike DateFilter, it has no type selector and no init
        /// script.
        /// </summary>
        public MvcHtmlString WeekFilter(string name,
            string text,
            DateFilterViewModel options,
            string layoutId)
        {

            var div = new TagBuilder("div");
            div.GenerateId(name);
            div.MergeAttribute("data-can-be-destroyed-object", "quabelorDateFilter");
            div.AddCssClass("widget-week-filter row");
            div.MergeAttribute("style", "margin: 0");

            var types = GetDateFilterTypesList(options, false, true);

            var typeEditors = new TagBuilder("div");

            var baseTypeEditorClass = "edit-area-container col-xs-12 text-align-left col-md-12 no-side-padding";

            typeEditors.AddCssClass(baseTypeEditorClass);

            foreach (var type in types)
            {
                // Each type's Value must be a numeric string, or Int32.Parse throws. Only types
                // below 20 get an edit area. A date with year 1900 or earlier counts as unset and
                // is replaced by DateTime.Now; for example, default(DateTime), year 1, renders
                // with today's date.
                if (Int32.Parse(type.Value) < 20)
                    typeEditors.InnerHtml += GetEditAreaByFilterType((DateFilterTypes)Int32.Parse(type.Value), name, options.Value.Year <= 1900 ? DateTime.Now : options.Value, options);
            }

            div.InnerHtml += typeEditors.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// When apenasUmDia is true, the type selector stays in the markup but is hidden, and the
        /// edit areas take the full row width.
        /// </summary>
        public MvcHtmlString DateFilter(string name,
            string text,
            DateFilterViewModel options,
            string layoutId,
            bool apenasUmDia = false)
        {

            var div = new TagBuilder("div");
            div.GenerateId(name);
            div.MergeAttribute("data-can-be-destroyed-object", "quabelorDateFilter");
            div.AddCssClass("widget-date-filter row");

            var types = GetDateFilterTypesList(options, apenasUmDia, false);

            var selector = new TagBuilder("div");
            selector.AddCssClass("filter-type-container col-xs-12 col-md-4 text-align-left");
            selector.MergeAttribute("style", "padding-left: 0;");

            if (apenasUmDia)
            {
                selector.MergeAttribute("hidden", "true");
            }

            // Id of the type dropdown, derived from name.
            var filterTypeId = name + "_filter-type";

            selector.InnerHtml += "<div class='form-group'>";

            selector.InnerHtml += "<div class='editor-label'>" + Helper.Label(filterTypeId, Resources.QuabeLorPages.Tipo)?.ToString() + "</div>";

            // The dropdown is bound to the same types list that drives the edit areas, using its
            // Value and Text properties. A change handler is attached only when OnChange is set.
            selector.InnerHtml += "<div class='editor-field'>" +
                Helper.Kendo().DropDownList()
                .Name(filterTypeId)
                .DataValueField("Value")
                .DataTextField("Text")
                .BindTo(types)
                .Events(p =>
                {
                    if (!string.IsNullOrEmpty(options.OnChange))
                        p.Change(options.OnChange);
                })
                .HtmlAttributes(new { @class = "filter-type-dropdown", style = "width: 100%" })
                .ToHtmlString() + "</div>";

            selector.InnerHtml += "</div>";

            div.InnerHtml += selector.ToString(TagRenderMode.Normal);

            var typeEditors = new TagBuilder("div");

            // With apenasUmDia false, the col-md-8 edit area sits beside the col-md-4 selector to
            // fill a 12-column row. With apenasUmDia true it uses col-md-12.
            var baseTypeEditorClass = string.Format("edit-area-container col-xs-12 {0} text-align-left", apenasUmDia ? "col-md-12" : "col-md-8");

            typeEditors.AddCssClass(baseTypeEditorClass);

            foreach (var type in types)
            {
                // Same rule as in WeekFilter: numeric Values below 20 get edit areas, and an unset
                // date falls back to now.
                if (Int32.Parse(type.Value) < 20)
                    typeEditors.InnerHtml += GetEditAreaByFilterType((DateFilterTypes)Int32.Parse(type.Value), name, options.Value.Year <= 1900 ? DateTime.Now : options.Value, options);
            }

            div.InnerHtml += typeEditors.ToString(TagRenderMode.Normal);

            // Adiciona o script em que é executado depois
            var script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");
            // Stores the widget under 'quabelorDateFilter', the same key written to
            // data-can-be-destroyed-object, and initialises it after DOM ready.
            script.InnerHtml += $@"$(function(){{$('#{name}').data('quabelorDateFilter', quabelor.widget.dateFilter());$('#{name}').data('quabelorDateFilter').init({{mainContainerId: '#{name}',}});}});";
            div.InnerHtml += script.ToString(TagRenderMode.Normal);

            var result = MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));

            return result;
        }
    }
}
