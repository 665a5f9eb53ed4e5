using QuabeLor.Pages.HtmlHelpers.FullCalendar.Helper;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.HtmlHelpers.FullCalendar.Events
{
    /// <summary>
    /// Script fragments of the calendar's options, written by the _FullCalendar partial.
    /// </summary>
    public static class FullCalendar
    {
        /// <summary>The "events" option with the settings' Events list.</summary>
        public static string Events(Action<CalendarProperties> settings)
        {
            return "events:" + JsonConvert.SerializeObject(Build(settings).Events);
        }

        /// <summary>
        /// Script for the select callback: a selection starting on a disabled date calls
        /// ClientSideEvents.DisabledSelected, is cancelled and goes no further.
        /// </summary>
        public static string DisableDates(Action<CalendarProperties> settings)
        {
            CalendarProperties properties = Build(settings);
            string dates = JsonConvert.SerializeObject(properties.DisabledDates.Select(d => d.ToString("yyyy-MM-dd")));

            return "if (" + dates + ".indexOf(moment(arg.start).format('YYYY-MM-DD')) >= 0) {" +
                   (string.IsNullOrEmpty(properties.ClientSideEvents.DisabledSelected) ? "" : "quabelor.executeFunctionByName('" + properties.ClientSideEvents.DisabledSelected + "',null,arg);") +
                   "calendar.fullCalendar('unselect');" +
                   "return;" +
                   "}";
        }

        /// <summary>The "hiddenDays" option; empty when no day is hidden.</summary>
        public static IHtmlString HiddenDays(System.Collections.Generic.List<DayOfWeek> hiddenDays)
        {
            if (hiddenDays == null || hiddenDays.Count == 0)
                return MvcHtmlString.Empty;

            return MvcHtmlString.Create("hiddenDays: [" + string.Join(",", hiddenDays.Select(d => ((int)d).ToString())) + "]");
        }

        private static CalendarProperties Build(Action<CalendarProperties> settings)
        {
            CalendarProperties properties = new CalendarProperties();
            settings(properties);
            return properties;
        }
    }
}
