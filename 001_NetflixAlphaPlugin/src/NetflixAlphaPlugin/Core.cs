/*
 * Turns the view state chosen in the plug-in window into facade content. ProcessFacadeItem
 * switches on the state type. The home menu and season lists store the next ViewState in each
 * item's MusicTag, and title lists load through ShowTitles, which also keeps them in LocalCache. A
 * title leads either to its seasons or to its details and a play item, and a Play state starts a
 * player. Every branch ends with the facade made visible.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using MediaPortal.Dialogs;
using MediaPortal.GUI.Library;
using Netflix.Queues;
using Netflix.Structures.v2;

namespace NetflixAlphaPlugin
{
    /// <summary>
    /// Fills the facade for a view state: the home menu, title lists, a title's details or seasons,
    /// a season's episodes; or plays a title.
    /// </summary>
    static class Core
    {
        /// <summary>
        /// {0} takes the id carried by a Play state.
        /// </summary>
        private const string PlayUrl = "http://www.netflix.com/CommunityAPIPlay?movieid=http://api.netflix.com/catalog/{0}&nbb=y";
        /// <summary>
        /// Each list asks only for the titles from index 0 up to this count.
        /// </summary>
        private const int PageSize = 100;

        public static void ProcessFacadeItem(ViewState state, GUIFacadeControl facade)
        {
            switch (state.Type)
            {
                case ItemDataType.Home:
                    facade.Clear();
                    // The item's MusicTag holds the state that this method handles when that item
                    // is chosen.
                    AddItem(facade, "Instant queue", new ViewState(ItemDataType.InstantQueue, null));
                    AddItem(facade, "Search", new ViewState(ItemDataType.Search, null));
                    break;
                case ItemDataType.InstantQueue:
                    // The new queue is stored in LocalCache inside the loader, so any failure
                    // while building it is caught by ShowTitles.
                    ShowTitles(facade, () => (LocalCache.InstantQueue = new InstantQueue(Singleton.NetflixTools, 0, PageSize)).Items);
                    break;
                case ItemDataType.Search:
                    string term = GUIHelper.GetStringFromKeyboard();
                    // An empty entry leaves the facade as it was.
                    if (term.Length > 0)
                        ShowTitles(facade, () => (LocalCache.SearchResult = new SearchResult(Singleton.NetflixTools, term, 0, PageSize)).Items);
                    break;
                case ItemDataType.Title:
                    var title = (CatalogItem)state.Value;
                    // A series lists its seasons and skips null ones; any other title gets the
                    // details screen and a single Play item.
                    if (title.HasEpisodes)
                    {
                        facade.Clear();
                        foreach (Season season in title.Seasons.Where(s => s != null))
                            AddItem(facade, season.Title, new ViewState(ItemDataType.Season, season));
                    }
                    else
                    {
                        GUIHelper.LoadDetailScreen(facade, title);
                        facade.Clear();
                        AddItem(facade, "Play " + title.Title, new ViewState(ItemDataType.Play, title.Id));
                    }
                    break;
                case ItemDataType.Season:
                    facade.Clear();
                    foreach (Episode episode in ((Season)state.Value).Episodes)
                        AddItem(facade, episode.Episode.Title.EpisodeShortRaw, new ViewState(ItemDataType.Play, "programs/" + episode.Episode.Id.Split('/').Last()));
                    break;
                case ItemDataType.Play:
                    Play((string)state.Value);
                    break;
            }
            // This runs for every state, including Play and an empty search.
            facade.Visibility = System.Windows.Visibility.Visible;
        }

        private static void AddItem(GUIFacadeControl facade, string label, ViewState next)
        {
            facade.Add(new GUIListItem { Label = label, MusicTag = next });
        }

        /// <summary>
        /// Lists the titles with their cover art, showing the progress as they load.
        /// </summary>
        private static void ShowTitles(GUIFacadeControl facade, Func<List<CatalogItem>> load)
        {
            // The dialog is closed in the finally block, so it also goes away when loading fails.
            GUIDialogProgress dialog = GUIHelper.CreateModalDialog("Loading titles");
            try
            {
                List<CatalogItem> titles = load();
                facade.Clear();
                for (int i = 0; i < titles.Count; i++)
                {
                    CatalogItem title = titles[i];
                    title.SetFileNameBasePath(Singleton.DefaultThumbDir);
                    // Each cover is downloaded synchronously into the title's file before its item
                    // is built; one failed download ends the list through the catch and keeps the
                    // items added so far.
                    using (var client = new WebClient())
                        client.DownloadFile(title.CoverUrl, title.FileName);
                    GUIListItem item = title.GetListItem();
                    item.MusicTag = new ViewState(ItemDataType.Title, title);
                    item.OnItemSelected += (selected, parent) => GUIHelper.ShowListItem(selected);
                    facade.Add(item);
                    // The percentage after each title uses integer division: the 3rd of 8 gives
                    // 3*100/8 = 37, and the last title gives 100.
                    Report(dialog, SignalObject.CreateMessage((i + 1) * 100 / titles.Count, title.Title));
                }
            }
            catch (Exception ex)
            {
                // The error reuses the last percentage reached; Report shows it in an OK dialog
                // rather than moving the progress bar.
                Report(dialog, SignalObject.CreateError(dialog.Percentage, String.Format("Problem loading titles: {0}", ex.Message), ex));
            }
            finally
            {
                dialog.Close();
            }
        }

        private static void Report(GUIDialogProgress dialog, SignalObject signal)
        {
            // An error is logged and shown in an OK dialog and leaves the progress dialog
            // untouched; a message updates the bar and its text.
            if (signal.Type == SignalObjectType.Error)
            {
                Log.Error(String.Format("{0}: {1}", signal.Text, signal.Payload));
                GUIHelper.ShowOkDialog(Translation.Error, signal.Text);
                return;
            }
            dialog.Percentage = signal.Value;
            dialog.SetLine(1, signal.Text);
            dialog.Progress();
        }

        /// <summary>
        /// Starts the player chosen in the settings with the title's play URL, and the helper
        /// script when it is enabled.
        /// </summary>
        private static void Play(string id)
        {
            string url = String.Format(PlayUrl, id);
            List<Setting> settings = Singleton.Db.LoadSettings();
            // If no settings are stored, the defaults are used; Single throws
            // InvalidOperationException when any of the three names is missing or appears twice.
            if (settings.Count == 0)
            {
                settings = Setting.DefaultSettings();
            }
            Setting playerEnabled = settings.Single(s => s.Name == "use_internal_player");
            Setting playerPath = settings.Single(s => s.Name == "external_player_path");
            Setting scriptPath = settings.Single(s => s.Name == "external_script_path");

            // The script is started first and not waited for, so it runs alongside the player.
            if (scriptPath.Enabled)
            {
                Process.Start(scriptPath.Value);
            }
            if (playerEnabled.Enabled)
            {
                // The built-in player is NfPlayer.exe in an NfPlayer folder under the host's
                // plug-in folder, and it gets the URL as its argument.
                string playerExe = string.Format("{0}\\NfPlayer\\NfPlayer.exe", MediaPortal.Configuration.Config.GetFolder(MediaPortal.Configuration.Config.Dir.Plugins));
                Process.Start(playerExe, url);
            }
            else
            {
                // Only the external player's start is caught here; an exception from the script or
                // from the built-in player goes to the caller.
                try
                {
                    Process.Start(playerPath.Value, url);
                }
                catch (Exception ex)
                {
                    Log.Error(String.Format("Error while starting the player: {0}", ex));
                    GUIHelper.ShowOkDialog(Translation.Error, "The player could not be started, check its path.");
                }
            }
        }
    }
}
