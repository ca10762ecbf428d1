#nullable disable
using System.Drawing;
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.Analyze;

partial class FormAgeSalaly
{
  private System.ComponentModel.IContainer components;
  private Button button1;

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
    button1 = new Button();
    SuspendLayout();
    //
    // button1
    //
    button1.Location = new Point(263, 304);
    button1.Margin = new Padding(4, 4, 4, 4);
    button1.Name = "button1";
    button1.Size = new Size(100, 31);
    button1.TabIndex = 0;
    button1.Text = "button1";
    button1.UseVisualStyleBackColor = true;
    //
    // FormAgeSalaly
    //
    AutoScaleDimensions = new SizeF(8F, 16F);
    AutoScaleMode = AutoScaleMode.None;
    ClientSize = new Size(379, 351);
    Controls.Add(button1);
    Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, 128);
    Margin = new Padding(4, 4, 4, 4);
    Name = "FormAgeSalaly";
    StartPosition = FormStartPosition.CenterScreen;
    Text = "年齢別給与";
    ResumeLayout(false);
  }
}
