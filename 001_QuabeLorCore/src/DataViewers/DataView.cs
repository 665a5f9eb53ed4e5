using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuabeLor.Core.DataViewers
{
	/// <summary>
	/// A report definition read from an XML file of DataViewManager.BasePath: its name, group,
	/// query and parameters.
	/// </summary>
	public class DataView
	{
		/// <summary>
		/// The file's name without extension, set by DataViewManager.
		/// </summary>
		[XmlIgnore]
		public string FileName { get; set; }

		public string Group { get; set; }

		public string Name { get; set; }

		public DataViewQuery Query { get; set; }

		public List<DataViewParameter> Parameters { get; set; }
	}
}
