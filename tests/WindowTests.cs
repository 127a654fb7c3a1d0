/*
 * Drives the plug-in window NetflixAlphaMain through Host, which turns text commands into window
 * actions; its dialog and progress lines appear on the console. Open stores or deletes the demo
 * authorization, clears the cached Singleton.NetflixTools, registers a new window, then runs Init
 * and PageLoad. Do supplies typed input through Console.In and runs one command: a list index to
 * click, 'select n', 'play' or 'back'. The tests check the captured output, the facade's labels
 * and the GUIPropertyManager properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MediaPortal;
using MediaPortal.Configuration;
using MediaPortal.GUI.Library;
using Netflix;
using NetflixAlphaPlugin;
using Xunit;

namespace Tests
{
    /// <summary>The plug-in window, driven with the host stand-in's commands.</summary>
    public class WindowTests
    {
        private NetflixAlphaMain window;
        private string output;

        /// <summary>
        /// Settings are emptied before every test, so the defaults apply unless a test stores its
        /// own.
        /// </summary>
        public WindowTests()
        {
            Env.Init();
            Host.AddDialogs();
            Singleton.Db.SaveSettings(new List<Setting>());
        }

        private void Open(bool linked)
        {
            if (linked) Singleton.Db.SaveAuthorization(Env.DemoToken, new UserInfo { UserId = "T1demo" });
            else Singleton.Db.DeleteAuthorization();
            Singleton.NetflixTools = null;
            window = new NetflixAlphaMain();
            GUIWindowManager.Add(window);
            // Init before PageLoad; PageLoad makes this window the active one and then runs
            // OnPageLoad.
            output = Capture(() => { window.Init(); window.PageLoad(); });
        }

        private static string Capture(System.Action action)
        {
            // Console.Out is restored in finally, so an action that throws does not leave later
            // output captured.
            TextWriter old = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try { action(); } finally { Console.SetOut(old); }
            return writer.ToString();
        }

        private void Do(string command, string typed = "")
        {
            // typed is what the host reads as the user's input; an empty string ends the input at
            // once.
            Console.SetIn(new StringReader(typed));
            output = Capture(() => Host.Command(window, command));
        }

        /// <summary>
        /// Single requires the skin to yield exactly one facade control.
        /// </summary>
        private GUIFacadeControl Facade { get { return window.Children.OfType<GUIFacadeControl>().Single(); } }

        private List<string> Labels { get { return Enumerable.Range(0, Facade.Count).Select(i => Facade[i].Label).ToList(); } }

        [Fact]
        public void HostListsThePlugin()
        {
            // Loads the built plug-in assembly from the host's plugins/windows folder.
            ISetupForm plugin = Host.LoadPlugins(Path.Combine(Env.HostDir, "plugins", "windows")).Single();
            string text, image, focus, picture;
            Assert.True(plugin.GetHome(out text, out image, out focus, out picture));
            // The window id 18764 appears again as GUIWindowManager.ActiveWindow in the back test.
            Assert.Equal(new object[] { "NetflixAlpha", "NetflixAlpha plugin", "Sample Author", 18764, "NetflixAlpha" },
                new object[] { plugin.PluginName(), plugin.Description(), plugin.Author(), plugin.GetWindowId(), text });
            // The icons named by the attribute must exist as embedded resources of the plug-in
            // assembly.
            var icons = (PluginIconsAttribute)Attribute.GetCustomAttribute(plugin.GetType(), typeof(PluginIconsAttribute));
            Assert.NotNull(plugin.GetType().Assembly.GetManifestResourceStream(icons.ActivatedResourceName));
            Assert.NotNull(plugin.GetType().Assembly.GetManifestResourceStream(icons.DeactivatedResourceName));
        }

        [Fact]
        public void StartWithTokenShowsTheHomeMenu()
        {
            Open(true);
            Assert.DoesNotContain("[dialog]", output);
            Assert.True(Directory.Exists(Path.Combine(Env.HostDir, "thumbs", "NetflixAlpha")));
            Assert.Equal(new[] { "Instant queue", "Search" }, Labels);
            Assert.Equal(System.Windows.Visibility.Visible, Facade.Visibility);
        }

        [Fact]
        public void StartWithoutTokenAsksForAuthorizationAndTheQueueFails()
        {
            Open(false);
            // Without a token the window reports the missing authorization and goes back to home,
            // yet its menu still works, and opening the queue then fails.
            Assert.Contains("[dialog] Error: Missing Netflix authorization", output);
            Assert.Contains("[host] previous window: home", output);
            Do("0");
            Assert.Contains("[dialog] Error: Problem loading titles", output);
            Assert.Equal(new[] { "Instant queue", "Search" }, Labels);
        }

        [Fact]
        public void StartWithoutSkinShowsTheSkinError()
        {
            // A base path with no skin makes Load return false; the path is restored in finally so
            // later tests find the skin.
            Config.BasePath = Path.Combine(Path.GetTempPath(), "nfalpha-noskin");
            try { Open(true); } finally { Config.BasePath = Env.HostDir; }
            Assert.Contains("[dialog] Error: Problem loading the skin file", output);
            // Load returned before binding any field, so no control was added.
            Assert.Empty(window.Children);
        }

        [Fact]
        public void InstantQueueListsTitlesWithCoverArt()
        {
            Open(true);
            Do("0");
            Assert.Equal(new[] { "The Quiet Harbor", "Blank Canvas", "Night Train to Oslo" }, Labels);
            GUIListItem first = Facade[0];
            // The first title's year, minutes and rating; Rating is a float, hence 4f.
            Assert.Equal(new object[] { 2009, 98, 4f }, new object[] { first.Year, first.Duration, first.Rating });
            // ThumbnailImage uses backslashes, as paths on Windows do; they become slashes to
            // check that the file exists here.
            Assert.True(File.Exists(first.ThumbnailImage.Replace('\\', '/')));
            // The progress dialog's last line reports 100% together with the last title loaded.
            Assert.Contains("[progress] Loading titles 100% Night Train to Oslo", output);
        }

        [Fact]
        public void SearchListsMatchesAndAnEmptyTermLeavesTheMenu()
        {
            Open(true);
            // An empty term leaves the menu in place.
            Do("1", "");
            Assert.Equal(new[] { "Instant queue", "Search" }, Labels);
            Do("back");
            Do("1", "harbor\n");
            Assert.Equal(new[] { "The Quiet Harbor", "Harbor Lights" }, Labels);
        }

        [Fact]
        public void SearchWithoutMatchListsNothing()
        {
            Open(true);
            Do("1", "zzz\n");
            Assert.DoesNotContain("[dialog]", output);
            Assert.Empty(Labels);
        }

        [Fact]
        public void MovingOntoATitleSetsItsProperties()
        {
            Open(true);
            Do("0");
            // 'select n' sets SelectedListItemIndex, which raises the item's OnItemSelected, and
            // the window fills the properties there.
            Do("select 1");
            Assert.Equal("Blank Canvas", GUIPropertyManager.GetProperty("#MovingPictures.SelectedMovie.title"));
            Do("select 0");
            // Genres keep ', ' after each name ('Drama, ' for one genre), the runtime gets ' min',
            // and the rating is shown without decimals.
            Assert.Equal(new[] { "The Quiet Harbor", "Drama, ", "A fisherman's last summer at sea.", "98 min", "2009", "4" },
                new[] { "title", "genres", "summary", "extra.runtime.en.pretty", "year", "score.localized" }
                    .Select(p => GUIPropertyManager.GetProperty("#MovingPictures.SelectedMovie." + p)));
        }

        [Fact]
        public void ClickingAMovieShowsDetailsAndPlay()
        {
            Open(true);
            Do("0");
            Do("2");
            // Actors use the same trailing separator as genres.
            Assert.Equal("Ivar Dahl, ", GUIPropertyManager.GetProperty("#MovingPictures.SelectedMovie.actors"));
            Assert.Equal("105 min", GUIPropertyManager.GetProperty("#MovingPictures.SelectedMovie.runtime.localized.long"));
            Assert.Equal(new[] { "Play Night Train to Oslo" }, Labels);
            // The window is reopened for a second case: a title with no year, whose play item
            // still uses its title.
            Open(true);
            Do("1", "reel\n");
            Do("0");
            // GetProperty returns '' both for a tag that was never set and for one set to empty.
            Assert.Equal("", GUIPropertyManager.GetProperty("#MovingPictures.SelectedMovie.year"));
            Assert.Equal(new[] { "Play Untitled Reel" }, Labels);
        }

        [Fact]
        public void ClickingASeriesShowsSeasonsThenEpisodes()
        {
            Open(true);
            Do("0");
            // The series lists one item per season, without the empty slot 0 that Seasons holds.
            Do("1");
            Assert.Equal(new[] { "Blank Canvas: Season 1", "Blank Canvas: Season 2" }, Labels);
            Do("1");
            Assert.Equal(new[] { "Oil", "Water" }, Labels);
            Open(true);
            Do("1", "tides\n");
            Do("0");
            // Season numbers need not be consecutive: this series lists only seasons 1 and 3.
            Assert.Equal(new[] { "Tides: Season 1", "Tides: Season 3" }, Labels);
        }

        [Fact]
        public void PlayStartsTheInternalPlayer()
        {
            Open(true);
            Do("0");
            Do("0");
            Do("select 0");
            Do("play");
            // The internal player runs as its own process; the test waits a second before
            // searching /proc and kills it right after.
            System.Threading.Thread.Sleep(1000);
            List<string> players = Env.Processes("NfPlayer.exe");
            Env.Kill("NfPlayer.exe");
            Assert.Contains(players, p => p.Contains("NfPlayer.exe http://www.netflix.com/CommunityAPIPlay?movieid=http://api.netflix.com/catalog/movies/70001&nbb=y"));
        }

        [Fact]
        public void PlayStartsTheExternalPlayerAndTheHelperScript()
        {
            string playerOut, scriptOut;
            string player = Env.Recorder("player.sh", out playerOut), script = Env.Recorder("script.sh", out scriptOut);
            // The player and helper script are both recorder scripts; the internal player is
            // switched off so that the external one runs.
            Singleton.Db.SaveSettings(new List<Setting> {
                new Setting { Name = "use_internal_player", Enabled = false, Value = "none" },
                new Setting { Name = "external_player_path", Enabled = true, Value = player },
                new Setting { Name = "external_script_path", Enabled = true, Value = script },
                new Setting { Name = "country", Enabled = true, Value = "US" } });
            Open(true);
            Do("0");
            Do("1");
            Do("0");
            Do("1");
            // The external player receives only the play URL, here a programs entry rather than a
            // movie.
            Assert.Equal("http://www.netflix.com/CommunityAPIPlay?movieid=http://api.netflix.com/catalog/programs/70112&nbb=y", Env.WaitForFile(playerOut));
            // Only the existence of the script's output file is checked, not its arguments.
            Assert.True(File.Exists(scriptOut));
        }

        [Fact]
        public void BackGoesToThePreviousListThenTheHostsWindow()
        {
            Open(true);
            Do("0");
            Do("back");
            Assert.Equal(new[] { "Instant queue", "Search" }, Labels);
            // The first back returns to the menu and the plug-in window stays active; the second
            // leaves for the host's home, window 0.
            Assert.Equal(18764, GUIWindowManager.ActiveWindow);
            Do("back");
            Assert.Contains("[host] previous window: home", output);
            Assert.Equal(0, GUIWindowManager.ActiveWindow);
        }
    }
}
