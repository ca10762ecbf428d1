/*
 * Lists the children of one haizoku_master node. Setting Parent_haizoku_no to 0 or more clears the
 * list and adds a leading [ 指定しない ] entry. It then adds the rows with that parent, ordered by
 * haizoku_no. A negative number leaves the list empty. SetNo selects an item by number, and
 * Haizoku_no reads the No of the selected Utils.NoName.
 */
namespace Fenroza.com.Zebra7.UserControls
{
    public class zComboHaizoku : System.Windows.Forms.ComboBox
    {
        private int FParent_haizoku_no;

        public zComboHaizoku() : base()
        {
        }
        public int Parent_haizoku_no
        {
            get => FParent_haizoku_no;
            // The setter reloads from the database, so assigning the same value again still
            // re-queries and clears the selection.
            set => GetParent_haizoku_no(value);
        }
        public int Haizoku_no => GetHaizoku_no();

        private int GetHaizoku_no()
        {
            // Reads SelectedItem directly, so an item must be selected before this is read.
            return (SelectedItem as Utils.NoName).No;
        }
        public void SetNo(int haizoku_no)
        {
            // The first item with the number is selected; if none matches, the selection stays as
            // it was.
            for (int i = 0; i < Items.Count; i++)
            {
                if ((Items[i] as Utils.NoName).No == haizoku_no)
                {
                    this.SelectedIndex = i;
                    return;
                }
            }
        }
        private void GetParent_haizoku_no(int parent_haizoku_no)
        {
            this.FParent_haizoku_no = parent_haizoku_no;
            this.Items.Clear();
            this.DisplayMember = "Name";
            if (this.FParent_haizoku_no < 0)
            {
                return;
            }

            /* 指定しない 追加 */
            Utils.NoName noname = new()
            {
                Name = "[ 指定しない ]"
            };
            // Added before the query, so it always sits at index 0, above the real rows.
            this.Items.Add(noname);

            Npgsql.NpgsqlCommand com = new(
                "select * from haizoku_master where parent_haizoku_no = :parent_haizoku_no order by haizoku_no",
                FormMain.GlobalCon
            );
            com.Parameters.Add(new("parent_haizoku_no", NpgsqlTypes.NpgsqlDbType.Integer));
            com.Parameters["parent_haizoku_no"].Value = this.FParent_haizoku_no;
            using (Npgsql.NpgsqlDataReader dr = com.ExecuteReader(System.Data.CommandBehavior.Default))
            {
                while (dr.Read())
                {
                    Utils.NoName no = new()
                    {
                        No = System.Convert.ToInt32(dr["haizoku_no"]),
                        Name = dr["haizoku_name"].ToString()
                    };
                    this.Items.Add(no);
                }
            }
        }
    }
}
