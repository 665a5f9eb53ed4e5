/*
 * Event record for the FullCalendar JavaScript library; the lowercase property names match its
 * event fields, and start and end are kept as strings.
 */
using System;

namespace QuabeLor.Pages.HtmlHelpers.FullCalendar.Helper
{
    public class CalendarEvents
    {
        public long id { get; set; }
        public string start { get; set; }
        public string end { get; set; }
        public string title { get; set; }
        public Boolean allDay { get; set; }
        public string rendering { get; set; }
        public string color { get; set; }
        
        public Object extendedProps { get; set; }
    }
}
