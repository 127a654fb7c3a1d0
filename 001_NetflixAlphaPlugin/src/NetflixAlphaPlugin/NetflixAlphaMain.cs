/*
 * MediaPortal window and plugin registration for browsing Netflix. The ISetupForm members report
 * the plugin name and window id 18764, and open the configuration dialog; GetID returns the same
 * id. Init loads the stored access token from the shared Db and builds Singleton.NetflixTools when
 * one exists, then creates the thumbnail folders and loads the skin XML. Navigation uses a stack
 * of ViewState. Selecting or playing a facade item pushes the current lastState, renders the
 * item's ViewState through Core.ProcessFacadeItem and makes that state current. The previous-menu
 * action pops a state and re-renders it, or leaves the window when the stack is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NetflixAlphaPlugin.Config;
using MediaPortal.Configuration;
using MediaPortal.Dialogs;
using MediaPortal.GUI.Library;
using Netflix.Queues;
using Netflix.Structures;
using System.IO;
using NetflixAlphaPlugin.Data;
using NetflixAlphaPlugin.Plugin;
using Netflix;

namespace NetflixAlphaPlugin
{
    [PluginIcons("NetflixAlphaPlugin.Plugin.NetFlix.png", "NetflixAlphaPlugin.Plugin.NetFlixDisabled.png")]
    public class NetflixAlphaMain : GUIWindow, ISetupForm
    {
        /// <summary>
        /// Bound to skin control 50. It stays null if the skin lacks that control, which OnPageLoad
        /// checks.
        /// </summary>
        [SkinControlAttribute(50)]
        protected GUIFacadeControl facade = null;

        [SkinControlAttribute(1)]
        protected GUIImage backdrop = null;

        Data.Db db;
        private AccessToken aToken;

        /// <summary>
        /// menuStack holds the states to return to. lastState is the view currently shown, starting
        /// at Home with no value.
        /// </summary>
        private Stack<ViewState> menuStack = new Stack<ViewState>();
        private ViewState lastState = new ViewState(ItemDataType.Home, null);


        #region ISetupForm implementation



        public string PluginName()
        {
            return "NetflixAlpha";
        }

        public string Description()
        {
            return "NetflixAlpha plugin";
        }

        public string Author()
        {
            return "Sample Author";
        }
        public void ShowPlugin()
        {
            NetflixAlphaConfig config = new NetflixAlphaConfig();
            config.ShowDialog();
        }

        public bool CanEnable()
        {
            return true;
        }

        public int GetWindowId()
        {
            // Returns the same id as GetID, so the plugin entry and the window refer to one
            // window.
            return 18764;
        }

        public bool DefaultEnabled()
        {
            return true;
        }

        public bool HasSetup()
        {
            return true;
        }

        /// <summary>
        /// Returning true offers a home-menu button. It is labelled with PluginName and has no
        /// images.
        /// </summary>
        public bool GetHome(out string strButtonText, out string strButtonImage,
          out string strButtonImageFocus, out string strPictureImage)
        {

            strButtonText = PluginName();
            strButtonImage = string.Empty;
            strButtonImageFocus = string.Empty;
            strPictureImage = string.Empty;

            return true;

        }

        #endregion


        public override int GetID
        {
            get
            {
                return 18764;
            }
            // Assignments are ignored, so the window id stays fixed at 18764.
            set
            {
            }
        }

        public override bool Init()
        {

            Log.Info("Initializing DB...");
            db = Singleton.Db;
            // With no token, an error dialog is shown but Init still goes on to load the skin.
            // NetflixTools is not assigned in that case.
            aToken = db.LoadAccessToken();
            if (aToken == null)
            {
                Log.Error("Missing Netflix authorization token!");
                GUIHelper.ShowOkDialog("Authorization error", "Missing Netflix authorization!\r\nPlease configure plugin");
            }
            else
            {
                Singleton.NetflixTools = new Tools(Config.Netflix.ConsumerKey, Config.Netflix.ConsumerSecret, aToken);
            }

            Log.Info("Initializing GUI...");
            InitDirs();
            return Load(GUIGraphicsContext.Skin + @"\netflixalpha.xml");
        }

        /// <summary>
        /// Builds the thumbnail path one segment at a time, splitting on backslashes and creating
        /// each missing prefix. For example, "C:\T\NetflixAlpha" checks "C:\", then "C:\T\", then
        /// "C:\T\NetflixAlpha\". Any exception is logged, not thrown.
        /// </summary>
        private void InitDirs()
        {

            string dirPath = Singleton.DefaultThumbDir;
            string tmpDir = string.Empty;
            try
            {
                string[] paths = dirPath.Split('\\');
                foreach (string dir in paths)
                {
                    tmpDir += dir + "\\";
                    if (!Directory.Exists(tmpDir))
                    {
                        Log.Info(String.Format("Creating {0} folder", tmpDir));
                        Directory.CreateDirectory(tmpDir);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(String.Format("Error while creating thumb folders msg {0}", ex.Message));
            }
        }

        protected override void OnPageLoad()
        {

            // make sure page was initialized properly
            Log.Info("OnPageLoad...");
            InitDirs();
            // Without the facade nothing can be shown, so the method reports the skin problem,
            // returns to the previous window and stops here.
            if (facade == null)
            {
                // error loading skin file
                GUIDialogOK dlg = (GUIDialogOK)GUIWindowManager.GetWindow((int)GUIWindow.Window.WINDOW_DIALOG_OK);
                dlg.Reset();
                dlg.SetHeading(Translation.Error);
                dlg.SetLine(1, Translation.ProblemLoadingSkinFile);
                dlg.DoModal(GetID);
                Log.Error(Translation.ProblemLoadingSkinFile);
                GUIWindowManager.ShowPreviousWindow();
                return;
            }

            // Unlike the skin check, this branch does not return, so the facade setup and
            // rendering below still run.
            if (aToken == null)
            {
                GUIDialogOK dlg = (GUIDialogOK)GUIWindowManager.GetWindow((int)GUIWindow.Window.WINDOW_DIALOG_OK);
                dlg.Reset();
                dlg.SetHeading(Translation.Error);
                dlg.SetLine(1, Translation.ProblemAuthorization);
                dlg.DoModal(GetID);
                Log.Error(Translation.ProblemAuthorization);
                GUIWindowManager.ShowPreviousWindow();
            }

           
            backdrop.Visibility = System.Windows.Visibility.Hidden;
            facade.Visibility = System.Windows.Visibility.Collapsed;

            facade.CurrentLayout = GUIFacadeControl.Layout.List;
            // Renders lastState rather than Home, so re-entering the window restores the last
            // view.
            Core.ProcessFacadeItem(lastState, facade);

            Log.Info("OnPageLoad finished");
        }

        protected override void OnClicked(int controlId, GUIControl control, MediaPortal.GUI.Library.Action.ActionType actionType)
        {
            // let control handle the click
            base.OnClicked(controlId, control, actionType);

            // The selected item's MusicTag carries the ViewState to navigate to.
            GUIFacadeControl f = control as GUIFacadeControl;
            GUIListItem item = f.SelectedListItem;
            if (item != null && item.MusicTag != null)
            {
                ViewState vState = item.MusicTag as ViewState;
                // The current state is pushed before rendering so GoBack can return to it;
                // lastState is updated afterwards.
                menuStack.Push(lastState);
                Core.ProcessFacadeItem(vState, f);
                lastState = vState;

            }
            else
            {
                // Items without a MusicTag show an error, and the view does not change.
                GUIHelper.ShowOkDialog("Error", "Cant process selected item");
            }
        }

        public override void OnAction(MediaPortal.GUI.Library.Action action)
        {
            switch (action.wID)
            {
                case MediaPortal.GUI.Library.Action.ActionType.ACTION_PLAY:
                case MediaPortal.GUI.Library.Action.ActionType.ACTION_MUSIC_PLAY:
                    // Play only navigates when the facade has focus and the selected item carries
                    // a tag. Otherwise the action is dropped without passing it to the base class.
                    if (this.facade.Selected && facade.SelectedListItem != null && facade.SelectedListItem.MusicTag != null)
                    {
                        GUIListItem item = facade.SelectedListItem;
                        ViewState vState = item.MusicTag as ViewState;
                        menuStack.Push(lastState);
                        Core.ProcessFacadeItem(vState, facade);
                        lastState = vState;
                    }
                    break;
                // Previous-menu is not passed to the base class, so it steps back through the
                // plugin's own views before leaving the window.
                case MediaPortal.GUI.Library.Action.ActionType.ACTION_PREVIOUS_MENU:
                    GoBack();
                    break;
                default:
                    base.OnAction(action);
                    break;
            }
        }


        /// <summary>
        /// Pops and re-renders the previous view. With an empty stack, control returns to the
        /// window MediaPortal showed before this one.
        /// </summary>
        private void GoBack()
        {
            if (menuStack.Count >= 1)
            {
                lastState = menuStack.Pop();
                Core.ProcessFacadeItem(lastState, facade);
            }
            else
            {
                GUIWindowManager.ShowPreviousWindow();
            }
        }
    }
}
