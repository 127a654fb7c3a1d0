/*
 * Exercises NfPlayer's Player form in this process: its layout with and without full screen, the
 * entry point run without a URL, and messages delivered straight to WndProc. Private fields and
 * WndProc are reached by reflection. Answers.Pump lets the form finish showing before the checks.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NfPlayer;
using Xunit;

namespace Tests
{
    /// <summary>NfPlayer's window, in this process under Xvfb.</summary>
    public class PlayerTests
    {
        private const string Url = "http://localhost:9/play";

        private static T Field<T>(Player player, string name)
        {
            return (T)typeof(Player).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);
        }

        private static Player Show(bool noFullScreen)
        {
            var player = new Player(Url, noFullScreen);
            player.Show();
            Answers.Pump();
            return player;
        }

        [Fact]
        public void NoFullScreenShowsTheToolbarAndTheBrowser()
        {
            using (Player player = Show(true))
            {
                Assert.True(Field<ToolStrip>(player, "toolStrip1").Visible);
                Assert.Equal(FormBorderStyle.SizableToolWindow, player.FormBorderStyle);
                Assert.Equal(DockStyle.Fill, Field<WebBrowser>(player, "web_view").Dock);
            }
        }

        [Fact]
        public void FullScreenTakesThePrimaryScreenWithoutToolbar()
        {
            using (Player player = Show(false))
            {
                Assert.False(Field<ToolStrip>(player, "toolStrip1").Visible);
                Assert.Equal(FormBorderStyle.None, player.FormBorderStyle);
                // Full screen sizes the form to the bounds of the primary screen.
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, player.Size);
            }
        }

        [Fact]
        public void WithoutUrlOnlyTheMessageShows()
        {
            using (Answers answers = new Answers("OK"))
            {
                // Runs NfPlayer's Main with an empty argument array; the only box must be the
                // missing-parameter message, and no Player form may remain open.
                typeof(Player).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                Assert.Equal(new[] { "Missing parameter: url parameter is required" }, answers.Shown);
            }
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Player);
        }

        private static void Send(Player player, int message, long lParam)
        {
            // Invoking the protected WndProc by reflection handles the message at once, without
            // going through the system's message queue.
            var m = Message.Create(player.Handle, message, IntPtr.Zero, (IntPtr)lParam);
            typeof(Player).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(player, new object[] { m });
            Answers.Pump(100);
        }

        [Fact]
        public void RemoteStopClosesThePlayer()
        {
            Player player = Show(true);
            Send(player, 0x00FF, 0x1000D0000L);   // WM_INPUT with a raw input handle above 4 GiB
            // The WM_INPUT message, whose lParam does not fit in 32 bits, must leave the player
            // open.
            Assert.False(player.IsDisposed);
            // The test treats this message as the remote's stop; the form is disposed after it, so
            // no using block is needed.
            Send(player, 0x0319, 0x000D0000);
            Assert.True(player.IsDisposed);
        }

        [Fact]
        public void PlayPauseBeforeThePageLoadsKeepsThePlayerOpen()
        {
            using (Player player = Show(true))
            {
                // The first toolbar button is pressed before the page has loaded, and a second
                // message follows; neither may close the form.
                Field<ToolStrip>(player, "toolStrip1").Items[0].PerformClick();
                Send(player, 0x0319, 0x102E0000);
                Assert.False(player.IsDisposed);
            }
        }
    }
}
