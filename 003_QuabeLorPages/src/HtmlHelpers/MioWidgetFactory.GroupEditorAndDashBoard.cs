/*
 * Renders server-side HTML for several jQuery/Kendo client widgets: a two-grid group editor, a
 * registration script for SPA views, a tab page partial, an AJAX form wrapper and a gridster
 * dashboard. Each builder nests TagBuilder containers and appends Kendo widget output as strings.
 * It then appends a script that runs when the DOM is ready, creates a quabelor.widget object,
 * stores it with jQuery data on the element whose id is name, and calls its init with options.
 * Server and client connect only through ids built from name, jQuery data keys and global
 * JavaScript function names. Scripts select '#' + name as given, so name should already be a valid
 * id that GenerateId leaves unchanged.
 */
using SIGE.Business.Exceptions;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core.Extensions;
using QuabeLor.Pages.Localizations;
using QuabeLor.Pages.Resources;
using QuabeLor.Pages.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.UI;
using ButtonBuilder = Kendo.Mvc.UI.Fluent.ButtonBuilder;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory 
    {
        public MvcHtmlString GroupEditor<T>(string name, GroupEditorViewModel<T> options) where T : class
        {
            // Both values are required by the init script at the end of this method:
            // ColumnsToFilterInfo is enumerated with Select and FilterDropDownModelLabel is
            // written into it. Checking them first stops the method before any markup is built.
            CInvalideArgumentException.CheckNull(options.ColumnsToFilterInfo, "GroupEditor options.ColumnsToFilterInfo");
            CInvalideArgumentException.CheckNull(options.FilterDropDownModelLabel, "GroupEditor options.FilterDropDownModelLabel");

            // The outer div is the element the client widget attaches to. Three columns go inside
            // it: source grid (md-5), exchange buttons (md-2) and destination grid (md-5), which
            // adds up to the full 12-column Bootstrap row.
            TagBuilder mainContainer = new TagBuilder("div");
            mainContainer.GenerateId(name);
            mainContainer.MergeAttribute("data-can-be-destroyed-object", "quabelorGroupEditor");
            mainContainer.AddCssClass("widget-group-editor-container container");

            TagBuilder srcGridContainer = new TagBuilder("div");
            srcGridContainer.AddCssClass("src-grid-container col-xs-12 col-md-5");
            // Both grids use the same options.Columns, so a row moved between them shows the same
            // fields. Only this grid has a Read action.
            var srcGrid = Helper.Kendo().Grid<T>()
                .Name(name + "_src_grid")
                .Columns(options.Columns)
                .Scrollable(scroll => scroll.Enabled(true))
                .Selectable(select =>
                {
                    // Multiple selection lets the ">" and "<" buttons move several rows at once.
                    select.Mode(GridSelectionMode.Multiple);
                })
                .Sortable()
                .Pageable(page => page.Input(false).PreviousNext(false).Info(true).Numeric(false)
                        .HtmlAttributes(new { style = "display: none" })
                        .PageSizes(false))
                .HtmlAttributes(new { style = $"border:none" })
                .Events(events => events
                        .DataBound("quabelorGroupEditor.sourceGrid_dataBoundHandle")
                        .Change("quabelorGroupEditor.sourceGrid_changeHandle")
                )
                .DataSource(c => c
                    .Ajax()
                    .Read(read => read.Action(options.SourceReadAction, options.ReadController))
                    .ServerOperation(false) //client side operations
                );

            // The filter toolbar's button calls name + "_src_grid_search", with every '-' in name
            // replaced by '_', which is not defined in this method. The page or client script has
            // to supply a function with that exact name.
            if (options.RenderFilter)
            {
                srcGrid.ToolBar(toolbar =>
                {
                    // The select uses Value1/Value2 as its value and text fields and gets its
                    // items through a data-bind source named options. Something on the client has
                    // to bind a view model with that property.
                    toolbar.Template(@"<input type='text' class='k-textbox k-space-right' placeholder='"+ LocalizationWrapper.EnterText +"' />" +
                        @"<select class='k-dropdown k-space-right src_grid_toolbar_options' data-value-field='Value1' data-text-field='Value2' data-bind='source: options'></select>" +
                        @"<input type='button' class='k-button k-space-right' value='" + LocalizationWrapper.Filter + "' onclick=\"" + name.Replace("-", "_") + @"_src_grid_search();"">");
                })
                .HtmlAttributes(new { style = "padding:0" });
            }

            // Concatenating srcGrid calls the Kendo builder's ToString, which renders the grid
            // markup and its initialization script into this string.
            srcGridContainer.InnerHtml += "<div class='grid-title'><h3 class='form-section'>" + options.SourceTitle + "</h3> </div>" +
                "<div class='grid-content'>" + srcGrid + "</div>";
            // TagRenderMode.Normal writes the opening tag, the accumulated InnerHtml and the
            // closing tag, so each container has to be finished before it is appended.
            mainContainer.InnerHtml += srcGridContainer.ToString(TagRenderMode.Normal);

            TagBuilder exchangeGridContainer = new TagBuilder("div");
            exchangeGridContainer.AddCssClass("exchange-buttons-container col-xs-12 col-md-2");

            TagBuilder exchangeButtonsList = new TagBuilder("ul");

            // None of the four exchange buttons gets a click handler here. Any behavior they have
            // must come from client script that finds them by their name-based ids or their
            // put-/get- classes.
            var putAllBtn = Helper.Kendo().Button()
                .Name(name + "_put_all_btn")
                .Content(">>")
                .HtmlAttributes(new { @class = "put-all-btn center-horizontal" });
            
            var putSelectedBtn = Helper.Kendo().Button()
                .Name(name + "_put_selected_btn")
                .Content(">")
                .HtmlAttributes(new { @class = "put-selected-btn center-horizontal" });

            var getSelectedBtn = Helper.Kendo().Button()
                .Name(name + "_get_selected_btn")
                .Content("<")
                .HtmlAttributes(new { @class = "get-selected-btn center-horizontal" });


            var getAllBtn = Helper.Kendo().Button()
                .Name(name + "_get_all_btn")
                .Content("<<")
                .HtmlAttributes(new { @class = "get-all-btn center-horizontal" });

            // The list order puts "move all right" at the top and "move all left" at the bottom:
            // >>, >, <, <<.
            exchangeButtonsList.InnerHtml += "<li>" + putAllBtn + "</li>";
            exchangeButtonsList.InnerHtml += "<li>" + putSelectedBtn + "</li>";
            exchangeButtonsList.InnerHtml += "<li>" + getSelectedBtn + "</li>";
            exchangeButtonsList.InnerHtml += "<li>" + getAllBtn + "</li>";

            exchangeGridContainer.InnerHtml += exchangeButtonsList.ToString(TagRenderMode.Normal);
            mainContainer.InnerHtml += exchangeGridContainer.ToString(TagRenderMode.Normal);

            TagBuilder destGridContainer = new TagBuilder("div");
            destGridContainer.AddCssClass("dst-grid-container col-xs-12 col-md-5");
            // The destination grid has no Read action, so it renders empty. Its rows can only come
            // from the client side, for example the exchange buttons.
            var destGrid = Helper.Kendo().Grid<T>()
                .Name(name + "_dst_grid")
                .Columns(options.Columns)
                .Sortable(sortable =>
                {
                    // Multi-column sort with unsort enabled lets the user sort by several columns
                    // and then go back to the unsorted row order.
                    sortable.AllowUnsort(true);
                    sortable.Mode(GridSortMode.MultipleColumn);
                })
                .Scrollable(scroll => scroll.Enabled(true))
                .Selectable(select =>
                {
                    select.Mode(GridSelectionMode.Multiple);
                })
                .Pageable(page => page.Input(false).PreviousNext(false).Info(true).Numeric(false)
                        .HtmlAttributes(new { style = "display: none" })
                        .PageSizes(false))
                .HtmlAttributes(new { @class = "group-editor-destination", style = $"border:none" })
                .DataSource(c => c
                    .Ajax()
                    .ServerOperation(false) //client side operations
                )
                .Events(events => events
                        .DataBound("quabelorGroupEditor.destinationGrid_dataBoundHandle")
                        .Change("quabelorGroupEditor.destinationGrid_changeHandle")
                );

            destGrid.ToolBar(toolbar =>
            {
                // The Up and Down buttons call name_upClick and name_downClick, which the script
                // block below defines. Hyphens in name become underscores because a JavaScript
                // function name cannot contain '-'. The jQuery selectors keep the raw name.
                toolbar.Template(@"<div class='upDownGroupEditor'><input type='button' class='k-button k-neutral k-up-button' onclick=""" + name.Replace("-", "_") + @"_upClick();""
                                                    value='" + LocalizationWrapper.Up + @"' )></input>
                                                    <input type='button' class='k-button k-neutral k-down-button' onclick=""" + name.Replace("-", "_") + @"_downClick();""
                                                    value='" + LocalizationWrapper.Down + @"' )></input></div>");
            });

            // Each function looks up the selected row's position and reorders the data source.
            // Example: selected row at index 2, Up removes it, inserts it at index 1, refreshes,
            // and reselects row 1. Up stops at index 0 and Down stops at the last index. Both
            // functions then call updateExchangeButtons on the widget stored under
            // 'quabelorGroupEditor', so that key must match the one set in the init script.
            destGridContainer.InnerHtml += "<script>\r\n" +
                                                "function " + name.Replace("-", "_") + @"_upClick(e){
                                                        grid = $('#" + name + @"_dst_grid').data('kendoGrid');
                                                        var index = grid.items().index(grid.select());
                                                        if(index>0){
                                                            var item = grid.dataItem(grid.select());
                                                            grid.dataSource.remove(item);
                                                            grid.dataSource.insert(index-1,item);
                                                            grid.refresh();

                                                            grid.select(grid.items().eq(index-1));
                                                            $('#" + name + @"').data('quabelorGroupEditor').updateExchangeButtons();
                                                            console.log('up');
                                                        }
                                                    }
                                                function " + name.Replace("-", "_") + @"_downClick(e){
                                                        grid = $('#" + name + @"_dst_grid').data('kendoGrid');
                                                        var index = grid.items().index(grid.select());
                                                        if(index<grid.dataSource.data().length-1){
                                                            var item = grid.dataItem(grid.select());
                                                            grid.dataSource.remove(item);
                                                            grid.dataSource.insert(index+1,item);
                                                            grid.refresh();

                                                            grid.select(grid.items().eq(index+1));
                                                            $('#" + name + @"').data('quabelorGroupEditor').updateExchangeButtons();
                                                            console.log('down');
                                                        }
                                                    }
                                            </script>
                                        <div class='grid-title'><h3 class='form-section'>" + options.DestinationTitle + "</h3> </div>" +
                "<div class='grid-content'>" + destGrid + "</div>";
            // The destination column is appended last, which keeps the Up/Down functions in the
            // page before the init script runs.
            mainContainer.InnerHtml += destGridContainer.ToString(TagRenderMode.Normal);

            TagBuilder groupEditorWidgetScript = new TagBuilder("script");
            groupEditorWidgetScript.MergeAttribute("type", "text/javascript");
            // The data key 'quabelorGroupEditor' matches the data-can-be-destroyed-object
            // attribute set on the container. Filter columns are serialized as value/text pairs;
            // for example, a pair with Value1 "Code" and Value2 "Code label" becomes
            // [{"value":"Code","text":"Code label"}].
            groupEditorWidgetScript.InnerHtml += "$(function(){" +
                "$('#" + name + "').data('quabelorGroupEditor', quabelor.widget.groupEditor());" +
                "$('#" + name + "').data('quabelorGroupEditor').init({" +
                "mainContainerId: '#" + name + "'," +
                "parentViewModelPropertyName:'" + options.ParentViewModelPropertyName + "'," +
                "modelIdLabel:'" + options.ModelIdLabel + "'," +
                "filterDropDownModelLabel:'" + options.FilterDropDownModelLabel + "'," +
                "columnsToFilterInfo:" + JsonConvert.SerializeObject(options.ColumnsToFilterInfo.Select(p => new { value = p.Value1, text = p.Value2 }).ToList()) +
                "," +
                "});" +
                "});";
            mainContainer.InnerHtml += groupEditorWidgetScript.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(mainContainer.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// Returns a script that registers one SPA view in the global spaViewsInfoArray, creating
        /// the array on first use. The callbacks are inserted as raw JavaScript expressions, such
        /// as function names, not as quoted strings.
        /// </summary>
        public MvcHtmlString SPAViewInit(string templateId, string firstTimeViewShownCallback, 
            string alreadyViewShownCallback = "", string viewShownCallback = "", bool renderScriptTag = false)
        {
            // firstTimeViewShownCallback has no fallback. An empty value leaves nothing after the
            // colon, which is a JavaScript syntax error. Empty optional callbacks become null, and
            // viewWasAlreadyShown starts false for each registered view.
            var js = @"
                    $(document).ready(function () {
                        var spaViewInfo = {
                            templateId:'" + templateId + @"',
                            firstTimeViewShownCallback: " + firstTimeViewShownCallback + @",
                            alreadyViewShownCallback: " + (alreadyViewShownCallback == "" ? "null" : alreadyViewShownCallback) + @",
                            viewShownCallback: " + (viewShownCallback == "" ? "null" : viewShownCallback) + @",
                            viewWasAlreadyShown: false
                        };
                        if (typeof spaViewsInfoArray == 'undefined') {
                            spaViewsInfoArray = [];
                        }
                        spaViewsInfoArray.push(spaViewInfo);
                    });
                ";
            // With renderScriptTag false, the bare JavaScript is returned so the caller can place
            // it inside a script block of its own.
            if (renderScriptTag)
            {
                TagBuilder buildInjectFunction = new TagBuilder("script");
                buildInjectFunction.MergeAttribute("type", "text/javascript");
                buildInjectFunction.InnerHtml += js;

                return MvcHtmlString.Create(buildInjectFunction.ToString(TagRenderMode.Normal));
            }
            else
            {
                return MvcHtmlString.Create(js);
            }
        }

        /// <summary>
        /// Renders the "_TabPage" partial with config as its model.
        /// </summary>
        public MvcHtmlString TabSriptPage(TabPageConfig config)
        {
            return Helper.Partial("_TabPage", config);
        }


        /// <summary>
        /// Builds a form that posts over AJAX, with the anti-forgery token, a cancel button and a
        /// save button. The client widget stored under quabelorSpaAjaxFormWrapper handles the
        /// submit.
        /// </summary>
        public MvcHtmlString SPAAjaxFormWrapper(string name, SPAAjaxFormWrapperViewModel options)
        {
            // POST with InsertionMode.Replace. These options reach the form as attributes through
            // GetDictionaryFromAjaxOptions below.
            AjaxOptions ajaxOptions = new AjaxOptions
            {
                HttpMethod = "POST",
                InsertionMode = InsertionMode.Replace
            };

            // The form element itself carries the id, so the client widget's formId selector
            // points at the form being submitted.
            TagBuilder mainContainer = new TagBuilder("form");
            mainContainer.GenerateId(name);
            mainContainer.MergeAttribute("data-can-be-destroyed-object", "quabelorSpaAjaxFormWrapper");
            mainContainer.AddCssClass("widget-spa-ajax-form-wrapper");
            mainContainer.MergeAttributes(GetDictionaryFromAjaxOptions(ajaxOptions));
            mainContainer.MergeAttribute("action", Url.Action(options.SubmitActionName, options.SubmitControllerName));

            // The anti-forgery token goes inside the form, so it is posted with the fields and the
            // action can validate it.
            mainContainer.InnerHtml += Helper.AntiForgeryToken().ToString();

            TagBuilder formContentContainer = new TagBuilder("div");
            formContentContainer.AddCssClass("form-content");

            TagBuilder formContentInnerContainer = new TagBuilder("div");
            formContentInnerContainer.AddCssClass("form-content-inner");


            // FormContent is appended as raw HTML, so the caller supplies ready-rendered markup.
            formContentInnerContainer.InnerHtml += options.FormContent;

            formContentContainer.InnerHtml += formContentInnerContainer.ToString(TagRenderMode.Normal);
            mainContainer.InnerHtml += formContentContainer.ToString(TagRenderMode.Normal);

            TagBuilder formButtons = new TagBuilder("div");
            formButtons.AddCssClass("form-main-buttons");
            
            // The cancel control is type='button', so it never submits the form and has no handler
            // here.
            formButtons.InnerHtml += "<input type='button' class='k-button k-cancel-button' value='" + QuabeLorPages.Cancel + "'>";

            // Tag("input") with type submit makes this the control that posts the form.
            // Enable(options.SaveButtonEnabled) decides whether it renders enabled.
            formButtons.InnerHtml += Helper.Kendo().Button().Name(name + "_save-btn").HtmlAttributes(new
            {
                type = "submit",
                value = options.SaveButtonText,
                @class = "k-save-button"
            }).Enable(options.SaveButtonEnabled).Tag("input");
            mainContainer.InnerHtml += formButtons.ToString(TagRenderMode.Normal);

            TagBuilder validationSummary = new TagBuilder("div");
            validationSummary.AddCssClass("form-validation-summary");
            // The validation summary lists model-state errors of the current request, so errors
            // from a re-rendered post appear under the buttons.
            validationSummary.InnerHtml += Helper.ValidationSummary();
            mainContainer.InnerHtml += validationSummary.ToString(TagRenderMode.Normal);

            TagBuilder groupEditorWidgetScript = new TagBuilder("script");
            groupEditorWidgetScript.MergeAttribute("type", "text/javascript");
            // spaRouterObject is inserted unquoted as a JavaScript expression.
            // cancelButtonCallback is quoted, so the client receives its name as a string, not a
            // function.
            groupEditorWidgetScript.InnerHtml += "$(function(){" +
                "$('#" + name + "').data('quabelorSpaAjaxFormWrapper', quabelor.widget.spaAjaxFormWrapper());" +
                "$('#" + name + "').data('quabelorSpaAjaxFormWrapper').init({" +
                "formId: '#" + name + "'," +
                "modelIdName: '" + options.ModelIdName + "'," +
                "spaRouterObject: " + options.SpaRouterObject + "," +
                "cancelButtonCallback: '" + options.CancelButtonCallback + "'," +
                "});" +
                "});";
            mainContainer.InnerHtml += groupEditorWidgetScript.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(mainContainer.ToString(TagRenderMode.Normal));
        }

        public MvcHtmlString DashBoard(string name, DashBoardViewModel options)
        {
            // Save action and controller are required only for an editable dashboard. A read-only
            // dashboard may omit them.
            if (options.IsEditable) {
                if (String.IsNullOrEmpty(options.SaveActionName))
                    throw new CInvalideArgumentException("DashBoard", "SaveActionName not configured");
                if (String.IsNullOrEmpty(options.SaveControllerName))
                    throw new CInvalideArgumentException("DashBoard", "SaveControllerName not configured");
            }
            if (String.IsNullOrEmpty(options.GetSavedStateActionName))
                throw new CInvalideArgumentException("DashBoard", "GetSavedStateActionName not configured");
            if (String.IsNullOrEmpty(options.GetSavedStateControllerName))
                throw new CInvalideArgumentException("DashBoard", "GetSavedStateControllerName not configured");
            // A profile id of 0 counts as not configured. Any other value, including negative
            // ones, passes.
            if (options.DashBoardProfileIdToEdit == 0)
                throw new CInvalideArgumentException("DashBoard", "DashBoardProfileIdToEdit not configured");

            TagBuilder mainContainer = new TagBuilder("div");
            mainContainer.GenerateId(name);
            // The caller's HtmlAttributes are merged before AddCssClass, which then adds the
            // widget classes to any class already given.
            mainContainer.MergeAttributes(AnonymousObjectToHtmlAttributes(options.HtmlAttributes));
            mainContainer.AddCssClass("widget-dashboard container-fluid " + (options.Height100 ? "height100" : ""));

            // This header holds the edit-mode title (TituloModoEdicao) and a close icon titled
            // Sair_edicao.
            TagBuilder editModeMenu = new TagBuilder("div");
            editModeMenu.AddCssClass("row block-header k-header");

            TagBuilder titleLabel = new TagBuilder("div");
            titleLabel.AddCssClass("left-side-inner-container col-xs-10");
            TagBuilder titleLabelIcon = new TagBuilder("div");
            titleLabelIcon.AddCssClass("k-icon dashboard-edit-mode-title-icon");
            titleLabel.InnerHtml += titleLabelIcon.ToString(TagRenderMode.Normal);
            TagBuilder titleLabelSpan = new TagBuilder("span");
            titleLabelSpan.AddCssClass("title");
            // SetInnerText HTML-encodes the title, unlike the option strings concatenated
            // elsewhere in this class.
            titleLabelSpan.SetInnerText(options.TituloModoEdicao);
            titleLabel.InnerHtml += titleLabelSpan.ToString(TagRenderMode.Normal);
            editModeMenu.InnerHtml += titleLabel.ToString(TagRenderMode.Normal);

            TagBuilder rightSideMenu = new TagBuilder("div");
            rightSideMenu.AddCssClass("right-side-inner-container col-xs-2");
            TagBuilder cancelBtn = new TagBuilder("div");
            cancelBtn.AddCssClass("k-icon k-i-close");
            cancelBtn.MergeAttribute("title", QuabeLorPages.Sair_edicao);
            rightSideMenu.InnerHtml += cancelBtn.ToString(TagRenderMode.Normal);
            editModeMenu.InnerHtml += rightSideMenu.ToString(TagRenderMode.Normal);

            mainContainer.InnerHtml += editModeMenu.ToString(TagRenderMode.Normal);

            TagBuilder contentContainer = new TagBuilder("div");
            contentContainer.AddCssClass("row dashboard-content");

            TagBuilder widgetsAreaContainer = new TagBuilder("div");
            widgetsAreaContainer.AddCssClass("widgets-area-container height100");

            // The icon for entering edit mode is rendered only when IsEditable is true.
            if (options.IsEditable)
            {
                TagBuilder clickToActivateEditModeContainer = new TagBuilder("div");
                clickToActivateEditModeContainer.AddCssClass("dashboard-go-to-edit-mode-icon k-icon");
                widgetsAreaContainer.InnerHtml += clickToActivateEditModeContainer.ToString(TagRenderMode.Normal);
            }

            TagBuilder gridContainer = new TagBuilder("div");
            gridContainer.AddCssClass("gridster-list-container gridster");
            TagBuilder list = new TagBuilder("ul");
            list.AddCssClass("gridster-list");

            // A null Items list renders an empty gridster list instead of failing. Each item is
            // added by AddDashboardList.
            if (options.Items != null)
            {
                foreach (DashBoardItem item in options.Items)
                {
                    AddDashboardList(list, item);
                }
            }

            gridContainer.InnerHtml += list.ToString(TagRenderMode.Normal);
            widgetsAreaContainer.InnerHtml += gridContainer.ToString(TagRenderMode.Normal);
            contentContainer.InnerHtml += widgetsAreaContainer.ToString(TagRenderMode.Normal);

            TagBuilder rightEditMenu = new TagBuilder("div");
            rightEditMenu.AddCssClass("edit-menu-container col-xs-2 height100");
            // panelbarName is used both as the Kendo PanelBar name and as widgetsDisponiveisId in
            // the init script, so the client widget finds the panel bar by this id.
            string panelbarName = name + "_panelbar";
            PanelBarBuilder panelBarBuilder = Helper.Kendo().PanelBar()
                .Name(panelbarName)
                .Items(panelbar => {
                    // The panel bar lists the same options.Items as the gridster list, one entry
                    // per item.
                    AddDashBoardWidgetsDisponiveisItems(options, panelbar);
                    
                });

            rightEditMenu.InnerHtml += "<div class='panelbar-container'>" + panelBarBuilder + "</div>";

            TagBuilder menuToolsContainer = new TagBuilder("div");
            menuToolsContainer.AddCssClass("tools-container");

            if (options.ShowRestoreButton)
            {
                // The restore button is added only when ShowRestoreButton is true. Like cancel and
                // save, its click handler calls into the widget stored under 'quabelorDashBoard'
                // on the element with id name.
                ButtonBuilder restoreToOriginalButton = Helper.Kendo().Button().Name("dashboard-restore-button")
                    .Content(QuabeLorPages.Restaurar)
                    .HtmlAttributes(new { @class = "k-restore-button" })
                    .Events(evt => evt.Click(p => @"function(evt){$('#" + name + "').data('quabelorDashBoard').restoreEditMode();}"));
                menuToolsContainer.InnerHtml += restoreToOriginalButton.ToString();
            }

            // Cancel and save are always rendered. Their handlers call cancelEditMode and
            // saveEditMode on the client widget.
            ButtonBuilder cancelButton = Helper.Kendo().Button().Name("dashboard-cancel-button")
                .Content(QuabeLorPages.Cancel)
                .HtmlAttributes(new { @class = "k-cancel-button" })
                .Events(evt => evt.Click(p => @"function(evt){$('#" + name + "').data('quabelorDashBoard').cancelEditMode();}"));
            menuToolsContainer.InnerHtml += cancelButton.ToString();

            ButtonBuilder saveButton = Helper.Kendo().Button().Name("dashboard-save-button")
                .Content(QuabeLorPages.Guardar)
                .HtmlAttributes(new { @class = "k-save-button" })
                .Events(evt => evt.Click(p => @"function(evt){$('#" + name + "').data('quabelorDashBoard').saveEditMode();}"));
            menuToolsContainer.InnerHtml += saveButton.ToString();
            rightEditMenu.InnerHtml += menuToolsContainer.ToString(TagRenderMode.Normal);
            contentContainer.InnerHtml += rightEditMenu.ToString(TagRenderMode.Normal);

            mainContainer.InnerHtml += contentContainer.ToString(TagRenderMode.Normal);

            TagBuilder dashBoardWidgetScript = new TagBuilder("script");
            dashBoardWidgetScript.MergeAttribute("type", "text/javascript");
            // WidgetBaseDimensions and WidgetMargins are inserted by ToString without quotes, so
            // their ToString must yield a valid JavaScript value. The save and saved-state URLs
            // are resolved on the server with Url.Action.
            dashBoardWidgetScript.InnerHtml += "$(function(){" +
                "$('#" + name + "').data('quabelorDashBoard', quabelor.widget.dashboard());" +
                "$('#" + name + "').data('quabelorDashBoard').init({" +
                "mainContainerId: '#" + name + "'," +
                "widgetsDisponiveisId: '#" + panelbarName + "'," +
                "widgetBaseDimensions: " + options.WidgetBaseDimensions.ToString() + "," +
                "widgetMargins: " + options.WidgetMargins.ToString() + "," +
                "saveUrl: '" + Url.Action(options.SaveActionName, options.SaveControllerName) + "'," +
                "dashBoardProfileIdToEdit: " + options.DashBoardProfileIdToEdit.ToString() + "," +
                "getSavedStateUrl: '" + Url.Action(options.GetSavedStateActionName, options.GetSavedStateControllerName) + "'," +
                "startsInEditMode: " + options.StartsInEditMode.ToString().ToLowerCaseFirstLetter() + "," +
                "isEditable: " + options.IsEditable.ToString().ToLowerCaseFirstLetter() + "," +
                "});" +
                "});";

            mainContainer.InnerHtml += dashBoardWidgetScript.ToString(TagRenderMode.Normal);

            var html = MvcHtmlString.Create(mainContainer.ToString(TagRenderMode.Normal));
            return html;
        }

        /// <summary>
        /// Adds one panel bar entry per dashboard item, with the item's Name as text and attributes
        /// from GetDashBoardItemsHTMLAttrs. A null Items list leaves the panel bar empty.
        /// </summary>
        private static void AddDashBoardWidgetsDisponiveisItems(DashBoardViewModel options, PanelBarItemFactory panelbar)
        {
            if (options.Items != null)
            {
                foreach (DashBoardItem item in options.Items)
                {
                    IDictionary<string, object> itemHtmlAttributes = GetDashBoardItemsHTMLAttrs(item);
                    panelbar.Add().Text(item.Name).HtmlAttributes(itemHtmlAttributes);
                }
            }
        }

    }
}
