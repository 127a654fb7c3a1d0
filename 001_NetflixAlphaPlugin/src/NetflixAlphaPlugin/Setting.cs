/*
 * Name/value setting with an enabled flag, plus a factory for the default list of four settings.
 */
using System.Collections.Generic;

namespace NetflixAlphaPlugin
{
    class Setting
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// Builds a new list on each call. Only use_internal_player starts enabled, with value "1";
        /// country defaults to "US" but is disabled.
        /// </summary>
        public static List<Setting> DefaultSettings()
        {
            var sList = new List<Setting>();            
            sList.Add(new Setting() { Enabled = true,  Name = "use_internal_player", Value = "1" });
            sList.Add(new Setting(){ Enabled = false, Name = "external_player_path", Value = ""});
            sList.Add(new Setting() { Enabled = false, Name = "external_script_path", Value = "" });
            sList.Add(new Setting() { Enabled = false, Name = "country", Value = "US" });
            return sList;            
        }


    }
}
