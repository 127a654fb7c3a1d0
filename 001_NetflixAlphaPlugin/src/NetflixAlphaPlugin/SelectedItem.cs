/*
 * Static Title property that always returns the fixed text "TEST".
 */
namespace NetflixAlphaPlugin
{
    public static class SelectedItem
    {
        public static string Title { get { return "TEST"; } }
 
    }
}
