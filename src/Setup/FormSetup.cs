/*
 * Edits the database connection settings. The constructor fills the text boxes from
 * AppConfigStore, and WithPostgreSQL can fix server and port at localhost:5432. OK checks the
 * input, saves the connection options, and stores the password, protected by SecretProtector, in
 * user settings.
 */
using System;
using System.Windows.Forms;
using Fenroza.com.Zebra7.Config;
using Fenroza.com.Zebra7.Security;

namespace Fenroza.com.Zebra7.Setup
{
    /// <summary>
    /// データベースへの接続の設定。OK で接続先を appsettings.json に、パスワードを保護して設定に保存する。
    /// </summary>
    public class FormSetup : Form
    {
        public FormSetup()
        {
            InitializeComponent();
            var options = AppConfigStore.LoadDbConnectionOptions();
            textBoxServer.Text = options.Server;
            textBoxPort.Text = options.Port.ToString();
            textBoxDatabase.Text = options.Database;
            // The password box is not filled here, so it starts empty.
            textBoxUserId.Text = options.UserId;
        }

        /// <summary>
        /// 同梱の PostgreSQL（この端末）を使うとき。
        /// </summary>
        public bool WithPostgreSQL
        {
            set
            {
                if (value)
                {
                    textBoxServer.Text = "localhost";
                    textBoxPort.Text = "5432";
                }
                // Passing false only clears ReadOnly and keeps whatever text the boxes already
                // hold.
                textBoxServer.ReadOnly = value;
                textBoxPort.ReadOnly = value;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Server, database and user must all be non-empty and the port must parse as an int,
            // so "abc" is rejected; the password may be blank.
            if (textBoxServer.Text == "" || textBoxDatabase.Text == "" || textBoxUserId.Text == "" || !int.TryParse(textBoxPort.Text, out int port))
            {
                MessageBox.Show("接続先を確認してください", "接続の設定");
                return;
            }
            // The options are loaded afresh and only these four fields are overwritten before
            // saving.
            var options = AppConfigStore.LoadDbConnectionOptions();
            options.Server = textBoxServer.Text;
            options.Port = port;
            options.Database = textBoxDatabase.Text;
            options.UserId = textBoxUserId.Text;
            AppConfigStore.SaveDbConnectionOptions(options);
            Properties.Settings.Default.ZebraDbPasswordProtected = SecretProtector.Protect(textBoxPassword.Text);
            Properties.Settings.Default.Save();
            // Setting DialogResult closes the modal dialog with OK only after both saves; the
            // cancel button carries Cancel by itself.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            string[] captions = { "サーバ", "ポート", "データベース", "ユーザ", "パスワード" };
            TextBox[] boxes = { textBoxServer = new TextBox(), textBoxPort = new TextBox(), textBoxDatabase = new TextBox(), textBoxUserId = new TextBox(), textBoxPassword = new TextBox() };
            this.SuspendLayout();
            for (int i = 0; i < boxes.Length; i++)
            {
                this.Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(30, 24 + 34 * i), Text = captions[i] });
                boxes[i].Location = new System.Drawing.Point(170, 21 + 34 * i);
                boxes[i].Size = new System.Drawing.Size(200, 23);
                boxes[i].TabIndex = i;
                this.Controls.Add(boxes[i]);
            }
            textBoxServer.Name = "textBoxServer";
            textBoxPort.Name = "textBoxPort";
            textBoxDatabase.Name = "textBoxDatabase";
            textBoxUserId.Name = "textBoxUserId";
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.PasswordChar = '*';
            this.buttonOK = new Button { Location = new System.Drawing.Point(30, 200), Name = "buttonOK", Size = new System.Drawing.Size(100, 31), TabIndex = 5, Text = "OK" };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel = new Button { DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(270, 200), Name = "buttonCancel", Size = new System.Drawing.Size(100, 31), TabIndex = 6, Text = "キャンセル" };
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(400, 250);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "接続の設定";
            this.ResumeLayout(false);
        }

        private TextBox textBoxServer;
        private TextBox textBoxPort;
        private TextBox textBoxDatabase;
        private TextBox textBoxUserId;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;
    }
}
