/*
 * Presents a drop-down list of tables. Fill loads info_table rows that are marked in use and have
 * a non-empty name_j, then keeps only those that pass Utils.ClassKojinData.UseTable and Readable
 * for Program.User_level. Each item is a Utils.NoNameENameJ shown by NameJ. The read properties
 * come from the selected item and fall back to -1, an empty string or null when nothing is
 * selected. Setting No selects a loaded item, so Fill has to run first.
 */
namespace Fenroza.com.Zebra7.UserControls
{
    public class zComboBoxTable : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// DropDownList blocks free typing, so a selection can only be one of the loaded items.
        /// </summary>
        public zComboBoxTable() : base() => DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

        public int No
        {
            get
            {
                if (this.SelectedIndex > -1)
                {
                    return (this.SelectedItem as Utils.NoNameENameJ).No;
                }
                else
                {
                    return -1;
                }
            }
            // A number with no matching item leaves the current selection unchanged.
            set => SetSelectedItem(value);
        }

        public string NameE
        {
            get
            {
                if (this.SelectedIndex > -1)
                {
                    return (this.SelectedItem as Utils.NoNameENameJ).NameE;
                }
                else
                {
                    return "";
                }
            }
        }

        public string NameJ
        {
            get
            {
                if (this.SelectedIndex > -1)
                {
                    return (this.SelectedItem as Utils.NoNameENameJ).NameJ;
                }
                else
                {
                    return "";
                }
            }
        }

        public Utils.NoNameENameJ NoNameENameJ
        {
            get
            {
                if (this.SelectedIndex > -1)
                {
                    return this.SelectedItem as Utils.NoNameENameJ;
                }
                else
                {
                    return null;
                }
            }
        }

        public void Fill()
        {
            this.Items.Clear();
            // Rows arrive ordered by table_no, and filtering keeps that order in the list.
            Npgsql.NpgsqlDataAdapter da = new("select table_no, name_j, name_e from info_table where use = true and name_j != '' order by table_no", FormMain.GlobalCon);

            System.Data.DataSet ds = new();
            da.Fill(ds);
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                // Passing the SQL filter is not enough: a table must also be in use and readable
                // at the current user level, or it is skipped.
                if (Utils.ClassKojinData.UseTable( System.Convert.ToInt32(dr["table_no"])) && Utils.ClassKojinData.Readable(System.Convert.ToInt32(dr["table_no"]), Program.User_level))
                {
                    Utils.NoNameENameJ no = new()
                    {
                        NameJ = dr["name_j"].ToString(),
                        NameE = dr["name_e"].ToString(),
                        No = System.Convert.ToInt32(dr["table_no"])
                    };
                    this.Items.Add(no);
                }
            }
            // Set after the items are added, so each one renders by its NameJ text.
            this.DisplayMember = "NameJ";
        }
        private void SetSelectedItem(int no)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // The first match wins, so with duplicate numbers a later item is never selected.
                if ((Items[i] as Utils.NoNameENameJ).No == no)
                {
                    this.SelectedIndex = i;
                    return;
                }
            }
        }

    }

}
