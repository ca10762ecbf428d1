/*
 * Provides a maximized print-preview window around one PrintDocument; subclasses draw by
 * overriding printDocument_BeginPrint and printDocument_PrintPage. The constructor wraps the
 * PrintPage override in a lambda. When the output goes to a printer, that lambda switches the page
 * to points and rescales before calling the override. OnLoad attaches the document to the preview
 * control only after a subclass's Load has run. The toolbar steps through preview pages, and its
 * print button sends the same document to a chosen printer.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.Print
{
    /// <summary>
    /// 印刷プレビューの基本画面。派生クラスが printDocument の BeginPrint / PrintPage を描く。
    /// </summary>
    public class FormPreview : Form
    {
        /// <summary>
        /// One document serves both preview and printing, so whatever the overrides draw appears
        /// identically in both.
        /// </summary>
        protected PrintDocument printDocument;
        protected int dataPos;
        protected int curr_page;

        private PrintPreviewControl printPreviewControl;
        private ToolStrip toolStrip;
        private ToolStripLabel labelPage;

        public FormPreview()
        {
            printDocument = new PrintDocument();
            printDocument.BeginPrint += new PrintEventHandler(this.printDocument_BeginPrint);
            printDocument.PrintPage += (s, e) =>
            {
                // Mono（libgdiplus）は、プリンタのページに Display 単位で描いた文字のうち、枠の下の方に
                // あるものを描かない。印刷では同じ 1/100 インチを 0.72 倍のポイントで描く。
                // Mono はどのページにも同じ Graphics を渡すので、前のページの倍率を消してから掛ける。
                if (printDocument.PrintController is StandardPrintController)
                {
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    e.Graphics.ResetTransform();
                    // Worked number: a length of 100 drawn by the override becomes 100 × 0.72 = 72
                    // points, which is one inch, the same as 100 Display units.
                    e.Graphics.ScaleTransform(0.72f, 0.72f);
                }
                // The override runs after the transform, so it can always draw in hundredths of an
                // inch whichever controller is in use.
                printDocument_PrintPage(s, e);
            };

            printPreviewControl = new PrintPreviewControl();
            printPreviewControl.Dock = DockStyle.Fill;
            printPreviewControl.UseAntiAlias = true;
            printPreviewControl.Name = "printPreviewControl";

            toolStrip = new ToolStrip();
            toolStrip.Items.Add(new ToolStripButton("印刷", null, buttonPrint_Click) { Name = "buttonPrint" });
            toolStrip.Items.Add(new ToolStripButton("前のページ", null, (s, e) => MovePage(-1)) { Name = "buttonPrev" });
            toolStrip.Items.Add(new ToolStripButton("次のページ", null, (s, e) => MovePage(1)) { Name = "buttonNext" });
            labelPage = new ToolStripLabel("1 ページ");
            toolStrip.Items.Add(labelPage);
            toolStrip.Items.Add(new ToolStripButton("閉じる", null, (s, e) => Close()) { Name = "buttonClose" });

            Controls.Add(printPreviewControl);
            Controls.Add(toolStrip);
            WindowState = FormWindowState.Maximized;
            Text = "印刷プレビュー";
        }

        protected virtual void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
        }

        protected virtual void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
        }

        /// <summary>
        /// 派生クラスの Load（用紙の設定）の後で、プレビューを作る。
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Assigning Document makes the control render its pages from printDocument, which runs
            // BeginPrint and PrintPage for the preview.
            printPreviewControl.Document = printDocument;
        }

        private void MovePage(int step)
        {
            // Math.Max keeps the index from going below zero: Prev on the first page (StartPage 0)
            // gives max(0, -1) = 0.
            int page = Math.Max(0, printPreviewControl.StartPage + step);
            printPreviewControl.StartPage = page;
            // StartPage counts from zero, so one is added for the label; StartPage 0 shows as "1
            // ページ".
            labelPage.Text = (printPreviewControl.StartPage + 1).ToString() + " ページ";
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = printDocument;
                // AllowSomePages lets the user enter a page range in the dialog, and that range is
                // stored in the document's PrinterSettings.
                dlg.AllowSomePages = true;
                dlg.UseEXDialog = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // プレビューが残した PrintController ではなく、プリンタへ
                    printDocument.PrintController = new StandardPrintController();
                    printDocument.Print();
                }
            }
        }
    }
}
