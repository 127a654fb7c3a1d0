/*
 * Checks the helpers that callers use directly: Repeat and Raise, then BrowserItem, which lists
 * the browsers registered in the registry and opens a URL with one. The browser test registers a
 * recorder script as the only browser and reads the URL back from its output file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClrExtensions;
using Microsoft.Win32;
using NetflixAlphaPlugin;
using Xunit;

namespace Tests
{
    /// <summary>The library-style pieces that a caller uses directly.</summary>
    public class LibraryTests
    {
        [Fact]
        public void RepeatRunsTheActionNTimesAndRaiseCallsTheHandlerOnce()
        {
            var seen = new List<int>();
            // Repeat passes a count starting at 1, so three runs give 1, 2, 3.
            ActionExtensions.Repeat(i => seen.Add(i), 3);
            Assert.Equal(new[] { 1, 2, 3 }, seen);

            int calls = 0;
            Events.Raise(new EventHandler((s, e) => calls++), this, EventArgs.Empty);
            // A null handler is skipped without an exception, so calls stays at 1.
            Events.Raise((EventHandler)null, this, EventArgs.Empty);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void BrowserItemListsTheRegisteredBrowsersAndOpensTheUrl()
        {
            string output, browser = Env.Recorder("browser.sh", out output);
            // Mono keeps its registry in files; MONO_REGISTRY_PATH moves it to the temp folder, so
            // the key below is the only browser that FindAll sees.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetDirectoryName(browser), "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Clients\StartMenuInternet\Test Browser"))
            {
                key.SetValue(null, "Test Browser");
                // The open command is the recorder script, so OpenUrl writes the URL into its
                // output file.
                using (RegistryKey command = key.CreateSubKey(@"shell\open\command")) command.SetValue(null, browser);
            }
            BrowserItem item = BrowserItem.FindAll().Single();
            Assert.Equal("Test Browser", item.ToString());
            item.OpenUrl("http://localhost:9/page");
            Assert.Equal("http://localhost:9/page", Env.WaitForFile(output));
        }
    }
}
