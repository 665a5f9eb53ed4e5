using System;

namespace QuabeLor.Pages.HtmlHelpers.FullCalendar.Helper
{
    public class EventSource
    {
        public String Url { get; set; }
        public String Method { get; set; }
        public String ExtraParamsHandler { get; set; }
        public String Failure { get; set; }

        public string Render()
        {
            // Builds the events option as script text. ExtraParamsHandler is called by name
            // through quabelor.executeFunctionByName on each fetch. Failure is inserted as raw
            // script and left out when null or empty.
            return "events:{url:'" + Url + "',method:'" + Method + "',data:function(){return quabelor.executeFunctionByName('" + ExtraParamsHandler + "');}," + (string.IsNullOrEmpty(Failure) ? "" : "failure:" + Failure) + "}";
        }
    }
}
