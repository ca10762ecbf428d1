/*
 * Lets an administrator clear this computer's login record so that the program can be started
 * again. The Release button checks the entered ID and password against user_main. Only when that
 * succeeds does it delete every curr_user row keyed by this machine's host name and set
 * DialogResult to OK, which closes the modal dialog. A failed check does nothing, and the dialog
 * stays open for another try. All queries go through FormMain.GlobalCon, which must already be
 * open.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7
{
    public class FormReleaseCurrUser : Form
    {
        public FormReleaseCurrUser()
        {
            InitializeComponent();
        }

        ///<summary>
        ///管理者の確認
        ///</summary>
        private bool OkAdmin()
        {
            // Counting rows means an unknown user still gives a number, 0, rather than no result.
            // The level = 1 condition makes an account with any other level fail even when its ID
            // and password match.
            NpgsqlCommand cmd1 = new NpgsqlCommand("select count(*) from user_main where user_id = :user_id and passwd = :passwd and level = 1", FormMain.GlobalCon);
            cmd1.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
            cmd1.Parameters.Add(new NpgsqlParameter("passwd", NpgsqlDbType.Text));
            // The password is passed through ClassUtils.MakeMD5String before comparison, so the
            // passwd column must hold values in that same form.
            cmd1.Parameters["user_id"].Value = ClassUtils.Sanitize(textBoxUserId.Text);
            cmd1.Parameters["passwd"].Value = ClassUtils.MakeMD5String(textBoxPassword.Text);

            // Only a count of exactly 1 passes. Two matching rows give 2 and are refused just like
            // 0.
            if (Convert.ToInt32(cmd1.ExecuteScalar().ToString()) == 1)
            {
                return true;
            }
            return false;
        }

        ///<summary>
        ///この端末のログイン情報を削除
        ///</summary>
        private void DeleteData()
        {
            // This uses the same key, Dns.GetHostName(), that Program.DupLogin counts. Deleting
            // these rows is what lets the next start pass that check, and it removes every row for
            // this host.
            NpgsqlCommand cmd1 = new NpgsqlCommand("delete from curr_user where login_computer = :login_computer", FormMain.GlobalCon);
            cmd1.Parameters.Add(new NpgsqlParameter("login_computer", NpgsqlDbType.Text));
            cmd1.Parameters["login_computer"].Value = Dns.GetHostName();
            cmd1.ExecuteNonQuery();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel, so a modal dialog would
            // close even without this call.
            this.Close();
        }

        private void buttonRelease_Click(object sender, EventArgs e)
        {
            // A wrong ID or password shows no message. The form simply stays open.
            if (OkAdmin())
            {
                DeleteData();
                // Assigning DialogResult on a modal form closes it and returns OK to the
                // ShowDialog caller.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void FormReleaseCurrUser_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonRelease = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxUserId = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(248, 88);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 31);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonRelease
            // 
            this.buttonRelease.Location = new System.Drawing.Point(15, 88);
            this.buttonRelease.Margin = new System.Windows.Forms.Padding(4);
            this.buttonRelease.Name = "buttonRelease";
            this.buttonRelease.Size = new System.Drawing.Size(100, 31);
            this.buttonRelease.TabIndex = 2;
            this.buttonRelease.Text = "解除";
            this.buttonRelease.UseVisualStyleBackColor = true;
            this.buttonRelease.Click += new System.EventHandler(this.buttonRelease_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(46, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "管理者のユーザＩＤ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(46, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(152, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "管理者のパスワード";
            // 
            // textBoxUserId
            // 
            this.textBoxUserId.Location = new System.Drawing.Point(204, 18);
            this.textBoxUserId.Name = "textBoxUserId";
            this.textBoxUserId.Size = new System.Drawing.Size(100, 23);
            this.textBoxUserId.TabIndex = 0;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(204, 49);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(100, 23);
            this.textBoxPassword.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 153);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(328, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "解除後は再度 Zebra7 を起動してください。";
            // 
            // FormReleaseCurrUser
            // 
            this.AcceptButton = this.buttonRelease;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(361, 180);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUserId);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonRelease);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormReleaseCurrUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "利用者の解除";
            this.Load += new System.EventHandler(this.FormReleaseCurrUser_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonRelease;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxUserId;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label label1;
    }
}
