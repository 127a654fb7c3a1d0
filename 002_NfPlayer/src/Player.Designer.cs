namespace NfPlayer
{
  partial class Player
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Player ) );
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.but_playPause = new System.Windows.Forms.ToolStripButton();
      this.txt_dummy = new System.Windows.Forms.TextBox();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.but_playPause} );
      this.toolStrip1.Location = new System.Drawing.Point( 0, 0 );
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size( 736, 25 );
      this.toolStrip1.TabIndex = 0;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // but_playPause
      // 
      this.but_playPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.but_playPause.Image = ( (System.Drawing.Image)( resources.GetObject( "but_playPause.Image" ) ) );
      this.but_playPause.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.but_playPause.Name = "but_playPause";
      this.but_playPause.Size = new System.Drawing.Size( 69, 22 );
      this.but_playPause.Text = "Play/Pause";
      this.but_playPause.Click += new System.EventHandler( this.but_playPause_Click );
      // 
      // txt_dummy
      // 
      this.txt_dummy.Location = new System.Drawing.Point( 12, 28 );
      this.txt_dummy.Name = "txt_dummy";
      this.txt_dummy.Size = new System.Drawing.Size( 100, 20 );
      this.txt_dummy.TabIndex = 1;
      // 
      // Player
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CausesValidation = false;
      this.ClientSize = new System.Drawing.Size( 736, 532 );
      this.Controls.Add( this.txt_dummy );
      this.Controls.Add( this.toolStrip1 );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.KeyPreview = true;
      this.Name = "Player";
      this.Text = "Player";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.Player_FormClosing );
      this.Shown += new System.EventHandler( this.Player_Shown );
      this.toolStrip1.ResumeLayout( false );
      this.toolStrip1.PerformLayout();
      this.ResumeLayout( false );
      this.PerformLayout();
    }

    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton but_playPause;
    private System.Windows.Forms.TextBox txt_dummy;
    private System.Windows.Forms.WebBrowser web_view;
  }
}
