/*
 * Builds the server-side HTML for an AJAX grid's filter bar, and the JavaScript that reads the
 * filter values back. GetFilterBarTagBuilder walks the filter items in order and renders one
 * widget per item type, wiring each change back to the grid so it reloads.
 * GetFilterFunctionContent walks the same items in the same order and emits statements that read
 * each widget's value into v0, v1… and return them keyed by controller parameter name. When an
 * item has no FilterItemId, both methods derive its element id from its position through
 * GetGridAjaxFilterItemName, so the two outputs only match if they see the same item list.
 * HandleColumnExtension adds grid columns for extension properties of extensible models.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core;
using QuabeLor.Pages.MVC;
using QuabeLor.Pages.Resources;
using QuabeLor.Pages.ViewModels;
using MioResources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Web.Hosting;
using System.Web.Mvc;
using Newtonsoft.Json;
using System.Web.Mvc.Html;
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages;
using QuabeLor.Core.Types;


namespace QuabeLor.Pages.HtmlHelpers
{
	public partial class MioWidgetFactory
	{
		/// <summary>
		/// Script put before the grid's own change handler of the filter bar's date pickers.
		/// </summary>
		public string ExtraDatePickerEvents { get; set; } = "";

		/// <summary>
		/// Returns one div holding every filter widget in item order; each case appends to
		/// InnerHtml, so earlier markup is kept.
		/// </summary>
		private TagBuilder GetFilterBarTagBuilder(GridAjaxFilterItemBuilder items, string gridAjaxId)
		{
			TagBuilder resultTag = new TagBuilder("div");
			resultTag.AddCssClass("grid-ajax-filter-bar-content");

			// The loop index is part of the generated element id, so reordering items changes the
			// ids of items without an explicit FilterItemId.
			for (int item = 0; item < items.Count(); item++)
			{
				ComboBoxBuilder itemCombo = null;
				DropDownListBuilder itemDrop = null;
				GridAjaxFilterItem itemGridFilter = items.ElementAt(item);
				// For example, grid id "orders-grid" at index 2 with no FilterItemId gives
				// "ordersgrid_filter-item-2". The id is generated by calling Replace on
				// gridAjaxId, so a null grid id only works for items that set FilterItemId.
				string filterItemIdToUse = string.IsNullOrEmpty(itemGridFilter.FilterItemId) ? GetGridAjaxFilterItemName(gridAjaxId, item) : itemGridFilter.FilterItemId;
				switch (itemGridFilter.Tipo)
				{
					case Enums.WidgetType.CHECK:
						// The inline script finds the checkbox inside the grid element and, on
						// change, calls page(0) on the grid object stored under the
						// 'quabelorGridAjax' data key, reloading from the first page.
						resultTag.InnerHtml += "<div class='inline-block filter-item'><label>" + Helper.Kendo().CheckBox().Label(itemGridFilter.Label)
																								   .Name(filterItemIdToUse)
																								   .HtmlAttributes(itemGridFilter.HtmlAttributes)?.ToString() + "</label></div>" +
							   "<script type='text/javascript'>$(function(){$('#" + filterItemIdToUse + "',$('#" + gridAjaxId + "')).change(function(){$('#" + gridAjaxId + "').data('quabelorGridAjax').page(0);});})</script>";
						break;
					case Enums.WidgetType.RADIO:
						string divs = "";
						// All radio buttons of the item share the name filterItemIdToUse, which
						// makes them one exclusive group; each option's value is its ID.
						foreach (NamedItem<long> item_ in itemGridFilter.ItensWidget)
						{
							divs += "<div class='radio-button-item'><label>";
							divs += System.Web.Mvc.Html.InputExtensions.RadioButton(this.Helper, filterItemIdToUse, item_.ID, itemGridFilter.HtmlAttributes)?.ToString();
							divs += item_.Name;
							divs += "</label></div>";
						}
						// Every RADIO item emits this script, and it binds all radios in the
						// filter bar. The off('change') call removes handlers bound by an earlier
						// copy, so each radio ends up with a single page(0) handler.
						resultTag.InnerHtml += "<div class='inline-block filter-item'>" + divs +
							"</div><script type='text/javascript'>$(function(){" +
							"$('[type=radio]',$('#" + gridAjaxId + " .grid-ajax-filter-bar-content')).off('change').change(function(){$('#" + gridAjaxId + "').data('quabelorGridAjax').page(0);});})</script>";
						break;
					case Enums.WidgetType.COMBO:
						itemCombo = Helper.Kendo().ComboBox()
						.Name(filterItemIdToUse)
						.DataValueField(itemGridFilter.ValueFieldName)
						.DataTextField("Name")
						.HtmlAttributes(itemGridFilter.HtmlAttributes)
						.Events(ex => ex
						.Change("window.quabelor.ajaxWidgetGrid.widgetChangeHandler")); ;

						// With AllOption the combo only shows placeholder text while nothing is
						// selected; no extra item is added.
						if (itemGridFilter.AllOption) itemCombo.Placeholder(itemGridFilter.AllOptionText);

						// Static items take precedence. Only when the list is null or empty does
						// the combo fetch its items by GET from DataSourceUrl, with filtering done
						// on the server.
						if (itemGridFilter.ItensWidget != null && itemGridFilter.ItensWidget.Count > 0)
						{
							itemCombo.BindTo(itemGridFilter.ItensWidget);
						}
						else
						{
							itemCombo.DataSource(source => source
												.Read(read => read
													.HttpMethod(System.Net.WebRequestMethods.Http.Get)
													.Url(itemGridFilter.DataSourceUrl)
														)
														.ServerFiltering(true));
						}

						resultTag.InnerHtml += "<div class='inline-block filter-item'><label>" + itemGridFilter.Label + "</label>" + itemCombo?.ToString() + "</div>";
						break;
					case Enums.WidgetType.DROPDOWNLIST:
						itemDrop = Helper.Kendo().DropDownList()
						.Name(filterItemIdToUse)
						.DataValueField(itemGridFilter.ValueFieldName)
						.DataTextField("Name")
						.HtmlAttributes(itemGridFilter.HtmlAttributes)
						.Events(ex => ex
						.Change("window.quabelor.ajaxWidgetGrid.widgetChangeHandler")); ;

						// Unlike the combo's placeholder, a Kendo option label is a selectable
						// first entry with an empty value.
						if (itemGridFilter.AllOption) itemDrop.OptionLabel(itemGridFilter.AllOptionText);

						if (itemGridFilter.ItensWidget != null && itemGridFilter.ItensWidget.Count > 0)
						{
							itemDrop.BindTo(itemGridFilter.ItensWidget);
						}
						else
						{
							itemDrop.DataSource(source => source
												.Read(read => read
													.HttpMethod(System.Net.WebRequestMethods.Http.Get)
													.Url(itemGridFilter.DataSourceUrl)
													)
													.ServerFiltering(true));
						}

						// A preset value is applied only to dropdown lists. Null or whitespace ids
						// leave the dropdown unselected.
						if (!string.IsNullOrWhiteSpace(itemGridFilter.DefaultSelectedID))
						{
							itemDrop.Value(itemGridFilter.DefaultSelectedID);
						}

						resultTag.InnerHtml += "<div class='inline-block filter-item'><label>" + itemGridFilter.Label + "</label>" + itemDrop?.ToString() + "</div>";
						break;
					case Enums.WidgetType.COMBOCASCADE:
						// The cascading combo starts disabled and does not load on its own; Kendo
						// enables and loads it once the widget with id ParentFilterItemId has a
						// value. That id must be the parent's rendered id, explicit or generated.
						itemCombo = Helper.Kendo().ComboBox()
						.Name(filterItemIdToUse)
						.DataValueField(itemGridFilter.ValueFieldName)
						.DataTextField("Name")
						.HtmlAttributes(itemGridFilter.HtmlAttributes)
						.Placeholder(QuabeLorPages.Todos)
						.Filter(FilterType.Contains)
						.Enable(false)
						.AutoBind(false)
						.CascadeFrom(itemGridFilter.ParentFilterItemId)
						.Events(ex => ex
						.Change("window.quabelor.ajaxWidgetGrid.widgetChangeHandler"));

						// Request data comes from a client object keyed by grid id and then item
						// id; the grid id must be a valid JavaScript property name for this path to
						// resolve, while the item id is read with bracket notation.
						itemCombo.DataSource(source => source
							.Read(read => read
								.HttpMethod("POST")
								.Url(itemGridFilter.DataSourceUrl)
								.Data("window.quabelor.ajaxWidgetGrid.gwidgetcomboCascadeConfigSource." + gridAjaxId + "['" + filterItemIdToUse + "'].getComboCascadeDataRequestInputs")));

						resultTag.InnerHtml += "<div class='inline-block filter-item'><label>" + itemGridFilter.Label + "</label>" + itemCombo?.ToString() + "</div>";
						break;
					case Enums.WidgetType.DROPDOWNLISTCASCADE:
						itemDrop = Helper.Kendo().DropDownList()
						.Name(filterItemIdToUse)
						.DataValueField(itemGridFilter.ValueFieldName)
						.DataTextField("Name")
						.HtmlAttributes(itemGridFilter.HtmlAttributes)
						.OptionLabel(QuabeLorPages.Todos)
						.Enable(false)
						.AutoBind(false)
						.CascadeFrom(itemGridFilter.ParentFilterItemId)
						.Events(ex => ex
						.Change("window.quabelor.ajaxWidgetGrid.widgetChangeHandler"));

						itemDrop.DataSource(source => source
							.Read(read => read
								.HttpMethod("POST")
								.Url(itemGridFilter.DataSourceUrl)
								.Data("window.quabelor.ajaxWidgetGrid.gwidgetcomboCascadeConfigSource." + gridAjaxId + "['" + filterItemIdToUse + "'].getComboCascadeDataRequestInputs")));

						resultTag.InnerHtml += "<div class='inline-block filter-item'><label>" + itemGridFilter.Label + "</label>" + itemDrop?.ToString() + "</div>";
						break;
					case Enums.WidgetType.DATETIMEPICKER:
						// The change expression is ExtraDatePickerEvents followed by a call that
						// passes the grid id to the client handler builder. With a null grid id,
						// only ExtraDatePickerEvents is used and the grid is not notified.
						resultTag.InnerHtml += "<div class='inline-block filter-item'><label>" + itemGridFilter.Label + "</label>" + Helper.Kendo().DateTimePicker()
							   .Name(filterItemIdToUse)
							   .Value((DateTime?)itemGridFilter.DateDefaultValue)
							   .HtmlAttributes(itemGridFilter.HtmlAttributes)
							   .Format(itemGridFilter.Format)
							   .Animation(false)
							   .Events(ex => ex.Change(gridAjaxId == null ? ExtraDatePickerEvents : ExtraDatePickerEvents + " window.quabelor.ajaxWidgetGrid.gridChangeKendoDateTimePickerHandlerBuilder('" + gridAjaxId + "')"))?.ToString() + "</div>";
						break;
					case Enums.WidgetType.DATEPICKER:
						// Same as the date-time picker but without a Format, so Kendo's default
						// date format applies.
						resultTag.InnerHtml += "<div class='inline-block filter-item'><label>" + itemGridFilter.Label + "</label>" + Helper.Kendo().DatePicker()
							   .Name(filterItemIdToUse)
							   .Value((DateTime?)itemGridFilter.DateDefaultValue)
							   .HtmlAttributes(itemGridFilter.HtmlAttributes)
							   .Animation(false)
							   .Events(ex => ex.Change(gridAjaxId == null ? ExtraDatePickerEvents : ExtraDatePickerEvents + " window.quabelor.ajaxWidgetGrid.gridChangeKendoDateTimePickerHandlerBuilder('" + gridAjaxId + "')"))?.ToString() + "</div>";
						break;
					case Enums.WidgetType.TEXTBOX:
						// Text boxes are rendered by the shared search-box builder rather than
						// inline here.
						resultTag.InnerHtml += FilterSearchBoxBuilder(itemGridFilter, filterItemIdToUse, gridAjaxId, false);
						break;
					// Unhandled widget types render nothing but still use up an index position.
					default:
						break;
				}
			}

			return resultTag;
		}

		/// <summary>
		/// Returns a JavaScript function body, with statements only and no function wrapper. For
		/// example, a CHECK item "active" and a TEXTBOX item "name" give "var v0 =
		/// $(...).is(':checked');var v1 = $(...).val();return {active:v0,name:v1,};". The trailing
		/// comma is valid in object literals.
		/// </summary>
		private string GetFilterFunctionContent(GridAjaxFilterItemBuilder itens, string gridAjaxId, bool addGridName = true)
		{
			StringBuilder sb = new StringBuilder();

			string dictValuesDeclarations = "";

			for (int item = 0; item < itens.Count(); item++)
			{
				GridAjaxFilterItem itemGridFilter = itens.ElementAt(item);
				string filterItemIdToUse = string.IsNullOrEmpty(itemGridFilter.FilterItemId) ? GetGridAjaxFilterItemName(gridAjaxId, item) : itemGridFilter.FilterItemId;;

				// Unscoped lookup by id. When addGridName is true, the next line replaces it with
				// a lookup restricted to the grid element.
				string itemvariableDeclaration = "var v" + item.ToString() + " = $('#" + filterItemIdToUse + "')";

				if (addGridName) itemvariableDeclaration = "var v" + item.ToString() + " = $('#" + filterItemIdToUse + "',$('#" + gridAjaxId + "'))";

				switch (itemGridFilter.Tipo)
				{
					case Enums.WidgetType.CHECK:
						string itemDeclaration = itemvariableDeclaration + ".is(':checked');";
						sb.Append(itemDeclaration);
						break;
					case Enums.WidgetType.RADIO:
						// Reads the value of the checked radio. If no radio is checked, val()
						// yields undefined.
						string itemRadioDeclaration = "var v" + item.ToString() + " = $('#" + filterItemIdToUse + ":checked',$('#" + gridAjaxId + "')).val();";
						if (!addGridName) itemRadioDeclaration = "var v" + item.ToString() + " = $('#" + filterItemIdToUse + ":checked').val();";
						sb.Append(itemRadioDeclaration);
						break;
					case Enums.WidgetType.COMBO:
					case Enums.WidgetType.COMBOCASCADE:
						// Cascading combos are read the same way as plain ones, through the Kendo
						// widget instance stored in jQuery data.
						string itemComboDeclaration = itemvariableDeclaration + ".data('kendoComboBox').value();";
						sb.Append(itemComboDeclaration);
						break;
					case Enums.WidgetType.DROPDOWNLIST:
					case Enums.WidgetType.DROPDOWNLISTCASCADE:
						string itemDropDeclaration = itemvariableDeclaration + ".data('kendoDropDownList').value();";
						sb.Append(itemDropDeclaration);
						break;
					case Enums.WidgetType.DATEPICKER:
						string itemDateDeclaration = itemvariableDeclaration + ".data('kendoDatePicker').value();";
						sb.Append(itemDateDeclaration);
						break;
					case Enums.WidgetType.DATETIMEPICKER:
						string itemDateTimeDeclaration = itemvariableDeclaration + ".data('kendoDateTimePicker').value();";
						sb.Append(itemDateTimeDeclaration);
						break;
					case Enums.WidgetType.TEXTBOX:
						string itemTextDeclaration = itemvariableDeclaration + ".val();";
						sb.Append(itemTextDeclaration);
						break;
					default:
						break;
				}

				// Each item adds a key-value pair whose key is its controller parameter name, so
				// two items with the same parameter name would produce a duplicate key, and the
				// later one wins.
				dictValuesDeclarations += itemGridFilter.InputParameterControllerName + ":v" + item.ToString() + ",";
			}

			string returnDeclaration = "return {" + dictValuesDeclarations + "};";
			sb.Append(returnDeclaration);
			return sb.ToString();
		}


		/// <summary>
		/// Only hyphens are removed from the grid id; the suffix keeps its own hyphens.
		/// </summary>
		private string GetGridAjaxFilterItemName(string gridAjaxId, int index)
		{
			return gridAjaxId.Replace("-", "") + "_" + "filter-item-" + index.ToString();
		}

		/// <summary>
		/// Creates a T instance to read its "ModelType" property through ReflectionCache. If T
		/// derives from ExtensibleModel of that type, it adds one column per table extension that
		/// is visible in lists.
		/// </summary>
		private void HandleColumnExtension<T>(GridColumnFactory<T> J) where T : class, new()
		{
			T teste = new T();

			if (ReflectionCache.Get<T>().Exists<Type>(teste, "ModelType"))
			{
				Type modalType = ReflectionCache.Get<T>().Get<Type>(teste, "ModelType");

				// IsSubclassOf on the closed generic type matches only when ExtensibleModel of
				// exactly ModelType is in T's base chain.
				if (typeof(T).IsSubclassOf(typeof(ExtensibleModel<>).MakeGenericType(modalType)))
				{
					List<TableExtensions> tableExtensions = TableExtensionsProvider.GetTableExtensios(ReflectionCache.Get<T>().Get<Type>(new T(), "ModelType"));

					foreach (TableExtensions item in tableExtensions)
					{
						if (item.VisibleInLists)
						{
							// The server template is empty, so the cell is filled only on the
							// client. "#: #" writes data.ExtensionProperty.<Name> HTML-encoded,
							// under the extension's display name.
							J.Template(t => { }).ClientTemplate("#:data.ExtensionProperty." + item.Name + "#").Title(item.DisplayName);
						}
					}
				}
			}
		}
	}
}
