/*
 * Drives the main window against a reset database: the people list and its columns, the include
 * options, the reference date, the guide, and what closing the window releases. The constructor
 * inserts a user_log row 40 days old and a current one before FormMain opens, so the first test
 * can see that startup kept only the new row. Setting a check box or the date picker acts at once,
 * and the tests read the results back from the list, the database or reloaded Settings. Dispose
 * closes the window, which the last test relies on to clear this computer's curr_user row.
 */
using Fenroza.com.Zebra7.EditData.KojinList;
using Fenroza.com.Zebra7.Properties;

namespace Fenroza.com.Zebra7.Tests;

[Collection("db")]
public class MainTests : IDisposable
{
    /// <summary>
    /// Each test gets its own window, because xUnit creates a new instance of the class for every
    /// test.
    /// </summary>
    readonly FormMain main;

    public MainTests()
    {
        TestDb.Reset();
        TestDb.Exec("insert into user_log values (now() - interval '40 days', 'admin', 'pc', 'old'), (now(), 'admin', 'pc', 'new')");
        main = new FormMain();
        main.Show();
    }

    public void Dispose() => main.Close();

    ListView List => Ui.Get<ListView>(main, "listViewKojin");
    /// <summary>
    /// The people codes come from each item's Tag and keep the list's order.
    /// </summary>
    List<string> Codes => List.Items.Cast<ListViewItem>().Select(i => (string)i.Tag).ToList();
    List<string> Headers => List.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToList();

    [Fact]
    public void ListShowsTheUsersColumnsAndFormSetKlistItemsChangesThem()
    {
        Assert.Equal(new[] { "個人コード", "姓", "名" }, Headers);
        Assert.Equal(new[] { "0001", "0002" }, Codes);
        Assert.Equal("山田", List.Items[0].SubItems[1].Text);
        // 起動時：ログの自動削除と、基準日の行
        Assert.Equal(new[] { "new" }, TestDb.Column("select koui from user_log"));
        // Startup also stored today as the admin user's reference date.
        Assert.Equal(DateTime.Today, TestDb.Scalar("select kijyunbi from kijyunbi where user_id = 'admin'"));

        // Only FormSetKlistItems is answered: 配属．所属2 is moved across with Add and confirmed, which
        // adds the 所属2 column, and the first person's two values are joined with a comma.
        Ui.Answer(() => Ui.Call(main, "buttonKlistItems_Click", main, EventArgs.Empty), f =>
        {
            if (f is not FormSetKlistItems k) return false;
            var left = Ui.Get<ListBox>(k, "listBoxLeft");
            left.SelectedIndex = left.FindStringExact("配属．所属2");
            Ui.Click(Ui.Get<Button>(k, "buttonAdd"));
            Ui.Click(Ui.Get<Button>(k, "buttonOk"));
            return true;
        });

        Assert.Equal(new[] { "個人コード", "姓", "名", "所属2" }, Headers);
        Assert.Equal("総務部, 営業部", List.Items[0].SubItems[3].Text);
    }

    [Fact]
    public void IncludeOptionsAddRetiredAndNotYetJoinedPeople()
    {
        // Checking the box reloads the list at once and stores the choice: 0003 appears only with
        // retired people included, and 0004 only with people not yet joined.
        Ui.Get<CheckBox>(main, "checkBoxIncludeRetired").Checked = true;
        Assert.Equal(new[] { "0001", "0002", "0003" }, Codes);
        Assert.True(Settings.Default.IncludeRetired);

        Ui.Get<CheckBox>(main, "checkBoxIncludeRetired").Checked = false;
        Ui.Get<CheckBox>(main, "checkBoxIncludeNotEnter").Checked = true;
        Assert.Equal(new[] { "0001", "0002", "0004" }, Codes);
        // Reload rereads the saved settings, so these asserts show the choices were saved and not
        // just held in memory.
        Settings.Default.Reload();
        Assert.True(Settings.Default.IncludeNotEnter);
        Assert.False(Settings.Default.IncludeRetired);
    }

    [Fact]
    public void ANewKijyunbiIsStoredAndRecomputesAges()
    {
        // Picking a date stores it for admin and recomputes ageyy, agemm and keizokuyy in kmaster,
        // so 0001 becomes 50 years and 1 month old with 25 years of service.
        Ui.Get<DateTimePicker>(main, "dateTimePickerKijyunbi").Value = new DateTime(2030, 5, 1);

        Assert.Equal(new DateTime(2030, 5, 1), TestDb.Scalar("select kijyunbi from kijyunbi where user_id = 'admin'"));
        Assert.Equal(50, TestDb.Scalar("select ageyy from kmaster where kojin_cd = '0001'"));
        Assert.Equal(1, TestDb.Scalar("select agemm from kmaster where kojin_cd = '0001'"));
        Assert.Equal(25, TestDb.Scalar("select keizokuyy from kmaster where kojin_cd = '0001'"));
        // 2030-04-01 に入社した人が一覧に入る
        Assert.Equal(new[] { "0001", "0002", "0004" }, Codes);
    }

    [Fact]
    public void GuideCountsDepartmentsAndPeopleAndRemembersItsCheckBox()
    {
        // The guide shows the counts read from the database, and checking its box saves
        // GuideShowNext as "yes". Assert.Single shows that only the one guide window was handled.
        var seen = Ui.Answer(() => Ui.Call(main, "ShowGuide", main, EventArgs.Empty), f =>
        {
            if (f is not FormGuide g) return false;
            Assert.Contains("5件", Ui.Get<Label>(g, "labelHaizoku").Text);
            Assert.Contains("4件", Ui.Get<Label>(g, "labelKmaster").Text);
            Ui.Get<CheckBox>(g, "checkBoxShowNext").Checked = true;
            g.Close();
            return true;
        });
        Assert.Single(seen);
        Settings.Default.Reload();
        Assert.Equal("yes", Settings.Default.GuideShowNext);
    }

    [Fact]
    public void ClosingTheMainWindowReleasesThisComputer()
    {
        // The curr_user row is keyed by this computer's host name; count(*) comes back as a long,
        // so 0L is expected after closing.
        TestDb.Exec("insert into curr_user values ('admin', :host, now())", ("host", System.Net.Dns.GetHostName()));
        main.Close();
        Assert.Equal(0L, TestDb.Scalar("select count(*) from curr_user"));
    }
}
