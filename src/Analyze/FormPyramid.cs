/*
 * Draws distribution charts of headcount per year of age or per year of tenure, as three series in
 * a fixed order: male at 0, female at 1 and total at 2. Picking a combo box entry sets the table,
 * the date column and the axis units in shared fields, then reloads all three series. Entries 0
 * and 1 run a query on the table's date field. Entries 2 and 3 instead take each person's
 * highest-eda row. The radio buttons narrow every query to the current user's search results, and
 * the check boxes only show or hide series.
 */
#nullable disable
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Npgsql;
using Fenroza.com.Zebra7.Properties;
using NpgsqlTypes;

namespace Fenroza.com.Zebra7.Analyze;

[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public partial class FormPyramid : Form
{
  /// <summary>
  /// SQL fragments spliced into the query text by GetDataSimpleSub. Only table is read by
  /// MKsqlComp.
  /// </summary>
  string field = "";
  string table = "";
  /// <summary>
  /// Unit suffixes used only in the tooltip built by chart1_MouseDown.
  /// </summary>
  string x_unit = "";
  string y_unit = "";

  public FormPyramid()
  {
    InitializeComponent();
  }

  void buttonClose_Click(object sender, EventArgs e)
  {
    Close();
  }

  /// <summary>
  /// Fills series pos with a count per whole year between the reference date and the chosen date
  /// column. _sex is a bare condition, or empty for the total.
  /// </summary>
  void GetDataSimpleSub(string _sex, int pos)
  {
    var sql =
      "select extract(year from age(kijyunbi.kijyunbi, " + table + "." + field + ")) as ageyy, count(*) as cnt from kijyunbi, " + table;
    var postStr =
      " group by 1 order by ageyy";

    var conditionElements = new System.Collections.Generic.List<string>();
    // An empty _sex is dropped by the Where filter below, so the total series gets no stray "and".
    conditionElements.Add(_sex);
    conditionElements.Add(
      "kijyunbi.user_id = :user_id");

    // With the setting off, people who left on or before the reference date are excluded.
    if (!Settings.Default.IncludeRetired)
    {
      conditionElements.Add(
        "(kmaster.quitdate is null or kmaster.quitdate > kijyunbi.kijyunbi)");
    }

    if (!Settings.Default.IncludeNotEnter)
    {
      conditionElements.Add("kmaster.joindate <= kijyunbi.kijyunbi");
    }

    var join_kekka = "";
    // Both conditions bind the same :user_id, so one parameter covers both.
    if (RBSelected.Checked)
    {
      join_kekka = " join kensaku_kekka using (kojin_cd) ";
      conditionElements.Add("kensaku_kekka.user_id = :user_id");
    }

    var com2 = new NpgsqlCommand(
      sql + join_kekka + " where " + string.Join(" and ", conditionElements.Where(s => !string.IsNullOrEmpty(s))) + postStr,
      FormMain.GlobalCon);

    com2.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
    com2.Parameters["user_id"].Value = Program.User_id;

    using var dr2 = com2.ExecuteReader(CommandBehavior.Default);
    try
    {
      chart1.Series[pos].Points.DataBindXY(dr2, "ageyy", dr2, "cnt");
    }
    finally
    {
      dr2.Close();
    }
  }

  void GetDataSimple()
  {
    GetDataSimpleSub(" sex = 1", 0);
    GetDataSimpleSub(" sex = 2", 1);
    GetDataSimpleSub("", 2);
  }

  /// <summary>
  /// Counts people by years from hatsureibi to the reference date, using only the row with the
  /// highest eda per kojin_cd.
  /// </summary>
  void MKsqlComp(string sex_type, int pos)
  {
    var sql =
      "select date_part('year', age(kijyunbi.kijyunbi, " + table + ".hatsureibi)) as yy, count(*) as cnt from " +
       table + ", ( select kojin_cd, max(eda) as max_eda from " + table + " group by kojin_cd ) tbl, kijyunbi, kmaster ";
    // sex_type sits between two conditions, so it must end in a space. For example, "and
    // kmaster.sex = 1 " gives "...kmaster.kojin_cd and kmaster.sex = 1 and...", and " " gives
    // nothing extra.
    var whereStr =
      "where " + table + ".kojin_cd = tbl.kojin_cd  and " + table + ".kojin_cd = kmaster.kojin_cd " + sex_type + "and " + table +
      ".eda = tbl.max_eda and kijyunbi.user_id = :user_id ";
    var postStr = " group by yy ";

    var conditionalStr = "";
    if (!Settings.Default.IncludeRetired)
    {
      conditionalStr =
        " and (kmaster.quitdate is null or kmaster.quitdate > kijyunbi.kijyunbi)";
    }

    if (!Settings.Default.IncludeNotEnter)
    {
      conditionalStr += " and kmaster.joindate <= kijyunbi.kijyunbi ";
    }

    var join_kekka = "";
    if (RBSelected.Checked)
    {
      join_kekka = " join kensaku_kekka using (kojin_cd) ";
      conditionalStr += " and kensaku_kekka.user_id = :user_id ";
    }

    var com1 = new NpgsqlCommand(sql + join_kekka + whereStr + conditionalStr + postStr, FormMain.GlobalCon);
    com1.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
    com1.Parameters["user_id"].Value = Program.User_id;

    using var dr = com1.ExecuteReader(CommandBehavior.Default);

    try
    {
      chart1.Series[pos].Points.DataBindXY(dr, "yy", dr, "cnt");
    }
    finally
    {
      dr.Close();
    }
  }

  void GetDataComp()
  {
    MKsqlComp("and kmaster.sex = 1 ", 0);
    MKsqlComp("and kmaster.sex = 2 ", 1);
    MKsqlComp(" ", 2);
  }

  /// <summary>
  /// Any index outside 0–3, such as -1, loads nothing.
  /// </summary>
  void GetData(int _no)
  {
    if (_no == 0 || _no == 1)
    {
      GetDataSimple();
    }
    else if (_no == 2 || _no == 3)
    {
      GetDataComp();
    }
  }

  private void FormPyramid_Load(object sender, EventArgs e)
  {
    // The designer sets no initial selection, so this assignment fires SelectedIndexChanged and
    // causes the first data load.
    comboBoxSelect.SelectedIndex = 0;
  }

  private void checkBox1_Click(object sender, EventArgs e)
  {
    if (sender is not CheckBox cb)
    {
      return;
    }

    // cb.Text is used as the series name, so the check box texts must match the series names set
    // in the designer.
    if (cb.Checked)
    {
      chart1.Series[cb.Text].Enabled = true;
    }
    else
    {
      chart1.Series[cb.Text].Enabled = false;
    }
  }

  private void comboBoxSelect_SelectedIndexChanged(object sender, EventArgs e)
  {
    if (sender is not ComboBox cb)
    {
      return;
    }

    // The fields must be set before GetData, because the queries are built from them.
    if (cb.SelectedIndex == 0)
    {
      field = "birthday";
      table = "kmaster";
      x_unit = "歳";
      y_unit = "人";

      chart1.ChartAreas[0].AxisX.Title = "年齢（歳）";
    }
    else if (cb.SelectedIndex == 1)
    {
      field = "joindate";
      table = "kmaster";
      x_unit = "年";
      y_unit = "人";

      chart1.ChartAreas[0].AxisX.Title = "勤続年数（年）";
    }
    else if (cb.SelectedIndex == 2)
    {
      x_unit = "年";
      y_unit = "人";
      chart1.ChartAreas[0].AxisX.Title = "現" + Program.HaizokuName + "先での在籍年数（年）";
      table = "khaizoku";
    }
    else if (cb.SelectedIndex == 3)
    {
      x_unit = "年";
      y_unit = "人";
      chart1.ChartAreas[0].AxisX.Title = "現役職での在籍年数（年）";
      table = "kyakusyoku";
    }

    GetData(cb.SelectedIndex);
  }

  // =================================
  // 　マウスがグラフをクリックしたとき
  // =================================
  private void chart1_MouseDown(object sender, MouseEventArgs e)
  {
    var hit = chart1.HitTest(e.X, e.Y);
    // PointIndex is negative when the click misses every data point. A hit on the male series at
    // 35 with 12 people shows "男性：35歳,12人".
    if (hit.PointIndex >= 0)
    {
      var p = (DataPoint)hit.Object;
      var tmpStr = hit.Series.Name + "：" + p.XValue + x_unit + "," + p.YValues[0] + y_unit;

      toolTip1.SetToolTip(chart1, tmpStr);
    }
  }

  /// <summary>
  /// Both radio buttons share this handler and reload the current selection, so the search-result
  /// filter is applied again.
  /// </summary>
  private void RBAll_Click(object sender, EventArgs e)
  {
    GetData(comboBoxSelect.SelectedIndex);
  }
}
