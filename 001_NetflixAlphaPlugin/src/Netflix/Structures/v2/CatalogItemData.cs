/*
 * XML mapping of a catalog_title reply, as returned by Tools.FetchCatalogDetailById; the release
 * year and the average rating stay strings as read.
 */
using System.Xml.Serialization;

namespace Netflix.Structures.v2 {
	[XmlRoot (ElementName = "catalog_title")]
	public class CatalogItemData {
		[XmlElement ("id")]
		public string Id { get; set; }

		[XmlElement ("title")]
		public Title Title { get; set; }

		[XmlElement ("release_year")]
		public string ReleaseYear { get; set; }

		[XmlElement ("category")]
		public Category [] Categories { get; set; }

		[XmlElement ("average_rating")]
		public string AverageRating { get; set; }

		[XmlElement ("link")]
		public Link [] Links { get; set; }
	}

	public class Title {
		[XmlAttribute ("regular")]
		public string Regular { get; set; }

		[XmlAttribute ("episode_short_raw")]
		public string EpisodeShortRaw { get; set; }

		/// <summary>
		/// Makes a Title print as its regular name, for example when it is used in string
		/// formatting.
		/// </summary>
		public override string ToString () { return Regular; }
	}
}
