/*
 * XML mapping of a link element: the attributes rel, href and title, plus child elements for
 * synopsis, box art, people and delivery formats, each left null when it is absent.
 */
using System.Xml.Serialization;

namespace Netflix.Structures {
	[XmlRoot (ElementName = "link")]
	public class Link {
		[XmlAttribute ("rel")]
		public string Rel { get; set; }

		[XmlAttribute ("href")]
		public string Href { get; set; }

		[XmlAttribute ("title")]
		public string Title { get; set; }

		[XmlElement ("synopsis")]
		public string Synopsis { get; set; }

		[XmlElement ("box_art")]
		public BoxArts BoxArt { get; set; }

		[XmlElement ("people")]
		public People People { get; set; }

		[XmlElement ("delivery_formats")]
		public DeliveryFormats DeliveryFormats { get; set; }
	}
}
