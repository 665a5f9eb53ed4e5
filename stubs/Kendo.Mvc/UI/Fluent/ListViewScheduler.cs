// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): ListView, Scheduler
// and the pager settings they share with the Grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent.Infrastructure;

namespace Kendo.Mvc.UI
{
    public enum PagerPosition { Bottom }

    /// <summary>Marks a type whose items the Scheduler shows.</summary>
    public interface ISchedulerEvent { }

    public class ListViewWidget<T> : ContentWidget where T : class
    {
        public ListViewWidget(HtmlHelper helper) : base(helper, "kendoListView", "div") { }

        public IEnumerable<T> Data { get; set; }
        public bool Pager { get; set; }

        protected override string WriteElement()
        {
            var html = base.WriteElement();
            return Pager ? html + "<div id=\"" + Id + "_pager\" class=\"k-pager-wrap\"></div>" : html;
        }

        protected override void AddSettings(IDictionary<string, object> settings)
        {
            if (Data == null) return;
            object dataSource;
            if (!settings.TryGetValue("dataSource", out dataSource)) settings["dataSource"] = dataSource = new Dictionary<string, object>();
            var items = Data.ToList();
            ((IDictionary<string, object>)dataSource)["data"] = new Dictionary<string, object> { { "Data", items }, { "Total", items.Count } };
        }
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class PageableBuilder
    {
        private readonly IDictionary<string, object> pageable;
        private readonly Action<bool> enable;

        public PageableBuilder(IDictionary<string, object> pageable, Action<bool> enable)
        {
            this.pageable = pageable;
            this.enable = enable;
        }

        private PageableBuilder Set(string key, object value)
        {
            pageable[key] = value;
            return this;
        }

        public PageableBuilder Enabled(bool value)
        {
            enable(value);
            return this;
        }

        public PageableBuilder ButtonCount(int count) { return Set("buttonCount", count); }
        public PageableBuilder Info(bool value) { return Set("info", value); }
        public PageableBuilder Input(bool value) { return Set("input", value); }
        public PageableBuilder Numeric(bool value) { return Set("numeric", value); }
        public PageableBuilder PreviousNext(bool value) { return Set("previousNext", value); }
        public PageableBuilder Refresh(bool value) { return Set("refresh", value); }
        public PageableBuilder PageSizes(bool value) { return Set("pageSizes", value); }
        public PageableBuilder PageSizes(IEnumerable sizes) { return Set("pageSizes", sizes); }
        public PageableBuilder Position(PagerPosition position) { return Set("position", position.ToString().ToLowerInvariant()); }

        /// <summary>Attributes of the pager element (written by the client as its wrapper's).</summary>
        public PageableBuilder HtmlAttributes(object attributes) { return Set("attributes", WidgetBase.ToAttributes(attributes)); }

        public PageableBuilder Messages(Action<PageableMessagesBuilder> configurator)
        {
            var messages = new Dictionary<string, object>();
            pageable["messages"] = messages;
            configurator(new PageableMessagesBuilder(messages));
            return this;
        }
    }

    public class PageableMessagesBuilder
    {
        private readonly IDictionary<string, object> messages;

        public PageableMessagesBuilder(IDictionary<string, object> messages)
        {
            this.messages = messages;
        }

        private PageableMessagesBuilder Set(string key, string text)
        {
            messages[key] = text;
            return this;
        }

        public PageableMessagesBuilder Display(string text) { return Set("display", text); }
        public PageableMessagesBuilder Empty(string text) { return Set("empty", text); }
        public PageableMessagesBuilder ItemsPerPage(string text) { return Set("itemsPerPage", text); }
    }

    public class ListViewBuilder<T> : WidgetBuilderBase<ListViewWidget<T>, ListViewBuilder<T>> where T : class
    {
        public ListViewBuilder(ListViewWidget<T> component) : base(component) { }

        public ListViewBuilder<T> TagName(string tagName)
        {
            Component.TagName = tagName;
            return this;
        }

        public ListViewBuilder<T> ClientTemplateId(string templateId)
        {
            return Set("template", ClientHandler.TemplateFromElement(templateId));
        }

        public ListViewBuilder<T> BindTo(IEnumerable<T> dataSource)
        {
            Component.Data = dataSource;
            return this;
        }

        public ListViewBuilder<T> AutoBind(bool autoBind) { return Set("autoBind", autoBind); }
        public ListViewBuilder<T> Selectable() { return Set("selectable", true); }

        public ListViewBuilder<T> Pageable(Action<PageableBuilder> configurator)
        {
            var pageable = new Dictionary<string, object> { { "pagerId", Component.Id + "_pager" } };
            Component.Pager = true;
            Component.Settings["pageable"] = pageable;
            configurator(new PageableBuilder(pageable, enabled =>
            {
                Component.Pager = enabled;
                if (enabled) Component.Settings["pageable"] = pageable; else Component.Settings.Remove("pageable");
            }));
            return this;
        }

        public ListViewBuilder<T> DataSource(Action<ListViewAjaxDataSourceBuilder<T>> configurator)
        {
            object dataSource;
            if (!Component.Settings.TryGetValue("dataSource", out dataSource)) Component.Settings["dataSource"] = dataSource = new Dictionary<string, object>();
            configurator(new ListViewAjaxDataSourceBuilder<T>((IDictionary<string, object>)dataSource, Component.ViewContext));
            return this;
        }

        public ListViewBuilder<T> Events(Action<ListViewEventBuilder> configurator)
        {
            configurator(new ListViewEventBuilder(Component.Settings));
            return this;
        }
    }

    /// <summary>
    /// Only the DataBound handler is offered in this stub, while the Kendo ListView event builder
    /// also has handlers such as Change, Edit, Remove and Save.
    /// </summary>
    public class ListViewEventBuilder : EventBuilder
    {
        public ListViewEventBuilder(IDictionary<string, object> events) : base(events) { }
        public ListViewEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    public class SchedulerBuilder<T> : WidgetBuilderBase<ContentWidget, SchedulerBuilder<T>> where T : class, ISchedulerEvent
    {
        public SchedulerBuilder(ContentWidget component) : base(component) { }

        public SchedulerBuilder<T> AllDaySlot(bool value) { return Set("allDaySlot", value); }
        public SchedulerBuilder<T> AutoBind(bool value) { return Set("autoBind", value); }
        public SchedulerBuilder<T> Date(DateTime date) { return Set("date", date); }
        public SchedulerBuilder<T> StartTime(DateTime time) { return Set("startTime", time); }
        public SchedulerBuilder<T> EndTime(DateTime time) { return Set("endTime", time); }
        public SchedulerBuilder<T> Editable(bool value) { return Set("editable", value); }
        public SchedulerBuilder<T> Selectable(bool value) { return Set("selectable", value); }
        public SchedulerBuilder<T> ShowWorkHours(bool value) { return Set("showWorkHours", value); }
        public SchedulerBuilder<T> Timezone(string timezone) { return Set("timezone", timezone); }
        public SchedulerBuilder<T> Height(int height) { return Set("height", height); }
        public SchedulerBuilder<T> EventTemplateId(string id) { return Set("eventTemplate", ClientHandler.TemplateFromElement(id)); }
        public SchedulerBuilder<T> DateHeaderTemplateId(string id) { return Set("dateHeaderTemplate", ClientHandler.TemplateFromElement(id)); }
        public SchedulerBuilder<T> MajorTimeHeaderTemplateId(string id) { return Set("majorTimeHeaderTemplate", ClientHandler.TemplateFromElement(id)); }

        public SchedulerBuilder<T> Views(Action<SchedulerViewFactory<T>> configurator)
        {
            var views = new List<object>();
            Component.Settings["views"] = views;
            configurator(new SchedulerViewFactory<T>(views));
            return this;
        }

        public SchedulerBuilder<T> DataSource(Action<SchedulerAjaxDataSourceBuilder<T>> configurator)
        {
            var dataSource = new Dictionary<string, object>();
            Component.Settings["dataSource"] = dataSource;
            configurator(new SchedulerAjaxDataSourceBuilder<T>(dataSource, Component.ViewContext));
            return this;
        }

        public SchedulerBuilder<T> Events(Action<SchedulerEventBuilder> configurator)
        {
            configurator(new SchedulerEventBuilder(Component.Settings));
            return this;
        }
    }

    /// <summary>
    /// Only day and week views can be added in this stub, while the Kendo Scheduler view factory
    /// also offers month, agenda and timeline views.
    /// </summary>
    public class SchedulerViewFactory<T> where T : class, ISchedulerEvent
    {
        private readonly List<object> views;

        public SchedulerViewFactory(List<object> views)
        {
            this.views = views;
        }

        private void Add(string type, Action<SchedulerViewBuilder> configurator)
        {
            var view = new Dictionary<string, object> { { "type", type } };
            views.Add(view);
            configurator(new SchedulerViewBuilder(view));
        }

        public void DayView(Action<SchedulerViewBuilder> configurator) { Add("day", configurator); }
        public void WeekView(Action<SchedulerViewBuilder> configurator) { Add("week", configurator); }
    }

    public class SchedulerViewBuilder
    {
        private readonly IDictionary<string, object> view;

        public SchedulerViewBuilder(IDictionary<string, object> view)
        {
            this.view = view;
        }

        public SchedulerViewBuilder Selected(bool value)
        {
            view["selected"] = value;
            return this;
        }

        public SchedulerViewBuilder Footer(bool value)
        {
            view["footer"] = value;
            return this;
        }
    }

    /// <summary>
    /// Only the Edit handler is offered in this stub, while the Kendo Scheduler event builder also
    /// has handlers such as DataBound, Save, Remove and Navigate.
    /// </summary>
    public class SchedulerEventBuilder : EventBuilder
    {
        public SchedulerEventBuilder(IDictionary<string, object> events) : base(events) { }
        public SchedulerEventBuilder Edit(string handler) { Handler("edit", handler); return this; }
    }
}
