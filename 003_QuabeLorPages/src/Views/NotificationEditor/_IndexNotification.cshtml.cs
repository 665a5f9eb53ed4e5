namespace QuabeLor.Pages.Views.NotificationEditor {
    #line 3 "..\..\Areas\Resources\Views\NotificationEditor\_IndexNotification.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    using QuabeLor.Pages.Notifications;
    using RazorGenerator.Mvc;
    using System;
    using System.IO;
    using System.Linq;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/NotificationEditor/_IndexNotification.cshtml")]
    public class _IndexNotification : System.Web.Mvc.WebViewPage<dynamic> {
        public _IndexNotification() {
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Resources\Views\NotificationEditor\_IndexNotification.cshtml"
   
    string read = ViewBag.ReadAction;
    string controller = ViewBag.ReadController;
    string dataBound = ViewBag.OnDataBound;

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 8 "..\..\Areas\Resources\Views\NotificationEditor\_IndexNotification.cshtml"
Write(Html.Kendo()
    .Grid<Notification>()
	.Name("grid-notification")
	.Columns(cols =>
	{
		cols.Bound(p => p.ID).Hidden();
		cols.Bound(p => p.FileName).Title("File name");
		cols.Bound(p => p.Group).Title("Group");
		cols.Bound(p => p.Name).Title("Name");
	})
	.Sortable(sortable => sortable.AllowUnsort(false))
	.Scrollable()
	.Selectable(selectable => selectable
		.Mode(GridSelectionMode.Single)
		.Type(GridSelectionType.Row)
	)
	.DataSource(dataSource => dataSource.Ajax()
		.PageSize(25)
		.Model(m => { m.Id(p => p.ID); })
		.Sort(sort => sort.Add("Name").Ascending())
		.Read(r => r.Action(read, controller).Type(HttpVerbs.Post))
	)
	.Events(events => events.DataBound(dataBound))
);

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
