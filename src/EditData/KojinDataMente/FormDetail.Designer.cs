using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.EditData.KojinDataMente;

public partial class FormDetail
{
    private IContainer components;

    private Button button2;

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
        button2 = new Button();
        button1 = new Button();
        SuspendLayout();
        button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        button2.Font = new Font("ＭＳ ゴシック", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
        button2.Location = new Point(159, 404);
        button2.Margin = new Padding(5);
        button2.Name = "button2";
        button2.Size = new Size(91, 31);
        button2.TabIndex = 99;
        button2.Text = "ＯＫ";
        button2.UseVisualStyleBackColor = true;
        button2.Click += button2_Click;
        button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        button1.DialogResult = DialogResult.Cancel;
        button1.Font = new Font("ＭＳ ゴシック", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
        button1.Location = new Point(261, 404);
        button1.Margin = new Padding(5);
        button1.Name = "button1";
        button1.Size = new Size(133, 31);
        button1.TabIndex = 100;
        button1.Text = "キャンセル";
        button1.UseVisualStyleBackColor = true;
        AcceptButton = button2;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = button1;
        ClientSize = new Size(408, 449);
        Controls.Add(button2);
        Controls.Add(button1);
        Font = new Font("ＭＳ ゴシック", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
        Margin = new Padding(4);
        Name = "FormDetail";
        StartPosition = FormStartPosition.CenterParent;
        Text = "詳細";
        Load += FormDetail_Load;
        ResumeLayout(false);
    }
}
