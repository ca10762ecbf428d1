/*
 * Writes, trims and exports the user_log table over a connection the caller passes in. Write adds
 * one row stamped by the server. DeleteAuto turns the retention setting into a cutoff and hands it
 * to Delete. CSVOut writes every row in time order to a comma-separated file.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Npgsql;
using Fenroza.com.Zebra7.Properties;

namespace Fenroza.com.Zebra7.Utils
{
    /// <summary>
    /// ログユーティリティクラス
    /// </summary>
    internal class ClassLog
    {
        /// <summary>
        /// ログ出力する
        /// </summary>
        /// <param name="con">コネクション</param>
        /// <param name="user_id">ユーザID</param>
        /// <param name="tanmatsu">端末名</param>
        /// <param name="koui">行為</param>
        public static void Write(NpgsqlConnection con, string user_id, string tanmatsu, string koui)
        {
            // now() is evaluated by the database server, so nichiji follows the server clock
            // rather than the client's.
            NpgsqlCommand cmd = new NpgsqlCommand("insert into user_log (nichiji, user_id, tanmatsu, koui) values (now(), :user_id, :tanmatsu, :koui)", con);
            cmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlTypes.NpgsqlDbType.Text));
            cmd.Parameters.Add(new NpgsqlParameter("tanmatsu", NpgsqlTypes.NpgsqlDbType.Text));
            cmd.Parameters.Add(new NpgsqlParameter("koui", NpgsqlTypes.NpgsqlDbType.Text));
            cmd.Parameters["user_id"].Value = user_id;
            cmd.Parameters["tanmatsu"].Value = tanmatsu;
            cmd.Parameters["koui"].Value = koui;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// ログを削除する
        /// </summary>
        /// <param name="con">コネクション</param>
        /// <param name="nichiji">日時</param>
        public static void Delete(NpgsqlConnection con, DateTime nichiji)
        {
            // The comparison is <=, so a row stamped exactly at the cutoff is deleted too.
            NpgsqlCommand cmd = new NpgsqlCommand("delete from user_log where nichiji <= :nichiji", con);
            cmd.Parameters.Add(new NpgsqlParameter("nichiji", DbType.DateTime));
            cmd.Parameters["nichiji"].Value = nichiji;
            cmd.ExecuteNonQuery();

        }

        /// <summary>
        /// 削除する日付を求め、ログを削除する
        /// </summary>
        /// <param name="con">コネクション</param>
        public static void DeleteAuto(NpgsqlConnection con)
        {
            int i = 30;
            try
            {
                // If reading the setting throws, the default of 30 days stays in force.
                i = Settings.Default.LogDeleteAuto;  // 削除する日付
            }
            catch
            {
            }

            // A setting of 0 turns automatic deletion off.
            if (i != 0)
            {
                // 0 でない場合、削除する
                DateTime d = DateTime.Today; // とりあえず今日を取る
                // Math.Abs makes -7 and 7 behave alike: both cut at local midnight seven days
                // back, converted to UTC before the delete.
                d = d.AddDays(-1 * Math.Abs(i)).ToUniversalTime(); // i日前
                Delete(con, d); // i日前より古いレコードを削除
            }
        }

        /// <summary>
        /// SQL実行結果からファイルを生成
        /// </summary>
        /// <param name="con">コネクション</param>
        /// <param name="file_name">ファイル名</param>
        public static void CSVOut(NpgsqlConnection con, string file_name)
        {
            // The file is overwritten if it already exists.
            using (StreamWriter writer = new StreamWriter(file_name))
            {
                using NpgsqlCommand cmd = new NpgsqlCommand("select * from user_log order by nichiji", con);
                using NpgsqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    StringBuilder sb = new StringBuilder();
                    // Each row becomes one line of nichiji, user_id, tanmatsu and koui with no
                    // header line. A null column prints as empty, and the values are written
                    // without quoting.
                    sb.Append(dr["nichiji"].ToString());
                    sb.Append(",");
                    sb.Append(dr["user_id"].ToString());
                    sb.Append(",");
                    sb.Append(dr["tanmatsu"].ToString());
                    sb.Append(",");
                    sb.Append(dr["koui"].ToString());

                    writer.WriteLine(sb);
                }
            }
        }
    }
}
