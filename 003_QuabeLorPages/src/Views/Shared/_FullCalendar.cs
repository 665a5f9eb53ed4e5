#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using QuabeLor;
    using QuabeLor.Core;
    using QuabeLor.Core.Services;
    using QuabeLor.Pages;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.ViewModels;
    using Newtonsoft.Json;
    using Telerik.Reporting;
    using Telerik.Reporting.Processing;

    #line default
    #line hidden
    using System.Web.UI;
    using QuabeLor.Pages.HtmlHelpers.FullCalendar;
    using QuabeLor.Pages.HtmlHelpers.FullCalendar.Events;
    using QuabeLor.Pages.HtmlHelpers.FullCalendar.Helper;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_FullCalendar.cshtml")]
    public partial class _FullCalendar : System.Web.Mvc.WebViewPage<Action<CalendarProperties>>
    {
        public _FullCalendar()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Shared\_FullCalendar.cshtml"
  
    CalendarProperties calendarProperty = new CalendarProperties();
    Model(calendarProperty);

    
    #line default
    #line hidden
WriteLiteral("\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\'", 206), Tuple.Create("\'", 230)
, Tuple.Create(Tuple.Create("", 211), Tuple.Create<System.Object, System.Int32>(calendarProperty.ID
, 211), false)
);

WriteLiteral(">\r\n</div>\r\n\r\n<script>\r\n    $(function () {\r\n    var calendar = $(\"#");

            
            #line 9 "..\..\Views\Shared\_FullCalendar.cshtml"
                   Write(calendarProperty.ID);

            
            #line default
            #line hidden
WriteLiteral("\").fullCalendar({\r\n");

WriteLiteral("    ");

            
            #line 10 "..\..\Views\Shared\_FullCalendar.cshtml"
Write(calendarProperty.EventsSource == null ? MvcExtensions.Raw(FullCalendar.Events(Model)) : MvcExtensions.Raw(calendarProperty.EventsSource.Render()));

            
            #line default
            #line hidden
WriteLiteral(",\r\n        locale: \'pt\',\r\n        firstDay:");

            
            #line 12 "..\..\Views\Shared\_FullCalendar.cshtml"
            Write(calendarProperty.FirstDay);

            
            #line default
            #line hidden
WriteLiteral(",\r\n        header: {\r\n            left: \'prev,next today\',\r\n            cen" +
"ter: \'title\',\r\n            //right: \'dayGridMonth\'\r\n        },\r\n        plugin" +
"s: [\"dayGrid\"],\r\n        eventRender: function (event, element) {\r\n            " +
"element.find(\'span.fc-title\').html(element.find(\'span.fc-title\').text());\r\n  " +
"      },\r\n        defaultDate: \'");

            
            #line 19 "..\..\Views\Shared\_FullCalendar.cshtml"
                  Write(MvcExtensions.Raw(calendarProperty.DefaultDate.ToString("yyyy-MM-dd")));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        navLinks: true,\r\n        businessHours: true,\r\n        editable" +
": true,\r\n        eventDrop: function(info) {\r\n");

WriteLiteral("        ");

            
            #line 23 "..\..\Views\Shared\_FullCalendar.cshtml"
   Write(calendarProperty.ClientSideEvents.EndEventDropCallback);

            
            #line default
            #line hidden
WriteLiteral(";\r\n        },\r\n        selectable: ");

            
            #line 25 "..\..\Views\Shared\_FullCalendar.cshtml"
               Write(calendarProperty.Selectable.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n        select: function (arg, end) {\r\n            console.log(moment(arg.sta" +
"rt).format(\'MM/DD/YYYY\'));\r\n");

WriteLiteral("            ");

            
            #line 28 "..\..\Views\Shared\_FullCalendar.cshtml"
       Write(MvcExtensions.Raw(calendarProperty.DisabledDates == null ? "" : FullCalendar.DisableDates(Model)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 29 "..\..\Views\Shared\_FullCalendar.cshtml"
             if(!string.IsNullOrEmpty(calendarProperty.ClientSideEvents.CellClick)) {
                
            
            #line default
            #line hidden
WriteLiteral("                 ");

WriteLiteral("quabelor.executeFunctionByName(\'");

            
            #line 30 "..\..\Views\Shared\_FullCalendar.cshtml"
                                                                   Write(calendarProperty.ClientSideEvents.CellClick);

            
            #line default
            #line hidden
WriteLiteral("\',null,arg)");

WriteLiteral("\r\n");

            
            #line 31 "..\..\Views\Shared\_FullCalendar.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        },\r\n        eventClick: function(info){\r\n");

            
            #line 33 "..\..\Views\Shared\_FullCalendar.cshtml"
             if(!string.IsNullOrEmpty(calendarProperty.ClientSideEvents.EventClick)) {
                
            
            #line default
            #line hidden
WriteLiteral("                 ");

WriteLiteral("quabelor.executeFunctionByName(\'");

            
            #line 34 "..\..\Views\Shared\_FullCalendar.cshtml"
                                                                    Write(calendarProperty.ClientSideEvents.EventClick);

            
            #line default
            #line hidden
WriteLiteral("\',null,info)");

WriteLiteral("\r\n");

            
            #line 35 "..\..\Views\Shared\_FullCalendar.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("    },\r\n        dayClick: function (date, jsEvent, view) {\r\n            return" +
" false;\r\n    },\r\n        navLinks:false,\r\n        editable: ");

            
            #line 39 "..\..\Views\Shared\_FullCalendar.cshtml"
             Write(calendarProperty.Editable.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n");

WriteLiteral("        ");

            
            #line 40 "..\..\Views\Shared\_FullCalendar.cshtml"
   Write(FullCalendar.HiddenDays(calendarProperty.HiddenDays));

            
            #line default
            #line hidden
WriteLiteral("\r\n       });\r\n    });\r\n</script>");

        }
    }
}
#pragma warning restore 1591
