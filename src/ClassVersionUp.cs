/*
 * Brings an older PostgreSQL database up to the current schema through the shared connection
 * FormMain.GlobalCon. Each public method first checks whether its change is already present, and
 * only then renames or adds columns, creates a table, or writes info_field rows. It checks in one
 * of two ways: it counts matches in pg_attribute or info_field, or it runs a select on the column
 * or table and treats any exception as absence. These checks let a method run again on an upgraded
 * database without repeating its work. Added columns get matching info_field rows, either in the
 * same method or, for user_order, in vup6018.
 */
using System;
using System.Drawing.Drawing2D;
using Npgsql;

namespace Fenroza.com.Zebra7
{
    class ClassVersionUp
    {
        /// <summary>
        /// 2011.06.04 Ver. 4.4.0.0未満から Ver. 4.4.x.xへアップデート
        /// </summary>
        public void vup604()
        {
            string sql = "";
            NpgsqlCommand cmd;

            // dethdayをdeathdayに変更する。
            sql = "select count(*) from pg_attribute where attname = 'dethday'";
            cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            // pg_attribute is queried without a table filter, so a dethday column in any relation
            // counts. When one is found, the kkazoku column is renamed and info_field's name_e is
            // updated so the metadata still names the real column.
            if (Convert.ToInt32(cmd.ExecuteScalar().ToString()) != 0)
            {
                sql = "alter table kkazoku rename dethday to deathday";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                sql = "update info_field set name_e = 'deathday' where name_e = 'dethday'";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }

            sql = "select count(*) from pg_attribute where attname = 'deathyy'";
            cmd.CommandText = sql;
            // The additions are skipped only when exactly one attribute named deathyy exists. On a
            // database without it the count is 0, so deathyy and deathmm are both added.
            if (Convert.ToInt32(cmd.ExecuteScalar().ToString()) != 1)
            {
                sql = "alter table kkazoku add deathyy integer";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                sql = "alter table kkazoku add deathmm integer";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                // Registers the two new columns as field_no 22 and 23 of table_no 6. That table
                // number is used later for kkazoku's user_order (24) and my_number (25).
                sql = "insert into info_field ( table_no, field_no, name_e, name_j, data_type, is_keyfield, data_size, sansyou_table, ime_on, width, height, orderby) values ( 6, 22, 'deathyy', '死後・年', 'integer', false, 0, '', false, 0, 0, 0);";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                sql = "insert into info_field ( table_no, field_no, name_e, name_j, data_type, is_keyfield, data_size, sansyou_table, ime_on, width, height, orderby) values ( 6, 23, 'deathmm', '死後・月', 'integer', false, 0, '', false, 0, 0, 0);";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 2011.06.04 Ver. 4.6.0.0で追加
        /// 登録事例順を変数にした
        /// </summary>
        public void vup606()
        {
            string sql = "";
            NpgsqlCommand cmd;

            sql = "select name_e from info_field where table_no = 3 and orderby != 0";
            cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            // ExecuteScalar returns the name_e of the first row of table 3 with a nonzero orderby,
            // so this check assumes at least one such row exists. The sort key is moved only when
            // that row is jirei.
            if (cmd.ExecuteScalar().ToString() == "jirei")
            {
                // All of table 3 is reset to 0 before hatsureibi is set to 1. In the other order
                // the reset would clear the new key and leave table 3 with none.
                sql = "update info_field set orderby = 0 where table_no = 3";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                sql = "update info_field set orderby = 1 where table_no = 3 and name_e = 'hatsureibi'";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 2013.03.14 Ver. 6.0.0.0で追加
        /// 並び順を変数にした
        /// </summary>
        public void vup6013()
        {
            string sql = "";
            NpgsqlCommand cmd;
            string[] arTable = {
                "kaddr",
                "khaizoku",
                "kyakusyoku",
                "kshikaku",
                "kkazoku",
                "kmenkyo",
                "kgakureki",
                "kkenshin",
                "kbangou",
                "kshinkoku",
                "kkouka",
                "kmoney",
                "kfree1",
                "kfree2",
                "kfree3",
                "kfree4",
                "kfree5",
                "kfree6",
                "kfree7",
                "kfree8",
                "kcalc"
            };

            // Each of the 21 tables is checked in turn, and a table that already has user_order is
            // left as it is.
            foreach (string table in arTable)
            {
                sql = "select count(user_order) from " + table;
                cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
                try
                {
                    // The count is thrown away; the select is there only to fail when the column
                    // is missing. Any exception, not only that one, sends control to the ALTER.
                    Convert.ToInt32(cmd.ExecuteScalar());
                }
                catch
                {
                    // default 0 gives existing rows a value, so every row starts with the same
                    // order until it is changed.
                    cmd.CommandText = "alter table " + table + " add user_order integer default 0";
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// 2013.03.14 Ver. 6.0.1.7で追加
        /// 初期画面で表を任意に工夫できるようにした
        /// </summary>
        public void vup6017()
        {
            // Selecting from klist_items fails when the table does not exist, and that failure is
            // the test for creating it.
            string sql = "select count(*) from klist_items";
            NpgsqlCommand cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            try
            {
                Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                // The composite primary key (user_id, pos) allows one entry per position for each
                // user.
                cmd.CommandText = "create table klist_items (user_id text, pos integer, table_no integer, field_no integer, primary key(user_id, pos))";
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 2013.03.14 Ver. 6.0.1.8で追加
        /// 並べ替えを個人ソート化
        /// </summary>
        public void vup6018()
        {
            string sql = "";
            NpgsqlCommand cmd;

            // Each entry holds a table name, a table_no and a field_no, and the last two go into
            // the user_order info_field row. For example, kkazoku gives table_no 6 and field_no
            // 24, after deathyy and deathmm at 22 and 23.
            object[][] arTable = {
                new object[] {"kaddr", 2, 12},
                new object[] {"khaizoku", 3, 9},
                new object[] {"kyakusyoku", 4, 7},
                new object[] {"kshikaku", 5, 10},
                new object[] {"kkazoku", 6, 24},
                new object[] {"kmenkyo", 7, 9},
                new object[] {"kgakureki", 8, 12},
                new object[] {"kkenshin", 9, 15},
                new object[] {"kbangou", 10, 13},
                new object[] {"kshinkoku", 11, 14},
                new object[] {"kkouka", 12, 11},
                new object[] {"kmoney", 13, 36},
                new object[] {"kfree1", 14, 17},
                new object[] {"kfree2", 15, 17},
                new object[] {"kfree3", 16, 17},
                new object[] {"kfree4", 17, 17},
                new object[] {"kfree5", 18, 17},
                new object[] {"kfree6", 19, 17},
                new object[] {"kfree7", 20, 17},
                new object[] {"kfree8", 21, 17},
                new object[] {"kcalc", 22, 63}
            };

            foreach (object[] items in arTable)
            {
                // Counts the user_order metadata rows already present for this table_no, so
                // running again does not insert a duplicate.
                sql = "select count(*) from info_field where table_no = " + items[1].ToString() + " and name_e = 'user_order'";
                cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
                try
                {
                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        sql = "insert into info_field ( table_no, field_no, name_e, name_j, data_type, is_keyfield, data_size, sansyou_table, ime_on, width, height, orderby) values ( " + items[1].ToString() + ", " + items[2].ToString() + ", 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0);";
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
                catch
                {
                    // If the count itself fails, the same row is inserted anyway, so a failed
                    // check is treated like a count of zero.
                    sql = "insert into info_field ( table_no, field_no, name_e, name_j, data_type, is_keyfield, data_size, sansyou_table, ime_on, width, height, orderby) values ( " + items[1].ToString() + ", " + items[2].ToString() + ", 'user_order', '並び順', 'integer', false, 0, '', false, 0, 0, 0);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// 2013.11.17 Ver. 6.0.1.9で追加
        /// マイナンバー対応
        /// </summary>
        public void vup6019()
        {
            string sql = "";
            NpgsqlCommand cmd;

            // A failing select marks my_number as missing from kmaster. The column and its
            // info_field row (table_no 1, field_no 21) are then added together.
            sql = "select count(my_number) from kmaster";
            cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            try
            {
                Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                cmd.CommandText = "alter table kmaster add my_number text";
                cmd.ExecuteNonQuery();

                sql = "insert into info_field ( table_no, field_no, name_e, name_j, data_type, is_keyfield, data_size, sansyou_table, ime_on, width, height, orderby) values ( 1, 21, 'my_number', 'マイナンバー', 'text', false, 0, '', false, 0, 0, 0);";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }

            // kkazoku is checked separately with a new command, so one table can be upgraded even
            // when the other already has the column. Its metadata row is table_no 6, field_no 25.
            sql = "select count(my_number) from kkazoku";
            cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            try
            {
                Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                cmd.CommandText = "alter table kkazoku add my_number text";
                cmd.ExecuteNonQuery();

                sql = "insert into info_field ( table_no, field_no, name_e, name_j, data_type, is_keyfield, data_size, sansyou_table, ime_on, width, height, orderby) values ( 6, 25, 'my_number', 'マイナンバー', 'text', false, 0, '', false, 0, 0, 0);";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
