/*
 * Static holders for one InstantQueue and one SearchResult, both null until set.
 */
using Netflix.Queues;

namespace NetflixAlphaPlugin
{
    public class LocalCache
    {
        public static InstantQueue InstantQueue { get; set; }
        public static SearchResult SearchResult { get; set; }
    }
}
