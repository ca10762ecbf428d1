#nullable disable
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Fenroza.com.Zebra7.Analyze;

partial class FormPyramid
{
  private System.ComponentModel.IContainer components;
  private Button buttonClose;
  private Chart chart1;
  private CheckBox checkBox1;
  private CheckBox checkBox2;
  private CheckBox checkBox3;
  private ComboBox comboBoxSelect;
  private ToolTip toolTip1;
  private RadioButton RBAll;
  private RadioButton RBSelected;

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
    components = new System.ComponentModel.Container();
    var chartArea1 = new ChartArea();
    var legend1 = new Legend();
    var series1 = new Series();
    var series2 = new Series();
    var series3 = new Series();
    buttonClose = new Button();
    chart1 = new Chart();
    checkBox1 = new CheckBox();
    checkBox2 = new CheckBox();
    checkBox3 = new CheckBox();
    comboBoxSelect = new ComboBox();
    toolTip1 = new ToolTip(components);
    RBAll = new RadioButton();
    RBSelected = new RadioButton();
    ((System.ComponentModel.ISupportInitialize)chart1).BeginInit();
    SuspendLayout();
    //
    // buttonClose
    //
    buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    buttonClose.Location = new Point(511, 399);
    buttonClose.Margin = new Padding(4);
    buttonClose.Name = "buttonClose";
    buttonClose.Size = new Size(100, 31);
    buttonClose.TabIndex = 0;
    buttonClose.Text = "閉じる";
    buttonClose.UseVisualStyleBackColor = true;
    buttonClose.Click += buttonClose_Click;
    //
    // chart1
    //
    chart1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    chartArea1.AxisX.Title = "年齢（歳）";
    chartArea1.AxisY.Title = "人数（人）";
    chartArea1.Name = "ChartArea1";
    chart1.ChartAreas.Add(chartArea1);
    legend1.Name = "Legend1";
    chart1.Legends.Add(legend1);
    chart1.Location = new Point(12, 43);
    chart1.Name = "chart1";
    series1.ChartArea = "ChartArea1";
    series1.Legend = "Legend1";
    series1.Name = "男性";
    series2.ChartArea = "ChartArea1";
    series2.Legend = "Legend1";
    series2.Name = "女性";
    series3.ChartArea = "ChartArea1";
    series3.Legend = "Legend1";
    series3.Name = "合計";
    chart1.Series.Add(series1);
    chart1.Series.Add(series2);
    chart1.Series.Add(series3);
    chart1.Size = new Size(600, 349);
    chart1.TabIndex = 1;
    chart1.Text = "chart1";
    chart1.MouseDown += chart1_MouseDown;
    //
    // checkBox1
    //
    checkBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    checkBox1.AutoSize = true;
    checkBox1.Checked = true;
    checkBox1.CheckState = CheckState.Checked;
    checkBox1.Location = new Point(55, 413);
    checkBox1.Name = "checkBox1";
    checkBox1.Size = new Size(59, 20);
    checkBox1.TabIndex = 2;
    checkBox1.Text = "男性";
    checkBox1.UseVisualStyleBackColor = true;
    checkBox1.Click += checkBox1_Click;
    //
    // checkBox2
    //
    checkBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    checkBox2.AutoSize = true;
    checkBox2.Checked = true;
    checkBox2.CheckState = CheckState.Checked;
    checkBox2.Location = new Point(120, 413);
    checkBox2.Name = "checkBox2";
    checkBox2.Size = new Size(59, 20);
    checkBox2.TabIndex = 3;
    checkBox2.Text = "女性";
    checkBox2.UseVisualStyleBackColor = true;
    checkBox2.Click += checkBox1_Click;
    //
    // checkBox3
    //
    checkBox3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    checkBox3.AutoSize = true;
    checkBox3.Checked = true;
    checkBox3.CheckState = CheckState.Checked;
    checkBox3.Location = new Point(185, 413);
    checkBox3.Name = "checkBox3";
    checkBox3.Size = new Size(59, 20);
    checkBox3.TabIndex = 4;
    checkBox3.Text = "合計";
    checkBox3.UseVisualStyleBackColor = true;
    checkBox3.Click += checkBox1_Click;
    //
    // comboBoxSelect
    //
    comboBoxSelect.DropDownStyle = ComboBoxStyle.DropDownList;
    comboBoxSelect.FormattingEnabled = true;
    comboBoxSelect.Items.AddRange(new object[] { "年齢分布", "勤続年数分布", "現先での在籍年数分布", "現役職での在籍年数分布" });
    comboBoxSelect.Location = new Point(166, 12);
    comboBoxSelect.Name = "comboBoxSelect";
    comboBoxSelect.Size = new Size(293, 24);
    comboBoxSelect.TabIndex = 5;
    comboBoxSelect.SelectedIndexChanged += comboBoxSelect_SelectedIndexChanged;
    //
    // RBAll
    //
    RBAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    RBAll.AutoSize = true;
    RBAll.Checked = true;
    RBAll.Location = new Point(305, 413);
    RBAll.Name = "RBAll";
    RBAll.Size = new Size(58, 20);
    RBAll.TabIndex = 6;
    RBAll.TabStop = true;
    RBAll.Text = "全員";
    RBAll.UseVisualStyleBackColor = true;
    RBAll.Click += RBAll_Click;
    //
    // RBSelected
    //
    RBSelected.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    RBSelected.AutoSize = true;
    RBSelected.Location = new Point(369, 413);
    RBSelected.Name = "RBSelected";
    RBSelected.Size = new Size(122, 20);
    RBSelected.TabIndex = 7;
    RBSelected.Text = "検索された人";
    RBSelected.UseVisualStyleBackColor = true;
    RBSelected.Click += RBAll_Click;
    //
    // FormPyramid
    //
    AutoScaleDimensions = new SizeF(8F, 16F);
    AutoScaleMode = AutoScaleMode.None;
    ClientSize = new Size(624, 443);
    Controls.Add(RBSelected);
    Controls.Add(RBAll);
    Controls.Add(comboBoxSelect);
    Controls.Add(checkBox3);
    Controls.Add(checkBox2);
    Controls.Add(checkBox1);
    Controls.Add(chart1);
    Controls.Add(buttonClose);
    Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, 128);
    Margin = new Padding(4);
    Name = "FormPyramid";
    StartPosition = FormStartPosition.CenterScreen;
    Text = "分布グラフ";
    Load += FormPyramid_Load;
    ((System.ComponentModel.ISupportInitialize)chart1).EndInit();
    ResumeLayout(false);
    PerformLayout();
  }
}
