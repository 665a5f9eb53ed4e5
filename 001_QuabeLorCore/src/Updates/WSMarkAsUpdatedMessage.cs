/*
 * Holds an establishment UID, an application id, a posto and a four-part version (major, minor,
 * build, revision) as settable properties.
 */
namespace QuabeLor.Core.Updates
{
    public class WSMarkAsUpdatedMessage
    {
        public string EstabelecimentoUID { get; set; }
        public string ApplicationId { get; set; }
        public string Posto { get; set; }
        public int VersionMajor { get; set; }
        public int VersionMinor { get; set; }
        public int VersionBuild { get; set; }
        public int VersionRevision { get; set; }

        /// <summary>
        /// Leaves the strings null and the version parts zero, so the properties can be filled in
        /// afterward.
        /// </summary>
        public WSMarkAsUpdatedMessage()
        {
        }

        /// <summary>
        /// Copies each argument to its property, checking none of them.
        /// </summary>
        public WSMarkAsUpdatedMessage(string eUid, string appId, string posto, int versionmajor, int versionminor, int versionbuild, int versionrevision)
        {
            EstabelecimentoUID = eUid;
            ApplicationId = appId;
            Posto = posto;
            VersionMajor = versionmajor;
            VersionMinor = versionminor;
            VersionBuild = versionbuild;
            VersionRevision = versionrevision;
        }
    }
}
