/*
 * A modal dialog for entering a label's text: the caller sets and reads Label, Cancel or Escape
 * closes with Cancel, and OK or Enter closes with OK only for non-blank text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.Print.FreeDesign
{
	public class FormEditLabel : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.TextBox textBox1;

		public FormEditLabel()
		{
			InitializeComponent();
		}
		#region プロパティ
		public string Label{
			get{return textBox1.Text;}
			set{textBox1.Text=value;}
		}
		#endregion

		/// <summary>
		/// The OK button has no DialogResult of its own, so only this handler ends the dialog with
		/// OK; whitespace-only text shows a message and leaves the dialog open.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			if (textBox1.Text.Trim().Length > 0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				MessageBox.Show("文字を入力してください");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(266, 42);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 31);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(158, 42);
			this.buttonOk.Margin = new System.Windows.Forms.Padding(4);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(100, 31);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "ＯＫ";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// textBox1
			// 
			this.textBox1.ImeMode = System.Windows.Forms.ImeMode.On;
			this.textBox1.Location = new System.Drawing.Point(12, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(355, 23);
			this.textBox1.TabIndex = 0;
			// 
			// FormEditLabel
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(379, 82);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "FormEditLabel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ラベルの編集";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
