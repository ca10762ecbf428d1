/*
 * Lists the rows of curr_user joined with user_main in a details list view and lets the user
 * delete the selected row. On load, GetData fills the list with one item per row: the name as the
 * item text, the login computer and login time as sub-items, and user_id in Tag. The delete button
 * asks for OK/Cancel confirmation. DeleteData then removes the row whose user_id matches the
 * selected item's Tag, and GetData reloads the list. Both queries run on the shared
 * FormMain.GlobalCon connection.
 */
using System;
using System.Windows.Forms;

using Npgsql;
using NpgsqlTypes;


namespace Fenroza.com.Zebra7.Kanrisya
{
    public partial class FormCurrUser : Form
    {
        public FormCurrUser()
        {
            InitializeComponent();
        }

        private void GetData()
        {
            // The list is cleared first so that a reload replaces the items instead of appending
            // duplicates.
            listView1.Items.Clear();

            var command = new NpgsqlCommand("select user_id, login_computer, login_time, shimei from curr_user " +
                "join user_main using (user_id) ", FormMain.GlobalCon);
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var li = new ListViewItem(reader["shimei"].ToString());

                    li.SubItems.Add(reader["login_computer"].ToString());
                    li.SubItems.Add(reader["login_time"].ToString());
                    // The user_id is kept in Tag rather than shown, and DeleteData reads it back
                    // from there to build its delete.
                    li.Tag = reader["user_id"].ToString();

                    listView1.Items.Add(li);
                }

            }

            foreach (ColumnHeader c in listView1.Columns)
            {
                // A width of -2 asks the list view to autosize each column once the new rows are
                // in.
                c.Width = -2;
            }

        }

        private void DeleteData()
        {
            // Only the first selected item is deleted, and this indexing throws if nothing is
            // selected, so callers must check the selection first.
            var user_id = listView1.SelectedItems[0].Tag.ToString();

            var command = new NpgsqlCommand("delete from curr_user where user_id = :user_id", FormMain.GlobalCon);
            command.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));

            command.Parameters["user_id"].Value = user_id;


            command.ExecuteNonQuery();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormCurrUser_Load(object sender, EventArgs e)
        {
            GetData();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // This check guards DeleteData, which reads SelectedItems[0].
            if (listView1.SelectedItems.Count > 0)
            {
                var r = MessageBox.Show("選択された項目を削除します","削除",MessageBoxButtons.OKCancel);
                if (r == DialogResult.OK)
                {
                    DeleteData();
                    // Reloading after the delete removes the deleted row from the view.
                    GetData();
                }
            }
            else
            {
                MessageBox.Show("一覧より削除したい項目を選択してください。");
            }
        }
    }
}
