/*
 * XML mapping of a category element, read from its scheme and label attributes.
 */
using System.Xml.Serialization;

namespace Netflix.Structures {
	[XmlRoot (ElementName = "category")]
	public class Category {
		[XmlAttribute ("scheme")]
		public string Scheme { get; set; }

		[XmlAttribute ("label")]
		public string Label { get; set; }
	}
}
