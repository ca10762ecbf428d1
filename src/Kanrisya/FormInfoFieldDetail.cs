/*
 * Edits one info_field row. A caller sets Table_no and Field_no, then the Load handler clears the
 * text boxes and fills them from the row with that table and field number, adding the table's
 * display name. OK writes the Japanese name and the IME on/off choice back. Both queries run on
 * the connection held in FormMain.GlobalCon. The English name is read-only but decides how wide
 * the update is: for kojin_cd and eda the write matches on field number alone. Cancel closes the
 * dialog through its DialogResult without writing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Npgsql;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7.Kanrisya;

public class FormInfoFieldDetail : Form
{
    /// <summary>
    /// Keys of the row being edited. They stay 0 unless the setters run before the form loads,
    /// because GetData reads them only in the Load handler.
    /// </summary>
    int FTable_no = 0;
    int FField_no = 0;

    private System.ComponentModel.IContainer components = null;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private TextBox textBox_table_name;
    private TextBox textBox_field_no;
    private TextBox textBox_name_j;
    private TextBox textBox_name_e;
    private Panel panel1;
    private RadioButton radioButton_off;
    private RadioButton radioButton_on;
    private Button buttonCancel;
    private Button buttonOk;

    public FormInfoFieldDetail()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Write-only, and it takes effect only if set before the form is shown.
    /// </summary>
    public int Table_no
    {
        set { FTable_no = value; }
    }

    public int Field_no
    {
        set { FField_no = value; }
    }

    void ClearWindow()
    {
        textBox_field_no.Text = "";
        textBox_name_e.Text = "";
        textBox_name_j.Text = "";
    }

    void GetData()
    {
        // Reads every matching row and keeps the last one's values. With no match the boxes stay
        // empty from ClearWindow and neither radio button is checked.
        NpgsqlCommand cmd = new NpgsqlCommand("select * from info_field where table_no = :table_no and field_no = :field_no", FormMain.GlobalCon);
        cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
        cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
        cmd.Parameters["table_no"].Value = FTable_no;
        cmd.Parameters["field_no"].Value = FField_no;

        using (NpgsqlDataReader r = cmd.ExecuteReader(System.Data.CommandBehavior.Default))
        {
        while (r.Read())
        {
            textBox_field_no.Text = r["field_no"].ToString();
            textBox_name_j.Text = r["name_j"].ToString();
            textBox_name_e.Text = r["name_e"].ToString();
            // A boolean column prints as "True" or "False", and a null prints as an empty string,
            // so null selects OFF.
            if (r["ime_on"].ToString() == "True") { radioButton_on.Checked = true; } else { radioButton_off.Checked = true; }
        }
        }
        this.textBox_table_name.Text = ClassKojinData.GetTableNameJ(this.FTable_no);
    }

    private void FormInfoFieldDetail_Load(object sender, EventArgs e)
    {
        ClearWindow();
        GetData();
    }

    void SaveData()
    {
        NpgsqlCommand cmd;

        // For these two names the update leaves out table_no, so every info_field row with this
        // field number gets the same name_j and ime_on, whatever its table.
        if (textBox_name_e.Text == "kojin_cd" || textBox_name_e.Text == "eda")
        {
            cmd = new NpgsqlCommand("update info_field set name_j = :name_j, ime_on = :ime_on where field_no = :field_no", FormMain.GlobalCon);
        }
        else
        {
            cmd = new NpgsqlCommand("update info_field set name_j = :name_j, ime_on = :ime_on where table_no = :table_no and field_no = :field_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = FTable_no;
        }

        cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
        cmd.Parameters.Add(new NpgsqlParameter("name_j", NpgsqlTypes.NpgsqlDbType.Text));
        cmd.Parameters.Add(new NpgsqlParameter("ime_on", DbType.Boolean));

        cmd.Parameters["field_no"].Value = FField_no;
        cmd.Parameters["name_j"].Value = textBox_name_j.Text;
        // If neither button is checked, ime_on is saved as false.
        if (radioButton_on.Checked) { cmd.Parameters["ime_on"].Value = true; }
        else { cmd.Parameters["ime_on"].Value = false; }

        cmd.ExecuteNonQuery();
        // Setting DialogResult closes the modal dialog. If ExecuteNonQuery throws, this line is
        // skipped and the dialog stays open.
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
        this.label1 = new Label();
        this.label2 = new Label();
        this.label3 = new Label();
        this.label4 = new Label();
        this.label5 = new Label();
        this.textBox_table_name = new TextBox();
        this.textBox_field_no = new TextBox();
        this.textBox_name_j = new TextBox();
        this.textBox_name_e = new TextBox();
        this.panel1 = new Panel();
        this.radioButton_off = new RadioButton();
        this.radioButton_on = new RadioButton();
        this.buttonCancel = new Button();
        this.buttonOk = new Button();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        //
        // label1
        //
        this.label1.AutoSize = true;
        this.label1.Location = new Point(111, 25);
        this.label1.Margin = new Padding(4, 0, 4, 0);
        this.label1.Name = "label1";
        this.label1.Size = new Size(40, 16);
        this.label1.TabIndex = 0;
        this.label1.Text = "表名";
        //
        // label2
        //
        this.label2.AutoSize = true;
        this.label2.Location = new Point(79, 54);
        this.label2.Margin = new Padding(4, 0, 4, 0);
        this.label2.Name = "label2";
        this.label2.Size = new Size(72, 16);
        this.label2.TabIndex = 0;
        this.label2.Text = "項目番号";
        //
        // label3
        //
        this.label3.AutoSize = true;
        this.label3.Location = new Point(63, 83);
        this.label3.Margin = new Padding(4, 0, 4, 0);
        this.label3.Name = "label3";
        this.label3.Size = new Size(88, 16);
        this.label3.TabIndex = 0;
        this.label3.Text = "日本語名称";
        //
        // label4
        //
        this.label4.AutoSize = true;
        this.label4.Location = new Point(79, 112);
        this.label4.Margin = new Padding(4, 0, 4, 0);
        this.label4.Name = "label4";
        this.label4.Size = new Size(72, 16);
        this.label4.TabIndex = 0;
        this.label4.Text = "英語名称";
        //
        // label5
        //
        this.label5.AutoSize = true;
        this.label5.Location = new Point(47, 141);
        this.label5.Margin = new Padding(4, 0, 4, 0);
        this.label5.Name = "label5";
        this.label5.Size = new Size(104, 16);
        this.label5.TabIndex = 0;
        this.label5.Text = "ＩＭＥモード";
        //
        // textBox_table_name
        //
        this.textBox_table_name.Location = new Point(158, 18);
        this.textBox_table_name.Name = "textBox_table_name";
        this.textBox_table_name.ReadOnly = true;
        this.textBox_table_name.Size = new Size(100, 23);
        this.textBox_table_name.TabIndex = 4;
        //
        // textBox_field_no
        //
        this.textBox_field_no.Location = new Point(158, 51);
        this.textBox_field_no.Name = "textBox_field_no";
        this.textBox_field_no.ReadOnly = true;
        this.textBox_field_no.Size = new Size(100, 23);
        this.textBox_field_no.TabIndex = 5;
        //
        // textBox_name_j
        //
        this.textBox_name_j.Location = new Point(158, 80);
        this.textBox_name_j.Name = "textBox_name_j";
        this.textBox_name_j.Size = new Size(200, 23);
        this.textBox_name_j.TabIndex = 0;
        //
        // textBox_name_e
        //
        this.textBox_name_e.Location = new Point(158, 109);
        this.textBox_name_e.Name = "textBox_name_e";
        this.textBox_name_e.ReadOnly = true;
        this.textBox_name_e.Size = new Size(200, 23);
        this.textBox_name_e.TabIndex = 6;
        //
        // panel1
        //
        this.panel1.BorderStyle = BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.radioButton_off);
        this.panel1.Controls.Add(this.radioButton_on);
        this.panel1.Location = new Point(159, 134);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(199, 28);
        this.panel1.TabIndex = 1;
        //
        // radioButton_off
        //
        this.radioButton_off.AutoSize = true;
        this.radioButton_off.Location = new Point(110, 3);
        this.radioButton_off.Name = "radioButton_off";
        this.radioButton_off.Size = new Size(74, 20);
        this.radioButton_off.TabIndex = 1;
        this.radioButton_off.TabStop = true;
        this.radioButton_off.Text = "ＯＦＦ";
        this.radioButton_off.UseVisualStyleBackColor = true;
        //
        // radioButton_on
        //
        this.radioButton_on.AutoSize = true;
        this.radioButton_on.Location = new Point(21, 3);
        this.radioButton_on.Name = "radioButton_on";
        this.radioButton_on.Size = new Size(58, 20);
        this.radioButton_on.TabIndex = 0;
        this.radioButton_on.TabStop = true;
        this.radioButton_on.Text = "ＯＮ";
        this.radioButton_on.UseVisualStyleBackColor = true;
        //
        // buttonCancel
        //
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new Point(286, 183);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(115, 31);
        this.buttonCancel.TabIndex = 3;
        this.buttonCancel.Text = "キャンセル";
        this.buttonCancel.UseVisualStyleBackColor = true;
        //
        // buttonOk
        //
        this.buttonOk.Location = new Point(205, 183);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new Size(75, 31);
        this.buttonOk.TabIndex = 2;
        this.buttonOk.Text = "ＯＫ";
        this.buttonOk.UseVisualStyleBackColor = true;
        this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
        //
        // FormInfoFieldDetail
        //
        this.AcceptButton = this.buttonOk;
        this.AutoScaleDimensions = new SizeF(8F, 16F);
        this.AutoScaleMode = AutoScaleMode.None;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(425, 233);
        this.Controls.Add(this.buttonOk);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.textBox_name_e);
        this.Controls.Add(this.textBox_name_j);
        this.Controls.Add(this.textBox_field_no);
        this.Controls.Add(this.textBox_table_name);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
        this.Margin = new Padding(4);
        this.Name = "FormInfoFieldDetail";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "項目情報";
        this.Load += new EventHandler(this.FormInfoFieldDetail_Load);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
