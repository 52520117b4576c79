using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelleVio
{
    public partial class frmBelleVio : Form
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menüToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem postSelectedRowsToolStripMenuItem;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CHECK;
        private System.Windows.Forms.DataGridViewTextBoxColumn TARIH;
        private System.Windows.Forms.DataGridViewTextBoxColumn FISNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn TIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn ACIKLAMA;
        private System.Windows.Forms.DataGridViewTextBoxColumn JSON;
        private System.Windows.Forms.DataGridViewTextBoxColumn SONUC;
        private System.Windows.Forms.ToolStripMenuItem showJsonToolStripMenuItem;

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menüToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.postSelectedRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.CHECK = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TARIH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FISNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ACIKLAMA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.JSON = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SONUC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.showJsonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menüToolStripMenuItem,
            this.postSelectedRowsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(671, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menüToolStripMenuItem
            // 
            this.menüToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectFileToolStripMenuItem,
            this.showJsonToolStripMenuItem});
            this.menüToolStripMenuItem.Name = "menüToolStripMenuItem";
            this.menüToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.menüToolStripMenuItem.Text = "Menü";
            // 
            // selectFileToolStripMenuItem
            // 
            this.selectFileToolStripMenuItem.Name = "selectFileToolStripMenuItem";
            this.selectFileToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.selectFileToolStripMenuItem.Text = "Dosya Seç";
            this.selectFileToolStripMenuItem.Click += new System.EventHandler(this.selectFileToolStripMenuItem_Click);
            // 
            // postSelectedRowsToolStripMenuItem
            // 
            this.postSelectedRowsToolStripMenuItem.Name = "postSelectedRowsToolStripMenuItem";
            this.postSelectedRowsToolStripMenuItem.Size = new System.Drawing.Size(143, 20);
            this.postSelectedRowsToolStripMenuItem.Text = "Seçilen Kayıtları Gönder";
            this.postSelectedRowsToolStripMenuItem.Click += new System.EventHandler(this.postSelectedRowsToolStripMenuItem_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.dataGridView1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 24);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(671, 330);
            this.pnlMain.TabIndex = 4;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CHECK,
            this.TARIH,
            this.FISNO,
            this.TIP,
            this.ACIKLAMA,
            this.JSON,
            this.SONUC});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(671, 330);
            this.dataGridView1.TabIndex = 6;
            // 
            // CHECK
            // 
            this.CHECK.HeaderText = "";
            this.CHECK.Name = "CHECK";
            this.CHECK.Visible = false;
            this.CHECK.Width = 20;
            // 
            // TARIH
            // 
            this.TARIH.HeaderText = "Tarih";
            this.TARIH.Name = "TARIH";
            this.TARIH.ReadOnly = true;
            // 
            // FISNO
            // 
            this.FISNO.HeaderText = "Fiş Numarası";
            this.FISNO.Name = "FISNO";
            this.FISNO.ReadOnly = true;
            // 
            // TIP
            // 
            this.TIP.HeaderText = "Tipi";
            this.TIP.Name = "TIP";
            this.TIP.ReadOnly = true;
            // 
            // ACIKLAMA
            // 
            this.ACIKLAMA.HeaderText = "Açıklama";
            this.ACIKLAMA.Name = "ACIKLAMA";
            this.ACIKLAMA.ReadOnly = true;
            // 
            // JSON
            // 
            this.JSON.HeaderText = "JSON";
            this.JSON.Name = "JSON";
            this.JSON.Visible = false;
            // 
            // SONUC
            // 
            this.SONUC.HeaderText = "Sonuç";
            this.SONUC.Name = "SONUC";
            this.SONUC.Width = 5000;
            // 
            // showJsonToolStripMenuItem
            // 
            this.showJsonToolStripMenuItem.Name = "showJsonToolStripMenuItem";
            this.showJsonToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.showJsonToolStripMenuItem.Text = "Json Göster";
            this.showJsonToolStripMenuItem.Click += new System.EventHandler(this.showJsonToolStripMenuItem_Click);
            // 
            // frmBelleVio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(671, 354);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmBelleVio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZentatorWeb Opera Accounting Integration";
            this.Load += new System.EventHandler(this.frmBelleVio_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
