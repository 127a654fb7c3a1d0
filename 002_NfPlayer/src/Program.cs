/*
 * Reads the page URL from the first argument and opens the player windowed only when the second
 * argument is exactly "-nofullscreen". With no arguments it shows an error box and exits without
 * creating the form.
 */
using System;
using System.Windows.Forms;

namespace NfPlayer
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main( string[] args )
    {
      if ( args.Length > 0 )
      {
        String url = args[ 0 ];
        bool noFullScreen = false;
        if ( args.Length > 1 )
        {
          noFullScreen = args[ 1 ] == "-nofullscreen";
        }

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault( false );
        Player player = new Player( url, noFullScreen );
        Application.Run( player );
      }
      else
      {
        MessageBox.Show( "url parameter is required", "Missing parameter", MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }
  }
}
