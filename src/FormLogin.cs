/*
 * Checks the entered user ID and password against user_main. On success it records this machine's
 * host name and the login time in curr_user, then closes with OK. The caller reads User_id
 * afterwards, which stays empty unless the check passed. FormMain deletes the curr_user rows for
 * the same host name when it closes.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7
{
    /// <summary>
    /// ログイン画面。user_main で確認し、この端末を curr_user に記録する（DupLogin が次回読む）。
    /// </summary>
    public class FormLogin : Form
    {
        private string FUser_id = "";
        public string User_id
        {
            get { return FUser_id; }
        }

        public FormLogin()
        {
            InitializeComponent();
        }

        ///<summary>
        ///ユーザＩＤとパスワードの確認
        ///</summary>
        private bool OkUser(string user_id, string passwd)
        {
            NpgsqlCommand cmd1 = new NpgsqlCommand("select count(*) from user_main where user_id = :user_id and passwd = :passwd", FormMain.GlobalCon);
            cmd1.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
            cmd1.Parameters.Add(new NpgsqlParameter("passwd", NpgsqlDbType.Text));
            cmd1.Parameters["user_id"].Value = user_id;
            // The passwd column is compared with the output of ClassUtils.MakeMD5String, so the
            // query carries the hash rather than the typed text.
            cmd1.Parameters["passwd"].Value = ClassUtils.MakeMD5String(passwd);
            // Exactly one matching row is required; zero rows, or two rows with the same ID and
            // hash, both count as failure.
            return Convert.ToInt32(cmd1.ExecuteScalar()) == 1;
        }

        ///<summary>
        ///この端末のログイン情報を記録
        ///</summary>
        private void InsertCurrUser(string user_id)
        {
            NpgsqlCommand cmd1 = new NpgsqlCommand("insert into curr_user (user_id, login_computer, login_time) values (:user_id, :login_computer, now())", FormMain.GlobalCon);
            cmd1.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
            cmd1.Parameters.Add(new NpgsqlParameter("login_computer", NpgsqlDbType.Text));
            cmd1.Parameters["user_id"].Value = user_id;
            // The host name is the key for this terminal, and FormMain_FormClosed deletes by the
            // same value.
            cmd1.Parameters["login_computer"].Value = Dns.GetHostName();
            cmd1.ExecuteNonQuery();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (textBoxUserId.Text == "" || textBoxPassword.Text == "")
            {
                MessageBox.Show("ユーザＩＤとパスワードを入力してください", "ログイン");
                return;
            }
            if (!OkUser(textBoxUserId.Text, textBoxPassword.Text))
            {
                MessageBox.Show("ユーザＩＤまたはパスワードが違います", "ログイン");
                // Only the password is cleared, so the user keeps the typed ID and retypes the
                // password.
                textBoxPassword.Text = "";
                return;
            }
            // The ID is stored only after OkUser succeeds and before the curr_user insert, so a
            // cancelled or failed login leaves User_id empty.
            FUser_id = textBoxUserId.Text;
            InsertCurrUser(FUser_id);
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBoxUserId = new TextBox();
            this.textBoxPassword = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 24);
            this.label1.Text = "ユーザＩＤ";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 58);
            this.label2.Text = "パスワード";
            this.textBoxUserId.Location = new System.Drawing.Point(150, 21);
            this.textBoxUserId.Name = "textBoxUserId";
            this.textBoxUserId.Size = new System.Drawing.Size(150, 23);
            this.textBoxUserId.TabIndex = 0;
            this.textBoxPassword.Location = new System.Drawing.Point(150, 55);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(150, 23);
            this.textBoxPassword.TabIndex = 1;
            this.buttonOK.Location = new System.Drawing.Point(30, 100);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 31);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "ログイン";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(200, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 31);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(340, 150);
            this.Controls.AddRange(new Control[] { this.label1, this.label2, this.textBoxUserId, this.textBoxPassword, this.buttonOK, this.buttonCancel });
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ログイン";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private Label label2;
        private TextBox textBoxUserId;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;
    }
}
