namespace Fenroza.com.Zebra7.Kanrisya
{
    partial class FormTableLevelDetail
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
            this.buttonOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_table_name = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb2w = new System.Windows.Forms.CheckBox();
            this.cb2r = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cb3w = new System.Windows.Forms.CheckBox();
            this.cb3r = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cb4w = new System.Windows.Forms.CheckBox();
            this.cb4r = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cb5w = new System.Windows.Forms.CheckBox();
            this.cb5r = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(515, 125);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 31);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(407, 125);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(4);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(100, 31);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "ＯＫ";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "表名";
            // 
            // textBox_table_name
            // 
            this.textBox_table_name.Location = new System.Drawing.Point(58, 9);
            this.textBox_table_name.Name = "textBox_table_name";
            this.textBox_table_name.ReadOnly = true;
            this.textBox_table_name.Size = new System.Drawing.Size(156, 23);
            this.textBox_table_name.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cb2w);
            this.groupBox1.Controls.Add(this.cb2r);
            this.groupBox1.Location = new System.Drawing.Point(33, 53);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(134, 54);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "レベル２";
            // 
            // cb2w
            // 
            this.cb2w.AutoSize = true;
            this.cb2w.Location = new System.Drawing.Point(84, 26);
            this.cb2w.Name = "cb2w";
            this.cb2w.Size = new System.Drawing.Size(43, 20);
            this.cb2w.TabIndex = 0;
            this.cb2w.Text = "Ｗ";
            this.cb2w.UseVisualStyleBackColor = true;
            // 
            // cb2r
            // 
            this.cb2r.AutoSize = true;
            this.cb2r.Location = new System.Drawing.Point(21, 26);
            this.cb2r.Name = "cb2r";
            this.cb2r.Size = new System.Drawing.Size(43, 20);
            this.cb2r.TabIndex = 0;
            this.cb2r.Text = "Ｒ";
            this.cb2r.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cb3w);
            this.groupBox2.Controls.Add(this.cb3r);
            this.groupBox2.Location = new System.Drawing.Point(173, 53);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(134, 54);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "レベル３";
            // 
            // cb3w
            // 
            this.cb3w.AutoSize = true;
            this.cb3w.Location = new System.Drawing.Point(84, 26);
            this.cb3w.Name = "cb3w";
            this.cb3w.Size = new System.Drawing.Size(43, 20);
            this.cb3w.TabIndex = 0;
            this.cb3w.Text = "Ｗ";
            this.cb3w.UseVisualStyleBackColor = true;
            // 
            // cb3r
            // 
            this.cb3r.AutoSize = true;
            this.cb3r.Location = new System.Drawing.Point(21, 26);
            this.cb3r.Name = "cb3r";
            this.cb3r.Size = new System.Drawing.Size(43, 20);
            this.cb3r.TabIndex = 0;
            this.cb3r.Text = "Ｒ";
            this.cb3r.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cb4w);
            this.groupBox3.Controls.Add(this.cb4r);
            this.groupBox3.Location = new System.Drawing.Point(313, 53);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(134, 54);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "レベル４";
            // 
            // cb4w
            // 
            this.cb4w.AutoSize = true;
            this.cb4w.Location = new System.Drawing.Point(84, 26);
            this.cb4w.Name = "cb4w";
            this.cb4w.Size = new System.Drawing.Size(43, 20);
            this.cb4w.TabIndex = 0;
            this.cb4w.Text = "Ｗ";
            this.cb4w.UseVisualStyleBackColor = true;
            // 
            // cb4r
            // 
            this.cb4r.AutoSize = true;
            this.cb4r.Location = new System.Drawing.Point(21, 26);
            this.cb4r.Name = "cb4r";
            this.cb4r.Size = new System.Drawing.Size(43, 20);
            this.cb4r.TabIndex = 0;
            this.cb4r.Text = "Ｒ";
            this.cb4r.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cb5w);
            this.groupBox4.Controls.Add(this.cb5r);
            this.groupBox4.Location = new System.Drawing.Point(453, 53);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(134, 54);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "レベル５";
            // 
            // cb5w
            // 
            this.cb5w.AutoSize = true;
            this.cb5w.Location = new System.Drawing.Point(84, 26);
            this.cb5w.Name = "cb5w";
            this.cb5w.Size = new System.Drawing.Size(43, 20);
            this.cb5w.TabIndex = 0;
            this.cb5w.Text = "Ｗ";
            this.cb5w.UseVisualStyleBackColor = true;
            // 
            // cb5r
            // 
            this.cb5r.AutoSize = true;
            this.cb5r.Location = new System.Drawing.Point(21, 26);
            this.cb5r.Name = "cb5r";
            this.cb5r.Size = new System.Drawing.Size(43, 20);
            this.cb5r.TabIndex = 0;
            this.cb5r.Text = "Ｒ";
            this.cb5r.UseVisualStyleBackColor = true;
            // 
            // FormTableLevelDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(628, 173);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBox_table_name);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormTableLevelDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "表レベル編集";
            this.Load += new System.EventHandler(this.FormTableLevelDetail_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_table_name;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cb2w;
        private System.Windows.Forms.CheckBox cb2r;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cb3w;
        private System.Windows.Forms.CheckBox cb3r;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cb4w;
        private System.Windows.Forms.CheckBox cb4r;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox cb5w;
        private System.Windows.Forms.CheckBox cb5r;
    }
}
