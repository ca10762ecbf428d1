/*
 * Turns a PictureBox into a drag-and-drop layout canvas for print items: one ArrayList of zDataRow
 * rows (data fields, labels, images, external image files, lines, rectangles) is hit-tested,
 * edited and painted, but only the rows whose Draw_area equals this box's Draw_area. The mouse
 * handlers share state: MouseDown records the press point and picks a gesture ("move", "resize", a
 * new line or rectangle, or a selection frame); MouseMove draws XOR rubber-band frames and lines
 * in screen coordinates, erasing the previous one from ptLast; MouseUp commits the gesture to the
 * rows and resets that state to -1. Painting goes through DrawAll, where later rows cover earlier
 * ones, and SaveXML writes the whole list with XmlSerializer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7.Print.FreeDesign
{
	/// <summary>
	///	PictureBox拡張
	/// </summary>
	[SupportedOSPlatform("windows")]
	public class zPictureBox : PictureBox
	{
		//---フィールド---
		private Graphics gg;
		/// <summary>
		/// Rows of every draw area in one list; list order is paint order, so a later row is drawn
		/// over an earlier one.
		/// </summary>
		private ArrayList FDataArray;
		/// <summary>
		/// Set to true by the mouse, delete and reorder operations; the DataArray setter resets it.
		/// </summary>
		private bool FDataArrayChanged;
		private ContextMenuStrip contextMenu1;
		//マウス情報
		private bool FMouseLeftDown;
		/// <summary>
		/// Chosen by the host through MouseMode; read on every press, move and release to decide
		/// what the gesture does.
		/// </summary>
		private zMouseMode FMouseMode = zMouseMode.Arrow;
		/// <summary>
		/// Press point of the current gesture, or the fixed corner or line end during a resize; -1
		/// after release.
		/// </summary>
		private Point ptOriginal;
		/// <summary>
		/// Bottom-right corner of a Data, Label or Rectangle row when a resize starts; MouseUp uses
		/// it to work out the size change of Data and Label rows.
		/// </summary>
		private Point ptOriginal2;
		/// <summary>
		/// Cursor position where the last rubber-band frame or line was drawn; -1 means nothing has
		/// been drawn yet, so there is nothing to erase.
		/// </summary>
		private Point ptLast;
		/// <summary>
		/// 座標計算中の変数
		/// </summary>
		private Point Dist;

		/// <summary>
		/// Hit tests, frame selection and painting skip rows whose Draw_area differs from this
		/// value, and new rows are stamped with it.
		/// </summary>
		private String FDraw_area = "";

		//カレントの属性
		private Color FCurrColor = Color.Black;
		SolidBrush sb_black = new SolidBrush(Color.Black);	//フォントの色
		/// <summary>
		/// "move", "resize" or "": set on a left press in arrow mode and read by MouseMove and
		/// MouseUp.
		/// </summary>
		String FObjectMode = "";
		//カレント属性
		private Font FCurrFont = new Font("ＭＳ ゴシック", 12);
		//アンカー属性
		private float anchorSize = 3;
		//移動用変数
		private int MovingIndex = -1;

		/// <summary>
		/// zPictureBoxのコンストラクタ
		/// </summary>
		public zPictureBox()
		{
			MyInitialize();
			// With these flags the control does all its painting in the Paint handler wired up in
			// MyInitialize, drawn into a back buffer to avoid flicker from the frequent Refresh
			// calls.
			SetStyle(	ControlStyles.AllPaintingInWmPaint |
						ControlStyles.UserPaint |
						ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// 保持するデータの配列
		/// </summary>
		public ArrayList DataArray
		{
			get
			{
				return FDataArray;
			}
			set
			{
				FDataArray = value;
				// A newly assigned list counts as unchanged until the next edit.
				FDataArrayChanged = false;
			}
		}
		/// <summary>
		/// データ配列が変更されたか
		/// </summary>
		public bool DataArrayChanged
		{
			get
			{
				return FDataArrayChanged;
			}
			set
			{
				FDataArrayChanged = value;
			}
		}

		/// <summary>
		/// データーを全て削除
		/// </summary>
		public void Clear()
		{
			// Empties the whole list, rows of every draw area included.
			FDataArray.Clear();
		}

		#region 選択オブジェクト操作
		/// <summary>
		/// 選択オブジェクトをデーターから削除
		/// </summary>
		public void DeleteSelection()
		{
			//描画は降順
			for (int i = FDataArray.Count - 1; i >= 0; i--)
			{
				// Scans from the end so that removing the row at i shifts only rows already
				// visited; entries that are not zDataRow are skipped by the as-cast. No repaint is
				// done here.
				zDataRow dr = FDataArray[i] as zDataRow;
				if (dr != null && dr.Selected)
				{
					FDataArray.Remove(dr);
					FDataArrayChanged = true;
				}
			}
		}

		/// <summary>
		/// 選択したオブジェクトの優先順位を上げる
		/// </summary>
		public void GoLastSelection()
		{
			//描画は降順
			for (int i = FDataArray.Count - 1; i >= 0; i--)
			{
				zDataRow dr = FDataArray[i] as zDataRow;
				if (dr != null && dr.Selected)
				{
					// Appending puts the row last in paint order, on top of the others; it lands
					// beyond i, so it is not visited again. Example: [A,B,C,D,E] with B and D
					// selected gives [A,C,E,D,B], so the selected rows end up in reverse of their
					// former order.
					FDataArray.Remove(dr);
					FDataArray.Add(dr);
					FDataArrayChanged = true;
				}
			}
		}
		/// <summary>
		/// 選択したオブジェクトの優先順位を下げる
		/// </summary>
		public void GoFirstSelection()
		{
			//描画は降順
			// The rows before i shift up by one at each move, so i is looked at again, down to the
			// rows already moved to the front.
			int moved = 0;
			for (int i = FDataArray.Count - 1; i >= moved; i--)
			{
				// Unlike the methods above, this hard cast requires every entry to be a zDataRow.
				// Example: [A,B,C,D,E] with B and D selected gives [D,A,B,C,E] and then
				// [B,D,A,C,E]; the selected rows keep their order, and the loop stops at index
				// moved.
				zDataRow dr = (zDataRow)FDataArray[i];
				if (dr.Selected)
				{
					FDataArray.Remove(dr);
					FDataArray.Insert(0,dr);
					FDataArrayChanged = true;
					moved++;
					i++;
				}
			}
		}
		/// <summary>
		/// 選択されたオブジェクトの編集
		/// </summary>
		public void EditSelection()
		{
			//描画は降順
			for (int i = FDataArray.Count - 1; i >= 0; i--)
			{
				// Scanning from the end makes the selected row with the highest index, the one
				// painted last, the one edited; the outer break means at most one row is edited
				// per call.
				zDataRow dr = FDataArray[i] as zDataRow;
				if (dr != null && dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Data || dr.DataType == zDataRow.zPrintDataType.Image)
					{
						// Data and Image rows reopen the field chooser preset with the row's
						// values; on OK the shown text becomes table name, a dot and field name.
						using (FormSelectKoumoku fr = new FormSelectKoumoku())
						{
							fr.TableNo = dr.Table_no;
							fr.FieldNo = dr.Field_no;
							fr.Rireki = dr.Rireki;
							fr.Resizable = dr.Resizable;
							fr.DateFormat = dr.Format;
							if (fr.ShowDialog() == DialogResult.OK)
							{
								dr.DataString = fr.TableNameJ + "." + fr.FieldNameJ;
								dr.Table_no = fr.TableNo;
								dr.Field_no = fr.FieldNo;
								dr.Format = fr.DateFormat;
								dr.Rireki = fr.Rireki;
								dr.Resizable = fr.Resizable;
							}
						}
						// Leaves the loop before the Parent.Refresh below, which only the label
						// branch reaches.
						break;
					}
					else if (dr.DataType == zDataRow.zPrintDataType.Label)
					{
						using (FormEditLabel fr = new FormEditLabel())
						{
							fr.Label = dr.DataString;
							if (fr.ShowDialog() == DialogResult.OK)
							{
								dr.DataString = fr.Label;
								// The label keeps its top-left corner, but its box is re-measured
								// for the new text with the row's own font.
								dr.DataRect = new RectangleF(dr.DataRect.X,dr.DataRect.Y,
									gg.MeasureString(dr.DataString,dr.DataFont).Width,gg.MeasureString(dr.DataString,dr.DataFont).Height);
							}
						}
					}
					else
					{
						// Line, Rectangle and ExtImageFile rows have no edit dialog here.
						break;
					}
					if (Parent != null)
					{
						Parent.Refresh();
					}
					break;
				}
			}
		}

		#endregion

		/// <summary>
		/// 描画エリア
		/// </summary>
		public String Draw_area
		{
			set
			{
				FDraw_area = value;
			}
			get
			{
				return FDraw_area;
			}
		}
		#region 内部メソッド\イベント

		/// <summary>
		/// コンストラクタ以外の初期化
		/// </summary>
		private void MyInitialize()
		{
			// Wires the context menu and the mouse and paint handlers, then creates gg, a Graphics
			// for this control used only to measure text when Data and Label rows are created or
			// edited.
			contextMenu1 = new ContextMenuStrip();
			contextMenu1.Opening += new System.ComponentModel.CancelEventHandler(contextMenu1_Opening);
			this.MouseDown += new MouseEventHandler(this.zPictureBox_MouseDown);
			this.MouseMove += new MouseEventHandler(this.zPictureBox_MouseMove);
			this.MouseUp += new MouseEventHandler(this.zPictureBox_MouseUp);
			this.Paint += new PaintEventHandler(this.zPictureBox_Paint);

			//グラフィック初期化
			gg = this.CreateGraphics();

			//データ配列を初期化
			FDataArray = new ArrayList();
			FDataArrayChanged = false;
			sb_black.Color = FCurrColor;
		}

		/// <summary>
		/// マウスのモード
		/// </summary>
		public zMouseMode MouseMode
		{
			set
			{
				// Write-only; the new mode takes effect on the next mouse event.
				FMouseMode = value;
			}
		}

		/// <summary>
		/// カレントの色
		/// </summary>
		public Color CurrColor
		{
			set
			{
				FCurrColor = value;
			}
			get
			{
				return FCurrColor;
			}
		}

		/// <summary>
		/// 選択したオブジェクトの色
		/// </summary>
		public Color SelectedColor
		{
			set
			{
				// Delegates to SetSelectedColor, which recolours only the first selected row; the
				// getter returns that row's colour.
				SetSelectedColor(value);
			}
			get
			{
				return GetSelectedColor();
			}
		}
		/// <summary>
		/// Each entry is cast to zDataRow by the foreach; only the first selected row in list order
		/// gets the colour, even when several are selected.
		/// </summary>
		public void SetSelectedColor(Color color)
		{
			//２つ以上選択したら最初を優先
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					dr.DataColor = color;
					break;
				}
			}
		}
		public Color GetSelectedColor()
		{
			// Color.Empty comes back when no row is selected.
			Color color = Color.Empty;
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					color = dr.DataColor;
					break;
				}
			}

			return color;
		}

		/// <summary>
		/// カレントのフォント
		/// </summary>
		public Font CurrFont
		{
			set
			{
				FCurrFont = value;
			}
			get
			{
				return FCurrFont;
			}
		}
		/// <summary>
		/// 選択したオブジェクトのフォント
		/// </summary>
		public Font SelectedFont
		{
			set
			{
				SetSelectedFont(value);
			}
			get
			{
				return GetSelectedFont();
			}
		}
		/// <summary>
		/// Unlike the colour setter, this applies the font to every selected row.
		/// </summary>
		private void SetSelectedFont(Font font)
		{
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					dr.DataFont = font;
				}
			}
		}
		private Font GetSelectedFont()
		{
			// null comes back when no row is selected.
			Font font = null;
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					font = dr.DataFont;
					break;
				}
			}

			return font;
		}

		/// <summary>
		/// マウスがオブジェクト内にある場合、データ配列のインデックスを返す
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private int enterObject(float x,float y)
		{
			// Scans forward and returns the lowest index hit, or -1; since DrawAll paints in list
			// order, with overlapping objects this is the one painted underneath.
			int DataIndex = -1;
			for (int i = 0;i < FDataArray.Count;i++)
			{
				zDataRow dr = (zDataRow)FDataArray[i];
				// Rows of other areas are not shown here, so they cannot be hit.
				if (dr.Draw_area != FDraw_area)
				{
					continue;
				}
				if (dr.DataType == zDataRow.zPrintDataType.Data || (dr.DataType == zDataRow.zPrintDataType.Label) || (dr.DataType == zDataRow.zPrintDataType.Image) || (dr.DataType == zDataRow.zPrintDataType.ExtImageFile) || (dr.DataType == zDataRow.zPrintDataType.Rectangle))
				{
					// Rectangle-based rows test the point against the four corners of DataRect,
					// clockwise from the top-left.
					if (ClassUtils.IsInclude(new PointF[]{new PointF(dr.DataRect.X,dr.DataRect.Y),new PointF(dr.DataRect.X + dr.DataRect.Width,dr.DataRect.Y),new PointF(dr.DataRect.X + dr.DataRect.Width,dr.DataRect.Y + dr.DataRect.Height),new PointF(dr.DataRect.X,dr.DataRect.Y + dr.DataRect.Height)},new PointF(x,y)))
					{
						DataIndex = i;
						break;
					}
				}
				else if (dr.DataType == zDataRow.zPrintDataType.Line)
				{
					// A line is hit inside the band made by shifting both ends by (+3,+3) and
					// (-3,-3). Example: a line from (0,10) to (100,10) gives corners (3,13),
					// (103,13), (97,7) and (-3,7), a strip 6 pixels high around it.
					float space = 3;
					if (ClassUtils.IsInclude(new PointF[]{new PointF(dr.DataPoint1.X + space,dr.DataPoint1.Y + space),new PointF(dr.DataPoint2.X + space,dr.DataPoint2.Y + space),new PointF(dr.DataPoint2.X - space,dr.DataPoint2.Y - space),new PointF(dr.DataPoint1.X  - space,dr.DataPoint1.Y - space)},new PointF(x,y)))
					{
						DataIndex = i;
						break;
					}
				}
			}
			return DataIndex;
		}
		/// <summary>
		/// 全ての選択を解除
		/// </summary>
		private void unmarkAllObject()
		{
			// Clears the selection on rows of every draw area, not only the one shown.
			foreach(Object o in FDataArray)
			{
				zDataRow dr = (zDataRow)o;
				dr.Selected = false;
			}
			if (Parent != null)
			{
				Parent.Refresh();
			}
		}
		public event DataEventHandler MarkObject;
		// Wrap event invocations inside a protected virtual method
		// to allow derived classes to override the event invocation behavior
		protected virtual void OnMarkObject(DataEventArgs e)
		{
			// MarkObject is null when nothing is subscribed, and then no event is raised.
			if (MarkObject != null)
				MarkObject(this, e);
		}
		/// <summary>
		/// 指定したインデックスのオブジェクトを選択する
		/// </summary>
		/// <param name="index"></param>
		private void markObject(int index)
		{
			// The row is marked and repainted before MarkObject fires, so listeners see it already
			// selected.
			zDataRow dr = (zDataRow)FDataArray[index];
			dr.Selected = true;

			if (Parent != null)
			{
				Parent.Refresh();
			}

			DataEventArgs de = new DataEventArgs();
			de.dataRow = dr;
			OnMarkObject(de);
		}
		/// <summary>
		/// 指定した座標内にあるかどうか
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="x0"></param>
		/// <param name="y0"></param>
		/// <returns></returns>
		private bool inIt(float x,float y,float x0,float y0)
		{
			// The anchor zone is a square of side 2 × anchorSize centred on (x0,y0), the same size
			// as the anchor squares DrawAll draws. Example: an anchor at (100,50) spans x 97 to
			// 103 and y 47 to 53.
			if (ClassUtils.IsInclude(new PointF[]{new PointF(x0 - anchorSize,y0 - anchorSize),new PointF(x0 + anchorSize,y0 - anchorSize),new PointF(x0 + anchorSize,y0 + anchorSize),new PointF(x0 - anchorSize,y0 + anchorSize)},new PointF(x,y)))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// マウスがアンカー上にある場合、データ配列のインデックスを返す
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private int onTheAnchor(float x,float y)
		{
			// Counts selected rows across the whole list, other draw areas included; unless
			// exactly one is selected the result is -1, so resizing works only with a single
			// selection.
			int markCount = 0;
			int markIndex = -1;

			//最後に選択したものを移動するので、1オブジェクトのみ
			for (int i = 0;i < DataArray.Count;i++)
			{
				if (((zDataRow)DataArray[i]).Selected)
				{
					markIndex = i;
					markCount ++;
				}
			}

			if (markCount != 1)
			{
				return -1;
			}

			zDataRow dr = (zDataRow)DataArray[markIndex];
			float x0 = 0;
			float y0 = 0;
			// Data, Label and Rectangle rows have one anchor, at the bottom-right corner of
			// DataRect.
			if (dr.DataType == zDataRow.zPrintDataType.Data || (dr.DataType == zDataRow.zPrintDataType.Label) || (dr.DataType == zDataRow.zPrintDataType.Rectangle))
			{
				x0 = dr.DataRect.X + dr.DataRect.Width;
				y0 = dr.DataRect.Y + dr.DataRect.Height;
				if (inIt(x,y,x0,y0))
				{
					return markIndex;
				}
				return -1;
			}
			else if (dr.DataType == zDataRow.zPrintDataType.Line)
			{
				// A line has an anchor at each end; the first end is tested first.
				x0 = dr.DataPoint1.X;
				y0 = dr.DataPoint1.Y;
				if (inIt(x,y,x0,y0))
					return markIndex;
				x0 = dr.DataPoint2.X;
				y0 = dr.DataPoint2.Y;
				if (inIt(x,y,x0,y0))
					return markIndex;
				return -1;
			}
			// Image and ExtImageFile rows have no anchor and cannot be resized.
			return -1;
		}
		/// <summary>
		/// もう片方の端を求める
		/// </summary>
		/// <param name="index"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private PointF AnotherSide(int index,int x,int y)
		{
			zDataRow dr = (zDataRow)DataArray[index];

			// Returns the end farther from (x,y), which stays fixed while the near end is dragged.
			// Squared distances are taken on int-truncated coordinates. Example: ends (0,0) and
			// (100,0), click (98,1): dist1 = 9605, dist2 = 5, so (0,0) is returned. A tie returns
			// DataPoint1.
			int dist1 = ((int)dr.DataPoint1.X - x) * ((int)dr.DataPoint1.X - x) +
				((int)dr.DataPoint1.Y - y) * ((int)dr.DataPoint1.Y - y);
			int dist2 = ((int)dr.DataPoint2.X - x) * ((int)dr.DataPoint2.X - x) +
				((int)dr.DataPoint2.Y - y) * ((int)dr.DataPoint2.Y - y);

			if (dist1 < dist2)
			{
				return dr.DataPoint2;
			}
			else
			{
				return dr.DataPoint1;
			}
		}
		/// <summary>
		/// 配列のDataRowNoの最大値
		/// </summary>
		/// <returns></returns>
		private int MaxDataRowNo()
		{
			// 0 for an empty list, so the first new row gets DataRowNo 1; the maximum runs over
			// rows of all draw areas.
			int maxRow = 0;
			foreach(Object o in FDataArray)
			{
				zDataRow dr = (zDataRow)o;
				maxRow = Math.Max(dr.DataRowNo,maxRow);
			}
			return maxRow;
		}
		/// <summary>
		/// 座標がデーターエリアにあるかどうか
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private bool onDataArea(float x,float y)
		{
			// True only when the row enterObject finds first under the point is a Data row; this
			// decides whether a right click opens the context menu.
			int index = enterObject(x,y);
			if (index < 0)
			{
				return false;
			}
			zDataRow dr = (zDataRow)FDataArray[index];
			if (dr.DataType == zDataRow.zPrintDataType.Data)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// ピクチャボックスのマウイスダウン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void zPictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			// No frame has been drawn yet for this press.
			ptLast.X = -1;
			ptLast.Y = -1;

			// The press point is the start for rubber bands, new lines and rectangles; FObjectMode
			// is cleared so no mode carries over from the last gesture.
			ptOriginal.X = e.X;
			ptOriginal.Y = e.Y;

			this.FObjectMode = "";

			//左ボタンが押された場合
			if (e.Button == MouseButtons.Left)
			{
				//モードが矢印のとき
				if (FMouseMode == zMouseMode.Arrow)
				{
					// Only Arrow, Line and Rectangle modes set this flag; the dialog-based modes
					// finish their work on the press itself.
					FMouseLeftDown = true;

					//選択された最後のオブジェクトのアンカー上でマウスが押され
					//たときにはリサイズ
					int index;
					// The anchor is tested before the object body, so a press on the anchor
					// resizes even though the point also lies inside the object.
					if ((index = onTheAnchor(e.X,e.Y)) > -1)
					{
						zDataRow dr = (zDataRow)DataArray[index];
						//リサイズなので、元の座標が基点となる
						if (dr.DataType == zDataRow.zPrintDataType.Data || dr.DataType == zDataRow.zPrintDataType.Label || dr.DataType == zDataRow.zPrintDataType.Rectangle)
						{
							// The top-left corner stays put during a rectangle resize; ptOriginal2
							// keeps the old bottom-right corner for the size change on release.
							ptOriginal.X = (int)dr.DataRect.X;
							ptOriginal.Y = (int)dr.DataRect.Y;
							ptOriginal2.X = (int)(dr.DataRect.X + dr.DataRect.Width);
							ptOriginal2.Y = (int)(dr.DataRect.Y + dr.DataRect.Height);
						}
						else if (dr.DataType == zDataRow.zPrintDataType.Line)
						{
							// For a line the far end becomes the pivot, and the dragged end
							// follows the cursor.
							PointF anotherSide = AnotherSide(index,e.X,e.Y);
							ptOriginal.X = (int)anotherSide.X;
							ptOriginal.Y = (int)anotherSide.Y;
						}
						FObjectMode = "resize";
						MovingIndex = index;
					}
						//オブジェクトの上でマウスが押されたとき移動
					else if ((index = enterObject(e.X,e.Y)) > -1)
					{
						//すでに選択されていた場合
						if (((zDataRow)DataArray[index]).Selected)
						{
							FObjectMode = "move";
							// Dist is the offset from cursor to top-left, so the object keeps its
							// grab point. Example: top-left (40,30) and press (55,38) give Dist
							// (-15,-8).
							Dist.X = (int)((zDataRow)DataArray[index]).DataRect.X - e.X;
							Dist.Y = (int)((zDataRow)DataArray[index]).DataRect.Y - e.Y;
						}
						else
						{
							//Ctrl Key押されていなかったら
							if (Control.ModifierKeys != Keys.Control)
							{
								unmarkAllObject();
							}
							// FObjectMode stays "" on this path, so dragging after selecting an
							// object draws a selection frame instead of moving it; moving needs a
							// press on a row that is already selected.
							markObject(index);
						}
						MovingIndex = index;
					}
						//何もないところでマウスが押されたら選択を全て解除
					else
					{
						// With FMouseLeftDown set and no object mode, a drag from here becomes a
						// frame selection in MouseMove and MouseUp.
						unmarkAllObject();
					}
				}
					//表データ印字項目モード
				else if (FMouseMode == zMouseMode.Data)
				{
					// Data mode places the row at the press point as soon as the dialog returns
					// OK; no drag is involved.
					using (FormSelectKoumoku fr = new FormSelectKoumoku())
					{
						if (fr.ShowDialog() == DialogResult.OK)
						{
							zDataRow dr = new zDataRow();
							dr.DataType = zDataRow.zPrintDataType.Data;
							dr.DataString = fr.TableNameJ + "." + fr.FieldNameJ;
							// Table and field numbers are looked up again from the joined display
							// name, from elements 0 and 1 of the returned array.
							int[] tableFieldNoJ = ClassKojinData.GetTableFieldNoJ(dr.DataString);
							dr.Table_no = tableFieldNoJ[0];
							dr.Field_no = tableFieldNoJ[1];
							dr.DataFont = FCurrFont;
							dr.DataColor = FCurrColor;
							dr.DataRowNo = MaxDataRowNo() + 1;
							// The box is sized to the text measured with the current font at
							// creation time.
							dr.DataRect = new RectangleF(e.X,e.Y,
								gg.MeasureString(dr.DataString,FCurrFont).Width,gg.MeasureString(dr.DataString,FCurrFont).Height);
							dr.Format = fr.DateFormat;
							dr.Draw_area = FDraw_area;
							dr.Rireki = fr.Rireki;
							dr.Resizable = fr.Resizable;

							FDataArray.Add(dr);
							FDataArrayChanged = true;
						}
					}
					if (Parent != null)
					{
						Parent.Refresh();
					}
				}
					//文字列モード
				else if (FMouseMode == zMouseMode.Label)
				{
					using (FormEditLabel fr = new FormEditLabel())
					{
						if (fr.ShowDialog() == DialogResult.OK)
						{
							zDataRow dr = new zDataRow();
							dr.DataType = zDataRow.zPrintDataType.Label;
							dr.DataString = fr.Label;
							dr.Table_no = 0;
							dr.Field_no = 0;
							dr.DataFont = FCurrFont;
							dr.DataColor = FCurrColor;
							dr.DataRowNo = MaxDataRowNo() + 1;
							dr.DataRect = new RectangleF(e.X,e.Y,
								gg.MeasureString(dr.DataString,FCurrFont).Width,gg.MeasureString(dr.DataString,FCurrFont).Height);
							dr.Format = "";
							dr.Rireki = "";
							dr.Draw_area = FDraw_area;

							FDataArray.Add(dr);
							FDataArrayChanged = true;
						}
					}
					if (Parent != null)
					{
						Parent.Refresh();
					}
				}
					//線モード
				else if (FMouseMode == zMouseMode.Line)
				{
					// The Line row is built in MouseUp from the press and release points; this
					// press only starts the rubber band and clears the selection.
					FMouseLeftDown = true;
					unmarkAllObject();
				}
					//画像モード
				else if (FMouseMode == zMouseMode.Image)
				{
					using (FormSelectImage fr = new FormSelectImage())
					{
						if (fr.ShowDialog() == DialogResult.OK)
						{
							zDataRow dr = new zDataRow();
							dr.DataType = zDataRow.zPrintDataType.Image;
							// The Image row takes its text, table and field numbers and box size
							// from the item picked in the dialog.
							dr.DataString = fr.GetSelection.Name_j;
							dr.Table_no = fr.GetSelection.Table_no;
							dr.Field_no = fr.GetSelection.Field_no;
							dr.DataFont = FCurrFont;
							dr.DataColor = FCurrColor;
							dr.DataRowNo = MaxDataRowNo() + 1;
							dr.DataRect = new RectangleF(e.X,e.Y,fr.GetSelection.ImageSize.Width,fr.GetSelection.ImageSize.Height);
							dr.Format = "";
							dr.Rireki = "";
							dr.Draw_area = FDraw_area;

							FDataArray.Add(dr);
							FDataArrayChanged = true;
						}
					}
				}
					//外部画像ファイル
				else if (FMouseMode == zMouseMode.ExtImageFile)
				{
					using (OpenFileDialog f = new OpenFileDialog())
					{
						if (f.ShowDialog() == DialogResult.OK)
						{
							// Loading the Bitmap both checks that the file is an image and
							// supplies its pixel size; any exception in this block shows the
							// message and returns, skipping the Refresh at the end.
							try
							{
								// イメージを読み込む
								using Bitmap image = new Bitmap(f.FileName);
								foreach(ImageCodecInfo c in ImageCodecInfo.GetImageDecoders())
								{
									if (c.FormatID == image.RawFormat.Guid)
									{
										// イメージファイルの種類の説明を読み込む
										string s = c.FormatDescription;
										break;
									}
								}
								zDataRow dr = new zDataRow();
								dr.DataType = zDataRow.zPrintDataType.ExtImageFile;
								dr.DataString = f.FileName;
								dr.Table_no = 0;
								dr.Field_no = 0;
								dr.DataFont = FCurrFont;
								dr.DataColor = FCurrColor;
								dr.DataRowNo = MaxDataRowNo() + 1;
								dr.DataRect = new RectangleF(e.X,e.Y,image.Width,image.Height);						
								// DataString keeps the full path and Format the extension with its
								// leading dot, for example ".png".
								dr.Format = Path.GetExtension(f.FileName);
								dr.Rireki = "";
								dr.Draw_area = FDraw_area;

								FDataArray.Add(dr);
								FDataArrayChanged = true;
							}
							catch
							{
								MessageBox.Show("イメージファイルではありません");
								return;
							}
						}
					}
				}
					//矩形モード
				else if (FMouseMode == zMouseMode.Rectangle)
				{
					FMouseLeftDown = true;
					unmarkAllObject();
				}
			}
				//右ボタンの場合 コンテキストメニューを表示
			else if (e.Button == MouseButtons.Right && onDataArea(e.X,e.Y))
			{
				// The menu opens only when the first row hit under the cursor is a Data row.
				contextMenu1.Show(this,new Point(e.X,e.Y));
			}
			this.Refresh();
		}
		/// <summary>
		/// ピクチャボックスのマウスムーブ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void zPictureBox_MouseMove(object sender, MouseEventArgs e)
		{
			// Reversible frames and lines are drawn in XOR fashion, so drawing the same shape
			// twice restores the screen; each branch first redraws the shape at ptLast to erase it
			// and then draws at the cursor.
			Point current = new Point(e.X,e.Y);

			if (FMouseMode == zMouseMode.Arrow)
			{
				if (FMouseLeftDown)
				{
					if (FObjectMode == "move")
					{
						zDataRow dr = (zDataRow)FDataArray[MovingIndex];
						Rectangle r = new Rectangle();
						// The old frame is recomputed from ptLast with the same Dist and size so
						// that redrawing it erases it exactly.
						r.X = ptLast.X + Dist.X;
						r.Y = ptLast.Y + Dist.Y;
						r.Width = (int)dr.DataRect.Width;
						r.Height = (int)dr.DataRect.Height;
						if (ptLast.X != -1)
						{
							// ControlPaint's reversible drawing works in screen coordinates, hence
							// RectangleToScreen.
							ControlPaint.DrawReversibleFrame(RectangleToScreen(r),Color.White,FrameStyle.Dashed);
						}
						r.X = current.X + Dist.X;
						r.Y = current.Y + Dist.Y;

						ControlPaint.DrawReversibleFrame(RectangleToScreen(r),Color.White,FrameStyle.Dashed);
					}
					else if (FObjectMode == "resize")
					{
						zDataRow dr = (zDataRow)FDataArray[MovingIndex];

						if (dr.DataType == zDataRow.zPrintDataType.Data || dr.DataType == zDataRow.zPrintDataType.Label || dr.DataType == zDataRow.zPrintDataType.Rectangle)
						{
							if (ptLast.X != -1)
							{
								// Resize frame from the fixed top-left corner to the cursor.
								MyDrawReversibleRectangle(ptOriginal ,ptLast, FrameStyle.Dashed);
							}

							MyDrawReversibleRectangle(ptOriginal ,current ,FrameStyle.Dashed);
						}
						else if (dr.DataType == zDataRow.zPrintDataType.Line)
						{
							// Rubber line from the fixed far end to the cursor.
							DrawReversibleLine(current);
						}
					}
					else
					{
						//古いのを消す
						if (ptLast.X != -1)
						{
							// Selection frame, also reached after a press on a not yet selected
							// object.
							MyDrawReversibleRectangle(ptOriginal ,ptLast, FrameStyle.Dashed);
						}
						//新しいのを描く
						MyDrawReversibleRectangle(ptOriginal ,current ,FrameStyle.Dashed);
					}
				}
			}
			else if (FMouseMode == zMouseMode.Line)
			{
				if (FMouseLeftDown)
				{
					DrawReversibleLine(current);
				}
			}
			else if (FMouseMode == zMouseMode.Rectangle)
			{
				if (FMouseLeftDown)
				{
					//古いのを消す
					if (ptLast.X != -1)
					{
						MyDrawReversibleRectangle(ptOriginal ,ptLast, FrameStyle.Dashed);
					}
					//新しいのを描く
					MyDrawReversibleRectangle(ptOriginal ,current ,FrameStyle.Dashed);
				}
			}

			// Updated on every move, button or not; MouseDown resets it to -1 so the first frame
			// of a gesture erases nothing.
			ptLast = current;
		}
		/// <summary>
		/// ピクチャボックスのマウスアップ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void zPictureBox_MouseUp(object sender, MouseEventArgs e)
		{
			// Commits a move or resize first; otherwise, if a left drag is active, it adds a Line
			// or Rectangle row or finishes a frame selection; then it resets the shared gesture
			// state.
			if (FObjectMode == "move")
			{
				zDataRow dr = (zDataRow)FDataArray[MovingIndex];
				// New top-left = release point + Dist. Example: Dist (-15,-8) and release at
				// (80,60) give a top-left of (65,52).
				dr.DataRect = new RectangleF(
					e.X + Dist.X
					,e.Y + Dist.Y
					,dr.DataRect.Width
					,dr.DataRect.Height);
				// A line has no rect of its own: its two ends move by the drag.
				if (dr.DataType == zDataRow.zPrintDataType.Line)
				{
					// Both ends shift by release minus press point. Example: press (50,50) and
					// release (60,45) move each end by (+10,-5).
					dr.DataPoint1 = new PointF(dr.DataPoint1.X + e.X - ptOriginal.X, dr.DataPoint1.Y + e.Y - ptOriginal.Y);
					dr.DataPoint2 = new PointF(dr.DataPoint2.X + e.X - ptOriginal.X, dr.DataPoint2.Y + e.Y - ptOriginal.Y);
				}
				FDataArrayChanged = true;

				if (Parent != null)
				{
					Parent.Refresh();
				}
			}
			else if (FObjectMode == "resize")
			{
				zDataRow dr = (zDataRow)FDataArray[MovingIndex];
				// Width and height change by how far the bottom-right corner was dragged. Example:
				// rect (10,10,40,20) gives ptOriginal2 (50,30); release at (70,25) gives width 60
				// and height 15.
				if (dr.DataType == zDataRow.zPrintDataType.Data || dr.DataType == zDataRow.zPrintDataType.Label)
				{
					dr.DataRect = new RectangleF(
						dr.DataRect.X
						,dr.DataRect.Y
						,dr.DataRect.Width + e.X - ptOriginal2.X
						,dr.DataRect.Height + e.Y - ptOriginal2.Y);
				}
				else if (dr.DataType == zDataRow.zPrintDataType.Rectangle)
				{
					// The box runs from the old top-left to the release point, normalised.
					// Example: rect (10,10,40,20) released at (70,5) becomes (10,5,60,5); released
					// at (0,0) it becomes (0,0,10,10).
					dr.DataRect = new RectangleF(
						(dr.DataRect.X < e.X)?dr.DataRect.X:e.X
						,(dr.DataRect.Y < e.Y)?dr.DataRect.Y:e.Y
						,Math.Abs(e.X - ptOriginal.X)
						,Math.Abs(e.Y - ptOriginal.Y));
				}
				else if (dr.DataType == zDataRow.zPrintDataType.Line)
				{
					// The pivot end is stored as DataPoint1 and the release point as DataPoint2,
					// so the ends can swap places compared with before.
					dr.DataPoint1 = ptOriginal;
					dr.DataPoint2 = new PointF(e.X,e.Y);
				}
				FDataArrayChanged = true;
				if (Parent != null)
				{
					Parent.Refresh();
				}
			}
			else if (FMouseLeftDown)
			{
				Point current = new Point(e.X,e.Y);
				if (FMouseMode == zMouseMode.Line)
				{
					// The new line runs from the press point to the release point, solid, width 1,
					// with no font.
					DrawReversibleLine(current);

					zDataRow dr = new zDataRow();
					dr.DataType = zDataRow.zPrintDataType.Line;
					dr.DataColor = FCurrColor;
					dr.DataRowNo = MaxDataRowNo() + 1;
					dr.Draw_area = FDraw_area;
					dr.LineType = "Solid";
					dr.LineWidth = 1;
					dr.DataPoint1 = ptOriginal;
					dr.DataPoint2 = current;
					dr.DataFont = null;
					FDataArray.Add(dr);
					FDataArrayChanged = true;
				}
				else if (FMouseMode == zMouseMode.Rectangle)
				{
					//古いのを消す
					if (ptLast.X != -1)
					{
						MyDrawReversibleRectangle(ptOriginal ,ptLast, FrameStyle.Dashed);
					}

					MyDrawReversibleRectangle(ptOriginal ,current ,FrameStyle.Dashed);

					// Corners are normalised so width and height are positive. Example: press
					// (50,40) and release (20,60) give (20,40,30,20).
					RectangleF rr = new RectangleF(
						(ptOriginal.X < current.X)?ptOriginal.X:current.X
						,(ptOriginal.Y < current.Y)?ptOriginal.Y:current.Y
						,Math.Abs(ptOriginal.X - current.X)
						,Math.Abs(ptOriginal.Y - current.Y));

					zDataRow dr = new zDataRow();
					dr.DataType = zDataRow.zPrintDataType.Rectangle;
					dr.DataColor = FCurrColor;
					dr.DataRowNo = MaxDataRowNo() + 1;
					dr.Draw_area = FDraw_area;
					dr.LineType = "Solid";
					dr.LineWidth = 1;
					dr.DataRect = rr;
					dr.DataFont = null;
					FDataArray.Add(dr);
					FDataArrayChanged = true;
				}
				else
				{
					//古いのを消す
					if (ptLast.X != -1)
					{
						// The frame is erased, and selection uses ptLast, the last corner drawn,
						// not the release point.
						MyDrawReversibleRectangle(ptOriginal ,ptLast, FrameStyle.Dashed);
					}
					//矩形選択
					SelectInsideObject(ptOriginal ,ptLast);
				}
			}
			
			// Resetting to -1 marks that no gesture is active and no rubber band is on screen.
			FMouseLeftDown = false;
			ptLast.X = -1;
			ptLast.Y = -1;
			ptOriginal.X = -1;
			ptOriginal.Y = -1;
			Refresh();
		}
		/// <summary>
		/// 矩形で囲んだら内部のオブジェクトを選択
		/// </summary>
		/// <param name="pt0"></param>
		/// <param name="pt1"></param>
		private void SelectInsideObject(Point pt0,Point pt1)
		{
			// ptLast of -1 means the mouse never moved between press and release, so a plain click
			// selects nothing here.
			if (ptLast.X == -1)
			{
				return;
			}
			// Corners of the dragged frame, in the order the user's two points give them.
			PointF[] ptMarked = new PointF[]{new PointF(pt0.X,pt0.Y),new PointF(pt1.X,pt0.Y),new PointF(pt1.X,pt1.Y),new PointF(pt0.X,pt1.Y)};
			foreach(zDataRow dr in FDataArray)
			{
				if (dr.Draw_area != FDraw_area)
				{
					continue;
				}
				if (dr.DataType == zDataRow.zPrintDataType.Line)
				{
					// A line is selected only when both ends lie inside the frame.
					if (ClassUtils.IsInclude(ptMarked, new PointF(dr.DataPoint1.X,dr.DataPoint1.Y)))
					{
						if (ClassUtils.IsInclude(ptMarked, new PointF(dr.DataPoint2.X,dr.DataPoint2.Y)))
						{
							dr.Selected = true;
						}
					}
				}
				else
				{
					// Other rows need their top-left and bottom-right corners inside, so only
					// fully enclosed objects are selected; rows already selected stay selected.
					if (ClassUtils.IsInclude(ptMarked, new PointF(dr.DataRect.X,dr.DataRect.Y)))
					{
						if (ClassUtils.IsInclude(ptMarked, new PointF(dr.DataRect.X + dr.DataRect.Width,dr.DataRect.Y + dr.DataRect.Height)))
						{
							dr.Selected = true;
						}
					}
				}
			}
			if (Parent != null)
			{
				Parent.Refresh();
			}
		}

		/// <summary>
		/// 線を描く
		/// </summary>
		/// <param name="ptCurrent"></param>
		private void DrawReversibleLine(Point ptCurrent)
		{
			// Erases the line to ptLast if one was drawn, then draws the new one; the caller keeps
			// ptLast current.
			if (ptLast.X != -1)
			{
				ControlPaint.DrawReversibleLine(PointToScreen(ptOriginal),PointToScreen(ptLast),Color.White);
			}
			ControlPaint.DrawReversibleLine(PointToScreen(ptOriginal),PointToScreen(ptCurrent),Color.White);
		}
		/// <summary>
		/// 矩形を描く
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="fs"></param>
		private void MyDrawReversibleRectangle(Point p1,Point p2,FrameStyle fs)
		{
			Rectangle rect = new Rectangle();

			// Converts both corners to screen coordinates and orders them into a positive-size
			// rectangle. Example: screen points (100,50) and (40,80) give (40,50,60,30).
			p1 = PointToScreen(p1);
			p2 = PointToScreen(p2);

			if(p1.X < p2.X)
			{
				rect.X = p1.X;
				rect.Width = p2.X - p1.X;        
			}
			else
			{
				rect.X = p2.X;
				rect.Width = p1.X - p2.X;        
			}
			if(p1.Y < p2.Y)
			{
				rect.Y = p1.Y;
				rect.Height = p2.Y - p1.Y;        
			}
			else
			{
				rect.Y = p2.Y;
				rect.Height = p1.Y - p2.Y;        
			}
			ControlPaint.DrawReversibleFrame(rect,Color.White,fs); 
		}
		/// <summary>
		/// 強制的に画面全部描く
		/// </summary>
		/// <param name="graphics"></param>
		public void DrawAll(Graphics graphics)
		{
			// Clears to white, then paints the rows of the current draw area in list order; public
			// so the layout can also be drawn onto another Graphics.
			graphics.Clear(Color.White);
			foreach (zDataRow Temp in FDataArray)
			{
				if (Temp.Draw_area == FDraw_area)
				{
					using SolidBrush brush = new SolidBrush(Temp.DataColor);
					if (Temp.DataType == zDataRow.zPrintDataType.Data || Temp.DataType == zDataRow.zPrintDataType.Label)
					{
						Graphics g = graphics;
						// Text is wrapped into DataRect in the row's colour, falling back to the
						// system default font when the row has none.
						g.DrawString(Temp.DataString
							,Temp.DataFont ?? SystemFonts.DefaultFont
							,brush
							,Temp.DataRect);
						if (Temp.Selected)
						{
							// A selected text row gets a dashed frame and a solid anchor square at
							// its bottom-right corner, matching the zone inIt tests.
							Rectangle r = new Rectangle((int)Temp.DataRect.X,(int)Temp.DataRect.Y,(int)Temp.DataRect.Width,(int)Temp.DataRect.Height);
							using Pen p = new Pen(Color.Black);
							p.DashStyle = DashStyle.Dash;
							g.DrawRectangle(p,r);
							//アンカーを描く
							p.DashStyle = DashStyle.Solid;
							float x0 = Temp.DataRect.X + Temp.DataRect.Width;
							float y0 = Temp.DataRect.Y + Temp.DataRect.Height;
							g.DrawRectangle(p,x0 - anchorSize,y0 - anchorSize,anchorSize * 2,anchorSize * 2);
						}
					}
					else if (Temp.DataType == zDataRow.zPrintDataType.Image)
					{
						Graphics g = graphics;
						// Image and ExtImageFile rows show only their name or path and a dash-dot
						// frame, 2 pixels wide when selected; they get no anchor, in line with
						// onTheAnchor.
						g.DrawString(Temp.DataString
							,Temp.DataFont ?? SystemFonts.DefaultFont
							,brush
							,Temp.DataRect);
						Rectangle r = new Rectangle((int)Temp.DataRect.X,(int)Temp.DataRect.Y,(int)Temp.DataRect.Width,(int)Temp.DataRect.Height);
						using Pen p = new Pen(Color.Black);
						p.DashStyle = DashStyle.DashDot;
						if (Temp.Selected)
						{
							p.Width = 2;
						}
						g.DrawRectangle(p,r);
					}
					else if (Temp.DataType == zDataRow.zPrintDataType.ExtImageFile)
					{
						Graphics g = graphics;
						g.DrawString(Temp.DataString
							,Temp.DataFont ?? SystemFonts.DefaultFont
							,brush
							,Temp.DataRect);
						Rectangle r = new Rectangle((int)Temp.DataRect.X,(int)Temp.DataRect.Y,(int)Temp.DataRect.Width,(int)Temp.DataRect.Height);
						using Pen p = new Pen(Color.Black);
						p.DashStyle = DashStyle.DashDot;
						if (Temp.Selected)
						{
							p.Width = 2;
						}
						g.DrawRectangle(p,r);
					}
					else if (Temp.DataType == zDataRow.zPrintDataType.Line)
					{
						using Pen p = new Pen(Temp.DataColor);
						p.Width = Temp.LineWidth;
						// LineType holds a DashStyle name such as "Solid", set when the line is
						// created; Enum.Parse throws on a name that is not a DashStyle member.
						p.DashStyle = (DashStyle)Enum.Parse(typeof(DashStyle),Temp.LineType.ToString());
						graphics.DrawLine(p,Temp.DataPoint1,Temp.DataPoint2);
						if (Temp.Selected)
						{
							//アンカーを描く
							p.DashStyle = DashStyle.Solid;
							float x0 = Temp.DataPoint1.X;
							float y0 = Temp.DataPoint1.Y;
							graphics.DrawRectangle(p,x0 - anchorSize,y0 - anchorSize,anchorSize * 2,anchorSize * 2);
							x0 = Temp.DataPoint2.X;
							y0 = Temp.DataPoint2.Y;
							graphics.DrawRectangle(p,x0 - anchorSize,y0 - anchorSize,anchorSize * 2,anchorSize * 2);
						}
					}
					else if (Temp.DataType == zDataRow.zPrintDataType.Rectangle)
					{
						Graphics g = graphics;
						// Rectangle rows are outlined in solid black whatever their DataColor.
						Rectangle r = new Rectangle((int)Temp.DataRect.X,(int)Temp.DataRect.Y,(int)Temp.DataRect.Width,(int)Temp.DataRect.Height);
						using Pen p = new Pen(Color.Black);
						p.DashStyle = DashStyle.Solid;
						g.DrawRectangle(p,r);
						if (Temp.Selected)
						{
							//アンカーを描く
							p.DashStyle = DashStyle.Solid;
							float x0 = Temp.DataRect.X + Temp.DataRect.Width;
							float y0 = Temp.DataRect.Y + Temp.DataRect.Height;
							g.DrawRectangle(p,x0 - anchorSize,y0 - anchorSize,anchorSize * 2,anchorSize * 2);
						}
					}
				}
			}
		}

		/// <summary>
		/// ピクチャボックスのペイント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void zPictureBox_Paint(object sender, PaintEventArgs e)
		{
			// All painting goes through DrawAll.
			DrawAll(e.Graphics);
		}
		#endregion

		#region コンテキストメニューメソッド
		/// <summary>
		/// コンテキストメニューオープン時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void contextMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		#endregion

		#region 編集メソッド
		/// <summary>
		/// 線を左揃え
		/// </summary>
		public void LineLeft()
		{
			// First finds the leftmost edge of the selected rows, then moves each one there; lines
			// keep their length and shift as a whole. Example: rects at X=30 and X=10 and a line
			// (50,0)-(20,5) give 10, so both rects get X=10 and the line becomes (40,0)-(10,5).
			// With nothing selected no row changes.
			float smallest = float.MaxValue;
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Line)
					{
						smallest = Math.Min(Math.Min(dr.DataPoint1.X,dr.DataPoint2.X),smallest);
					}
					else
					{
						smallest = Math.Min(dr.DataRect.X,smallest);
					}
				}
			}
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Line)
					{
						float dist = Math.Min(dr.DataPoint1.X,dr.DataPoint2.X) - smallest;
						dr.DataPoint1 = new PointF(dr.DataPoint1.X - dist,
							dr.DataPoint1.Y);
						dr.DataPoint2 = new PointF(dr.DataPoint2.X - dist,
							dr.DataPoint2.Y);
					}
					else
					{
						dr.DataRect = new RectangleF(smallest,
							dr.DataRect.Y,
							dr.DataRect.Width,
							dr.DataRect.Height);
					}
				}
			}
			if (Parent != null)
			{
				Parent.Refresh();
			}
		}

		/// <summary>
		/// 線を右揃え
		/// </summary>
		public void LineRight()
		{
			// Aligns right edges: boxes get X = rightmost edge − width. Example: a rect at X=10
			// with width 40 and a line (20,0)-(70,5) give 70, so the rect moves to X=30 and the
			// line stays.
			float biggest = float.MinValue;
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Line)
					{
						biggest = Math.Max(Math.Max(dr.DataPoint1.X,dr.DataPoint2.X),biggest);
					}
					else
					{
						biggest = Math.Max(dr.DataRect.X + dr.DataRect.Width,biggest);
					}
				}
			}
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Line)
					{
						float dist = biggest - Math.Max(dr.DataPoint1.X,dr.DataPoint2.X);
						dr.DataPoint1 = new PointF(dr.DataPoint1.X + dist,
							dr.DataPoint1.Y);
						dr.DataPoint2 = new PointF(dr.DataPoint2.X + dist,
							dr.DataPoint2.Y);
					}
					else
					{
						dr.DataRect = new RectangleF(biggest - dr.DataRect.Width,
							dr.DataRect.Y,
							dr.DataRect.Width,
							dr.DataRect.Height);
					}
				}
			}
			if (Parent != null)
			{
				Parent.Refresh();
			}
		}
		/// <summary>
		/// 線を上揃え
		/// </summary>
		public void LineTop()
		{
			// Same two passes as LineLeft on the Y axis: every selected row's top edge moves to
			// the smallest top edge found.
			float smallest = float.MaxValue;
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Line)
					{
						smallest = Math.Min(Math.Min(dr.DataPoint1.Y,dr.DataPoint2.Y),smallest);
					}
					else
					{
						smallest = Math.Min(dr.DataRect.Y,smallest);
					}
				}
			}
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Line)
					{
						float dist = Math.Min(dr.DataPoint1.Y,dr.DataPoint2.Y) - smallest;
						dr.DataPoint1 = new PointF(dr.DataPoint1.X,
							dr.DataPoint1.Y - dist);
						dr.DataPoint2 = new PointF(dr.DataPoint2.X,
							dr.DataPoint2.Y - dist);
					}
					else
					{
						dr.DataRect = new RectangleF(
							dr.DataRect.X,
							smallest,
							dr.DataRect.Width,
							dr.DataRect.Height);
					}
				}
			}
			if (Parent != null)
			{
				Parent.Refresh();
			}
		}
		/// <summary>
		/// 線を下揃え
		/// </summary>
		public void LineBottom()
		{
			// Same two passes as LineRight on the Y axis: boxes get Y = lowest bottom edge −
			// height, and lines shift so their lower end reaches it.
			float biggest = float.MinValue;
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Line)
					{
						biggest = Math.Max(Math.Max(dr.DataPoint1.Y,dr.DataPoint2.Y),biggest);
					}
					else
					{
						biggest = Math.Max(dr.DataRect.Y + dr.DataRect.Height,biggest);
					}
				}
			}
			foreach(zDataRow dr in DataArray)
			{
				if (dr.Selected)
				{
					if (dr.DataType == zDataRow.zPrintDataType.Line)
					{
						float dist = biggest - Math.Max(dr.DataPoint1.Y,dr.DataPoint2.Y);
						dr.DataPoint1 = new PointF(dr.DataPoint1.X,
							dr.DataPoint1.Y + dist);
						dr.DataPoint2 = new PointF(dr.DataPoint2.X,
							dr.DataPoint2.Y + dist);
					}
					else
					{
						dr.DataRect = new RectangleF(
							dr.DataRect.X,
							biggest - dr.DataRect.Height,
							dr.DataRect.Width,
							dr.DataRect.Height);
					}
				}
			}
			if (Parent != null)
			{
				Parent.Refresh();
			}
		}

		/// <summary>
		/// 座標変更
		/// </summary>
		/// <param name="DataRect"></param>
		/// <param name="P1"></param>
		/// <param name="P2"></param>
		public void ChangeSelectedLocation(RectangleF DataRect,PointF P1,PointF P2)
		{
			// Only the first selected row in list order gets the new position; a box row takes
			// DataRect, a line takes P1 and P2.
			foreach(zDataRow dr in FDataArray)
			{
				if (dr.Selected)
				{
					if(dr.DataType == zDataRow.zPrintDataType.Data || dr.DataType == zDataRow.zPrintDataType.Label || dr.DataType == zDataRow.zPrintDataType.Image || dr.DataType == zDataRow.zPrintDataType.ExtImageFile || dr.DataType == zDataRow.zPrintDataType.Rectangle)
					{
						dr.DataRect = DataRect;
					}
					else if(dr.DataType == zDataRow.zPrintDataType.Line)
					{
						dr.DataPoint1 = P1;
						dr.DataPoint2 = P2;
					}
					else
					{
						// Rows of any other type end the search without a change.
						break;
					}
					break;
				}
			}
		}
		#endregion
		#region XML情報の放出
		/// <summary>
		/// データ配列をXMLファイルに保存
		/// </summary>
		/// <param name="filename"></param>
		public void SaveXML(System.String filename)
		{

				//Serialize()が使用する関連型の配列。
				Type[] extraTypes = new Type[]{typeof(zDataRow),typeof(ArrayList)};

				//XmlSerializer
				XmlSerializer serializer= new XmlSerializer(typeof(ArrayList),extraTypes);

				// Write the xml file.
				using StreamWriter writer = new StreamWriter(filename);
				
				// The ArrayList root is serialised with zDataRow as an extra known type so each
				// element is written as a zDataRow; the list holds every draw area, and the
				// StreamWriter replaces any existing file.
				serializer.Serialize(writer,FDataArray);

				writer.Close();
		}
		#endregion

		#region ピクチャボックスイベント用クラス
		// Define a class to hold custom event info.
		public class DataEventArgs
		{
			/// <summary>
			/// The row that was just marked selected.
			/// </summary>
			public zDataRow dataRow;
		}

		// Define a delegate type.
		public delegate void DataEventHandler(object sender,DataEventArgs e);

		#endregion
	}
}
