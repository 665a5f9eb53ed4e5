namespace QuabeLor.Core.UserQueries
{
    /// <summary>
    /// A link between two views (by file name), read from ViewRelations.xml.
    /// </summary>
    public class ViewRelation
    {
        public string LeftView { get; set; }

        public string RightView { get; set; }
    }
}
