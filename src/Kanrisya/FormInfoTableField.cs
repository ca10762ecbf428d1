/*
 * Shows the table-information and field-information masters from the database as two linked lists
 * in a split form, reading through the shared GlobalCon connection. GetTable fills the upper list
 * when the form loads and empties the lower one. Selecting a table row parses its table_no text
 * and calls GetField, which runs a parameterized query for that table's fields. Each edit button
 * opens a detail dialog keyed by the selected numbers, and reloads only the list it affects when
 * the dialog returns OK. In read-only mode both edit buttons are disabled.
 */
using Npgsql;
using System;
using System.Windows.Forms;
using static Fenroza.com.Zebra7.FormMain;

namespace Fenroza.com.Zebra7.Kanrisya;

public class FormInfoTableField : Form
{
    #region コントロール
    /// <summary>
    /// Stays null unless designer components are added, and Dispose only disposes it when it has
    /// been set.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Button button1;
    /// <summary>
    /// Lower list of fields for the selected table; its first column holds field_no as text, which
    /// button3_Click parses back into a number.
    /// </summary>
    private ListView LVField;
    private ColumnHeader columnHeader5;
    private ColumnHeader columnHeader6;
    private ColumnHeader columnHeader7;
    private ColumnHeader columnHeader8;
    private ColumnHeader columnHeader9;
    /// <summary>
    /// Upper list of tables; its first column holds table_no as text, which the selection handler
    /// and both edit handlers read with int.Parse.
    /// </summary>
    private ListView LVTable;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private ColumnHeader columnHeader3;
    private ColumnHeader columnHeader4;
    private Button button2;
    private Button button3;
    private SplitContainer splitContainer1;
    #endregion
    #region 初期化処理
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FormInfoTableField()
    {
        InitializeComponent();
    }
    #endregion
    #region コントロールイベント
    /// <summary>
    /// 閉じるボタンクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void button1_Click(object sender, EventArgs e) => this.Close();

    #endregion
    #region 独自のメソッド
    /// <summary>
    /// 表の一覧を表示する
    /// </summary>
    private void GetTable()
    {
        // まず一覧をクリアする（表の選択が外れるので、項目の一覧も）
        this.LVTable.Items.Clear();
        this.LVField.Items.Clear();
        // 表情報マスタから読込む
        using var rdr = new NpgsqlCommand("select * from info_table order by table_no", GlobalCon).ExecuteReader();

        // 一行ずつ
        while (rdr.Read())
        {
            // リストに番号を登録する
            var lvi = new ListViewItem(rdr["table_no"].ToString());

            // 以下、値を登録
            lvi.SubItems.Add(rdr["name_j"].ToString());
            lvi.SubItems.Add(rdr["name_e"].ToString());
            // The use column is a boolean, whose ToString gives "True" or "False"; any other text,
            // including a null shown as empty, is listed as ×.
            lvi.SubItems.Add(rdr["use"].ToString() == "True" ? "○" : "×");

            // 項目の一覧に追加する
            this.LVTable.Items.Add(lvi);
        }
        // 列の幅を自動調整
        foreach (ColumnHeader col in this.LVTable.Columns)
        {
            // A width of -2 sizes each column to fit the wider of its header and its longest
            // entry.
            col.Width = -2;  //自動調整
        }
    }
    /// <summary>
    /// 項目の一覧を表示する
    /// </summary>
    /// <param name="table_no"></param>
    private void GetField(int table_no)
    {
        // まず一覧をクリアする
        this.LVField.Items.Clear();

        // 項目情報マスタから読込む
        var cmd = new NpgsqlCommand("select * from info_field where table_no = :table_no order by field_no", GlobalCon);
        // The :table_no placeholder is bound by name to an Integer parameter, so the number
        // reaches the server as a value and is not pasted into the SQL text.
        cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
        cmd.Parameters["table_no"].Value = table_no;

        // 表を開く
        using var rdr = cmd.ExecuteReader();

        // 一行ずつ
        while (rdr.Read())
        {
            // リストに項目番号を登録する
            var lvi = new ListViewItem(rdr["field_no"].ToString());

            // 以下、値を登録
            lvi.SubItems.Add(rdr["name_j"].ToString());
            // data_type and ime_on are listed as their raw text, unlike the table list's use
            // column, which is turned into a ○ or × mark.
            lvi.SubItems.Add(rdr["name_e"].ToString());
            lvi.SubItems.Add(rdr["data_type"].ToString());
            lvi.SubItems.Add(rdr["ime_on"].ToString());

            // 項目の一覧に追加する
            this.LVField.Items.Add(lvi);
        }
        // 列の幅を自動調整
        foreach (ColumnHeader col in this.LVField.Columns)
        {
            col.Width = -2;  //自動調整
        }
    }
    #endregion

    /// <summary>
    /// The table list is filled on load, and the field list stays empty until a table is selected.
    /// </summary>
    private void FormInfoTableField_Load(object sender, EventArgs e)
    {
        // 表の一覧を出力
        GetTable();

        // リードオンリーの場合設定、更新が行えない
        if (Program.IsReadOnlyMode)
        {
            // In read-only mode both editor buttons are disabled, so neither editor can be opened
            // from here.
            this.button2.Enabled = false;
            this.button3.Enabled = false;
        }
    }

    // 表を選択したら、項目を出力
    private void LVTable_SelectedIndexChanged(object sender, EventArgs e)
    {
            // SelectedIndexChanged also fires when the selection is removed, so an empty selection
            // is handled here rather than read at index 0.
            if(this.LVTable.SelectedItems.Count > 0)
        {
            // The first column holds table_no as text, so it parses back to the key used by
            // GetField.
            var tblNo = int.Parse(this.LVTable.SelectedItems[0].SubItems[0].Text);
            // Each call clears LVField first, so choosing another table replaces the field list
            // instead of adding to it.
            GetField(tblNo);
        }
        else
        {
            // 表の選択が外れたら、項目の一覧も空にする
            this.LVField.Items.Clear();
        }
    }

    // 表情報の設定ウインドウを開く(表を選択している場合)
    private void button2_Click(object sender, EventArgs e)
    {
        // Without a selected table the dialog is never built, and only a message is shown.
        if (this.LVTable.SelectedItems.Count > 0)
        {
            using var frm = new FormInfoTableDetail();
            // The selected table number is handed to the dialog before ShowDialog, and the using
            // declaration disposes the dialog once this handler ends.
            frm.Table_no= int.Parse(LVTable.SelectedItems[0].SubItems[0].Text);
            var result = frm.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The table list is reloaded only on OK, so a cancelled edit leaves the list and
                // its selection alone.
                GetTable();
            }
        }
        else
        {
            MessageBox.Show("表一覧から選択してください");
        }
    }
    // 項目情報の設定ウインドウを開く(項目を選択している場合)
    private void button3_Click(object sender, EventArgs e)
    {
        if (this.LVField.SelectedItems.Count > 0)
        {
            using var frm = new FormInfoFieldDetail();
            // The table key is read from the current table selection; the field list was filled
            // from that selection, so the two keys match.
            frm.Table_no = int.Parse(LVTable.SelectedItems[0].SubItems[0].Text);
            // The field number comes from the field list's own selection, which is the row the
            // user picked in the lower list.
            frm.Field_no = int.Parse(LVField.SelectedItems[0].SubItems[0].Text);
            var result = frm.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Only the field list is reloaded, because the field editor changes field rows and
                // the table list stays as it was.
                GetField(int.Parse(LVTable.SelectedItems[0].SubItems[0].Text));
            }
        }
        else
        {
            MessageBox.Show("項目一覧から選択してください");
        }
    }

    #region デザイナ
    /// <summary>
    /// Standard designer disposal: owned components are released only on an explicit Dispose, and
    /// the base Form always releases its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Puts the table list and its edit button in the upper split panel and the field list and its
    /// edit button in the lower one, with the close button anchored bottom-right. It also wires
    /// Load, so GetTable runs when the form is first shown.
    /// </summary>
    private void InitializeComponent()
    {
        this.button1 = new Button();
        this.LVField = new ListView();
        this.columnHeader5 = new ColumnHeader();
        this.columnHeader6 = new ColumnHeader();
        this.columnHeader7 = new ColumnHeader();
        this.columnHeader8 = new ColumnHeader();
        this.columnHeader9 = new ColumnHeader();
        this.LVTable = new ListView();
        this.columnHeader1 = new ColumnHeader();
        this.columnHeader2 = new ColumnHeader();
        this.columnHeader3 = new ColumnHeader();
        this.columnHeader4 = new ColumnHeader();
        this.button2 = new Button();
        this.button3 = new Button();
        this.splitContainer1 = new SplitContainer();
        ((System.ComponentModel.ISupportInitialize)this.splitContainer1).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.button1.Location = new System.Drawing.Point(671, 519);
        this.button1.Margin = new Padding(4);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(100, 31);
        this.button1.TabIndex = 6;
        this.button1.Text = "閉じる";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new EventHandler(this.button1_Click);
        // 
        // LVField
        // 
        this.LVField.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.LVField.Columns.AddRange(new ColumnHeader[] { this.columnHeader5, this.columnHeader6, this.columnHeader7, this.columnHeader8, this.columnHeader9 });
        this.LVField.FullRowSelect = true;
        this.LVField.Location = new System.Drawing.Point(0, 0);
        this.LVField.Name = "LVField";
        this.LVField.Size = new System.Drawing.Size(653, 264);
        this.LVField.TabIndex = 7;
        this.LVField.UseCompatibleStateImageBehavior = false;
        this.LVField.View = View.Details;
        // 
        // columnHeader5
        // 
        this.columnHeader5.Text = "項目番号";
        this.columnHeader5.Width = 95;
        // 
        // columnHeader6
        // 
        this.columnHeader6.Text = "日本語名称";
        this.columnHeader6.Width = 101;
        // 
        // columnHeader7
        // 
        this.columnHeader7.Text = "英語名称";
        this.columnHeader7.Width = 84;
        // 
        // columnHeader8
        // 
        this.columnHeader8.Text = "データ型";
        this.columnHeader8.Width = 86;
        // 
        // columnHeader9
        // 
        this.columnHeader9.Text = "ＩＭＥモード";
        this.columnHeader9.Width = 109;
        // 
        // LVTable
        // 
        this.LVTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.LVTable.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4 });
        this.LVTable.FullRowSelect = true;
        this.LVTable.Location = new System.Drawing.Point(0, 0);
        this.LVTable.Name = "LVTable";
        this.LVTable.Size = new System.Drawing.Size(653, 228);
        this.LVTable.TabIndex = 8;
        this.LVTable.UseCompatibleStateImageBehavior = false;
        this.LVTable.View = View.Details;
        this.LVTable.SelectedIndexChanged += new EventHandler(this.LVTable_SelectedIndexChanged);
        // 
        // columnHeader1
        // 
        this.columnHeader1.Text = "表番号";
        // 
        // columnHeader2
        // 
        this.columnHeader2.Text = "日本語名称";
        this.columnHeader2.Width = 120;
        // 
        // columnHeader3
        // 
        this.columnHeader3.Text = "英語名称";
        this.columnHeader3.Width = 99;
        // 
        // columnHeader4
        // 
        this.columnHeader4.Text = "使用する";
        this.columnHeader4.Width = 88;
        // 
        // button2
        // 
        this.button2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.button2.Location = new System.Drawing.Point(669, 0);
        this.button2.Name = "button2";
        this.button2.Size = new System.Drawing.Size(75, 31);
        this.button2.TabIndex = 9;
        this.button2.Text = "編集";
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Click += new EventHandler(this.button2_Click);
        // 
        // button3
        // 
        this.button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.button3.Location = new System.Drawing.Point(669, 0);
        this.button3.Name = "button3";
        this.button3.Size = new System.Drawing.Size(75, 31);
        this.button3.TabIndex = 9;
        this.button3.Text = "編集";
        this.button3.UseVisualStyleBackColor = true;
        this.button3.Click += new EventHandler(this.button3_Click);
        // 
        // splitContainer1
        // 
        this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.splitContainer1.Location = new System.Drawing.Point(12, 12);
        this.splitContainer1.Name = "splitContainer1";
        this.splitContainer1.Orientation = Orientation.Horizontal;
        this.splitContainer1.Panel1.Controls.Add(this.button2);
        this.splitContainer1.Panel1.Controls.Add(this.LVTable);
        this.splitContainer1.Panel2.Controls.Add(this.button3);
        this.splitContainer1.Panel2.Controls.Add(this.LVField);
        this.splitContainer1.Size = new System.Drawing.Size(744, 501);
        this.splitContainer1.SplitterDistance = 232;
        this.splitContainer1.TabIndex = 10;
        // 
        // FormInfoTableField
        // 
        this.AutoScaleMode = AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(784, 563);
        this.Controls.Add(this.splitContainer1);
        this.Controls.Add(this.button1);
        this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.Margin = new Padding(4);
        this.Name = "FormInfoTableField";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "表・項目情報";
        this.Load += new EventHandler(this.FormInfoTableField_Load);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.splitContainer1).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
}
