/*
 * Builds the HTML and inline script for several composite widgets: a touch-paged scheduler, a
 * plain scheduler, a touch scroller, a block container with header and right menu, a searchable
 * form and a modal popup editor. Each method assembles markup with StringBuilder or TagBuilder and
 * returns it as MvcHtmlString. The touch scheduler, scroller and block container then append a
 * script that creates a quabelor.widget object, stores it in jQuery data on the container and
 * calls its init with selectors. That script only works if it runs after the container markup
 * exists in the page. A ToClientTemplate flag passes the touch scheduler and scroller output
 * through ToKendoMvcClientTemplate.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core;
using QuabeLor.Core.Extensions;
using QuabeLor.Pages.DynamicForms;
using QuabeLor.Pages.Models;
using QuabeLor.Pages.Resources;
using QuabeLor.Pages.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;

namespace QuabeLor.Pages.HtmlHelpers
{
    /// <summary>
    /// Used to keep all the main widgets used
    /// </summary>
    public partial class MioWidgetFactory
    {
        #region Public Methods

        /// <summary>
        /// Create a touch friendly scheduler base
        /// more information at https://docs.telerik.com/kendo-ui/api/javascript/ui/scheduler
        /// </summary>
        public MvcHtmlString SchedulerTouch<T>(SchedulerPagerOptionViewModel options) where T : class, ISchedulerEvent
        {
            // A null or empty width falls back to full width, so the container always gets a valid
            // inline style.
            string width = string.IsNullOrEmpty(options.Width) ? "100%" : options.Width;
            string title = options.Title;
            // When the caller supplies HtmlAttributes, that same dictionary is used and gets the
            // extra key added. Dictionary.Add throws if it already contains "data-container-id".
            IDictionary<string, object> customAttributes = options.HtmlAttributes ?? new Dictionary<string, object>();
            // Puts the wrapper's id on the scheduler element, so client code can get from the
            // scheduler to its pager container.
            customAttributes.Add("data-container-id", options.ContainerId);

            StringBuilder htmlSchedulerBuilder = new StringBuilder();
            htmlSchedulerBuilder.Append("<div id='" + options.ContainerId + "' class='quabelor-scheduler-touch-pager-container quabelor-widget-touch-vertical-pager-container' style='width:" + width + ";'>");
            // Only an exact empty string skips the heading; a null title still passes this test
            // and yields an empty h1.
            if (title != string.Empty)
                htmlSchedulerBuilder.Append("<h1>" + options.Title + "</h1>");

            // A null or empty TimeZone defaults to "Europe/London". Only a week view is
            // registered, and it is the selected one.
            SchedulerBuilder<T> schedulerToShow = Kendo.Scheduler<T>().AllDaySlot(options.AllDaySlot)
                                                                      .AutoBind(options.AutoBind)
                                                                      .Name(options.SchedulerId)
                                                                      .Date(options.Date)
                                                                      .StartTime(options.StartTime)
                                                                      .EndTime(options.EndTime)
                                                                      .Editable(options.Editable)
                .Timezone(!string.IsNullOrEmpty(options.TimeZone) ? options.TimeZone : "Europe/London")
                .EventTemplateId(options.EventTemplateId)
                .DateHeaderTemplateId(options.DateHeaderTemplateId)
                .MajorTimeHeaderTemplateId(options.MajorTimeHeaderTemplateId)
                .Selectable(options.Selectable)
                .ShowWorkHours(options.ShowWorkHours)                                                                     
                .Views(views => views.WeekView(workWeekView => workWeekView.Selected(true)))
                .DataSource(dataSource =>
                {
                    // With no read action the data source gets no Read endpoint and is set to
                    // client-side operation, so events are not fetched from a controller.
                    if (options.ReadActionName == null
                    || options.ReadActionName == string.Empty)
                    {
                        dataSource.ServerOperation(false);
                    }
                    else
                    {
                        // ReadActionDataParametersHandler is passed to Data, which names a client
                        // function whose result is sent as extra read parameters.
                        dataSource.ServerOperation(true)
                        .Read(read => read
                        .Action(options.ReadActionName, options.ReadControllerName)
                        .Data(options.ReadActionDataParametersHandler)
                        );
                    }
                })
                .HtmlAttributes(customAttributes);

            // Events are wired only when a configurator is given; it receives the Kendo events
            // builder directly.
            if (options.Events != null)
                schedulerToShow.Events(a => { options.Events(a); });

            // The flag governs the scheduler, the pager partial and the script alike, so the three
            // pieces take the same form.
            if (options.ToClientTemplate)
            {
                htmlSchedulerBuilder.Append(schedulerToShow.ToHtmlString().ToKendoMvcClientTemplate());
                // The "_SchedulerPager" partial gets the same options model, so it can refer to
                // the same scheduler and container ids.
                htmlSchedulerBuilder.Append(Helper.Partial("_SchedulerPager", options).ToHtmlString().ToKendoMvcClientTemplate());
            }
            else
            {
                htmlSchedulerBuilder.Append(schedulerToShow);
                htmlSchedulerBuilder.Append(Helper.Partial("_SchedulerPager", options).ToHtmlString());
            }
            htmlSchedulerBuilder.Append("</div>");
            // This script must come after the container div and the scheduler markup, because it
            // looks both up by id. It stores the client widget under the "quabelorSchedulerTouch"
            // data key, which client code uses to reach it later.
            var onReadyFn = "<script type='text/javascript'>" +
                            "$('#" + options.ContainerId + "').data('quabelorSchedulerTouch', quabelor.widget.schedulerTouch());" +
                            "$('#" + options.ContainerId + "').data('quabelorSchedulerTouch').init({" +
                            "schedulerId: '#" + options.SchedulerId + "'," +
                            "schedulerContainerId: '#" + options.ContainerId + "'," +
                            "});</script>";

            // The script is not wrapped in a document-ready handler, so it runs as soon as it is
            // parsed. It relies on sitting after the closing div appended above.
            if (options.ToClientTemplate)
            {
                htmlSchedulerBuilder.Append(onReadyFn.ToKendoMvcClientTemplate());
            }
            else
            {
                htmlSchedulerBuilder.Append(onReadyFn);
            }

            return new MvcHtmlString(htmlSchedulerBuilder.ToString());
        }

        /// <summary>
        /// Create a scheduler base
        /// more information at https://docs.telerik.com/kendo-ui/api/javascript/ui/scheduler
        /// </summary>
        public MvcHtmlString Scheduler<T>(SchedulerPagerOptionViewModel options) where T : class, ISchedulerEvent
        {
            // Unlike SchedulerTouch, this renders no pager partial and no init script, and it
            // ignores ToClientTemplate.
            string width = string.IsNullOrEmpty(options.Width) ? "100%" : options.Width;
            string title = options.Title;
            // As in SchedulerTouch, a caller-supplied dictionary is modified in place, and it must
            // not already hold "data-container-id".
            IDictionary<string, object> customAttributes = options.HtmlAttributes ?? new Dictionary<string, object>();
            customAttributes.Add("data-container-id", options.ContainerId);

            StringBuilder htmlSchedulerBuilder = new StringBuilder();
            htmlSchedulerBuilder.Append("<div id='" + options.ContainerId + "' style='width:" + width + ";'>");
            if (title != string.Empty)
                htmlSchedulerBuilder.Append("<h1>" + options.Title + "</h1>");

            SchedulerBuilder<T> schedulerToShow = Kendo.Scheduler<T>().AllDaySlot(options.AllDaySlot)
                                                                      .AutoBind(options.AutoBind)
                                                                      .Name(options.SchedulerId)
                                                                      .Date(options.Date)
                                                                      .StartTime(options.StartTime)
                                                                      .EndTime(options.EndTime)
                                                                      .Editable(options.Editable)
                .Timezone(!string.IsNullOrEmpty(options.TimeZone) ? options.TimeZone : "Europe/London")
                .EventTemplateId(options.EventTemplateId)
                .DateHeaderTemplateId(options.DateHeaderTemplateId)
                .MajorTimeHeaderTemplateId(options.MajorTimeHeaderTemplateId)
                .Selectable(options.Selectable)
                .ShowWorkHours(options.ShowWorkHours)                                                                     
                .AllDaySlot(false)                
                .DataSource(dataSource =>
                {
                    // Same read rule as SchedulerTouch: a null or empty ReadActionName means no
                    // Read endpoint and client-side operation.
                    if (options.ReadActionName == null
                    || options.ReadActionName == string.Empty)
                    {
                        dataSource.ServerOperation(false);
                    }
                    else
                    {
                        dataSource.ServerOperation(true)
                        .Read(read => read
                        .Action(options.ReadActionName, options.ReadControllerName)
                        .Data(options.ReadActionDataParametersHandler)
                        );
                    }
                })
                .HtmlAttributes(customAttributes);

            // DayView picks a single selected view, either day or week, with the view footer
            // hidden in both cases.
            if (options.DayView)
            {
                schedulerToShow.Views(views => views.DayView(dayView => dayView.Selected(true).Footer(false)));
            }
            else
            {
                schedulerToShow.Views(views => views.WeekView(workWeekView => workWeekView.Selected(true).Footer(false)));
            }

            if (options.Events != null)
                schedulerToShow.Events(a => { options.Events(a); });

            // Height is applied only when positive, so 0 or a negative value leaves the
            // scheduler's own height behaviour in place.
            if (options.Height > 0)
            {
                schedulerToShow.Height(options.Height);
            }

            htmlSchedulerBuilder.Append(schedulerToShow.ToHtmlString());

            htmlSchedulerBuilder.Append("</div>");
          

            return new MvcHtmlString(htmlSchedulerBuilder.ToString());
        }

        /// <summary>
        /// Build a scroller with touch friendly buttons
        /// </summary>
        /// <param name="options">Options</param>
        public MvcHtmlString ContainerOverFlowTouch(ContainerOverflowViewModel options)
        {
            // The outer div carries options.Id, which the init script below uses as its selector,
            // so Id must be set and unique on the page.
            StringBuilder htmlSchedulerBuilder = new StringBuilder();
            htmlSchedulerBuilder.Append("<div id='" + options.Id + "' class='quabelor-widget-touch-vertical-pager-container scroller'>");
            if (options.ToClientTemplate)
            {
                // The "_OverflowContainerPager" partial is rendered with no model.
                htmlSchedulerBuilder.Append(Helper.Partial("_OverflowContainerPager").ToHtmlString().ToKendoMvcClientTemplate());
            }
            else
            {
                htmlSchedulerBuilder.Append(Helper.Partial("_OverflowContainerPager").ToHtmlString());
            }
            // HtmlContent is appended as given, without encoding, inside the inner div that the
            // client widget scrolls.
            htmlSchedulerBuilder.Append("<div class='container-to-scroll'>");
            htmlSchedulerBuilder.Append(options.HtmlContent);
            htmlSchedulerBuilder.Append("</div>");
            htmlSchedulerBuilder.Append("</div>");
            // Values that are not positive fall back to defaults. With Increment 0 the script gets
            // "increment: 100", with Increment 250 it gets 250, and with Duration -5 it gets
            // "duration: 1000".
            var onReadyFn = "<script type='text/javascript'>" +
                            "$('#" + options.Id + "').data('quabelorContainerOverflowTouch', quabelor.widget.overflowContainerTouch());" +
                            "$('#" + options.Id + "').data('quabelorContainerOverflowTouch').init({" +
                            "containerId: '#" + options.Id + "'," +
                            "increment: " + (options.Increment > 0 ? options.Increment : 100) + "," +
                            "duration: " + (options.Duration > 0 ? options.Duration : 1000) + "" +
                            "});</script>";

            if (options.ToClientTemplate)
            {
                htmlSchedulerBuilder.Append(onReadyFn.ToKendoMvcClientTemplate());
            }
            else
            {
                htmlSchedulerBuilder.Append(onReadyFn);
            }

            return new MvcHtmlString(htmlSchedulerBuilder.ToString());
        }

        /// <summary>
        /// Render a block content form with a header and a right menu.
        /// </summary>
        public MvcHtmlString BlockContainer(string name, BlockContainerViewModel options)
        {
            TagBuilder blockContainer = new TagBuilder("div");
            // GenerateId only sets an id when none is present and replaces characters that are not
            // valid in an id. The script below selects with the raw name, so name should already
            // be a valid id for the two to match.
            blockContainer.GenerateId(name);
            // This attribute is merged before HtmlAttributes. MergeAttributes does not replace
            // existing keys by default, so an id or this key in HtmlAttributes cannot override
            // these values.
            blockContainer.MergeAttribute("data-can-be-destroyed-object", "quabelorBlockContainer");
            blockContainer.MergeAttributes(AnonymousObjectToHtmlAttributes(options.HtmlAttributes));
            // The container starts with "right-menu-hidden". "height100" is added only when
            // Height100 is true; otherwise a harmless trailing space is left.
            blockContainer.AddCssClass("widget-block-container right-menu-hidden " + (options.Height100 ? "height100" : ""));

            if (options.ShowHeader)
            {
                var blockContainerHeader = new TagBuilder("div");
                blockContainerHeader.AddCssClass("block-header k-header");
                // Custom header content replaces the whole default header, including icon, title,
                // help and close buttons.
                if (!string.IsNullOrEmpty(options.HeaderCutomContent))
                    blockContainerHeader.InnerHtml = options.HeaderCutomContent;
                else
                {
                    var leftSideInnerContainer = new TagBuilder("div");
                    leftSideInnerContainer.AddCssClass("left-side-inner-container");
                    // An image URL takes precedence over an icon class; when both are empty no
                    // icon element is emitted.
                    if (!string.IsNullOrEmpty(options.IconeImageUrl))
                    {
                        var icon = new TagBuilder("img");
                        icon.AddCssClass("k-icon");
                        icon.MergeAttribute("src", options.IconeImageUrl);
                        leftSideInnerContainer.InnerHtml += icon.ToString(TagRenderMode.Normal);
                    }
                    else if (!string.IsNullOrEmpty(options.IconeClass))
                    {
                        var icon = new TagBuilder("div");
                        icon.AddCssClass("k-icon " + options.IconeClass);
                        leftSideInnerContainer.InnerHtml += icon.ToString(TagRenderMode.Normal);
                    }
                    var titleTag = new TagBuilder("span");
                    titleTag.AddCssClass("title");
                    // SetInnerText HTML-encodes the title, unlike the content strings below, which
                    // are inserted raw.
                    titleTag.SetInnerText(options.Title);
                    leftSideInnerContainer.InnerHtml += titleTag.ToString(TagRenderMode.Normal);

                    blockContainerHeader.InnerHtml += leftSideInnerContainer.ToString(TagRenderMode.Normal);

                    var rightSideInnerContent = new TagBuilder("div");
                    rightSideInnerContent.AddCssClass("right-side-inner-container");

                    // The help icon appears only when a user manual is set. That same condition
                    // decides whether helpUrl below is filled, so the button and the URL go
                    // together.
                    if (options.UserManual.HasValue)
                    {
                        var helpBtn = new TagBuilder("div");
                        helpBtn.AddCssClass("k-icon k-i-help");
                        helpBtn.MergeAttribute("title", QuabeLorPages.Ajuda);
                        rightSideInnerContent.InnerHtml += helpBtn.ToString(TagRenderMode.Normal);
                    }

                    // Both buttons take their tooltips from the QuabeLorPages resources, so the
                    // text follows the current UI culture.
                    if (options.Closable)
                    {
                        var closeBtn = new TagBuilder("div");
                        closeBtn.AddCssClass("k-icon k-i-close");
                        closeBtn.MergeAttribute("title", QuabeLorPages.Fechar);
                        rightSideInnerContent.InnerHtml += closeBtn.ToString(TagRenderMode.Normal);
                    }
                    blockContainerHeader.InnerHtml += rightSideInnerContent.ToString(TagRenderMode.Normal);

                }
                blockContainer.InnerHtml += blockContainerHeader.ToString(TagRenderMode.Normal);
            }

            // RightMenuContent is wrapped in an inner div and inserted without encoding. The right
            // menu and header markup are ordered before the content container.
            if (options.ShowRightMenu)
            {
                var blockContainerRightMenu = new TagBuilder("div");
                blockContainerRightMenu.AddCssClass("right-menu-container");
                blockContainerRightMenu.InnerHtml += "<div class='right-menu-container-inner'>" + options.RightMenuContent + "</div>";
                blockContainer.InnerHtml += blockContainerRightMenu.ToString(TagRenderMode.Normal);
            }

            var blockContainerContent = new TagBuilder("div");
            blockContainerContent.AddCssClass("content-container");
            // Content is always rendered, even when the header and right menu are off.
            blockContainerContent.InnerHtml += "<div class='content-container-inner'>" + options.Content + "</div>";
            blockContainer.InnerHtml += blockContainerContent.ToString(TagRenderMode.Normal);


            // An empty string is the default, so without a manual the script receives "helpUrl:
            // ''".
            string helpUrl = "";
            if (options.UserManual.HasValue)
            {
                // Builds the download URL for the DownloadManual action on ManuaisAjuda, passing
                // the manual as the userManual route value.
                helpUrl = Url.Action("DownloadManual", "ManuaisAjuda", new { userManual = options.UserManual });
            }

            var initJs = new TagBuilder("script");
            initJs.MergeAttribute("type", "text/javascript");
            // This script is wrapped in a document-ready handler, unlike the ones in
            // SchedulerTouch and ContainerOverFlowTouch. The flags are written through
            // ToLowerCaseFirstLetter so their text is emitted directly into the object literal.
            initJs.InnerHtml += "$(function(){" +
                    "$('#" + name + "').data('quabelorBlockContainer', quabelor.widget.blockContainer());" +
                    "$('#" + name + "').data('quabelorBlockContainer').init({" +
                    "mainContainerId: '#" + name + "'," +
                    "rightMenuStartOpen: " + options.RightMenuStartOpen.ToString().ToLowerCaseFirstLetter() + "," +
                    "rightMenuAlwaysVisible: " + options.RightMenuAlwaysVisible.ToString().ToLowerCaseFirstLetter() + "," +
                    "helpUrl: '" + helpUrl + "'," +
                    "});" +
                    "});";

            // The script goes inside the container div, so it is part of the same returned markup.
            blockContainer.InnerHtml += initJs.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(blockContainer.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// Render a form content searchable.
        /// </summary>
        public MvcHtmlString SearchableFormContent(SearchableFormContentViewModel options)
        {
            // Returns three sibling fragments: the search bar, the searchable content and the init
            // script, with no common wrapper.
            TagBuilder parentContent = new TagBuilder("div");
            parentContent.AddCssClass("find-form");

            // The search box has value "" and the class "ignore-changes". Button tooltips come
            // from the QuabeLorPages resources.
            parentContent.InnerHtml += @"
                <input type=""text"" name=""searchText"" value="""" class=""k-textbox find-textbox ignore-changes"" />
                <input type=""button"" name=""find"" title=""" + QuabeLorPages.Procurar + @""" class=""k-button find-button"" />
                <input type=""button"" name=""resetactive"" title=""" + QuabeLorPages.Limpar + @""" class=""k-button find-reset-button"" />
                <input type=""button"" name=""findprev"" title=""" + QuabeLorPages.Anterior + @""" class=""k-button find-prev-button"" />
                <input type=""button"" name=""findnext"" title=""" + QuabeLorPages.Seguinte + @""" class=""k-button find-next-button"" />
            ";
            var searchableContent = new TagBuilder("div");
            searchableContent.AddCssClass("find-content");
            // Content is inserted without encoding into the "find-content" div.
            searchableContent.InnerHtml += options.Content;

            var initPanelBarJs = new TagBuilder("script");
            initPanelBarJs.MergeAttribute("type", "text/javascript");
            // The client search is started with PanelBarId, not with a container id, so the
            // content is expected to include an element with that id.
            initPanelBarJs.InnerHtml += @"$(function(){
                                        quabelor.widget.findInForm('" + options.PanelBarId + @"');
                                    });";

            // The parts are joined in search bar, content, script order, so the script runs after
            // both exist.
            return MvcHtmlString.Create(parentContent.ToString(TagRenderMode.Normal) +
                searchableContent.ToString(TagRenderMode.Normal) +
                initPanelBarJs.ToString(TagRenderMode.Normal));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Adds a report entry under a menu item that targets the ReportByName action on
        /// GestorReportViewer as an ajax request.
        /// </summary>
        private void AddReport(MenuItem parent, string fileName, string description, long? id = null, string securityKey = "", List<ReportParameter> reportParametersToHide = null)
        {
            // The id route value is included only when id has a value. parametersToHide is always
            // sent as a JSON string, and a null list serializes to "null".
            object routeValues = !id.HasValue ? (object)new { name = fileName, text = description, parametersToHide = JsonConvert.SerializeObject(reportParametersToHide) } : new { name = fileName, id = id, text = description, parametersToHide = JsonConvert.SerializeObject(reportParametersToHide) };
            parent.AddChild(description, securityKey, "ReportByName", "GestorReportViewer", ajaxRequest: true,
                routeValues: routeValues);
        }

        /// <summary>
        /// Generate editor html
        /// </summary>
        public MvcHtmlString PopupEditor(string name, PopupEditorViewModel options, string layoutId)
        {
            // The inner form is named name + "_ajax-form", posts to the update action, and
            // replaces the content at the target built from layoutId.
            var html = AjaxFormItemViewerWrapper(name + "_ajax-form",
                                                    options.UpdateActionName,
                                                    options.UpdateControllerName,
                                                    options.Content,
                                                    new AjaxOptions() { HttpMethod = "POST", InsertionMode = InsertionMode.Replace, UpdateTargetId = ("#" + layoutId) },
                                                    saveButtonText: options.SaveButtonText,
                                                    ExtraFormButtons: options.ExtraFormButtons
            );

            // The handlers bind to the .k-save-button and .k-cancel-button inside this window and
            // replace those bound on an earlier open. Save suppresses the default
            // action and only closes the window.
            var onOpen = @"function(){ 
                                var window = $('#" + name + @"').data('kendoWindow');
                                var element = $('#" + name + @"');
                                element.find('.k-save-button').off('click.popupEditor').on('click.popupEditor', function(e){e.preventDefault();
                                                                      window.close();});
                                element.find('.k-cancel-button').off('click.popupEditor').on('click.popupEditor', function(){window.close()});
                                window.center();
                            }";

            // The window is modal and starts hidden, so nothing shows until client code opens it.
            // The Open event receives the handler source string onOpen, which also re-centres the
            // window on each open.
            var window = Helper.Kendo().Window()
                .Content(html.ToHtmlString())
                .Title(options.Title)
                .Name(name)
                .Visible(false)
                .Modal(true)
                .Events(p => p.Open(j => onOpen));

            // Only the window markup is returned; the ajax form is embedded in it as content.
            return new MvcHtmlString(window.ToHtmlString());
        }
        #endregion
    }
}
