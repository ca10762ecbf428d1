/*
 * Shows a small evaluation-version notice with an image, a web link and a close button that just
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Fenroza.com.Zebra7
{
    public class FormAppraisal : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button buttonClose;
        private Label label2;
        private LinkLabel linkLabel1;
        private PictureBox pictureBox1;

        public FormAppraisal()
        {
            InitializeComponent();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // UseShellExecute = true lets the shell open the label's text as a link in the default
            // handler instead of trying to run it as an executable.
            Process.Start(new ProcessStartInfo { FileName = linkLabel1.Text, UseShellExecute = true });
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAppraisal));
            this.buttonClose = new Button();
            this.label2 = new Label();
            this.linkLabel1 = new LinkLabel();
            this.pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new Point(300, 54);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 31);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("ＭＳ ゴシック", 36F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new Point(130, 37);
            this.label2.Name = "label2";
            this.label2.Size = new Size(164, 48);
            this.label2.TabIndex = 2;
            this.label2.Text = "評価版";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(72, 95);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(247, 16);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://www.fenroza.com/";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(9, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(136, 80);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // FormAppraisal
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(393, 120);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.pictureBox1);
            this.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAppraisal";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zebra 7 評価版";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
