/*
 * Builds a grid's filter bar as one HTML string meant to sit inside a Kendo client-side template:
 * a div holding one labelled widget per filter item, chosen by the item's widget type. Each widget
 * is named by the item's own id or, when that is empty, by a name built from the grid id and the
 * item's position. Checkbox and radio items bring inline scripts that reload the grid's data
 * source when they change. List widgets either bind to the item's own entries or read from server
 * actions, and cascading lists read using their parent's current value.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Enums;
using QuabeLor.Pages.Models;
using QuabeLor.Pages.Resources;
using QuabeLor.Pages.ViewModels;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory
    {
        /// <summary>
        /// Returns the rendered outer div. Items are added in enumeration order, so the bar shows
        /// widgets left to right in the order the builder holds them.
        /// </summary>
        private string GetFilterBarTagBuilderAsClientTemplate(GridAjaxFilterItemBuilder items, String gridAjaxId)
        {
            TagBuilder content = new TagBuilder("div");
            content.AddCssClass("grid-ajax-filter-bar-content");

            // The index is needed, not just the item, because it feeds the fallback name when an
            // item has no id of its own.
            for (int i = 0; i < items.Count(); i++)
            {
                var item = items.ElementAt(i);
                // The resolved name becomes both the widget's name and its DOM id, which the
                // scripts and cascade lookups below select by.
                var filterItemIdToUse = String.IsNullOrEmpty(item.FilterItemId) ? GetGridAjaxFilterItemName(gridAjaxId, i) : item.FilterItemId;
                switch (item.Tipo)
                {
                    case WidgetType.CheckBox:
                        // The script looks up the checkbox only inside the grid's own element, so
                        // two grids on one page can reuse a filter id. Any tick or untick re-reads
                        // the grid's data source, which re-applies the filters.
                        content.InnerHtml += "<div class='inline-block filter-item'><label>" + Helper.Kendo().CheckBox().Label(item.Label).Name(filterItemIdToUse).HtmlAttributes(item.HtmlAttributes).ToClientTemplate() + "</label></div>" +
                            "<script type='text/javascript'>$(function(){$('#" + filterItemIdToUse + "',$('#" + gridAjaxId + "')).change(function(){$('#" + gridAjaxId + "').data('kendoGrid').dataSource.read();});})</script>";
                        break;

                    case WidgetType.RadioButton:
                        String radioHtml = "";
                        // Every option is rendered with the same name, so the radios form one
                        // group whose checked value is the entry's ID.
                        foreach (NamedItem<long> itemInComboBox in item.ItensWidget)
                        {
                            radioHtml += "<div class='radio-button-item'><label>";
                            radioHtml += Helper.RadioButton(filterItemIdToUse, itemInComboBox.ID, item.HtmlAttributes);
                            radioHtml += itemInComboBox.Name;
                            radioHtml += "</label></div>";
                        }
                        // The handler binds to every radio in this grid's filter bar, not only
                        // this item's. Calling off('change') first clears earlier change handlers,
                        // so a bar with several radio items still ends with one reload per change.
                        content.InnerHtml += "<div class='inline-block filter-item'>" + radioHtml + "</div>" +
                            "<script type='text/javascript'>$(function(){$('[type=radio]',$('#" + gridAjaxId + " .grid-ajax-filter-bar-content')).off('change').change(function(){$('#" + gridAjaxId + "').data('kendoGrid').dataSource.read();});})</script>";
                        break;

                    case WidgetType.ComboBox:
                        var builder = Helper.Kendo().ComboBox()
                                       .Name(filterItemIdToUse)
                                       .DataValueField(item.ValueFieldName)
                                       .DataTextField("Name")
                                       .HtmlAttributes(item.HtmlAttributes)
                                       .Events(x => x.DataBound("onDataBoundGridAjaxItemInFilterBar"));

                        // For a ComboBox the "all" choice is only a placeholder shown while
                        // nothing is selected, not a real entry.
                        if (item.AllOption)
                            builder = builder.Placeholder(item.AllOptionText);

                        // Entries supplied with the item are bound locally. With null or an empty
                        // list, the widget instead reads from the server action, passing the
                        // filter name, page type and custom source as route values.
                        if (item.ItensWidget != null && item.ItensWidget.Count > 0)
                        {
                            builder.BindTo(item.ItensWidget);
                        }
                        else
                        {
                            builder.DataSource(ds => ds.Read(read => read.Action("ObterDadosParaComboBoxInFilterBar", null, new RouteValueDictionary() {{"filterParameterName", filterItemIdToUse}, {"tipoApplicationPage", item.TipoApplicationPage }, { "dataSourceCustom", item.DataSourceCustom } })));
                        }

                        content.InnerHtml += "<div class='inline-block filter-item'><label>" + item.Label + "</label>" + builder.ToClientTemplate() + "</div>";
                        break;

                    case WidgetType.DropDownList:

                        var ddlBuilder = Helper.Kendo().DropDownList()
                                       .Name(filterItemIdToUse)
                                       .DataValueField(item.ValueFieldName)
                                       .DataTextField("Name")
                                       .HtmlAttributes(item.HtmlAttributes)
                                       .Events(x => x.DataBound("onDataBoundGridAjaxItemInFilterBar"));

                        // For a DropDownList the "all" choice is an option label, an empty-valued
                        // first entry the user can pick.
                        if (item.AllOption)
                            ddlBuilder = ddlBuilder.OptionLabel(item.AllOptionText);

                        if (item.ItensWidget != null && item.ItensWidget.Count > 0)
                        {
                            ddlBuilder.BindTo(item.ItensWidget);
                        }
                        else
                        {
                            ddlBuilder.DataSource(ds => ds.Read(read => read.Action("ObterDadosParaDropDownListInFilterBar", null, new RouteValueDictionary() { { "filterParameterName", filterItemIdToUse }, { "tipoApplicationPage", item.TipoApplicationPage }, { "dataSourceCustom", item.DataSourceCustom } })));
                        }

                        // A default is applied only when the id has non-whitespace text, so an
                        // empty or blank id leaves the list on its option label or first entry.
                        if (!String.IsNullOrWhiteSpace(item.DefaultSelectedID))
                            ddlBuilder = ddlBuilder.Value(item.DefaultSelectedID);

                        content.InnerHtml += "<div class='inline-block filter-item'><label>" + item.Label + "</label>" + ddlBuilder.ToClientTemplate() + "</div>";
                        break;

                    // This cascading ComboBox starts disabled and unbound. CascadeFrom enables it
                    // and triggers a read once the parent has a value, and typed text filters
                    // entries by prefix.
                    case WidgetType.CascadeDropDownList:
                        var cddlBuilder = Helper.Kendo().ComboBox()
                                       .Name(filterItemIdToUse)
                                       .DataValueField(item.ValueFieldName)
                                       .DataTextField("Name")
                                       .HtmlAttributes(item.HtmlAttributes)
                                       .Placeholder(QuabeLorPages.Todos)
                                       .Filter(FilterType.StartsWith)
                                       .Enable(false)
                                       .AutoBind(false)
                                       .CascadeFrom(item.ParentFilterItemId)
                                       .Events(x => x.DataBound("onDataBoundGridAjaxItemInFilterBar")
                           );
                        // The request data is a JavaScript function that uses the parent id as the
                        // object key and reads the parent's value by its name attribute within
                        // this grid. For example, a parent id "Region" sends {Region: <value of
                        // [name=Region] inside the grid>}.
                        cddlBuilder.DataSource(ds => ds.Read(read => read.Action("ObterDadosComboBoxCascadeFilter", null, new RouteValueDictionary() { { "filterParameterName", filterItemIdToUse }, { "parentFilterParameterName", item.ParentFilterItemId }, { "tipoApplicationPage", item.TipoApplicationPage } })
                                                               .Data(@"function() {
                                                                                  return {
                                                                                          " + item.ParentFilterItemId + @": $('[name=" + item.ParentFilterItemId + @"]', $('#" + gridAjaxId + @"')).val()
                                                                                          };
                                                                                  }")));
                        cddlBuilder.ToClientTemplate();

                        content.InnerHtml += "<div class='inline-block filter-item'><label>" + item.Label + "</label>" + cddlBuilder + "</div>";
                        break;

                    case WidgetType.CascadeDropDown:
                        var cascadeDropDownBuilder = Helper.Kendo().DropDownList()
                                       .Name(filterItemIdToUse)
                                       .DataValueField(item.ValueFieldName)
                                       .DataTextField("Name")
                                       .HtmlAttributes(item.HtmlAttributes)
                                       .OptionLabel(QuabeLorPages.Todos)
                                       .Enable(false)
                                       .AutoBind(false)
                                       .CascadeFrom(item.ParentFilterItemId)
                                       .Events(x => x.DataBound("onDataBoundGridAjaxItemInFilterBar")
                           );
                        // Reads from a different server action than the cascading ComboBox, but
                        // sends the same route values and the same parent-value function.
                        cascadeDropDownBuilder.DataSource(ds => ds.Read(read => read.Action("ObterDadosDataSourceCascadeFilter", null, new RouteValueDictionary() { { "filterParameterName", filterItemIdToUse }, { "parentFilterParameterName", item.ParentFilterItemId }, { "tipoApplicationPage", item.TipoApplicationPage } })
                                                                  .Data(@"function() {
                                                                                  return {
                                                                                          " + item.ParentFilterItemId + @": $('[name=" + item.ParentFilterItemId + @"]', $('#" + gridAjaxId + @"')).val()
                                                                                          };
                                                                                  }")));

                        content.InnerHtml += "<div class='inline-block filter-item'><label>" + item.Label + "</label>" + cascadeDropDownBuilder.ToClientTemplate() + "</div>";
                        break;

                    // Animation is turned off, so the calendar opens and closes without a
                    // transition. The item's date default fills the initial value.
                    case WidgetType.DatePicker:
                        content.InnerHtml += "<div class='inline-block filter-item'><label>" + item.Label + "</label>" +
                            Helper.Kendo().DatePicker().Name(filterItemIdToUse).Value(item.DateDefaultValue).HtmlAttributes(item.HtmlAttributes)
                                .Animation(false)
                                .Events(x => x.DataBound("onDataBoundGridAjaxItemInFilterBar"))
                            .ToClientTemplate()
                            + "</div>";
                        break;

                    // Same as the date picker but with a time part, taking its initial value from
                    // the same date default field.
                    case WidgetType.DateTimePicker:
                        content.InnerHtml += "<div class='inline-block filter-item'><label>" + item.Label + "</label>" +
                            Helper.Kendo().DateTimePicker().Name(filterItemIdToUse).Value(item.DateDefaultValue).HtmlAttributes(item.HtmlAttributes)
                                .Animation(false)
                                .Events(x => x.DataBound("onDataBoundGridAjaxItemInFilterBar"))
                            .ToClientTemplate()
                           + "</div>";

                        break;

                    // The search box markup comes entirely from FilterSearchBoxBuilder, which gets
                    // the item, its resolved name and the grid id.
                    case WidgetType.SearchBoxInFilterBar:

                        content.InnerHtml += FilterSearchBoxBuilder(item, filterItemIdToUse, gridAjaxId, true);

                        break;
                }
            }

            // TagBuilder.ToString renders the full element, so the caller gets the outer div with
            // its class and all the concatenated widget markup.
            return content.ToString();
        }
    }
}
