/*
 * Configuration dialog for the plugin: the constructor loads the stored access token and settings
 * from Singleton.Db, falling back to defaults, and builds the Netflix Tools instance with that
 * token. The Link button runs a token exchange in which a request token is fetched, its
 * authorization page is opened in the browser, and after the user confirms, an access token and
 * user info are fetched and saved. Settings reach the controls through SetValues on Load and
 * return through GetValues on Save and Test Player. Both methods rely on the same four setting
 * names. Diagnostic results are written as rows into grd_diag, and the Shown event offers to run
 * the full set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using MediaPortal.GUI.Library;
using Netflix;
using Netflix.Structures;
using NetflixAlphaPlugin.Config;

namespace NetflixAlphaPlugin.Plugin
{
    public partial class NetflixAlphaConfig : Form
    {
        #region Fields

        /// <summary>
        /// Instance of netflix api
        /// </summary>
        Tools netflixCalls;

        /// <summary>
        /// Loaded settings or the defaults; SetValues needs each of the four names to appear
        /// exactly once, since Single throws on a missing or duplicate name.
        /// </summary>
        List<Setting> settings;

        UserInfo userInfo;
        /// <summary>
        /// A null token means no account is linked; Diagnose skips the API tests when it is null,
        /// and netflixCalls receives its value only at construction.
        /// </summary>
        AccessToken aToken;
        
        #endregion
        public NetflixAlphaConfig()
        {            
            InitializeComponent();
            aToken = Singleton.Db.LoadAccessToken();
            settings = Singleton.Db.LoadSettings();
            // An empty list would make every Single lookup in SetValues throw during Load, so
            // defaults are used instead.
            if (settings.Count == 0)
            {
                settings = Setting.DefaultSettings();
            }
            netflixCalls = new Tools(Config.Netflix.ConsumerKey, Config.Netflix.ConsumerSecret, aToken);
            // Link is enabled only when no token was stored, Unlink only when one was.
            SetGUIAuthorization(aToken != null);
        }

        #region Event Handlers
        private void but_link_Click(object sender, EventArgs e)
        {           
            // Shows the wait cursor while Authorize makes its network calls; it is restored once
            // Authorize returns.
            Cursor.Current = Cursors.WaitCursor;

            Authorize();

            Cursor.Current = Cursors.Default;
        }

        private void Authorize()
        {
            
            bool authorized = false;
                        
            RequestToken rt;
            try
            {
                rt = netflixCalls.GetRequestToken();
            }
            catch (Exception ex)
            {
                // On failure nothing changes on the form; the error is logged and the flow stops
                // before any browser is opened.
                Log.Error(string.Format("Error while getting request token: {0}", ex));
                MessageBox.Show("There was an error while getting the request token.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Opens the request token's authorization page with the system's default handler so
            // the user can sign in there.
            Process.Start(rt.GetAccountAuthorizationURL());
            
            // Pauses the flow until the user answers; answering No ends it without touching the
            // token or buttons.
            DialogResult dr = MessageBox.Show("Did you enter your credentials?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            
            if (dr == DialogResult.Yes) //gets variable data after autorisation is done
            {
                try
                {
                    // authorized becomes true only if both calls succeed; if GetUserInfo throws,
                    // aToken has already been replaced but nothing is saved.
                    aToken = netflixCalls.GetAccessToken(rt);
                    userInfo = netflixCalls.GetUserInfo(aToken);
                    authorized = true;
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("Error while getting accesstoken: {0}", ex));
                }

                
                if (authorized)
                {
                    // The save result decides the button state, so the form reflects what was
                    // actually stored.
                    bool isSaved = Singleton.Db.SaveAuthorization(aToken, userInfo);
                    if (isSaved)
                    {
                        MessageBox.Show("Authorization iformation saved", "Authorization saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SetGUIAuthorization(true);
                    }
                    else
                    {
                        MessageBox.Show("There was problem with saving authorization information");
                        SetGUIAuthorization(false);
                    }
                }
                else
                {
                    MessageBox.Show("There was an error while saving your authorization info.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Keeps the Link and Unlink buttons mutually exclusive.
        /// </summary>
        private void SetGUIAuthorization(bool linked)
        {
            but_link.Enabled = !linked;
            but_unlink.Enabled = linked;
        }

        private void but_unlink_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DialogResult dr = MessageBox.Show("Are you sure to delete authorization info?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            // The && short-circuits, so deletion is attempted only after Yes; a failed delete
            // leaves the token and buttons as they were.
            if (dr == DialogResult.Yes && Singleton.Db.DeleteAuthorization())
            {
                aToken = null;
                MessageBox.Show("Your authorization data was deleted", "Authorization deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                SetGUIAuthorization(false);
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion

        private void NetflixAlphaConfig_Load(object sender, EventArgs e)
        {
            SetValues(this.settings);
        }


        /// <summary>
        /// This function sets the plugin settings GUI values with the values from db
        /// </summary>
        /// <param name="settings">Settings list obtained from db</param>
        private void SetValues(List<Setting> settings)
        {
            // Each lookup throws if its name is missing or appears more than once.
            Setting playerEnabledSetting = settings.Where(s => s.Name == "use_internal_player").Single();
            Setting playerPathSetting = settings.Where(s => s.Name == "external_player_path").Single();
            Setting scriptPathSetting = settings.Where(s => s.Name == "external_script_path").Single();
            Setting countrySetting = settings.Where(s => s.Name == "country").Single();

            // The two radio buttons are driven by two separate settings' Enabled flags, and each
            // path box is enabled only when its option is on.
            rdb_extPlayer.Checked = playerPathSetting.Enabled;
            txt_pathToPlayer.Text = playerPathSetting.Value;
            txt_pathToPlayer.Enabled = playerPathSetting.Enabled;
            rdb_intPlayer.Checked = playerEnabledSetting.Enabled;
            chk_runscript.Checked = scriptPathSetting.Enabled;
            txt_pathToScript.Text = scriptPathSetting.Value;
            txt_pathToScript.Enabled = scriptPathSetting.Enabled;

            cmb_countries.SelectedItem = countrySetting.Value;
        }

        /// <summary>
        /// Sets the Settings based on current configuration form values.
        /// </summary>
        /// <returns>Settings that must be saved to db, based on form values.</returns>
        private List<Setting> GetValues()
        {
            
            // Only the Enabled flag of this setting carries meaning; its Value is a fixed
            // placeholder.
            var playerEnabled = new Setting { Enabled = rdb_intPlayer.Checked, Name = "use_internal_player", Value = "none" };
            var playerPath = new Setting { Enabled = rdb_extPlayer.Checked, Name = "external_player_path", Value = txt_pathToPlayer.Text };
            var scriptPath = new Setting { Enabled = chk_runscript.Checked, Name = "external_script_path", Value = txt_pathToScript.Text };
            // SelectedItem as string yields null when no country is selected, and that null is
            // what gets saved.
            var country = new Setting { Enabled = true, Name = "country", Value = cmb_countries.SelectedItem as string };

            // SetValues and the test button find entries by name, so the order of this list does
            // not matter to them.
            return new List<Setting> { playerEnabled, playerPath, scriptPath, country };
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void but_diag_Click(object sender, EventArgs e)
        {
            // Clearing first keeps rows from earlier runs from piling up.
            grd_diag.Rows.Clear();
            Diagnose();
        }

        /// <summary>
        /// Common logic needed in diagnostic process
        /// </summary>
        private void Diagnose()
        {
            // The token test always runs; with a null token, each API test is replaced by a
            // "Failed" row so the grid still lists it.
            Cursor.Current = Cursors.WaitCursor;
            
            // aToken could be null, here it's handled
            Diagnostic.TestAuthToken(aToken, grd_diag);

            //Test recommendations            
            if (null != aToken)
            {
                Diagnostic.TestRecommendations(netflixCalls, grd_diag);
            }
            else
            {
                grd_diag.Rows.Add("Recommendations test aborted", "Failed");
            }

            // Test instant queue
            if (null != aToken)
            {
                Diagnostic.TestInstantQueue(netflixCalls, grd_diag);
                               
            }
            else
            {
                grd_diag.Rows.Add("Instant queue test aborted", "Failed");
            }

            Cursor.Current = Cursors.Default;


        }

        private void NetflixAlphaConfig_Shown(object sender, EventArgs e)
        {
            // Runs after the form becomes visible; answering No still runs the token check so the
            // grid is never left empty.
            DialogResult dr = MessageBox.Show("Do you want to run diagnostic first?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                Diagnose();
            }
            else
            {
                Diagnostic.TestAuthToken(aToken, grd_diag);
            }
        }

        private void but_ok_Click(object sender, EventArgs e)
        {
            var settings = GetValues();
            // A confirmation appears only when the save succeeds; on failure the dialog shows
            // nothing.
            bool ok = Singleton.Db.SaveSettings(settings);
            if (ok)
            {
                MessageBox.Show("Settings was saved.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            
        }

        private void rdb_extPlayer_CheckedChanged(object sender, EventArgs e)
        {
            // Attached only to rdb_extPlayer; choosing the internal player unchecks this button,
            // which fires the handler and disables the path box.
            var sndr = sender as RadioButton;
            txt_pathToPlayer.Enabled = sndr.Checked;
        }

        private void chk_runscript_CheckedChanged(object sender, EventArgs e)
        {
            var sndr = (sender as CheckBox);
            txt_pathToScript.Enabled = sndr.Checked;
        }

        private void but_browseExtPlayer_Click(object sender, EventArgs e)
        {
            var dr = OpenFileDialog();
            if (dr == DialogResult.OK)
            {
                txt_pathToPlayer.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Shared by both browse buttons, so the script picker is also limited to .exe files, and
        /// the chosen path is read from openFileDialog1.FileName afterwards.
        /// </summary>
        private DialogResult OpenFileDialog()
        {
            openFileDialog1.Filter = "Executables | *.exe";
            openFileDialog1.Multiselect = false;

            return openFileDialog1.ShowDialog();
        }

        private void but_browseScript_Click(object sender, EventArgs e)
        {
            var dr = OpenFileDialog();
            if (dr == DialogResult.OK)
            {
                txt_pathToScript.Text = openFileDialog1.FileName;
            }
        }

        private void but_testPlayer_Click(object sender, EventArgs e)
        {
            string url =  "http://www.netflix.com/CommunityAPIPlay?movieid=http://api.netflix.com/catalog/movies/70143367&nbb=y";
            // Uses the current form values rather than the saved ones, so an unsaved player choice
            // can be tested.
            var settings = GetValues();
            var playerEnabled = settings.Where(x => x.Name == "use_internal_player").Single();
            var playerPath = settings.Where(x => x.Name == "external_player_path").Single();
            if (playerEnabled.Enabled)
            {
                // The internal player is expected under NfPlayer in MediaPortal's plugins folder,
                // and it is started with -nofullscreen appended to the URL.
                string playerExe = string.Format("{0}\\NfPlayer\\NfPlayer.exe", MediaPortal.Configuration.Config.GetFolder(MediaPortal.Configuration.Config.Dir.Plugins));
                
                Process.Start(playerExe, url + " -nofullscreen");
            }
            else
            {
                try
                {
                    // Any start failure, such as an empty or wrong path, is logged and reported to
                    // the user.
                    Process.Start(playerPath.Value, url);
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("Error while starting the player: {0}", ex));
                    MessageBox.Show("The player could not be started, check its path.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
        }
    }
}
