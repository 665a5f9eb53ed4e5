using System;
using System.Collections.Generic;

namespace QuabeLor.Pages.HtmlHelpers.FullCalendar.Helper
{
    /// <summary>
    /// Settings of the calendar the _FullCalendar partial draws. Its events are EventsSource when set,
    /// otherwise the list Events.
    /// </summary>
    public class CalendarProperties
    {
        public CalendarProperties()
        {
            ID = "calendar";
            DefaultDate = DateTime.Today;
            FirstDay = 1;
            ClientSideEvents = new ClientSideEvents();
            Events = new List<CalendarEvents>();
        }

        public string ID { get; set; }

        public DateTime DefaultDate { get; set; }

        /// <summary>First day of the week, 0 = Sunday.</summary>
        public int FirstDay { get; set; }

        public bool Selectable { get; set; }

        public bool Editable { get; set; }

        public EventSource EventsSource { get; set; }

        public List<CalendarEvents> Events { get; set; }

        /// <summary>Days that cannot be selected; selecting one calls ClientSideEvents.DisabledSelected.</summary>
        public List<DateTime> DisabledDates { get; set; }

        /// <summary>Week days not shown.</summary>
        public List<DayOfWeek> HiddenDays { get; set; }

        public ClientSideEvents ClientSideEvents { get; set; }
    }
}
