/*
 * Lists the oid fields of tables marked in use, read through the shared connection when the dialog
 * is built, and lets the user pick one with OK or a double click. Each row becomes a zImageInfo
 * that displays its joined Japanese table and field names. GetSelection returns the chosen entry,
 * with its image size looked up at that moment.
 */
using System;
using System.Windows.Forms;
using Npgsql;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7.Print.FreeDesign
{
	/// <summary>
	/// 画像（oid）項目を選ぶ。
	/// </summary>
	public class FormSelectImage : Form
	{
		private ListBox listBoxImage;
		private Button buttonOK;
		private Button buttonCancel;

		public FormSelectImage()
		{
			listBoxImage = new ListBox { Name = "listBoxImage", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(300, 160) };
			// A double click presses OK, and because that button carries DialogResult.OK, the
			// dialog closes with OK.
			listBoxImage.DoubleClick += (s, e) => buttonOK.PerformClick();
			buttonOK = new Button { Name = "buttonOK", Text = "OK", Location = new System.Drawing.Point(12, 185), Size = new System.Drawing.Size(100, 31), DialogResult = DialogResult.OK };
			buttonCancel = new Button { Name = "buttonCancel", Text = "キャンセル", Location = new System.Drawing.Point(212, 185), Size = new System.Drawing.Size(100, 31), DialogResult = DialogResult.Cancel };
			Controls.AddRange(new Control[] { listBoxImage, buttonOK, buttonCancel });
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(325, 230);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			Text = "画像の選択";

			// The join keeps only fields whose table has use true, in table_no then field_no
			// order, and the third column joins the two Japanese names with a dot.
			NpgsqlCommand cmd = new NpgsqlCommand("select info_field.table_no, info_field.field_no, info_table.name_j || '.' || info_field.name_j from info_field join info_table using (table_no) where info_field.data_type = 'oid' and info_table.use order by info_field.table_no, info_field.field_no", FormMain.GlobalCon);
			using (NpgsqlDataReader dr = cmd.ExecuteReader())
			{
				while (dr.Read())
				{
					listBoxImage.Items.Add(new zImageInfo { Table_no = dr.GetInt32(0), Field_no = dr.GetInt32(1), Name_j = dr.GetString(2) });
				}
			}
			// DisplayMember makes the list show each zImageInfo's Name_j instead of its ToString.
			listBoxImage.DisplayMember = "Name_j";
			if (listBoxImage.Items.Count > 0)
			{
				// Preselecting the first row lets OK return an entry without a click; when the
				// query finds no rows, nothing is selected.
				listBoxImage.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// 選んだ画像項目（大きさは info_field の width / height）。
		/// </summary>
		public zImageInfo GetSelection
		{
			get
			{
				zImageInfo info = (zImageInfo)listBoxImage.SelectedItem;
				// The size is fetched each time the property is read, so reading it twice queries
				// twice.
				info.ImageSize = ClassKojinData.GetImageSize(info.Table_no, info.Field_no);
				return info;
			}
		}
	}
}
