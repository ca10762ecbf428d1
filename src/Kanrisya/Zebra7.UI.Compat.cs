/*
 * Lists the rows of the curr_user table joined with user_main, showing name, computer and login
 * time, and lets the operator delete a selected entry after confirming. Loading the form fills the
 * list through GetData, and a confirmed delete runs DeleteData and then GetData again so the list
 * matches the database. Both queries run on FormMain.GlobalCon, which this form never opens or
 * closes.
 */
using System;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;
using System.Data;
using System.Data.Common;

namespace Fenroza.com.Zebra7.Kanrisya
{
    public class FormCurrUser : Form
    {
        private System.ComponentModel.IContainer components;
        private Button buttonClose;
        private Button buttonDelete;
        private Label label1;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        public FormCurrUser()
        {
            InitializeComponent();
        }
        private void GetData()
        {
            listView1.Items.Clear();

            // The inner join on user_id leaves out any curr_user row that has no matching
            // user_main row, so such rows never appear and cannot be deleted here.
            NpgsqlCommand sql = new("select user_id, login_computer, login_time, shimei from curr_user join user_main using (user_id) ", FormMain.GlobalCon);

            using (var rd = sql.ExecuteReader(CommandBehavior.Default))
            {
                while (rd.Read())
                {
                    ListViewItem item = new(rd["shimei"].ToString());
                    item.SubItems.Add(rd["login_computer"].ToString());
                    item.SubItems.Add(rd["login_time"].ToString());
                    // The Tag keeps user_id as a string, and DeleteData reads it back as the
                    // delete key.
                    item.Tag = rd["user_id"].ToString();

                    listView1.Items.Add(item);
                }
            }
            foreach (ColumnHeader rcol in listView1.Columns)
            {
                // カラムの幅を自動調整
                rcol.Width = -2;
            }

        }
        private void DeleteData()
        {
            // Only the first selected item is deleted. Callers must make sure at least one item is
            // selected, as buttonDelete_Click does, because indexing an empty selection throws.
            var userId = listView1.SelectedItems[0].Tag.ToString();

            // Removes every curr_user row with this user_id, so a user listed on several computers
            // disappears from all of them at once.
            NpgsqlCommand sql = new("delete from curr_user where user_id = :user_id", FormMain.GlobalCon);
            sql.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
            sql.Parameters["user_id"].Value = userId;

            sql.ExecuteNonQuery();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void FormCurrUser_Load(object sender, EventArgs e)
        {
            GetData();
        }
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                if (MessageBox.Show("選択された項目を削除します", "削除", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    DeleteData();
                    // The list is reloaded from the database rather than edited in place, so rows
                    // changed by others since loading also show up.
                    GetData();
                }
            }
            else
            {
                MessageBox.Show("一覧より削除したい項目を選択してください。");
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
            buttonClose = new Button();
            buttonDelete = new Button();
            label1 = new Label();
            listView1 = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            SuspendLayout();
            //
            // buttonClose
            //
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new System.Drawing.Point(418, 268);
            buttonClose.Margin = new Padding(4, 4, 4, 4);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(100, 31);
            buttonClose.TabIndex = 0;
            buttonClose.Text = "閉じる";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new EventHandler(buttonClose_Click);
            //
            // buttonDelete
            //
            buttonDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonDelete.Location = new System.Drawing.Point(15, 268);
            buttonDelete.Margin = new Padding(4, 4, 4, 4);
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Size = new System.Drawing.Size(100, 31);
            buttonDelete.TabIndex = 1;
            buttonDelete.Text = "削除";
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += new EventHandler(buttonDelete_Click);
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(280, 16);
            label1.TabIndex = 2;
            label1.Text = "現在、ログインしている利用者の一覧";
            //
            // listView1
            //
            listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView1.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3 });
            listView1.FullRowSelect = true;
            listView1.Location = new System.Drawing.Point(15, 28);
            listView1.Name = "listView1";
            listView1.Size = new System.Drawing.Size(504, 233);
            listView1.TabIndex = 3;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            //
            // columnHeader1
            //
            columnHeader1.Text = "氏名";
            columnHeader1.Width = 146;
            //
            // columnHeader2
            //
            columnHeader2.Text = "端末名";
            columnHeader2.Width = 170;
            //
            // columnHeader3
            //
            columnHeader3.Text = "ログイン日時";
            columnHeader3.Width = 127;
            //
            // FormCurrUser
            //
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = buttonClose;
            ClientSize = new System.Drawing.Size(531, 308);
            Controls.Add(listView1);
            Controls.Add(label1);
            Controls.Add(buttonDelete);
            Controls.Add(buttonClose);
            Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            Margin = new Padding(4, 4, 4, 4);
            Name = "FormCurrUser";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "現在の利用者";
            Load += new EventHandler(FormCurrUser_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
