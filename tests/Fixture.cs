/*
 * Shared setup for all tests. Env finds the folder holding dev.sh, points Config.BasePath at the
 * host folder laid out there, starts the Python API server on a free loopback port, and points
 * Tools.ApiUrl at it. It also writes scripts, waits for files, and finds or kills processes.
 * Answers replies to WinForms message boxes and file dialogs from a timer that ticks in the
 * message loop, including a modal box's loop. Test parallelization is off because tests share
 * process-wide state: Tools.ApiUrl, Config.BasePath, console streams, environment variables and
 * Singleton.Db.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MediaPortal.Configuration;
using Netflix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Shared by all tests: the host folder that dev.sh lays out for them, and the API stand-in started on a
    /// free port of 127.0.0.1 with the plug-in pointed at it.
    /// </summary>
    public static class Env
    {
        public static readonly string Root = FindRoot();
        public static readonly string HostDir = Path.Combine(Root, "tests", "results", "host");
        public static readonly AccessToken DemoToken = new AccessToken("T1demo-token", "T1demo-secret", "T1demo");
        /// <summary>
        /// Kept so that the ProcessExit handler can kill the server when the run ends.
        /// </summary>
        private static Process api;

        static Env()
        {
            // Set before the plug-in reads any Config path, so its lookups resolve under the test
            // host folder.
            Config.BasePath = HostDir;
            // Binding to port 0 lets the system pick a free port; the listener is stopped again so
            // the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            api = Process.Start(new ProcessStartInfo("python3", Path.Combine(Root, "stubs", "netflix_api", "server.py") + " " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Waits for the server's first line of output before any request is made.
            api.StandardOutput.ReadLine();
            // Standard error is read asynchronously so that a full pipe cannot block the server.
            api.BeginErrorReadLine();
            Tools.ApiUrl = "http://127.0.0.1:" + port;
            AppDomain.CurrentDomain.ProcessExit += (s, e) => api.Kill();
        }

        /// <summary>
        /// Has no body; calling it makes the runtime run the static constructor first.
        /// </summary>
        public static void Init() { }

        private static string FindRoot()
        {
            string dir = Path.GetDirectoryName(typeof(Env).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "dev.sh"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>Signs in on the stand-in's page with the browser stand-in, as the user would.</summary>
        public static void SignIn(string url)
        {
            // UseShellExecute must be false for the environment variables below to reach the
            // script; SignIn waits for the script so the sign-in is over when it returns.
            var info = new ProcessStartInfo(Path.Combine(Root, "stubs", "browser", "xdg-open"), url) { UseShellExecute = false };
            info.EnvironmentVariables["BROWSER_LOGIN"] = "demo@example.com";
            info.EnvironmentVariables["BROWSER_PASSWORD"] = "demo";
            Process.Start(info).WaitForExit();
        }

        /// <summary>A script that writes its arguments to a file, standing in for a program the plug-in starts.</summary>
        public static string Recorder(string name, out string output)
        {
            string dir = Path.Combine(Path.GetTempPath(), "nfalpha-tests");
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, name);
            output = script + ".out";
            File.Delete(output);
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > " + output + "\n");
            // A file written by WriteAllText is not executable, so chmod runs before anything can
            // start the script.
            Process.Start("chmod", "+x " + script).WaitForExit();
            return script;
        }

        public static string WaitForFile(string file)
        {
            // Polls every 100 ms for up to 10 s, then waits another 100 ms for the writer to
            // finish; if the file never appears, ReadAllText throws.
            for (int i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(100);
            Thread.Sleep(100);
            return File.ReadAllText(file).Trim();
        }

        /// <summary>The command lines of this machine's processes that mention the text.</summary>
        public static List<string> Processes(string text)
        {
            var found = new List<string>();
            // Each numeric folder under /proc is a process; its cmdline separates arguments with
            // NUL bytes, which are turned into spaces.
            foreach (string dir in Directory.GetDirectories("/proc").Where(d => char.IsDigit(Path.GetFileName(d)[0])))
            {
                try
                {
                    // A process can exit between the listing and the read; the IOException that
                    // its cmdline then raises is ignored.
                    string cmd = File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\0', ' ');
                    // Command lines that mention xunit are left out, so the test runner itself is
                    // never counted.
                    if (cmd.Contains(text) && !cmd.Contains("xunit")) found.Add(cmd);
                }
                catch (IOException) { }
            }
            return found;
        }

        public static void Kill(string text)
        {
            // pkill -f matches against whole command lines, so every process that mentions the
            // text is ended, not only the one a test started.
            Process.Start("pkill", "-f " + text).WaitForExit();
        }
    }

    /// <summary>
    /// Answers the WinForms message boxes (with a button's text) and file dialogs (with a file name)
    /// shown while it is active, one answer each, and keeps the message boxes' captions and texts.
    /// </summary>
    public sealed class Answers : IDisposable
    {
        /// <summary>
        /// Each answered message box adds 'caption: text', in answer order; file dialogs add
        /// nothing.
        /// </summary>
        public readonly List<string> Shown = new List<string>();
        /// <summary>
        /// Consumed in order, one answer per box; a box that appears after the queue is empty is
        /// left alone.
        /// </summary>
        private readonly Queue<string> answers;
        /// <summary>
        /// Boxes already answered, so a box still open on the next tick is not answered twice;
        /// boxes that are no longer visible are dropped at each tick.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, also inside a modal box's loop, which is how it
        /// clicks the box that is blocking a test's PerformClick.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>Answers wait until this is true.</summary>
        public Func<bool> Ready = () => true;

        public Answers(params string[] answers)
        {
            this.answers = new Queue<string>(answers);
            timer.Tick += (s, e) =>
            {
                // While Ready is false, no box is answered and no answer is used.
                if (!Ready()) return;
                answered.RemoveWhere(f => !f.Visible);
                // Boxes are matched by their type names; ToList takes a copy first because
                // clicking closes forms while Application.OpenForms is being enumerated.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DialogForm").Where(f => this.answers.Count > 0 && answered.Add(f)).ToList())
                {
                    string answer = this.answers.Dequeue();
                    // A file dialog gets the answer as text in its second combo box and is then
                    // confirmed with its Open button; a message box is recorded from its caption
                    // and private msgbox_text field before the click.
                    if (box.GetType().Name == "DialogForm")
                    {
                        All(box).OfType<ComboBox>().ElementAt(1).Text = answer;
                        answer = "Open";
                    }
                    else
                        Shown.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    // Buttons are matched on their text without the & mnemonic marker, so 'OK'
                    // finds '&OK'; First throws if no button matches.
                    All(box).OfType<Button>().First(b => b.Text.Replace("&", "") == answer).PerformClick();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Yields every control under parent depth-first, each one before its children.
        /// </summary>
        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c)) yield return child;
            }
        }

        /// <summary>
        /// Runs the message loop for the given time, so timers and posted messages, including the
        /// Answers ticks, are handled on this thread.
        /// </summary>
        public static void Pump(int milliseconds = 300)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            // Stopping the timer leaves any answers still queued unused.
            timer.Dispose();
        }
    }
}
