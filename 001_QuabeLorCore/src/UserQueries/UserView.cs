using System.Xml.Serialization;

namespace QuabeLor.Core.UserQueries
{
    /// <summary>
    /// A view the user queries are built on, read from an XML file of UserQueriesManager.BasePath.
    /// </summary>
    public class UserView
    {
        /// <summary>
        /// The file's name without extension, set by UserQueriesManager.
        /// </summary>
        [XmlIgnore]
        public string FileName { get; set; }

        public string Group { get; set; }
    }
}
