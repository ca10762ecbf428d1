/*
 * A Windows Forms dialog that edits one row of the keisanshiki table, chosen by a field number
 * that the caller must set before the form loads. On load it fills the calculation-type list,
 * reads the row into the controls, then fills the table picker; choosing a table refills the field
 * picker. The "set" and operator buttons append space-separated tokens to the formula box. OK
 * checks date formulas, then updates keisanshiki and the info_field row for table_no 22 over the
 * shared connection FormMain.GlobalCon, and closes with DialogResult.OK.
 */
namespace Fenroza.com.Zebra7.EditData.Keisan {
    using Npgsql;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public class FormKeisanDetail : Form {
        /// <summary>
        /// Key for the select and both updates; stays 0 if Field_no is never set.
        /// </summary>
        private int FField_no;
        private IContainer components;
        private Button buttonCancel;
        private Button buttonOk;
        private Label label2;
        private Label label3;
        private TextBox textBoxTitle;
        private TextBox textBoxExp;
        private Panel panel1;
        private Button buttonBracketClose;
        private Button buttonBracketOpen;
        private Button buttonPlus;
        private Button buttonMinus;
        private Button buttonMulti;
        private Button buttonDiv;
        private Button buttonSet;
        private Label label4;
        private CheckBox checkBox1;
        private ComboBox comboBoxCalcType;
        private Label label1;
        private Fenroza.com.Zebra7.UserControls.zComboBoxField zComboBoxField1;
        private Fenroza.com.Zebra7.UserControls.zComboBoxTable zComboBoxTable1;

        public FormKeisanDetail() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Write-only, and must be set before the form is shown, because the Load handler and OK
        /// both read FField_no.
        /// </summary>
        public int Field_no {
            set {
                this.FField_no = value;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e) {
            var dataType = GetSelectedCalcTypeValue();
            // Only the date type is checked; text and numeric formulas are saved exactly as typed.
            if (dataType == "date" && !ValidateDateFormulaFormat(this.textBoxExp.Text)) {
                MessageBox.Show(
                    "日付計算の形式が正しくありません。以下をご確認ください：\r\n\r\n" +
                    "1) 日付差分：『日付 - 日付』\r\n" +
                    "   例：kmaster.birth_date kmember.death_date -\r\n\r\n" +
                    "2) 日付加減算：『日付 ±数字単位』\r\n" +
                    "   例：kmaster.birth_date +20年\r\n" +
                    "   例：kmaster.hire_date -100日\r\n\r\n" +
                    "3) 基準日参照：『基準日』\r\n" +
                    "   例：基準日 khaizoku.haizoku_bi -\r\n" +
                    "   例：基準日 +5年\r\n\r\n" +
                    "4) 単位は『年』『月』『日』で指定してください",
                    "入力エラー",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // Returning leaves DialogResult unset, so the dialog stays open and the user can
                // correct the formula.
                return;
            }

            // The parameter names given to Parameters.Add must match the :name placeholders in the
            // SQL.
            NpgsqlCommand command = new NpgsqlCommand("update keisanshiki set data_type = :data_type, koumokumei = :koumokumei, shiki = :shiki, doit = :doit where field_no = :field_no", FormMain.GlobalCon);
            command.Parameters.Add(new NpgsqlParameter("data_type", NpgsqlTypes.NpgsqlDbType.Varchar));
            command.Parameters.Add(new NpgsqlParameter("koumokumei", NpgsqlTypes.NpgsqlDbType.Varchar));
            command.Parameters.Add(new NpgsqlParameter("shiki", NpgsqlTypes.NpgsqlDbType.Varchar));
            command.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
            command.Parameters.Add(new NpgsqlParameter("doit", DbType.Boolean));
            command.Parameters["data_type"].Value = GetSelectedCalcTypeValue();
            command.Parameters["koumokumei"].Value = this.textBoxTitle.Text;
            command.Parameters["shiki"].Value = this.textBoxExp.Text;
            command.Parameters["field_no"].Value = this.FField_no;
            command.Parameters["doit"].Value = this.checkBox1.Checked;

            // If no keisanshiki row has this field_no, the update affects zero rows and nothing
            // here reports it.
            command.ExecuteNonQuery();

            // The title is written a second time, as name_j of the info_field row with table_no 22
            // and the same field_no.
            NpgsqlCommand command2 = new NpgsqlCommand("update info_field set name_j = :name_j where table_no = 22 and field_no = :field_no", FormMain.GlobalCon);
            command2.Parameters.Add(new NpgsqlParameter("name_j", NpgsqlTypes.NpgsqlDbType.Varchar));
            command2.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
            command2.Parameters["name_j"].Value = this.textBoxTitle.Text;
            command2.Parameters["field_no"].Value = this.FField_no;

            command2.ExecuteNonQuery();

            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        public void GetData() {
            NpgsqlCommand command = new NpgsqlCommand("select * from keisanshiki where field_no = :field_no", FormMain.GlobalCon);
            command.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
            command.Parameters["field_no"].Value = this.FField_no;
            NpgsqlDataReader dataReader = command.ExecuteReader();
            try {
                // If several rows match, the last one read wins; if none match, the controls keep
                // their defaults (type index 0 and the checkbox checked from the designer).
                while (dataReader.Read()) {
                    SetSelectedCalcType(dataReader["data_type"].ToString());
                    this.textBoxTitle.Text = dataReader["koumokumei"].ToString();
                    this.textBoxExp.Text = dataReader["shiki"].ToString();
                    // A null doit comes back as DBNull, which Convert.ToBoolean rejects with an
                    // exception, so the box falls back to checked.
                    try {
                        this.checkBox1.Checked = Convert.ToBoolean(dataReader["doit"]);
                    } catch {
                        this.checkBox1.Checked = true;
                    }
                }
            } finally {
                if (dataReader != null) {
                    dataReader.Dispose();
                }
            }
        }

        /// <summary>
        /// SetDataTypeItems must run before GetData, because SetSelectedCalcType searches for the
        /// KeyValuePair items that it adds.
        /// </summary>
        private void FormKeisanDetail_Load(object sender, EventArgs e) {
            SetDataTypeItems();
            GetData();
            this.zComboBoxTable1.Fill();
        }

        private void SetDataTypeItems() {
            // Clearing removes the plain strings added in InitializeComponent; those would fail
            // the KeyValuePair checks in GetSelectedCalcTypeValue and SetSelectedCalcType.
            comboBoxCalcType.Items.Clear();
            comboBoxCalcType.Items.Add(new KeyValuePair<string, string>("文字連結", "text"));
            comboBoxCalcType.Items.Add(new KeyValuePair<string, string>("数値計算", "numeric"));
            comboBoxCalcType.Items.Add(new KeyValuePair<string, string>("日付計算", "date"));

            // The Japanese label is shown, and Value holds the code that is stored in data_type.
            comboBoxCalcType.DisplayMember = "Key";
            comboBoxCalcType.ValueMember = "Value";
            // Clear resets the index to -1, so this change raises SelectedIndexChanged and the
            // operator buttons take the text-type state.
            comboBoxCalcType.SelectedIndex = 0;
        }

        private string GetSelectedCalcTypeValue() {
            if (comboBoxCalcType.SelectedItem is KeyValuePair<string, string> selected) {
                return selected.Value;
            }

            // Reached when nothing is selected or the item is not a pair, so a save then stores
            // "text".
            return "text";
        }

        /// <summary>
        /// A stored value that matches no item, including an empty one, selects index 0, so the
        /// next save writes "text".
        /// </summary>
        private void SetSelectedCalcType(string dataType) {
            for (int i = 0; i < comboBoxCalcType.Items.Count; i++) {
                if (comboBoxCalcType.Items[i] is KeyValuePair<string, string> item && item.Value == dataType) {
                    comboBoxCalcType.SelectedIndex = i;
                    return;
                }
            }

            comboBoxCalcType.SelectedIndex = 0;
        }

        private void zComboBoxTable1_SelectedIndexChanged(object sender, EventArgs e) {
            // Loads the field list for the table whose No is now selected.
            this.zComboBoxField1.Fill(this.zComboBoxTable1.No);
        }

        private void buttonSet_Click(object sender, EventArgs e) {
            TextBox textBoxExp = this.textBoxExp;
            // With an empty box, table "kmaster" and field "birth_date", the result is
            // "kmaster.birth_date "; the dot is what IsFieldOrKijyunbi looks for, and the trailing
            // space separates the next token.
            string[] strArray = new string[] { textBoxExp.Text, this.zComboBoxTable1.NameJ, ".", this.zComboBoxField1.NameJ, " " };
            textBoxExp.Text = string.Concat(strArray);
            this.setFocusToTextBoxExp();
        }

        private void buttonDiv_Click(object sender, EventArgs e) {
            // Each operator button appends its symbol plus a space, which keeps tokens split the
            // way ValidateDateFormulaFormat expects.
            this.textBoxExp.Text = this.textBoxExp.Text + "/ ";
            this.setFocusToTextBoxExp();
        }

        private void buttonMulti_Click(object sender, EventArgs e) {
            this.textBoxExp.Text = this.textBoxExp.Text + "* ";
            this.setFocusToTextBoxExp();
        }

        private void buttonMinus_Click(object sender, EventArgs e) {
            this.textBoxExp.Text = this.textBoxExp.Text + "- ";
            this.setFocusToTextBoxExp();
        }

        private void buttonPlus_Click(object sender, EventArgs e) {
            this.textBoxExp.Text = this.textBoxExp.Text + "+ ";
            this.setFocusToTextBoxExp();
        }

        private void buttonBracketOpen_Click(object sender, EventArgs e) {
            this.textBoxExp.Text = this.textBoxExp.Text + "( ";
            this.setFocusToTextBoxExp();
        }

        private void buttonBracketClose_Click(object sender, EventArgs e) {
            this.textBoxExp.Text = this.textBoxExp.Text + ") ";
            this.setFocusToTextBoxExp();
        }

        private void setFocusToTextBoxExp() {
            this.textBoxExp.Focus();
            // The caret is placed through BeginInvoke so it runs after the focus change is
            // handled, leaving the caret at the end with nothing selected for the next token.
            base.BeginInvoke(new Action(() => {
                this.textBoxExp.SelectionStart = this.textBoxExp.Text.Length;
                this.textBoxExp.SelectionLength = 0;
            }));
        }

        private void comboBoxCalcType_SelectedIndexChanged(object sender, EventArgs e) {
            // The indexes follow the order in SetDataTypeItems: 0 text allows only +, 1 numeric
            // allows every operator, and date allows + and -.
            if (this.comboBoxCalcType.SelectedIndex == 0) {
                this.buttonDiv.Enabled = false;
                this.buttonMulti.Enabled = false;
                this.buttonMinus.Enabled = false;
                this.buttonPlus.Enabled = true;
                this.buttonBracketOpen.Enabled = false;
                this.buttonBracketClose.Enabled = false;
            } else if (this.comboBoxCalcType.SelectedIndex == 1) {
                this.buttonDiv.Enabled = true;
                this.buttonMulti.Enabled = true;
                this.buttonMinus.Enabled = true;
                this.buttonPlus.Enabled = true;
                this.buttonBracketOpen.Enabled = true;
                this.buttonBracketClose.Enabled = true;
            } else {
                this.buttonDiv.Enabled = false;
                this.buttonMulti.Enabled = false;
                this.buttonMinus.Enabled = true;
                this.buttonPlus.Enabled = true;
                this.buttonBracketOpen.Enabled = false;
                this.buttonBracketClose.Enabled = false;
            }
        }

        /// <summary>
        /// Accepts exactly three tokens. "kmaster.birth_date - kmember.death_date" passes the
        /// difference form, and "基準日 + 5年" passes the add/subtract form; "kmaster.birth_date +20年"
        /// splits into two tokens and fails.
        /// </summary>
        private bool ValidateDateFormulaFormat(string formula) {
            if (string.IsNullOrWhiteSpace(formula)) {
                return false;
            }

            // Only the space character separates tokens, so a tab stays inside a token.
            var tokens = formula.Trim().Split(' ');
            // Empty entries left by repeated spaces are dropped, so "a.b  -  c.d" still yields
            // three tokens.
            tokens = tokens.Where(t => !string.IsNullOrWhiteSpace(t)).ToArray();
            if (tokens.Length == 0) {
                return false;
            }

            // Date difference: both operands must be a field reference or 基準日.
            if (tokens.Length == 3 && tokens[1] == "-") {
                if (IsFieldOrKijyunbi(tokens[0]) && IsFieldOrKijyunbi(tokens[2])) {
                    return true;
                }
            }

            if (tokens.Length == 3) {
                bool hasAddOrSubOperator = tokens[1] == "+" || tokens[1] == "-";
                // The operand must be digits plus one unit with no sign, for example "20年" or
                // "100日"; the sign must be the separate middle token.
                bool hasDateUnitOperand = Regex.IsMatch(tokens[2], @"^\d+[年月日]$");
                if (IsFieldOrKijyunbi(tokens[0]) && hasAddOrSubOperator && hasDateUnitOperand) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Any token that contains a dot counts as a field reference; whether that field exists or
        /// holds a date is not checked here.
        /// </summary>
        private bool IsFieldOrKijyunbi(string token) {
            if (token == "基準日") {
                return true;
            }

            return token.Contains(".");
        }

        private bool IsDateUnitFormat(string token) {
            // Matches a signed count with a unit written as one token, for example "+20年" or
            // "-3月".
            string pattern = @"^[+\-]\d+[年月日]$";
            return Regex.IsMatch(token, pattern);
        }

        protected override void Dispose(bool disposing) {
            // components holds the designer's non-control components and may be null when there
            // are none.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three string items added to comboBoxCalcType here are replaced by the KeyValuePair
        /// items in SetDataTypeItems when the form loads.
        /// </summary>
        private void InitializeComponent() {
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBoxTitle = new TextBox();
            this.textBoxExp = new TextBox();
            this.panel1 = new Panel();
            this.buttonBracketClose = new Button();
            this.buttonBracketOpen = new Button();
            this.buttonPlus = new Button();
            this.buttonMinus = new Button();
            this.buttonMulti = new Button();
            this.buttonDiv = new Button();
            this.buttonSet = new Button();
            this.zComboBoxField1 = new Fenroza.com.Zebra7.UserControls.zComboBoxField();
            this.zComboBoxTable1 = new Fenroza.com.Zebra7.UserControls.zComboBoxTable();
            this.label4 = new Label();
            this.checkBox1 = new CheckBox();
            this.comboBoxCalcType = new ComboBox();
            this.label1 = new Label();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(673, 204);
            this.buttonCancel.Margin = new Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 0x1f);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Location = new System.Drawing.Point(565, 204);
            this.buttonOk.Margin = new Padding(4);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(100, 0x1f);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "ＯＫ";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 0x2c);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x37, 0x10);
            this.label2.TabIndex = 3;
            this.label2.Text = "項目名";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 0x49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x37, 0x10);
            this.label3.TabIndex = 4;
            this.label3.Text = "計算式";
            this.textBoxTitle.ImeMode = ImeMode.Hiragana;
            this.textBoxTitle.Location = new System.Drawing.Point(0x4c, 0x29);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(0xbd, 0x17);
            this.textBoxTitle.TabIndex = 1;
            this.textBoxExp.ImeMode = ImeMode.Disable;
            this.textBoxExp.Location = new System.Drawing.Point(0x4c, 70);
            this.textBoxExp.Name = "textBoxExp";
            this.textBoxExp.Size = new System.Drawing.Size(0x2ac, 0x17);
            this.textBoxExp.TabIndex = 2;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.buttonBracketClose);
            this.panel1.Controls.Add(this.buttonBracketOpen);
            this.panel1.Controls.Add(this.buttonPlus);
            this.panel1.Controls.Add(this.buttonMinus);
            this.panel1.Controls.Add(this.buttonMulti);
            this.panel1.Controls.Add(this.buttonDiv);
            this.panel1.Controls.Add(this.buttonSet);
            this.panel1.Controls.Add(this.zComboBoxField1);
            this.panel1.Controls.Add(this.zComboBoxTable1);
            this.panel1.Location = new System.Drawing.Point(0x4c, 150);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0x291, 0x29);
            this.panel1.TabIndex = 3;
            this.buttonBracketClose.Location = new System.Drawing.Point(0x264, 3);
            this.buttonBracketClose.Name = "buttonBracketClose";
            this.buttonBracketClose.Size = new System.Drawing.Size(0x1f, 0x1f);
            this.buttonBracketClose.TabIndex = 8;
            this.buttonBracketClose.Text = "）";
            this.buttonBracketClose.UseVisualStyleBackColor = true;
            this.buttonBracketClose.Click += new EventHandler(this.buttonBracketClose_Click);
            this.buttonBracketOpen.Location = new System.Drawing.Point(0x23f, 3);
            this.buttonBracketOpen.Name = "buttonBracketOpen";
            this.buttonBracketOpen.Size = new System.Drawing.Size(0x1f, 0x1f);
            this.buttonBracketOpen.TabIndex = 7;
            this.buttonBracketOpen.Text = "（";
            this.buttonBracketOpen.UseVisualStyleBackColor = true;
            this.buttonBracketOpen.Click += new EventHandler(this.buttonBracketOpen_Click);
            this.buttonPlus.Location = new System.Drawing.Point(0x21a, 3);
            this.buttonPlus.Name = "buttonPlus";
            this.buttonPlus.Size = new System.Drawing.Size(0x1f, 0x1f);
            this.buttonPlus.TabIndex = 6;
            this.buttonPlus.Text = "＋";
            this.buttonPlus.UseVisualStyleBackColor = true;
            this.buttonPlus.Click += new EventHandler(this.buttonPlus_Click);
            this.buttonMinus.Location = new System.Drawing.Point(0x1f5, 3);
            this.buttonMinus.Name = "buttonMinus";
            this.buttonMinus.Size = new System.Drawing.Size(0x1f, 0x1f);
            this.buttonMinus.TabIndex = 5;
            this.buttonMinus.Text = "－";
            this.buttonMinus.UseVisualStyleBackColor = true;
            this.buttonMinus.Click += new EventHandler(this.buttonMinus_Click);
            this.buttonMulti.Location = new System.Drawing.Point(0x1d0, 3);
            this.buttonMulti.Name = "buttonMulti";
            this.buttonMulti.Size = new System.Drawing.Size(0x1f, 0x1f);
            this.buttonMulti.TabIndex = 4;
            this.buttonMulti.Text = "＊";
            this.buttonMulti.UseVisualStyleBackColor = true;
            this.buttonMulti.Click += new EventHandler(this.buttonMulti_Click);
            this.buttonDiv.Location = new System.Drawing.Point(0x1ab, 3);
            this.buttonDiv.Name = "buttonDiv";
            this.buttonDiv.Size = new System.Drawing.Size(0x1f, 0x1f);
            this.buttonDiv.TabIndex = 3;
            this.buttonDiv.Text = "／";
            this.buttonDiv.UseVisualStyleBackColor = true;
            this.buttonDiv.Click += new EventHandler(this.buttonDiv_Click);
            this.buttonSet.Location = new System.Drawing.Point(0x111, 3);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(0x81, 0x1f);
            this.buttonSet.TabIndex = 2;
            this.buttonSet.Text = "計算式へセット";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new EventHandler(this.buttonSet_Click);
            this.zComboBoxField1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.zComboBoxField1.FormattingEnabled = true;
            this.zComboBoxField1.Location = new System.Drawing.Point(0x8a, 6);
            this.zComboBoxField1.Name = "zComboBoxField1";
            this.zComboBoxField1.No = -1;
            this.zComboBoxField1.Size = new System.Drawing.Size(0x81, 0x18);
            this.zComboBoxField1.TabIndex = 1;
            this.zComboBoxTable1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.zComboBoxTable1.FormattingEnabled = true;
            this.zComboBoxTable1.Location = new System.Drawing.Point(3, 6);
            this.zComboBoxTable1.Name = "zComboBoxTable1";
            this.zComboBoxTable1.No = -1;
            this.zComboBoxTable1.Size = new System.Drawing.Size(0x81, 0x18);
            this.zComboBoxTable1.TabIndex = 0;
            this.zComboBoxTable1.SelectedIndexChanged += new EventHandler(this.zComboBoxTable1_SelectedIndexChanged);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0x49, 0x60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0x1a7, 0x10);
            this.label4.TabIndex = 9;
            this.label4.Text = "（項目・計算記号は、半角スペースで区切ってください）";
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(0x36, 0x7c);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(0x5a, 20);
            this.checkBox1.TabIndex = 10;
            this.checkBox1.Text = "計算対象";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.comboBoxCalcType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCalcType.FormattingEnabled = true;
            this.comboBoxCalcType.Items.AddRange(new object[] { "文字連結", "数値計算", "日付計算" });
            this.comboBoxCalcType.Location = new System.Drawing.Point(0x4c, 12);
            this.comboBoxCalcType.Name = "comboBoxCalcType";
            this.comboBoxCalcType.Size = new System.Drawing.Size(0x79, 0x18);
            this.comboBoxCalcType.TabIndex = 0;
            this.comboBoxCalcType.SelectedIndexChanged += new EventHandler(this.comboBoxCalcType_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x37, 0x10);
            this.label1.TabIndex = 2;
            this.label1.Text = "タイプ";
            base.AcceptButton = this.buttonOk;
            base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.None;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new System.Drawing.Size(0x312, 0xf8);
            base.Controls.Add(this.comboBoxCalcType);
            base.Controls.Add(this.checkBox1);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.textBoxExp);
            base.Controls.Add(this.textBoxTitle);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.buttonOk);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            base.Margin = new Padding(4);
            base.Name = "FormKeisanDetail";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "計算式の編集設定";
            base.Load += new EventHandler(this.FormKeisanDetail_Load);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
