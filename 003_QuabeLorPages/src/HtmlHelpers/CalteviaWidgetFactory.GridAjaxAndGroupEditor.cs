/*
 * Builds Kendo MVC grid widgets and their filter controls for Razor views, as one part of
 * CalteviaWidgetFactory. GridAjaxFor configures an Ajax-bound grid from a GridAjaxViewModel. Its
 * read request carries a generated JavaScript function that collects filter values, and
 * GetFilterFunctionContent writes that function's body by walking the filter items group by group.
 * GroupEditor picks one of two grid layouts for a GroupEditorViewModel, depending on whether
 * FiltersConfiguration is set, and both layouts put their filters in the grid toolbar. Toolbar
 * filters come from GetFilterDropdownTemplate, GetDropDownFilterList and GetFilter, while
 * GetFiltersComponents writes the same control kinds straight to the view output; the element ids
 * chosen here are the ones the generated scripts look up in the page.
 */
using Kendo.Mvc.UI.Fluent;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.Web.Mvc;
using System.Web.Routing;
using QuabeLor.Pages.ViewModels;
using System.Collections.Generic;
using QuabeLor.Pages.Resources;
using QuabeLor.Core.Language;
using System;
using System.Linq;
using System.Linq.Expressions;
using Kendo.Mvc.UI.Fluent.Infrastructure;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.Mvc.Html;
using System.ComponentModel.DataAnnotations;

namespace QuabeLor.Pages.HtmlHelpers
{
    /// <summary>
    /// Kendo widget factory
    /// </summary>
    public partial class CalteviaWidgetFactory
    {
        /// <summary>
        /// Grid ajax widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="options"></param>
        public GridBuilder<T> GridAjaxFor<T>(GridAjaxViewModel<T> options) where T : class, new()
        {
            // The widget id names the grid element, so every selector built below ('#' + id, id +
            // '_input_search') depends on it.
            var gridName = options.WidgetID;
            // Without an explicit controller, actions resolve against the controller of the
            // current request's route data.
            var defaultControllerName = options.Controller == null ? Helper.ViewContext.RouteData.Values["Controller"].ToString() : options.Controller;
            // Hyphens are not allowed in a JavaScript identifier, so they become underscores; for
            // example a grid named "orders-list" gets the helper "filterValues_orders_list".
            var filterValuesFunctionName = $"filterValues_{gridName.Replace("-", "_")}";
            // Client-side snippet that reads the optional search box (id WidgetID +
            // "_input_search", the id GetSearchBox produces). When the text is non-empty, it wraps
            // it as a "contains" filter on the field "AllFields", serializes that through the
            // grid's own transport parameterMap for a 'read', then parses the result and keeps
            // only its filter part. When the box is missing, the text defaults to '' and
            // gridFilter stays ''.
            var searchGridFilter = "var search_text = $('#" + options.WidgetID + "_input_search').length ? $('#" + options.WidgetID + "_input_search').val():''; var gridFilter = ''; if (search_text!=''){ gridFilter = $.parseJSON(unescape($('#" + options.WidgetID + "').data('kendoGrid').dataSource.options.transport.parameterMap({ filter: { filters: [{ field: \"AllFields\", operator:\"contains\" , value:search_text}]}},'read'))).filter;} ";
            // jQuery selector form of the grid id, passed to the data source error handler so it
            // knows which grid failed.
            var gridId = "#" + gridName;
            GridBuilder<T> gridBuilder = null;
            // The builder is created in one fluent chain first, and column, toolbar and export
            // settings are added to it afterwards.
            gridBuilder = this.Helper.Kendo().Grid<T>()
            .Name(gridName)
            .DataSource(ds =>
            {
                // Ajax binding: the grid loads its rows from the controller action configured
                // further down instead of from server-rendered data.
                var dsa = ds.Ajax();
                // Client-side ordering (OrderByJS) or a non-pageable grid both set a page size of
                // 0, so the data source does not split the rows into pages.
                if (options.OrderByJS || !options.Pageable)
                {
                    dsa.PageSize(0);
                }
                else
                {
                    dsa.PageSize(options.PageSize);
                }
                // A bare id field name is used only when no full model configuration callback is
                // supplied; if both are set, the Model callback wins.
                if (!string.IsNullOrEmpty(options.ModelId) && options.Model == null)
                {
                    dsa.Model(m => m.Id(options.ModelId));
                }
                else
                {
                    dsa.Model(options.Model);
                }

                // In-cell editing combined with client ordering, or a BindTo source, switches
                // paging, sorting and filtering to the browser and sends edits as batches. Every
                // other combination leaves those operations to the server.
                if ((options.IsInCellEditing && options.OrderByJS) || options.BindTo != null)
                {
                    dsa.ServerOperation(false);
                    dsa.Batch(true);
                }
                else
                {
                    dsa.ServerOperation(true);
                }

                if (!string.IsNullOrEmpty(options.CRUDOperationsDesc.ReadAction))
                {
                    // Data is given a lambda, so the returned string is emitted as raw JavaScript:
                    // the function Kendo calls to build each read request's extra parameters.
                    dsa.Read(read => read.Action(options.CRUDOperationsDesc.ReadAction, options.CRUDOperationsDesc.ReadController != null ? options.CRUDOperationsDesc.ReadController : defaultControllerName, options.CRUDOperationsDesc.ReadRouteValues).Data((p) =>
                        {
                            // Stays empty when there are no filter items, so no helper function is
                            // declared in the generated script.
                            var filterFunctionContent = "";
                            if (options.FilterItens != null)
                            {
                                // Declares the per-grid filter function inside the request
                                // handler. Its body comes from GetFilterFunctionContent called as
                                // the initial call, so it begins with 'return' and ends with ';'.
                                filterFunctionContent += @"
                                            function " + filterValuesFunctionName.ToString() + @"(){" +
                                                GetFilterFunctionContent(options.FilterItens, gridName, true) +
                                                @"};";
                            }
                            // Order inside the generated function: declare the filter helper, get
                            // the optional explicit data through quabelor.executeFunctionByName,
                            // add the checkbox state keyed by its own id, run the search snippet,
                            // then call the filter helper. Because $.extend copies left to right,
                            // a filter value overwrites an explicit-data key with the same name.
                            return "function(e){" +
                                filterFunctionContent +
                                @"var explicitDataHandlerInfo = {};" +
                                (!string.IsNullOrEmpty(options.CRUDOperationsDesc.ReadDataHandler) ? @"explicitDataHandlerInfo = quabelor.executeFunctionByName('" + options.CRUDOperationsDesc.ReadDataHandler + @"');" : @"") +
                                (options.RGPDOptions != null ? @"explicitDataHandlerInfo['" + options.RGPDOptions.InputCheckboxID + @"'] = $('#" + options.RGPDOptions.InputCheckboxID + @"').is(':checked');" : @"") +
                                searchGridFilter +
                                "var filterValues = {};" +
                                (options.FilterItens != null ? "filterValues = " + filterValuesFunctionName.ToString() + "();" : "") +
                                "return $.extend({}, explicitDataHandlerInfo, filterValues);" +
                            "}";
                        })
                    );
                }

                // Delete is wired only outside in-cell editing. An optional data handler name adds
                // extra parameters to the destroy request.
                if (!string.IsNullOrEmpty(options.CRUDOperationsDesc.DeleteAction) && !options.IsInCellEditing)
                {
                    dsa.Destroy(delete => {
                        var deleteAction = delete.Action(options.CRUDOperationsDesc.DeleteAction, options.CRUDOperationsDesc.DeleteController != null ? options.CRUDOperationsDesc.DeleteController : defaultControllerName);
                        if (!string.IsNullOrEmpty(options.CRUDOperationsDesc.DeleteDataHandler))
                            deleteAction.Data(options.CRUDOperationsDesc.DeleteDataHandler);
                    });
                }

                // Supplying DataSourceEvents replaces the default requestEnd, change and error
                // handlers entirely. None of the quabelor.widget.gridAjax helpers are attached in
                // that case.
                if (options.DataSourceEvents != null)
                {
                    // A caller-supplied events callback is applied to the data source events in
                    // place of the defaults in the else branch.
                    dsa.Events(e => dsa.Events(options.DataSourceEvents));
                }
                else dsa.Events(e => e.RequestEnd("quabelor.widget.gridAjax.helpers.onRequestEnd").Change("quabelor.widget.gridAjax.helpers.onDataSourceChange").Error(p => "function(evt){quabelor.widget.gridAjax.helpers.onDataSourceError(evt,'" + gridId + "');}"));

                // An initial filter and an initial sort are applied only when the options supply
                // them.
                if (options.DataSourceFilter != null)
                    dsa.Filter(filter => dsa.Filter(options.DataSourceFilter));

                if (options.DataSourceSort != null)
                    dsa.Sort(options.DataSourceSort);
            })
            .Events(a => {
                // Grid-level events are optional and are passed straight to the caller's callback.
                if (options.GridEvents != null) options.GridEvents(a);
            })
            .HtmlAttributes(new { style = options.Height != null ? ("height:" + options.Height + ";") : "" })
            .AutoGenerateColumns(false)
            .Columns(cols => cols.Add().Title("").Encoded(true).HtmlAttributes(new { @class = "hidden" }).HeaderHtmlAttributes(new { @class = "hidden" }).Template("")) //dummy column to prevent default columns setup
            .Scrollable(s =>
            {
                s.Enabled(true);
                // Virtual scrolling is off, so scrolling works over the rows already loaded for
                // the current page.
                s.Virtual(false);
            })
            .Groupable(g => g.Enabled(options.Groupable))
            .Filterable(f => f.Enabled(options.FilterableVisibility))
            .Sortable(sort => sort
                    .Enabled(options.Sortable)
                    .AllowUnsort(false)
                    .SortMode(options.OrderByJS ? GridSortMode.SingleColumn : GridSortMode.Multiple)
                    .ShowIndexes(true)
            )
            .Selectable(s =>
            {
                s.Enabled(options.SelectableVisibility);
                // Selection mode comes from the options even when selection is disabled; it only
                // matters once Enabled is true.
                s.Mode(options.SelectionMode);
            })
            .Pageable(pager =>
            {
                pager.Enabled(options.Pageable);
                // Page-size choices and the number of pager buttons are shared settings on
                // CalteviaHtmlHelper, so every grid built here offers the same pager.
                pager.PageSizes(CalteviaHtmlHelper.PageSizes).ButtonCount(CalteviaHtmlHelper.PageButtonCount);
            })
            .TableHtmlAttributes(new { cellspacing = "0", width = "100%" })
            .AutoBind(options.AutoBind != null && !(bool)options.AutoBind ? false : true);

            // The caller's column callback runs against the finished builder, adding its columns
            // after the hidden placeholder.
            options.Columns(gridBuilder.Columns);

            // A toolbar is attached when any of the three toolbar-related options is set, and its
            // content comes from ToolbarCommandsDeclaration.
            if (options.ToolbarCommandsDeclaration != null || options.FilterItens != null || options.OrderByList != null)
            {
                gridBuilder.ToolBar(options.ToolbarCommandsDeclaration);
            }

            // Excel export is set whenever the option is not null. It exports every page with
            // filtering enabled, under ExportFileName plus ".xlsx".
            if (options.CanExportExcelFile != null)
            {
                gridBuilder.Excel(ex => {
                    ex.AllPages(true);
                    ex.FileName(options.ExportFileName + ".xlsx");
                    ex.Filterable(true);
                });
            }

            // PDF export follows the same rule and uses the same base file name with ".pdf".
            if (options.CanExportPDFFile != null)
            {
                gridBuilder.Pdf(ex => {
                    ex.AllPages();
                    ex.FileName(options.ExportFileName + ".pdf");
                });
            }
            return gridBuilder;
        }

        /// <summary>
        /// Builds the plain search input for a group editor toolbar. The id gridAjaxId +
        /// "_input_search" matches the selector the GridAjaxFor read script looks for.
        /// </summary>
        private string GetSearchBox<T>(GroupEditorViewModel<T> options, string gridAjaxId) where T : class
        {
            // Mandatory search boxes get an extra CSS class. The same flag also decides the value
            // of the required attribute below.
            var txtClassMandatoryFormGroup = options.IsFilterSearchboxMandatory ? "form-input-mandatory" : "";
            // The value argument is null, so the box starts empty unless the posted model state
            // holds a value under that name.
            var htmlInputSearchBox = this.Helper.TextBox(gridAjaxId + "_input_search",
                null,
                new
                {
                    @class = $"k-textbox searchbox-filter " + txtClassMandatoryFormGroup,
                    placeholder = options.SearchboxFitlerPlaceholder,
                    required = options.IsFilterSearchboxMandatory ? "required" : ""
                }).ToHtmlString();
            return htmlInputSearchBox;
        }

        /// <summary>
        /// Gets filter components for ajax grid widget with user filters
        /// </summary>
        /// <typeparam name="T">View Model type</typeparam>
        /// <param name="gridAjaxId">The grid ajax widget id</param>
        /// <param name="options">Ajax grid configuration object</param>
        /// <returns>Returns the html string for the filters</returns>
        public string GetFiltersComponents<T>(string gridAjaxId, GridAjaxViewModel<T> options) where T : class, new()
        {
            // Each filter item is written straight to the view with Render as it is built, so this
            // method's output goes to the response instead of its return value.
            // options.FilterItens must not be null here.
            foreach (GridAjaxFilterItem item in options.FilterItens)
            {
                switch (item.ControlType)
                {
                    case (GridAjaxFilterItemCtrlType.ComboBox):
                        {
                            this.Helper.Kendo().ComboBox()
                            .Name(item.ID)
                            .DataTextField("Name")
                            .DataValueField("ID")
                            .Events(evt =>
                            {
                                // Without a custom handler, a change reloads the grid's data
                                // source. The new read runs the generated filter function, so the
                                // changed value is sent to the server.
                                if (string.IsNullOrEmpty(item.ChangeEventHandler))
                                {
                                    evt.Change(p =>
                                    {
                                        return "function(e){$('#" + gridAjaxId + "').data('kendoGrid').dataSource.read();}";
                                    });
                                }
                                else
                                {
                                    evt.Change(item.ChangeEventHandler);
                                }
                            }).Value(item.InitialValue)
                            .Filter(FilterType.Contains)
                            .DataSource(source =>
                            {
                                source.Read(read =>
                                {
                                    // The item's read action supplies the rows, and the
                                    // DataTextField/DataValueField settings above expect "Name"
                                    // and "ID" in them; an optional handler adds request data.
                                    read.Action(item.ReadAction, item.ReadController);
                                    if (!string.IsNullOrEmpty(item.ReadDataHandler))
                                    {
                                        read.Data(item.ReadDataHandler);
                                    }
                                });
                            })
                            .Render();
                        }
                        break;
                    // Dependent combo box: it starts disabled, and each read sends the parent
                    // control's value and the text typed so far.
                    case (GridAjaxFilterItemCtrlType.DependingComboBoxSelectedNotInParent):
                        {
                            this.Helper.Kendo().ComboBox()
                            .Name(item.ID)
                            .DataTextField("Name")
                            .DataValueField("ID")
                            .Events(evt =>
                            {
                                if (string.IsNullOrEmpty(item.ChangeEventHandler))
                                {
                                    evt.Change(p =>
                                    {
                                        return "function(e){$('#" + gridAjaxId + "').data('kendoGrid').dataSource.read();}";
                                    });
                                }
                                else
                                {
                                    evt.Change(item.ChangeEventHandler);
                                }
                            })
                            .Value(item.InitialValue)
                            .Filter(FilterType.Contains)
                            .DataSource(source =>
                            {
                                source.Read(read =>
                                {
                                    // The generated function returns an object with two keys named
                                    // by the item: Filter1 holds the parent element's value and
                                    // Filter2 the combo's input text. For example, names
                                    // "countryId" and "text" give { countryId: <parent value>,
                                    // text: <typed text> }.
                                    read.Action(item.ReadAction, item.ReadController).Data(p =>
                                    {
                                        return "function(e){" +
                                            "return {" +
                                            item.InputParameterNameFilter1 + ": $('#" + item.ParentFilterItemId + "').val()" + "," +
                                            item.InputParameterNameFilter2 + ": $('#" + item.ID + "').data('kendoComboBox').input.val()" +
                                            "};}";
                                    });
                                }).ServerFiltering(true);
                            })
                            .Enable(false)
                            .Render();
                        }
                        break;
                    case (GridAjaxFilterItemCtrlType.DropDownList):
                        {
                            // Drop-down lists follow the same pattern as the combo box, but have
                            // no Filter setting, so there is no typed search.
                            this.Helper.Kendo().DropDownList()
                            .Name(item.ID)
                            .DataTextField("Name")
                            .DataValueField("ID")
                            .Events(evt =>
                            {
                                if (string.IsNullOrEmpty(item.ChangeEventHandler))
                                {
                                    evt.Change(p =>
                                    {
                                        return "function(e){$('#" + gridAjaxId + "').data('kendoGrid').dataSource.read();}";
                                    });
                                }
                                else
                                {
                                    evt.Change(item.ChangeEventHandler);
                                }
                            }).Value(item.InitialValue)
                            .DataSource(source =>
                            {
                                source.Read(read =>
                                {
                                    read.Action(item.ReadAction, item.ReadController);
                                    if (!string.IsNullOrEmpty(item.ReadDataHandler))
                                    {
                                        read.Data(item.ReadDataHandler);
                                    }
                                });
                            })
                            .Render();
                        }
                        break;
                    // Dependent drop-down list: it starts disabled and sends only the parent's
                    // value, under InputParameterNameFilter1, on each read.
                    case (GridAjaxFilterItemCtrlType.DependingDropDownListSelectedNotInParent):
                        {
                            this.Helper.Kendo().DropDownList()
                            .Name(item.ID)
                            .DataTextField("Name")
                            .DataValueField("ID")
                            .Events(evt =>
                            {
                                if (string.IsNullOrEmpty(item.ChangeEventHandler))
                                {
                                    evt.Change(p =>
                                    {
                                        return "function(e){$('#" + gridAjaxId + "').data('kendoGrid').dataSource.read();}";
                                    });
                                }
                                else
                                {
                                    evt.Change(item.ChangeEventHandler);
                                }
                            })
                            .Value(item.InitialValue)
                            .DataSource(source =>
                            {
                                source.Read(read =>
                                {
                                    read.Action(item.ReadAction, item.ReadController).Data(p =>
                                    {
                                        return "function(e){" +
                                            "return {" +
                                            item.InputParameterNameFilter1 + ": $('#" + item.ParentFilterItemId + "').val()," +
                                            "};}";
                                    });
                                }).ServerFiltering(true);
                            })
                            .Enable(false)
                            .Render();
                        }
                        break;
                    case (GridAjaxFilterItemCtrlType.DatePicker):
                        {
                            // The date picker takes its format, culture and limits from the item.
                            // FormatProviderValue and CultureInfo are cast to the DateFormat and
                            // DateCulture enums, and a read-only item disables the picker.
                            this.Helper.Kendo().DatePicker()
                            .Name(item.ID)
                            .Events(evt =>
                            {
                                if (string.IsNullOrEmpty(item.ChangeEventHandler))
                                {
                                    evt.Change(p =>
                                    {
                                        return "function(e){$('#" + gridAjaxId + "').data('kendoGrid').dataSource.read();}";
                                    });
                                }
                                else
                                {
                                    evt.Change(item.ChangeEventHandler);
                                }
                            })
                            .Value(item.InitialValue)
                            .Enable(!item.IsReadOnly)
                            .FormatProvider((DateFormat)item.FormatProviderValue)
                            .CultureInfo((DateCulture)item.CultureInfo)
                            .Min(item.MinValue)
                            .Max(item.MaxValue)
                            .Render();
                        }
                        break;
                    default:
                        // Control types without a case produce no output.
                        break;
                }
            }

            // Always empty, because the controls have already been written to the output by
            // Render.
            return string.Empty;
        }

        /// <summary>
        /// Extender over HtmlHelper.GridAjaxFor
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="options"></param>
        /// <returns></returns>
        public GridBuilder<T> GridAjaxFor_withUserFilter<T>(GridAjaxViewModel<T> options) where T : class, new()
        {
            // Builds the grid as usual, then stores the builder on the options object so code
            // holding only the options can reach the grid later.
            var gridAjaxWidget = GridAjaxFor(options);
            options.Grid = gridAjaxWidget;
            return gridAjaxWidget;
        }

        /// <summary>
        /// Gets Filter Function Content
        /// </summary>
        /// <param name="filterItensRoot"></param>
        /// <param name="gridName"></param>
        /// <param name="isInitialCall"></param>
        /// <param name="groupLabel"></param>
        /// <returns>Returns Filter Object</returns>
        public string GetFilterFunctionContent(List<GridAjaxFilterItem> filterItensRoot, string gridName, bool isInitialCall, string groupLabel = "default")
        {
            // Items whose BelongsToGroup matches the current label are emitted at this level.
            // Items in every other group are handled by recursive calls, one per distinct label.
            // Each recursive call receives only the items of its own label.
            var filterItens = filterItensRoot.Where(x => x.BelongsToGroup == groupLabel).ToList();
            // Every item not in the current group is kept and grouped again below, one recursive
            // call per distinct label.
            var innerFilterItens = filterItensRoot.Where(x => x.BelongsToGroup != groupLabel);

            // At the root this returns an empty object even when other groups hold items, since
            // nested groups are only reached through a non-empty current group. Nested calls
            // always receive at least one item of their own label.
            if (filterItens.Count == 0)
                return "return {}";

            StringBuilder sb = new StringBuilder();
            // Only the outermost call declares the locals; nested calls produce bare expressions
            // that sit inside the root's $.extend call, so they share the root's '$'.
            if (isInitialCall)
            {
                sb.Append("var rootElem = $('#" + gridName + "');");
                sb.Append("var $ = quabelor.jQuery;");
            }

            // One object literal per item, mapping LabelName to the current value of the element
            // with the item's id.
            var filterslabels = filterItens.Select(fi => "{ '" + fi.LabelName + @"' : $('#" + fi.ID + @"').val() }");
            if (innerFilterItens.Count() > 0)
            {
                // Distinct group labels in order of first appearance; each group becomes one
                // nested $.extend argument.
                var innerGroupsLabels = innerFilterItens.GroupBy(innerFi => innerFi.BelongsToGroup).Select(x => x.Key);
                foreach (var innerGroupLabel in innerGroupsLabels)
                {
                    filterslabels = filterslabels.Append(GetFilterFunctionContent(innerFilterItens.Where(x => x.BelongsToGroup == innerGroupLabel).ToList(), gridName, false, innerGroupLabel));
                }
            }
            // Example: items A and B in "default" and C in "g1" give "var rootElem =
            // $('#grid');var $ = quabelor.jQuery;return $.extend({ 'LA' : $('#A').val() },{ 'LB' :
            // $('#B').val() },$.extend({ 'LC' : $('#C').val() }));". The groups are flattened into
            // one object, and a repeated label keeps the last value.
            sb.Append((isInitialCall ? @"return " : "") + @"$.extend(" + string.Join(",", filterslabels.ToArray()) + @")" + (isInitialCall ? @";" : ""));

            return sb.ToString();
        }

        /// <summary>
        /// Grid editing widget
        /// </summary>
        /// <param name="name"></param>
        /// <param name="options"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public GridBuilder<T> GroupEditor<T>(string name, GroupEditorViewModel<T> options) where T : class
        {
            // The grid gets a filter combo plus search toolbar when FiltersConfiguration is set;
            // otherwise it uses the default layout.
            return options.FiltersConfiguration != null ? GroupEditorDropDownFilter(this.Helper, name, options) : GroupEditorDefault(this.Helper, name, options);
        }

        /// <summary>GroupEditorDefault</summary>
        /// <param name="helper">helper</param>
        /// <param name="name">name</param>
        /// <param name="options">options</param>
        /// <typeparam name="T">T</typeparam>
        /// <returns>rt</returns>
        private GridBuilder<T> GroupEditorDefault<T>(ICalteviaHtmlHelper helper, string name, GroupEditorViewModel<T> options) where T : class
        {
            // Each nullable flag below (Scrollable, Groupable, Filterable, Sortable) turns its
            // feature off only when explicitly false; null counts as enabled.
            var gridBuilder = helper.Kendo().Grid<T>()
            .Name(name)
            .HtmlAttributes(new { style = options.Height != null ? ("height:" + options.Height + ";") : "" })
            .AutoGenerateColumns(false)
            .Columns(cols => cols.Add().Title("").Encoded(true).HtmlAttributes(new { @class = options.NoColumnHeader == true ? "hidden" : "" }).HeaderHtmlAttributes(new { @class = options.NoColumnHeader == true ? "hidden" : "" }).Template("")) // workaround to prevent default fields being created
            .Scrollable(s => s.Enabled(options.Scrollable != null && options.Scrollable == false ? false : true).Virtual(false))
            .Groupable(g => g.Enabled(options.Groupable != null && options.Groupable == false ? false : true))
            .Filterable(f => f.Enabled(options.Filterable != null && options.Filterable == false ? false : true))
            .Sortable(sort => sort
                    .Enabled(options.Sortable != null && options.Sortable == false ? false : true)
                    .AllowUnsort(false)
                    .SortMode(options.OrderByJS ? GridSortMode.SingleColumn : GridSortMode.Multiple)
                    .ShowIndexes(true)
            )
            .Selectable(s => s.Enabled(options.SelectableVisibility).Mode(options.SelectionMode))
            .Pageable(pager =>
            {
                // Paging uses the shared pager settings; Pageable is taken as given, with no null
                // default.
                pager.Enabled(options.Pageable);
                pager.PageSizes(CalteviaHtmlHelper.PageSizes).ButtonCount(CalteviaHtmlHelper.PageButtonCount);
            })
                .Events(evt => evt.DataBound("function(evt){$('#" + name + "').data('quabelorGroupEditor').updateExchangeButtons();}"))
            .TableHtmlAttributes(new { width = "100%" })
            .DataSource(dataSource => dataSource
                    .Ajax().Model(m => m.Id(options.ModelIdLabel))
                    .Read(j => j.Action(options.SourceReadAction, options.ReadController, options.ReadSourceRouteValues))
                    .ServerOperation(false)
            )
            .AutoBind(options.AutoBind != null && !(bool)options.AutoBind ? false : true);

            // Filter items take priority and become the toolbar template. Otherwise only an
            // explicit Filterable == true adds the search box, so null or false leaves the grid
            // with no toolbar.
            if(options.FilterItens != null)
                gridBuilder.ToolBar(cmds => cmds.Template(p => GetFilterDropdownTemplate(name, helper, options.FilterItens)));
            else if (options.Filterable == true)
                gridBuilder.ToolBar(cmds => cmds.Template(p => GetSearchBox(options, name)));

            return gridBuilder;
        }

        /// <summary>
        /// Builds the toolbar markup for the FiltersConfiguration layout: a search input with id
        /// name + "_filter_searchbox" and a combo box with id name + "_filter".
        /// options.FiltersConfiguration must not be null, because its members are read directly.
        /// </summary>
        private string GetSearchBoxAndFilters<T>(GroupEditorViewModel<T> options, string name) where T : class
        {
            var txtClassMandatoryFormGroup = options.IsFilterSearchboxMandatory ? "form-input-mandatory" : "";
            var htmlInputSearchBox = this.Helper.TextBox(name + "_filter_searchbox", null, new
            {
                @class = $"k-textbox searchbox-filter " + txtClassMandatoryFormGroup,
                placeholder = options.SearchboxFitlerPlaceholder,
                required = options.IsFilterSearchboxMandatory ? "required" : ""
            }).ToHtmlString();
            // The combo is only built here and turned into markup when the return string is
            // assembled; enabling and the minimum typed length come from the options.
            var htmlComboList = this.Helper.Kendo().ComboBox() // combo
            .Name(name + "_filter")
            .DataTextField("Name")
            .DataValueField("ID")
            .Enable(options.FilterComboEnabled)
            .MinLength(options.FilterComboMinLength)
            .Events(evt =>
            {
                if (string.IsNullOrEmpty(options.FiltersConfiguration.ChangeEventHandler))
                {
                    // The default change handler reloads the grid found under name with '-' and
                    // '.' replaced by '_'; for example "group-editor.x" is looked up as
                    // '#group_editor_x'.
                    evt.Change(p => "function(e){$('#" + name.Replace("-", "_").Replace(".", "_") + "').data('kendoGrid').dataSource.read();}");
                }
                else
                {
                    evt.Change(options.FiltersConfiguration.ChangeEventHandler);
                }
            })
            .Value(options.FiltersConfiguration.InitialValue)
            .Filter(options.FilterComboListType)
            .DataSource(source =>
            {
                source.Read(read =>
                {
                    // Combo data comes from FiltersConfiguration's read action, with an optional
                    // data handler function name for extra parameters.
                    read.Action(options.FiltersConfiguration.ReadAction, options.FiltersConfiguration.ReadController);
                    if (!string.IsNullOrEmpty(options.FiltersConfiguration.ReadDataHandler))
                    {
                        read.Data(options.FiltersConfiguration.ReadDataHandler);
                    }
                });
            });

            // HideToolbar yields an empty template. With a label, the layout is label, combo, then
            // search box in narrow columns; without one, the search box and combo each take half
            // the row.
            return (options.HideToolbar
            ? ""
            : string.Concat(options.ShowInputFilterLabel ? "<div class = 'row'><label class='k-margin-horizontal k-label-inline' for='ddsx'>" + options.InputFilterLabel + ":</label><div class='col-xs-12 col-md-3' style='padding-left:0'>" + htmlComboList.ToHtmlString() + "</div><div class='col-xs-12 col-md-3 form-group' style='padding-left:0'>" + htmlInputSearchBox + "</div></div>" :
            "<div class='row'><div class='col-xs-12 col-md-6 form-group'>" + htmlInputSearchBox + "</div><div class='col-xs-12 col-md-6'>" + htmlComboList + "</div></div>"));
        }

        /// <summary>GroupEditorFilterDropdown</summary>
        /// <param name="helper">helper</param>
        /// <param name="name">name</param>
        /// <param name="options">options</param>
        /// <typeparam name="T">T</typeparam>
        /// <returns>rtn</returns>
        private GridBuilder<T> GroupEditorDropDownFilter<T>(ICalteviaHtmlHelper helper, string name, GroupEditorViewModel<T> options) where T : class
        {
            // Same grid setup as GroupEditorDefault, including the nullable-flag defaults, the
            // hidden placeholder column and the client-side data source. The difference is the
            // toolbar, which is always attached.
            var gridBuilder = helper.Kendo().Grid<T>()
                .Name(name)
                .HtmlAttributes(new { style = options.Height != null ? ("height:" + options.Height + ";") : "" })
                .AutoGenerateColumns(false)
                .Columns(cols => cols.Add().Title("").Encoded(true).HtmlAttributes(new { @class = options.NoColumnHeader == true ? "hidden" : "" }).HeaderHtmlAttributes(new { @class = options.NoColumnHeader == true ? "hidden" : "" }).Template("")) // workaround to prevent default fields being created
                .Scrollable(s => s.Enabled(options.Scrollable != null && options.Scrollable == false ? false : true).Virtual(false))
                .Groupable(g => g.Enabled(options.Groupable != null && options.Groupable == false ? false : true))
                .Filterable(f => f.Enabled(options.Filterable != null && options.Filterable == false ? false : true))
                .Sortable(sort => sort
                        .Enabled(options.Sortable != null && options.Sortable == false ? false : true)
                        .AllowUnsort(false)
                        .SortMode(options.OrderByJS ? GridSortMode.SingleColumn : GridSortMode.Multiple)
                        .ShowIndexes(true)
                )
                .Selectable(s => s.Enabled(options.SelectableVisibility).Mode(options.SelectionMode))
            .Pageable(pager =>
            {
                pager.Enabled(options.Pageable);
                pager.PageSizes(CalteviaHtmlHelper.PageSizes).ButtonCount(CalteviaHtmlHelper.PageButtonCount);
            })
                    .Events(evt => evt.DataBound("function(evt){$('#" + name + "').data('quabelorGroupEditor').updateExchangeButtons();}"))
                .TableHtmlAttributes(new { width = "100%" })
                .DataSource(dataSource => dataSource
                        .Ajax().Model(m => m.Id(options.ModelIdLabel))
                        .Read(j => j.Action(options.SourceReadAction, options.ReadController, options.ReadSourceRouteValues))
                        .ServerOperation(false)
                )
                .AutoBind(options.AutoBind != null && !(bool)options.AutoBind ? false : true)
                .ToolBar(options.FilterItens != null ? (Action<GridToolBarCommandFactory<T>>)(cmds => cmds.Template(p => GetFilterDropdownTemplate(name, helper, options.FilterItens))) : cmds => cmds.Template(p =>
                {
                    // The template lambda is called when the toolbar renders, so the combo and
                    // search box markup is built at that point.
                    return GetSearchBoxAndFilters(options, name);
                }));

            return gridBuilder;
        }

        /// <summary>GetFilterDropdownTemplate</summary>
        /// <param name="gridName">gridName</param>
        /// <param name="helper">helper</param>
        /// <param name="filterItens">filterItens</param>
        /// <returns>returns dropdown filter template</returns>
        public string GetFilterDropdownTemplate(string gridName, ICalteviaHtmlHelper helper, List<GridAjaxFilterItem> filterItens)
        {
            // Wraps the grouped filter controls in a single row element for the toolbar template.
            return "<div class='row'>" +
                GetDropDownFilterList(helper, gridName, filterItens, true) +
            "</div>";
        }

        /// <summary>Handles dependance</summary>
        /// <param name="helper">helper</param>
        /// <param name="gridName">gridName</param>
        /// <param name="filterItensRoot">filterItensRoot</param>
        /// <param name="isInitialCall">isInitialCall</param>
        /// <param name="groupLabel">groupLabel</param>
        /// <returns>returns filter list</returns>
        public string GetDropDownFilterList(ICalteviaHtmlHelper helper, string gridName, List<GridAjaxFilterItem> filterItensRoot, bool isInitialCall, string groupLabel = "default")
        {
            // Same grouping rule as GetFilterFunctionContent: items of the current label are
            // rendered here, and items of each other label go to one recursive call.
            var filterItens = filterItensRoot.Where(x => x.BelongsToGroup == groupLabel).ToList();
            var innerFilterItens = filterItensRoot.Where(x => x.BelongsToGroup != groupLabel);

            // Returns nothing when the current label has no items, so at the root no markup
            // appears even if only non-default groups exist.
            if (filterItens.Count == 0)
                return "";

            StringBuilder sb = new StringBuilder();

            // Each item becomes a column cell holding its labelled control from GetFilter.
            var filterslabels = filterItens.Select(fi => "<div class='col-12 col-md-2'>" + GetFilter(helper, gridName, fi) + "</div>");

            if (innerFilterItens.Count() > 0)
            {
                var innerGroupsLabels = innerFilterItens.GroupBy(innerFi => innerFi.BelongsToGroup).Select(x => x.Key);
                foreach (var innerGroupLabel in innerGroupsLabels)
                {
                    // Each nested group is wrapped in a div and, through the recursive call's
                    // non-default label, in a fieldset whose legend is the group label.
                    filterslabels = filterslabels.Append("<div>" + GetDropDownFilterList(helper, gridName, innerFilterItens.Where(x => x.BelongsToGroup == innerGroupLabel).ToList(), false, innerGroupLabel) + "</div>");
                }
            }
            sb.Append(string.Join(" ", filterslabels.ToArray()));

            // Only the "default" group is left without a fieldset; for example items in group
            // "Dates" render inside a fieldset with the legend "Dates".
            return groupLabel == "default" ? sb.ToString() : "<fieldset style='display: inline-block'><legend>" + groupLabel + "</legend>" + sb.ToString() +
                "</fieldset>";
        }

        /// <summary>Gets Filters</summary>
        /// <param name="helper">helper</param>
        /// <param name="gridAjaxId">gridAjaxId</param>
        /// <param name="item">item</param>
        /// <returns>rtn</returns>
        public string GetFilter(ICalteviaHtmlHelper helper, string gridAjaxId, GridAjaxFilterItem item)
        {
            // The label's closing tag is removed here and added back after the control, so the
            // widget sits inside the label element.
            var label = helper.Label(item.ID, item.LabelName).ToHtmlString().Replace("</label>","");
            switch (item.ControlType)
            {
                case (GridAjaxFilterItemCtrlType.ComboBox):
                    {
                        // ToClientTemplate renders the widget for use inside the toolbar's Kendo
                        // template instead of writing it to the output. The label text, " : " and
                        // the control are then joined in one string.
                        return label + " : " + helper.Kendo().ComboBox()
                        .Name(item.ID)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .Events(evt =>
                        {
                            if (string.IsNullOrEmpty(item.ChangeEventHandler))
                            {
                                // Without a custom handler, a change moves the quabelorGridAjax
                                // widget to page 0. That widget must be attached to the grid
                                // element.
                                evt.Change(p => "function(e){$('#" + gridAjaxId + "').data('quabelorGridAjax').page(0);}");
                            }
                            else
                            {
                                evt.Change(item.ChangeEventHandler);
                            }
                        }).Value(item.InitialValue)
                        .Filter(FilterType.Contains)
                        .DataSource(source =>
                        {
                            source.Read(read =>
                            {
                                read.Action(item.ReadAction, item.ReadController);
                                if (!string.IsNullOrEmpty(item.ReadDataHandler))
                                {
                                    read.Data(item.ReadDataHandler);
                                }
                            });
                        })
                        .HtmlAttributes(item.HtmlAttributes)
                        .ToClientTemplate().ToString() + "</label>";
                    }
                case (GridAjaxFilterItemCtrlType.DependingComboBoxSelectedNotInParent):
                    {
                        // Unlike the dependent drop-down list below, this combo's enabled state
                        // comes from item.Enabled.
                        return label + " : " + helper.Kendo().ComboBox()
                        .Name(item.ID)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .Events(evt =>
                        {
                            if (string.IsNullOrEmpty(item.ChangeEventHandler))
                            {
                                evt.Change(p => "function(e){$('#" + gridAjaxId + "').data('quabelorGridAjax').page(0);}");
                            }
                            else
                            {
                                evt.Change(item.ChangeEventHandler);
                            }
                        })
                        .Value(item.InitialValue)
                        .Filter(FilterType.Contains)
                        .Enable(item.Enabled)
                        .DataSource(source =>
                        {
                            source.Read(read =>
                            {
                                // Same request shape as in GetFiltersComponents: the parent value
                                // under Filter1 and this combo's typed text under Filter2,
                                // re-queried on each keystroke through server filtering.
                                read.Action(item.ReadAction, item.ReadController).Data(p =>
                                {
                                return "function(e){" +
                                        "return {" +
                                        item.InputParameterNameFilter1 + ": $('#" + item.ParentFilterItemId + "').val()" + "," +
                                        item.InputParameterNameFilter2 + ": $('#" + item.ID + "').data('kendoComboBox').input.val()" +
                                        "};}";
                                });
                            }).ServerFiltering(true);
                        })
                        .HtmlAttributes(item.HtmlAttributes)
                        .ToClientTemplate().ToString() + "</label>";
                    }
                case (GridAjaxFilterItemCtrlType.DropDownList):
                    {
                        // Plain drop-down list: the default change handler resets the grid to page
                        // 0, and the optional data handler adds request data.
                        return label + " : " + helper.Kendo().DropDownList()
                        .Name(item.ID)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .Events(evt =>
                        {
                            if (string.IsNullOrEmpty(item.ChangeEventHandler))
                            {
                                evt.Change(p => "function(e){$('#" + gridAjaxId + "').data('quabelorGridAjax').page(0);}");
                            }
                            else
                            {
                                evt.Change(item.ChangeEventHandler);
                            }
                        }).Value(item.InitialValue)
                        .DataSource(source =>
                        {
                            source.Read(read =>
                            {
                                read.Action(item.ReadAction, item.ReadController);
                                if (!string.IsNullOrEmpty(item.ReadDataHandler))
                                {
                                    read.Data(item.ReadDataHandler);
                                }
                            });
                        })
                        .HtmlAttributes(item.HtmlAttributes)
                        .ToClientTemplate().ToString() + "</label>";
                    }
                case (GridAjaxFilterItemCtrlType.DependingDropDownListSelectedNotInParent):
                    {
                        // Always rendered disabled; each read sends only the parent element's
                        // value under InputParameterNameFilter1.
                        return label + " : " + helper.Kendo().DropDownList()
                        .Name(item.ID)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .Events(evt =>
                        {
                            if (string.IsNullOrEmpty(item.ChangeEventHandler))
                            {
                                evt.Change(p => "function(e){$('#" + gridAjaxId + "').data('quabelorGridAjax').page(0);}");
                            }
                            else
                            {
                                evt.Change(item.ChangeEventHandler);
                            }
                        })
                        .Value(item.InitialValue)
                        .DataSource(source =>
                        {
                            source.Read(read =>
                            {
                                read.Action(item.ReadAction, item.ReadController).Data(p =>
                                {
                                return "function(e){" +
                                        "return {" +
                                        item.InputParameterNameFilter1 + ": $('#" + item.ParentFilterItemId + "').val(),};}";
                                });
                            }).ServerFiltering(true);
                        })
                        .Enable(false)
                        .HtmlAttributes(item.HtmlAttributes)
                        .ToClientTemplate().ToString() + "</label>";
                    }
                case (GridAjaxFilterItemCtrlType.DatePicker):
                    {
                        // The date picker gets its enabled state, format, culture and min/max
                        // bounds from the item, plus any extra HTML attributes.
                        return label + " : " + helper.Kendo().DatePicker()
                        .Name(item.ID)
                        .Events(evt =>
                        {
                            if (string.IsNullOrEmpty(item.ChangeEventHandler))
                            {
                                evt.Change(p => "function(e){$('#" + gridAjaxId + "').data('quabelorGridAjax').page(0);}");
                            }
                            else
                            {
                                evt.Change(item.ChangeEventHandler);
                            }
                        })
                        .Value(item.InitialValue)
                        .Enable(!item.IsReadOnly)
                        .FormatProvider((DateFormat)item.FormatProviderValue)
                        .CultureInfo((DateCulture)item.CultureInfo)
                        .Min(item.MinValue)
                        .Max(item.MaxValue)
                        .HtmlAttributes(item.HtmlAttributes)
                        .ToClientTemplate().ToString() + "</label>";
                    }
                // A control type without a case falls through to the empty-string return below, so
                // its cell in GetDropDownFilterList stays empty.
                default:
                    break;
            }
            return string.Empty;
        }
    }

}
