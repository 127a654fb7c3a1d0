/*
 * Lists the web browsers registered under the local machine's StartMenuInternet registry key and
 * opens a URL in one of them. FindAll reads each browser subkey: its default value becomes the
 * display name, and the default value of its shell\open\command subkey becomes the launch path.
 * OpenUrl then picks the arguments by the subkey name and starts that path as a process.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;

namespace NetflixAlphaPlugin
{
    public class BrowserItem
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string Key { get; set; }

        public static BrowserItem[] FindAll()
        {
            string startMenuInternetKey = @"SOFTWARE\Clients\StartMenuInternet";
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(startMenuInternetKey);
            // Stays null when the StartMenuInternet key cannot be opened, so callers get null, not
            // an empty array.
            BrowserItem[] items = null;
            if (rk != null)
            {
                // The array is sized from SubKeyCount and filled through the running index, one
                // entry per subkey name.
                items = new BrowserItem[rk.SubKeyCount];
                int it = 0;
                foreach (string browserKey in rk.GetSubKeyNames())
                {
                    RegistryKey browserRegKey = Registry.LocalMachine.OpenSubKey(startMenuInternetKey + "\\" + browserKey);
                    RegistryKey commandRegKey = browserRegKey.OpenSubKey(@"shell\open\command");
                    items[it++] = new BrowserItem()
                    {
                        Key = browserKey,
                        Name = browserRegKey.GetValue(null).ToString(),
                        Path = commandRegKey.GetValue(null).ToString(),
                    };
                    commandRegKey.Close();
                    browserRegKey.Close();
                }
                rk.Close();
            }

            return items;
        }

        public void OpenUrl(string url)
        {
            string args = string.Empty;
            // Key is the registry subkey name and is matched exactly. Chrome and Internet Explorer
            // get kiosk-style switches before the URL. Firefox, like any unlisted browser,
            // receives only the URL.
            switch (Key)
            {
                case "FIREFOX.EXE":
                    args = String.Format("{0}", url);
                    break;
                case "Google Chrome":
                    args = String.Format(@" --chrome-frame -kiosk {0}", url);
                    break;
                case "IEXPLORE.EXE":
                    args = String.Format(@" -k {0}", url);
                    break;
                default:
                    args = url;
                    break;

            }
            Process.Start(Path, args);
        }

        /// <summary>
        /// The text form of an item is the browser's registry display name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
