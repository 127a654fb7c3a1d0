/*
 * XML mapping of a title's box_art element: each link child becomes a BoxArt with its href and
 * width.
 */
using System.Xml.Serialization;

namespace Netflix.Structures {
	[XmlRoot (ElementName = "box_art")]
	public class BoxArts {
		[XmlElement ("link")]
		public BoxArt [] BoxArt { get; set; }
	}

	public class BoxArt {
		[XmlAttribute ("href")]
		public string Href { get; set; }

		[XmlAttribute ("width")]
		public int Width { get; set; }
	}
}
