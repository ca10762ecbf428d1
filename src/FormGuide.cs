/*
 * A startup guide dialog that tells the user whether the two base tables have data yet. On load it
 * restores the "show next time" checkbox from the GuideShowNext setting and calls CheckDatas.
 * CheckDatas counts rows in haizoku_master and kmaster and shows either the count with a green dot
 * or setup instructions with a red dot. On closing, the form writes the checkbox state back and
 * saves the settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Npgsql;
using Fenroza.com.Zebra7.Properties;

namespace Fenroza.com.Zebra7
{
    public class FormGuide : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button buttonClose;
        private CheckBox checkBoxShowNext;
        private Label labelHaizoku;
        private Label labelHaizokuMaru;
        private Label labelKmaster;
        private Label labelKmasterMaru;

        public FormGuide()
        {
            InitializeComponent();
        }
        //関数
        private void CheckDatas()
        {
            using NpgsqlCommand cmd = new NpgsqlCommand("select count(*) from haizoku_master", FormMain.GlobalCon);
            // One command object serves both counts by swapping CommandText, and the using
            // declaration disposes it when the method ends.
            int intCnt = Convert.ToInt32(cmd.ExecuteScalar());

            if (intCnt > 0)
            {
                // Program.HaizokuName is inserted into the messages, so the wording follows that
                // configured name.
                labelHaizoku.Text = "「" + Program.HaizokuName + "名称」に" + intCnt.ToString() + "件登録されています。";
                labelHaizokuMaru.ForeColor = Color.Green;
            }
            else
            {
                labelHaizoku.Text = "まだ「" + Program.HaizokuName + "」が登録されていません。\r\n「管理者」タブの「" + Program.HaizokuName + "名称の設定」で登録してください。";
                labelHaizokuMaru.ForeColor = Color.Red;
            }

            cmd.CommandText = "select count(*) from kmaster";
            int intCnt2 = Convert.ToInt32(cmd.ExecuteScalar());

            if (intCnt2 > 0)
            {
                labelKmaster.Text = "「個人マスタ」に" + intCnt2.ToString() + "件登録されています。";
                labelKmasterMaru.ForeColor = Color.Green;
            }
            else
            {
                labelKmaster.Text = "まだ「個人マスタ」に個人データが登録されていません\r\n「個人データ管理」タブの「個人データメンテナンス」で登録してください。";
                labelKmasterMaru.ForeColor = Color.Red;
            }
        }
        //イベント
        private void FormGuide_Load(object sender, EventArgs e)
        {
            // Any stored value other than "yes" leaves the box unchecked.
            if (Settings.Default.GuideShowNext == "yes")
            {
                checkBoxShowNext.Checked = true;
            }
            else
            {
                checkBoxShowNext.Checked = false;
            }
            CheckDatas();
        }
        /// <summary>
        /// Runs on every close, including Esc, because buttonClose is the CancelButton. The choice
        /// is saved as "yes" or "no" to match what the load handler reads.
        /// </summary>
        private void FormGuide_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (checkBoxShowNext.Checked)
            {
                Settings.Default.GuideShowNext = "yes";
            }
            else
            {
                Settings.Default.GuideShowNext = "no";
            }
            Settings.Default.Save();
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
            this.buttonClose = new Button();
            this.checkBoxShowNext = new CheckBox();
            this.labelHaizoku = new Label();
            this.labelHaizokuMaru = new Label();
            this.labelKmaster = new Label();
            this.labelKmasterMaru = new Label();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(594, 423);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 30);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = false;
            // 
            // checkBoxShowNext
            // 
            this.checkBoxShowNext.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.checkBoxShowNext.AutoSize = true;
            this.checkBoxShowNext.Checked = true;
            this.checkBoxShowNext.CheckState = CheckState.Checked;
            this.checkBoxShowNext.Location = new Point(12, 429);
            this.checkBoxShowNext.Name = "checkBoxShowNext";
            this.checkBoxShowNext.Size = new Size(539, 20);
            this.checkBoxShowNext.TabIndex = 1;
            this.checkBoxShowNext.Text = "次回も起動時に表示する（ヘルプ＞ガイドの表示からも呼び出せます）";
            this.checkBoxShowNext.UseVisualStyleBackColor = true;
            // 
            // labelHaizoku
            // 
            this.labelHaizoku.AutoSize = true;
            this.labelHaizoku.Location = new Point(100, 44);
            this.labelHaizoku.Name = "labelHaizoku";
            this.labelHaizoku.Size = new Size(56, 16);
            this.labelHaizoku.TabIndex = 2;
            this.labelHaizoku.Text = "label1";
            // 
            // labelHaizokuMaru
            // 
            this.labelHaizokuMaru.AutoSize = true;
            this.labelHaizokuMaru.Location = new Point(70, 44);
            this.labelHaizokuMaru.Name = "labelHaizokuMaru";
            this.labelHaizokuMaru.Size = new Size(24, 16);
            this.labelHaizokuMaru.TabIndex = 3;
            this.labelHaizokuMaru.Text = "●";
            // 
            // labelKmaster
            // 
            this.labelKmaster.AutoSize = true;
            this.labelKmaster.Location = new Point(100, 120);
            this.labelKmaster.Name = "labelKmaster";
            this.labelKmaster.Size = new Size(56, 16);
            this.labelKmaster.TabIndex = 2;
            this.labelKmaster.Text = "label1";
            // 
            // labelKmasterMaru
            // 
            this.labelKmasterMaru.AutoSize = true;
            this.labelKmasterMaru.Location = new Point(70, 120);
            this.labelKmasterMaru.Name = "labelKmasterMaru";
            this.labelKmasterMaru.Size = new Size(24, 16);
            this.labelKmasterMaru.TabIndex = 3;
            this.labelKmasterMaru.Text = "●";
            // 
            // FormGuide
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(681, 465);
            this.Controls.Add(this.labelKmasterMaru);
            this.Controls.Add(this.labelHaizokuMaru);
            this.Controls.Add(this.labelKmaster);
            this.Controls.Add(this.labelHaizoku);
            this.Controls.Add(this.checkBoxShowNext);
            this.Controls.Add(this.buttonClose);
            this.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new Padding(4);
            this.Name = "FormGuide";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zebra7 ガイド";
            this.Load += new EventHandler(this.FormGuide_Load);
            this.FormClosing += new FormClosingEventHandler(this.FormGuide_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
