/*
 * Public-field record for a schedule: uint id, name, daily flag, a ScheduleUnion value and holiday
 * schedules.
 */
using System.Collections.Generic;

namespace QuabeLor.Core.Hardware.Suprema
{
    public class Schedule
    {
        public uint id;
        public string name;
        public bool isDaily;
        public ScheduleUnion scheduleUnion;
        public List<HolidaySchedule> holidaySchedules;
    }
}
