/*
 * Tests of calculated columns. Formulas are saved into kcalc columns through FormKeisanDetail,
 * then run by FormDoIt for all people, searched people or a code range. The kcalc rows are read
 * back joined with bars, and admin's reference date 2030-06-01 fixes the date results.
 */
using System.Collections.Generic;
using Fenroza.com.Zebra7.EditData.Keisan;
using Fenroza.com.Zebra7.UserControls;

namespace Fenroza.com.Zebra7.Tests;

[Collection("db")]
public class KeisanTests : IDisposable
{
    readonly FormMain main;

    public KeisanTests()
    {
        TestDb.Reset();
        TestDb.Exec("insert into kijyunbi values ('admin', '2030-06-01')");
        TestDb.Exec("insert into kkenshin (kojin_cd, eda, jisshibi, shinchou) values ('0001', 1, '2029-04-01', 170.5), ('0002', 1, '2029-04-01', 158)");
        main = new FormMain();
        main.Show();
    }

    public void Dispose() => main.Close();

    /// <summary>計算式の編集：the main window's kcalc column, then FormKeisanDetail as a user fills it.</summary>
    List<string> Edit(string column, string type, string title, string formula)
    {
        var combo = Ui.Get<zComboBoxField>(main, "comboBoxKeisanField");
        combo.SelectedIndex = combo.FindStringExact(column);
        // The combo picks the kcalc column. A dialog left open by a rejected formula is closed
        // here so the call returns.
        return Ui.Answer(() => Ui.Call(main, "buttonKeisanDetail_Click", main, EventArgs.Empty), Ui.OkTo(f =>
        {
            if (f is not FormKeisanDetail d) return false;
            var types = Ui.Get<ComboBox>(d, "comboBoxCalcType");
            types.SelectedItem = types.Items.Cast<KeyValuePair<string, string>>().First(i => i.Value == type);
            Ui.Get<TextBox>(d, "textBoxTitle").Text = title;
            Ui.Get<TextBox>(d, "textBoxExp").Text = formula;
            Ui.Click(Ui.Get<Button>(d, "buttonOk"));
            if (d.DialogResult != DialogResult.OK) d.Close();
            return true;
        }));
    }

    /// <summary>
    /// target names the radio button for all people, searched people or a code range; from and to
    /// give that range.
    /// </summary>
    List<string> Run(string target, bool delete, string from = "", string to = "") =>
        Ui.Answer(() => Ui.Call(main, "buttonDoIt_Click", main, EventArgs.Empty), Ui.OkTo(f =>
        {
            if (f is not FormDoIt d) return false;
            Ui.Get<RadioButton>(d, target).Checked = true;
            Ui.Get<RadioButton>(d, delete ? "radioButtonDel" : "radioButtonAdd").Checked = true;
            Ui.Get<TextBox>(d, "textBoxFrom").Text = from;
            Ui.Get<TextBox>(d, "textBoxTo").Text = to;
            Ui.Click(Ui.Get<Button>(d, "buttonStart"));
            d.Close();
            return true;
        }));

    static List<string> Kcalc() =>
        TestDb.Column("select kojin_cd || '|' || eda || '|' || coalesce(calc1, '') || '|' || coalesce(calc2, '') || '|' || coalesce(calc3, '') || '|' || coalesce(calc4, '') from kcalc order by kojin_cd, eda");

    [Fact]
    public void FourFormulaKindsGiveTheirValuesForEachTargetAndMode()
    {
        Edit("計算1", "text", "氏名", "個人マスタ.姓 + 個人マスタ.名");
        Edit("計算2", "numeric", "標準体重", "( 健康診断.身長 - 100 ) * 0.9");
        Edit("計算3", "date", "年齢", "基準日 - 個人マスタ.生年月日");
        Edit("計算4", "date", "一年後", "個人マスタ.入社日 + 1年");
        Assert.Equal("氏名", TestDb.Scalar("select name_j from info_field where table_no = 22 and field_no = 3"));

        Assert.Contains("計算終了", Run("radioButtonAll", true));
        // Heights 170.5 and 158 give (170.5 − 100) × 0.9 = 63.45 and (158 − 100) × 0.9 = 52.2.
        // 0003 and 0004 have no check-up row, and their −90 equals (0 − 100) × 0.9.
        Assert.Equal(new[] {
            "0001|1|山田太郎|63.45|50年2月17日|2006-04-01",
            "0002|1|鈴木花子|52.2|39年10月12日|2016-04-01",
            "0003|1|佐藤次郎|-90|54年6月27日|2001-04-01",
            "0004|1|高橋美咲|-90|26年4月22日|2031-04-01" }, Kcalc());

        TestDb.Exec("insert into kensaku_kekka values ('admin', 0, '0002'), ('user3', 0, '0003')");
        Run("radioButtonSelect", false);
        // Adding for admin's searched person 0002 without deleting gives that person a second row,
        // eda 2, and keeps the other four, making five rows.
        Assert.Equal(new[] { "0002|1", "0002|2" }, Kcalc().Where(r => r.StartsWith("0002")).Select(r => r.Substring(0, 6)));
        Assert.Equal(5, Kcalc().Count);

        Run("radioButtonShitei", true, "0002", "0003");
        // Delete mode over 0002 to 0003 leaves only those two people, with one row each, so rows
        // outside the range are gone too.
        Assert.Equal(new[] { "0002|1|鈴木花子|52.2|39年10月12日|2016-04-01", "0003|1|佐藤次郎|-90|54年6月27日|2001-04-01" }, Kcalc());
    }

    [Fact]
    public void ADateFormulaOfTheWrongShapeIsRefused()
    {
        var seen = Edit("計算3", "date", "誤り", "個人マスタ.生年月日 + 個人マスタ.入社日");
        Assert.Contains(seen, s => s.StartsWith("日付計算の形式が正しくありません"));
        // The refused formula leaves shiki empty and the field still named 計算3.
        Assert.Equal("", TestDb.Scalar("select shiki from keisanshiki where field_no = 5"));
        Assert.Equal("計算3", TestDb.Scalar("select name_j from info_field where table_no = 22 and field_no = 5"));
    }
}
