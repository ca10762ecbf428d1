/*
 * Prints and previews a free-design layout over a list of records, placing each record's fields in
 * a grid of cells between a header band and a footer band. BeginPrint must run first: it resets
 * the inherited dataPos and curr_page cursors and derives the grid size and the three band origins
 * from the page settings and the values given through the write-only properties. Each PrintPage
 * call then skips pages before FromPage when a range is chosen, draws the header and footer, fills
 * the grid and decides whether another page follows. DrawOneData renders the layout rows of one
 * area, pulling values from ClassKojinData and formatting them through myFormat.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Fenroza.com.Zebra7.Print.FreeDesign;
using Fenroza.com.Zebra7.Utils;


namespace Fenroza.com.Zebra7.Print.FreePrint
{
	public class FormPreviewFreePrint : Fenroza.com.Zebra7.Print.FormPreview
	{
		PageSettings FPageSettings;
		int FHeaderHeight;
		int FFooterHeight;
		int FDataHeight;
		int FDataWidth;

		/// <summary>
		/// The zDataRow layout elements; each area or cell that is drawn walks the whole list once.
		/// </summary>
		ArrayList FDataArray;
		/// <summary>
		/// Record keys; dataPos indexes into this list and each entry's ToString is passed to
		/// ClassKojinData.
		/// </summary>
		ArrayList FKojinList;

		/// <summary>
		/// When true, every cell on a page shows the same record and dataPos advances once per page
		/// instead of once per cell.
		/// </summary>
		bool FOnePerson;

		int s_w;
		int s_h;

		PointF OriginHeader;
		PointF OriginData;
		PointF OriginFooter;

		int col;
		int row;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Cells per page, col times row, set in BeginPrint.
		/// </summary>
		int personPerPage = 1;

		public FormPreviewFreePrint()
		{
			// 
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		public PageSettings PageSettings
		{
			set { FPageSettings = value; }
		}
		public int HeaderHeight
		{
			set { FHeaderHeight = value; }
		}
		public int FooterHeight
		{
			set { FFooterHeight = value; }
		}
		public int DataHeight
		{
			set { FDataHeight = value; }
		}
		public int DataWidth
		{
			set { FDataWidth = value; }
		}
		public ArrayList DataArray
		{
			set { FDataArray = value; }
		}
		public ArrayList KojinList
		{
			set { FKojinList = value; }
		}
		public bool OnePerson
		{
			set { FOnePerson = value; }
		}

		private void DrawHeader(PrintPageEventArgs e)
		{
			DrawOneData(e, 0, 0, "header");
		}
		private void DrawFooter(PrintPageEventArgs e)
		{
			DrawOneData(e, 0, 0, "footer");
		}
		/// <summary>
		/// Returns the text to print for one field value, chosen by the field type ClassKojinData
		/// reports: dates are reformatted by the exact pattern in f_string, integer and numeric
		/// values can gain digit grouping and a leading backslash, and any other type comes back
		/// unchanged.
		/// </summary>
		string myFormat(int table_no, int field_no, string in_string, string f_string)
		{
			string _ret = in_string;
			string type = ClassKojinData.GetFieldType2(table_no, field_no);
			if (type == "date")
			{
				DateTime d = ClassUtils.DateTimeVal(in_string);
				// A value that ClassUtils.DateTimeVal maps to zMinDate prints as empty text; a
				// valid date whose format matches none of the four patterns is returned as given.
				if (d != ClassUtils.zMinDate)
				{
					if (f_string == "JapaneseCalendar年MM月dd日" || f_string == "JapaneseCalendar/MM/dd")
					{
						try
						{
							System.Globalization.JapaneseCalendar c = new System.Globalization.JapaneseCalendar();
							string eraInitial = "";
							string eraName = "";
							// Era numbers 1 to 4 pick the initial and name, and any other era
							// number leaves both empty. For era 4, era year 5 and 1 March, the
							// slash pattern gives H5/03/01.
							if (c.GetEra(d) == 1) { eraInitial = "M"; eraName = "明治"; }
							if (c.GetEra(d) == 2) { eraInitial = "T"; eraName = "大正"; }
							if (c.GetEra(d) == 3) { eraInitial = "S"; eraName = "昭和"; }
							if (c.GetEra(d) == 4) { eraInitial = "H"; eraName = "平成"; }
							if (f_string == "JapaneseCalendar年MM月dd日")
							{
								_ret = eraName + c.GetYear(d).ToString() + d.ToString("年MM月dd日");
							}
							else
							{
								_ret = eraInitial + c.GetYear(d).ToString() + d.ToString("/MM/dd");
							}
						}
						catch
						{
							// Any exception from the calendar conversion prints the date as empty
							// text.
							_ret = "";
						}
					}
					else if (f_string == "yyyy年MM月dd日" || f_string == "yyyy/MM/dd")
					{
						if (d == ClassUtils.zMinDate)
						{
							_ret = "";
						}
						else
						{
							_ret = d.ToString(f_string);
						}
					}
				}
				else
				{
					_ret = "";
				}
			}
			else if (type == "integer" || type == "numeric")
			{
				_ret = in_string;
				if (f_string.Contains("keta"))
				{
					// The value goes through ClassUtils.Int32Val and is grouped by thousands, so
					// 1234567 becomes 1,234,567 under comma grouping; the backslash prefix below
					// is added after grouping.
					int n = ClassUtils.Int32Val(_ret);
					_ret = string.Format("{0:#,0}", n);
				}
				if (f_string.Contains("tsuuka"))
				{
					_ret = "\\" + _ret;
				}
			}
			return _ret;
		}
		/// <summary>
		/// Draws every layout row whose Draw_area equals area, offset by that area's origin; pos_x
		/// and pos_y pick the grid cell and matter only for the data area. It draws the record at
		/// dataPos and does nothing once dataPos has passed the end of the list, which covers the
		/// header, the footer and grid cells left over after the last record.
		/// </summary>
		private void DrawOneData(PrintPageEventArgs e, int pos_x, int pos_y, string area)
		{
			if (dataPos >= FKojinList.Count)
			{
				return;
			}

			float ox = 0;
			float oy = 0;

			foreach (zDataRow d in FDataArray)
			{

				if (d.Draw_area != area)
				{
					continue;
				}

				if (area == "data")
				{
					// For example, with OriginData.X at 50, FDataWidth 300 and pos_x 2, the cell
					// starts at x 650.
					ox = OriginData.X + FDataWidth * pos_x;
					oy = OriginData.Y + FDataHeight * pos_y;
				}
				else if (area == "header")
				{
					ox = OriginHeader.X;
					oy = OriginHeader.Y;
				}
				else if (area == "footer")
				{
					ox = OriginFooter.X;
					oy = OriginFooter.Y;
				}

				if (d.DataType == zDataRow.zPrintDataType.Data)
				{

					StringFormat s_alignment_left = new StringFormat();
					s_alignment_left.Alignment = StringAlignment.Near;
					StringFormat s_alignment_right = new StringFormat();
					s_alignment_right.Alignment = StringAlignment.Far;

					RectangleF dist = new RectangleF();
					dist.X = d.DataRect.X + ox;
					dist.Y = d.DataRect.Y + oy;
					dist.Width = d.DataRect.Width;
					dist.Height = d.DataRect.Height;

					// Text is drawn at 96 percent of the designed font size.
					Font useDataFont = new Font(d.DataFont.Name, (float)(d.DataFont.Size * 0.96));

					// A field can yield several values; each is formatted and appended after a
					// line break, and Substring(2) below drops the first break so the values print
					// one per line.
					ArrayList a = ClassKojinData.GetFieldData(d.Table_no, d.Field_no
						, FKojinList[dataPos].ToString(), d.Rireki);

					string aString = "";
					for (int i = 0; i < a.Count; i++)
					{
						aString = aString + "\r\n" + myFormat(d.Table_no, d.Field_no, a[i].ToString(), d.Format);
					}

					if (aString.Trim().Length > 0)
					{
						if (d.Resizable)
						{
							// The size from ClassUtils.ResizeFontSize, given the trimmed text and
							// the rectangle width, replaces the designed size and is then scaled
							// by 0.96 like the default.
							float newSize = ClassUtils.ResizeFontSize(e, aString.Trim(), d.DataFont.Name, d.DataFont.Size, dist.Width);
							useDataFont = new Font(d.DataFont.Name, (float)(newSize * 0.96));
						}
						// A Format containing align_right aligns the text to the right edge of the
						// rectangle; otherwise it is left-aligned.
						if (d.Format.Contains("align_right"))
						{
							e.Graphics.DrawString(aString.Substring(2), useDataFont, new SolidBrush(d.DataColor), dist, s_alignment_right);
						}
						else
						{
							e.Graphics.DrawString(aString.Substring(2), useDataFont, new SolidBrush(d.DataColor), dist, s_alignment_left);
						}
					}
				}
				else if (d.DataType == zDataRow.zPrintDataType.Image)
				{
					Image im = ClassKojinData.GetImageData(d.Table_no, d.Field_no
						, FKojinList[dataPos].ToString());

					if (im != null)
					{
						// The image is fitted into DataRect with its aspect ratio kept, then
						// centred. For example, a 200x100 image in a 100x100 rect gives ratio 0.5,
						// so it is drawn 100x50 with a 25 offset from the top.
						float ratio = (float)im.Height / (float)im.Width;
						RectangleF imr = new RectangleF();
						imr.X = d.DataRect.X + ox;
						imr.Y = d.DataRect.Y + oy;
						imr.Width = d.DataRect.Width;
						imr.Height = d.DataRect.Width * ratio;

						if (imr.Height > d.DataRect.Height)
						{
							imr.Width = d.DataRect.Height / ratio;
							imr.Height = d.DataRect.Height;
						}

						imr.X = imr.X + (d.DataRect.Width - imr.Width) / 2;
						imr.Y = imr.Y + (d.DataRect.Height - imr.Height) / 2;

						e.Graphics.DrawImage(im, imr);
					}
				}
				else if (d.DataType == zDataRow.zPrintDataType.ExtImageFile)
				{
					using Bitmap b = new Bitmap(d.DataString);
					if (b != null)
					{
						// The file named by DataString is stretched to fill the whole rectangle,
						// without keeping its aspect ratio.
						RectangleF r = new RectangleF();
						r.X = d.DataRect.X + ox;
						r.Y = d.DataRect.Y + oy;
						r.Width = d.DataRect.Width;
						r.Height = d.DataRect.Height;

						e.Graphics.DrawImage(b, r);

					}
				}
				else if (d.DataType == zDataRow.zPrintDataType.Label)
				{
					RectangleF r = new RectangleF();
					r.X = d.DataRect.X + ox;
					r.Y = d.DataRect.Y + oy;
					r.Width = d.DataRect.Width;
					r.Height = d.DataRect.Height;
					Font useDataFont = new Font(d.DataFont.Name, (float)(d.DataFont.Size * 0.96));
					e.Graphics.DrawString(d.DataString, useDataFont, new SolidBrush(d.DataColor), r);
				}
				else if (d.DataType == zDataRow.zPrintDataType.Line)
				{
					System.Drawing.PointF p1 = d.DataPoint1;
					System.Drawing.PointF p2 = d.DataPoint2;

					p1.X = p1.X + ox;
					p1.Y = p1.Y + oy;

					p2.X = p2.X + ox;
					p2.Y = p2.Y + oy;
					using Pen p = new Pen(d.DataColor);
					p.Width = d.LineWidth;
					// LineType must be a DashStyle member name; any other text makes Enum.Parse
					// throw.
					p.DashStyle = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), d.LineType);
					e.Graphics.DrawLine(p, p1, p2);
				}
				else if (d.DataType == zDataRow.zPrintDataType.Rectangle)
				{
					System.Drawing.Rectangle r = new System.Drawing.Rectangle();
					// The rectangle is truncated to whole units before drawing.
					r.X = (int)(d.DataRect.X + ox);
					r.Y = (int)(d.DataRect.Y + oy);
					r.Width = (int)d.DataRect.Width;
					r.Height = (int)d.DataRect.Height;

					using Pen p = new Pen(d.DataColor);
					p.Width = d.LineWidth;
					p.DashStyle = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), d.LineType);

					e.Graphics.DrawRectangle(p, r);
				}
			}

		}

		/// <summary>
		/// Prints one page. The header and footer are drawn before the data loop, using the record
		/// at the current dataPos once the pages before FromPage are skipped.
		/// </summary>
		protected override void printDocument_PrintPage(System.Object sender, PrintPageEventArgs e)
		{
			int pos_cnt = 0;

			if (FKojinList != null)
			{
				if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages)
				{
					// When printing some pages, this skips records for the pages before FromPage.
					// It consumes personPerPage records per page (one in one-person mode), on the
					// first call only, because curr_page has caught up after that.
					while (curr_page < e.PageSettings.PrinterSettings.FromPage)
					{
						while (pos_cnt < (FOnePerson ? 1 : personPerPage) && dataPos < FKojinList.Count)
						{
							pos_cnt++;
							dataPos++;
						}
						curr_page++;
						pos_cnt = 0;
					}
				}

				// The header and footer show the record that starts this page, also after skipping.
				this.DrawHeader(e);
				this.DrawFooter(e);

				while (true)
				{
					// One pass over the row and column grid raises pos_cnt to personPerPage, so
					// this loop body runs once per page; cells past the last record draw nothing
					// because DrawOneData returns early.
					while (pos_cnt < personPerPage && dataPos < FKojinList.Count)
					{
						for (int v = 0; v < row; v++)
						{
							for (int h = 0; h < col; h++)
							{
								DrawOneData(e, h, v, "data");

								pos_cnt++;

								if (FOnePerson == false)
								{
									dataPos++;
								}
							}
						}
					}
					curr_page++;

					if (FOnePerson == true)
					{
						dataPos++;
					}
					// The enclosing loop always ends after this single pass, so each call prints
					// exactly one page.
					break;
				}

			}



			// With a page range, printing stops once curr_page passes ToPage; for ToPage 3, the
			// third page raises curr_page to 4 and ends the job. Otherwise pages continue while
			// records remain.
			if (curr_page > e.PageSettings.PrinterSettings.ToPage && e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages)
			{
				e.HasMorePages = false;
			}
			else
			{
				if (dataPos < FKojinList.Count)
				{
					e.HasMorePages = true;
				}
				else
				{

					e.HasMorePages = false;
				}
			}

		}
		/// <summary>
		/// Must follow the PageSettings, band height and data size setters; FDataWidth and
		/// FDataHeight must be non-zero because they are divisors here.
		/// </summary>
		protected override void printDocument_BeginPrint(System.Object sender, PrintEventArgs e)
		{
			dataPos = 0;
			curr_page = 1;

			// Landscape swaps the paper width and height so the grid is laid out on the turned
			// page.
			if (FPageSettings.Landscape == true)
			{
				s_h = FPageSettings.PaperSize.Width;
				s_w = FPageSettings.PaperSize.Height;
			}
			else
			{
				s_w = FPageSettings.PaperSize.Width;
				s_h = FPageSettings.PaperSize.Height;
			}

			int wid = s_w - FPageSettings.Margins.Left - FPageSettings.Margins.Right;
			int hei = s_h - FPageSettings.Margins.Top - FPageSettings.Margins.Bottom;

			OriginHeader = new PointF(FPageSettings.Margins.Left, FPageSettings.Margins.Top);
			// For example, an 827 by 1169 portrait page with margins of 50 leaves 727 by 1069;
			// with FDataWidth 300, bands of 100 and FDataHeight 200 that is 2 columns and 869 /
			// 200 = 4 rows, 8 cells per page, and a footer origin at y 1019. At least one column
			// and one row are kept even when a cell does not fit.
			col = wid / FDataWidth;
			if (col < 1) { col = 1; }

			row = (hei - FHeaderHeight - FFooterHeight) / (FDataHeight);
			if (row < 1) { row = 1; }

			OriginData = new PointF(FPageSettings.Margins.Left,FPageSettings.Margins.Top + FHeaderHeight);

			personPerPage = col * row;
			OriginFooter = new PointF(FPageSettings.Margins.Left,FPageSettings.Margins.Top + hei - FFooterHeight);


		}

		/// <summary>
		/// Copies the caller's paper size, orientation and margins into the inherited printDocument
		/// so preview and print use them; PageSettings must be set before the form loads.
		/// </summary>
		private void FormPreviewFreePrint_Load(object sender, EventArgs e)
		{
			printDocument.DefaultPageSettings.PaperSize = FPageSettings.PaperSize;
			printDocument.DefaultPageSettings.Landscape = FPageSettings.Landscape;
			printDocument.DefaultPageSettings.Margins = FPageSettings.Margins;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FormPreviewFreePrint
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(784, 563);
			this.Name = "FormPreviewFreePrint";
			this.Text = "FormPreviewFreePrint";
			this.Load += new System.EventHandler(this.FormPreviewFreePrint_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}
