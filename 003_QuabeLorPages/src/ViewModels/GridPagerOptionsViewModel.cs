using System;
using System.Collections.Generic;
using System.Web;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class GridPagerOptionsViewModel.
    /// </summary>
    public class GridPagerOptionsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GridPagerOptionsViewModel"/> class.
        /// </summary>
        public GridPagerOptionsViewModel()
        {
            // Multiple selection is off and the pager is shown by default. PageSize stays at zero
            // and FilterItens stays null until the caller sets them, so a view reading them should
            // expect those values.
            MultiSelect = false;
            ShowPager = true;
        }
        /// <summary>
        /// Gets or sets the grid identifier.
        /// </summary>
        /// <value>The grid identifier.</value>
        public string GridId { get; set; }
        /// <summary>
        /// Gets or sets the container identifier.
        /// </summary>
        /// <value>The container identifier.</value>
        public string ContainerId { get; set; }
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public string Width { get; set; }
        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>The size of the page.</value>
        public int PageSize { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [show pager].
        /// </summary>
        /// <value><c>true</c> if [show pager]; otherwise, <c>false</c>.</value>
        public bool ShowPager { get; set; }
        /// <summary>
        /// Gets or sets the name of the read controller.
        /// </summary>
        /// <value>The name of the read controller.</value>
        public string ReadControllerName { get; set; }
        /// <summary>
        /// Gets or sets the name of the read action.
        /// </summary>
        /// <value>The name of the read action.</value>
        public string ReadActionName { get; set; }
        /// <summary>
        /// Gets or sets the read action data parameters handler.
        /// </summary>
        /// <value>The read action data parameters handler.</value>
        public string ReadActionDataParametersHandler { get; set; }
        /// <summary>
        /// Gets or sets the model identifier.
        /// </summary>
        /// <value>The model identifier.</value>
        public string ModelId { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [draw extra buttons].
        /// </summary>
        /// <value><c>true</c> if [draw extra buttons]; otherwise, <c>false</c>.</value>
        public bool DrawExtraButtons { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [draw information].
        /// </summary>
        /// <value><c>true</c> if [draw information]; otherwise, <c>false</c>.</value>
        public bool DrawInfo { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [automatic bind].
        /// </summary>
        /// <value><c>true</c> if [automatic bind]; otherwise, <c>false</c>.</value>
        public bool AutoBind { get; set; }
        /// <summary>
        /// Gets or sets the sort field.
        /// </summary>
        /// <value>The sort field.</value>
        public string SortField { get; set; }
        /// <summary>
        /// Gets or sets the sort dir.
        /// </summary>
        /// <value>The sort dir.</value>
        public string SortDir { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [multi select].
        /// </summary>
        /// <value><c>true</c> if [multi select]; otherwise, <c>false</c>.</value>
        public bool MultiSelect { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid buttons on top].
        /// </summary>
        /// <value><c>true</c> if [grid buttons on top]; otherwise, <c>false</c>.</value>
        public bool GridButtonsOnTop { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [grid in full page].
        /// </summary>
        /// <value><c>true</c> if [grid in full page]; otherwise, <c>false</c>.</value>
        public bool GridInFullPage { get; set; }

        /// <summary>
        /// Gets or sets the URL of the icon.
        /// </summary>
        /// <value>The URL of the icon.</value>
        public string IconUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [to client template].
        /// </summary>
        /// <value><c>true</c> if [to client template]; otherwise, <c>false</c>.</value>
        public bool ToClientTemplate { get; set; }

        /// <summary>
        /// Gets or sets the HTML attributes.
        /// </summary>
        /// <value>The HTML attributes.</value>
        public IDictionary<string, object> HtmlAttributes { get; set; }

        /// <summary>
        /// Gets or sets the events.
        /// </summary>
        /// <value>The events.</value>
        public Action<GridEventBuilder> Events { get; set; }

        /// <summary>Sorting is done by the read action, one column at a time.</summary>
        public bool BackendSorting { get; set; }

        /// <summary>Id of the row template; empty for none.</summary>
        public string ClientRowTemplate { get; set; }

        public GridSelectionMode GridSelectionMode { get; set; }

        /// <summary>
        /// Gets or sets the filter itens.
        /// </summary>
        /// <value>The filter itens.</value>
        public GridAjaxFilterItemBuilder FilterItens { get; set; }
    }
}
