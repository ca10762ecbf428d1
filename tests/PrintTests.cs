/*
 * Checks the free-design layout editor and the free-print preview by rendering pages and comparing
 * pixels or PDF words. The constructor sets rsei to SAME for everyone except 0002 (SUZUKI) and
 * 0004 (null), so equal values draw identical cells, different values differ, and a null value
 * leaves a cell blank. Preview builds one fixed A4 page setup, and Pages prints the form's
 * document through a PreviewPrintController to get bitmaps. Cell samples one grid cell into a
 * string for those comparisons. The last test prints a page range to the system PDF printer and
 * reads the words back with pdftotext.
 */
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using Fenroza.com.Zebra7.Print.FreeDesign;
using Fenroza.com.Zebra7.Print.FreePrint;
using Fenroza.com.Zebra7.UserControls;

namespace Fenroza.com.Zebra7.Tests;

[Collection("db")]
public class PrintTests
{
    public PrintTests()
    {
        TestDb.Reset();
        TestDb.Exec("update kmaster set rsei = case kojin_cd when '0002' then 'SUZUKI' when '0004' then null else 'SAME' end");
    }

    /// <summary>
    /// A new font is built on each access; the saved XML is expected to contain this family and
    /// size.
    /// </summary>
    static Font TestFont => new Font("DejaVu Sans", 14);

    /// <summary>
    /// A data cell of 200 by 30 at (x, y) in the given area, with an empty Rireki.
    /// </summary>
    static zDataRow Data(string area, float x, float y, float h = 30, float w = 200) => new zDataRow
    {
        DataType = zDataRow.zPrintDataType.Data, Draw_area = area, Table_no = 1, Field_no = 6, Rireki = "",
        DataRect = new RectangleF(x, y, w, h), DataFont = TestFont, DataColor = Color.Black,
    };

    /// <summary>
    /// A text label at the area's origin, 300 wide.
    /// </summary>
    static zDataRow Label(string area, string text, float h = 30) => new zDataRow
    {
        DataType = zDataRow.zPrintDataType.Label, Draw_area = area, DataString = text,
        DataRect = new RectangleF(0, 0, 300, h), DataFont = TestFont, DataColor = Color.Black,
    };

    /// <summary>An A4 portrait preview with 100 margins: data cells of 300 x 200 give 2 columns and 3 rows.</summary>
    static FormPreviewFreePrint Preview(ArrayList layout, string[] people, bool onePerson = false)
    {
        // The numbers fit a grid of 2 by 3: the 827 width less the two 100 margins leaves 627,
        // which holds 2 whole 300-wide cells; the 1169 height less the margins, the 100 header and
        // the 80 footer leaves 789, which holds 3 whole 200-high rows.
        var settings = new PrintDocument().DefaultPageSettings;
        settings.PaperSize = new PaperSize("A4", 827, 1169);
        settings.Margins = new Margins(100, 100, 100, 100);
        settings.Landscape = false;
        var frm = new FormPreviewFreePrint
        {
            DataArray = layout, HeaderHeight = 100, FooterHeight = 80, DataWidth = 300, DataHeight = 200,
            KojinList = new ArrayList(people), OnePerson = onePerson, PageSettings = settings,
        };
        frm.Show();
        return frm;
    }

    static Bitmap[] Pages(FormPreviewFreePrint frm, int from = 0, int to = 0)
    {
        // The form's private document is used, so the pages match what the preview prints; a page
        // range set here stays on the document for later calls.
        var doc = Ui.Get<PrintDocument>(frm, "printDocument");
        if (from > 0)
        {
            doc.PrinterSettings.PrintRange = PrintRange.SomePages;
            doc.PrinterSettings.FromPage = from;
            doc.PrinterSettings.ToPage = to;
        }
        // PreviewPrintController renders each page to an in-memory image instead of a printer, and
        // each image is copied into a Bitmap.
        var preview = new PreviewPrintController();
        doc.PrintController = preview;
        doc.Print();
        return preview.GetPreviewPageInfo().Select(p => new Bitmap(p.Image)).ToArray();
    }

    /// <summary>The pixels of the data cell at (col, row) of a page.</summary>
    static string Cell(Bitmap page, int col, int row)
    {
        var sb = new System.Text.StringBuilder();
        // Samples every second pixel of the 300 by 200 cell that starts past the left margin and,
        // vertically, past the margin and the header, writing '#' for dark and '.' for light. For
        // col 1, row 2 that is x from 400 to 698 and y from 600 to 798, giving 150 by 100
        // characters.
        for (int y = 200 + 200 * row; y < 400 + 200 * row; y += 2)
            for (int x = 100 + 300 * col; x < 400 + 300 * col; x += 2)
                sb.Append(page.GetPixel(x, y).GetBrightness() < 0.5 ? '#' : '.');
        return sb.ToString();
    }

    static bool Blank(string cell) => !cell.Contains('#');

    [Fact]
    public void TheMainWindowsLayoutHostPreviewsTheChosenPeople()
    {
        var main = new FormMain();
        main.Show();
        int pages = 0;
        // Each dialog opened by the clicks inside the design window is answered by its own case.
        // The data tool asks for 個人マスタ.ローマ字姓, the label tool for ROSTER, and the image tool is
        // confirmed, so the data and header areas share one array holding all three items.
        Ui.Answer(() => Ui.Call(main, "buttonFreeDesign_Click", main, EventArgs.Empty), f =>
        {
            switch (f)
            {
                case FormFreeDesign host:
                    var tools = Ui.Get<zDrawToolStrip>(host, "zDrawToolStrip1");
                    var data = Ui.Get<zPictureBox>(host, "zPBData");
                    var header = Ui.Get<zPictureBox>(host, "zPBHeader");
                    tools.Items["toolStripButtonData"].PerformClick();
                    Ui.Call(data, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                    tools.Items["toolStripButtonLabel"].PerformClick();
                    Ui.Call(header, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    tools.Items["toolStripButtonImage"].PerformClick();
                    Ui.Call(data, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 200, 20, 0));
                    Assert.Equal(new[] { "data:個人マスタ.ローマ字姓", "header:ROSTER", "data:個人マスタ.顔写真" },
                        data.DataArray.Cast<zDataRow>().Select(r => r.Draw_area + ":" + r.DataString));
                    // The placed image takes a size of 100 by 120.
                    Assert.Equal(new SizeF(100, 120), data.DataArray.Cast<zDataRow>().Last().DataRect.Size);
                    Assert.Same(data.DataArray, header.DataArray);
                    Ui.Find<NumericUpDown>(host, "numericDataHeight").Value = 300;
                    Assert.Equal(300, data.Height);
                    // The preview button lives on one of the host's tool strips, so it is found by
                    // name across all of them.
                    host.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == "buttonPreview").PerformClick();
                    host.Close();
                    return true;
                case FormSelectKoumoku k:
                    var table = Ui.Get<zComboBoxTable>(k, "zComboBoxTable1");
                    table.SelectedIndex = table.FindStringExact("個人マスタ");
                    var field = Ui.Get<zComboBoxField>(k, "zComboBoxField1");
                    field.SelectedIndex = field.FindStringExact("ローマ字姓");
                    Ui.Click(Ui.Get<Button>(k, "buttonOk"));
                    return true;
                case FormSelectImage i:
                    Ui.Click(Ui.Get<Button>(i, "buttonOK"));
                    return true;
                case FormEditLabel l:
                    Ui.Get<TextBox>(l, "textBox1").Text = "ROSTER";
                    Ui.Click(Ui.Get<Button>(l, "buttonOk"));
                    return true;
                case FormPreviewFreePrint p:
                    pages = Pages(p).Length;
                    p.Close();
                    return true;
            }
            return false;
        });
        main.Close();
        // 全員は 0001 と 0002：１ページ
        Assert.Equal(1, pages);
    }

    [Fact]
    public void PagesHoldAGridOfCellsOrOnePersonEach()
    {
        // Seven entries with 6 cells per page give 2 pages, with the seventh alone on page 2.
        // Cells fill row by row: cell (0,1) is the third entry, 0003 (SAME), and matches 0001 in
        // (0,0); cell (1,0) is 0002 (SUZUKI) and differs; cell (1,1) is 0004 (null) and stays
        // blank.
        var people = new[] { "0001", "0002", "0003", "0004", "0001", "0002", "0003" };
        var layout = new ArrayList { Data("data", 10, 10), Label("header", "ROSTER") };

        var frm = Preview(layout, people);
        var pages = Pages(frm);
        Assert.Equal(2, pages.Length);
        Assert.Equal(2, Ui.Get<int>(frm, "col"));
        Assert.Equal(3, Ui.Get<int>(frm, "row"));
        // 値：同じ値のセルは同じ画素、ちがう値はちがう画素、空の値は空白
        Assert.Equal(Cell(pages[0], 0, 0), Cell(pages[0], 0, 1));
        Assert.NotEqual(Cell(pages[0], 0, 0), Cell(pages[0], 1, 0));
        Assert.True(Blank(Cell(pages[0], 1, 1)));
        Assert.False(Blank(Cell(pages[1], 0, 0)));
        Assert.True(Blank(Cell(pages[1], 1, 0)));

        // ２ページ目だけ：７人目
        var some = Pages(frm, 2, 2);
        Assert.Single(some);
        Assert.Equal(Cell(pages[1], 0, 0), Cell(some[0], 0, 0));
        frm.Close();

        // In one-person mode each person gets a page with every cell repeating that person, so
        // three people give 3 pages; page 2 holds 0002 (SUZUKI) in both (0,0) and (1,2), which
        // differs from page 1's SAME.
        frm = Preview(layout, people.Take(3).ToArray(), onePerson: true);
        pages = Pages(frm);
        Assert.Equal(3, pages.Length);
        Assert.Equal(Cell(pages[1], 0, 0), Cell(pages[1], 1, 2));
        Assert.NotEqual(Cell(pages[0], 0, 0), Cell(pages[1], 0, 0));
        // ２ページ目だけ：２人目
        Assert.Equal(Cell(pages[1], 0, 0), Cell(Pages(frm, 2, 2).Single(), 0, 0));
        frm.Close();
    }

    [Fact]
    public void ALastHistoryCellShowsTheRowLastInOrder()
    {
        // For 0001, the SAME row has user_order 2 and the SUZUKI row has user_order 1. A "last"
        // cell that shows SAME, matching 0002's only row, takes the last row by user_order rather
        // than by eda.
        TestDb.Exec("insert into kaddr (kojin_cd, eda, addr1, user_order) values ('0001', 1, 'SAME', 2), ('0001', 2, 'SUZUKI', 1), ('0002', 1, 'SAME', 1)");
        var cell = Data("data", 10, 10);
        // This points the cell at another table and field, read with Rireki "last".
        cell.Table_no = 2;
        cell.Field_no = 5;
        cell.Rireki = "last";
        var frm = Preview(new ArrayList { cell }, new[] { "0001", "0002" });
        var page = Pages(frm)[0];
        Assert.Equal(Cell(page, 0, 0), Cell(page, 1, 0));
        frm.Close();
    }

    [Fact]
    public void SelectionCommandsActOnTheSelectedItems()
    {
        using var host = new FormFreeDesign { KojinList = new ArrayList() };
        host.Show();
        var data = Ui.Get<zPictureBox>(host, "zPBData");
        var a = Label("data", "A");
        var b = Label("data", "B");
        var c = Label("data", "C");
        data.DataArray.AddRange(new[] { a, b, c });
        // The command comes from the sender's Name, so a bare ToolStripButton with that name is
        // enough.
        void Command(string name) => Ui.Call(host, "Command_Click", new ToolStripButton { Name = name }, EventArgs.Empty);

        b.Selected = true;
        // With B selected, front moves it to the end (ACB), back moves it to the start (BAC), and
        // delete removes it (AC).
        Command("buttonFront");
        Assert.Equal("ACB", string.Concat(data.DataArray.Cast<zDataRow>().Select(r => r.DataString)));
        Command("buttonBack");
        Assert.Equal("BAC", string.Concat(data.DataArray.Cast<zDataRow>().Select(r => r.DataString)));
        Command("buttonDelete");
        Assert.Equal("AC", string.Concat(data.DataArray.Cast<zDataRow>().Select(r => r.DataString)));
        // B is put back at index 1 (ABC) and is still selected, so with C also selected, back
        // moves both to the front in their order: BCA.
        data.DataArray.Insert(1, b);
        c.Selected = true;
        Command("buttonBack");
        Assert.Equal("BCA", string.Concat(data.DataArray.Cast<zDataRow>().Select(r => r.DataString)));
        host.Close();
    }

    [Fact]
    public void TheMouseMovesOnlyShownItemsAndTheLayoutIsSavedToXml()
    {
        using var host = new FormFreeDesign { KojinList = new ArrayList() };
        host.Show();
        var data = Ui.Get<zPictureBox>(host, "zPBData");
        var header = Label("header", "H");
        var line = new zDataRow
        {
            DataType = zDataRow.zPrintDataType.Line, Draw_area = "data", LineType = "Solid", LineWidth = 1, DataColor = Color.Black,
            DataPoint1 = new PointF(10, 50), DataPoint2 = new PointF(110, 50), Selected = true,
        };
        data.DataArray.AddRange(new[] { header, line });
        // Clearing the flag means that only the drag below can set it.
        data.DataArrayChanged = false;
        void Mouse(string name, int x, int y) => Ui.Call(data, name, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

        // dragging the selected line by (10, 20) moves both its ends
        Mouse("OnMouseDown", 60, 50);
        Mouse("OnMouseUp", 70, 70);
        Assert.Equal(new[] { new PointF(20, 70), new PointF(120, 70) }, new[] { line.DataPoint1, line.DataPoint2 });
        Assert.True(data.DataArrayChanged);
        // the header's label is not on the data area, so a click there does not reach it
        Mouse("OnMouseDown", 5, 5);
        Mouse("OnMouseUp", 5, 5);
        Assert.False(header.Selected);

        var xml = Path.Combine(Path.GetTempPath(), "zebra7-layout.xml");
        data.SaveXML(xml);
        var saved = File.ReadAllText(xml);
        Assert.Contains("<DataString>H</DataString>", saved);
        // The font is saved as its family name and point size.
        Assert.Contains("<DataFont>DejaVu Sans, 14pt</DataFont>", saved);
        host.Close();
    }

    [Fact]
    public void PrintingAPageRangeToThePdfPrinterWritesThosePagesAtOneSize()
    {
        // The PDF printer writes into $HOME/PDF; emptying it first lets the first PDF found there
        // be taken as this run's output.
        var pdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
        if (Directory.Exists(pdfDir)) foreach (var f in Directory.GetFiles(pdfDir)) File.Delete(f);
        // Fourteen people at 6 per page make pages of 1 to 6, 7 to 12, and 13 to 14. The header
        // holds ROSTER and a data cell showing the first person of the page, and the data cell
        // sits 150 down inside its 200-high cell.
        var frm = Preview(new ArrayList { Data("data", 10, 150), Data("header", 310, 0), Label("header", "ROSTER") },
            new[] { "0001", "0003", "0001", "0004", "0003", "0001", "0002", "0001", "0003", "0001", "0003", "0001", "0002", "0001" });
        // 印刷：the print dialog's page range 2 to 3, then OK
        Ui.Answer(() => frm.Controls.OfType<ToolStrip>().First().Items["buttonPrint"].PerformClick(), f =>
        {
            // the printing status window closes by itself
            if (!f.GetType().FullName.Contains("CommonDialog")) return true;
            // The dialog's controls are flattened two levels deep so the radio button, text boxes
            // and OK button can be found by text.
            var all = f.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Prepend(c)).ToList();
            all.OfType<RadioButton>().First(r => r.Text == "Pa&ges").Checked = true;
            // The first two text boxes in the "Print range" group are filled as the from and to
            // pages.
            var range = all.OfType<TextBox>().Where(t => t.Parent.Text == "Print range").ToList();
            range[0].Text = "2";
            range[1].Text = "3";
            all.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            return true;
        });
        frm.Close();
        string pdf = null;
        // Waits up to 60 times 500 ms, that is 30 seconds, for a PDF to appear.
        for (int i = 0; i < 60 && pdf == null; i++)
        {
            Thread.Sleep(500);
            pdf = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf").FirstOrDefault() : null;
        }
        Assert.NotNull(pdf);
        Thread.Sleep(1000);
        // pdftotext -bbox writes every word with its box as HTML to standard output, selected by
        // the final "-".
        var p = Process.Start(new ProcessStartInfo("pdftotext", "-bbox \"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
        var html = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        // each page's words with their boxes, rounded to a tenth of a point
        var pages = html.Split(new[] { "<page " }, StringSplitOptions.None).Skip(1).Select(page =>
            System.Text.RegularExpressions.Regex.Matches(page, "<word xMin=\"([^\"]*)\" yMin=\"([^\"]*)\" xMax=\"([^\"]*)\" yMax=\"([^\"]*)\">([^<]*)</word>")
                .Cast<System.Text.RegularExpressions.Match>()
                .Select(m => m.Groups[5].Value + string.Concat(Enumerable.Range(1, 4).Select(g => " " + Math.Round(double.Parse(m.Groups[g].Value, System.Globalization.CultureInfo.InvariantCulture), 1))))
                .ToList()).ToList();
        // ２ページ目：ヘッダは７人目（0002）、データは７人目から１２人目。３ページ目：ヘッダは１３人目、データは１３人目と１４人目
        Assert.Equal(2, pages.Count);
        // Page 2 shows the seventh person (0002, SUZUKI) in the header and people 7 to 12 in the
        // cells: SUZUKI, SAME, SAME, SAME, SAME, SAME. Page 3 shows 0002 again in the header and
        // then SUZUKI and SAME, since 0002 is the 13th entry.
        Assert.Equal(new[] { "ROSTER", "SAME", "SAME", "SAME", "SAME", "SAME", "SUZUKI", "SUZUKI" }, pages[0].Select(w => w.Split(' ')[0]).OrderBy(w => w));
        Assert.Equal(new[] { "ROSTER", "SAME", "SUZUKI", "SUZUKI" }, pages[1].Select(w => w.Split(' ')[0]).OrderBy(w => w));
        // the third page is drawn at the second's size: its words stand where the same words stand on page 2
        Assert.Subset(new HashSet<string>(pages[0]), new HashSet<string>(pages[1]));
    }
}
