/*
 * Runs one catalog search when constructed and turns each title link of the reply into a
 * CatalogItem; Items returns that same list.
 */
using System.Linq;
using System.Collections.Generic;

using Netflix.Structures;
using Netflix.Structures.v2;

namespace Netflix.Queues {
	public class SearchResult : AbstractQueue {
		private List<CatalogItem> resultItems = new List<CatalogItem> ();

		public SearchResult (Tools tool, string term, int startIdx, int count) {
			CatalogTitles result = tool.SearchTitles (term, startIdx, count);

			foreach (Link l in result.Links.Where (x => x.Rel == "http://schemas.netflix.com/catalog/title")) {
				// For an href ending in "/titles/movies/70001", Last gives "70001".
				string movieId = l.Href.Split ('/').Last ();
				resultItems.Add (new CatalogItem (tool, movieId));
			}
		}

		public override List<CatalogItem> Items { get { return resultItems; } }
	}
}
