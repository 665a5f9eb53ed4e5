/*
 * Renders item-viewer pages and AJAX forms as HTML strings for MVC views, using the factory's
 * Helper, Url and Model. ItemViewerContainer either hands popup requests to AjaxFormWindowWrapper,
 * or builds a page container that wraps the form from AjaxFormItemViewerWrapper (or plain content
 * for display-only items), with a right-side context menu. Before that menu is rendered, it adds
 * entries for the reports registered for the current controller and action. It also edits
 * options.ContextMenuItems and options.Content in place. Each rendered block ends with a jQuery
 * ready script that starts the matching client-side widget, using the same element ids the markup
 * was built with.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Pages.ViewModels;
using SIGE.Business.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security.AntiXss;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory
    {
        /// <summary>
        /// Builds the full item-viewer markup: a div with id name that holds a block container,
        /// followed by an init script. The form inside posts to the update action and replaces the
        /// element identified by layoutId. The report menu entries receive the record id read from
        /// Model, so reports can target the record being shown.
        /// </summary>
        public MvcHtmlString ItemViewerContainer(
            string name,
            ItemViewerContainerViewModel options,
            string layoutId,
            bool showValidationSummary = true)
        {
            //Modal
            if (options != null && options.ShowAsPopup)
            {
                // Popup path returns at once, so the report menu, id lookup and ModelIdName check
                // below never run for popups. Save and Cancel are hidden together when either one
                // is off: ShowCancelButton false with ShowSaveButton true still hides both.
                return AjaxFormWindowWrapper(
                    name,
                    options.UpdateActionName,
                    options.UpdateControllerName,
                    options.Content,
                    null,
                    options.SaveButtonText,
                    options.SaveButtonEnabled,
                    options.OnSave,
                    options.ExtraFormButtons,
                    !options.ShowCancelButton || !options.ShowSaveButton,
                    options.Title,
                    options.ExitOnSave,
                    options.IsDisabled,
                    options.ContextMenuItems);
            }

            // id stays 0 when the model is not a database model, ModelIdName is empty, Model is
            // null, or Model is a string. That 0 is what every report entry then receives.
            var id = 0L;
            //Esperando que a action nos retorno o ID do modelo
            if (options.IsModelDataBase
                && !String.IsNullOrEmpty(options.ModelIdName)
                && this.Model != null)
            {
                if (this.Model.GetType() == typeof(Int64))
                    id = ((Int64)this.Model);
                else if (this.Model.GetType() == typeof(System.Nullable<Int64>))
                    id = ((System.Nullable<Int64>)this.Model).GetValueOrDefault();
                // a propriedade ID será uma string quando criarmos os pedidos, migrarmos para esse modelo.
                else if (this.Model.GetType() == typeof(String)) { }
                else
                {
                    // Any other model has the property named by ModelIdName read through
                    // ReflectionCache and converted to long, so an int 42 becomes 42L.
                    // Convert.ChangeType throws when the value is null or cannot be converted to
                    // long.
                    object _id = ReflectionCache.Get(this.Model).Get(this.Model, options.ModelIdName);
                    id = (long)Convert.ChangeType(_id, typeof(long));
                }
            }

            //Relatórios no context menu
            var reportslocation = ((ControllerContext)Helper.ViewContext).RouteData.Values["controller"].ToString() + "/" + ((ControllerContext)Helper.ViewContext).RouteData.Values["action"].ToString();
            // Reports are looked up by a "controller/action" key taken from route data, such as
            // "Orders/Edit". When the GetReportsByLocation delegate is not set, the list is empty
            // and no report menu is added.
            List<QuabeLor.Core.Interfaces.IReport> reports = CommonServices.GetReportsByLocation != null ? CommonServices.GetReportsByLocation(reportslocation) : new List<QuabeLor.Core.Interfaces.IReport>();

            // The Reports entry is added only when at least one report exists, so pages without
            // reports keep their menu unchanged.
            if (reports.Count > 0)
            {
                // A builder is created when the caller gave none, so reports can still be attached
                // to the context menu.
                if (options.ContextMenuItems == null)
                    options.ContextMenuItems = new DynamicForms.MenuItemBuilder();

                // Group names are read once and used both to sort the groups and to label them.
                var gruposRelatorios = CommonServices.GetNameReports();

                // Reports are grouped by refReportGroup and the groups sorted by display name. A
                // group whose id has no matching name sorts, and is later labelled, as "Grupo
                // Desconhecido".
                var gruposDistintos = reports
                    .GroupBy(r => r.refReportGroup)
                    .OrderBy(g => ((NamedItem<long>)gruposRelatorios.FirstOrDefault(ng => ((NamedItem<long>)ng).ID == g.Key))?.Name ?? "Grupo Desconhecido")
                    .ToList();

                // With four or more groups, the Reports submenu gets a scroll area capped at 300px
                // high. With three or fewer it has no style attributes.
                var style = gruposDistintos.Count() <= 3
                    ? null
                    : new Dictionary<String, object> { { "style", "max-height: 300px; overflow-y: auto;" } };


                // AddAtTop places the Reports entry before any caller-supplied menu items. It and
                // the group headers use the "SemSeguranca" security key.
                var first = options.ContextMenuItems.AddAtTop(QuabeLor.Pages.Resources.QuabeLorPages.Relatorios, "SemSeguranca",
                    htmlAtributesDictionary: style
                );

                foreach (var grupo in gruposDistintos)
                {
                    // With two or more groups, each group gets a header item and its reports nest
                    // under it. With one group, the reports sit directly under the Reports entry.
                    if (gruposDistintos.Count() > 1)
                    {
                        var grupoNome = ((NamedItem<long>)gruposRelatorios
                            .FirstOrDefault(ng => ((NamedItem<long>)ng).ID == grupo.Key))?.Name ?? "Grupo Desconhecido";

                        // The header is styled bold, marked k-state-disabled and ignores pointer
                        // events, so it acts as a label and not a clickable item.
                        var htmlAttributes = new Dictionary<string, object>
                        {
                            { "style", "font-weight: bold;pointer-events: none;" },
                            { "class", "k-state-disabled" }
                        };

                        var second = new DynamicForms.MenuItem { Text = grupoNome, SecurityKey = "SemSeguranca", HtmlAtributesDictionary = htmlAttributes };
                        first.AddChild(second);

                        foreach (var report in grupo)
                        {
                            // Each report entry gets the translated description, the record id
                            // found above, and the parameters the options ask to hide.
                            this.AddReport(second,
                                fileName: report.FileName,
                                description: CommonServices.TryTranslateOrReturn(report.Description),
                                id: id,
                                securityKey: report.SecurityKey,
                                reportParametersToHide: options.ReportParametersToHide
                            );
                        }
                    }
                    else
                    {
                        foreach (var report in grupo)
                        {
                            this.AddReport(first,
                                fileName: report.FileName,
                                description: CommonServices.TryTranslateOrReturn(report.Description),
                                id: id,
                                securityKey: report.SecurityKey,
                                reportParametersToHide: options.ReportParametersToHide
                            );
                        }
                    }
                }
            }


            // A database model without ModelIdName is rejected here. This check runs after the
            // report menu has already been built, which then carried id 0.
            if (options.IsModelDataBase && String.IsNullOrEmpty(options.ModelIdName))
            {
                throw new CInvalideArgumentException("ItemViewer", "ModelIdName not configured");
            }

            //Set the page title
            Helper.ViewBag.Title = options.Title;

            // The outer div's id is the name that the client script below looks up to attach the
            // itemViewer widget.
            var sb = new TagBuilder("div");
            sb.GenerateId(name);
            // Marks the element as holding a quabelorItemViewer object under that data key, the
            // same key the script below uses.
            sb.MergeAttribute("data-can-be-destroyed-object", "quabelorItemViewer");
            sb.AddCssClass("widget-item-viewer " + (options.Height100 ? "height100" : ""));

            // The toggle class is added only when the right menu is shown but can be hidden.
            // AjaxFormItemViewerWrapper uses the same condition to render the toggle icon.
            if (options.ShowRightMenu && !options.RightMenuAlwaysVisible)
            {
                sb.AddCssClass("right-menu-toggle-button");
            }

            // The form id is used both for the form element and as formId in the init script, so
            // both must be built from this one value.
            var formId = name + "_ajax-form";

            // Extra toolbar buttons are rendered as Kendo input buttons and prepended to
            // options.Content. This places them above the content in both the form and the display
            // branches, and it changes the caller's options object.
            if (options.ExtraToolbarButtons != null && options.ExtraToolbarButtons.Count() > 0)
            {
                String extraToolbarButtonsContent = "";
                foreach (ViewModels.Button button in options.ExtraToolbarButtons)
                {
                    var buttonExtra = Helper.Kendo()
                        .Button()
                        .Name(button.Name + "_extra-toolbar-btn")
                        .HtmlAttributes(new
                        {
                            type = "button",
                            value = button.Content,
                            @class = "k-extra-toolbar-button " + button.ExtraClass,
                            style = "margin-left:10px;margin-bottom:20px"
                        })
                        .Tag("input");
                    // A click event is wired only when a handler name is given; otherwise the
                    // button renders with no handler.
                    if (!string.IsNullOrEmpty(button.ClickHandler))
                        buttonExtra.Events(e => e.Click(button.ClickHandler));

                    extraToolbarButtonsContent += buttonExtra;
                }
                options.Content = extraToolbarButtonsContent + options.Content;
            }

            //Container
            MvcHtmlString container2 = null;
            // Editable items wrap the content in an AJAX form with validation and buttons. Display
            // items put options.Content straight into the block container, with no form, no
            // antiforgery token and no Save or Cancel buttons.
            if (!options.IsDisplayItem)
            {
                container2 = HtmlExtensions.Micro(Helper).BlockContainer(
                    name: name + "_block-container",
                    options: new BlockContainerViewModel
                    {
                        HtmlAttributes = options.HtmlAttributes,
                        Title = options.Title,
                        IconeImageUrl = options.IconeImageUrl,
                        UserManual = options.UserManual,
                        ShowRightMenu = options.ShowRightMenu,
                        RightMenuAlwaysVisible = options.RightMenuAlwaysVisible,
                        RightMenuStartOpen = options.RightMenuStartOpen,
                        RightMenuContent = (HtmlExtensions.Micro(Helper).ContextMenu(
                            name: name + "_context-menu",
                            itemsToRender: options.ContextMenuItems
                        ) as HtmlString).ToHtmlString(),
                        Content = (HtmlExtensions.Micro(Helper).AjaxFormItemViewerWrapper(
                            name: formId,
                            submitActionName: options.UpdateActionName,
                            submitControllerName: options.UpdateControllerName,
                            ajaxOptions: new AjaxOptions
                            {
                                HttpMethod = "POST",
                                InsertionMode = InsertionMode.Replace,
                                UpdateTargetId = "#" + layoutId,
                            },
                            formContent: options.Content,
                            saveButtonText: options.SaveButtonText,
                            saveButtonEnabled: options.SaveButtonEnabled,
                            ExtraFormButtons: options.ExtraFormButtons,
                            backOnClose: true,
                            showValidationSummary: showValidationSummary,
                            showSaveButton: options.ShowSaveButton,
                            rightMenuAlwaysVisible: options.RightMenuAlwaysVisible,
                            showRightMenu: options.ShowRightMenu,
                            subHeaderContent: options.SubHeaderContent,
                            showCancelButton: options.ShowCancelButton
                        ) as HtmlString).ToHtmlString()
                    });
            }
            else
            {
                // Display-only branch. It has the same block container settings and context menu,
                // but no form around the content.
                container2 = HtmlExtensions.Micro(Helper).BlockContainer(
                    name: name + "_block-container",
                    options: new BlockContainerViewModel
                    {
                        HtmlAttributes = options.HtmlAttributes,
                        Title = options.Title,
                        IconeImageUrl = options.IconeImageUrl,
                        UserManual = options.UserManual,
                        ShowRightMenu = options.ShowRightMenu,
                        RightMenuAlwaysVisible = options.RightMenuAlwaysVisible,
                        RightMenuStartOpen = options.RightMenuStartOpen,
                        RightMenuContent = (HtmlExtensions.Micro(Helper).ContextMenu(
                            name: name + "_context-menu",
                            itemsToRender: options.ContextMenuItems
                        ) as HtmlString).ToHtmlString(),
                        Content = options.Content
                    });
            }
            // The block container is appended before the script, so the elements the script looks
            // up already exist when it runs.
            sb.InnerHtml += container2;

            //Script
            string validationAction = string.Empty;
            // The validation URL is built only when ValidationAction is set, and it targets the
            // update controller. Otherwise the script receives an empty string.
            if (!string.IsNullOrWhiteSpace(options.ValidationAction))
                validationAction = Url.Action(options.ValidationAction, options.UpdateControllerName);

            // On DOM ready, the script creates a client itemViewer, stores it in jQuery data on
            // the container, and calls init with the container, form and layout ids. Values are
            // concatenated between single quotes. The booleans for AskOnLeavingWithoutSave and
            // ExitOnSave are lowercased into JavaScript literals, so True becomes true.
            // IsDisplayItem is quoted, so the script gets the string 'True' or 'False'.
            TagBuilder script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");
            script.InnerHtml += "$(function(){"
                + "$('#" + name + "').data('quabelorItemViewer', quabelor.widget.itemViewer());"
                + "$('#" + name + "').data('quabelorItemViewer').init({"
                + "mainContainerId: '#" + name + "',"
                + "formId: '#" + formId + "',"
                + "layoutId: '#" + layoutId + "',"
                + "modelIdName: '" + options.ModelIdName + "',"
                + "editViewUrl: '" + options.EditViewUrl + "',"
                + "editViewTitle: '" + options.EditViewTitle + "',"
                + "extraDataToSendHandler: '" + options.ExtraDataToSendHandler + "',"
                + "isDisplayIten: '" + options.IsDisplayItem + "',"
                + "AskOnLeavingWithoutSave:" + options.AskOnLeavingWithoutSave.ToString().ToLower() + "," /*put a , after */
                + "ExitOnSave:" + options.ExitOnSave.ToString().ToLower() + "," /*put a , after */
                + "onSave: '" + options.OnSave + "'," /*put a , after */
                + "validationAction: '" + validationAction + "',"
                + "});"
                + "});";
            // The script is placed inside the container div, so it is emitted together with the
            // markup it initializes.
            sb.InnerHtml += script.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(sb.ToString(TagRenderMode.Normal));
        }


        /// <summary>
        /// Builds a form that posts to the submit action. Inside, in this order, come an
        /// antiforgery token, a subheader row, an optional validation summary, the caller's content
        /// and a buttons row. A ready script follows. ItemViewerContainer calls this for editable
        /// items, always with backOnClose true.
        /// </summary>
        public MvcHtmlString AjaxFormItemViewerWrapper(
            string name,
            string submitActionName,
            string submitControllerName,
            String formContent,
            AjaxOptions ajaxOptions,
            string saveButtonText,
            bool saveButtonEnabled = true,
            ViewModels.ButtonBuilder ExtraFormButtons = null,
            bool backOnClose = true,
            bool showValidationSummary = false,
            bool showSaveButton = true,
            bool rightMenuAlwaysVisible = false,
            bool showRightMenu = false,
            string subHeaderContent = "",
            bool showCancelButton = true)
        {
            //Container
            TagBuilder sb = new TagBuilder("form");
            sb.GenerateId(name);
            sb.AddCssClass("widget-ajax-form-container");
            // Attributes derived from ajaxOptions go on the form element before the action URL is
            // merged.
            sb.MergeAttributes<string, object>(GetDictionaryFromAjaxOptions(ajaxOptions));
            sb.MergeAttribute("action", Url.Action(submitActionName, submitControllerName));
            // The antiforgery token is placed inside the form, so the POST that submits it carries
            // the token.
            sb.InnerHtml += this.Helper.AntiForgeryToken().ToString();

            //Content container
            TagBuilder contentContainer = new TagBuilder("div");
            contentContainer.AddCssClass("form-content");

            TagBuilder innerContentContainer = new TagBuilder("div");
            innerContentContainer.AddCssClass("form-content-inner");

            //Subheader
            var rowTag = new TagBuilder("div");
            rowTag.AddCssClass("row");
            rowTag.Attributes.Add("style", "margin:0;");
            var topContainerTag = new TagBuilder("div");
            topContainerTag.AddCssClass("col-xs-12 top-container");
            var subHeaderTag = new TagBuilder("div");
            subHeaderTag.AddCssClass("subHeader-container");
            subHeaderTag.InnerHtml += subHeaderContent;
            topContainerTag.InnerHtml += subHeaderTag.ToString();
            // The toggle icon appears only for a right menu that can be hidden, matching the
            // right-menu-toggle-button class set by ItemViewerContainer.
            if (showRightMenu && !rightMenuAlwaysVisible)
            {
                TagBuilder rightMenuIcon = new TagBuilder("div");
                rightMenuIcon.AddCssClass("right-menu-toogle-icon k-icon");
                topContainerTag.InnerHtml += rightMenuIcon.ToString();
            }
            rowTag.InnerHtml += topContainerTag;
            innerContentContainer.InnerHtml += rowTag.ToString();

            //Validation
            if (showValidationSummary)
                innerContentContainer.InnerHtml += this.Helper.ValidationSummary()?.ToString();

            //Conteudo
            innerContentContainer.InnerHtml += formContent;

            contentContainer.InnerHtml += innerContentContainer.ToString();

            sb.InnerHtml += contentContainer.ToString();

            // Buttons are added in a fixed order: extra form buttons, then Cancel, then Save.
            TagBuilder buttonsContainer = new TagBuilder("div");
            buttonsContainer.AddCssClass("form-main-buttons");
            if (ExtraFormButtons != null)
            {
                foreach (var button in ExtraFormButtons)
                {
                    var extraButtonHTML = Helper.Kendo()
                        .Button()
                        .Name(button.Name + "_extra-form-btn")
                        .HtmlAttributes(new
                        {
                            type = "button",
                            value = button.Content,
                            @class = "k-extra-form-button " + button.ExtraClass
                        })
                        .Tag("input");
                    // As with toolbar buttons, the click event is bound only when a handler name
                    // is given.
                    if (!string.IsNullOrEmpty(button.ClickHandler))
                        extraButtonHTML.Events(e => e.Click(button.ClickHandler));

                    buttonsContainer.InnerHtml += extraButtonHTML;
                }
            }
            // Cancel is a plain input with no handler of its own. Its click behaviour comes only
            // from the script below.
            if (showCancelButton)
                buttonsContainer.InnerHtml += "<input type='button' class='k-button k-cancel-button' value='" + QuabeLor.Pages.Resources.QuabeLorPages.Cancel + "'>";

            if (showSaveButton)
            {
                // Save is a Kendo submit input named after the form. When saveButtonEnabled is
                // false it renders disabled, so the form cannot be submitted through it.
                buttonsContainer.InnerHtml += Helper.Kendo()
                    .Button()
                    .Name(name + "_save-btn")
                    .Enable(saveButtonEnabled)
                    .HtmlAttributes(new
                    {
                        type = "submit",
                        value = saveButtonText,
                        @class = "k-save-button",
                    })
                    .Tag("input");
            }

            sb.InnerHtml += buttonsContainer.ToString();

            TagBuilder script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");
            script.InnerHtml += "$(function(){";
            // Both the Cancel click handler, which calls History.back, and the unobtrusive
            // validation parse for this form are emitted only when backOnClose is true. Otherwise
            // the ready handler is empty.
            if (backOnClose)
                script.InnerHtml += "$('#" + name + "').find('.form-main-buttons .k-cancel-button').on('click', function(evt){ History.back(); });"
                    + "$.validator.unobtrusive.parse('#" + name + "');";
            script.InnerHtml += "});";

            sb.InnerHtml += script.ToString();

            return MvcHtmlString.Create(sb.ToString());
        }
        /// <summary>
        /// Builds the popup form. For a disabled popup it returns read-only content only. Otherwise
        /// it returns a div holding an optional top menu and a form with a validation summary, the
        /// content, buttons and a windowAjaxForm init script.
        /// </summary>
        public MvcHtmlString AjaxFormWindowWrapper(
            string name,
            string submitActionName,
            string submitControllerName,
            String formContent,
            AjaxOptions ajaxOptions,
            string saveButtonText,
            bool saveButtonEnabled = true,
            string callbackFunctionOnSave = "",
            ViewModels.ButtonBuilder ExtraFormButtons = null,
            bool hideSaveCloseButtons = false,
            string title = "",
            bool exitOnSave = true,
            bool isDisabled = false,
            DynamicForms.MenuItemBuilder menuItems = null)
        {
            TagBuilder htmlContainer = new TagBuilder("div");
            htmlContainer.AddCssClass("form-content");

            TagBuilder htmlContainer2 = new TagBuilder("div");
            htmlContainer2.AddCssClass("form-content-inner");

            // A disabled popup wraps the content in a disabled fieldset, which blocks its inputs.
            // It returns straight away, with no form, token, buttons, script or menu, so menuItems
            // has no effect here.
            if (isDisabled)
            {
                var allDisabled = new TagBuilder("fieldset");
                allDisabled.MergeAttribute("disabled", "disabled");
                allDisabled.MergeAttribute("style", "padding: 0 10px;text-align: left;");
                allDisabled.InnerHtml += formContent;
                htmlContainer2.InnerHtml += allDisabled;

                htmlContainer.InnerHtml += htmlContainer2.ToString();
                //final html
                return MvcHtmlString.Create(htmlContainer.ToString());
            }
            else
            {
                //Validação
                htmlContainer2.InnerHtml += Helper.ValidationSummary() as MvcHtmlString;

                //Conteudo
                htmlContainer2.InnerHtml += formContent;

                //seted html
                htmlContainer.InnerHtml += htmlContainer2.ToString();

                //form
                TagBuilder Html = new TagBuilder("form");
                // The form id is the name itself. The init script below passes the same value as
                // formId.
                Html.GenerateId(name);
                Html.AddCssClass("widget-ajax-form-container");
                Html.MergeAttributes<string, object>(GetDictionaryFromAjaxOptions(ajaxOptions));
                // The action attribute is set only when both action and controller are given.
                // Otherwise this method adds no action.
                if (!string.IsNullOrEmpty(submitActionName) && !string.IsNullOrEmpty(submitControllerName))
                    Html.MergeAttribute("action", Url.Action(submitActionName, submitControllerName));

                Html.InnerHtml += Helper.AntiForgeryToken().ToString();

                Html.InnerHtml += htmlContainer.ToString();

                TagBuilder buttonsContainer = new TagBuilder("div");
                buttonsContainer.AddCssClass("form-main-buttons");
                // Extra buttons get a right margin so they are spaced from the Cancel and Save
                // buttons that may follow.
                if (ExtraFormButtons != null)
                {
                    foreach (var button in ExtraFormButtons)
                    {
                        var buttonExtra = Helper.Kendo()
                            .Button()
                            .Name(button.Name + "_extra-form-btn")
                            .HtmlAttributes(new
                            {
                                type = "button",
                                value = button.Content,
                                style = "margin-right: 7px",
                                @class = "k-extra-form-button " + button.ExtraClass
                            })
                            .Tag("input");
                        if (!string.IsNullOrEmpty(button.ClickHandler))
                            buttonExtra.Events(e => e.Click(button.ClickHandler));

                        buttonsContainer.InnerHtml += buttonExtra;
                    }
                }

                // The cancel and save buttons are always shown or hidden together. When they are
                // hidden, the buttons div is only added if it holds extra form buttons.
                if (!hideSaveCloseButtons)
                {
                    // Here Cancel carries the k-button class, and the Save button below adds
                    // k-button to k-save-button.
                    buttonsContainer.InnerHtml += "<input type='button' class='k-button k-cancel-button' value='" + QuabeLor.Pages.Resources.QuabeLorPages.Cancel + "'>";
                    buttonsContainer.InnerHtml += Helper.Kendo()
                        .Button()
                        .Name(name + "_save-btn")
                        .Enable(saveButtonEnabled)
                        .HtmlAttributes(new
                        {
                            type = "submit",
                            value = saveButtonText,
                            @class = "k-button k-save-button",
                        })
                        .Tag("input");

                    Html.InnerHtml += buttonsContainer.ToString();
                }
                else if (!string.IsNullOrEmpty(buttonsContainer.InnerHtml))
                {
                    Html.InnerHtml += buttonsContainer.ToString();
                }

                // The script stores a windowAjaxForm in jQuery data on the form and starts it. The
                // callback function name and title go in as quoted strings, and closeOnSave as a
                // lowercase boolean, so exitOnSave true becomes true.
                TagBuilder script = new TagBuilder("script");
                script.MergeAttribute("type", "text/javascript");
                script.InnerHtml += "$(function(){"
                        + "$('#" + name + "').data('quabelorWindowAjaxForm', quabelor.widget.windowAjaxForm());"
                        + "$('#" + name + "').data('quabelorWindowAjaxForm').init({"
                        + "formId: '#" + name + "',"
                        + "callback: '" + callbackFunctionOnSave + "'," /*put a , after */
                        + "title: '" + title + "'," /*put a , after */
                        + "closeOnSave: " + exitOnSave.ToString().ToLower() + "," /*put a , after */
                        + "});"
                        + "});";

                Html.InnerHtml += script.ToString();

                // The outer div has no id of its own. It only groups the optional menu above the
                // form.
                TagBuilder mainTag = new TagBuilder("div");

                // The top menu renders only when menuItems holds at least one item; null or empty
                // gives no menu. In the popup path from ItemViewerContainer, these are the
                // caller's items without any report entries.
                if (menuItems?.Count > 0)
                {
                    var menu = (HtmlExtensions.Micro(Helper).TopMenu(name + "_context-menu", menuItems) as HtmlString).ToHtmlString();
                    mainTag.InnerHtml += menu;
                }

                mainTag.InnerHtml += Html.ToString();

                //final html
                return MvcHtmlString.Create(mainTag.ToString());
            }
        }
    }
}
