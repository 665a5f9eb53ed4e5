/*
 * Four string slots for client-side calendar handlers: cell click, event click, disabled selection
 * and the end of an event drop.
 */
using System;

namespace QuabeLor.Pages.HtmlHelpers.FullCalendar.Helper
{
    public class ClientSideEvents
    {
        public String CellClick { get; set; }
        public String EventClick { get; set; }
        public String DisabledSelected { get; set; }
        public String EndEventDropCallback { get; set; }
    }
}
