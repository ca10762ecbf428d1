/*
 * Asks for a new individual's code and accepts it only when the trimmed text is non-empty and no
 * kmaster row already has it. On OK the caller reads Kojin_cd; on failure a message is shown and
 * the dialog stays open.
 */
using System;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;

namespace Fenroza.com.Zebra7.EditData.KojinDataMente
{
    /// <summary>
    /// 新しい個人の個人コードを入力する。空のコードや、個人マスタにあるコードは受け付けない。
    /// </summary>
    public class FormNewKaiinCd : Form
    {
        private TextBox textBoxKojinCd;
        private Button buttonOK;
        private Button buttonCancel;

        public FormNewKaiinCd()
        {
            InitializeComponent();
        }

        public string Kojin_cd
        {
            // The text is trimmed on every read, so '  A01 ' is both checked and returned as
            // 'A01'.
            get { return textBoxKojinCd.Text.Trim(); }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (Kojin_cd == "")
            {
                MessageBox.Show(Program.KojinCdName + "を入力してください");
                return;
            }
            NpgsqlCommand cmd = new NpgsqlCommand("select count(*) from kmaster where kojin_cd = :kojin_cd", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text)).Value = Kojin_cd;
            // A count above zero means the code exists, so DialogResult is left unset and the user
            // can try again.
            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
            {
                MessageBox.Show("その" + Program.KojinCdName + "は既に登録されています");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Label label1 = new Label { AutoSize = true, Location = new System.Drawing.Point(20, 24), Text = "新しい" + Program.KojinCdName };
            textBoxKojinCd = new TextBox { Name = "textBoxKojinCd", Location = new System.Drawing.Point(180, 21), Size = new System.Drawing.Size(150, 23), TabIndex = 0 };
            buttonOK = new Button { Name = "buttonOK", Text = "OK", Location = new System.Drawing.Point(20, 70), Size = new System.Drawing.Size(100, 31), TabIndex = 1 };
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel = new Button { Name = "buttonCancel", Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(230, 70), Size = new System.Drawing.Size(100, 31), TabIndex = 2 };
            this.Controls.AddRange(new Control[] { label1, textBoxKojinCd, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new System.Drawing.Size(350, 120);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewKaiinCd";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "個人の追加";
        }
    }
}
