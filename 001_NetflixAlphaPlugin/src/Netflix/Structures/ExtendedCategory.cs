/*
 * XML mapping of a category element whose nested category children become SubCategories.
 */
using System.Xml.Serialization;

namespace Netflix.Structures {
	[XmlRoot (ElementName = "category")]
	public class ExtendedCategory {
		[XmlAttribute ("label")]
		public string Label { get; set; }

		[XmlElement ("category")]
		public Category [] SubCategories { get; set; }
	}
}
