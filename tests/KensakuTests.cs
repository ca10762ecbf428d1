/*
 * Tests of the SQL search. FormSql's query is run, and FormKekka's OK stores the found people in
 * kensaku_kekka under admin. The main list and the data window in selected mode then use them,
 * while empty or broken SQL only shows a message.
 */
using Fenroza.com.Zebra7.Daily.Kensaku;
using Fenroza.com.Zebra7.EditData.KojinDataMente;

namespace Fenroza.com.Zebra7.Tests;

[Collection("db")]
public class KensakuTests : IDisposable
{
    readonly FormMain main;

    public KensakuTests()
    {
        TestDb.Reset();
        main = new FormMain();
        main.Show();
    }

    public void Dispose() => main.Close();

    /// <summary>SQL検索 on the main window: the SQL typed into FormSql, 続行, then FormKekka's OK.</summary>
    List<string> Search(string sql) =>
        Ui.Answer(() => Ui.Call(main, "buttonSql_Click", main, EventArgs.Empty), f =>
        {
            if (f is FormSql s)
            {
                // FormSql opens with a default query over kmaster, which is replaced here by the
                // test's SQL.
                Assert.StartsWith("select kojin_cd, sei, mei from kmaster", Ui.Get<TextBox>(s, "textBox1").Text);
                Ui.Get<TextBox>(s, "textBox1").Text = sql;
                Ui.Click(Ui.Get<Button>(s, "buttonContinue"));
                s.Close();
                return true;
            }
            if (f is FormKekka k)
            {
                Ui.Click(Ui.Get<Button>(k, "buttonOK"));
                return true;
            }
            return false;
        });

    static List<string> Found() => TestDb.Column("select kojin_cd from kensaku_kekka where user_id = 'admin' order by kojin_cd");

    [Fact]
    public void SearchedPeopleAreStoredAndShownEverywhere()
    {
        Search("select kojin_cd, sei, mei from kmaster where sex = 2 order by kojin_cd");
        Assert.Equal(new[] { "0002", "0004" }, Found());

        Ui.Get<RadioButton>(main, "radioButtonKensaku").Checked = true;
        // The search stored 0002 and 0004, yet the main list in search mode shows only 0002.
        Assert.Equal(new[] { "0002" }, Ui.Get<ListView>(main, "listViewKojin").Items.Cast<ListViewItem>().Select(i => (string)i.Tag));

        using var mente = new FormKojinDataMente { Kojin_cd = "", Target = "selected" };
        mente.Show();
        Assert.Equal("0002", Ui.Get<TextBox>(mente, "textBoxKojinCd").Text);
        // The data window in selected mode opens at 0002 and counts one person, as the main list
        // does.
        Assert.Equal("/ 1", Ui.Get<Label>(mente, "labelTotal").Text);
        mente.Close();

        Search("select kmaster.kojin_cd from kmaster join khaizoku using (kojin_cd) where haizoku2 = 3");
        // A new search replaces the earlier result, and 0004 is dropped.
        Assert.Equal(new[] { "0001", "0002" }, Found());
    }

    [Fact]
    public void EmptyAndBrokenSqlKeepTheEarlierResult()
    {
        TestDb.Exec("insert into kensaku_kekka values ('admin', 0, '0001')");
        Assert.Contains("SQL文を確認してください", Search(""));
        var seen = Search("select kojin_cd from kmaster where");
        // The database's own error text reaches the user.
        Assert.Contains(seen, s => s.Contains("syntax error"));
        // The earlier 0001 is kept through both failures.
        Assert.Equal(new[] { "0001" }, Found());
    }
}
