namespace NetflixAlphaPlugin.Config
{
    public static class Netflix
    {
        /// <summary>
        /// The key pair of this application, registered with the Netflix API.
        /// </summary>
        public const string ConsumerKey = "nfalpha7k2q9x4m8w3r6";
        public const string ConsumerSecret = "s5v8d2j7p4n1";

        /// <summary>
        /// Format of a running time given in minutes.
        /// </summary>
        public const string timeFormatStr = "{0} min";
    }
}
