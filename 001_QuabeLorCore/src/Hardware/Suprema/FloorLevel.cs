/*
 * Public-field record: uint id, name and a list of FloorSchedule objects.
 */
using System.Collections.Generic;

namespace QuabeLor.Core.Hardware.Suprema
{
    public class FloorLevel
    {
        public uint id;
        public string name;
        public List<FloorSchedule> floorSchedules;
    }
}
