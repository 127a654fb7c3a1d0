/*
 * Static helpers that drive MediaPortal's shared dialog windows and publish item details to the
 * skin through GUIPropertyManager. Each dialog helper fetches its window by id, configures it and
 * shows it over the active window. ShowListItem and LoadDetailScreen write the selected item's
 * data into properties named under #MovingPictures, which the skin reads. The keyboard helper
 * returns an empty string when the window is missing or the input is not confirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MediaPortal.GUI.Library;
using MediaPortal.Dialogs;
using NetflixAlphaPlugin.Config;

namespace NetflixAlphaPlugin
{
    public class GUIHelper
    {
        /// <summary>
        /// The dialog is returned already started with StartModal, so the caller can update
        /// Percentage as work proceeds. Nothing here closes it.
        /// </summary>
        public static GUIDialogProgress CreateModalDialog(string heading)
        {
            var dialog = (GUIDialogProgress)GUIWindowManager.GetWindow((int)GUIWindow.Window.WINDOW_DIALOG_PROGRESS);
            dialog.Reset();
            dialog.DisplayProgressBar = true;
            dialog.ShowWaitCursor = false;
            dialog.Percentage = 0;
            dialog.SetHeading(heading);
            dialog.StartModal(GUIWindowManager.ActiveWindow);
            return dialog;
        }

        internal static void ShowOkDialog(string heading, string msg)
        {
            var dialog = GUIWindowManager.GetWindow((int)GUIWindow.Window.WINDOW_DIALOG_OK) as GUIDialogOK;
            dialog.SetHeading(heading);
            dialog.SetLine(1, msg);
            dialog.DoModal(GUIWindowManager.ActiveWindow);
        }

        internal static void ShowListItem(GUIListItem item)
        {
            // AlbumInfoTag is expected to hold a string dictionary. Otherwise atag is null and the
            // title falls back to the item's Label.
            var atag = item.AlbumInfoTag as Dictionary<string, string>;
            var t = (atag != null && atag.ContainsKey("itemTitle")) ? atag["itemTitle"] : item.Label;

            var durStr = string.Empty;
            // Only "itemTitle" is checked with ContainsKey. "genres" and "summary" are read
            // through the indexer, so a tag dictionary must contain both keys or a
            // KeyNotFoundException is thrown.
            if (atag != null) {
                GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.genres", atag["genres"]);
                GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.score.rounded", "score rounded");
                GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.summary", atag["summary"]);
            }            

            // A zero Duration leaves durStr empty, which clears the runtime property instead of
            // keeping the previous item's value.
            if (item.Duration != 0) {
                durStr = String.Format(Config.Netflix.timeFormatStr, item.Duration);
            }

            GUIPropertyManager.SetProperty("#MovingPictures.Coverart", item.ThumbnailImage);
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.title", t);            
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.extra.runtime.en.pretty", durStr);
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.year", item.Year.ToString());
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.score.localized", item.Rating.ToString());
            GUIPropertyManager.SetProperty("#MovingPictures.Translation.Year.Label", "Year");
            GUIPropertyManager.SetProperty("#MovingPictures.Translation.Certification.Label", "Certification");
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.certification", "");
            GUIPropertyManager.SetProperty("#MovingPictures.Translation.Runtime.Label", "Runtime");
            
            GUIPropertyManager.SetProperty("#ShowSideInfo", "true");
            // The rating image name is the rating doubled. For example, Rating 3.5 gives "7.png",
            // and 3.25 gives "6.5.png".
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.score.rounded.png", string.Format("{0}.png", item.Rating*2f));
        }

        internal static string GetStringFromKeyboard()
        {
            string input = string.Empty;
            // The keyboard window is looked up by id. If it is not available, the caller gets an
            // empty string.
            var keyboard = ((VirtualKeyboard)GUIWindowManager.GetWindow((int)GUIWindow.Window.WINDOW_VIRTUAL_KEYBOARD));
            if (keyboard == null)
            {
                return input;
            }
            keyboard.Reset();
            keyboard.DoModal(GUIWindowManager.ActiveWindow); // show it...
            // An unconfirmed keyboard also yields an empty string, so callers cannot tell a cancel
            // from an empty entry.
            if (keyboard.IsConfirmed)
            { // and wait till user selects one
                input = keyboard.Text;
            }
            return input;
        }

        /// <summary>
        /// Sets the fixed label properties first, then the catalog item's values. Order matters
        /// here: score.localized is first set to the label "Score" in the loop, then replaced by
        /// the average rating below.
        /// </summary>
        internal static void LoadDetailScreen(GUIFacadeControl facade, Netflix.Queues.CatalogItem t)
        {

            Dictionary<string, string> collection = new Dictionary<string, string>();
            collection.Add("#MovingPictures.Translation.Actors.Label", "Actors");
            collection.Add("#MovingPictures.Translation.Year.Label", "Year");            
            collection.Add("#MovingPictures.Translation.Runtime.Label", "Runtime");
            collection.Add("Trakt #Trakt.Translation.Rate.Label", "TRAKT");
            collection.Add("#MovingPictures.Translation.Votes.Label", "Votes");
            collection.Add("#MovingPictures.Translation.Rated.Label", "Rated"); 
            collection.Add("#MovingPictures.Translation.Directors.Label", "Directors");
            collection.Add("#MovingPictures.Translation.Writers.Label", "Writers");
            collection.Add("#MovingPictures.SelectedMovie.score.localized", "Score");
            collection.Add("#MovingPictures.SelectedMovie.popularity.localized", "Popularity");
            
            foreach (KeyValuePair<string, string> pair in collection)
            {
                GUIPropertyManager.SetProperty(pair.Key, pair.Value);
            }

            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.title", t.Title);
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.genres", t.Genres);
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.score.localized", t.AverageRating.ToString());
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.directors", t.Directors);
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.actors", t.Cast);
            // A null ReleaseYear is published as an empty string.
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.year", t.ReleaseYear ?? string.Empty);
            GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.summary", t.Synopsis);

            // A zero Runtime leaves the long runtime property unchanged, so it keeps whatever an
            // earlier item set.
            if (t.Runtime != 0)
            {
                // Runtime is divided by 60 before formatting. For example, 5400 gives 90.
                var durStr = String.Format(Config.Netflix.timeFormatStr, t.Runtime / 60);
                GUIPropertyManager.SetProperty("#MovingPictures.SelectedMovie.runtime.localized.long", durStr);
            }
        }
    }
}
