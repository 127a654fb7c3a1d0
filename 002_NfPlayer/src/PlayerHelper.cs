/*
 * Simulates user input on the player form. PlayPause focuses the page element with id SLPlayer
 * through SetPlayerFocus and then sends it a space keystroke. SetPlayerMouseFocus synthesizes a
 * left click near the form's top right.
 */
using System.Windows.Forms;
using System.Drawing;

namespace NfPlayer
{
  public class PlayerHelper
  {
    public static void SetPlayerMouseFocus( Form f )
    {
      Screen s = Screen.FromControl( f );
      if( s == null )
      { s = Screen.PrimaryScreen; }

      // The click point is form width minus 10 and 100 down, in client coordinates. It is turned
      // into screen pixels, then into the absolute range of each screen axis.
      Point p = f.PointToScreen( new Point( f.Width - 10, 100 ) );
      User32.mouse_event( (uint) RawDevice.MOUSEEVENTF.ABSOLUTE | (uint) RawDevice.MOUSEEVENTF.MOVE, ToMouseCoordinate( p.X, s.Bounds.Width ), ToMouseCoordinate( p.Y, s.Bounds.Height ), 0, 0 );
      User32.mouse_event( (uint) RawDevice.MOUSEEVENTF.ABSOLUTE | (uint) RawDevice.MOUSEEVENTF.LEFTDOWN, ToMouseCoordinate( p.X, s.Bounds.Width ), ToMouseCoordinate( p.Y, s.Bounds.Height ), 0, 0 );
      User32.mouse_event( (uint) RawDevice.MOUSEEVENTF.ABSOLUTE | (uint) RawDevice.MOUSEEVENTF.LEFTUP, ToMouseCoordinate( p.X, s.Bounds.Width ), ToMouseCoordinate( p.Y, s.Bounds.Height ), 0, 0 );
    }

    private static uint ToMouseCoordinate( int pos, int bound )
    {
      // Multiplies before dividing, e.g. bound 1920 maps pos 960 to 32767.
      return (uint) ( pos * 65535 / bound );
    }

	
    internal static void PlayPause( Form f, WebBrowser w )
    {
      SetPlayerFocus( f, w );
      // SendWait delivers the space to whatever holds focus, so it must come after SetPlayerFocus.
      SendKeys.SendWait(" ");
    }

    internal static void SetPlayerFocus( Form player, WebBrowser web_view )
    {
      web_view.Focus();
      // The lookup is by control Name, so renaming txt_dummy in the designer breaks this call.
      player.Controls[ "txt_dummy" ].Focus();
      web_view.Focus();
      // Nothing to focus before a page has loaded or when it has no element with id "SLPlayer".
      web_view.Document?.GetElementById( "SLPlayer" )?.Focus();
    }
  }
}
