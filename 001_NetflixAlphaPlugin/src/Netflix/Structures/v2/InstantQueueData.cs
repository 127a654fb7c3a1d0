using System.Xml.Serialization;

namespace Netflix.Structures.v2 {
	[XmlRoot (ElementName = "queue")]
	public class InstantQueueData {
		[XmlElement ("link")]
		public Link [] Links { get; set; } = new Link [0];
	}

	/// <summary>
	/// A list of titles: search results and recommendations.
	/// </summary>
	[XmlRoot (ElementName = "catalog_titles")]
	public class CatalogTitles {
		[XmlElement ("link")]
		public Link [] Links { get; set; } = new Link [0];
	}
}
