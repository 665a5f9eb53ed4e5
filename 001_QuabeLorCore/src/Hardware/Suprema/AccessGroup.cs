/*
 * Plain data record with public fields: a uint id, name and two uint lists.
 */
using System.Collections.Generic;

namespace QuabeLor.Core.Hardware.Suprema
{
    public class AccessGroup
    {
        public uint id;
        public string name;
        public List<uint> accessLevels;
        public List<uint> floorLevels;
    }
}
