/*
 * Plain data holder for one application's update details: folders, ID, name and version, all as
 * strings.
 */
using System;

namespace QuabeLor.Core.Updates
{
    public class UpdateInfo
    {
        public String Folder { get; set; }
        public String ApplicationID { get; set; }
        public String ApplicationName { get; set; }
        public String UpdateFolder { get; set; }
        public String Version { get; set; }
    }    
}
