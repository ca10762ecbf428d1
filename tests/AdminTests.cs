/*
 * xUnit tests of the administrator screens reached from FormMain, run against a freshly reset test
 * database. Each test shows a new main window, calls button handlers directly, and answers the
 * dialogs they open through Ui.Answer callbacks. It then checks what the screens show and what the
 * tables hold. The db collection keeps these tests from running alongside the other classes that
 * share the database.
 */
using Fenroza.com.Zebra7.EditData.KojinDataMente;
using Fenroza.com.Zebra7.Kanrisya;
using Fenroza.com.Zebra7.UserControls;

namespace Fenroza.com.Zebra7.Tests;

[Collection("db")]
public class AdminTests : IDisposable
{
    readonly FormMain main;

    public AdminTests()
    {
        TestDb.Reset();
        main = new FormMain();
        main.Show();
    }

    public void Dispose() => main.Close();

    /// <summary>
    /// The button is found by the handler name without _Click and passed as sender, as if it had
    /// been clicked.
    /// </summary>
    List<string> Open(string handler, Func<Form, bool> answer) =>
        Ui.Answer(() => Ui.Call(main, handler, Ui.Find<Button>(main, handler.Replace("_Click", "")), EventArgs.Empty), answer);

    static void Select(ListView list, string first) =>
        list.Items.Cast<ListViewItem>().First(i => i.Text == first).Selected = true;

    /// <summary>The detail tab's FormDetail in add mode, as 追加 opens it, to read its labels and combos.</summary>
    static T WithDetail<T>(int table, Func<FormDetail, T> read)
    {
        using var d = new FormDetail { Table_no = table, Mode = "add", Kojin_cd = "0001" };
        d.Show();
        // The form is shown before read runs, so the controls it builds on load are in place; it
        // is closed again afterwards.
        var result = read(d);
        d.Close();
        return result;
    }

    [Fact]
    public void OnlyTheAdministratorGetsTheAdminTab()
    {
        static List<string> Tabs(FormMain f) => Ui.Get<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(t => t.Text).ToList();
        Assert.Contains("管理者", Tabs(main));

        // Program.User_id is read when a window is built, so user3's view needs a second FormMain,
        // which has five tabs and no 管理者 tab.
        Program.User_id = "user3";
        using var other = new FormMain();
        other.Show();
        Assert.Equal(new[] { "個人データ管理", "検索", "分析", "印刷", "ライセンス" }, Tabs(other));
        // Find with searchAllChildren true looks through every nested control, so the button is
        // absent from the whole window.
        Assert.Empty(other.Controls.Find("buttonInfoTableField", true));
        other.Close();
    }

    [Fact]
    public void RenamedTablesAndFieldsShowInTheDataScreens()
    {
        Open("buttonInfoTableField_Click", Ui.OkTo(f =>
        {
            switch (f)
            {
                case FormInfoTableField t:
                    Select(Ui.Get<ListView>(t, "LVTable"), "2");
                    Ui.Click(Ui.Get<Button>(t, "button2"));
                    // Once the table dialog opened by button2 closes, the field list is empty,
                    // just as it is after the table row is deselected. Table 2 is therefore
                    // selected again before field 5 is picked for button3.
                    Assert.Empty(Ui.Get<ListView>(t, "LVField").Items);
                    Select(Ui.Get<ListView>(t, "LVTable"), "2");
                    Ui.Get<ListView>(t, "LVTable").SelectedItems[0].Selected = false;
                    Assert.Empty(Ui.Get<ListView>(t, "LVField").Items);
                    Select(Ui.Get<ListView>(t, "LVTable"), "2");
                    Select(Ui.Get<ListView>(t, "LVField"), "5");
                    Ui.Click(Ui.Get<Button>(t, "button3"));
                    t.Close();
                    return true;
                case FormInfoTableDetail d:
                    Ui.Get<TextBox>(d, "textBox_name_j").Text = "現住所";
                    Ui.Click(Ui.Get<Button>(d, "buttonOk"));
                    return true;
                case FormInfoFieldDetail d:
                    Ui.Get<TextBox>(d, "textBox_name_j").Text = "住所１";
                    Ui.Click(Ui.Get<Button>(d, "buttonOk"));
                    return true;
            }
            return false;
        }));

        // Both data screens are built after the renames and show the new names: the address tab's
        // text, and a label of FormDetail for table 2.
        using var mente = new FormKojinDataMente { Kojin_cd = "", Target = "all" };
        mente.Show();
        Assert.Equal("現住所", Ui.Get<TabPage>(mente, "TPKAddr").Text);
        mente.Close();
        Assert.Contains("住所１", WithDetail(2, d => d.Controls.OfType<Label>().Select(l => l.Text).ToList()));
    }

    [Fact]
    public void FixedValuesAreAddedRenamedAndDeleted()
    {
        var table = Ui.Get<zComboBoxTable>(main, "zComboBoxTableKiteichi");
        table.SelectedIndex = table.FindStringExact("家族");
        Assert.Equal("続柄", Ui.Get<ComboBox>(main, "comboBoxKiteichiField").Text);
        var items = Ui.Get<zComboBox>(main, "zComboBoxKiteichiItem");

        // All three buttons share buttonKiteichi_Click, which tells add, change and delete apart
        // by the sender. A null name leaves the dialog text as it is. A dialog not closed with OK,
        // as on the empty-name error, is closed here so the call returns.
        List<string> Kiteichi(string button, string name) => Ui.Answer(() => Ui.Call(main, "buttonKiteichi_Click", Ui.Find<Button>(main, button), EventArgs.Empty), f =>
        {
            if (f is not FormKiteichiDetail k) return false;
            if (name != null) Ui.Get<TextBox>(k, "textBoxItemName").Text = name;
            Ui.Click(Ui.Get<Button>(k, "buttonOk"));
            if (k.DialogResult != DialogResult.OK) k.Close();
            return true;
        });

        Assert.Contains("名称を空欄にはできません", Kiteichi("buttonKiteichiAdd", ""));
        Kiteichi("buttonKiteichiAdd", "祖父");
        // The added 祖父 is item 5: the count rises from 4 to 5, and the delete below brings it back
        // to 4.
        Assert.Equal(5, items.Items.Count);
        Assert.Contains("祖父", WithDetail(6, d => Ui.ByTag<zComboBox>(d, "zokugara").Items.Cast<object>().Select(i => Ui.ByTag<zComboBox>(d, "zokugara").GetItemText(i)).ToList()));

        items.Selected_item_no = 5;
        Kiteichi("buttonKiteichiChange", "祖母");
        Assert.Equal("祖母", TestDb.Scalar("select item_name from meisyou_master where table_no = 6 and field_no = 6 and item_no = 5"));

        items.Selected_item_no = 5;
        Kiteichi("buttonKiteichiDelete", null);
        Assert.Equal(4, items.Items.Count);
        // The count leaves out field_no, so no field of table 6 keeps an item 5.
        Assert.Equal(0L, TestDb.Scalar("select count(*) from meisyou_master where table_no = 6 and item_no = 5"));
    }

    [Fact]
    public void ALevel3UserLosesATabWhoseReadFlagIsCleared()
    {
        var table = Ui.Get<zComboBoxTable>(main, "zComboBoxTableLevel");
        table.SelectedIndex = table.FindStringExact("給与");
        Open("buttonTableLevel_Click", f =>
        {
            if (f is not FormTableLevelDetail l) return false;
            // cb3r is level 3's read flag on 給与, table 13, which the query below reads as
            // level_3_r.
            Assert.True(Ui.Get<CheckBox>(l, "cb3r").Checked);
            Ui.Get<CheckBox>(l, "cb3r").Checked = false;
            Ui.Click(Ui.Get<Button>(l, "buttonOk"));
            return true;
        });
        Assert.Equal(false, TestDb.Scalar("select level_3_r from info_table where table_no = 13"));

        // A data window built under user3 then leaves out 給与 but keeps 家族, so only the cleared
        // table is hidden.
        Program.User_id = "user3";
        using var mente = new FormKojinDataMente { Kojin_cd = "", Target = "all" };
        mente.Show();
        var tabs = Ui.Get<TabControl>(mente, "tabControl1").TabPages.Cast<TabPage>().Select(t => t.Text).ToList();
        mente.Close();
        Assert.DoesNotContain("給与", tabs);
        Assert.Contains("家族", tabs);
    }

    [Fact]
    public void CurrUserListsAndReleasesLoggedInUsers()
    {
        TestDb.Exec("insert into curr_user values ('admin', 'pc1', now()), ('user3', 'pc2', now())");
        List<string> shown = null;
        Open("buttonCurrUser_Click", Ui.OkTo(f =>
        {
            if (f is not FormCurrUser c) return false;
            var list = Ui.Get<ListView>(c, "listView1");
            // Rows are matched by Tag, the user id, because the first column shows a group name
            // such as 管理者. Sorting makes the check independent of row order.
            shown = list.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).OrderBy(s => s).ToList();
            list.Items.Cast<ListViewItem>().First(i => (string)i.Tag == "user3").Selected = true;
            Ui.Call(c, "buttonDelete_Click", c, EventArgs.Empty);
            c.Close();
            return true;
        }));
        Assert.Equal(new[] { "一般利用者|pc2", "管理者|pc1" }, shown);
        Assert.Equal(new[] { "admin" }, TestDb.Column("select user_id from curr_user"));
    }

    [Fact]
    public void ReadOnlyModeDisablesTheTableAndFieldEditors()
    {
        // The flag is static and set before the form is built, so both edit buttons start
        // disabled.
        Program.IsReadOnlyMode = true;
        using var frm = new FormInfoTableField();
        frm.Show();
        Assert.False(Ui.Get<Button>(frm, "button2").Enabled);
        Assert.False(Ui.Get<Button>(frm, "button3").Enabled);
        frm.Close();
    }
}
