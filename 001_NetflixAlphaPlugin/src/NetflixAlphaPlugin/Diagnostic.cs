/*
 * Runs checks for the setup dialog and adds one row per check to a grid. The API checks ask Tools
 * for the first ten recommendations or queue entries. Any exception is logged and marks the check
 * Failed; otherwise the row says OK.
 */
using System;
using System.Windows.Forms;
using MediaPortal.GUI.Library;
using Netflix;

namespace NetflixAlphaPlugin
{
    /// <summary>
    /// Diagnostic tests of the setup dialog; each adds one row (description, status) to the grid.
    /// </summary>
    class Diagnostic
    {
        public static void TestAuthToken(AccessToken token, DataGridView grid)
        {
            // This only checks that a token is present; it does not call the API.
            grid.Rows.Add("Authorization token test", token != null ? "OK" : "Failed");
        }

        public static void TestRecommendations(Tools tools, DataGridView grid)
        {
            AddResult(grid, "Recommendations test", () => tools.GetRecommendations(0, 10));
        }

        public static void TestInstantQueue(Tools tools, DataGridView grid)
        {
            AddResult(grid, "Instant queue test", () => tools.GetInstantQueueData(0, 10));
        }

        private static void AddResult(DataGridView grid, string description, Func<object> test)
        {
            string status = "OK";
            try
            {
                // The result is discarded, because only whether the call throws matters.
                test();
            }
            catch (Exception ex)
            {
                Log.Error(String.Format("{0} failed: {1}", description, ex.Message));
                status = "Failed";
            }
            grid.Rows.Add(description, status);
        }
    }
}
