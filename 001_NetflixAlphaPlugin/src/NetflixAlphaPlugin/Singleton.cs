/*
 * Static holders shared across the plugin. They hold the Db, created lazily, and the Netflix Tools
 * instance that the main window's Init assigns. They also hold an OData catalog client created
 * once at type initialisation, and the plugin's thumbnail directory under MediaPortal's Thumbs
 * folder.
 */
using NetflixAlphaPlugin.Config;
using NetflixAlphaPlugin.Data;
using MediaPortal.Configuration;
using Netflix;
using System;
using System.Windows.Forms;
using NetflixAlphaPlugin.NfCatalog;

namespace NetflixAlphaPlugin
{
    public static class Singleton
    {
        private static Db db = null;
        public static Tools NetflixTools { get; set; } 
        /// <summary>
        /// Created on first access and reused by every later call.
        /// </summary>
        internal static Db Db 
        {
            get 
            {
                if (db == null)
                {
                    db = new Db();
                }
                return db;

            }
        }

        private  static NetflixCatalog oDataCatalog = new NetflixCatalog(new Uri("http://odata.netflix.com/Catalog/"));
 
        public static NetflixCatalog ODataCatalog
        {
           get { return oDataCatalog; }
        }

        public static string DefaultThumbDir 
        {
            get
            {
                // If the Thumbs folder is X, this returns X\NetflixAlpha. The main window's
                // InitDirs creates it.
                return string.Format(@"{0}\NetflixAlpha", MediaPortal.Configuration.Config.GetFolder(MediaPortal.Configuration.Config.Dir.Thumbs));
            }
        }
    }
}
