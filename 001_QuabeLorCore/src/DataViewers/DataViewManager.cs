/*
 * Deserialises every file in BasePath as an XML DataView on the first call, keeps the list in a
 * static field, and answers lookups by file name and by group from it. After that first call,
 * files added later or a changed BasePath have no effect.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Serialization;

namespace QuabeLor.Core.DataViewers
{
	public static class DataViewManager
	{
		private static List<DataView> _DataViewes;
		public static string BasePath { get; set; }

		public static List<DataView> AllViews()
		{
			if (_DataViewes != null)
				return _DataViewes;

			_DataViewes = new List<DataView>();

			// Every file in the folder is read, whatever its extension.
			var files = Directory.EnumerateFiles(@BasePath);

			foreach (var file in files)
			{
				XmlSerializer x = new XmlSerializer(typeof(DataView));
				using (var xmlStream = File.OpenRead(file))
				{                   
					DataView dv = x.Deserialize(xmlStream) as DataView;
					// The file name without extension is the key GetViewByFileName matches, so
					// Sales.xml is found as "Sales".
					dv.FileName = Path.GetFileNameWithoutExtension(file);
					_DataViewes.Add(dv);

				}
			}
			return _DataViewes;
		}

		public static DataView GetViewByFileName(string fileName)
		{
			return AllViews().FirstOrDefault(p => p.FileName == fileName);
		}

		public static List<string> GetGroups()
		{
			return AllViews().GroupBy(g => g.Group).Select(s => s.Key).Distinct().ToList();
		}

		public static List<DataView> GetViewsByGroups(string grupo)
		{
			return AllViews().Where(p => p.Group == grupo).ToList();
		}
	}
}
