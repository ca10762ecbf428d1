/*
 * Lays out a free-design print as three drawing areas (header, data and footer) that all hold the
 * same FDataArray list. The zDrawToolStrip keeps the area last pressed with the mouse, and each
 * command button acts on that area through Current and then repaints all three. Drawing-mode
 * buttons set one mode on every area. Number boxes resize the areas, and the preview button hands
 * the list, the area sizes, the person list and the page settings to FormPreviewFreePrint.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;
using Fenroza.com.Zebra7.Print.FreePrint;
using Fenroza.com.Zebra7.UserControls;

namespace Fenroza.com.Zebra7.Print.FreeDesign
{
	/// <summary>
	/// 自由設計印刷のレイアウト画面。ヘッダ・データ・フッタの３つの領域が１つの DataArray を共有し、
	/// ツールバーは最後にクリックした領域に働く。
	/// </summary>
	public class FormFreeDesign : Form
	{
		private zDrawToolStrip zDrawToolStrip1;
		private zPictureBox zPBHeader;
		private zPictureBox zPBData;
		private zPictureBox zPBFooter;
		private ToolStripButton buttonOnePerson;
		private PageSettings FPageSettings;
		/// <summary>
		/// Starts as an empty list, so a preview works before KojinList is set; the setter then
		/// replaces it with the caller's list object.
		/// </summary>
		private ArrayList FKojinList = new ArrayList();
		private readonly ArrayList FDataArray = new ArrayList();

		public FormFreeDesign()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 印刷する人の個人コード（メイン画面の全員 / 検索された人）。
		/// </summary>
		public ArrayList KojinList
		{
			set { FKojinList = value; }
		}

		private zPictureBox Current
		{
			get { return zDrawToolStrip1.ZPictureBox; }
		}

		private void ModeButton_Click(object sender, EventArgs e)
		{
			// 選んだモードは３つの領域に使う
			if ((sender as ToolStripItem).Tag is zMouseMode mode)
			{
				zPBHeader.MouseMode = mode;
				zPBData.MouseMode = mode;
				zPBFooter.MouseMode = mode;
			}
		}

		private void Area_MouseDown(object sender, MouseEventArgs e)
		{
			// Makes the pressed area the one Current returns; until an area is pressed, zPBData is
			// used.
			zDrawToolStrip1.ZPictureBox = sender as zPictureBox;
		}

		private void RefreshAreas()
		{
			zPBHeader.Invalidate();
			zPBData.Invalidate();
			zPBFooter.Invalidate();
		}

		private void Command_Click(object sender, EventArgs e)
		{
			switch ((sender as ToolStripItem).Name)
			{
				case "buttonDelete": Current.DeleteSelection(); break;
				case "buttonFront": Current.GoLastSelection(); break;
				case "buttonBack": Current.GoFirstSelection(); break;
				case "buttonEdit": Current.EditSelection(); break;
				case "buttonClear": Current.Clear(); break;
				case "buttonFont":
					using (FontDialog dlg = new FontDialog())
					{
						// The selection's font is offered first, and the current drawing font is
						// used when SelectedFont is null.
						dlg.Font = Current.SelectedFont ?? Current.CurrFont;
						if (dlg.ShowDialog(this) == DialogResult.OK)
						{
							Current.SelectedFont = dlg.Font;
							Current.CurrFont = dlg.Font;
						}
					}
					break;
				case "buttonColor":
					using (ColorDialog dlg = new ColorDialog())
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
						{
							Current.SelectedColor = dlg.Color;
							Current.CurrColor = dlg.Color;
						}
					}
					break;
				case "buttonPageSetup":
					using (PageSetupDialog dlg = new PageSetupDialog())
					{
						dlg.PageSettings = FPageSettings;
						dlg.ShowDialog(this);
					}
					break;
			}
			// Runs after every command, including a cancelled dialog, so all three areas redraw
			// from the shared list.
			RefreshAreas();
		}

		private void buttonPreview_Click(object sender, EventArgs e)
		{
			using (FormPreviewFreePrint frm = new FormPreviewFreePrint())
			{
				frm.DataArray = FDataArray;
				frm.HeaderHeight = zPBHeader.Height;
				frm.FooterHeight = zPBFooter.Height;
				frm.DataWidth = zPBData.Width;
				frm.DataHeight = zPBData.Height;
				frm.KojinList = FKojinList;
				frm.OnePerson = buttonOnePerson.Checked;
				frm.PageSettings = FPageSettings;
				frm.ShowDialog(this);
			}
		}

		private void Size_ValueChanged(object sender, EventArgs e)
		{
			NumericUpDown n = sender as NumericUpDown;
			zPictureBox box = (zPictureBox)n.Tag;
			// The data area is the Tag of two number boxes, so the box name decides between width
			// and height; the header and footer boxes always set height.
			if (box == zPBData && n.Name == "numericDataWidth")
			{
				box.Width = (int)n.Value;
			}
			else
			{
				box.Height = (int)n.Value;
			}
		}

		/// <summary>
		/// The areas' starting sizes also become the number boxes' starting values, and those boxes
		/// accept 10 to 2000.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			FPageSettings = new PrintDocument().DefaultPageSettings;
			zPBHeader = new zPictureBox { Name = "zPBHeader", Draw_area = "header", Width = 780, Height = 100 };
			zPBData = new zPictureBox { Name = "zPBData", Draw_area = "data", Width = 380, Height = 200 };
			zPBFooter = new zPictureBox { Name = "zPBFooter", Draw_area = "footer", Width = 780, Height = 80 };
			FlowLayoutPanel panelAreas = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
			string[] captions = { "ヘッダ", "データ", "フッタ" };
			zPictureBox[] boxes = { zPBHeader, zPBData, zPBFooter };
			for (int i = 0; i < boxes.Length; i++)
			{
				boxes[i].DataArray = FDataArray;
				boxes[i].BackColor = System.Drawing.Color.White;
				boxes[i].BorderStyle = BorderStyle.FixedSingle;
				boxes[i].MouseDown += Area_MouseDown;
				panelAreas.Controls.Add(new Label { Text = captions[i], AutoSize = true });
				panelAreas.Controls.Add(boxes[i]);
			}

			zDrawToolStrip1 = new zDrawToolStrip { ZPictureBox = zPBData };
			foreach (ToolStripItem item in zDrawToolStrip1.Items)
			{
				item.Click += ModeButton_Click;
			}
			ToolStrip toolStripCommand = new ToolStrip();
			string[][] commands = {
				new[] { "buttonDelete", "削除" }, new[] { "buttonFront", "前面へ" }, new[] { "buttonBack", "背面へ" },
				new[] { "buttonEdit", "編集" }, new[] { "buttonFont", "フォント" }, new[] { "buttonColor", "色" },
				new[] { "buttonClear", "クリア" }, new[] { "buttonPageSetup", "ページ設定" } };
			foreach (string[] c in commands)
			{
				toolStripCommand.Items.Add(new ToolStripButton(c[1], null, Command_Click) { Name = c[0] });
			}
			buttonOnePerson = new ToolStripButton("1人1ページ") { Name = "buttonOnePerson", CheckOnClick = true };
			toolStripCommand.Items.Add(buttonOnePerson);
			toolStripCommand.Items.Add(new ToolStripButton("印刷プレビュー", null, buttonPreview_Click) { Name = "buttonPreview" });

			FlowLayoutPanel panelSize = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
			object[][] sizes = {
				new object[] { "numericHeaderHeight", "ヘッダの高さ", zPBHeader, zPBHeader.Height },
				new object[] { "numericDataWidth", "データの幅", zPBData, zPBData.Width },
				new object[] { "numericDataHeight", "データの高さ", zPBData, zPBData.Height },
				new object[] { "numericFooterHeight", "フッタの高さ", zPBFooter, zPBFooter.Height } };
			foreach (object[] s in sizes)
			{
				NumericUpDown n = new NumericUpDown { Name = (string)s[0], Tag = s[2], Minimum = 10, Maximum = 2000, Value = (int)s[3], Width = 70 };
				n.ValueChanged += Size_ValueChanged;
				panelSize.Controls.Add(new Label { Text = (string)s[1], AutoSize = true, Margin = new Padding(3, 8, 0, 0) });
				panelSize.Controls.Add(n);
			}

			this.Controls.Add(panelAreas);
			this.Controls.Add(panelSize);
			this.Controls.Add(zDrawToolStrip1);
			this.Controls.Add(toolStripCommand);
			this.ClientSize = new System.Drawing.Size(820, 600);
			this.Name = "FormFreeDesign";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "自由設計印刷";
			this.ResumeLayout(false);
		}
	}
}
