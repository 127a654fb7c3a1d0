/*
 * Base for a list of catalog titles that subclasses expose through Items.
 */
using System.Collections.Generic;

namespace Netflix.Queues {
	public abstract class AbstractQueue {
		public abstract List<CatalogItem> Items { get; }
	}
}
