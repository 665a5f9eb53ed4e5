// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): ComboBox,
// DropDownList (an <input>) and MultiSelect (a <select multiple>), bound to items on the server
// (BindTo/Items, sent as the client data source) or to a read action.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Only StartsWith and Contains are defined in this stub, while the Kendo FilterType also has
    /// EndsWith.
    /// </summary>
    public enum FilterType { StartsWith, Contains }

    public class ListWidget : InputWidget
    {
        public ListWidget(HtmlHelper helper, string widgetName) : base(helper, widgetName) { }

        public IEnumerable Items { get; set; }
        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        /// <summary>Values set with Value(); else the model value, else the Selected SelectListItems.</summary>
        public IEnumerable SelectedValues { get; set; }

        private string TextField { get { return DataTextField ?? (Items is IEnumerable<SelectListItem> ? "Text" : null); } }
        private string ValueField { get { return DataValueField ?? (Items is IEnumerable<SelectListItem> ? "Value" : null); } }

        /// <summary>(value, text, item) of each bound item.</summary>
        protected IEnumerable<Tuple<string, string, object>> Entries()
        {
            foreach (var item in Items ?? new object[0])
            {
                var value = Read(item, ValueField);
                var text = Read(item, TextField);
                yield return Tuple.Create(Text(value), Text(text), item);
            }
        }

        protected static string Text(object value)
        {
            if (value is bool) return value.ToString().ToLowerInvariant();
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        protected List<string> Selected()
        {
            var values = SelectedValues ?? (Value is IEnumerable && !(Value is string) ? (IEnumerable)Value : Value != null ? new[] { Value } : null);
            if (values == null && Items is IEnumerable<SelectListItem>)
                values = ((IEnumerable<SelectListItem>)Items).Where(i => i.Selected).Select(i => i.Value).ToList();
            return values == null ? new List<string>() : values.Cast<object>().Select(Text).ToList();
        }

        protected override string WriteElement()
        {
            var tag = CreateTag("input");
            var selected = Selected();
            if (selected.Count > 0) tag.MergeAttribute("value", selected[0], true);
            return tag.ToString(TagRenderMode.SelfClosing);
        }

        protected override void AddSettings(IDictionary<string, object> settings)
        {
            if (TextField != null) settings["dataTextField"] = TextField;
            if (ValueField != null) settings["dataValueField"] = ValueField;
            if (Items != null && !settings.ContainsKey("dataSource"))
                settings["dataSource"] = Entries().Select(e => TextField == null && ValueField == null ? e.Item3
                    : new Dictionary<string, object> { { TextField ?? "Text", e.Item2 }, { ValueField ?? "Value", e.Item1 } }).ToList();
            var selected = Selected();
            if (selected.Count > 0 && !settings.ContainsKey("value")) settings["value"] = WidgetName == "kendoMultiSelect" ? (object)selected : selected[0];
        }
    }

    public class MultiSelectWidget : ListWidget
    {
        public MultiSelectWidget(HtmlHelper helper) : base(helper, "kendoMultiSelect") { }

        protected override string WriteElement()
        {
            var tag = CreateTag("select");
            tag.MergeAttribute("multiple", "multiple");
            var selected = Selected();
            foreach (var entry in Entries())
            {
                var option = new TagBuilder("option");
                option.MergeAttribute("value", entry.Item1);
                if (selected.Contains(entry.Item1)) option.MergeAttribute("selected", "selected");
                option.SetInnerText(entry.Item2 ?? entry.Item1);
                tag.InnerHtml += option.ToString();
            }
            return tag.ToString();
        }

        protected override void AddSettings(IDictionary<string, object> settings)
        {
            // the options of the <select> are the data when no read action is given
            var items = Items;
            if (settings.ContainsKey("dataSource")) { base.AddSettings(settings); return; }
            Items = null;
            base.AddSettings(settings);
            Items = items;
        }
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public abstract class ListBuilderBase<TComponent, TBuilder> : WidgetBuilderBase<TComponent, TBuilder>
        where TComponent : ListWidget where TBuilder : ListBuilderBase<TComponent, TBuilder>
    {
        protected ListBuilderBase(TComponent component) : base(component) { }

        public TBuilder DataTextField(string field)
        {
            Component.DataTextField = field;
            return (TBuilder)this;
        }

        public TBuilder DataValueField(string field)
        {
            Component.DataValueField = field;
            return (TBuilder)this;
        }

        public TBuilder BindTo(IEnumerable dataSource)
        {
            Component.Items = dataSource;
            return (TBuilder)this;
        }

        public TBuilder DataSource(Action<ReadOnlyDataSourceBuilder> configurator)
        {
            var dataSource = new Dictionary<string, object>();
            Component.Settings["dataSource"] = dataSource;
            configurator(new ReadOnlyDataSourceBuilder(dataSource, Component.ViewContext));
            return (TBuilder)this;
        }

        public TBuilder AutoBind(bool autoBind) { return Set("autoBind", autoBind); }

        public TBuilder Enable(bool value)
        {
            Component.Enabled = value;
            return Set("enable", value);
        }

        public TBuilder Filter(string filter) { return Set("filter", filter); }
        public TBuilder Filter(FilterType filter) { return Set("filter", filter.ToString().ToLowerInvariant()); }
    }

    public class ComboBoxBuilder : ListBuilderBase<ListWidget, ComboBoxBuilder>
    {
        public ComboBoxBuilder(ListWidget component) : base(component) { }

        public ComboBoxBuilder Value(string value)
        {
            Component.SelectedValues = value == null ? null : new[] { value };
            return this;
        }

        public ComboBoxBuilder Text(string text) { return Set("text", text); }
        public ComboBoxBuilder Placeholder(string placeholder) { return Set("placeholder", placeholder); }
        public ComboBoxBuilder Suggest(bool suggest) { return Set("suggest", suggest); }
        public ComboBoxBuilder HighlightFirst(bool highlightFirst) { return Set("highlightFirst", highlightFirst); }
        public ComboBoxBuilder MinLength(int length) { return Set("minLength", length); }
        public ComboBoxBuilder CascadeFrom(string cascadeFrom) { return Set("cascadeFrom", cascadeFrom); }
        public ComboBoxBuilder ValuePrimitive(bool valuePrimitive) { return Set("valuePrimitive", valuePrimitive); }

        public ComboBoxBuilder Events(Action<ComboBoxEventBuilder> configurator)
        {
            configurator(new ComboBoxEventBuilder(Component.Settings));
            return this;
        }
    }

    public class DropDownListBuilder : ListBuilderBase<ListWidget, DropDownListBuilder>
    {
        public DropDownListBuilder(ListWidget component) : base(component) { }

        public DropDownListBuilder Value(string value)
        {
            Component.SelectedValues = value == null ? null : new[] { value };
            return this;
        }

        public DropDownListBuilder OptionLabel(string optionLabel) { return Set("optionLabel", optionLabel); }
        public DropDownListBuilder OptionLabel(object optionLabel) { return Set("optionLabel", optionLabel); }
        public DropDownListBuilder SelectedIndex(int index) { return Set("index", index); }
        public DropDownListBuilder CascadeFrom(string cascadeFrom) { return Set("cascadeFrom", cascadeFrom); }
        public DropDownListBuilder CascadeFromField(string field) { return Set("cascadeFromField", field); }
        public DropDownListBuilder ValuePrimitive(bool valuePrimitive) { return Set("valuePrimitive", valuePrimitive); }

        /// <summary>Items given one by one (Text/Value).</summary>
        public DropDownListBuilder Items(Action<DropDownListItemFactory> configurator)
        {
            var items = new List<SelectListItem>();
            configurator(new DropDownListItemFactory(items));
            return BindTo(items);
        }

        public DropDownListBuilder Events(Action<DropDownListEventBuilder> configurator)
        {
            configurator(new DropDownListEventBuilder(Component.Settings));
            return this;
        }
    }

    public class DropDownListItemFactory
    {
        private readonly IList<SelectListItem> items;

        public DropDownListItemFactory(IList<SelectListItem> items)
        {
            this.items = items;
        }

        public DropDownListItemBuilder Add()
        {
            var item = new SelectListItem();
            items.Add(item);
            return new DropDownListItemBuilder(item);
        }
    }

    /// <summary>
    /// Only Text and Value can be set on an item in this stub, while the Kendo item builder also
    /// sets Selected.
    /// </summary>
    public class DropDownListItemBuilder
    {
        private readonly SelectListItem item;

        public DropDownListItemBuilder(SelectListItem item)
        {
            this.item = item;
        }

        public DropDownListItemBuilder Text(string text)
        {
            item.Text = text;
            return this;
        }

        public DropDownListItemBuilder Value(string value)
        {
            item.Value = value;
            return this;
        }
    }

    public class MultiSelectBuilder : ListBuilderBase<MultiSelectWidget, MultiSelectBuilder>
    {
        public MultiSelectBuilder(MultiSelectWidget component) : base(component) { }

        public MultiSelectBuilder Value(IEnumerable values)
        {
            Component.SelectedValues = values;
            return this;
        }

        public MultiSelectBuilder Placeholder(string placeholder) { return Set("placeholder", placeholder); }

        public MultiSelectBuilder Events(Action<MultiSelectEventBuilder> configurator)
        {
            configurator(new MultiSelectEventBuilder(Component.Settings));
            return this;
        }
    }

    /// <summary>
    /// Only Change and DataBound are offered in this stub, while the Kendo ComboBox event builder
    /// also has handlers such as Select, Open, Close and Filtering.
    /// </summary>
    public class ComboBoxEventBuilder : EventBuilder
    {
        public ComboBoxEventBuilder(IDictionary<string, object> events) : base(events) { }
        public ComboBoxEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public ComboBoxEventBuilder Change(Func<object, object> handler) { Handler("change", handler); return this; }
        public ComboBoxEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    /// <summary>
    /// Only Change and DataBound are offered in this stub, while the Kendo DropDownList event
    /// builder also has handlers such as Select, Open, Close, Filtering and Cascade.
    /// </summary>
    public class DropDownListEventBuilder : EventBuilder
    {
        public DropDownListEventBuilder(IDictionary<string, object> events) : base(events) { }
        public DropDownListEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public DropDownListEventBuilder Change(Func<object, object> handler) { Handler("change", handler); return this; }
        public DropDownListEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    /// <summary>
    /// Only the Change handler is offered in this stub, while the Kendo MultiSelect event builder
    /// also has handlers such as DataBound, Select, Open, Close and Filtering.
    /// </summary>
    public class MultiSelectEventBuilder : EventBuilder
    {
        public MultiSelectEventBuilder(IDictionary<string, object> events) : base(events) { }
        public MultiSelectEventBuilder Change(string handler) { Handler("change", handler); return this; }
    }
}
