/*
 * Shows a URL in a WebBrowser that fills the form. Once the form is shown, it registers two raw
 * input entries aimed at this window and, by default, goes borderless full screen. WndProc closes
 * the form when a message's lParam equals cStop. When it equals cPlay or cPause, it makes the same
 * PlayerHelper.PlayPause call as the toolbar button. Closing restores the cursor and detaches the
 * browser.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NfPlayer
{
  public partial class Player : Form
  {
    private const Int32 cPlay = 0x102E0000;
    private const Int32 cPause = 0x102F0000;
    private const Int32 cStop = 0x000D0000;
    private const Int32 cFF = 0x10310000;
    private const Int32 cRW = 0x10320000;

    private uint dwFlags;

    private bool fullScreen = true;

    ushort usUsage = 0xFFBC;
    ushort usUsagePage = 0x0088;

    /// <summary>
    /// The flag is stored inverted so that full screen is the default, and only Player_Shown reads
    /// it.
    /// </summary>
    public Player( String url, bool noFullScreen )
		{
      fullScreen = !noFullScreen;
      InitializeComponent();

      InitBrowser( url );
    }

    private void InitBrowser( String url )
    {
      web_view = new WebBrowser();
      web_view.Dock = DockStyle.Fill;
      web_view.Navigate( url );
      this.Controls.Add( web_view );

      // Docking is laid out from the back of the z-order. Bringing the browser to the front makes
      // its Fill take only the space left under the tool strip, and the browser covers txt_dummy.
      web_view.BringToFront();
    }

    private void Player_FormClosing( Object sender, FormClosingEventArgs e )
    {
      CloseBrowser();
    }

    private void CloseBrowser()
    {
      // Balances the Cursor.Hide done in full-screen mode, so the cursor comes back when the
      // window closes.
      Cursor.Show();

      web_view.Stop();
      this.Hide();
      this.Controls.Remove( web_view );
      web_view = null;
    }

    private void Player_Shown( Object sender, EventArgs e )
    {
      // Runs in Shown because the form handle must exist; both array entries are registered.
      RawDevice.RAWINPUTDEVICE[] rawDevice = LoadRawDeviceConfiguration( this.Handle );
      bool status = User32.RegisterRawInputDevices( rawDevice,
                            (uint) rawDevice.Length,
                            (uint)Marshal.SizeOf( typeof( RawDevice.RAWINPUTDEVICE ) ) );
      if ( !status )
      {
        throw new Exception( "Error while registering device" );
      }

      // The size comes from the primary screen, whichever screen the form opened on.
      if ( fullScreen )
      {
        this.FormBorderStyle = FormBorderStyle.None;
        this.Left = 0;
        this.Top = 0;
        this.Width = Screen.PrimaryScreen.Bounds.Width;
        this.Height = Screen.PrimaryScreen.Bounds.Height;

        toolStrip1.Visible = false;
        Cursor.Hide();
      }
    }

    public RawDevice.RAWINPUTDEVICE[] LoadRawDeviceConfiguration( IntPtr handle )
    {
      RawDevice.RAWINPUTDEVICE[] rawDevice = new RawDevice.RAWINPUTDEVICE[2];

      rawDevice[0].dwFlags = dwFlags;
      rawDevice[0].usUsage = this.usUsage;
      rawDevice[0].usUsagePage = usUsagePage;
      rawDevice[0].hwndTarget = handle;

      // Include device
      rawDevice[1].dwFlags = 0;
      rawDevice[1].usUsage = usUsage;
      rawDevice[1].usUsagePage = 0x000C;
      rawDevice[1].hwndTarget = handle;

      return rawDevice;
    }


    protected override void WndProc( ref Message m )
    {
      const int WM_INPUT = 0x00FF;
      const int WM_KEYDOWN = 0x0100;
      const int WM_CHAR = 0x0102;
      const int WM_APPCOMMAND = 0x0319;

      long command = m.LParam.ToInt64();

      // All four message types are matched on lParam alone, so any of them carrying cStop quits;
      // every other message skips the switch.
      if(m.Msg == WM_APPCOMMAND || m.Msg == WM_INPUT || m.Msg == WM_KEYDOWN || m.Msg == WM_CHAR)
      {
        switch(command)
        {
          case cStop :
            Quit();
            break;
          case cPlay :
          case cPause :              
            PlayerHelper.PlayPause( this, web_view );
            break;
          default :
            break;
        }
      }

      // Runs for every message, handled or not, so default processing still happens.
      base.WndProc( ref m );
    }      
  
    private void Quit()
    {
      // Close raises FormClosing, which runs CloseBrowser.
      this.Close();
    }
  

    private void but_playPause_Click( object sender, EventArgs e )
    {
      PlayerHelper.PlayPause( this, web_view );
    }

 }

 }
