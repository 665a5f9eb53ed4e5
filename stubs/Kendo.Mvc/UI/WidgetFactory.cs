// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): the entry points
// Html.Kendo() and the factory of widget builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent;

namespace Kendo.Mvc.UI
{
    public static class HtmlHelperExtension
    {
        public static WidgetFactory Kendo(this HtmlHelper helper)
        {
            return new WidgetFactory(helper);
        }

        public static WidgetFactory<TModel> Kendo<TModel>(this HtmlHelper<TModel> helper)
        {
            return new WidgetFactory<TModel>(helper);
        }
    }

    public class WidgetFactory
    {
        public WidgetFactory(HtmlHelper htmlHelper)
        {
            HtmlHelper = htmlHelper;
        }

        public HtmlHelper HtmlHelper { get; private set; }

        public ButtonBuilder Button() { return new ButtonBuilder(new ContentWidget(HtmlHelper, "kendoButton", "button")); }
        public CheckBoxBuilder CheckBox() { return new CheckBoxBuilder(new CheckBoxWidget(HtmlHelper)); }
        public ColorPickerBuilder ColorPicker() { return new ColorPickerBuilder(new InputWidget(HtmlHelper, "kendoColorPicker")); }
        public ComboBoxBuilder ComboBox() { return new ComboBoxBuilder(new ListWidget(HtmlHelper, "kendoComboBox")); }
        public DropDownListBuilder DropDownList() { return new DropDownListBuilder(new ListWidget(HtmlHelper, "kendoDropDownList")); }
        public MultiSelectBuilder MultiSelect() { return new MultiSelectBuilder(new MultiSelectWidget(HtmlHelper)); }
        public DatePickerBuilder DatePicker() { return new DatePickerBuilder(new InputWidget(HtmlHelper, "kendoDatePicker")); }
        public DateTimePickerBuilder DateTimePicker() { return new DateTimePickerBuilder(new InputWidget(HtmlHelper, "kendoDateTimePicker")); }
        public TimePickerBuilder TimePicker() { return new TimePickerBuilder(new InputWidget(HtmlHelper, "kendoTimePicker")); }
        public NumericTextBoxBuilder<double> NumericTextBox() { return NumericTextBox<double>(); }
        public NumericTextBoxBuilder<int> IntegerTextBox() { return NumericTextBox<int>().Format("n0").Decimals(0); }
        public NumericTextBoxBuilder<decimal> CurrencyTextBox() { return NumericTextBox<decimal>().Format("c"); }
        public ProgressBarBuilder ProgressBar() { return new ProgressBarBuilder(new ContentWidget(HtmlHelper, "kendoProgressBar", "div")); }
        public WindowBuilder Window() { return new WindowBuilder(new ContentWidget(HtmlHelper, "kendoWindow", "div")); }
        public MenuBuilder Menu() { return new MenuBuilder(new NavigationWidget(HtmlHelper, "kendoMenu")); }
        public PanelBarBuilder PanelBar() { return new PanelBarBuilder(new NavigationWidget(HtmlHelper, "kendoPanelBar")); }

        public GridBuilder<T> Grid<T>() where T : class { return new GridBuilder<T>(new Grid<T>(HtmlHelper)); }

        /// <summary>A grid whose rows are written on the server from dataSource.</summary>
        public GridBuilder<T> Grid<T>(IEnumerable<T> dataSource) where T : class
        {
            var grid = new Grid<T>(HtmlHelper) { DataSource = dataSource };
            return new GridBuilder<T>(grid);
        }

        public ListViewBuilder<T> ListView<T>() where T : class { return new ListViewBuilder<T>(new ListViewWidget<T>(HtmlHelper)); }

        public SchedulerBuilder<T> Scheduler<T>() where T : class, ISchedulerEvent
        {
            return new SchedulerBuilder<T>(new ContentWidget(HtmlHelper, "kendoScheduler", "div"));
        }

        /// <summary>
        /// This stub makes NumericTextBox&lt;T&gt;() protected, so a view can only reach the
        /// double, int and decimal forms above. Kendo's factory exposes NumericTextBox&lt;T&gt;()
        /// publicly, so a view can pick the numeric type itself.
        /// </summary>
        protected NumericTextBoxBuilder<T> NumericTextBox<T>() where T : struct
        {
            return new NumericTextBoxBuilder<T>(new InputWidget(HtmlHelper, "kendoNumericTextBox"));
        }
    }

    /// <summary>The factory of a typed view: adds the XxxFor forms, bound to a model member
    /// (name, value and validation attributes from the expression).</summary>
    public class WidgetFactory<TModel> : WidgetFactory
    {
        public WidgetFactory(HtmlHelper<TModel> htmlHelper) : base(htmlHelper)
        {
            HtmlHelper = htmlHelper;
        }

        public new HtmlHelper<TModel> HtmlHelper { get; private set; }

        private TWidget Bound<TWidget, TValue>(TWidget widget, Expression<Func<TModel, TValue>> expression) where TWidget : WidgetBase
        {
            widget.Bind(expression);
            return widget;
        }

        public CheckBoxBuilder CheckBoxFor(Expression<Func<TModel, bool>> expression) { return new CheckBoxBuilder(Bound(new CheckBoxWidget(HtmlHelper), expression)); }
        public CheckBoxBuilder CheckBoxFor(Expression<Func<TModel, bool?>> expression) { return new CheckBoxBuilder(Bound(new CheckBoxWidget(HtmlHelper), expression)); }

        public ComboBoxBuilder ComboBoxFor<TValue>(Expression<Func<TModel, TValue>> expression)
        {
            return new ComboBoxBuilder(Bound(new ListWidget(HtmlHelper, "kendoComboBox"), expression));
        }

        public DropDownListBuilder DropDownListFor<TValue>(Expression<Func<TModel, TValue>> expression)
        {
            return new DropDownListBuilder(Bound(new ListWidget(HtmlHelper, "kendoDropDownList"), expression));
        }

        public MultiSelectBuilder MultiSelectFor<TValue>(Expression<Func<TModel, TValue>> expression)
        {
            return new MultiSelectBuilder(Bound(new MultiSelectWidget(HtmlHelper), expression));
        }

        public DatePickerBuilder DatePickerFor(Expression<Func<TModel, DateTime?>> expression)
        {
            return new DatePickerBuilder(Bound(new InputWidget(HtmlHelper, "kendoDatePicker"), expression));
        }

        public DateTimePickerBuilder DateTimePickerFor(Expression<Func<TModel, DateTime?>> expression)
        {
            return new DateTimePickerBuilder(Bound(new InputWidget(HtmlHelper, "kendoDateTimePicker"), expression));
        }

        public TimePickerBuilder TimePickerFor(Expression<Func<TModel, DateTime?>> expression)
        {
            return new TimePickerBuilder(Bound(new InputWidget(HtmlHelper, "kendoTimePicker"), expression));
        }

        public NumericTextBoxBuilder<TValue> NumericTextBoxFor<TValue>(Expression<Func<TModel, TValue?>> expression) where TValue : struct
        {
            return new NumericTextBoxBuilder<TValue>(Bound(new InputWidget(HtmlHelper, "kendoNumericTextBox"), expression));
        }

        public NumericTextBoxBuilder<int> IntegerTextBoxFor(Expression<Func<TModel, int?>> expression)
        {
            return NumericTextBoxFor(expression).Format("n0").Decimals(0);
        }

        public MaskedTextBoxBuilder MaskedTextBoxFor(Expression<Func<TModel, string>> expression)
        {
            return new MaskedTextBoxBuilder(Bound(new InputWidget(HtmlHelper, "kendoMaskedTextBox"), expression));
        }

        /// <summary>A &lt;textarea&gt; holding the member's html.</summary>
        public EditorBuilder EditorFor(Expression<Func<TModel, string>> expression)
        {
            var editor = Bound(new ContentWidget(HtmlHelper, "kendoEditor", "textarea"), expression);
            editor.ContentHtml = editor.Value as string;
            editor.HtmlAttributes["rows"] = 10;
            editor.HtmlAttributes["cols"] = 30;
            return new EditorBuilder(editor);
        }
    }
}
