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
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, player.Size);
            }
        }

        [Fact]
        public void WithoutUrlOnlyTheMessageShows()
        {
            using (Answers answers = new Answers("OK"))
            {
                typeof(Player).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                Assert.Equal(new[] { "Missing parameter: url parameter is required" }, answers.Shown);
            }
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Player);
        }

        [Fact]
        public void RemoteStopClosesThePlayer()
        {
            Player player = Show(true);
            var stop = Message.Create(player.Handle, 0x0319, IntPtr.Zero, (IntPtr)0x000D0000);
            typeof(Player).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(player, new object[] { stop });
            Answers.Pump(100);
            Assert.True(player.IsDisposed);
        }
    }
}
