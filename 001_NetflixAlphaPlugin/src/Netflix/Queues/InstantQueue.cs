/*
 * Loads one page of the instant queue, from startIdx for count entries, as soon as it is built. It
 * takes each item link's last path segment as a bare id for a CatalogItem. CatalogItem then
 * resolves whether that id is a movie or a series.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using MediaPortal.Configuration;
using Netflix.Structures;
using Netflix.Structures.v2;

namespace Netflix.Queues {
	public class InstantQueue : AbstractQueue {
		private List<CatalogItem> queueItems = new List<CatalogItem> ();
		private Tools tool = null;
		private int startIdx, count;

		public InstantQueue (Tools tool, int startIdx, int count) {
			this.tool = tool;
			this.startIdx = startIdx;
			this.count = count;

			InstantQueueData instantQueue = tool.GetInstantQueueData (startIdx, count);

			if (instantQueue.Links.Count () > 0) {
				foreach (Link l in instantQueue.Links.Where (x => x.Rel == "http://schemas.netflix.com/queues.instant/item")) {
					string movieId = l.Href.Split ('/').Last ();
					queueItems.Add (new CatalogItem (tool, movieId));
				}
			}
		}

		public override List<CatalogItem> Items { get { return queueItems; } }
	}
}
