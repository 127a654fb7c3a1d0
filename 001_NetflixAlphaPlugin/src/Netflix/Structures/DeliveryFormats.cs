/*
 * XML mapping of delivery_formats, with one Availability per availability child.
 */
using System.Xml.Serialization;

namespace Netflix.Structures {
	[XmlRoot (ElementName = "delivery_formats")]
	public class DeliveryFormats {
		[XmlElement ("availability")]
		public Availability [] FormatsAvailability { get; set; }
	}
}
