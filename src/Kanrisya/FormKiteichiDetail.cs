/*
 * Edits one row of meisyou_master, keyed by table number, field number and item number, in one of
 * three modes: change, add or delete. The caller sets Mode, Table_no, Field_no and Item_no through
 * write-only properties before showing the form, because Load reads them at once. Load fills the
 * read-only key boxes, relabels the OK button for the mode, and either reads the current name or
 * computes the next item number. OK refuses an empty name, then UpdateData runs the matching
 * insert, update or delete on the shared GlobalCon connection before closing the dialog.
 */
using System;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;
using Fenroza.com.Zebra7.Utils;
using static Fenroza.com.Zebra7.FormMain;

namespace Fenroza.com.Zebra7.Kanrisya;

public class FormKiteichiDetail : Form
{
    #region　メンバー変数
    /// <summary>
    /// Key of the row being edited; in add mode FItem_no is replaced by a freshly computed number,
    /// so a value set by the caller is not used there.
    /// </summary>
    private int FTable_no;
    private int FField_no;
    private int FItem_no;
    /// <summary>
    /// Compared with "change", "add" and "delete"; any other value leaves the OK button with its
    /// designer text and loads no name.
    /// </summary>
    private string FMode="";
    #endregion
    #region コントロール
    private System.ComponentModel.IContainer components = null;
    private Button buttonCancel;
    private Button buttonOk;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private TextBox textBoxTableName;
    private TextBox textBoxFieldName;
    private TextBox textBoxItemNo;
    private TextBox textBoxItemName;
    #endregion
    #region プロパティ
    /// <summary>
    /// モード
    /// change：規定値名称変更
    /// add：規定名称追加
    /// delete：規定名称削除
    /// </summary>
    public string Mode
    {
        // Write-only: nothing reads these back, so they must be set before the form loads.
        set { this.FMode = value; }
    }
    /// <summary>
    /// 表番号
    /// </summary>
    public int Table_no
    {
        set { this.FTable_no = value; }
    }
    /// <summary>
    /// 項目番号
    /// </summary>
    public int Field_no
    {
        set { this.FField_no = value; }
    }
    /// <summary>
    /// 規定値番号
    /// </summary>
    public int Item_no
    {
        set { this.FItem_no = value; }
    }

    #endregion
    #region 初期化処理
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FormKiteichiDetail()
    {
        InitializeComponent();
    }
    #endregion
    #region 独自のメソッド
    // ウインドウクリア
    private void ClearWindow()
    {
        this.textBoxFieldName.Text= "";
        this.textBoxItemName.Text = "";
        this.textBoxTableName.Text = "";
        this.textBoxItemNo.Text = "";
    }
    /// <summary>
    /// 表と項目の値を設定
    /// </summary>
    private void SetTableField()
    {
        this.textBoxTableName.Text = ClassKojinData.GetTableNameJ(FTable_no);
        this.textBoxFieldName.Text = ClassKojinData.GetFieldNameJ2(FTable_no, FField_no);
        this.textBoxItemNo.Text = FItem_no.ToString();
    }
    /// <summary>
    /// 規定値名称をマスタから取得
    /// </summary>
    private void GetData()
    {
        // SQL 作成
        var cmd = new NpgsqlCommand("select item_name from meisyou_master where table_no = :table_no and field_no = :field_no and item_no = :item_no", GlobalCon);
        // 項目追加
        cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
        cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
        cmd.Parameters.Add(new NpgsqlParameter("item_no", NpgsqlDbType.Integer));
        // 値の設定
        cmd.Parameters["table_no"].Value = this.FTable_no;
        cmd.Parameters["field_no"].Value = this.FField_no;
        // When no row matches, the scalar read below returns null, which Convert.ToString turns
        // into an empty name, so OK then refuses to save until a name is typed.
        cmd.Parameters["item_no"].Value = this.FItem_no;
        // 実行&表示
        this.textBoxItemName.Text = Convert.ToString(cmd.ExecuteScalar());
    }
    /// <summary>
    /// 次の規定値番号を取得する
    /// </summary>
    /// <returns></returns>
    private int GetNextItemNo()
    {
        // SQL 作成
        var cmd = new NpgsqlCommand("select max(item_no) from meisyou_master where table_no = :table_no and field_no = :field_no", GlobalCon);
        // 項目追加
        cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
        cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
        // 値の設定
        cmd.Parameters["table_no"].Value = this.FTable_no;
        cmd.Parameters["field_no"].Value = this.FField_no;

        // 規定値が未登録の場合は 1 から
        var max = cmd.ExecuteScalar();
        // max over no rows gives one NULL, read here as DBNull, so an empty field starts at 1;
        // with items 1, 2 and 5 the result is 6, and gaps are never reused.
        return (max == null || max is DBNull) ? 1 : Convert.ToInt32(max)+1;

    }

    #endregion

    private void FormKiteichiDetail_Load(object sender, EventArgs e)
    {
        // ウインドウクリア
        ClearWindow();
        // 表名と項目名を表示
        SetTableField();
        // 規定値名称を修正する場合
        if (this.FMode == "change")
        {
            this.buttonOk.Text = "修正";
            // 規定値名称をマスタから取得
            GetData();
        } else if (this.FMode == "add")
        {
            // In add mode the number shown here is taken again by the insert, in case another
            // entry was saved for the same field in between.
            FItem_no = GetNextItemNo();
            this.textBoxItemNo.Text = FItem_no.ToString();
            this.buttonOk.Text = "追加";
        }
        else if (this.FMode == "delete")
        {
            this.buttonOk.Text = "削除";
            // The delete statement matches on the key alone; the name is shown only for
            // confirmation, so it is locked.
            this.textBoxItemName.ReadOnly = true;
            GetData();
        } 
    }

    private void UpdateData()
    {
        NpgsqlCommand cmd=null;

        if (this.FMode == "add")
        {
            FItem_no = GetNextItemNo();
            cmd = new NpgsqlCommand("insert into meisyou_master (table_no, field_no, item_no, item_name) values (:table_no, :field_no, :item_no, :item_name)", GlobalCon);
            // Only add and change carry item_name; the three key parameters shared by every mode
            // are appended after the branches.
            cmd.Parameters.Add(new NpgsqlParameter("item_name", NpgsqlDbType.Text));
            cmd.Parameters["item_name"].Value = ClassUtils.Sanitize(this.textBoxItemName.Text);
        }
        else if (this.FMode == "change")
        {
            cmd = new NpgsqlCommand("update meisyou_master set item_name = :item_name where table_no = :table_no and field_no = :field_no and item_no = :item_no ", GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("item_name", NpgsqlDbType.Text));
            cmd.Parameters["item_name"].Value = ClassUtils.Sanitize(this.textBoxItemName.Text);
        }
        else if (this.FMode == "delete")
        {
            cmd = new NpgsqlCommand("delete from meisyou_master where table_no = :table_no and field_no = :field_no and item_no = :item_no ", GlobalCon);
        }

        // 規定値マスタ修正
        // 項目追加
        cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
        cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
        cmd.Parameters.Add(new NpgsqlParameter("item_no", NpgsqlDbType.Integer));
        // 値の設定
        cmd.Parameters["table_no"].Value = this.FTable_no;
        cmd.Parameters["field_no"].Value = this.FField_no;
        cmd.Parameters["item_no"].Value = this.FItem_no;
        // The affected row count is not checked, so an update or delete that matches no row
        // finishes without error.
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Setting DialogResult after the write closes the modal dialog; if UpdateData throws, the form
    /// stays open with no result set.
    /// </summary>
    private void buttonOk_Click(object sender, EventArgs e)
    {
        // 名称が空欄の場合
        if (this.textBoxItemName.Text == "")
        {
            // Only the exact empty string is refused; returning here keeps the dialog open for
            // correction.
            MessageBox.Show("名称を空欄にはできません");
            return;
        }
        // マスタ書込み
        UpdateData();
        // ウインドウを閉じる
        this.DialogResult = DialogResult.OK;
    }

    #region デザイナ
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// AcceptButton lets Enter press OK, and CancelButton lets Escape press Cancel, whose
    /// DialogResult closes the form without writing anything.
    /// </summary>
    private void InitializeComponent()
    {
        this.buttonCancel = new Button();
        this.buttonOk = new Button();
        this.label1 = new Label();
        this.label2 = new Label();
        this.label3 = new Label();
        this.label4 = new Label();
        this.textBoxTableName = new TextBox();
        this.textBoxFieldName = new TextBox();
        this.textBoxItemNo = new TextBox();
        this.textBoxItemName = new TextBox();
        this.SuspendLayout();
        // 
        // buttonCancel
        // 
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(509, 147);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(102, 31);
        this.buttonCancel.TabIndex = 0;
        this.buttonCancel.Text = "キャンセル";
        this.buttonCancel.UseVisualStyleBackColor = true;
        // 
        // buttonOk
        // 
        this.buttonOk.Location = new System.Drawing.Point(428, 147);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new System.Drawing.Size(75, 31);
        this.buttonOk.TabIndex = 1;
        this.buttonOk.Text = "ＯＫ";
        this.buttonOk.UseVisualStyleBackColor = true;
        this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(33, 28);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(40, 16);
        this.label1.TabIndex = 2;
        this.label1.Text = "表名";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(325, 28);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(56, 16);
        this.label2.TabIndex = 2;
        this.label2.Text = "項目名";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(118, 86);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(32, 16);
        this.label3.TabIndex = 2;
        this.label3.Text = "No.";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(62, 119);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(88, 16);
        this.label4.TabIndex = 2;
        this.label4.Text = "規定値名称";
        // 
        // textBoxTableName
        // 
        this.textBoxTableName.Location = new System.Drawing.Point(79, 25);
        this.textBoxTableName.Name = "textBoxTableName";
        this.textBoxTableName.ReadOnly = true;
        this.textBoxTableName.Size = new System.Drawing.Size(200, 23);
        this.textBoxTableName.TabIndex = 3;
        // 
        // textBoxFieldName
        // 
        this.textBoxFieldName.Location = new System.Drawing.Point(387, 25);
        this.textBoxFieldName.Name = "textBoxFieldName";
        this.textBoxFieldName.ReadOnly = true;
        this.textBoxFieldName.Size = new System.Drawing.Size(200, 23);
        this.textBoxFieldName.TabIndex = 3;
        // 
        // textBoxItemNo
        // 
        this.textBoxItemNo.Location = new System.Drawing.Point(156, 83);
        this.textBoxItemNo.Name = "textBoxItemNo";
        this.textBoxItemNo.ReadOnly = true;
        this.textBoxItemNo.Size = new System.Drawing.Size(100, 23);
        this.textBoxItemNo.TabIndex = 3;
        // 
        // textBoxItemName
        // 
        this.textBoxItemName.ImeMode = ImeMode.On;
        this.textBoxItemName.Location = new System.Drawing.Point(156, 112);
        this.textBoxItemName.Name = "textBoxItemName";
        this.textBoxItemName.Size = new System.Drawing.Size(300, 23);
        this.textBoxItemName.TabIndex = 0;
        // 
        // FormKiteichiDetail
        // 
        this.AcceptButton = this.buttonOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = AutoScaleMode.None;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(623, 190);
        this.Controls.Add(this.textBoxItemName);
        this.Controls.Add(this.textBoxItemNo);
        this.Controls.Add(this.textBoxFieldName);
        this.Controls.Add(this.textBoxTableName);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.buttonOk);
        this.Controls.Add(this.buttonCancel);
        this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.Margin = new Padding(4);
        this.Name = "FormKiteichiDetail";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "規定値名称編集";
        this.Load += new EventHandler(this.FormKiteichiDetail_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
