/*
 * Shows the rows returned by an SQL query in a read-only grid and, when the user confirms,
 * replaces the current user's kensaku_kekka rows with the distinct kojin_cd values of that result.
 * The Sql setter must be called before the form is shown, because the Load handler runs the query
 * once and binds the resulting DataTable to the grid. The OK handler later reads that same table
 * back through the grid's DataSource. The OK button is enabled only when the result has a kojin_cd
 * column.
 */
#nullable disable
using System;
using System.Data;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;

namespace Fenroza.com.Zebra7.Daily.Kensaku;

/// <summary>
/// SQL 検索の結果。OK で見つかった人（kojin_cd）をこのユーザの検索された人（kensaku_kekka）に
/// 置き換える。キャンセルでは前の結果が残る。
/// </summary>
[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public class FormKekka : Form
{
  /// <summary>
  /// Query text run once on Load; it stays empty until the Sql setter is used.
  /// </summary>
  string FSql = "";
  readonly DataGridView dataGridView1;
  readonly Label labelCount;
  readonly Button buttonOK;

  public FormKekka()
  {
    dataGridView1 = new DataGridView { Name = "dataGridView1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
    var panel = new Panel { Dock = DockStyle.Bottom, Height = 45 };
    labelCount = new Label { Name = "labelCount", AutoSize = true, Location = new System.Drawing.Point(12, 14) };
    buttonOK = new Button { Name = "buttonOK", Text = "検索された人にする", Location = new System.Drawing.Point(260, 7), Size = new System.Drawing.Size(180, 31) };
    buttonOK.Click += buttonOK_Click;
    var buttonCancel = new Button { Name = "buttonCancel", Text = "キャンセル", Location = new System.Drawing.Point(460, 7), Size = new System.Drawing.Size(100, 31), DialogResult = DialogResult.Cancel };
    panel.Controls.AddRange(new Control[] { labelCount, buttonOK, buttonCancel });
    Controls.Add(dataGridView1);
    Controls.Add(panel);
    CancelButton = buttonCancel;
    ClientSize = new System.Drawing.Size(600, 400);
    StartPosition = FormStartPosition.CenterParent;
    Text = "検索結果";
    Load += FormKekka_Load;
  }

  public string Sql
  {
    set => FSql = value;
  }

  /// <summary>
  /// SQL がエラーのときはサーバのメッセージを表示して、結果なしで閉じる。
  /// </summary>
  private void FormKekka_Load(object sender, EventArgs e)
  {
    var table = new DataTable();
    // The button is turned off before the query, so it stays off when the form closes on an error
    // or when the result lacks kojin_cd.
    buttonOK.Enabled = false;
    try
    {
      using var da = new NpgsqlDataAdapter(FSql, FormMain.GlobalCon);
      // Only NpgsqlException is caught below, for example a syntax error in typed SQL; any other
      // exception propagates out of Load.
      da.Fill(table);
    }
    catch (NpgsqlException ex)
    {
      MessageBox.Show(ex.Message, "SQLのエラー");
      // Returning right after Close keeps the grid unbound, and a modal form closed this way
      // reports Cancel, so kensaku_kekka is left untouched.
      Close();
      return;
    }
    dataGridView1.DataSource = table;
    labelCount.Text = table.Rows.Count.ToString() + " 人";
    // The check is by column name, so a query such as one selecting only sei and mei still lists
    // rows and a count but cannot be saved.
    buttonOK.Enabled = table.Columns.Contains("kojin_cd");
  }

  private void buttonOK_Click(object sender, EventArgs e)
  {
    // This cast relies on Load having bound a DataTable, which is the only case in which the
    // button was enabled.
    var table = (DataTable)dataGridView1.DataSource;
    using (var tran = FormMain.GlobalCon.BeginTransaction())
    {
      // All of the user's old rows are deleted before inserting; a result with zero rows leaves
      // the user with an empty list.
      using (var cmd = new NpgsqlCommand("delete from kensaku_kekka where user_id = :user_id", FormMain.GlobalCon))
      {
        cmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text)).Value = Program.User_id;
        cmd.ExecuteNonQuery();
      }
      using (var cmd = new NpgsqlCommand("insert into kensaku_kekka (user_id, kensaku_no, kojin_cd) values (:user_id, :kensaku_no, :kojin_cd)", FormMain.GlobalCon))
      {
        cmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text)).Value = Program.User_id;
        // Every inserted row gets kensaku_no 0.
        cmd.Parameters.Add(new NpgsqlParameter("kensaku_no", NpgsqlDbType.Integer)).Value = 0;
        cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
        // 詳細の表と結合した SQL では同じ人が何行も返るので、１人１行にする
        foreach (var kojin_cd in table.Rows.Cast<DataRow>().Select(r => r["kojin_cd"].ToString()).Distinct())
        {
          // A null kojin_cd becomes an empty string through DBNull's ToString, so such rows
          // collapse into one '' entry.
          cmd.Parameters["kojin_cd"].Value = kojin_cd;
          cmd.ExecuteNonQuery();
        }
      }
      // Commit is reached only after the delete and every insert have run without throwing.
      tran.Commit();
    }
    // Setting DialogResult closes the modal form and returns OK to the caller.
    DialogResult = DialogResult.OK;
  }
}
