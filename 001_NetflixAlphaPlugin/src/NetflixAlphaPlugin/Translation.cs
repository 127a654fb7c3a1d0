/*
 * Fixed English texts for dialogs: the error heading and the skin-loading and
 * missing-authorization messages.
 */
namespace NetflixAlphaPlugin
{
    static class Translation
    {
        public static string Error { get { return "Error"; } }
        public static string ProblemLoadingSkinFile { get { return "Problem loading the skin file netflixalpha.xml"; } }
        public static string ProblemAuthorization { get { return "Missing Netflix authorization, please link your account in the plug-in's setup"; } }
    }
}
