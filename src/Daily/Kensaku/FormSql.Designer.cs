#nullable disable
using System.Drawing;
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.Daily.Kensaku;

partial class FormSql
{
  private System.ComponentModel.IContainer components;
  private Button buttonCancel;
  private Button buttonContinue;
  private TextBox textBox1;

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
    buttonCancel = new Button();
    buttonContinue = new Button();
    textBox1 = new TextBox();
    SuspendLayout();
    //
    // buttonCancel
    //
    buttonCancel.DialogResult = DialogResult.Cancel;
    buttonCancel.Location = new Point(664, 520);
    buttonCancel.Name = "buttonCancel";
    buttonCancel.Size = new Size(108, 31);
    buttonCancel.TabIndex = 0;
    buttonCancel.Text = "キャンセル";
    buttonCancel.UseVisualStyleBackColor = true;
    //
    // buttonContinue
    //
    buttonContinue.Location = new Point(567, 520);
    buttonContinue.Name = "buttonContinue";
    buttonContinue.Size = new Size(91, 31);
    buttonContinue.TabIndex = 1;
    buttonContinue.Text = "続行\u3000＞";
    buttonContinue.UseVisualStyleBackColor = true;
    buttonContinue.Click += buttonContinue_Click;
    //
    // textBox1
    //
    textBox1.Location = new Point(12, 12);
    textBox1.Multiline = true;
    textBox1.Name = "textBox1";
    textBox1.ScrollBars = ScrollBars.Vertical;
    textBox1.Size = new Size(760, 502);
    textBox1.TabIndex = 2;
    //
    // FormSql
    //
    AcceptButton = buttonContinue;
    AutoScaleDimensions = new SizeF(8F, 16F);
    AutoScaleMode = AutoScaleMode.None;
    CancelButton = buttonCancel;
    ClientSize = new Size(784, 563);
    Controls.Add(textBox1);
    Controls.Add(buttonContinue);
    Controls.Add(buttonCancel);
    Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, 128);
    Margin = new Padding(4, 4, 4, 4);
    Name = "FormSql";
    StartPosition = FormStartPosition.CenterScreen;
    Text = "SQL文の表示";
    ResumeLayout(false);
    PerformLayout();
  }
}
