/*
 * Edits one info_table row. A caller sets Table_no, then the Load handler clears the text boxes
 * and fills them from the matching row. OK writes the Japanese name and the use flag back by table
 * number, on the connection in FormMain.GlobalCon. For rows flagged is_master the use radio
 * buttons are disabled so the flag cannot be changed, though its current value is still saved.
 * Cancel closes the dialog through its DialogResult without writing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Npgsql;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7.Kanrisya;

public class FormInfoTableDetail : Form
{
    private System.ComponentModel.IContainer components = null;
    private Button buttonOk;
    private Button buttonCancel;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private TextBox textBox_table_no;
    private TextBox textBox_name_j;
    private TextBox textBox_name_e;
    private Panel panel1;
    private RadioButton radioButton_nouse;
    private RadioButton radioButton_use;

    public FormInfoTableDetail()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Key of the row to edit. It must be set through Table_no before the form loads, because
    /// GetData reads it only in the Load handler; otherwise it queries table 0.
    /// </summary>
    int FTable_no = 0;

    void ClearWindow()
    {
        textBox_table_no.Text = "";
        textBox_name_j.Text = "";
        textBox_name_e.Text = "";
    }

    void GetData()
    {
        NpgsqlCommand cmd = new NpgsqlCommand("select * from info_table where table_no = :table_no", FormMain.GlobalCon);
        cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
        cmd.Parameters["table_no"].Value = FTable_no;

        using (NpgsqlDataReader r = cmd.ExecuteReader(System.Data.CommandBehavior.Default))
        {
        // Keeps the last matching row. With none, the boxes stay empty and no radio button is
        // checked, so OK would save use as false.
        while (r.Read())
        {
            textBox_table_no.Text = r["table_no"].ToString();
            textBox_name_j.Text = r["name_j"].ToString();
            textBox_name_e.Text = r["name_e"].ToString();
            // A null prints as an empty string, so it counts as not used.
            if (r["use"].ToString() == "True") { radioButton_use.Checked = true; } else { radioButton_nouse.Checked = true; }
            // Disabling the buttons, rather than unchecking them, keeps the loaded value, which
            // SaveData writes back unchanged.
            if (r["is_master"].ToString() == "True")
            {
                radioButton_use.Enabled = false;
                radioButton_nouse.Enabled = false;
            }
        }
        }
    }

    public int Table_no
    {
        set { FTable_no = value; }
    }
    private void FormInfoTableDetail_Load(object sender, EventArgs e)
    {
        ClearWindow();
        GetData();
    }

    void SaveData()
    {
        NpgsqlCommand cmd = new NpgsqlCommand("update info_table set name_j = :name_j, use = :use where table_no = :table_no", FormMain.GlobalCon);
        cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
        cmd.Parameters.Add(new NpgsqlParameter("name_j", NpgsqlTypes.NpgsqlDbType.Text));
        cmd.Parameters.Add(new NpgsqlParameter("use", DbType.Boolean));

        cmd.Parameters["table_no"].Value = FTable_no;
        cmd.Parameters["name_j"].Value = textBox_name_j.Text;
        if (radioButton_use.Checked) { cmd.Parameters["use"].Value = true; }
        else { cmd.Parameters["use"].Value = false; }

        cmd.ExecuteNonQuery();
        // Closes the modal dialog with OK only after the update succeeds; an exception skips this
        // line and leaves the dialog open.
        DialogResult = DialogResult.OK;
    }

    private void buttonOk_Click(object sender, EventArgs e)
    {
        SaveData();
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
        this.buttonOk = new Button();
        this.buttonCancel = new Button();
        this.label1 = new Label();
        this.label2 = new Label();
        this.label3 = new Label();
        this.label4 = new Label();
        this.textBox_table_no = new TextBox();
        this.textBox_name_j = new TextBox();
        this.textBox_name_e = new TextBox();
        this.panel1 = new Panel();
        this.radioButton_nouse = new RadioButton();
        this.radioButton_use = new RadioButton();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        //
        // buttonOk
        //
        this.buttonOk.Location = new Point(118, 203);
        this.buttonOk.Margin = new Padding(4);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new Size(100, 31);
        this.buttonOk.TabIndex = 0;
        this.buttonOk.Text = "ＯＫ";
        this.buttonOk.UseVisualStyleBackColor = true;
        this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
        //
        // buttonCancel
        //
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new Point(226, 203);
        this.buttonCancel.Margin = new Padding(4);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(100, 31);
        this.buttonCancel.TabIndex = 0;
        this.buttonCancel.Text = "キャンセル";
        this.buttonCancel.UseVisualStyleBackColor = true;
        //
        // label1
        //
        this.label1.AutoSize = true;
        this.label1.Location = new Point(64, 38);
        this.label1.Name = "label1";
        this.label1.Size = new Size(56, 16);
        this.label1.TabIndex = 1;
        this.label1.Text = "表番号";
        //
        // label2
        //
        this.label2.AutoSize = true;
        this.label2.Location = new Point(32, 74);
        this.label2.Name = "label2";
        this.label2.Size = new Size(88, 16);
        this.label2.TabIndex = 1;
        this.label2.Text = "日本語名称";
        //
        // label3
        //
        this.label3.AutoSize = true;
        this.label3.Location = new Point(48, 111);
        this.label3.Name = "label3";
        this.label3.Size = new Size(72, 16);
        this.label3.TabIndex = 1;
        this.label3.Text = "英語名称";
        //
        // label4
        //
        this.label4.AutoSize = true;
        this.label4.Location = new Point(48, 153);
        this.label4.Name = "label4";
        this.label4.Size = new Size(72, 16);
        this.label4.TabIndex = 1;
        this.label4.Text = "使用する";
        //
        // textBox_table_no
        //
        this.textBox_table_no.Location = new Point(127, 35);
        this.textBox_table_no.Name = "textBox_table_no";
        this.textBox_table_no.ReadOnly = true;
        this.textBox_table_no.Size = new Size(100, 23);
        this.textBox_table_no.TabIndex = 2;
        //
        // textBox_name_j
        //
        this.textBox_name_j.Location = new Point(127, 71);
        this.textBox_name_j.Name = "textBox_name_j";
        this.textBox_name_j.Size = new Size(176, 23);
        this.textBox_name_j.TabIndex = 2;
        //
        // textBox_name_e
        //
        this.textBox_name_e.Location = new Point(127, 108);
        this.textBox_name_e.Name = "textBox_name_e";
        this.textBox_name_e.ReadOnly = true;
        this.textBox_name_e.Size = new Size(176, 23);
        this.textBox_name_e.TabIndex = 2;
        //
        // panel1
        //
        this.panel1.BorderStyle = BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.radioButton_nouse);
        this.panel1.Controls.Add(this.radioButton_use);
        this.panel1.Location = new Point(127, 147);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(176, 30);
        this.panel1.TabIndex = 3;
        //
        // radioButton_nouse
        //
        this.radioButton_nouse.AutoSize = true;
        this.radioButton_nouse.Location = new Point(86, 3);
        this.radioButton_nouse.Name = "radioButton_nouse";
        this.radioButton_nouse.Size = new Size(74, 20);
        this.radioButton_nouse.TabIndex = 1;
        this.radioButton_nouse.TabStop = true;
        this.radioButton_nouse.Text = "いいえ";
        this.radioButton_nouse.UseVisualStyleBackColor = true;
        //
        // radioButton_use
        //
        this.radioButton_use.AutoSize = true;
        this.radioButton_use.Location = new Point(13, 3);
        this.radioButton_use.Name = "radioButton_use";
        this.radioButton_use.Size = new Size(58, 20);
        this.radioButton_use.TabIndex = 0;
        this.radioButton_use.TabStop = true;
        this.radioButton_use.Text = "はい";
        this.radioButton_use.UseVisualStyleBackColor = true;
        //
        // FormInfoTableDetail
        //
        this.AcceptButton = this.buttonOk;
        this.AutoScaleDimensions = new SizeF(8F, 16F);
        this.AutoScaleMode = AutoScaleMode.None;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(343, 250);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.textBox_name_e);
        this.Controls.Add(this.textBox_name_j);
        this.Controls.Add(this.textBox_table_no);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonOk);
        this.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
        this.Margin = new Padding(4);
        this.Name = "FormInfoTableDetail";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "表情報";
        this.Load += new EventHandler(this.FormInfoTableDetail_Load);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
