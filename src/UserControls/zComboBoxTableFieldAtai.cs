/*
 * Offers value choices for one field of one table, rebuilt by GetAtai(table_no, field_no). GetAtai
 * picks its source in a fixed order. A boolean field gets ○ and ×. A field with meisyou_master
 * rows gets those items ordered by item_no. Table 3, fields 6 to 8, gets the haizoku_master tree
 * walked by ReadAndSet. Any other field switches to Simple style with no items. Table_no and
 * Field_no only store numbers and do not reload anything, so GetAtai is what makes the items match
 * them. Every query runs on the shared FormMain.GlobalCon.
 */
namespace Fenroza.com.Zebra7.UserControls
{
    public class zComboBoxTableFieldAtai : System.Windows.Forms.ComboBox
    {
        private int FTable_no;
        private int FField_no;


        public zComboBoxTableFieldAtai() : base()
        {
        }

        public int Table_no
        {
            get => FTable_no;
            set => FTable_no = value;
        }
        public int Field_no
        {
            get => FField_no;
            set => FField_no = value;
        }

        /// <summary>
        /// Counts the matching meisyou_master rows; any count above zero means the field has a
        /// named value list.
        /// </summary>
        bool HasMeisyouMaster(int table_no, int field_no)
        {
            Npgsql.NpgsqlCommand comm = new(
                "select count(*) from meisyou_master where table_no = :table_no and field_no = :field_no",
                FormMain.GlobalCon
            );
            comm.Parameters.Add(new("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
            comm.Parameters.Add(new("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
            comm.Parameters["table_no"].Value = table_no;
            comm.Parameters["field_no"].Value = field_no;
            if (System.Convert.ToInt32(comm.ExecuteScalar()) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private int save_parent_no;
        /// <summary>
        /// Walks haizoku_master depth first from parent_haizoku_no. Each child is added, and then
        /// its own subtree right after it, with the prefix grown by one full-width space per level,
        /// so the flat list reads as an indented tree. Example: parent 0 has A and A has B, which
        /// gives the items A, then B behind one space.
        /// </summary>
        void ReadAndSet(int parent_haizoku_no, string prefix)
        {
            Npgsql.NpgsqlDataAdapter da = new("select * from haizoku_master where parent_haizoku_no = :parent_haizoku_no", FormMain.GlobalCon);
            da.SelectCommand.Parameters.Add(new("parent_haizoku_no", NpgsqlTypes.NpgsqlDbType.Integer));
            da.SelectCommand.Parameters["parent_haizoku_no"].Value = parent_haizoku_no;

            System.Data.DataSet ds = new();
            da.Fill(ds);
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                if (parent_haizoku_no == System.Convert.ToInt32(dr["parent_haizoku_no"].ToString()))
                {
                    Utils.NoName no = new()
                    {
                        No = System.Convert.ToInt32(dr["haizoku_no"]),
                        Name = prefix + dr["haizoku_name"].ToString(),
                    };
                    this.Items.Add(no);
                    save_parent_no = System.Convert.ToInt32(dr["parent_haizoku_no"]);
                    this.ReadAndSet(System.Convert.ToInt32(dr["haizoku_no"]), prefix + "　");
                }
            }
        }

        public void GetAtai(int table_no, int field_no)
        {
            // Stored first because the branch tests below read these fields, not the arguments.
            this.FTable_no = table_no;
            this.FField_no = field_no;
            // Cleared up front so every branch starts empty, including the Simple branch, which
            // adds nothing.
            this.Items.Clear();

            // The boolean test comes first, so a boolean field gets ○ and × even if meisyou_master
            // has entries for it.
            if (Utils.ClassKojinData.GetFieldType2(this.FTable_no, this.FField_no) == "boolean")
            {
                // These are plain strings, unlike the NoName items of the other branches, so
                // SelectedItem holds a string for boolean fields.
                this.Items.Add("○");
                this.Items.Add("×");
                this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            }
            else if (this.HasMeisyouMaster(this.FTable_no, this.FField_no))
            {
                /* meisyou_master から取得 */

                Npgsql.NpgsqlCommand com = new(
                    "select item_no, item_name from meisyou_master where table_no = :table_no and field_no = :field_no order by item_no",
                    FormMain.GlobalCon
                );
                com.Parameters.Add(new("table_no", NpgsqlTypes.NpgsqlDbType.Integer));
                com.Parameters.Add(new("field_no", NpgsqlTypes.NpgsqlDbType.Integer));
                com.Parameters["table_no"].Value = this.FTable_no;
                com.Parameters["field_no"].Value = this.FField_no;
                // The using block closes the reader before the method goes on, and later commands
                // share the same connection.
                using (Npgsql.NpgsqlDataReader dr = com.ExecuteReader(System.Data.CommandBehavior.Default))
                {
                    while (dr.Read())
                    {
                        Utils.NoName no = new()
                        {
                            No = System.Convert.ToInt32(dr["item_no"]),
                            Name = dr["item_name"].ToString()
                        };
                        this.Items.Add(no);
                    }
                }
                this.DisplayMember = "Name";
                this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            }
            else if (this.FTable_no == 3 && (this.FField_no == 6 || this.FField_no == 7 || this.FField_no == 8))
            {
                // Starting at parent 0 puts rows whose parent_haizoku_no is 0 at the top level.
                this.ReadAndSet(0, "");
                this.DisplayMember = "Name";
                this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            }
			else
			{
				// Reached only when the field is neither boolean nor listed in meisyou_master, nor
				// one of the tree fields; the user types the value.
				this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			}
        }
    }
}
