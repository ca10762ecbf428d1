/*
 * Shows one row of info_table and lets the user edit its read and write flags for levels 2 to 5,
 * each shown as a check box. The caller sets Table_no before showing the form. Load then runs
 * GetData, and OK runs SetData. Both use the shared connection FormMain.GlobalCon, which must be
 * open at those times.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Npgsql;
using NpgsqlTypes;



namespace Fenroza.com.Zebra7.Kanrisya
{
    public partial class FormTableLevelDetail : Form
    {

        /// <summary>
        /// The table number that both queries filter on. It stays 0 unless Table_no is set before
        /// the form loads.
        /// </summary>
        private Int32 FTable_no;

        /// <summary>
        /// This property can only be set, not read, and it does no checking.
        /// </summary>
        public Int32 Table_no
        {
            set
            {
                FTable_no = value;
            }
        }

        /// <summary>
        /// If no row matches, the loop never runs, so the name stays empty and every box stays
        /// unchecked. If several rows match, the last row wins. A NULL flag column makes
        /// Convert.ToBoolean throw.
        /// </summary>
        private void GetData()
        {
            NpgsqlCommand sql_cmd = new NpgsqlCommand("select * from info_table where table_no = :table_no",FormMain.GlobalCon);
            sql_cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            sql_cmd.Parameters["table_no"].Value = FTable_no;

            using (NpgsqlDataReader reader = sql_cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    textBox_table_name.Text = reader["name_j"].ToString();
                    cb2r.Checked = Convert.ToBoolean(reader["level_2_r"]);
                    cb2w.Checked = Convert.ToBoolean(reader["level_2_w"]);
                    cb3r.Checked = Convert.ToBoolean(reader["level_3_r"]);
                    cb3w.Checked = Convert.ToBoolean(reader["level_3_w"]);
                    cb4r.Checked = Convert.ToBoolean(reader["level_4_r"]);
                    cb4w.Checked = Convert.ToBoolean(reader["level_4_w"]);
                    cb5r.Checked = Convert.ToBoolean(reader["level_5_r"]);
                    cb5w.Checked = Convert.ToBoolean(reader["level_5_w"]);
                   

                }
            }
        }

        /// <summary>
        /// Writes all eight flags back from the check boxes and leaves name_j unchanged. If no row
        /// matches table_no, nothing is updated, but the dialog still returns OK.
        /// </summary>
        private void SetData()
        {
            NpgsqlCommand sql_cmd = new NpgsqlCommand("update info_table set" +
                                                        " level_2_r = :level_2_r, level_2_w = :level_2_w" +
                                                        ", level_3_r = :level_3_r, level_3_w = :level_3_w" +
                                                        ", level_4_r = :level_4_r, level_4_w = :level_4_w" +
                                                        ", level_5_r = :level_5_r, level_5_w = :level_5_w" +
                                                        " where table_no = :table_no ", FormMain.GlobalCon);
            // Each parameter name matches its :name placeholder in the SQL, without the colon.
            sql_cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            sql_cmd.Parameters.Add(new NpgsqlParameter("level_2_r", System.Data.DbType.Boolean));
            sql_cmd.Parameters.Add(new NpgsqlParameter("level_2_w", System.Data.DbType.Boolean));
            sql_cmd.Parameters.Add(new NpgsqlParameter("level_3_r", System.Data.DbType.Boolean));
            sql_cmd.Parameters.Add(new NpgsqlParameter("level_3_w", System.Data.DbType.Boolean));
            sql_cmd.Parameters.Add(new NpgsqlParameter("level_4_r", System.Data.DbType.Boolean));
            sql_cmd.Parameters.Add(new NpgsqlParameter("level_4_w", System.Data.DbType.Boolean));
            sql_cmd.Parameters.Add(new NpgsqlParameter("level_5_r", System.Data.DbType.Boolean));
            sql_cmd.Parameters.Add(new NpgsqlParameter("level_5_w", System.Data.DbType.Boolean));
    
            sql_cmd.Parameters["table_no"].Value = FTable_no;
            sql_cmd.Parameters["level_2_r"].Value = cb2r.Checked;
            sql_cmd.Parameters["level_2_w"].Value = cb2w.Checked;
            sql_cmd.Parameters["level_3_r"].Value = cb3r.Checked;
            sql_cmd.Parameters["level_3_w"].Value = cb3w.Checked;
            sql_cmd.Parameters["level_4_r"].Value = cb4r.Checked;
            sql_cmd.Parameters["level_4_w"].Value = cb4w.Checked;
            sql_cmd.Parameters["level_5_r"].Value = cb5r.Checked;
            sql_cmd.Parameters["level_5_w"].Value = cb5w.Checked;

            sql_cmd.ExecuteNonQuery();

            // buttonOk has no DialogResult of its own, so the form closes only here. If
            // ExecuteNonQuery throws, this line is skipped and the dialog stays open.
            this.DialogResult = DialogResult.OK;
        }

        private void FormTableLevelDetail_Load(object sender, EventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// Cancel needs no handler, because the form's CancelButton closes it without saving.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            SetData();
        }

        public FormTableLevelDetail()
        {
            InitializeComponent();
        }
    }
}
