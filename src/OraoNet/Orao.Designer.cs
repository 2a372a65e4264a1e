namespace Orao.Net
{
    partial class Orao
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
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.datotekaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ucitajToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spremiMemorijuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.izlazToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.racunaloToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.rom12ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rom13ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.brzinaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.brzina1MHzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bezOgranicenjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pluginiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.idleTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datotekaToolStripMenuItem,
            this.racunaloToolStripMenuItem,
            this.pluginiToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(544, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // datotekaToolStripMenuItem
            // 
            this.datotekaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ucitajToolStripMenuItem,
            this.spremiMemorijuToolStripMenuItem,
            this.toolStripSeparator1,
            this.izlazToolStripMenuItem});
            this.datotekaToolStripMenuItem.Name = "datotekaToolStripMenuItem";
            this.datotekaToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.datotekaToolStripMenuItem.Text = "&Datoteka";
            // 
            // ucitajToolStripMenuItem
            // 
            this.ucitajToolStripMenuItem.Name = "ucitajToolStripMenuItem";
            this.ucitajToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.ucitajToolStripMenuItem.Text = "&Učitaj...";
            this.ucitajToolStripMenuItem.Click += new System.EventHandler(this.ucitajToolStripMenuItem_Click);
            // 
            // spremiMemorijuToolStripMenuItem
            // 
            this.spremiMemorijuToolStripMenuItem.Name = "spremiMemorijuToolStripMenuItem";
            this.spremiMemorijuToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.spremiMemorijuToolStripMenuItem.Text = "&Spremi memoriju...";
            this.spremiMemorijuToolStripMenuItem.Click += new System.EventHandler(this.spremiMemorijuToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // izlazToolStripMenuItem
            // 
            this.izlazToolStripMenuItem.Name = "izlazToolStripMenuItem";
            this.izlazToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.izlazToolStripMenuItem.Text = "&Izlaz";
            this.izlazToolStripMenuItem.Click += new System.EventHandler(this.izlazToolStripMenuItem_Click);
            // 
            // racunaloToolStripMenuItem
            // 
            this.racunaloToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pauzaToolStripMenuItem,
            this.resetToolStripMenuItem,
            this.toolStripSeparator2,
            this.rom12ToolStripMenuItem,
            this.rom13ToolStripMenuItem,
            this.toolStripSeparator3,
            this.brzinaToolStripMenuItem});
            this.racunaloToolStripMenuItem.Name = "racunaloToolStripMenuItem";
            this.racunaloToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.racunaloToolStripMenuItem.Text = "&Računalo";
            // 
            // pauzaToolStripMenuItem
            // 
            this.pauzaToolStripMenuItem.Name = "pauzaToolStripMenuItem";
            this.pauzaToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.pauzaToolStripMenuItem.Text = "&Pauza";
            this.pauzaToolStripMenuItem.Click += new System.EventHandler(this.pauzaToolStripMenuItem_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.resetToolStripMenuItem.Text = "&Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // rom12ToolStripMenuItem
            // 
            this.rom12ToolStripMenuItem.Name = "rom12ToolStripMenuItem";
            this.rom12ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.rom12ToolStripMenuItem.Text = "ROM 1.&2";
            this.rom12ToolStripMenuItem.Click += new System.EventHandler(this.rom12ToolStripMenuItem_Click);
            // 
            // rom13ToolStripMenuItem
            // 
            this.rom13ToolStripMenuItem.Name = "rom13ToolStripMenuItem";
            this.rom13ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.rom13ToolStripMenuItem.Text = "ROM 1.&3";
            this.rom13ToolStripMenuItem.Click += new System.EventHandler(this.rom13ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // brzinaToolStripMenuItem
            // 
            this.brzinaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.brzina1MHzToolStripMenuItem,
            this.bezOgranicenjaToolStripMenuItem});
            this.brzinaToolStripMenuItem.Name = "brzinaToolStripMenuItem";
            this.brzinaToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.brzinaToolStripMenuItem.Text = "&Brzina";
            // 
            // brzina1MHzToolStripMenuItem
            // 
            this.brzina1MHzToolStripMenuItem.Name = "brzina1MHzToolStripMenuItem";
            this.brzina1MHzToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.brzina1MHzToolStripMenuItem.Text = "&1 MHz";
            this.brzina1MHzToolStripMenuItem.Click += new System.EventHandler(this.brzina1MHzToolStripMenuItem_Click);
            // 
            // bezOgranicenjaToolStripMenuItem
            // 
            this.bezOgranicenjaToolStripMenuItem.Name = "bezOgranicenjaToolStripMenuItem";
            this.bezOgranicenjaToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.bezOgranicenjaToolStripMenuItem.Text = "&Bez ograničenja";
            this.bezOgranicenjaToolStripMenuItem.Click += new System.EventHandler(this.bezOgranicenjaToolStripMenuItem_Click);
            // 
            // pluginiToolStripMenuItem
            // 
            this.pluginiToolStripMenuItem.Name = "pluginiToolStripMenuItem";
            this.pluginiToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.pluginiToolStripMenuItem.Text = "P&lug-ini";
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.Black;
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 24);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(544, 552);
            this.panel.TabIndex = 1;
            this.panel.Resize += new System.EventHandler(this.panel_Resize);
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(16, 20);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(512, 512);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.SizeChanged += new System.EventHandler(this.panel_Resize);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Title = "Učitaj";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Title = "Spremi memoriju";
            // 
            // idleTimer
            // 
            this.idleTimer.Enabled = true;
            this.idleTimer.Interval = 10;
            // 
            // Orao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 576);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.menuStrip);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Orao";
            this.Text = "Orao";
            this.Deactivate += new System.EventHandler(this.Orao_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Orao_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Orao_FormClosed);
            this.Load += new System.EventHandler(this.Orao_Load);
            this.Shown += new System.EventHandler(this.Orao_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Orao_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Orao_KeyUp);
            this.Move += new System.EventHandler(this.Orao_Move);
            this.Resize += new System.EventHandler(this.Orao_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem datotekaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ucitajToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spremiMemorijuToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem izlazToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem racunaloToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauzaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem rom12ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rom13ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem brzinaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem brzina1MHzToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bezOgranicenjaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pluginiToolStripMenuItem;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Timer idleTimer;
    }
}
