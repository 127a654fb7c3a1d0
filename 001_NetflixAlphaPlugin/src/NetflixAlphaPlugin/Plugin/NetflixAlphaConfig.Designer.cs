namespace NetflixAlphaPlugin.Plugin
{
    partial class NetflixAlphaConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.but_ok = new System.Windows.Forms.Button();
            this.grd_diag = new System.Windows.Forms.DataGridView();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.but_link = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.but_unlink = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.but_diag = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.but_testPlayer = new System.Windows.Forms.Button();
            this.but_browseScript = new System.Windows.Forms.Button();
            this.txt_pathToScript = new System.Windows.Forms.TextBox();
            this.chk_runscript = new System.Windows.Forms.CheckBox();
            this.but_browseExtPlayer = new System.Windows.Forms.Button();
            this.txt_pathToPlayer = new System.Windows.Forms.TextBox();
            this.rdb_extPlayer = new System.Windows.Forms.RadioButton();
            this.rdb_intPlayer = new System.Windows.Forms.RadioButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmb_countries = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.grd_diag)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // but_ok
            // 
            this.but_ok.Location = new System.Drawing.Point(455, 513);
            this.but_ok.Name = "but_ok";
            this.but_ok.Size = new System.Drawing.Size(75, 23);
            this.but_ok.TabIndex = 2;
            this.but_ok.Text = "Save";
            this.but_ok.UseVisualStyleBackColor = true;
            this.but_ok.Click += new System.EventHandler(this.but_ok_Click);
            // 
            // grd_diag
            // 
            this.grd_diag.AllowUserToAddRows = false;
            this.grd_diag.AllowUserToDeleteRows = false;
            this.grd_diag.AllowUserToResizeColumns = false;
            this.grd_diag.AllowUserToResizeRows = false;
            this.grd_diag.CausesValidation = false;
            this.grd_diag.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grd_diag.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Description,
            this.Status});
            this.grd_diag.Location = new System.Drawing.Point(0, 317);
            this.grd_diag.MultiSelect = false;
            this.grd_diag.Name = "grd_diag";
            this.grd_diag.ReadOnly = true;
            this.grd_diag.RowHeadersVisible = false;
            this.grd_diag.Size = new System.Drawing.Size(540, 190);
            this.grd_diag.TabIndex = 3;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            // 
            // Status
            // 
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Width = 80;
            // 
            // but_link
            // 
            this.but_link.Location = new System.Drawing.Point(7, 8);
            this.but_link.Name = "but_link";
            this.but_link.Size = new System.Drawing.Size(75, 23);
            this.but_link.TabIndex = 4;
            this.but_link.Text = "Link";
            this.but_link.UseVisualStyleBackColor = true;
            this.but_link.Click += new System.EventHandler(this.but_link_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(94, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(436, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "Click this button to link your Netflix account with this application.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // but_unlink
            // 
            this.but_unlink.Enabled = false;
            this.but_unlink.Location = new System.Drawing.Point(7, 37);
            this.but_unlink.Name = "but_unlink";
            this.but_unlink.Size = new System.Drawing.Size(75, 23);
            this.but_unlink.TabIndex = 6;
            this.but_unlink.Text = "Unlink";
            this.but_unlink.UseVisualStyleBackColor = true;
            this.but_unlink.Click += new System.EventHandler(this.but_unlink_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(93, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(437, 23);
            this.label2.TabIndex = 7;
            this.label2.Text = "Click this button to revoke access to your Netflix account.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(93, 267);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(437, 23);
            this.label3.TabIndex = 9;
            this.label3.Text = "Click here to run diagnostic tests.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // but_diag
            // 
            this.but_diag.Location = new System.Drawing.Point(7, 267);
            this.but_diag.Name = "but_diag";
            this.but_diag.Size = new System.Drawing.Size(75, 23);
            this.but_diag.TabIndex = 8;
            this.but_diag.Text = "Diagnose";
            this.but_diag.UseVisualStyleBackColor = true;
            this.but_diag.Click += new System.EventHandler(this.but_diag_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.but_testPlayer);
            this.groupBox1.Controls.Add(this.but_browseScript);
            this.groupBox1.Controls.Add(this.txt_pathToScript);
            this.groupBox1.Controls.Add(this.chk_runscript);
            this.groupBox1.Controls.Add(this.but_browseExtPlayer);
            this.groupBox1.Controls.Add(this.txt_pathToPlayer);
            this.groupBox1.Controls.Add(this.rdb_extPlayer);
            this.groupBox1.Controls.Add(this.rdb_intPlayer);
            this.groupBox1.Location = new System.Drawing.Point(7, 67);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(523, 125);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Choose player";
            // 
            // but_testPlayer
            // 
            this.but_testPlayer.Location = new System.Drawing.Point(6, 96);
            this.but_testPlayer.Name = "but_testPlayer";
            this.but_testPlayer.Size = new System.Drawing.Size(75, 23);
            this.but_testPlayer.TabIndex = 11;
            this.but_testPlayer.Text = "Test Player";
            this.but_testPlayer.UseVisualStyleBackColor = true;
            this.but_testPlayer.Click += new System.EventHandler(this.but_testPlayer_Click);
            // 
            // but_browseScript
            // 
            this.but_browseScript.Location = new System.Drawing.Point(351, 62);
            this.but_browseScript.Name = "but_browseScript";
            this.but_browseScript.Size = new System.Drawing.Size(26, 23);
            this.but_browseScript.TabIndex = 7;
            this.but_browseScript.Text = "..";
            this.but_browseScript.UseVisualStyleBackColor = true;
            this.but_browseScript.Click += new System.EventHandler(this.but_browseScript_Click);
            // 
            // txt_pathToScript
            // 
            this.txt_pathToScript.Location = new System.Drawing.Point(131, 63);
            this.txt_pathToScript.Name = "txt_pathToScript";
            this.txt_pathToScript.Size = new System.Drawing.Size(214, 20);
            this.txt_pathToScript.TabIndex = 6;
            // 
            // chk_runscript
            // 
            this.chk_runscript.AutoSize = true;
            this.chk_runscript.Location = new System.Drawing.Point(6, 65);
            this.chk_runscript.Name = "chk_runscript";
            this.chk_runscript.Size = new System.Drawing.Size(125, 17);
            this.chk_runscript.TabIndex = 5;
            this.chk_runscript.Text = "Run this helper script";
            this.chk_runscript.UseVisualStyleBackColor = true;
            this.chk_runscript.CheckedChanged += new System.EventHandler(this.chk_runscript_CheckedChanged);
            // 
            // but_browseExtPlayer
            // 
            this.but_browseExtPlayer.Location = new System.Drawing.Point(351, 40);
            this.but_browseExtPlayer.Name = "but_browseExtPlayer";
            this.but_browseExtPlayer.Size = new System.Drawing.Size(26, 23);
            this.but_browseExtPlayer.TabIndex = 4;
            this.but_browseExtPlayer.Text = "..";
            this.but_browseExtPlayer.UseVisualStyleBackColor = true;
            this.but_browseExtPlayer.Click += new System.EventHandler(this.but_browseExtPlayer_Click);
            // 
            // txt_pathToPlayer
            // 
            this.txt_pathToPlayer.Location = new System.Drawing.Point(131, 40);
            this.txt_pathToPlayer.Name = "txt_pathToPlayer";
            this.txt_pathToPlayer.Size = new System.Drawing.Size(214, 20);
            this.txt_pathToPlayer.TabIndex = 3;
            // 
            // rdb_extPlayer
            // 
            this.rdb_extPlayer.AutoSize = true;
            this.rdb_extPlayer.Location = new System.Drawing.Point(6, 42);
            this.rdb_extPlayer.Name = "rdb_extPlayer";
            this.rdb_extPlayer.Size = new System.Drawing.Size(94, 17);
            this.rdb_extPlayer.TabIndex = 1;
            this.rdb_extPlayer.TabStop = true;
            this.rdb_extPlayer.Text = "External player";
            this.rdb_extPlayer.UseVisualStyleBackColor = true;
            this.rdb_extPlayer.CheckedChanged += new System.EventHandler(this.rdb_extPlayer_CheckedChanged);
            // 
            // rdb_intPlayer
            // 
            this.rdb_intPlayer.AutoSize = true;
            this.rdb_intPlayer.Location = new System.Drawing.Point(6, 19);
            this.rdb_intPlayer.Name = "rdb_intPlayer";
            this.rdb_intPlayer.Size = new System.Drawing.Size(91, 17);
            this.rdb_intPlayer.TabIndex = 0;
            this.rdb_intPlayer.TabStop = true;
            this.rdb_intPlayer.Text = "Internal player";
            this.rdb_intPlayer.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmb_countries);
            this.groupBox2.Location = new System.Drawing.Point(7, 193);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(523, 53);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Choose country";
            // 
            // cmb_countries
            // 
            this.cmb_countries.Enabled = false;
            this.cmb_countries.FormattingEnabled = true;
            this.cmb_countries.Items.AddRange(new object[] {
            "CA",
            "GB",
            "US"});
            this.cmb_countries.Location = new System.Drawing.Point(6, 19);
            this.cmb_countries.Name = "cmb_countries";
            this.cmb_countries.Size = new System.Drawing.Size(121, 21);
            this.cmb_countries.TabIndex = 0;
            // 
            // NetflixAlphaConfig
            // 
            this.AcceptButton = this.but_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(536, 547);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.but_diag);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.but_unlink);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.but_link);
            this.Controls.Add(this.grd_diag);
            this.Controls.Add(this.but_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(542, 436);
            this.Name = "NetflixAlphaConfig";
            this.Text = "Config";
            this.Load += new System.EventHandler(this.NetflixAlphaConfig_Load);
            this.Shown += new System.EventHandler(this.NetflixAlphaConfig_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.grd_diag)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button but_ok;
        private System.Windows.Forms.DataGridView grd_diag;
        private System.Windows.Forms.Button but_link;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button but_unlink;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button but_diag;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button but_browseExtPlayer;
        private System.Windows.Forms.TextBox txt_pathToPlayer;
        private System.Windows.Forms.RadioButton rdb_extPlayer;
        private System.Windows.Forms.RadioButton rdb_intPlayer;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button but_testPlayer;
        private System.Windows.Forms.Button but_browseScript;
        private System.Windows.Forms.TextBox txt_pathToScript;
        private System.Windows.Forms.CheckBox chk_runscript;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cmb_countries;
    }
}
