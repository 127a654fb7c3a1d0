/*
 * XML mapping of an availability element: the from and until dates as raw strings, a category, and
 * an integer runtime.
 */
using System.Xml.Serialization;

namespace Netflix.Structures {
	[XmlRoot (ElementName = "availability")]
	public class Availability {
		[XmlAttribute ("available_from")]
		public string AvailableFrom { get; set; }
		
		[XmlAttribute ("available_until")]
		public string AvailableUntil { get; set; }

		[XmlElement ("category")]
		public ExtendedCategory Category { get; set; }
		
		[XmlElement ("runtime")]
		public int Runtime { get; set; }
	}
}
