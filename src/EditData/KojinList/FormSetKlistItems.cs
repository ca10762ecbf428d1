/*
 * Lets the user choose and order the fields shown for them, then saves that choice to the
 * klist_items table. On load, the left list is filled with every usable table and field pair from
 * info_table and info_field. The right list is bound to the user's saved klist_items rows, read in
 * pos order. The add, remove, up and down buttons change only the in-memory DataTable behind the
 * right list. OK forces 個人番号, 姓 and 名 to the top, deletes the user's old rows and inserts the
 * current rows with pos numbered from 1; Cancel writes nothing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Npgsql;

using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7.EditData.KojinList
{
    /// <summary>
    /// Modal dialog whose only shared state is klistItemsDS, which the load, edit buttons and OK
    /// handler all read and change.
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class FormSetKlistItems : Form
    {
        public FormSetKlistItems() {
            InitializeComponent();
        }

        /// <summary>
        /// Table 0 holds one row per displayed item, plus a tfname column joined in for display; it
        /// backs listBoxRight.
        /// </summary>
        private DataSet klistItemsDS;
        /// <summary>
        /// Built in GetKlistItems with the user's select command.
        /// </summary>
        private NpgsqlDataAdapter klistItemsDA;

        private IContainer components;
        private Button buttonCancel;
        private Button buttonOk;
        private ListBox listBoxLeft;
        private Label label1;
        private ListBox listBoxRight;
        private Label label2;
        private Button buttonAdd;
        private Button buttonRemove;
        private Button buttonUp;
        private Button buttonDown;
        private Label label3;

        /// <summary>
        /// The left list is filled before the right one, and both lists must be bound before any
        /// button handler runs.
        /// </summary>
        private void FormSetKlistItems_Load(object sender, EventArgs e) {
            GetTableField();

            GetKlistItems();
        }

        /// <summary>
        /// Loads the current user's items into klistItemsDS and binds them to the right list, so
        /// the right list shows the saved order on open.
        /// </summary>
        private void GetKlistItems() { 
            // klist_itemsテーブル
            klistItemsDS = new DataSet();
            // The inner joins drop any klist_items row whose table or field has no info_table or
            // info_field entry, so such rows never reach the list.
            string sql = "select " +
                "   klist_items.*, " +
                "   info_table.name_j || '．' || info_field.name_j as tfname " +
                "from " +
                "   klist_items " +
                "   join info_table on (klist_items.table_no = info_table.table_no) " +
                "   join info_field on (klist_items.table_no = info_field.table_no and klist_items.field_no = info_field.field_no) " +
                "where " +
                "   klist_items.user_id = :user_id " +
                "order by " +
                "   klist_items.pos";
            klistItemsDA = new NpgsqlDataAdapter(sql, FormMain.GlobalCon);

            klistItemsDA.SelectCommand.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlTypes.NpgsqlDbType.Text));
            // The value is bound as a parameter, not pasted into the SQL text.
            klistItemsDA.SelectCommand.Parameters["user_id"].Value = Program.User_id;
            klistItemsDA.Fill(klistItemsDS);

            sql = "insert into klist_items (user_id, pos, table_no, field_no) values (:user_id, :pos, :table_no, :field_no)";
            NpgsqlCommand nc = new NpgsqlCommand(sql, FormMain.GlobalCon);
            klistItemsDA.InsertCommand = nc;
            klistItemsDA.InsertCommand.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlTypes.NpgsqlDbType.Text));
            klistItemsDA.InsertCommand.Parameters.Add(new NpgsqlParameter("pos", NpgsqlTypes.NpgsqlDbType.Integer));
            klistItemsDA.InsertCommand.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
            klistItemsDA.InsertCommand.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
            klistItemsDA.InsertCommand.Parameters["user_id"].Direction = ParameterDirection.Input;
            klistItemsDA.InsertCommand.Parameters["pos"].Direction = ParameterDirection.Input;
            klistItemsDA.InsertCommand.Parameters["table_no"].Direction = ParameterDirection.Input;
            klistItemsDA.InsertCommand.Parameters["field_no"].Direction = ParameterDirection.Input;

            // Binding to the DataTable means later row adds, removes and inserts show up in
            // listBoxRight without rebinding.
            listBoxRight.DataSource =  klistItemsDS.Tables[0];
            listBoxRight.DisplayMember = "tfname";
        }

        /// <summary>
        /// テーブルデータに３ブロック（個人番号、姓、名）を挿入する
        /// </summary>
        private void InsertNoSeiMei() { 
            DataRow dRow;

            // 初期状態の klist_items テーブルの３項目をクリアする
            for (int i = klistItemsDS.Tables[0].Rows.Count - 1; i > -1; i--) {
                // Runs from the last row to the first so that removing a row does not shift the
                // indices still to be visited. Every copy is matched, so duplicates added from the
                // left list are cleared too.
                if (Convert.ToInt32(klistItemsDS.Tables[0].Rows[i]["table_no"]) == 1) {
                    if (Convert.ToInt32(klistItemsDS.Tables[0].Rows[i]["field_no"]) == 1 ||
                        Convert.ToInt32(klistItemsDS.Tables[0].Rows[i]["field_no"]) == 2 ||
                        Convert.ToInt32(klistItemsDS.Tables[0].Rows[i]["field_no"]) == 3) {
                        // A row added in this session is removed at once. A row loaded from the
                        // database is only marked Deleted until the AcceptChanges below.
                        klistItemsDS.Tables[0].Rows[i].Delete();
                    }
                }
            }

            // "個人番号" を挿入する
            dRow = klistItemsDS.Tables[0].NewRow();
            dRow["table_no"] = 1;
            dRow["field_no"] = 1;
            dRow["tfname"] = ClassKojinData.GetTableNameJ(1) + "．" + ClassKojinData.GetFieldNameJ2(1, 1);
            // Positions 0, 1 and 2 put the three fixed fields first, ahead of whatever the user
            // arranged. user_id and pos are left unset because buttonOk_Click supplies both.
            klistItemsDS.Tables[0].Rows.InsertAt(dRow, 0);

            // "姓" を挿入する
            dRow = klistItemsDS.Tables[0].NewRow();
            dRow["table_no"] = 1;
            dRow["field_no"] = 2;
            dRow["tfname"] = ClassKojinData.GetTableNameJ(1) + "．" + ClassKojinData.GetFieldNameJ2(1, 2);
            klistItemsDS.Tables[0].Rows.InsertAt(dRow, 1);

            // "名" を挿入する
            dRow = klistItemsDS.Tables[0].NewRow();
            dRow["table_no"] = 1;
            dRow["field_no"] = 3;
            dRow["tfname"] = ClassKojinData.GetTableNameJ(1) + "．" + ClassKojinData.GetFieldNameJ2(1, 3);
            klistItemsDS.Tables[0].Rows.InsertAt(dRow, 2);

            // Drops the rows marked Deleted; without this, the foreach in buttonOk_Click would
            // reach rows whose values cannot be read.
            klistItemsDS.Tables[0].AcceptChanges();
        }

        // ListBoxLeft を「table_no、filed_no、テーブル表示名-フィールド表示名」で初期化する
        private void GetTableField() {
            // Only tables with use = true and a non-empty name are listed, and only fields with a
            // non-empty name. Field 1 is excluded for every table except table 1.
            DataTable dtTbl = new DataTable();
            string sql = "select " +
                "   info_table.name_j || '．' || info_field.name_j as tfname, " +
                "   info_table.*, " +
                "   info_field.* " +
                "from " +
                "   info_table " +
                "   join info_field on (" +
                "     info_table.table_no = info_field.table_no " +
                "     and info_field.name_j <> '' " +
                "     and (info_field.table_no = 1 or (info_field.table_no > 1 and info_field.field_no > 1))" +
                "   ) " +
                "where " +
                "   info_table.use = true " +
                "   and info_table.name_j <> '' " +
                "order by " +
                "   info_table.table_no, " +
                "   info_field.field_no";
            NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, FormMain.GlobalCon);
            da.Fill(dtTbl);
            // Each item is a DataRowView whose table_no, field_no and tfname columns
            // buttonAdd_Click copies.
            listBoxLeft.DataSource = dtTbl;
            listBoxLeft.DisplayMember = "tfname";
        }

        private void buttonAdd_Click(object sender, EventArgs e) {
            // With the list's default single selection, the count is 0 or 1, so this rejects the
            // case where nothing is selected. The same pair can be added more than once.
            if (listBoxLeft.SelectedItems.Count != 1) {
                MessageBox.Show("「表・項目名一覧」から選択して下さい");
                return;
            }

            DataRow dr = klistItemsDS.Tables[0].NewRow();
            dr["user_id"] = Program.User_id;
            // Only a provisional value, because buttonOk_Click renumbers every row. For example,
            // with 3 items shown, the new row gets pos 4.
            dr["pos"] = listBoxRight.Items.Count + 1;
            dr["table_no"] = (listBoxLeft.SelectedItem as DataRowView)["table_no"];
            dr["field_no"] = (listBoxLeft.SelectedItem as DataRowView)["field_no"];
            dr["tfname"] = (listBoxLeft.SelectedItem as DataRowView)["tfname"];
            klistItemsDS.Tables[0].Rows.Add(dr);

            this.Refresh();
            // Repaints the form so the new row shows before control returns.
            Application.DoEvents();
        }

        /// <summary>
        /// DialogResult is set only after all the writes, so if a database call throws, the dialog
        /// stays open.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e) {
            //データベースに「表示項目」を反映する

            InsertNoSeiMei();

            // 旧データ削除
            NpgsqlCommand nCmd = new NpgsqlCommand("delete from klist_items where user_id = :user_id", FormMain.GlobalCon);
            nCmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlTypes.NpgsqlDbType.Text));
            nCmd.Parameters["user_id"].Value = Program.User_id;
            // Removes every saved row for the user, so the inserts below replace the list rather
            // than add to it.
            nCmd.ExecuteNonQuery();

            // 新データ登録
            NpgsqlCommand nc = new NpgsqlCommand("insert into klist_items (user_id, pos, table_no, field_no) values (:user_id, :pos, :table_no, :field_no)", FormMain.GlobalCon);
            nc.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlTypes.NpgsqlDbType.Text));
            nc.Parameters.Add(new NpgsqlParameter("pos", NpgsqlTypes.NpgsqlDbType.Integer));
            nc.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
            nc.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
            // Positions come from row order, not from each row's pos column. Rows [番号, 姓, 名, X]
            // are written with pos 1 to 4.
            int i = 1;
            foreach (DataRow dr in klistItemsDS.Tables[0].Rows) {
                nc.Parameters["user_id"].Value = Program.User_id;
                nc.Parameters["pos"].Value = i++;
                nc.Parameters["table_no"].Value = Convert.ToInt32(dr["table_no"]);
                nc.Parameters["field_no"].Value = Convert.ToInt32(dr["field_no"]);
                nc.ExecuteNonQuery();
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Rows.Remove takes the row out of the table entirely, so no Deleted row is left for the
        /// save loop.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e) {
            if (listBoxRight.SelectedItems.Count != 1) {
                MessageBox.Show("「表示項目」から削除したい項目をひとつ指定してください");
                return;
            }

            DataRowView drv = listBoxRight.SelectedItem as DataRowView;
            if (drv == null) { return; }

            klistItemsDS.Tables[0].Rows.Remove(drv.Row);
        }

        private void buttonUp_Click(object sender, EventArgs e) {
            if (listBoxRight.SelectedItems.Count != 1) {
                MessageBox.Show("「表示項目」から入れ替えたい項目をひとつ指定してください");
                return;
            }
            MoveItem(listBoxRight, -1);
        }

        /// <summary>
        /// Moves the selected row one step by copying its values into a new row, removing the old
        /// one and inserting the copy at the target index. Example: with [A, B, C] and B selected,
        /// direction -1 gives newIndex 0, and the table becomes [B, A, C]. A move past either end
        /// does nothing.
        /// </summary>
        private void MoveItem(ListBox listbox, int direction) {
            // Checking selected item
            if (listbox.SelectedItem == null || listbox.SelectedIndex < 0) { return; } // No selected item - nothing to do

            // Calculate new index using move direction
            int newIndex = listbox.SelectedIndex + direction;

            // Checking bounds of the range
            if (newIndex < 0 || newIndex >= listbox.Items.Count) { return; } // Index out of range - nothing to do 

            DataRowView drv_wk = listbox.SelectedItem as DataRowView;
            DataRow dr = klistItemsDS.Tables[0].NewRow();

            // The copy is taken before Remove, because a removed row detaches from the table.
            dr.ItemArray = drv_wk.Row.ItemArray;
            klistItemsDS.Tables[0].Rows.Remove(drv_wk.Row);
            klistItemsDS.Tables[0].Rows.InsertAt(dr, newIndex);

            // Selects the moved item again so that repeated presses keep moving it.
            listbox.SetSelected(newIndex, true);
        }

        private void buttonDown_Click(object sender, EventArgs e) {
            if (listBoxRight.SelectedItems.Count != 1) {
                MessageBox.Show("「表示項目」から入れ替えたい項目をひとつ指定してください");
                return;
            } 
            MoveItem(listBoxRight, 1);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The cancel button returns DialogResult.Cancel, and Escape and Enter map to cancel and
        /// OK. OK has no preset result because its handler sets one after saving.
        /// </summary>
        private void InitializeComponent() {
            buttonCancel = new Button();
            buttonOk = new Button();
            listBoxLeft = new ListBox();
            label1 = new Label();
            listBoxRight = new ListBox();
            label2 = new Label();
            buttonAdd = new Button();
            buttonRemove = new Button();
            buttonUp = new Button();
            buttonDown = new Button();
            label3 = new Label();
            SuspendLayout();
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(502, 399);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(110, 31);
            buttonCancel.TabIndex = 0;
            buttonCancel.Text = "キャンセル";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.Location = new Point(421, 399);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 31);
            buttonOk.TabIndex = 1;
            buttonOk.Text = "ＯＫ";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += new EventHandler(buttonOk_Click);
            // 
            // listBoxLeft
            // 
            listBoxLeft.FormattingEnabled = true;
            listBoxLeft.ItemHeight = 16;
            listBoxLeft.Location = new Point(16, 41);
            listBoxLeft.Name = "listBoxLeft";
            listBoxLeft.Size = new Size(255, 340);
            listBoxLeft.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(13, 13);
            label1.Name = "label1";
            label1.Size = new Size(120, 16);
            label1.TabIndex = 3;
            label1.Text = "表・項目名一覧";
            // 
            // listBoxRight
            // 
            listBoxRight.FormattingEnabled = true;
            listBoxRight.ItemHeight = 16;
            listBoxRight.Location = new Point(314, 41);
            listBoxRight.Name = "listBoxRight";
            listBoxRight.Size = new Size(255, 340);
            listBoxRight.TabIndex = 4;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(311, 13);
            label2.Name = "label2";
            label2.Size = new Size(72, 16);
            label2.TabIndex = 5;
            label2.Text = "表示項目";
            // 
            // buttonAdd
            // 
            buttonAdd.Location = new Point(277, 144);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new Size(31, 31);
            buttonAdd.TabIndex = 6;
            buttonAdd.Text = "→";
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += new EventHandler(buttonAdd_Click);
            // 
            // buttonRemove
            // 
            buttonRemove.Location = new Point(277, 204);
            buttonRemove.Name = "buttonRemove";
            buttonRemove.Size = new Size(31, 31);
            buttonRemove.TabIndex = 7;
            buttonRemove.Text = "←";
            buttonRemove.UseVisualStyleBackColor = true;
            buttonRemove.Click += new EventHandler(buttonRemove_Click);
            // 
            // buttonUp
            // 
            buttonUp.Location = new Point(577, 144);
            buttonUp.Name = "buttonUp";
            buttonUp.Size = new Size(31, 31);
            buttonUp.TabIndex = 8;
            buttonUp.Text = "↑";
            buttonUp.UseVisualStyleBackColor = true;
            buttonUp.Click += new EventHandler(buttonUp_Click);
            // 
            // buttonDown
            // 
            buttonDown.Location = new Point(577, 204);
            buttonDown.Name = "buttonDown";
            buttonDown.Size = new Size(31, 31);
            buttonDown.TabIndex = 9;
            buttonDown.Text = "↓";
            buttonDown.UseVisualStyleBackColor = true;
            buttonDown.Click += new EventHandler(buttonDown_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("ＭＳ ゴシック", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label3.Location = new Point(15, 410);
            label3.Name = "label3";
            label3.Size = new Size(377, 11);
            label3.TabIndex = 10;
            label3.Text = "「表示項目」の先頭には強制的に個人番号、姓、名が追加されます。";
            // 
            // FormSetKlistItems
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = buttonCancel;
            ClientSize = new Size(624, 442);
            Controls.Add(label3);
            Controls.Add(buttonDown);
            Controls.Add(buttonUp);
            Controls.Add(buttonRemove);
            Controls.Add(buttonAdd);
            Controls.Add(label2);
            Controls.Add(listBoxRight);
            Controls.Add(label1);
            Controls.Add(listBoxLeft);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, 128);
            Margin = new Padding(4);
            Name = "FormSetKlistItems";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "表示項目の編集";
            Load += new EventHandler(FormSetKlistItems_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
