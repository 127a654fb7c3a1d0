/*
 * Maps a people element's repeated link children into the Persons array.
 */
using System.Xml.Serialization;

namespace Netflix.Structures {
	[XmlRoot (ElementName = "people")]
	public class People {
		[XmlElement ("link")]
		public Link [] Persons { get; set; }
	}
}
