/*
 * Carries the settings for a Kendo scheduler with paging: ids for the scheduler, its container and
 * its templates, the controller and action it reads from, the visible date and time range, and
 * behaviour flags. The constructor sets only DayView, to false, which is already its default. The
 * remaining bools start false, the ints start at zero, the DateTimes start at DateTime.MinValue
 * and the references start as null. Events holds a callback that receives a Kendo
 * SchedulerEventBuilder so event handlers can be attached to the scheduler.
 */
using Kendo.Mvc.UI.Fluent;
using System;
using System.Collections.Generic;

namespace QuabeLor.Pages.ViewModels
{
    public class SchedulerPagerOptionViewModel
    {
        public SchedulerPagerOptionViewModel()
        {
            DayView = false;
        }

        public bool DayView { get; set; }

        public string SchedulerId { get; set; }

        public string ContainerId { get; set; }

        public string Width { get; set; }

        public int Height { get; set; }

        public string ReadControllerName { get; set; }

        public string ReadActionName { get; set; }

        public string ReadActionDataParametersHandler { get; set; }

        public string Title { get; set; }

        public string EventTemplateId { get; set; }

        public string DateHeaderTemplateId { get; set; }

        public string MajorTimeHeaderTemplateId { get; set; }

        public bool AllDaySlot { get; set; }

        public DateTime Date { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public bool Editable { get; set; }

        public bool Selectable { get; set; }

        public bool ShowWorkHours { get; set; }

        public string TimeZone { get; set; }

        public bool AutoBind { get; set; }

        public bool DrawExtraButtons { get; set; }

        public bool DrawInfo { get; set; }

        public int ScrollDuration { get; set; }

        public int ScrollIncrement { get; set; }

        public bool ToClientTemplate { get; set; }

        /// <summary>
        /// Stays null unless a caller assigns it, because no empty dictionary is created here.
        /// </summary>
        public IDictionary<string, object> HtmlAttributes { get; set; }

        public Action<SchedulerEventBuilder> Events { get; set; }
    }
}
