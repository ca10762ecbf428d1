/*
 * Fills a combo box from the meisyou_master rows for one table_no and field_no pair, showing
 * item_name and using item_no as the value. Init stores the pair and reloads through the shared
 * FormMain.GlobalCon connection. BindItems rebinds and then reapplies the number remembered in
 * FSelected_item_no. A number set before Init or before a reload therefore still gets selected
 * once the rows arrive.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Npgsql;
namespace Fenroza.com.Zebra7.UserControls
{
    public class zComboBox : ComboBox
    {
        private int FTable_no;
        private int FField_no;
        /// <summary>
        /// Last item number requested through Selected_item_no; -1 means no selection.
        /// </summary>
        private int FSelected_item_no = -1;

        public zComboBox()
        {
            MyInitialize();
        }

        public void Init(int table_no, int field_no)
        {
            this.FTable_no = table_no;
            this.FField_no = field_no;
            ReloadItems();
        }


        private void MyInitialize()
        {
        }

        private void ReloadItems()
        {
            DataTable? items = LoadItems(FTable_no, FField_no);
            BindItems(items);
        }

        /// <summary>
        /// Any database error is swallowed, so the caller gets an empty or partly filled table
        /// instead of an exception.
        /// </summary>
        private DataTable? LoadItems(int table_no, int field_no)
        {
            DataTable? items = new DataTable();

            try
            {
                NpgsqlDataAdapter da = new NpgsqlDataAdapter
                    ("select item_no, item_name from meisyou_master where table_no = :table_no and field_no = :field_no order by item_no", FormMain.GlobalCon);

                da.SelectCommand.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
                da.SelectCommand.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlTypes.NpgsqlDbType.Integer));

                da.SelectCommand.Parameters["table_no"].Value = table_no;
                da.SelectCommand.Parameters["field_no"].Value = field_no;

                da.Fill(items);
            }
            catch (Exception)
            {
            }

            return items;
        }

        private void BindItems(DataTable? items)
        {
            // DataSource is cleared first because WinForms does not allow Items.Clear while a data
            // source is bound.
            this.DataSource = null;
            this.Items.Clear();

            if (items == null)
            {
                this.SelectedIndex = -1;
                return;
            }

            // The selection is reapplied only after the display and value members are set, so
            // SelectedValue is matched against item_no.
            this.DataSource = items;
            this.DisplayMember = "item_name";
            this.ValueMember = "item_no";

            SetSelected_item_no(FSelected_item_no);
        }

        /// <summary>
        /// Hidden from the designer's property grid and not serialized into form code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Selected_item_no
        {
            get { return GetSelected_item_no(); }
            set { SetSelected_item_no(value); }
        }

        /// <summary>
        /// The number is stored before any check, so a number given while unbound is kept for the
        /// next BindItems.
        /// </summary>
        private void SetSelected_item_no(int item_no)
        {
            this.FSelected_item_no = item_no;
            
            if (item_no < 0)
            {
                this.SelectedIndex = -1;
                return;
            }
            
            if (this.DataSource == null)
            {
                return;
            }

            try
            {
                // If this assignment throws, the selection is cleared instead of staying on the
                // previous item.
                this.SelectedValue = item_no;
            }
            catch (Exception)
            {
                this.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Returns -1 both for no selection and for a value that does not parse as an integer, so
        /// an item numbered -1 cannot be told apart from none.
        /// </summary>
        private int GetSelected_item_no()
        {
            if (this.SelectedIndex < 0 || this.SelectedValue == null)
            {
                return -1;
            }

            int result;
            if (Int32.TryParse(this.SelectedValue.ToString(), out result))
                return result;
            else
                return -1;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Selected_item_name
        {
            get { return GetSelected_item_name(); }
            set { SetSelected_item_name(value); }
        }

        /// <summary>
        /// Selects the item whose displayed text matches exactly; no match sets the index to -1.
        /// FSelected_item_no is not updated, so a later reload reselects the previously set number.
        /// </summary>
        private void SetSelected_item_name(string item_name)
        {
            if (string.IsNullOrEmpty(item_name))
            {
                this.SelectedIndex = -1;
                return;
            }

            this.SelectedIndex = this.FindStringExact(item_name);
        }

        private string GetSelected_item_name()
        {
            if (this.SelectedIndex > -1)
            {
                return this.Text;
            }
            return "";
        }


    }
}
