/*
 * Lists one table's fields from info_field as NoNameENameJ items in a drop-down-only combo box,
 * displaying NameJ. Fill must run before selection by number can work. No, NameE, NameJ, DataType
 * and NoNameENameJ all read from the selected item and fall back to -1, "" or null when nothing is
 * selected. Setting No selects the first item with that field number.
 */
using System;
using System.Windows.Forms;
using Fenroza.com.Zebra7.Utils;
using Npgsql;
using System.Data;

namespace Fenroza.com.Zebra7.UserControls
{
    public class zComboBoxField : ComboBox
    {
        public zComboBoxField()
        {
            // DropDownList accepts no typed text, so SelectedIndex is either -1 or a real list
            // item.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public int No {
            get
            {
                if (this.SelectedIndex > -1)
                {
                    // The cast expects every item to be a NoNameENameJ, which holds for the items
                    // Fill adds.
                    return (this.SelectedItem as NoNameENameJ).No;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                SetSelectedItem(value);
            }
        }

        public string? NameE
        { get
            {
                if (this.SelectedIndex > -1)
                {
                    return (this.SelectedItem as NoNameENameJ).NameE;
                }
                else
                {
                    return "";
                }
            }
        }

        public string? NameJ
        {
            get
            {
                if (this.SelectedIndex > -1)
                {
                    return (this.SelectedItem as NoNameENameJ).NameJ;
                }
                else
                {
                    return "";
                }
            }
        }

        public string? DataType
        {
            get
            {
                if (this.SelectedIndex > -1)
                {
                    return (this.SelectedItem as NoNameENameJ).DataType;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns the whole selected item, or null with no selection.
        /// </summary>
        public NoNameENameJ? NoNameENameJ
        {
            get
            {
                if (this.SelectedIndex > -1)
                {
                    return this.SelectedItem as NoNameENameJ;
                }
                else
                {
                    return null;
                }
            }
        }


        public void Fill(int TableNo)
        {
            // Clearing drops the previous selection and Fill does not restore it, so a selection
            // must be set again after a refill.
            this.Items.Clear();

            string extra_cond = "";
            if (TableNo != 1) // 以外の時は key_field は除く
            {
                extra_cond = " and is_keyfield = false ";
            }
            // Rows come back in field_no order, which becomes the list order.
            string cmd = "select name_j, field_no, name_e, data_type "
+ "from info_field where table_no = :table_no " + extra_cond + "order by field_no";
            NpgsqlCommand c1 = new NpgsqlCommand(cmd, FormMain.GlobalCon);
            c1.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
            c1.Parameters["table_no"].Value = TableNo;

            using (NpgsqlDataReader dataReader = c1.ExecuteReader(System.Data.CommandBehavior.Default))
            {
                try
                {
                    while (dataReader.Read())
                    {
                        // Rows with an empty Japanese name are skipped; a NULL name also converts
                        // to an empty string and is skipped.
                        if (dataReader["name_j"].ToString() != "") {
                            var itm = new NoNameENameJ();
                            itm.NameJ = dataReader["name_j"].ToString();
                            itm.NameE = dataReader["name_e"].ToString();
                            // Convert.ToInt32 throws on a NULL field_no; the exception escapes
                            // Fill after the finally block closes the reader.
                            itm.No = Convert.ToInt32(dataReader["field_no"]);
                            itm.DataType = dataReader["data_type"].ToString();
                            this.Items.Add(itm);
                        }
                    }
                }
                finally
                {
                    dataReader.Close();
                }
            }
            // Set once the items are added, so each entry shows its NameJ property.
            this.DisplayMember = "NameJ";
        }

        /// <summary>
        /// Linear scan by field number; when no item matches, the current selection is left
        /// unchanged.
        /// </summary>
        private void SetSelectedItem(int no)
        {
            for (int i = 0; i < this.Items.Count; ++i)
            {
                if ((this.Items[i] as NoNameENameJ).No == no)
                {
                    this.SelectedIndex = i;
                    return;
                }
            }
        }

    }
}
