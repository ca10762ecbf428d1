/*
 * Tests of the per-person data window FormKojinDataMente. Each test opens it for a code and a list
 * of people (all or selected), fills master fields or detail dialogs, and calls handlers. It then
 * checks the stored rows, the user_log lines and the computed values. Admin's reference date
 * 2030-06-01 fixes ages and years of service.
 */
using System.Drawing;
using Fenroza.com.Zebra7.EditData.KojinDataMente;
using Fenroza.com.Zebra7.UserControls;
using NpgsqlTypes;

namespace Fenroza.com.Zebra7.Tests;

[Collection("db")]
public class KojinDataMenteTests : IDisposable
{
    /// <summary>
    /// Set by Open and closed in Dispose; tests that never open the window leave it null.
    /// </summary>
    FormKojinDataMente frm;

    public KojinDataMenteTests()
    {
        TestDb.Reset();
        TestDb.Exec("insert into kijyunbi values ('admin', '2030-06-01')");
    }

    public void Dispose() => frm?.Close();

    FormKojinDataMente Open(string kojinCd = "", string target = "all")
    {
        frm = new FormKojinDataMente { Kojin_cd = kojinCd, Target = target };
        frm.Show();
        return frm;
    }

    T F<T>(string name) => Ui.Get<T>(frm, name);
    void Click(string handler) => Ui.Call(frm, handler, frm, EventArgs.Empty);
    List<string> Rows => F<ListView>("myListView").Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();

    void SelectTab(string name)
    {
        F<TabControl>("tabControl1").SelectedTab = F<TabPage>(name);
    }

    /// <summary>追加 / 修正 on a detail tab, filling FormDetail with <paramref name="fill"/> and pressing ＯＫ.</summary>
    List<string> Detail(string handler, Action<FormDetail> fill) =>
        Ui.Answer(() => Click(handler), Ui.OkTo(f =>
        {
            // button2 is FormDetail's OK. A fill that presses it itself, as the family test does,
            // meets any refusal before this final press.
            if (f is not FormDetail d) return false;
            fill(d);
            Ui.Click(Ui.Get<Button>(d, "button2"));
            return true;
        }));

    /// <summary>
    /// A 30×40 red PNG written to one fixed temp path and overwritten on each call. Its size is
    /// checked again once it is stored as a face image.
    /// </summary>
    static string Png()
    {
        var path = Path.Combine(Path.GetTempPath(), "zebra7-face.png");
        using var b = new Bitmap(30, 40);
        using (var g = Graphics.FromImage(b)) g.Clear(Color.Red);
        b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        return path;
    }

    [Fact]
    public void MainWindowOpensThePersonOfTheDoubleClickedRow()
    {
        var main = new FormMain();
        main.Show();
        var list = Ui.Get<ListView>(main, "listViewKojin");
        // The second row is person 0002, whom the double-click opens.
        list.Items[1].Selected = true;
        string shown = null;
        Ui.Answer(() => Ui.Call(main, "listViewKojin_DoubleClick", main, EventArgs.Empty), f =>
        {
            if (f is not FormKojinDataMente k) return false;
            shown = Ui.Get<TextBox>(k, "textBoxKojinCd").Text;
            k.Close();
            return true;
        });
        main.Close();
        Assert.Equal("0002", shown);
    }

    [Fact]
    public void MasterIsAddedChangedAndDeleted()
    {
        Open();
        var seen = Ui.Answer(() => Click("buttonAdd_Click"), f =>
        {
            if (f is not FormNewKaiinCd n) return false;
            Ui.Get<TextBox>(n, "textBoxKojinCd").Text = "0001";
            Ui.Click(Ui.Get<Button>(n, "buttonOK"));
            Ui.Get<TextBox>(n, "textBoxKojinCd").Text = "0009";
            Ui.Click(Ui.Get<Button>(n, "buttonOK"));
            // 0001 is taken, so the first OK shows the duplicate message and the dialog stays open
            // for the second code, 0009.
            return true;
        });
        Assert.Contains("その個人コードは既に登録されています", seen);
        Assert.Equal("0009", F<TextBox>("textBoxKojinCd").Text);

        F<zTextBox>("ZTBSei").Value = "伊藤";
        F<zTextBox>("ZTBMei").Value = "一郎";
        F<zTextBox>("ZTBKSei").Value = "イトウ";
        F<RadioButton>("RBMale").Checked = true;
        F<DateTimePicker>("ZTBBirthday").Value = new DateTime(1985, 9, 10);
        // Setting a picker's Value raises no Validated event, so the handler is called by hand to
        // recompute age and service.
        Click("ZTBBirthday_Validated");
        // The join date picker holds a date only while it is checked.
        F<DateTimePicker>("ZTBJoinDate").Checked = true;
        F<DateTimePicker>("ZTBJoinDate").Value = new DateTime(2010, 4, 1);
        F<zComboBox>("ZCB_syain_kubun").Selected_item_no = 2;
        F<zComboBox>("ZCB_join_kubun").Selected_item_no = 2;
        F<TextBox>("textBoxFace").Text = Png();
        // 基準日 2030-06-01 に対する年齢と勤続
        Assert.Equal("44", F<zTextBox>("ZTBAgeYY").Text);
        // From 1985-09-10, 44 years reach 2029-09-10 and 8 more months reach 2030-05-10; a ninth
        // month would pass 2030-06-01. From 2010-04-01 the service is 20 full years.
        Assert.Equal("8", F<zTextBox>("ZTBAgeMM").Text);
        Assert.Equal("20", F<zTextBox>("ZTBKeizokuYY").Text);
        // The save runs through Ui.Answer so any message it shows is answered.
        Ui.Answer(() => Click("buttonKMasterOK_Click"));

        Assert.Equal("伊藤|一郎|イトウ|1|1985-09-10|44|20|2|2", TestDb.Column(
            "select sei || '|' || mei || '|' || ksei || '|' || sex || '|' || birthday || '|' || ageyy || '|' || keizokuyy || '|' || syain_kubun || '|' || join_kubun from kmaster where kojin_cd = '0009'").Single());
        // The face is stored as a large object whose oid is held in image_face, and GetImageData
        // reads it back at 30×40.
        Assert.Equal(1L, TestDb.Scalar("select count(*) from pg_largeobject_metadata where oid = (select image_face from kmaster where kojin_cd = '0009')"));
        Assert.Equal(new Size(30, 40), Utils.ClassKojinData.GetImageData(1, 20, "0009").Size);

        Click("buttonChange_Click");
        F<zTextBox>("ZTBMyNumber").Text = "12345";
        seen = Ui.Answer(() => Click("buttonKMasterOK_Click"));
        // A 5-digit マイナンバー is refused with this single message and nothing is saved; a 12-digit
        // one passes.
        Assert.Equal("マイナンバーが12桁ではありません", seen.Single());
        F<zTextBox>("ZTBMyNumber").Text = "123456789012";
        F<zTextBox>("ZTBMei").Value = "二郎";
        Ui.Answer(() => Click("buttonKMasterOK_Click"));
        Assert.Equal("二郎|123456789012", TestDb.Column("select mei || '|' || my_number from kmaster where kojin_cd = '0009'").Single());

        Ui.Answer(() => Click("buttonDelete_Click"), Ui.OkTo());
        Assert.Equal(0L, TestDb.Scalar("select count(*) from kmaster where kojin_cd = '0009'"));
        // One log line is written per save, in order; the refused save writes none.
        Assert.Equal(new[] { "KMaster : add at 0009", "KMaster : change at 0009", "KMaster : Delete at 0009" },
            TestDb.Column("select koui from user_log order by nichiji"));
    }

    [Fact]
    public void TheMasterButtonsActOnTheDisplayedPerson()
    {
        Open("0001");
        var code = F<TextBox>("textBoxKojinCd");
        // a code typed into the box without Enter only searches
        code.Text = "0002";
        Click("buttonChange_Click");
        // Change still edits the displayed 0001, and cancel brings back the stored 太郎.
        Assert.Equal("0001", code.Text);
        F<zTextBox>("ZTBMei").Value = "次郎";
        Click("buttonKMasterCancel_Click");
        Assert.Equal("太郎", F<zTextBox>("ZTBMei").Text);

        // a table that cannot be deleted from undoes every delete
        TestDb.Exec("insert into info_table (table_no, name_j, name_e, use, is_master) values (99, '無し', 'knone', false, false)");
        code.Text = "0002";
        // Table 99 makes the delete throw out of the handler, and all four people remain.
        Assert.ThrowsAny<Exception>(() => Ui.Answer(() => Click("buttonDelete_Click"), Ui.OkTo()));
        Assert.Equal(new[] { "0001", "0002", "0003", "0004" }, TestDb.Column("select kojin_cd from kmaster order by 1"));

        TestDb.Exec("delete from info_table where table_no = 99");
        // The code is again typed without Enter, so this delete removes the displayed 0001, not
        // 0002.
        code.Text = "0002";
        Ui.Answer(() => Click("buttonDelete_Click"), Ui.OkTo());
        Assert.Equal(new[] { "0002", "0003", "0004" }, TestDb.Column("select kojin_cd from kmaster order by 1"));
    }

    [Fact]
    public void NextOnAnEmptyListLeavesTheNextListAtItsFirstPerson()
    {
        Open("", "selected");
        // With no searched people, Next has nowhere to go; switching to RBAll must still show the
        // first person.
        Click("buttonNext_Click");
        F<RadioButton>("RBAll").Checked = true;
        Assert.Equal("0001", F<TextBox>("textBoxKojinCd").Text);
    }

    [Fact]
    public void DetailRowsAreAddedChangedReorderedAndDeleted()
    {
        Open("0002");
        SelectTab("TPKAddr");
        // user_order sets the list order: 東京都 first, 大阪府 second.
        Detail("buttonAdd_Click", d => { Ui.ByTag<zTextBox>(d, "addr1").Value = "東京都"; Ui.ByTag<zTextBox>(d, "user_order").Value = 1; });
        Detail("buttonAdd_Click", d => { Ui.ByTag<zTextBox>(d, "addr1").Value = "大阪府"; Ui.ByTag<zTextBox>(d, "user_order").Value = 2; });
        Assert.Equal(new[] { "東京都", "大阪府" }, TestDb.Column("select addr1 from kaddr where kojin_cd = '0002' order by user_order"));

        var list = F<ListView>("myListView");
        list.Items[1].Selected = true;
        // Row 1 is 大阪府, renamed to 京都府; moving it up and saving the order puts it first.
        Detail("buttonChange_Click", d => Ui.ByTag<zTextBox>(d, "addr1").Value = "京都府");
        list.Items[1].Selected = true;
        Click("buttonItemUp_Click");
        Click("buttonItemOrderSave_Click");
        Assert.Equal(new[] { "京都府", "東京都" }, TestDb.Column("select addr1 from kaddr where kojin_cd = '0002' order by user_order"));

        list.Items[0].Selected = true;
        // Row 0 is now 京都府, so 東京都 remains.
        Ui.Answer(() => Click("buttonDelete_Click"), Ui.OkTo());
        Assert.Equal(new[] { "東京都" }, TestDb.Column("select addr1 from kaddr where kojin_cd = '0002'"));
        // Moving rows and saving the order writes no log line.
        Assert.Equal(new[] { "kaddr : add at 0002", "kaddr : add at 0002", "kaddr : change at 0002", "kaddr : Delete at 0002" },
            TestDb.Column("select koui from user_log order by nichiji"));
    }

    [Fact]
    public void FamilyMoneyAndDepartmentDetailsKeepTheirTypes()
    {
        Open("0002");
        SelectTab("TPKkazoku");
        var seen = Detail("buttonAdd_Click", d =>
        {
            // A new family row starts with the person's surname.
            Assert.Equal("鈴木", Ui.ByTag<zTextBox>(d, "sei").Text);
            Ui.ByTag<zTextBox>(d, "mei").Value = "一太";
            Ui.ByTag<DateTimePicker>(d, "birthday").Value = new DateTime(1960, 1, 20);
            var death = Ui.ByTag<DateTimePicker>(d, "deathday");
            death.Checked = true;
            death.Value = new DateTime(2020, 2, 1);
            Ui.ByTag<zPanelYesNo>(d, "fuyou").CheckYes = true;
            Ui.ByTag<zTextBox>(d, "my_number").Text = "abc";
            Ui.Click(Ui.Get<Button>(d, "button2"));
            Ui.ByTag<zTextBox>(d, "my_number").Text = "";
        });
        // The first OK refuses "abc". Once the number is cleared, Detail's own OK saves the row,
        // with fuyou true from the はい button.
        Assert.Equal("マイナンバーが数値ではありません", seen.Single(s => s.StartsWith("マイナンバー")));
        Assert.Equal("一太|1960-01-20|2020-02-01|true", TestDb.Column("select mei || '|' || birthday || '|' || deathday || '|' || fuyou from kkazoku where kojin_cd = '0002'").Single());

        SelectTab("TPKmoney");
        Detail("buttonAdd_Click", d =>
        {
            var kihonkyu = Ui.ByTag<zTextBox>(d, "kihonkyu");
            kihonkyu.Value = 250000.5m;
            // IsMoney shows the value with separators, while the stored value stays exactly
            // 250000.5.
            Assert.Equal("250,000.5", kihonkyu.Text);
        });
        Assert.Equal(250000.5m, TestDb.Scalar("select kihonkyu from kmoney where kojin_cd = '0002'"));

        SelectTab("TPKHaizoku");
        F<ListView>("myListView").Items[0].Selected = true;
        Detail("buttonChange_Click", d =>
        {
            // The three department combos are taken in name order; picking 営業部 and 営業一課 stores 2
            // and 4, with 1 at the first level.
            var combos = d.Controls.OfType<zComboHaizoku>().OrderBy(c => c.Name).ToList();
            combos[1].SelectedIndex = combos[1].FindStringExact("営業部");
            combos[2].SelectedIndex = combos[2].FindStringExact("営業一課");
        });
        Assert.Equal("1|2|4", TestDb.Column("select haizoku1 || '|' || haizoku2 || '|' || haizoku3 from khaizoku where kojin_cd = '0002'").Single());

        // a name field whose name table is still empty is left out of the row
        TestDb.Exec("delete from meisyou_master where table_no = 7");
        SelectTab("TPKmenkyo");
        Detail("buttonAdd_Click", d => Ui.ByTag<zTextBox>(d, "bangou").Value = "123");
        // With meisyou_master table 7 emptied, the menkyo column is stored as null, shown as the
        // empty part after the bar.
        Assert.Equal("123|", TestDb.Column("select bangou || '|' || coalesce(menkyo::text, '') from kmenkyo where kojin_cd = '0002'").Single());
    }

    [Fact]
    public void KanaSearchFillsSearchedPeople()
    {
        Open();
        F<TextBox>("textBoxKanaKensaku").Text = "ス";
        Click("button2_Click");
        // ス matches only 0002; the search fills kensaku_kekka, switches to RBKensaku and shows
        // that person.
        Assert.Equal(new[] { "0002" }, TestDb.Column("select kojin_cd from kensaku_kekka where user_id = 'admin'"));
        Assert.True(F<RadioButton>("RBKensaku").Checked);
        Assert.Equal("0002", F<TextBox>("textBoxKojinCd").Text);
    }

    [Fact]
    public void ReadOnlyModeDisablesTheEditButtons()
    {
        Program.IsReadOnlyMode = true;
        Open();
        Assert.False(F<Button>("buttonAdd").Enabled);
        Assert.False(F<Button>("buttonChange").Enabled);
        Assert.False(F<Button>("buttonDelete").Enabled);
    }

    [Fact]
    public void ZTextBoxValueIsTypedByDBType()
    {
        var box = new zTextBox { DBType = NpgsqlDbType.Integer };
        box.Value = 12;
        Assert.Equal(12, box.Value);
        box.Value = DBNull.Value;
        // DBNull clears the text, and an empty Integer box reads as 0.
        Assert.Equal(0, box.Value);
        box.DBType = NpgsqlDbType.Numeric;
        box.Text = "1,234.5";
        // The comma is read as a group separator, giving 1234.5.
        Assert.Equal(1234.5m, box.Value);
        box.DBType = NpgsqlDbType.Text;
        box.Value = null;
        // null also clears the text, and a Text box returns "" rather than null.
        Assert.Equal("", box.Value);
    }
}
