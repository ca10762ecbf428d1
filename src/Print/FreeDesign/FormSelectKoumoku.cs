/*
 * A dialog for picking a table and one of its fields from two linked dropdowns, plus display
 * options that depend on the field's type. Every public property reads or writes the controls
 * directly, so values set before the dialog is shown become its starting state. Choosing a table
 * refills the field list, and choosing a field runs SetEnable, which enables only the options that
 * fit the field type reported by ClassKojinData.GetFieldType2. Rireki and DateFormat turn option
 * controls into strings and back. OK closes the dialog only when both dropdowns have a selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fenroza.com.Zebra7.UserControls;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7.Print.FreeDesign
{
    public class FormSelectKoumoku : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button buttonCancel;
        private Button buttonOk;
        private GroupBox groupBox1;
        private RadioButton radioButtonLast;
        private RadioButton radioButtonFirst;
        private RadioButton radioButtonAll;
        private zComboBoxTable zComboBoxTable1;
        private zComboBoxField zComboBoxField1;
        private Label label1;
        private Label label2;
        private CheckBox checkBoxResizable;
        private ComboBox comboBoxFormatDateTime;
        private Label label3;
        private CheckBox checkBoxKeta;
        private CheckBox checkBoxTsuuka;
        private CheckBox checkBoxAlignRight;

        /// <summary>
        /// InitializeComponent must run first, because MyInitializeComponent fills a combo box that
        /// it creates.
        /// </summary>
        public FormSelectKoumoku()
        {
            InitializeComponent();
            MyInitializeComponent();
        }

        private void MyInitializeComponent()
        {
            // テーブル名のドロップダウンにアイテムを設定
            zComboBoxTable1.Fill();
        }

        /// <summary>
        /// Round-trips through the radio buttons as "all", "first" or "last".
        /// </summary>
        public string Rireki
        {
            get { return GetRireki(); }
            set { SetRireki(value); }
        }

        /// <summary>
        /// The setter refills the field list for the new table, so set FieldNo after TableNo or the
        /// refill may replace the field selection.
        /// </summary>
        public int TableNo
        {
            get { return zComboBoxTable1.No; }
            set
            {
                zComboBoxTable1.No = value;
                zComboBoxField1.Fill(value);
            }
        }

        public string TableNameJ
        {
            get { return zComboBoxTable1.NameJ; }
        }

        public int FieldNo
        {
            get { return zComboBoxField1.No; }
            set { zComboBoxField1.No = value; }
        }

        public string FieldNameJ
        {
            get { return zComboBoxField1.NameJ; }
        }

        public bool Resizable
        {
            get { return checkBoxResizable.Checked; }
            set { checkBoxResizable.Checked = value; }
        }

        public string DateFormat
        {
            get { return GetDataFormat(); }
            set { SetDataFormat(value); }
        }

        /// <summary>
        /// The switch needs an exact match, so a value with flag words appended leaves the date
        /// selection as it was. The flags are found by substring search whatever the date part is.
        /// A null value passes the switch but throws at the first Contains.
        /// </summary>
        private void SetDataFormat(string value)
        {
            switch (value)
            {
                case "JapaneseCalendar年MM月dd日":
                    comboBoxFormatDateTime.SelectedIndex = 0;
                    break;
                case "JapaneseCalendar/MM/dd":
                    comboBoxFormatDateTime.SelectedIndex = 1;
                    break;
                case "yyyy年MM月dd日":
                    comboBoxFormatDateTime.SelectedIndex = 2;
                    break;
                case "yyyy/MM/dd":
                    comboBoxFormatDateTime.SelectedIndex = 3;
                    break;
            }

            if (value.Contains("keta"))
            {
                checkBoxKeta.Checked = true;
            }
            else
            {
                checkBoxKeta.Checked = false;
            }

            if (value.Contains("tsuuka"))
            {
                checkBoxTsuuka.Checked = true;
            }
            else
            {
                checkBoxTsuuka.Checked = false;
            }

            if (value.Contains("align_right"))
            {
                checkBoxAlignRight.Checked = true;
            }
            else
            {
                checkBoxAlignRight.Checked = false;
            }
        }

        /// <summary>
        /// Returns the date pattern for the selected index followed by any flag words in a fixed
        /// order: keta, tsuuka, align_right. For example, index 3 with keta and align_right checked
        /// gives "yyyy/MM/ddketaalign_right". With no selection (index -1), the result holds only
        /// the flags or is empty. Flags are read even while their check boxes are disabled.
        /// </summary>
        private string GetDataFormat()
        {
            string ret = "";

            switch (comboBoxFormatDateTime.SelectedIndex)
            {
                case 0:
                    ret = "JapaneseCalendar年MM月dd日";
                    break;
                case 1:
                    ret = "JapaneseCalendar/MM/dd";
                    break;
                case 2:
                    ret = "yyyy年MM月dd日";
                    break;
                case 3:
                    ret = "yyyy/MM/dd";
                    break;
            }

            if (checkBoxKeta.Checked == true)
            {
                ret += "keta";
            }

            if (checkBoxTsuuka.Checked == true)
            {
                ret += "tsuuka";
            }

            if (checkBoxAlignRight.Checked == true)
            {
                ret += "align_right";
            }

            return ret;
        }

        /// <summary>
        /// An unrecognised value changes nothing, so the previous choice stays; the designer starts
        /// with the last-only button checked.
        /// </summary>
        private void SetRireki(string rireki)
        {
            if (rireki == "all")
            {
                radioButtonAll.Checked = true;
            }
            else if (rireki == "first")
            {
                radioButtonFirst.Checked = true;
            }
            else if (rireki == "last")
            {
                radioButtonLast.Checked = true;
            }
        }

        /// <summary>
        /// Returns the checked button's Tag, which holds the same strings SetRireki accepts.
        /// Returns "" if no button is checked.
        /// </summary>
        private string GetRireki()
        {
            if (radioButtonAll.Checked == true)
            {
                return radioButtonAll.Tag.ToString();
            }
            else if (radioButtonFirst.Checked == true)
            {
                return radioButtonFirst.Tag.ToString();
            }
            else if (radioButtonLast.Checked == true)
            {
                return radioButtonLast.Tag.ToString();
            }
            return "";
        }

        private void zComboBoxTable1_SelectedIndexChanged(object sender, EventArgs e)
        {
            zComboBoxField1.Fill(zComboBoxTable1.No);
        }

        /// <summary>
        /// If either dropdown has no selection, the click does nothing and the dialog stays open.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (zComboBoxTable1.SelectedIndex > -1 && zComboBoxField1.SelectedIndex > -1)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Only changes Enabled and never clears values, so a hidden choice such as a checked box
        /// still reaches DateFormat or Resizable. The "date" type enables the date format; "oid"
        /// enables resizing; "integer" and "numeric" enable the three number options.
        /// </summary>
        private void SetEnable()
        {
            // oidタイプならオブジェクトのリサイズのチェックボックスを有効に
            // それ以外は無効に
            string fieldType = ClassKojinData.GetFieldType2(zComboBoxTable1.No, zComboBoxField1.No);
            switch (fieldType)
            {
                case "date":
                    comboBoxFormatDateTime.Enabled = true;
                    label3.Enabled = true;
                    break;
                default:
                    comboBoxFormatDateTime.Enabled = false;
                    label3.Enabled = false;
                    break;
            }

            if (fieldType == "oid")
            {
                checkBoxResizable.Enabled = true;
            }
            else
            {
                checkBoxResizable.Enabled = false;
            }

            // Table number 1 disables the history options.
            if (zComboBoxTable1.No == 1)
            {
                groupBox1.Enabled = false;
            }
            else
            {
                groupBox1.Enabled = true;
            }

            if (fieldType == "integer" || fieldType == "numeric")
            {
                checkBoxKeta.Enabled = true;
                checkBoxTsuuka.Enabled = true;
                checkBoxAlignRight.Enabled = true;
            }
            else
            {
                checkBoxKeta.Enabled = false;
                checkBoxTsuuka.Enabled = false;
                checkBoxAlignRight.Enabled = false;
            }
        }

        /// <summary>
        /// Both custom combos start with No = -1. If either selection is still missing, SetEnable
        /// is skipped and every option keeps the Enabled state the designer gave it.
        /// </summary>
        private void FormSelectKoumoku_Load(object sender, EventArgs e)
        {
            if (zComboBoxTable1.No < 0 || zComboBoxField1.No < 0)
            {
                return;
            }

            SetEnable();
        }

        private void zComboBoxField1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetEnable();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The radio Tag values are the strings GetRireki returns. The date combo items are listed
        /// in the same order as the index cases in GetDataFormat and SetDataFormat. The cancel
        /// button closes the dialog through its DialogResult, while OK goes through buttonOk_Click
        /// and its check.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.groupBox1 = new GroupBox();
            this.radioButtonLast = new RadioButton();
            this.radioButtonFirst = new RadioButton();
            this.radioButtonAll = new RadioButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.checkBoxResizable = new CheckBox();
            this.comboBoxFormatDateTime = new ComboBox();
            this.label3 = new Label();
            this.zComboBoxField1 = new zComboBoxField();
            this.zComboBoxTable1 = new zComboBoxTable();
            this.checkBoxKeta = new CheckBox();
            this.checkBoxTsuuka = new CheckBox();
            this.checkBoxAlignRight = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(388, 272);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(103, 31);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // buttonOk
            //
            this.buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOk.Location = new Point(307, 272);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 31);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "ＯＫ";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.radioButtonLast);
            this.groupBox1.Controls.Add(this.radioButtonFirst);
            this.groupBox1.Controls.Add(this.radioButtonAll);
            this.groupBox1.Location = new Point(58, 117);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(261, 106);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "履歴型の場合";
            //
            // radioButtonLast
            //
            this.radioButtonLast.AutoSize = true;
            this.radioButtonLast.Checked = true;
            this.radioButtonLast.Location = new Point(28, 74);
            this.radioButtonLast.Name = "radioButtonLast";
            this.radioButtonLast.Size = new Size(202, 20);
            this.radioButtonLast.TabIndex = 2;
            this.radioButtonLast.TabStop = true;
            this.radioButtonLast.Tag = "last";
            this.radioButtonLast.Text = "最後の１件のみ表示する";
            this.radioButtonLast.UseVisualStyleBackColor = true;
            //
            // radioButtonFirst
            //
            this.radioButtonFirst.AutoSize = true;
            this.radioButtonFirst.Location = new Point(28, 48);
            this.radioButtonFirst.Name = "radioButtonFirst";
            this.radioButtonFirst.Size = new Size(202, 20);
            this.radioButtonFirst.TabIndex = 1;
            this.radioButtonFirst.Tag = "first";
            this.radioButtonFirst.Text = "最初の１件のみ表示する";
            this.radioButtonFirst.UseVisualStyleBackColor = true;
            //
            // radioButtonAll
            //
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Location = new Point(28, 22);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new Size(122, 20);
            this.radioButtonAll.TabIndex = 0;
            this.radioButtonAll.Tag = "all";
            this.radioButtonAll.Text = "全件表示する";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(40, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "表名";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(258, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(56, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "項目名";
            //
            // checkBoxResizable
            //
            this.checkBoxResizable.AutoSize = true;
            this.checkBoxResizable.Location = new Point(58, 69);
            this.checkBoxResizable.Name = "checkBoxResizable";
            this.checkBoxResizable.Size = new Size(203, 20);
            this.checkBoxResizable.TabIndex = 7;
            this.checkBoxResizable.Text = "縮小して全体を表示する";
            this.checkBoxResizable.UseVisualStyleBackColor = true;
            //
            // comboBoxFormatDateTime
            //
            this.comboBoxFormatDateTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFormatDateTime.FormattingEnabled = true;
            this.comboBoxFormatDateTime.Items.AddRange(new object[] {
            "平成23年05月15日",
            "H23/05/15",
            "2011年05月15日",
            "2011/05/15"});
            this.comboBoxFormatDateTime.Location = new Point(101, 239);
            this.comboBoxFormatDateTime.Name = "comboBoxFormatDateTime";
            this.comboBoxFormatDateTime.Size = new Size(181, 24);
            this.comboBoxFormatDateTime.TabIndex = 8;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new Point(55, 242);
            this.label3.Name = "label3";
            this.label3.Size = new Size(40, 16);
            this.label3.TabIndex = 9;
            this.label3.Text = "日付";
            //
            // zComboBoxField1
            //
            this.zComboBoxField1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.zComboBoxField1.FormattingEnabled = true;
            this.zComboBoxField1.Location = new Point(320, 6);
            this.zComboBoxField1.Name = "zComboBoxField1";
            this.zComboBoxField1.No = -1;
            this.zComboBoxField1.Size = new Size(171, 24);
            this.zComboBoxField1.TabIndex = 4;
            this.zComboBoxField1.SelectedIndexChanged += new EventHandler(this.zComboBoxField1_SelectedIndexChanged);
            //
            // zComboBoxTable1
            //
            this.zComboBoxTable1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.zComboBoxTable1.FormattingEnabled = true;
            this.zComboBoxTable1.Location = new Point(58, 6);
            this.zComboBoxTable1.Name = "zComboBoxTable1";
            this.zComboBoxTable1.No = -1;
            this.zComboBoxTable1.Size = new Size(171, 24);
            this.zComboBoxTable1.TabIndex = 3;
            this.zComboBoxTable1.SelectedIndexChanged += new EventHandler(this.zComboBoxTable1_SelectedIndexChanged);
            //
            // checkBoxKeta
            //
            this.checkBoxKeta.AutoSize = true;
            this.checkBoxKeta.Location = new Point(354, 87);
            this.checkBoxKeta.Name = "checkBoxKeta";
            this.checkBoxKeta.Size = new Size(99, 20);
            this.checkBoxKeta.TabIndex = 10;
            this.checkBoxKeta.Text = "3桁区切り";
            this.checkBoxKeta.UseVisualStyleBackColor = true;
            //
            // checkBoxTsuuka
            //
            this.checkBoxTsuuka.AutoSize = true;
            this.checkBoxTsuuka.Location = new Point(354, 113);
            this.checkBoxTsuuka.Name = "checkBoxTsuuka";
            this.checkBoxTsuuka.Size = new Size(91, 20);
            this.checkBoxTsuuka.TabIndex = 11;
            this.checkBoxTsuuka.Text = "通貨記号";
            this.checkBoxTsuuka.UseVisualStyleBackColor = true;
            //
            // checkBoxAlignRight
            //
            this.checkBoxAlignRight.AutoSize = true;
            this.checkBoxAlignRight.Location = new Point(354, 140);
            this.checkBoxAlignRight.Name = "checkBoxAlignRight";
            this.checkBoxAlignRight.Size = new Size(123, 20);
            this.checkBoxAlignRight.TabIndex = 12;
            this.checkBoxAlignRight.Text = "枠内で右寄せ";
            this.checkBoxAlignRight.UseVisualStyleBackColor = true;
            //
            // FormSelectKoumoku
            //
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(509, 316);
            this.Controls.Add(this.checkBoxAlignRight);
            this.Controls.Add(this.checkBoxTsuuka);
            this.Controls.Add(this.checkBoxKeta);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxFormatDateTime);
            this.Controls.Add(this.checkBoxResizable);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.zComboBoxField1);
            this.Controls.Add(this.zComboBoxTable1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new Padding(4);
            this.Name = "FormSelectKoumoku";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "表・項目の指定";
            this.Load += new EventHandler(this.FormSelectKoumoku_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
