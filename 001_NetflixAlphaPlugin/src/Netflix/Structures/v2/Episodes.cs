using System.Xml.Serialization;

namespace Netflix.Structures.v2 {
	[XmlRoot (ElementName = "programs")]
	public class Episodes {
		[XmlElement ("program")]
		public Episode [] InstantEpisodes { get; set; }
	}

	/// <summary>
	/// One program of a series; its title data is read through the inherited Episode member.
	/// </summary>
	public class Episode : ProgramEntry { }

	public class ProgramEntry {
		[XmlElement ("catalog_title")]
		public EpisodeData Episode { get; set; }
	}

	public class EpisodeData : CatalogItemData {
		[XmlElement ("season_number")]
		public string SeasonNumber { get; set; }
	}
}
