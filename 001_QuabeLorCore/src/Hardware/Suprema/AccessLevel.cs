/*
 * Public-field record: uint id, name and a uint list named doorSchedules.
 */
using System.Collections.Generic;

namespace QuabeLor.Core.Hardware.Suprema
{
    public class AccessLevel
    {
        public uint id;
        public string name;
        public List<uint> doorSchedules;
    }
}
