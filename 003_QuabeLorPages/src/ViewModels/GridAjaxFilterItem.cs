using QuabeLor.Core;
using MioResources;
using SIGE.Business.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class GridAjaxFilterItem.
    /// </summary>
    public class GridAjaxFilterItem
    {
        /// <summary>
        /// Gets or sets the name of the input parameter controller.
        /// </summary>
        /// <value>The name of the input parameter controller.</value>
        public string InputParameterControllerName { get; set; }
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label { get; set; }
        /// <summary>
        /// Gets or sets the tipo.
        /// </summary>
        /// <value>The tipo.</value>
        public Enums.WidgetType Tipo { get; set; }
        /// <summary>
        /// Gets or sets the itens widget.
        /// </summary>
        /// <value>The itens widget.</value>
        public List<QuabeLor.Core.Types.NamedItem> ItensWidget { get; set; }
        /// <summary>
        /// Gets or sets the filter item identifier.
        /// </summary>
        /// <value>The filter item identifier.</value>
        public string FilterItemId { get; set; }
        /// <summary>
        /// Gets or sets the parent filter item identifier.
        /// </summary>
        /// <value>The parent filter item identifier.</value>
        public string ParentFilterItemId { get; set; }
        /// <summary>
        /// Gets or sets the read action.
        /// </summary>
        /// <value>The read action.</value>
        public string ReadAction { get; set; }
        /// <summary>
        /// Gets or sets the read controller.
        /// </summary>
        /// <value>The read controller.</value>
        public string ReadController { get; set; }
        /// <summary>
        /// Gets or sets the read data handler.
        /// </summary>
        /// <value>The read data handler.</value>
        public string ReadDataHandler { get; set; }
        /// <summary>
        /// Gets or sets the change event handler.
        /// </summary>
        /// <value>The change event handler.</value>
        public string ChangeEventHandler { get; set; }
        /// <summary>
        /// Gets or sets the name of the value field.
        /// </summary>
        /// <value>The name of the value field.</value>
        public string ValueFieldName { get; set; }
        /// <summary>
        /// Gets or sets the date default value.
        /// </summary>
        /// <value>The date default value.</value>
        public DateTime? DateDefaultValue { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [all option].
        /// </summary>
        /// <value><c>true</c> if [all option]; otherwise, <c>false</c>.</value>
        public bool AllOption { get; set; }
        /// <summary>
        /// Gets or sets the name of the all option.
        /// </summary>
        /// <value>The name of the all option.</value>
        public string AllOptionText { get; set; }

        /// <summary>
        /// Gets or sets the name of the input parameter.
        /// </summary>
        /// <value>The name of the input parameter.</value>
        public string InputParameterNameFilter1 { get; set; }

        /// <summary>
        /// Gets or sets the name of the input parameter 2.
        /// </summary>
        /// <value>The name of the input parameter 2.</value>
        public string InputParameterNameFilter2 { get; set; }

        /// <summary>
        /// Gets or sets the default selected identifier.
        /// </summary>
        /// <value>The default selected identifier.</value>
        public string DefaultSelectedID { get; set; }

        /// <summary>
        /// Gets or sets the HTML attributes.
        /// </summary>
        /// <value>The HTML attributes.</value>
        public object HtmlAttributes { get; set; }

        /// <summary>
        /// Gets or sets the keyboard options.
        /// </summary>
        /// <value>The keyboard options.</value>
        public GridAjaxFilterItemKeyboardOptions KeyboardOptions { get;set; }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        public string Format { get; set; }

        /// <summary>Read URL of the combo box and drop-down items that have no ItensWidget.</summary>
        public string DataSourceUrl { get; set; }

        /// <summary>Sent to the filter bar's read actions as "tipoApplicationPage".</summary>
        public string TipoApplicationPage { get; set; }

        /// <summary>Sent to the filter bar's read actions as "dataSourceCustom".</summary>
        public string DataSourceCustom { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridAjaxFilterItem"/> class.
        /// </summary>
        public GridAjaxFilterItem()
        {
            // The all option is on by default and values bind to the ID field, matching the
            // builder method defaults.
            AllOption = true;
            ValueFieldName = "ID";
        }


    }

    /// <summary>
    /// Class GridAjaxFilterItemKeyboardOptions.
    /// </summary>
    public class GridAjaxFilterItemKeyboardOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether [show button].
        /// </summary>
        /// <value><c>true</c> if [show button]; otherwise, <c>false</c>.</value>
        public bool ShowButton { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GridAjaxFilterItemKeyboardOptions"/> is numeric.
        /// </summary>
        /// <value><c>true</c> if numeric; otherwise, <c>false</c>.</value>
        public bool Numeric { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridAjaxFilterItemKeyboardOptions"/> class.
        /// </summary>
        public GridAjaxFilterItemKeyboardOptions()
        {
            // The keyboard button is shown by default; Numeric stays false unless set.
            ShowButton = true;
        }
    }

    /// <summary>
    /// Class GridAjaxFilterItemBuilder.
    /// </summary>
    public class GridAjaxFilterItemBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GridAjaxFilterItemBuilder"/> class.
        /// </summary>
        public GridAjaxFilterItemBuilder()
        {
            // The list starts empty, so Count and ElementAt work before any item is added.
            List = new List<GridAjaxFilterItem>();
            
        }

        /// <summary>
        /// Gets or sets the list.
        /// </summary>
        /// <value>The list.</value>
        public List<GridAjaxFilterItem> List { get; set; }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="tipo">The tipo.</param>
        /// <param name="inputParameterControllerName">Name of the input parameter controller.</param>
        /// <param name="label">The label.</param>
        /// <param name="itensWidget">The itens widget.</param>
        /// <param name="changeEventHandler">The change event handler.</param>
        /// <param name="allOption">if set to <c>true</c> [all option].</param>
        /// <param name="valueFieldName">Name of the value field.</param>
        /// <param name="dateDefaultValue">The date default value.</param>
        /// <param name="filterItemId">The filter item identifier.</param>
        /// <param name="htmlAttributes">The HTML attributes.</param>
        /// <param name="keyboardOptions">The keyboard options.</param>
        /// <param name="allOptionText">Name of the all option.</param>
        /// <param name="format">The format.</param>
        /// <returns>GridAjaxFilterItemBuilder.</returns>
        public GridAjaxFilterItemBuilder AddItem(Enums.WidgetType tipo, string inputParameterControllerName, string label, List<QuabeLor.Core.Types.NamedItem> itensWidget = null, string changeEventHandler = "", 
            bool allOption = true, string valueFieldName = "ID", DateTime? dateDefaultValue = null, string filterItemId = "", object htmlAttributes = null, GridAjaxFilterItemKeyboardOptions keyboardOptions = null,
            string allOptionText = null, string format = null)
        {
            // A null all-option text takes the localized default; an empty string given by the
            // caller is kept as is.
            if (allOptionText == null) allOptionText = Strings.Todos;

            // KeyboardOptions and HtmlAttributes are stored as given and may be null.
            var item = new GridAjaxFilterItem {InputParameterControllerName = inputParameterControllerName, ItensWidget = itensWidget, Label = label, Tipo =tipo, 
                AllOption = allOption, AllOptionText =allOptionText, ChangeEventHandler = changeEventHandler, ValueFieldName=valueFieldName, DateDefaultValue=dateDefaultValue,
                FilterItemId=filterItemId, HtmlAttributes =htmlAttributes, KeyboardOptions = keyboardOptions, Format = format};
            List.Add(item);
            return this;
        }
        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tipo">The tipo.</param>
        /// <param name="inputParameterControllerName">Name of the input parameter controller.</param>
        /// <param name="label">The label.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="allOption">if set to <c>true</c> [all option].</param>
        /// <param name="valueFieldName">Name of the value field.</param>
        /// <param name="htmlAttributes">The HTML attributes.</param>
        /// <param name="allOptionText">Name of the all option.</param>
        /// <returns>GridAjaxFilterItemBuilder.</returns>
        public GridAjaxFilterItemBuilder AddItem<T>(Enums.WidgetType tipo, string inputParameterControllerName, string label, string propertyName = "",  bool allOption = true, string valueFieldName = "ID", object htmlAttributes = null, string allOptionText = null)
        {
            // With no property name, the name is taken from the DisplayName attribute on T. A type
            // without that attribute makes the cast give null and throws here.
            if (string.IsNullOrEmpty(propertyName))
            {
                propertyName = (typeof(T).GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute).DisplayName;
            }

            if (allOptionText == null) allOptionText = Strings.Todos;

            GridAjaxFilterItem item;
            // The widget items are loaded at once from the object context for T and the property
            // name, so this overload reads data while the filter is being built.
            item = new GridAjaxFilterItem
            {
                InputParameterControllerName = inputParameterControllerName,
                Label = label,
                Tipo = tipo,
                ItensWidget = CommonServices.GetObjectContext().GetNamedItemList(typeof(T), propertyName),
                AllOption = allOption,
                AllOptionText = allOptionText,
                ValueFieldName = valueFieldName,
                HtmlAttributes = htmlAttributes
            };
            List.Add(item);
            return this;
        }

        /// <summary>
        /// Adds the item ajax.
        /// </summary>
        /// <param name="tipo">The tipo.</param>
        /// <param name="inputParameterControllerName">Name of the input parameter controller.</param>
        /// <param name="label">The label.</param>
        /// <param name="filterItemId">The filter item identifier.</param>
        /// <param name="readAction">The read action.</param>
        /// <param name="readController">The read controller.</param>
        /// <param name="readDataHandler">The read data handler.</param>
        /// <param name="changeEventHandler">The change event handler.</param>
        /// <param name="allOption">if set to <c>true</c> [all option].</param>
        /// <param name="valueFieldName">Name of the value field.</param>
        /// <param name="defaultSelectedID">The default selected identifier.</param>
        /// <param name="htmlAttributes">The HTML attributes.</param>
        /// <param name="allOptionText">Name of the all option.</param>
        /// <returns>GridAjaxFilterItemBuilder.</returns>
        /// <exception cref="SIGE.Business.Exceptions.CInvalideArgumentException">GridAjaxFilterItemBuilder AddItemAjax - Only ComboBox OR DropDown widgets are allowed</exception>
        public GridAjaxFilterItemBuilder AddItemAjax(Enums.WidgetType tipo, string inputParameterControllerName, string label, string filterItemId, string readAction, string readController,
            string readDataHandler = "", string changeEventHandler = "", bool allOption = true, string valueFieldName = "ID", string defaultSelectedID = "", object htmlAttributes = null, string allOptionText = null)
        {
            // Ajax-loaded items are only allowed for ComboBox and DropDown; any other widget type
            // throws before the item is created.
            if (tipo != Enums.WidgetType.ComboBox && tipo != Enums.WidgetType.DropDown)
            {
                throw new CInvalideArgumentException("GridAjaxFilterItemBuilder AddItemAjax", "Only ComboBox OR DropDown widgets are allowed");
            }
            if (allOptionText == null) allOptionText = Strings.Todos;
            var item = new GridAjaxFilterItem
            {
                InputParameterControllerName = inputParameterControllerName,
                Label = label,
                Tipo = tipo,
                FilterItemId = filterItemId,
                ReadAction = readAction,
                ReadController = readController,
                ReadDataHandler = readDataHandler,
                ChangeEventHandler = changeEventHandler,
                AllOption = allOption,
                AllOptionText = allOptionText,
                ValueFieldName = valueFieldName,
                DefaultSelectedID = defaultSelectedID,
                HtmlAttributes = htmlAttributes
            };
            List.Add(item);
            return this;
        }

        /// <summary>
        /// Adds the cascade dependent item.
        /// </summary>
        /// <param name="tipo">The tipo.</param>
        /// <param name="inputParameterControllerName">Name of the input parameter controller.</param>
        /// <param name="label">The label.</param>
        /// <param name="readAction">The read action.</param>
        /// <param name="readController">The read controller.</param>
        /// <param name="parentFilterItemId">The parent filter item identifier.</param>
        /// <param name="filterItemId">The filter item identifier.</param>
        /// <param name="inputParameterNameFilter1">The input parameter name filter1.</param>
        /// <param name="inputParameterNameFilter2">The input parameter name filter2.</param>
        /// <param name="allOption">if set to <c>true</c> [all option].</param>
        /// <param name="valueFieldName">Name of the value field.</param>
        /// <param name="allOptionText">Name of the all option.</param>
        /// <returns>GridAjaxFilterItemBuilder.</returns>
        /// <exception cref="SIGE.Business.Exceptions.CInvalideArgumentException">
        /// GridAjaxFilterItemBuilder AddCascadeDependentItem - Only ComboBoxDependent OR DropDownDependent widgets are allowed
        /// or
        /// GridAjaxFilterItemBuilder AddCascadeDependentItem - For ComboBoxDependent inputParameterNameFilter2 is required
        /// </exception>
        public GridAjaxFilterItemBuilder AddCascadeDependentItem(Enums.WidgetType tipo, string inputParameterControllerName, string label, string readAction, string readController, string parentFilterItemId, string filterItemId, string inputParameterNameFilter1, string inputParameterNameFilter2 = "", bool allOption = true, string valueFieldName = "ID", string allOptionText = null)
        {
            // Dependent items must use a dependent widget type. A ComboBoxDependent also needs the
            // second filter parameter name, while a DropDownDependent can leave it empty.
            if (tipo != Enums.WidgetType.ComboBoxDependent && tipo != Enums.WidgetType.DropDownDependent)
            {
                throw new CInvalideArgumentException("GridAjaxFilterItemBuilder AddCascadeDependentItem", "Only ComboBoxDependent OR DropDownDependent widgets are allowed");
            }
            if (tipo == Enums.WidgetType.ComboBoxDependent && string.IsNullOrEmpty(inputParameterNameFilter2))
            {
                throw new CInvalideArgumentException("GridAjaxFilterItemBuilder AddCascadeDependentItem", "For ComboBoxDependent inputParameterNameFilter2 is required");
            }
            if (allOptionText == null) allOptionText = Strings.Todos;

            var item = new GridAjaxFilterItem
            {
                InputParameterControllerName = inputParameterControllerName,
                Label = label,
                Tipo = tipo,
                ReadAction = readAction,
                ReadController = readController,
                FilterItemId = filterItemId,
                ParentFilterItemId = parentFilterItemId,
                InputParameterNameFilter1 = inputParameterNameFilter1,
                InputParameterNameFilter2 = inputParameterNameFilter2,
                AllOption = allOption,
                AllOptionText = allOptionText,
                ValueFieldName = valueFieldName
            };
            List.Add(item);
            return this;
        }
        /// <summary>
        /// Adds the cascade parent item.
        /// </summary>
        /// <param name="tipo">The tipo.</param>
        /// <param name="inputParameterControllerName">Name of the input parameter controller.</param>
        /// <param name="label">The label.</param>
        /// <param name="filterItemId">The filter item identifier.</param>
        /// <param name="readAction">The read action.</param>
        /// <param name="readController">The read controller.</param>
        /// <param name="allOption">if set to <c>true</c> [all option].</param>
        /// <param name="valueFieldName">Name of the value field.</param>
        /// <param name="allOptionText">Name of the all option.</param>
        /// <returns>GridAjaxFilterItemBuilder.</returns>
        /// <exception cref="SIGE.Business.Exceptions.CInvalideArgumentException">GridAjaxFilterItemBuilder AddCascadeParentItem - Only ComboBox OR DropDown widgets are allowed</exception>
        public GridAjaxFilterItemBuilder AddCascadeParentItem(Enums.WidgetType tipo, string inputParameterControllerName, string label, string filterItemId, string readAction, string readController, bool allOption = true, string valueFieldName = "ID", string allOptionText = null)
        {
            // A cascade parent must be a plain ComboBox or DropDown, the same rule as for ajax
            // items.
            if (tipo != Enums.WidgetType.ComboBox && tipo != Enums.WidgetType.DropDown)
            {
                throw new CInvalideArgumentException("GridAjaxFilterItemBuilder AddCascadeParentItem", "Only ComboBox OR DropDown widgets are allowed");
            }
            if (allOptionText == null) allOptionText = Strings.Todos;
            var item = new GridAjaxFilterItem
            {
                InputParameterControllerName = inputParameterControllerName,
                Label = label,
                Tipo = tipo,
                ReadAction = readAction,
                ReadController = readController,
                FilterItemId = filterItemId,
                AllOption = allOption,
                AllOptionText = allOptionText,
                ValueFieldName = valueFieldName
            };
            List.Add(item);
            return this;
        }

        /// <summary>
        /// Counts this instance.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public int Count()
        {
            // Count and ElementAt pass through to the list; ElementAt throws for an index outside
            // the range from zero to Count minus one.
            return List.Count();
        }
        /// <summary>
        /// Elements at.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>GridAjaxFilterItem.</returns>
        public GridAjaxFilterItem ElementAt(Int32 index)
        {
            return List.ElementAt(index);
        }

    }
}
