/*
 * Builds the HTML for a date filter editor as plain strings. GetEditAreaByFilterType picks an enum
 * value and returns the markup for that filter's inputs: Kendo date pickers, date-time pickers or
 * numeric text boxes, each wrapped in label and field divs. GetDateFilterTypesList turns the
 * comma-separated Filter option and two flags into a list of select items. Each item's value is
 * the integer of a DateFilterTypes member, so the two methods share that enum as their common key.
 * Both read only OnChange, Filter and isRange from the view model, and all widget markup is
 * produced through the Helper member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Kendo.Mvc.UI.Fluent;
using System.Web.UI.WebControls;
using Kendo.Mvc.UI;
using QuabeLor.Pages.ViewModels;
using QuabeLor.Pages.Resources;
using QuabeLor.Core;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Extensions;
using Kendo.Mvc.Extensions;
using System.Runtime.Remoting.Contexts;
using System.Web.UI;
using Kendo.Mvc.UI.Fluent.Infrastructure;
using System.Security.Principal;

namespace QuabeLor.Pages.HtmlHelpers
{
    public partial class MioWidgetFactory
    {
        /// <summary>
        /// Builds the result by switching on the filter type and joining fixed HTML with each
        /// widget's ToHtmlString output into one string. Picker names are widgetName plus a suffix
        /// per type, so widgetName "f" gives "f_type-day" or "f_type-between-dates_start". Every
        /// date picker starts at inicialDatePickerValue. Of the options, only OnChange is read, and
        /// it is wired to each date picker's Change event. Types with no editor come back as an
        /// empty string, never null.
        /// </summary>
        private string GetEditAreaByFilterType(DateFilterTypes dateFilterTypes, string widgetName, DateTime inicialDatePickerValue, DateFilterViewModel options)
        {
            switch (dateFilterTypes)
            {
                // A single DatePicker with Kendo's default date format, so the user picks one full
                // date.
                case DateFilterTypes.Dia:
                    return "<div class='show-type-day edit-filter-item-container form-group'>" +
                                "<div class='editor-label'>" +
                                    Helper.Label(widgetName + "_type-day", QuabeLorPages.Dia) +
                                "</div>" +
                                "<div class='editor-field'>" +
                                    Helper.Kendo().DatePicker().Name(widgetName + "_type-day").Events(p =>
                                    {
                                        // The Change handler is attached only when OnChange holds
                                        // text. A null or empty value renders the picker with no
                                        // change handler, and the same check repeats for every
                                        // picker below.
                                        if (!string.IsNullOrEmpty(options.OnChange))
                                            p.Change(options.OnChange);
                                    }).Value(inicialDatePickerValue).ToHtmlString() +
                                "</div>" +
                            "</div>";
                // Unlike the other cases, the week editor takes its initial values from
                // DateTime.Now rather than inicialDatePickerValue. Its four inputs use the fixed
                // names startYear, startWeek, endYear and endWeek, which do not include
                // widgetName, and none of them gets the OnChange handler.
                case DateFilterTypes.SemanaAno:
                    // Both year boxes share the 1970 to 2099 bounds and start at the current year.
                    int minYear = 1970;
                    int maxYear = 2099;
                    int inicialYearValue = DateTime.Now.Year;
                    int minWeek = 1;
                    // The upper week bound comes from today's date, not from the year in the box.
                    // Whatever GetWeeksInYear returns for today caps the week input even after the
                    // user types another year.
                    int maxWeek = DateTimeExtensions.GetWeeksInYear(DateTime.Now);
                    // Start and end both begin at the current week, so the initial range covers
                    // one week of the current year.
                    int inicialWeekValue = DateTimeExtensions.GetWeek(DateTime.Now);

                    // Two fieldsets, start and end, each hold a year box and a week box side by
                    // side; they differ only in legend and input names. Format("#") shows the
                    // numbers as plain integers, so a year like 2024 appears without a group
                    // separator.
                    return "<div class='show-type-week edit-filter-item-container form-group' style='display: flex;'>" +
                                "<fieldset style='display: flex; margin-right: 15px;'>" +
                                    "<legend style='position: relative; font-size: 1em; overflow: hidden; color: #333; font-weight: bold; border-bottom: 1px solid #888888;'>" +
                                        QuabeLorPages.Inicio +
                                    "</legend>" +
                                    "<div class='col-sm-12 no-side-padding'>" +
                                        "<div class='col-sm-6 no-side-padding'>" +
                                            "<div class='col-sm-12'>" +
                                                "<div class='editor-label'>" +
                                                    "<div class='float-right'></div>" +
                                                    "<div class='width90'>" +
                                                        "<label>" +
                                                            QuabeLorPages.Ano +
                                                        "</label>" +
                                                    "</div>" +
                                                "</div>" +
                                                "<div class='editor-field'>" +
                                                    Helper.Kendo().NumericTextBox().Name("startYear").Min(minYear).Max(maxYear).Step(1).Value(inicialYearValue).
                                                    Format("#").ToHtmlString() +
                                                "</div>" +
                                            "</div>" +
                                        "</div>" +
                                        "<div class='col-sm-6 no-side-padding'>" +
                                            "<div class='col-sm-12'>" +
                                                "<div class='editor-label'>" +
                                                    "<div class='float-right'></div>" +
                                                    "<div class='width90'>" +
                                                        "<label>" +
                                                            QuabeLorPages.Semana +
                                                        "</label>" +
                                                    "</div>" +
                                                "</div>" +
                                                "<div class='editor-field'>" +
                                                    Helper.Kendo().NumericTextBox().Name("startWeek").Min(minWeek).Max(maxWeek).Step(1).Value(inicialWeekValue).
                                                    Format("#").ToHtmlString() +
                                                "</div>" +
                                            "</div>" +
                                        "</div>" +
                                    "</div>" +
                                "</fieldset>" +
                                "<fieldset style='display: flex; margin-left: 15px;'>" +
                                    "<legend style='position: relative; font-size: 1em; overflow: hidden; color: #333; font-weight: bold; border-bottom: 1px solid #888888;'>" +
                                        QuabeLorPages.Fim +
                                    "</legend>" +
                                    "<div class='col-sm-12 no-side-padding'>" +
                                        "<div class='col-sm-6 no-side-padding'>" +
                                            "<div class='col-sm-12'>" +
                                                "<div class='editor-label'>" +
                                                    "<div class='float-right'></div>" +
                                                    "<div class='width90'>" +
                                                        "<label>" +
                                                            QuabeLorPages.Ano +
                                                        "</label>" +
                                                    "</div>" +
                                                "</div>" +
                                                "<div class='editor-field'>" +
                                                    Helper.Kendo().NumericTextBox().Name("endYear").Min(minYear).Max(maxYear).Step(1).Value(inicialYearValue).
                                                    Format("#").ToHtmlString() +
                                                "</div>" +
                                            "</div>" +
                                        "</div>" +
                                        "<div class='col-sm-6 no-side-padding'>" +
                                            "<div class='col-sm-12'>" +
                                                "<div class='editor-label'>" +
                                                    "<div class='float-right'></div>" +
                                                    "<div class='width90'>" +
                                                        "<label>" +
                                                            QuabeLorPages.Semana +
                                                        "</label>" +
                                                    "</div>" +
                                                "</div>" +
                                                "<div class='editor-field'>" +
                                                    Helper.Kendo().NumericTextBox().Name("endWeek").Min(minWeek).Max(maxWeek).Step(1).Value(inicialWeekValue).
                                                    Format("#").ToHtmlString() +
                                                "</div>" +
                                            "</div>" +
                                        "</div>" +
                                    "</div>" +
                                "</fieldset>" +
                            "</div>";
                // Still a DatePicker with a full date value. Format "yyyy" shows only the year,
                // and Start and Depth set to Decade open the calendar on the decade view and stop
                // selection at the year level.
                case DateFilterTypes.Ano:
                    return "<div class='show-type-year edit-filter-item-container form-group'>" +
                                "<div class='editor-label'>" +
                                    Helper.Label(widgetName + "_type-year", QuabeLorPages.Ano) +
                                "</div>" +
                                "<div class='editor-field'>" +
                                    Helper.Kendo().DatePicker().Name(widgetName + "_type-year").Events(p =>
                                    {
                                        if (!string.IsNullOrEmpty(options.OnChange))
                                            p.Change(options.OnChange);
                                    }).Value(inicialDatePickerValue).
                                    Format("yyyy").Start(CalendarView.Decade).Depth(CalendarView.Decade).ToHtmlString() +
                                "</div>" +
                            "</div>";
                // Start and Depth set to Year limit picking to a month. Format "MMMM" shows only
                // the month name, so the year is part of the value but not of the displayed text.
                // The label reads from the Data resource, not a month resource.
                case DateFilterTypes.Mes:
                    return "<div class='show-type-month edit-filter-item-container form-group'>" +
                                "<div class='editor-label'>" +
                                    Helper.Label(widgetName + "_type-month", QuabeLorPages.Data) +
                                "</div>" +
                                "<div class='editor-field'>" +
                                    Helper.Kendo().DatePicker().Name(widgetName + "_type-month").Events(p =>
                                    {
                                        if (!string.IsNullOrEmpty(options.OnChange))
                                            p.Change(options.OnChange);
                                    }).Value(inicialDatePickerValue).
                                    Format("MMMM").Start(CalendarView.Year).Depth(CalendarView.Year).ToHtmlString() +
                                "</div>" +
                            "</div>";
                // Two DatePickers side by side, named with the _start and _end suffixes, both
                // starting at the same inicialDatePickerValue. The labels are built with the fixed
                // names "start" and "end", not with the picker names.
                case DateFilterTypes.EntreDatas:
                    return "<div class='show-type-between-dates edit-filter-item-container row'>" +
                                "<div class='col-xs-6 form-group'>" +
                                    "<div class='editor-label'>" +
                                        Helper.Label("start", QuabeLorPages.Inicio).ToHtmlString() +
                                    "</div>" +
                                    "<div class='editor-field'>" +
                                        Helper.Kendo().DatePicker().Name(widgetName + "_type-between-dates_start").Events(p =>
                                        {
                                            if (!string.IsNullOrEmpty(options.OnChange))
                                                p.Change(options.OnChange);
                                        }).Value(inicialDatePickerValue).ToHtmlString() +
                                    "</div>" +
                                "</div>"+
                                "<div class='col-xs-6 form-group'>" +
                                    "<div class='editor-label'>" +
                                        Helper.Label("end", QuabeLorPages.Fim).ToHtmlString() +
                                    "</div>" +
                                    "<div class='editor-field'>" +
                                        Helper.Kendo().DatePicker().Name(widgetName + "_type-between-dates_end").Events(p =>
                                        {
                                            if (!string.IsNullOrEmpty(options.OnChange))
                                                p.Change(options.OnChange);
                                        }).Value(inicialDatePickerValue).ToHtmlString() +
                                    "</div>" +
                                "</div>" +    
                        "</div>";
                // Same layout as the date range, but with DateTimePickers, so both ends also carry
                // a time of day.
                case DateFilterTypes.EntreHoras:
                    return "<div class='show-type-between-hours edit-filter-item-container row'>" +
                                "<div class='col-xs-6 form-group'>" +
                                    "<div class='editor-label'>" +
                                        Helper.Label("start", QuabeLorPages.Inicio).ToHtmlString() +
                                    "</div>" +
                                    "<div class='editor-field'>" +
                                        Helper.Kendo().DateTimePicker().Name(widgetName + "_type-between-hours_start").Events(p =>
                                        {
                                            if (!string.IsNullOrEmpty(options.OnChange))
                                                p.Change(options.OnChange);
                                        }).Value(inicialDatePickerValue).ToHtmlString() +
                                    "</div>" +
                                "</div>" +
                                "<div class='col-xs-6 form-group'>" +
                                    "<div class='editor-label'>" +
                                        Helper.Label("end", QuabeLorPages.Fim).ToHtmlString() +
                                    "</div>" +
                                    "<div class='editor-field'>" +
                                        Helper.Kendo().DateTimePicker().Name(widgetName + "_type-between-hours_end").Events(p =>
                                        {
                                            if (!string.IsNullOrEmpty(options.OnChange))
                                                p.Change(options.OnChange);
                                        }).Value(inicialDatePickerValue).ToHtmlString() +
                                    "</div>" +
                                "</div>" +
                            "</div>";

                // Month range: both pickers use year-level calendars limited to month selection.
                // Format "MMMM yyyy" shows the year here as well, which sets this case apart from
                // the single-month editor.
                case DateFilterTypes.EntreMeses:
                    return "<div class='show-type-between-month edit-filter-item-container row'>" +
                                "<div class='col-xs-6 form-group'>" +
                                    "<div class='editor-label'>" +
                                        Helper.Label("start", QuabeLorPages.Inicio).ToHtmlString() +
                                    "</div>" +
                                    "<div class='editor-field'>" +
                                        Helper.Kendo().DatePicker().Name(widgetName + "_type-between-month_start").Events(p =>
                                        {
                                            if (!string.IsNullOrEmpty(options.OnChange))
                                                p.Change(options.OnChange);
                                        }).Value(inicialDatePickerValue).
                                        Format("MMMM yyyy").Start(CalendarView.Year).Depth(CalendarView.Year).ToHtmlString() +
                                    "</div>" +
                                "</div>" +
                                "<div class='col-xs-6 form-group'>" +
                                    "<div class='editor-label'>" +
                                        Helper.Label("end", QuabeLorPages.Fim).ToHtmlString() +
                                    "</div>" +
                                    "<div class='editor-field'>" +
                                        Helper.Kendo().DatePicker().Name(widgetName + "_type-between-month_end").Events(p =>
                                        {
                                            if (!string.IsNullOrEmpty(options.OnChange))
                                                p.Change(options.OnChange);
                                        }).Value(inicialDatePickerValue).
                                        Format("MMMM yyyy").Start(CalendarView.Year).Depth(CalendarView.Year).ToHtmlString() +
                                    "</div>" +
                                "</div>" +
                            "</div>";
                // Year range: both pickers open on the decade view, allow only a year to be
                // picked, and display four-digit years.
                case DateFilterTypes.EntreAnos:
                    return "<div class='show-type-between-year edit-filter-item-container row'>" +
                                "<div class='col-xs-6 form-group'>" +
                                    "<div class='editor-label'>" +
                                        Helper.Label("start", QuabeLorPages.Inicio).ToHtmlString() +
                                    "</div>" +
                                    "<div class='editor-field'>" +
                                        Helper.Kendo().DatePicker().Name(widgetName + "_type-between-year_start").Events(p =>
                                        {
                                            if (!string.IsNullOrEmpty(options.OnChange))
                                                p.Change(options.OnChange);
                                        }).Value(inicialDatePickerValue).
                                        Format("yyyy").Start(CalendarView.Decade).Depth(CalendarView.Decade).ToHtmlString() +
                                    "</div>" +
                                "</div>" +
                                "<div class='col-xs-6 form-group'>" +
                                    "<div class='editor-label'>" +
                                        Helper.Label("end", QuabeLorPages.Fim).ToHtmlString() +
                                    "</div>" +
                                    "<div class='editor-field'>" +
                                        Helper.Kendo().DatePicker().Name(widgetName + "_type-between-year_end").Events(p =>
                                        {
                                            if (!string.IsNullOrEmpty(options.OnChange))
                                                p.Change(options.OnChange);
                                        }).Value(inicialDatePickerValue).
                                        Format("yyyy").Start(CalendarView.Decade).Depth(CalendarView.Decade).ToHtmlString() +
                                    "</div>" +
                                "</div>" +
                            "</div>";

                // These relative types produce no editor markup. They return the same empty string
                // as the default branch, which also covers any enum value not listed.
                case DateFilterTypes.EsteMomento:
                    return "";
                case DateFilterTypes.HojeAteAgora:
                    return "";
                case DateFilterTypes.HojeAteMeiaNoite:
                    return "";
                case DateFilterTypes.HojeDesdeMeiaNoite:
                    return "";
                case DateFilterTypes.HojeApenas:
                    return "";
                case DateFilterTypes.OntemAteAgora:
                    return "";
                case DateFilterTypes.OntemAteMeiaNoite:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds the list of filter types the user can choose from. apenasUmDia takes priority
        /// over apenasPorSemana, and either flag reduces the list to one entry. Otherwise each
        /// token of options.Filter adds its own set of types. The result is then deduplicated and
        /// mapped to select items.
        /// </summary>
        private static List<SelectListItem> GetDateFilterTypesList(DateFilterViewModel options, bool apenasUmDia, bool apenasPorSemana)
        {
            // Split runs before the flags are checked, so Filter must be non-null even when
            // apenasUmDia or apenasPorSemana is set. Tokens are not trimmed: "Data, Hora" yields "
            // Hora", which matches no branch and falls through to the catch-all.
            var typesOfFilters = options.Filter.Split(',');
            var isRange = options.isRange;
            // Read only by the catch-all branch, for tokens that match no known name.
            Array allDateFilterTypes = Enum.GetValues(typeof(DateFilterTypes));

            List<SelectListItem> result = new List<SelectListItem>();

            List<DateFilterTypes> filterTypes = new List<DateFilterTypes>();

            // When both flags are true, only Dia is offered, because this check comes first.
            if (apenasUmDia)
            {
                filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.Dia });
            }
            else if (apenasPorSemana)
            {
                filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.SemanaAno });
            }
            else
            {
                foreach (string type in typesOfFilters)
                {
                    // Token matching is exact and case-sensitive, so "data" is not treated as
                    // "Data".
                    if (type == "Data")
                    {
                        // "Data" always offers three types, and when isRange is set it adds nine
                        // more, range and fixed-period types among them. In total that is twelve
                        // entries before deduplication.
                        filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.EsteMomento, DateFilterTypes.HojeAteAgora, DateFilterTypes.HojeAteMeiaNoite });
                        if (isRange)
                            filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.EntreDatas, DateFilterTypes.EntreMeses, DateFilterTypes.EntreAnos, DateFilterTypes.HojeDesdeMeiaNoite, DateFilterTypes.HojeApenas, DateFilterTypes.OntemAteAgora, DateFilterTypes.OntemAteMeiaNoite, DateFilterTypes.Ano, DateFilterTypes.Mes });
                    }
                    else if (type == "Hora")
                    {
                        filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.EntreHoras });
                    }
                    else if (type == "Mes")
                    {
                        filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.HojeDesdeMeiaNoite, DateFilterTypes.HojeApenas, DateFilterTypes.Mes });
                        // The month range is added only for range filters, on top of the three
                        // types every "Mes" token adds.
                        if (isRange)
                            filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.EntreMeses });
                    }
                    else if (type == "Ano")
                    {
                        filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.OntemAteAgora, DateFilterTypes.OntemAteMeiaNoite, DateFilterTypes.Ano });
                        // Works the same way as the "Mes" branch: three types always, plus the
                        // year range only when isRange is set.
                        if (isRange)
                            filterTypes.AddRange(new List<DateFilterTypes> { DateFilterTypes.EntreAnos });
                    }
                    else
                    {
                        // Any token that matches no name, including the single empty token from an
                        // empty Filter, adds every enum member in Enum.GetValues order. That is
                        // sorted by underlying value.
                        filterTypes.AddRange(allDateFilterTypes.Cast<DateFilterTypes>().ToList());
                    }
                }
            }

            // Duplicates from overlapping tokens are dropped and the first occurrence is kept, so
            // token order decides display order. For example, "Mes,Data" with isRange false gives
            // HojeDesdeMeiaNoite, HojeApenas, Mes, EsteMomento, HojeAteAgora, HojeAteMeiaNoite.
            filterTypes = filterTypes.Distinct().ToList();

            for (int i = 0; i < filterTypes.Count; i++)
            {
                // Text is the translated name of the enum member. Value is its underlying integer
                // written as a decimal string, which is what links a selected item back to a
                // DateFilterTypes value.
                result.Add(new SelectListItem()
                {
                    Text = CommonServices.EnumTranslator(typeof(DateFilterTypes), filterTypes[i]),
                    Value = ((int)filterTypes[i]).ToString()
                });
            }

            // The list is never empty. Each flag adds one type, and without flags Split returns at
            // least one token, and every token adds at least one type.
            return result;
        }
    }
}
