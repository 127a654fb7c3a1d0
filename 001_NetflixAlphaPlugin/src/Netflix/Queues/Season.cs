/*
 * Immutable record of one season: its title, number, episodes and the catalog item it belongs to.
 */
using Netflix.Structures.v2;

namespace Netflix.Queues {
	public class Season {
		public Season (string title, int number, Episode [] episodes, CatalogItem parent) {
			Title = title;
			Number = number;
			Episodes = episodes;
			Parent = parent;
		}

		public string Title { get; private set; }
		public int Number { get; private set; }
		public Episode [] Episodes { get; private set; }
		public CatalogItem Parent { get; private set; }
	}
}
