using System.Xml.Serialization;

namespace Netflix.Structures.v2 {
	/// <summary>
	/// A response that lists titles as links.
	/// </summary>
	public abstract class LinkList {
		private Link [] links;

		/// <summary>
		/// Empty, not null, when the response holds no link (XmlSerializer then sets null).
		/// </summary>
		[XmlElement ("link")]
		public Link [] Links { get { return links ?? new Link [0]; } set { links = value; } }
	}

	[XmlRoot (ElementName = "queue")]
	public class InstantQueueData : LinkList { }

	/// <summary>
	/// A list of titles: search results and recommendations.
	/// </summary>
	[XmlRoot (ElementName = "catalog_titles")]
	public class CatalogTitles : LinkList { }
}
