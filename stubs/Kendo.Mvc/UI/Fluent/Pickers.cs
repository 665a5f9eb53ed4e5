// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): date/time pickers,
// numeric, masked and color inputs - an <input> with the value and a kendoXxx init script.
using System;
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Only Year and Decade are defined in this stub, while Kendo's CalendarView also has Month and
    /// Century.
    /// </summary>
    public enum CalendarView { Year, Decade }
}

namespace Kendo.Mvc.UI.Fluent
{
    public abstract class InputBuilderBase<TBuilder> : WidgetBuilderBase<InputWidget, TBuilder>
        where TBuilder : InputBuilderBase<TBuilder>
    {
        protected InputBuilderBase(InputWidget component) : base(component) { }

        public TBuilder Enable(bool value)
        {
            Component.Enabled = value;
            return Set("enable", value);
        }

        protected TBuilder SetValue(object value)
        {
            Component.Value = value;
            return (TBuilder)this;
        }
    }

    public abstract class PickerBuilderBase<TBuilder> : InputBuilderBase<TBuilder>
        where TBuilder : PickerBuilderBase<TBuilder>
    {
        protected PickerBuilderBase(InputWidget component, string defaultFormat) : base(component)
        {
            component.ValueFormat = defaultFormat;
        }

        public TBuilder Format(string format)
        {
            Component.ValueFormat = format;
            return Set("format", format);
        }

        public TBuilder Min(DateTime date) { return Set("min", date); }

        public TBuilder Value(DateTime? date) { return SetValue(date); }

        /// <summary>A date written as text (current culture); empty for none.</summary>
        public TBuilder Value(string date)
        {
            return SetValue(string.IsNullOrEmpty(date) ? (DateTime?)null : DateTime.Parse(date, System.Globalization.CultureInfo.CurrentCulture));
        }

        /// <summary>Animation(false) turns the popup animation off.</summary>
        public TBuilder Animation(bool enable)
        {
            if (enable) Component.Settings.Remove("animation"); else Component.Settings["animation"] = false;
            return (TBuilder)this;
        }
    }

    public class DatePickerBuilder : PickerBuilderBase<DatePickerBuilder>
    {
        public DatePickerBuilder(InputWidget component) : base(component, "d") { }

        public DatePickerBuilder Start(CalendarView start) { return Set("start", start.ToString().ToLowerInvariant()); }
        public DatePickerBuilder Depth(CalendarView depth) { return Set("depth", depth.ToString().ToLowerInvariant()); }

        public DatePickerBuilder Events(Action<DatePickerEventBuilder> configurator)
        {
            configurator(new DatePickerEventBuilder(Component.Settings));
            return this;
        }
    }

    public class DateTimePickerBuilder : PickerBuilderBase<DateTimePickerBuilder>
    {
        public DateTimePickerBuilder(InputWidget component) : base(component, "g") { }

        public DateTimePickerBuilder Events(Action<DateTimePickerEventBuilder> configurator)
        {
            configurator(new DateTimePickerEventBuilder(Component.Settings));
            return this;
        }
    }

    public class TimePickerBuilder : InputBuilderBase<TimePickerBuilder>
    {
        public TimePickerBuilder(InputWidget component) : base(component)
        {
            component.ValueFormat = "t";
        }

        public TimePickerBuilder Value(DateTime? time) { return SetValue(time); }
        public TimePickerBuilder Value(TimeSpan? time) { return SetValue(time); }

        public TimePickerBuilder Events(Action<TimePickerEventBuilder> configurator)
        {
            configurator(new TimePickerEventBuilder(Component.Settings));
            return this;
        }
    }

    public class DatePickerEventBuilder : EventBuilder
    {
        public DatePickerEventBuilder(IDictionary<string, object> events) : base(events) { }
        public DatePickerEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public DatePickerEventBuilder Change(Func<object, object> handler) { Handler("change", handler); return this; }
        public DatePickerEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    public class DateTimePickerEventBuilder : EventBuilder
    {
        public DateTimePickerEventBuilder(IDictionary<string, object> events) : base(events) { }
        public DateTimePickerEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public DateTimePickerEventBuilder Change(Func<object, object> handler) { Handler("change", handler); return this; }
        public DateTimePickerEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    public class TimePickerEventBuilder : EventBuilder
    {
        public TimePickerEventBuilder(IDictionary<string, object> events) : base(events) { }
        public TimePickerEventBuilder Change(string handler) { Handler("change", handler); return this; }
    }

    public class NumericTextBoxBuilder<T> : InputBuilderBase<NumericTextBoxBuilder<T>> where T : struct
    {
        public NumericTextBoxBuilder(InputWidget component) : base(component) { }

        public NumericTextBoxBuilder<T> Value(T? value) { return SetValue(value); }
        public NumericTextBoxBuilder<T> Min(T? value) { return Set("min", value); }
        public NumericTextBoxBuilder<T> Max(T? value) { return Set("max", value); }
        public NumericTextBoxBuilder<T> Step(T value) { return Set("step", value); }
        public NumericTextBoxBuilder<T> Decimals(int value) { return Set("decimals", value); }
        public NumericTextBoxBuilder<T> Format(string format) { return Set("format", format); }

        public NumericTextBoxBuilder<T> Events(Action<NumericTextBoxEventBuilder> configurator)
        {
            configurator(new NumericTextBoxEventBuilder(Component.Settings));
            return this;
        }
    }

    public class NumericTextBoxEventBuilder : EventBuilder
    {
        public NumericTextBoxEventBuilder(IDictionary<string, object> events) : base(events) { }
        public NumericTextBoxEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public NumericTextBoxEventBuilder Spin(string handler) { Handler("spin", handler); return this; }
    }

    public class MaskedTextBoxBuilder : InputBuilderBase<MaskedTextBoxBuilder>
    {
        public MaskedTextBoxBuilder(InputWidget component) : base(component) { }

        public MaskedTextBoxBuilder Mask(string mask) { return Set("mask", mask); }
    }

    public class ColorPickerBuilder : InputBuilderBase<ColorPickerBuilder>
    {
        public ColorPickerBuilder(InputWidget component) : base(component) { }

        public ColorPickerBuilder Value(string color)
        {
            SetValue(color);
            return Set("value", color);
        }

        public ColorPickerBuilder Events(Action<ColorPickerEventBuilder> configurator)
        {
            configurator(new ColorPickerEventBuilder(Component.Settings));
            return this;
        }
    }

    public class ColorPickerEventBuilder : EventBuilder
    {
        public ColorPickerEventBuilder(IDictionary<string, object> events) : base(events) { }
        public ColorPickerEventBuilder Select(string handler) { Handler("select", handler); return this; }
    }
}
