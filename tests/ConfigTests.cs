/*
 * Drives the setup form NetflixAlphaConfig as a user would: it opens the form, sets its controls,
 * presses buttons, and reads back the settings database and the diagnostic grid. The constructor
 * clears the stored settings and authorization before every test. Open disposes the previous form
 * and its Answers, then queues the reply to the question the form asks on opening. That Answers
 * stays active but empties once the question is answered, so later boxes go to the Answers a test
 * creates in a using block. Click presses a button and pumps the message loop.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Netflix;
using NetflixAlphaPlugin;
using NetflixAlphaPlugin.Plugin;
using Xunit;

namespace Tests
{
    /// <summary>The setup dialog, driven under Xvfb; the tests answer its message boxes.</summary>
    public class ConfigTests
    {
        private NetflixAlphaConfig form;
        private Answers boxes;

        public ConfigTests()
        {
            Env.Init();
            Singleton.Db.SaveSettings(new List<Setting>());
            Singleton.Db.DeleteAuthorization();
        }

        /// <summary>
        /// The tests reply 'No' to skip the diagnostic on opening or 'Yes' to run it.
        /// </summary>
        private Answers Open(params string[] answers)
        {
            form?.Dispose();
            boxes?.Dispose();
            boxes = new Answers(answers);
            form = new NetflixAlphaConfig();
            form.Show();
            // Pumping lets pending messages and the Answers timer run before the test reads the
            // controls.
            Answers.Pump();
            return boxes;
        }

        private T Get<T>(string name) where T : Control
        {
            // Find also searches nested containers; Single throws if the name is missing or
            // appears twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        private void Click(string button)
        {
            Get<Button>(button).PerformClick();
            // 100 ms is two ticks of the 50 ms Answers timer, enough for it to reach a box that
            // the click opened.
            Answers.Pump(100);
        }

        private List<string> Rows
        {
            // Each grid row is rendered as 'first cell: second cell', the form the assertions
            // compare against.
            get { return Get<DataGridView>("grd_diag").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + ": " + r.Cells[1].Value).ToList(); }
        }

        [Fact]
        public void OpensWithTheDefaultsWhenNothingIsStored()
        {
            // With nothing stored, the only box on opening is the diagnostic question.
            Assert.Equal(new[] { "Question: Do you want to run diagnostic first?" }, Open("No").Shown);
            Assert.True(Get<RadioButton>("rdb_intPlayer").Checked);
            Assert.False(Get<TextBox>("txt_pathToPlayer").Enabled || Get<CheckBox>("chk_runscript").Checked);
            Assert.Equal("US", Get<ComboBox>("cmb_countries").SelectedItem);
            Assert.True(Get<Button>("but_link").Enabled && !Get<Button>("but_unlink").Enabled);
            // The diagnostic was declined, yet with no authorization stored the grid already shows
            // a failed token row.
            Assert.Equal(new[] { "Authorization token test: Failed" }, Rows);
        }

        [Fact]
        public void SaveStoresTheSettingsShownOnReopening()
        {
            Open("No");
            Get<RadioButton>("rdb_extPlayer").Checked = true;
            Get<TextBox>("txt_pathToPlayer").Text = "/opt/player";
            Get<CheckBox>("chk_runscript").Checked = true;
            Get<TextBox>("txt_pathToScript").Text = "/opt/script";
            // OK is pressed twice and each press reports success, so saving over settings that are
            // already stored also works.
            using (Answers saved = new Answers("OK", "OK"))
            {
                Click("but_ok");
                Click("but_ok");
                Assert.Equal(new[] { "Success: Settings was saved.", "Success: Settings was saved." }, saved.Shown);
            }
            // Four rows, the same count as the four named settings that WindowTests writes by
            // hand.
            Assert.Equal(4, Singleton.Db.LoadSettings().Count);
            Open("No");
            Assert.True(Get<RadioButton>("rdb_extPlayer").Checked && !Get<RadioButton>("rdb_intPlayer").Checked);
            Assert.Equal("/opt/player", Get<TextBox>("txt_pathToPlayer").Text);
            Assert.True(Get<CheckBox>("chk_runscript").Checked && Get<TextBox>("txt_pathToScript").Enabled);
            Assert.Equal("/opt/script", Get<TextBox>("txt_pathToScript").Text);
        }

        [Fact]
        public void LinkSignsInInTheBrowserAndStoresTheAccount()
        {
            // Set in this process so that programs the form starts inherit the account to sign in
            // with.
            System.Environment.SetEnvironmentVariable("BROWSER_LOGIN", "demo@example.com");
            System.Environment.SetEnvironmentVariable("BROWSER_PASSWORD", "demo");
            Open("No");
            // The URL is restored in finally, so later tests still reach the server even if the
            // click throws.
            string api = Tools.ApiUrl;
            Tools.ApiUrl = "http://127.0.0.1:1";   // nothing listens there: the service is unavailable
            using (Answers down = new Answers("OK"))
            {
                try { Click("but_link"); } finally { Tools.ApiUrl = api; }
                Assert.Equal("Error: There was an error while getting the request token.", down.Shown.Single());
            }
            // Ready holds back both answers until no browser script process is left, so 'Yes' is
            // pressed only after the sign-in in the browser is over.
            using (Answers answers = new Answers("Yes", "OK") { Ready = () => Env.Processes("browser/xdg-open").Count == 0 })
            {
                Click("but_link");
                Assert.Equal("Authorization saved: Authorization iformation saved", answers.Shown.Last());
            }
            Assert.Equal("T1demo", Singleton.Db.LoadAccessToken().UserId);
            Assert.True(Get<Button>("but_unlink").Enabled && !Get<Button>("but_link").Enabled);
            Click("but_diag");
            // Once a token is stored, the diagnostic passes all three checks.
            Assert.Equal(new[] { "Authorization token test: OK", "Recommendations test: OK", "Instant queue test: OK" }, Rows);
        }

        [Fact]
        public void UnlinkDeletesTheStoredAuthorization()
        {
            // Stores a linked account directly in the database, so the form opens linked without a
            // sign-in.
            Singleton.Db.SaveAuthorization(Env.DemoToken, new UserInfo { UserId = "T1demo" });
            Open("No");
            Assert.True(Get<Button>("but_unlink").Enabled && !Get<Button>("but_link").Enabled);
            using (Answers answers = new Answers("Yes", "OK"))
            {
                Click("but_unlink");
                Assert.Equal("Authorization deleted: Your authorization data was deleted", answers.Shown.Last());
            }
            Assert.Null(Singleton.Db.LoadAccessToken());
            Assert.True(Get<Button>("but_link").Enabled && !Get<Button>("but_unlink").Enabled);
        }

        [Fact]
        public void DiagnoseReportsEachTest()
        {
            Open("No");
            Click("but_diag");
            // Without a token, the token check fails and the two checks that follow report that
            // they were aborted.
            Assert.Equal(new[] { "Authorization token test: Failed", "Recommendations test aborted: Failed", "Instant queue test aborted: Failed" }, Rows);

            Singleton.Db.SaveAuthorization(Env.DemoToken, new UserInfo { UserId = "T1demo" });
            // 'Yes' to the opening question runs the diagnostic without a click.
            Open("Yes");
            Assert.Equal(new[] { "Authorization token test: OK", "Recommendations test: OK", "Instant queue test: OK" }, Rows);

            // The secret differs from the demo one, so signed calls are refused as in ClientTests,
            // yet the token row stays OK; only the two API rows tell that the server refuses this
            // token.
            Singleton.Db.SaveAuthorization(new AccessToken("T1demo-token", "revoked", "T1demo"), new UserInfo { UserId = "T1demo" });
            Open("No");
            Click("but_diag");
            Assert.Equal(new[] { "Authorization token test: OK", "Recommendations test: Failed", "Instant queue test: Failed" }, Rows);
        }

        [Fact]
        public void PathBoxesFollowTheChoicesAndTakeTheChosenFile()
        {
            // Only an existing path is needed for the dialogs to return; the recorder script is
            // used because it exists.
            string player = Env.Recorder("player.exe", out _);
            Open("No");
            Get<RadioButton>("rdb_extPlayer").Checked = true;
            Get<CheckBox>("chk_runscript").Checked = true;
            Assert.True(Get<TextBox>("txt_pathToPlayer").Enabled && Get<TextBox>("txt_pathToScript").Enabled);
            // Switching back disables both boxes again, so their state follows every change of the
            // radio button and check box, not just the first.
            Get<RadioButton>("rdb_intPlayer").Checked = true;
            Get<CheckBox>("chk_runscript").Checked = false;
            Assert.False(Get<TextBox>("txt_pathToPlayer").Enabled || Get<TextBox>("txt_pathToScript").Enabled);
            // Each file dialog takes one of these names and is confirmed with Open.
            using (new Answers(player, player))
            {
                Click("but_browseExtPlayer");
                Click("but_browseScript");
            }
            Assert.Equal(player, Get<TextBox>("txt_pathToPlayer").Text);
            Assert.Equal(player, Get<TextBox>("txt_pathToScript").Text);
        }

        [Fact]
        public void TestPlayerStartsTheInternalOrTheExternalPlayer()
        {
            // The play URL of a fixed catalog movie, which both players are expected to receive.
            const string url = "http://www.netflix.com/CommunityAPIPlay?movieid=http://api.netflix.com/catalog/movies/70143367&nbb=y";
            Open("No");
            Click("but_testPlayer");
            // The internal player runs as its own process; the test waits a second before scanning
            // /proc and kills it afterwards so it does not outlive the test.
            System.Threading.Thread.Sleep(1000);
            List<string> players = Env.Processes("NfPlayer.exe");
            Env.Kill("NfPlayer.exe");
            Assert.Contains(players, p => p.Contains("NfPlayer.exe " + url + " -nofullscreen"));

            string output;
            Get<RadioButton>("rdb_extPlayer").Checked = true;
            Get<TextBox>("txt_pathToPlayer").Text = Env.Recorder("player.sh", out output);
            Click("but_testPlayer");
            // The external player receives only the URL, as its output file shows.
            Assert.Equal(url, Env.WaitForFile(output));
        }
    }
}
