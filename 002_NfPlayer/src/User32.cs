using System;
using System.Runtime.InteropServices;

namespace NfPlayer
{
  /// <summary>
  /// Win32 calls used by the player: raw input for the remote control and synthetic mouse clicks.
  /// </summary>
  public static class User32
  {
    [DllImport( "user32.dll", SetLastError = true )]
    public static extern bool RegisterRawInputDevices( RawDevice.RAWINPUTDEVICE[] pRawInputDevices, uint uiNumDevices, uint cbSize );

    [DllImport( "user32.dll" )]
    public static extern void mouse_event( uint dwFlags, uint dx, uint dy, uint dwData, int dwExtraInfo );
  }
}
