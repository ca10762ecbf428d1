/*
 * Tests the 分布グラフ window and its bar graph control against a freshly reset database: the
 * constructor seeds base dates and an extra person, and each test either opens the form directly
 * or through the main window before reading the chart. Counts turns a series into "X:Y" text so
 * one assertion checks every drawn column, and Choose switches what the X axis measures. Tests
 * keep the open form in frm so Dispose closes it even when an assertion fails.
 */
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using Fenroza.com.Zebra7.Analyze;
using Fenroza.com.Zebra7.Properties;

namespace Fenroza.com.Zebra7.Tests;

[Collection("db")]
public class PyramidTests : IDisposable
{
    FormPyramid frm;

    public PyramidTests()
    {
        // Every test starts from the same data, so the expected counts below depend on this reset
        // plus the two inserts that follow.
        TestDb.Reset();
        // Both users get the same kijyunbi date, so ages and years are measured to 2030-06-01
        // whichever user the form runs as.
        TestDb.Exec("insert into kijyunbi values ('admin', '2030-06-01'), ('user3', '2030-06-01')");
        // 0001 と同じ 50 歳・勤続 25 年だが、月がちがう男性
        TestDb.Exec("insert into kmaster (kojin_cd, sei, mei, sex, birthday, joindate) values ('0005', '中村', '三郎', 1, '1979-12-01', '2005-01-01')");
    }

    /// <summary>
    /// OpenFromMainWindow closes its own form and clears frm, so frm can be null here.
    /// </summary>
    public void Dispose() => frm?.Close();

    Chart Chart => Ui.Get<Chart>(frm, "chart1");

    /// <summary>
    /// Empty points are skipped, so a person counted under a missing value adds no "X:Y" pair; for
    /// example two men aged 50 give "50:2".
    /// </summary>
    string Counts(string series) =>
        string.Join(" ", Chart.Series[series].Points.Where(p => !p.IsEmpty).Select(p => p.XValue + ":" + p.YValues[0]));

    /// <summary>
    /// The combo box index picks the X-axis measure: 0 is age and 1 is years of service, as the
    /// axis title check below shows.
    /// </summary>
    void Choose(int index) => Ui.Get<ComboBox>(frm, "comboBoxSelect").SelectedIndex = index;

    /// <summary>Opens 分布グラフ from the main window and checks the chart while it is open.</summary>
    void OpenFromMainWindow(Action check)
    {
        var main = new FormMain();
        main.Show();
        // The callback skips any form that is not a FormPyramid by returning false; the pyramid is
        // checked while it is open and then closed.
        Ui.Answer(() => Ui.Call(main, "buttonPyramid_Click", main, EventArgs.Empty), f =>
        {
            if (f is not FormPyramid p) return false;
            frm = p;
            check();
            p.Close();
            return true;
        });
        main.Close();
        // Fails the test if the button never opened the pyramid; frm is then cleared so Dispose
        // does not close it a second time.
        Assert.NotNull(frm);
        frm = null;
    }

    [Fact]
    public void MainWindowOpensTheChartOfAges() =>
        OpenFromMainWindow(() => Assert.Equal("26:1 39:1 50:2", Counts("合計")));

    [Fact]
    public void APersonWithoutABirthdayIsAnEmptyPointThatIsNotDrawn()
    {
        TestDb.Exec("update kmaster set birthday = null where kojin_cd = '0002'");
        OpenFromMainWindow(() =>
        {
            // With 0002's birthday removed, the 39 column disappears, so 0002 is the 39-year-old
            // woman.
            Assert.Equal("26:1 50:2", Counts("合計"));
            Assert.Single(Chart.Series["合計"].Points, p => p.IsEmpty);
            Chart.Refresh();
            // 52 pixels above the bottom edge is inside the columns, so this row of hit tests
            // crosses every drawn bar and never the empty point.
            int y = Chart.Height - 52;
            var hit = Enumerable.Range(0, Chart.Width).Select(x => Chart.HitTest(x, y)).Where(h => h.Series?.Name == "合計");
            Assert.Equal(new[] { 26.0, 50.0 }, hit.Select(h => ((DataPoint)h.Object).XValue).Distinct());
        });
    }

    [Fact]
    public void EachChoiceCountsWholeYearsPerSeries()
    {
        frm = new FormPyramid();
        frm.Show();
        Assert.Equal("50:2", Counts("男性"));
        Assert.Equal("26:1 39:1", Counts("女性"));
        Assert.Equal("26:1 39:1 50:2", Counts("合計"));

        Choose(1);
        Assert.Equal("25:2", Counts("男性"));
        // Person 0005 joined on 2005-01-01 and has 25 full years by 2030-06-01, the same as 0001,
        // so men show 25:2.
        Assert.Equal("0:1 15:1 25:2", Counts("合計"));
        Assert.Equal("勤続年数（年）", Chart.ChartAreas[0].AxisX.Title);

        Choose(2);
        Assert.Equal("15:1", Counts("男性"));
        Assert.Equal("15:1", Counts("女性"));
        Assert.Equal("15:2", Counts("合計"));

        Choose(3);
        Assert.Equal("12:1", Counts("男性"));
        Assert.Equal("", Counts("女性"));
    }

    [Fact]
    public void SearchedPeopleAndIncludeOptionsChangeTheCounts()
    {
        // Only admin's search result is used: the selected-only count below is 39:1 (0002), not
        // one of 0001's columns.
        TestDb.Exec("insert into kensaku_kekka values ('admin', 0, '0002'), ('user3', 0, '0001')");
        // Including retired people adds a 54-year-old man to the default count.
        Settings.Default.IncludeRetired = true;
        frm = new FormPyramid();
        frm.Show();
        Assert.Equal("50:2 54:1", Counts("男性"));

        var selected = Ui.Get<RadioButton>(frm, "RBSelected");
        selected.Checked = true;
        // Setting Checked does not raise Click, so the handler is called directly to apply the
        // choice.
        Ui.Call(frm, "RBAll_Click", selected, EventArgs.Empty);
        Assert.Equal("39:1", Counts("合計"));
        Choose(2);
        Assert.Equal("15:1", Counts("合計"));
        Assert.Equal("", Counts("男性"));
    }

    [Fact]
    public void UntickingASeriesHidesItAndAClickOnAColumnShowsItsTooltip()
    {
        frm = new FormPyramid();
        frm.Show();
        // Find searches nested controls and can return several matches named checkBox1, so the
        // male box is picked by its text.
        var male = frm.Controls.Find("checkBox1", true).Cast<CheckBox>().First(c => c.Text == "男性");
        male.Checked = false;
        Ui.Call(frm, "checkBox1_Click", male, EventArgs.Empty);
        Assert.False(Chart.Series["男性"].Enabled);

        Chart.Refresh();
        int y = Chart.Height - 52;
        // The first column found on this row must be a woman's because the male series is now
        // disabled.
        int x = Enumerable.Range(0, Chart.Width).First(i => Chart.HitTest(i, y).PointIndex >= 0);
        Assert.Equal("女性", Chart.HitTest(x, y).Series.Name);
        Ui.Call(frm, "chart1_MouseDown", Chart, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        Assert.Equal("女性：26歳,1人", Ui.Get<ToolTip>(frm, "toolTip1").GetToolTip(Chart));
    }

    [Fact]
    public void ABarGraphIsClearedBySettingNoData()
    {
        // The test passes if drawing after DataArray is reset to null throws nothing.
        using var graph = new UserControls.zBarGraph { Size = new Size(200, 100), DataArray = new System.Collections.ArrayList { 3f, 5f } };
        graph.DataArray = null;
        using var bitmap = new Bitmap(200, 100);
        graph.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 100));
    }
}
