/*
 * Loads user view definitions from the XML files in BasePath, and view relations from
 * ViewRelations.xml in the same folder. Each set is cached in a static list on first access. Every
 * lookup below filters those cached lists, matching views to relations through the file name
 * without extension. BasePath must be set before the first call, and once cached, later changes to
 * BasePath or the files are not picked up.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace QuabeLor.Core.UserQueries
{
    public static class UserQueriesManager
    {
        public static string BasePath { get; set; }

        /// <summary>
        /// Both caches stay null until first loaded and are never reset here.
        /// </summary>
        private static List<UserView> _Queries;
        private static List<ViewRelation> _Relations;

        public static List<UserView> AllViews()
        {
            if (_Queries != null)
                return _Queries;
         
            _Queries = new List<UserView>();
            var files = Directory.EnumerateFiles(BasePath);
            foreach( var f in files)
            {
                // Only the name without extension is compared, so the relations file is skipped
                // whatever its extension; every other file is read as a UserView.
                if(Path.GetFileNameWithoutExtension(f) != "ViewRelations") { 
                    var serializer = new XmlSerializer(typeof(UserView));
                    using (var stream = File.OpenRead(f))
                    {
                        var query = serializer.Deserialize(stream) as UserView;
                        // This extension-less name is the key matched by GetUserViewByFileName and
                        // by relations' LeftView and RightView.
                        query.FileName = Path.GetFileNameWithoutExtension(f);
                        _Queries.Add(query);
                    }
                }
            }
            return _Queries;
        }

        /// <summary>
        /// Given fileNames ["A"] and relations A→B, A→A and C→D, this returns only B: C→D is not
        /// from A, and A is already listed. Two relations A→B would return B twice.
        /// </summary>
        public static List<UserView> ViewByRelatedTables(string[] fileNames)
        {
            var relations = AllRelations().Where(r => fileNames.Contains(r.LeftView)).ToList();
            // A relation whose RightView has no matching file yields null here, and the filter
            // then drops it.
            return relations.Select(p => AllViews().FirstOrDefault(v => v.FileName == p.RightView)).Where(p => p != null && !fileNames.Contains(p.FileName)).ToList();
        }

        public static List<UserView> ByGroup(string groupName)
        {
            return AllViews().Where(p => p.Group == groupName).ToList();
        }

        public static List<string> GroupNames()
        {
            // There is one entry per view, so a group repeats once for each view in it.
            return AllViews().Select(p => p.Group).ToList();
        }

        public static List<ViewRelation> AllRelations()
        {
            if(_Relations != null)
                return _Relations;

            var filePath = Path.Combine(BasePath, "ViewRelations.xml");
            // The missing-file result is not cached, so the file is checked again on the next
            // call.
            if (!File.Exists(filePath))
                return new List<ViewRelation>();

            var serializer = new XmlSerializer(typeof(List<ViewRelation>));
            using (var stream = File.OpenRead(filePath))
            {
                _Relations = serializer.Deserialize(stream) as List<ViewRelation>;
            }
            return _Relations;
        }

        public static List<ViewRelation> RelationsByView(string fileName)
        {
            // Matches the view on either side of a relation.
            return AllRelations().Where(p => p.LeftView == fileName || p.RightView == fileName).ToList();
        }

        public static List<ViewRelation> RelationsByView(string leftView, string rightView)
        {
            // Direction matters: a relation B→A does not match (A, B).
            return AllRelations().Where(p => p.LeftView == leftView && p.RightView == rightView).ToList();
        }

        public static UserView GetUserViewByFileName(string fileName)
        {
            return AllViews().FirstOrDefault(p => p.FileName == fileName);
        }

    }
}
