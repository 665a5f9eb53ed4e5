/*
 * Builds HTML fragments for Razor views from Kendo MVC widgets and the current HtmlHelper: a
 * recipient selector, a progress bar, touch grids with optional pager and button bars, several
 * button lists and a user console. Most methods assemble markup by string concatenation or in a
 * StringBuilder and return it wrapped once in MvcHtmlString for the caller to write, while the
 * Write overloads send text straight to the view's writer. Many methods take a toClientTemplate
 * flag that runs output through ToKendoMvcClientTemplate so it can sit inside a Kendo client
 * template. The button overload of GridTouch writes its own header and then delegates to the plain
 * overload after changing the shared options object, and several button renderers rewrite the
 * Content of the Button objects they receive.
 */
using Kendo.Mvc.UI.Fluent;
using Kendo.Mvc.UI;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Text;
using System.Web.Mvc.Ajax;
using QuabeLor.Core.Extensions;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory
    {
        /// <summary>
        /// The view's HtmlHelper, set once by the constructor; every widget, partial, label and the
        /// view writer are reached through it, so one factory belongs to one view render.
        /// </summary>
        protected HtmlHelper Helper { get; private set; }
        public object Model { get; set; }
        public MioWidgetFactory(HtmlHelper helper)
        {
            this.Helper = helper;
        }

        /// <summary>
        /// Each access calls Helper.Kendo(), so the widget builders below are created against the
        /// same HtmlHelper as the rest of the markup.
        /// </summary>
        protected WidgetFactory Kendo
        {
            get { return Helper.Kendo(); }
        }

        /// <summary>
        /// Uses the TextWriter composite-format overload, so braces in format are placeholders; the
        /// text goes straight to the response instead of being returned.
        /// </summary>
        protected void Write(string format, params object[] vals)
        {
            Helper.ViewContext.Writer.Write(format, vals);
        }

        /// <summary>
        /// A call with a single string argument resolves to this overload and is written verbatim,
        /// so literal braces in markup are not parsed as format items.
        /// </summary>
        protected void Write(string val)
        {
            Helper.ViewContext.Writer.Write(val);
        }

        protected UrlHelper Url
        {
            get
            {
                // Views rendered through ExtensibleView expose their UrlHelper through Page; any
                // other view is expected to be a WebViewPage, because for other types the as-cast
                // yields null and reading Url from it throws.
                if (this.Helper.ViewContext.View is MVC.Views.ExtensibleView)
                {
                    return (this.Helper.ViewContext.View as MVC.Views.ExtensibleView).Page.Url;
                }
                else
                {
                    return (this.Helper.ViewContext.View as WebViewPage).Url;
                }
            }
        }

        /// <summary>
        /// Renders the _FullCalendar partial with the settings delegate itself passed as the
        /// partial's model.
        /// </summary>
        public HtmlString FullCalendar(System.Action<HtmlHelpers.FullCalendar.Helper.CalendarProperties> settings) =>
            this.Helper.Partial("_FullCalendar", settings);

        /// <param name="layoutId">
        /// Id do layout onde esta a popup dos destinatarios. Em uma aplicação Backoffice, passa-se o id da masterPage.
        /// </param>>
        public MvcHtmlString SelectReceiver(string name, ViewModels.SelectReceiverViewModel options, string layoutId)
        {
            // The only member of options read later is ParentViewModelPropertyName, which goes
            // into the init script; the check runs before any markup is built.
            SIGE.Business.Exceptions.CInvalideArgumentException.CheckNull(options, "SelectReceiver options");

            string multiSelectId = name + "_container";

            // Every element id derives from name, so name must be unique on the page and usable
            // after '#' in a jQuery selector; for name "dest" the year dropdown becomes
            // destAnosDropDownList and the user list destUtilizadoresMultiselectCheckbox.
            string anosDropDownListId = name + "AnosDropDownList";
            string gruposDropDownListId = name + "GruposDropDownList";
            string turmasMultiselectId = name + "TurmasMultiselectCheckbox";
            string gruposMultiselectId = name + "GruposMultiselectCheckbox";
            string userMultiselectId = name + "UtilizadoresMultiselectCheckbox";

            string mvcHtml = "";
            // The multiselect calls and Kendo builders embedded below are turned into text by the
            // + operator as they join the string.
            mvcHtml += "<h3 class='form-section'>" + Resources.QuabeLorPages.SeleccionarDestinatarios + "</h3>";
            
            // Three rows of three col-md-4 cells: headings for groups, classes and users; then the
            // group multiselect, the year dropdown and the group dropdown; then an empty cell, the
            // class list filtered by year and the user list filtered by group, so each filter
            // dropdown sits above the list it drives. AutoBind(false) keeps the dropdowns from
            // reading their data source at initialisation.
            mvcHtml += "<div id='" + name + "' class='selecionar-destinatario-container'>" +
                        "<div class='row'>" +
                            "<div class='selecionar-destinatario-grupos-container col-md-4'>" +
                                "<div class='selecionar-destinatario-grupos'>" +
                                    "<span name='Grupos'>" + Resources.QuabeLorPages.Grupos + "</span>" +
                                "</div>" +
                            "</div>" +
                             "<div class='selecionar-destinatario-grupos-container col-md-4'>" +
                                "<div class='selecionar-destinatario-grupos'>" +
                                    "<span name='Turmas'>" + Resources.QuabeLorPages.Turmas + "</span>" +
                                "</div>" +
                            "</div>" +
                            "<div class='selecionar-destinatario-grupos-container col-md-4'>" +
                                "<div class='selecionar-destinatario-grupos'>" +
                                    "<span name='Utilizadores'>" + Resources.QuabeLorPages.Utilizadores + "</span>" +
                                "</div>" +
                            "</div>" +
                        "</div>" +// fim div row
                         "<div class='row'>" +
                            "<div class='selecionar-destinatario-grupos-container col-md-4'>" +
                                "<div class='selecionar-grupos-multiselect-checkbox'>" +
                                    MultiselectCheckbox(gruposMultiselectId,
                                        new ViewModels.MultiselectCheckboxViewModel()
                                        {
                                            IdFieldName = "ID",
                                            ReadController = "SelecionarDestinatario",
                                            ReadAction = "GetGruposMultiSelect",
                                            Columns = new List<ViewModels.MultiSelectColumn>()
                                            {
                                        new ViewModels.MultiSelectColumn("Name", ViewModels.FieldType.String, MioResources.Strings.Nome, "90%", true)
                                            }
                                        }, "", false
                                    ) +
                                    "</div>" +
                                "</div>" +//selecionar-destinatario-grupos-container col-md-4
                                "<div class='selecionar-destinatario-grupos-container col-md-4'>" +
                                    "<div class='selecionar-destinatarios-dropdown-ano'>" +
                                        Kendo.DropDownList()
                                            .Name(anosDropDownListId)
                                            .OptionLabel(Resources.QuabeLorPages.Anos)
                                            .DataTextField("Name")
                                            .DataValueField("ID")
                                            .AutoBind(false)
                                            .DataSource(ds => ds.Read("GetAnos", "SelecionarDestinatario"))+
                                    "</div>" +
                                "</div>" +// selecionar-destinatario-grupos-container col-md-4
                                 "<div class='selecionar-destinatario-grupos-container col-md-4'>" +
                                    "<div class='selecionar-destinatarios-dropdown-grupos'>" +
                                        Kendo.DropDownList()
                                            .Name(gruposDropDownListId)
                                            .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Grupos)
                                            .DataTextField("Name")
                                            .DataValueField("ID")
                                            .AutoBind(false)
                                            .DataSource(ds => ds.Read("GetGrupos", "SelecionarDestinatario"))+
                                    "</div>" +
                                "</div>" +// selecionar-destinatario-grupos-container col-md-4
                            "</div>" +// fim div row
                         "<div class='row'>" +
                            "<div class='selecionar-destinatario-grupos-container col-md-4'>" +

                            "</div>" +
                            "<div class='selecionar-destinatario-grupos-container col-md-4'>" +
                                "<div class='selecionar-turmas-multiselect-checkbox'>" +
                                    MultiselectCheckbox(turmasMultiselectId,
                                        new ViewModels.MultiselectCheckboxViewModel()
                                        {
                                            IdFieldName = "ID",
                                            ReadController = "SelecionarDestinatario", ReadAction = "GetTurmasByAno",
                                            ReadDataParametersHandler = "_onSelectReceiverTurmaDataParametersHandler",
                                            Columns = new List<ViewModels.MultiSelectColumn>()
                                            {
                                        new ViewModels.MultiSelectColumn("Name", ViewModels.FieldType.String, MioResources.Strings.Nome, "90%", true)
                                            }
                                        }, "", false
                                    ) +
                                    "</div>" +
                                "</div>" +// selecionar-destinatario-grupos-container col-md-4
                            "<div class='selecionar-destinatario-grupos-container col-md-4'>" +
                                "<div class='selecionar-utilizadores-multiselect-checkbox'>" +
                                    MultiselectCheckbox(userMultiselectId,
                                        new ViewModels.MultiselectCheckboxViewModel()
                                        {
                                            IdFieldName = "ID",
                                            ReadController = "SelecionarDestinatario",
                                            ReadAction = "GetUtilizadoresByGrupo",
                                            ReadDataParametersHandler = "_onSelectReceiverUtilizadorDataParametersHandler",
                                            Columns = new List<ViewModels.MultiSelectColumn>()
                                            {
                                        new ViewModels.MultiSelectColumn("Name", ViewModels.FieldType.String, MioResources.Strings.Nome, "70%", true)
                                            }
                                        }, "", false
                                    ) +
                                    "</div>" +
                                "</div>" +// selecionar-destinatario-grupos-container col-md-4
                            "</div>" +// fim div row
                        "</div>";// fim de selecionar destinatario container

            // The script comes after the markup, so when it runs inline the container and dropdown
            // ids it selects already exist. Because the two handler functions are global with
            // fixed names, a second SelectReceiver on the same page redefines them, and both class
            // and user lists then read that instance's dropdowns.
            mvcHtml += "<p></p><p></p>";

            // The data-parameter handlers are global functions with fixed names. They read the
            // currently selected year and group ids from the dropdowns, so the class list is
            // requested with anoId and the user list with grupoId. The widget instance is then
            // stored on the container's jQuery data under "quabelorSelectReceiver".
            mvcHtml += "<script type='text/javascript'>" +
                "function _onSelectReceiverTurmaDataParametersHandler(){ return { anoId: $('#" + anosDropDownListId + "').val() };}" +
                "function _onSelectReceiverUtilizadorDataParametersHandler(){ return { grupoId: $('#" + gruposDropDownListId + "').val() };}" +
                "$('#" + name + "').data('quabelorSelectReceiver', quabelor.widget.selectReceiver());" +
                    "$('#" + name + "').data('quabelorSelectReceiver').init({" +
                    "mainContainerId: '#" + name + "', " +
                    "parentViewModelPropertyName: '" + options.ParentViewModelPropertyName + "'," +
                    "anosDropDownListId: '#" + anosDropDownListId + "', " +
                    "gruposDropDownListId: '#" + gruposDropDownListId + "', " +
                    "turmasMultiselectCheckboxId: '#" + turmasMultiselectId + "'," +
                    "utilizadoresMultiselectCheckboxId: '#" + userMultiselectId + "'," +
                    "gruposMultiselectCheckboxId: '#" + gruposMultiselectId + "'," +
                    "okButtonId: '#" + name + "-ok'" +
                    "});" +
                "</script>";

            return new MvcHtmlString(mvcHtml);
        }

        public MvcHtmlString ProgressBar(string name, string labelText, string completeCallBack = "")
        {
            // The Kendo bar gets id name + "-pg" and reports 0 to 100 as a percent; for name
            // "upload" the outer div is upload, the bar upload-pg, and the hidden state field
            // upload-pregress-state___ starts at "0".
            ProgressBarBuilder progressBarBuilder = Kendo.ProgressBar()
            .Name(name + "-pg")
            .Max(100)
            .Min(0)
            .Type(global::Kendo.Mvc.UI.ProgressBarType.Percent);

            // The Complete client event is wired only when a callback name is given; a null or
            // empty name leaves the bar without one.
            if (!string.IsNullOrEmpty(completeCallBack))
            {
                progressBarBuilder.Events(e =>
                {
                    e.Complete(completeCallBack);
                });
            }

            // Label and Hidden are converted with ToHtmlString and the closing Raw becomes text
            // through string concatenation, so the whole fragment is a single string wrapped once.
            return new MvcHtmlString(
                this.Helper.Raw("<div class='form-group'>").ToHtmlString() +
                    "<div id='" + name + "' class='widget-progress-bar'>" +
                        "<div id='widget-progress-2'>" +
                             Helper.Label("", labelText, new { @class = "progress-bar-label" }).ToHtmlString() +
                             "<span id='doisPontos'>: </span><span class='progress-bar-text'></span>" +
                        "</div>" +
                        progressBarBuilder.ToHtmlString() +
                     "</div>" +
                     Helper.Hidden(name + "-pregress-state___", "0").ToHtmlString() +
                     this.Helper.Raw("</div>")
                );
        }

        public MvcHtmlString GridTouch<T>(Action<GridColumnFactory<T>> columns, ViewModels.GridPagerOptionsViewModel options) where T : class
        {
            // Only an empty Width falls back to 100%; any other value, null included, is written
            // into the inline style as given.
            var containerWidth = options.Width?.Length == 0 ? "100%" : options.Width;
            var title = options.Title;

            // HtmlAttributes is created when absent because the container id is added to it on the
            // next line.
            if (options.HtmlAttributes == null)
                options.HtmlAttributes = new Dictionary<string, object>();

            // The grid carries data-container-id naming its wrapper. Dictionary.Add throws on a
            // duplicate key, so an options object whose HtmlAttributes already holds this key
            // cannot be rendered again.
            options.HtmlAttributes.Add("data-container-id", options.ContainerId);

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<div id='" + options.ContainerId + "'" + " class='quabelor-pager-container quabelor-widget-touch-horizontal-pager-container' style='width:" + containerWidth + ";'>");
            
            // The title is HTML-encoded and, in template mode, escaped as well; an empty Title
            // emits no heading.
            if (title!="") stringBuilder.Append("<h1>" + EncodeText(options.Title, options.ToClientTemplate) + "</h1>");

            var filterValuesFunctionName = options.GridId.Replace("-", "_") + "_GetFilterValues";
            

            // The grid is built over an empty list with an empty DataSource configuration, so no
            // rows are rendered on the server. SelectionMode Single maps to Kendo Single and any
            // other value to Multiple, always selecting whole rows.
            GridBuilder<T> gridBuilder = Kendo.Grid<T>(new List<T>()).Name(options.GridId)
                .DataSource((DataSourceBuilder<T> ds) =>
                {
                })
                .Columns(columns)
                .Selectable(e =>
                   e.Mode(options.GridSelectionMode == GridSelectionMode.Single ?
                                    global::Kendo.Mvc.UI.GridSelectionMode.Single :
                                    global::Kendo.Mvc.UI.GridSelectionMode.Multiple)
                   .Type(GridSelectionType.Row)
                 ).Sortable(sorting =>
                 {
                     // Single-column sort mode is set only when BackendSorting is true; otherwise
                     // the Sortable configuration keeps its defaults.
                     if (options.BackendSorting)
                         sorting.SortMode(GridSortMode.SingleColumn);
                 })
                 .HtmlAttributes(options.HtmlAttributes);
            

            // Caller events replace the default DataBound hook entirely, and only in this branch
            // is ClientRowTemplate applied, with an empty string passed as null.
            if (options.Events != null)
            {
                gridBuilder.Events(options.Events).ClientRowTemplate(options.ClientRowTemplate == "" ? null : options.ClientRowTemplate);
            }
            else gridBuilder.Events(e => e.DataBound("quabelor.kendo.gridPagerHelper.onDataBound"));

            // The filter bar is always escaped as a client template, whatever ToClientTemplate
            // says, and is placed inside the container ahead of the grid.
            if (options.FilterItens != null)
            {
                var clientTemplate = GetFilterBarTagBuilderAsClientTemplate(options.FilterItens, options.GridId).ToKendoMvcClientTemplate();
                stringBuilder.Append(clientTemplate);
            }

            // In template mode both the grid and the _GridPager partial are escaped so the whole
            // container can live inside a Kendo template; otherwise the grid builder is appended
            // and rendered through its string form.
            if (options.ToClientTemplate)
            {
                stringBuilder.Append(gridBuilder.ToClientTemplate());
                if (options.ShowPager)
                    stringBuilder.Append(this.Helper.Partial("_GridPager", options).ToHtmlString().ToKendoMvcClientTemplate());
            }
            else
            {
                stringBuilder.Append(gridBuilder);
                if (options.ShowPager)
                    stringBuilder.Append(this.Helper.Partial("_GridPager", options).ToHtmlString());
            }
            stringBuilder.Append("</div>");
            return new MvcHtmlString(stringBuilder.ToString());
        }


        public MvcHtmlString GridTouch<T>(Action<GridColumnFactory<T>> columns, ViewModels.GridPagerOptionsViewModel options, ViewModels.ButtonBuilder buttons) where T : class
        {
            // Unlike the plain overload this compares Width with "" directly; the outer container
            // takes the requested width.
            string containerWidth = options.Width == "" ? "100%" : options.Width;
            var title = options.Title;

            StringBuilder stringBuilder = new StringBuilder();
            // bottom-butons is added when the buttons go below the grid, and
            // grid-with-buttons-full-page when GridInFullPage is set.
            stringBuilder.Append(
                "<div id='" + options.ContainerId + "'" +
                " class='quabelor-extended-pager-container" + (options.GridButtonsOnTop ? "" : " bottom-butons") + (options.GridInFullPage ? " grid-with-buttons-full-page" : "") + "' style='width:" + containerWidth + ";'>");
            // Width is cleared after the outer div is written, so the inner GridTouch falls back
            // to 100% and fills this container. This and the Title reset below change the caller's
            // options object.
            options.Width = "";

            stringBuilder.Append("<div>");
            // Top buttons render in a float-right div ahead of the icon and title; template mode
            // passes true so each Kendo button is emitted as a client template.
            if (options.GridButtonsOnTop)
            {
                stringBuilder.Append("<div class=\"float-right\">");
                if(options.ToClientTemplate)
                    stringBuilder.Append(ButtonListForGrid(options.GridId, buttons, true));
                else
                    stringBuilder.Append(ButtonListForGrid(options.GridId, buttons));
                stringBuilder.Append("</div>");
            }

            stringBuilder.Append("<div class='quabelor-extended-pager-title-icon-container'>");
            // The icon is shown only for a non-null, non-empty IconUrl, which is
            // attribute-encoded.
            if (options.IconUrl != null && options.IconUrl != "")
            {
                stringBuilder.Append("<img src='" + EncodeAttribute(options.IconUrl, options.ToClientTemplate) + "' />");
            }

            // The title is rendered here beside the icon and then cleared, so the inner GridTouch
            // sees an empty Title and writes no second heading.
            if (title != "")
            {
                stringBuilder.Append("<h1>" + EncodeText(options.Title, options.ToClientTemplate) + "</h1>");
                options.Title = "";
            }
            stringBuilder.Append("</div>");

            stringBuilder.Append("</div>");


            // The inner call adds the grid, filter bar and pager in their own container, with
            // Width and Title already blanked.
            stringBuilder.Append(this.GridTouch(columns, options));

            if (!options.GridButtonsOnTop)
            {
                buttons.Reverse();
                if(options.ToClientTemplate)
                    stringBuilder.Append(ButtonListForGrid(options.GridId, buttons, true));
                else
                    stringBuilder.Append(ButtonListForGrid(options.GridId, buttons));
            }

            stringBuilder.Append("</div>");

            return new MvcHtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Renders each button as a Kendo Button inside a single button-container div, carrying the
        /// grid id, the AJAX URL and the confirm settings as data attributes.
        /// </summary>
        public MvcHtmlString ButtonListForGrid(string gridId, ViewModels.ButtonBuilder buttons, bool toClientTemplate = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<div class=\"button-container\">");

            foreach (ViewModels.Button button in buttons)
            {
                // Prepending the break changes the Button object itself, so rendering the same
                // builder twice stacks two breaks before the content.
                if (button.ImageUrl != "" && button.ImageOnTop)
                    button.Content = "<br />" + button.Content;
                var k = Kendo.Button()
                                .Name(button.Name)
                                .HtmlAttributes(new
                                {
                                    @class = "button",
                                    data_ajax_url = button.Url,
                                    data_itemId = gridId,
                                    data_itemCommandConfirmBefore = button.ItemCommandConfirmBefore,
                                    data_itemCommandConfirmMessage = button.ItemCommandConfirmMessage,
                                    @class2 = button.ExtraClass,
                                })
                                .ImageUrl(button.ImageUrl)
                                .Events(e =>
                                {
                                    // Item-command buttons all share the gridPagerHelper.call
                                    // handler; every other button uses its own ClickHandler name.
                                    if (button.ItemCommand)
                                        e.Click("quabelor.kendo.gridPagerHelper.call");
                                    else
                                        e.Click(button.ClickHandler);
                                })
                                .Content(button.Content);
                if(toClientTemplate)
                    stringBuilder.Append(k.ToClientTemplate());
                else
                    stringBuilder.Append(k);
            }
            stringBuilder.Append("</div>");

            MvcHtmlString htmlString = new MvcHtmlString(stringBuilder.ToString());
            return htmlString;
        }

        /// <param name="parentClass"> 
        /// se existirem mais q 3 botões os ultimos 2 tem q ter esta class própria
        /// </param>
        public MvcHtmlString ButtonList(ViewModels.ButtonBuilder buttons, bool toClientTemplate = false, bool parentClass = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<div class=\"button-container\">");

            // count numbers the buttons from 1 for the parent-btn-N classes; with parentClass set,
            // three buttons get parent-btn-1, parent-btn-2 and parent-btn-3. A builder with
            // exactly one button marks that wrapper single-child.
            int count = 1;
            string buttonsArr = buttons.Count == 1 ? " class='single-child'" : "";
            foreach (ViewModels.Button button in buttons)
            {
                string incremental = "";
                incremental = parentClass ? String.Format(" class='parent-btn-{0}'", count) : "";

                count++;
                stringBuilder.Append("<div" + buttonsArr + incremental + ">");

                // A button with a Url becomes a hand-built anchor styled as a Kendo button rather
                // than a widget, with the URL in both href and data-ajax-url; Url, Name and
                // ImageUrl are attribute-encoded while Content is inserted as given.
                if (button.Url != null && button.Url != string.Empty)
                {

                    string anchorInnerContainer = "";
                    // image-on-top is added only when an image exists and ImageOnTop is set,
                    // matching the break placed after the image.
                    anchorInnerContainer = button.ImageUrl != "" && button.ImageOnTop ? "<div class='anchor-inner-container image-on-top'>" : "<div class='anchor-inner-container'>";

                    string anchor =
                    "<a class=\"k-button " + button.ExtraClass + "\" " +
                        "data-ajax-url=\"" + HttpUtility.HtmlAttributeEncode(button.Url) + "\" " +
                        "href=\"" + HttpUtility.HtmlAttributeEncode(button.Url) + "\" " +
                        "id=\"" + HttpUtility.HtmlAttributeEncode(button.Name) + "\" " +
                        "type=\"button\" " +
                        "data-role=\"button\" " +
                        "role=\"button\" " +
                        "aria-disabled=\"false\" " +
                        "tabindex=\"0\"" + ">" + anchorInnerContainer +
                        (button.ImageUrl != "" ? "<img class=\"\" src=\"" + HttpUtility.HtmlAttributeEncode(button.ImageUrl) + "\" />" + (button.ImageOnTop ? "<br />" : "") : "") +
                        "<span>" + button.Content + "</span></div></a>";
                    if (toClientTemplate)
                        stringBuilder.Append(anchor.ToKendoMvcClientTemplate());
                    else
                        stringBuilder.Append(anchor);
                }
                else if (button.ClickHandler != null && button.ClickHandler != string.Empty)
                {
                    // Buttons with no Url but a ClickHandler become Kendo buttons, and as in
                    // ButtonListForGrid the break is prepended to the Button's own Content. A
                    // button with neither leaves an empty wrapper div.
                    if (button.ImageUrl != "" && button.ImageOnTop) button.Content = "<br />" + button.Content;
                    var k = Kendo.Button()
                        .Name(button.Name)
                        .ImageUrl(button.ImageUrl)
                        .Content(button.Content)
                        .Events(e => e.Click(button.ClickHandler))
                        .HtmlAttributes(new
                        {
                            @class = "button",
                            data_ajax_url = button.Url,
                            @class2 = button.ExtraClass,
                        });

                    if (toClientTemplate)
                        stringBuilder.Append(k.ToClientTemplate());
                    else
                        stringBuilder.Append(k);
                }
                stringBuilder.Append("</div>");
            }

            stringBuilder.Append("</div>");

            MvcHtmlString htmlString = new MvcHtmlString(stringBuilder.ToString());
            return htmlString;
        }
        public MvcHtmlString ButtonLinkList(ViewModels.ButtonBuilder buttons, bool toClientTemplate = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<div class=\"button-container\">");
            foreach (ViewModels.Button button in buttons)
            {
                // With an image, Content is rewritten to start with the icon, followed by a break
                // when ImageOnTop is set, which changes the Button object passed in.
                if (button.ImageUrl != "")
                {
                    string br = button.ImageOnTop ? "<br />" : "";
                    button.Content = string.Format("<img alt=\"icon\" class=\"k-image\" src=\"{0}\" />{1}{2}",
                        HttpUtility.HtmlAttributeEncode(button.ImageUrl), br, button.Content);
                }
                // Every button becomes a plain link to its Url with no click handler; ExtraClass
                // and Content are inserted as given.
                stringBuilder.Append(string.Format("<a href=\"{0}\" class='k-button " + button.ExtraClass + "'>{1}</a>", HttpUtility.HtmlAttributeEncode(button.Url), button.Content));

            }
            stringBuilder.Append("</div>");

            // Here the template escaping runs once over the finished markup rather than per
            // button.
            if (toClientTemplate)
                return new MvcHtmlString(stringBuilder.ToString().ToKendoMvcClientTemplate());
            else
                return new MvcHtmlString(stringBuilder.ToString());
        }
        public MvcHtmlString UserConsole(string containerId, string width, ViewModels.UserPersonalDetailsViewModel infoPanel, string extraInfo, ViewModels.ButtonBuilder buttonList, bool toClientTemplate = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // The arguments are packed into a UserConsoleViewModel so the _UserConsole partial can
            // lay out the info panel, extra text and buttons.
            ViewModels.UserConsoleViewModel model = new ViewModels.UserConsoleViewModel
            {
                ContainerId = containerId,
                Width = width,
                InfoPanel = infoPanel,
                ExtraInfo = extraInfo,
                ButtonList = buttonList,
            };
            if (toClientTemplate)
                stringBuilder.Append(this.Helper.Partial("_UserConsole", model).ToHtmlString().ToKendoMvcClientTemplate());
            else
                stringBuilder.Append(this.Helper.Partial("_UserConsole", model).ToHtmlString());

            return new MvcHtmlString(stringBuilder.ToString());
        }

        private static string EncodeText(string value, bool toClientTemplate)
        {
            string encoded = HttpUtility.HtmlEncode(value);
            // HTML encoding must run before the client-template escaping. HtmlEncode can emit
            // entities such as "&#39;", and the '#' in them would otherwise be read as a Kendo
            // template delimiter.
            return toClientTemplate ? encoded.ToKendoMvcClientTemplate() : encoded;
        }

        private static string EncodeAttribute(string value, bool toClientTemplate)
        {
            // Same encode-then-escape order as EncodeText, with attribute encoding for values
            // placed inside quoted attributes such as the icon src.
            string encoded = HttpUtility.HtmlAttributeEncode(value);
            return toClientTemplate ? encoded.ToKendoMvcClientTemplate() : encoded;
        }
      
    }
}
