/*
 * Holds settings for a list widget: a title, a callback that configures a Kendo ListView Ajax data
 * source of lvUtilizadoresList rows, and click and text strings for two buttons.
 */
using System;
using helps = QuabeLor.Pages.Classe;

namespace QuabeLor.Pages.Models
{
    public class WidgetTurmaListView
    {
        public string Title
        {
            get;
            set;
        }
        /// <summary>
        /// Stored as a delegate rather than a built data source, so the setup runs only when
        /// something invokes it with a builder.
        /// </summary>
        public Action<Kendo.Mvc.UI.Fluent.ListViewAjaxDataSourceBuilder<ViewModels.lvUtilizadoresList>> DataSourceConfigurator
        {
            get;
            set;
        }
        /// <summary>
        /// Pairs with btn1text, as btn2click pairs with btn2text; all are plain strings with no
        /// checks.
        /// </summary>
        public string btn1click
        {
            get;
            set;
        }
        public string btn1text
        {
            get;
            set;
        }
        public string btn2click
        {
            get;
            set;
        }
        public string btn2text
        {
            get;
            set;
        }
    }
}
