/*
 * Reads the metadata tables info_table and info_field over the shared FormMain.GlobalCon
 * connection, and uses the names found there to query, sort and delete rows in the data tables.
 * Metadata lookups take a table_no, and often a field_no, and return a name, type, size or
 * permission flag. GetText turns a null or DBNull result into an empty string. Data access first
 * resolves the English table and field names, then splices them into SQL text while kojin_cd is
 * bound as a parameter. Images are PostgreSQL large objects whose OID sits in a field, read or
 * unlinked inside a short transaction.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;
using Fenroza.com.Zebra7.Properties;

namespace Fenroza.com.Zebra7.Utils
{
    /// <summary>
    /// 個人データユーティリティクラス
    /// </summary>
    internal class ClassKojinData
    {
        /// <summary>
        /// Turns a database value into text. A null or DBNull result comes back as an empty string,
        /// so callers can compare, Trim and splice the result without null checks.
        /// </summary>
        private static string GetText(object value) => Convert.ToString(value) ?? string.Empty;

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal; for example
        /// ab'c becomes ab''c, and null becomes an empty string.
        /// </summary>
        private static string QuoteLiteral(string value) => (value ?? string.Empty).Replace("'", "''");

        /// <summary>
        /// info_tableのuseを確認
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <returns>使用中かどうか</returns>
        public static bool UseTable(int table_no)
        {
            // 個人の基本情報以外を検索対象とするかどうかは、info_tableのuseで判別する。
            // useが0ならばNGとする。
            var cmd = new NpgsqlCommand("select name_j, use from info_table where table_no = :table_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            using NpgsqlDataReader dr3 = cmd.ExecuteReader();
            // If no info_table row matches table_no, the loop never runs and the method returns
            // true, so an unknown table number counts as in use.
            while (dr3.Read())
            {
                if (GetText(dr3["name_j"]).Trim().Length == 0)
                {
                    //　項目名が設定されていないので、使用しないテーブルとみなす。
                    return false;
                }

                // The use column is compared as text. A boolean false converts to "False", so only
                // an explicit false marks the table unused; a null use becomes "" and the table
                // still counts as in use.
                if (GetText(dr3["use"]) == "False")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// テーブルが参照できるかどうか
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="level">利用者レベル</param>
        /// <returns>参照できるかどうか</returns>
        public static bool Readable(int table_no, int level)
        {
            bool retBool = false;
            string column = "";

            // Level 1 is allowed to read every table without querying info_table.
            if (level == 1)
            {
                retBool = true;
            }
            else
            {
                // Levels 2 to 4 map to their own column. Any other level, including 0, negative
                // numbers and anything above 5, falls through to level_5_r.
                column = level switch
                {
                    2 => "level_2_r",
                    3 => "level_3_r",
                    4 => "level_4_r",
                    _ => "level_5_r"
                };

                // The column name comes only from the fixed switch above, so it is written into
                // the SQL text while table_no is passed as a parameter.
                NpgsqlCommand cmd = new NpgsqlCommand("select " + column + " from info_table where table_no = :table_no", FormMain.GlobalCon);
                cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
                cmd.Parameters["table_no"].Value = table_no;
                // When no row matches, ExecuteScalar returns null and Convert.ToBoolean(null)
                // gives false, so an unknown table is not readable; a DBNull flag makes
                // Convert.ToBoolean throw InvalidCastException instead.
                retBool = Convert.ToBoolean(cmd.ExecuteScalar());
            }

            return retBool;
        }

        /// <summary>
        /// テーブルが参照+更新できるかどうか
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="level">利用者レベル</param>
        /// <returns>参照+更新できるかどうか</returns>
        public static bool Writable(int table_no, int level)
        {
            bool retBool = false;
            string column = "";

            if (level == 1)
            {
                retBool = true;
            }
            else
            {
                // Same level mapping as Readable, but onto the _w columns; level 1 again skips the
                // query and is always allowed.
                column = level switch
                {
                    2 => "level_2_w",
                    3 => "level_3_w",
                    4 => "level_4_w",
                    _ => "level_5_w"
                };

                NpgsqlCommand cmd = new NpgsqlCommand("select " + column + " from info_table where table_no = :table_no", FormMain.GlobalCon);
                cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
                cmd.Parameters["table_no"].Value = table_no;
                // A missing row gives false, while a DBNull flag throws InvalidCastException from
                // Convert.ToBoolean.
                retBool = Convert.ToBoolean(cmd.ExecuteScalar());
            }

            return retBool;
        }

        /// <summary>
        /// テーブルの英語名を取得
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <returns>テーブルの英語名</returns>
        public static string GetTableNameE(int table_no)
        {
            NpgsqlCommand cmd = new NpgsqlCommand("select name_e from info_table where table_no = :table_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            // An unknown table_no, or a null name_e, yields an empty string.
            return GetText(cmd.ExecuteScalar());
        }

        /// <summary>
        /// テーブルのソート項目の英語名を取得（複数項目の場合は最初の1個）
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <returns>テーブルのソート項目の英語名</returns>
        public static string GetOrderFieldNameE(int table_no)
        {
            string retStr = "";
            int field_no;

            NpgsqlCommand cmd = new NpgsqlCommand("select field_no, name_e from info_field where table_no = :table_no and orderby = 1", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            using (NpgsqlDataReader dr3 = cmd.ExecuteReader())
            {
                // When several fields have orderby = 1, each row overwrites retStr, so the value
                // returned is the last row the reader delivers. The query has no order by, so the
                // server decides which row that is.
                while (dr3.Read())
                {
                    retStr = GetText(dr3["name_e"]);
                    field_no = Convert.ToInt32(dr3["field_no"]);
                }
            }
            // With no orderby = 1 field the result is the empty string.
            return retStr;
        }

        /// <summary>
        /// フィールド日本語名を取得
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_name">フィールド英語名</param>
        /// <returns>フィールド日本語名</returns>
        public static string GetFieldNameJ(int table_no, string field_name)
        {
            // テーブルNoとフィールド英語名からフィールド日本語名を返す
            string retString = "";

            NpgsqlCommand cmd = new NpgsqlCommand("select name_j from info_field where table_no = :table_no and name_e = :name_e", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("name_e", NpgsqlDbType.Text));
            cmd.Parameters["table_no"].Value = table_no;
            cmd.Parameters["name_e"].Value = field_name;

            // Any exception from the query is swallowed, so the caller gets the empty string,
            // exactly as when no field matches.
            try
            {
                retString = GetText(cmd.ExecuteScalar());
            }
            catch
            {
            }

            return retString;
        }

        /// <summary>
        /// 指定OIDがバイナリストレージ上にあるか確認
        /// </summary>
        /// <param name="oid">OID</param>
        /// <returns>存在するかどうか</returns>
        public static bool ExistsOid(uint oid)
        {
            // バイナリストレージ上にOIDが存在するか検査する
            string sql = "select count(*) from pg_catalog.pg_largeobject where loid = :loid";
            // ClassUtils.GetPgVersion decides which catalog is counted. Both statements name the
            // same :loid parameter, so the parameter setup below serves either one.
            if (ClassUtils.GetPgVersion() >= 9)
            {
                // PostgreSQL9からはpg_largeobjectを直接参照できないので、pg_largeobject_metadataテーブルを参照する。
                sql = "select count(*) from pg_catalog.pg_largeobject_metadata where oid = :loid";
            }
            NpgsqlCommand cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("loid", NpgsqlDbType.Oid));
            cmd.Parameters["loid"].Value = oid;
            // Only a count above zero means the large object exists; an OID that was never created
            // or was already unlinked gives false.
            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// フィールドの画像を取得
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_no">フィールドNo</param>
        /// <param name="kojin_cd">個人コード</param>
        /// <returns>画像</returns>
        public static Image GetImageData(int table_no, int field_no, string kojin_cd)
        {
            // 写真や添付ファイルをバイナリストレージから読み込む
            return GetImageData((uint)ClassUtils.Int32Val(GetFieldData(table_no, field_no, kojin_cd)));
        }

        /// <summary>
        /// フィールドの画像を取得
        /// </summary>
        /// <param name="oid">画像OID</param>
        /// <returns>画像</returns>
        public static Image GetImageData(uint oid)
        {
            // 写真および添付ファイルをバイナリストレージから読み込む
            Image img = null;

            // OID 0 means no object is stored, so null is returned without touching the server.
            if (oid == 0)
                return img;

            // Checking existence first keeps OpenReadWrite from being called on an OID that is no
            // longer in the large object catalog.
            if (ExistsOid(oid) == false)
                return img; // バイナリストレージ上にOIDが存在しない場合、戻す。

            // PostgreSQL large object calls must run inside a transaction. Npgsql refuses to begin
            // a second one on the same connection, so this must not be called while another
            // transaction is open on FormMain.GlobalCon.
            NpgsqlTransaction trans = FormMain.GlobalCon.BeginTransaction();
            NpgsqlLargeObjectManager lobj = new NpgsqlLargeObjectManager(FormMain.GlobalCon);
            try
            {
                // The whole object is read into a buffer sized by the stream's Length. For
                // example, a 20,000-byte photo yields a 20,000-byte array.
                Stream st = (Stream)lobj.OpenReadWrite(oid);
                byte[] stBuf = new byte[st.Length];
                st.Read(stBuf, 0, stBuf.Length);
                // The MemoryStream is left open because a GDI+ Image keeps reading from its source
                // stream for as long as the image is in use.
                img = Image.FromStream(new MemoryStream(stBuf));
                st.Close();
            }
            catch
            {
                // Any failure while opening, reading or decoding is caught, including data that is
                // not a picture, and the caller simply receives null.
                img = null;
            }
            finally
            {
                // Committing in finally ends the transaction whether or not the read succeeded, so
                // the shared connection is not left inside it.
                trans.Commit();
            }

            return img;
        }

        /// <summary>
        /// kmasterの顔写真を削除する。
        /// </summary>
        /// <param name="kojin_cd">個人コード</param>
        public static void DeleteImageFace(string kojin_cd)
        {
            // The OID of the photo is taken from the image_face column of this kojin_cd's kmaster
            // row.
            NpgsqlCommand cmd = new NpgsqlCommand("select image_face from kmaster where kojin_cd = :kojin_cd", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
            cmd.Parameters["kojin_cd"].Value = kojin_cd;
            object retObj = cmd.ExecuteScalar();
            uint oid = (uint)ClassUtils.Int32Val(retObj);
            // Only a nonzero OID that still exists is unlinked. The image_face column itself is
            // not cleared here, so the row keeps the old number.
            if (oid > 0 && ExistsOid(oid) == true)
            {
                // Unlink needs a transaction just like reading does, and this one is committed
                // right after the unlink.
                NpgsqlTransaction trans = FormMain.GlobalCon.BeginTransaction();
                NpgsqlLargeObjectManager lobj = new NpgsqlLargeObjectManager(FormMain.GlobalCon);
                lobj.Unlink(oid);
                trans.Commit();
            }
        }

        /// <summary>
        /// フィールドの画像を削除
        /// </summary>
        /// <param name="kojin_cd">個人コード</param>
        public static void DeleteImageData(string kojin_cd)
        {
            // kmasterの顔写真を削除する
            DeleteImageFace(kojin_cd);
        }

        /// <summary>
        /// フィールドデータを読み込む。
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_no">フィールドNo</param>
        /// <param name="kojin_cd">個人コード</param>
        /// <returns>フィールドデータ</returns>
        public static object GetFieldData(int table_no, int field_no, string kojin_cd)
        {
            // Both names come from the metadata, so a change in info_table or info_field redirects
            // this query without any code change.
            string tblname = GetTableNameE(table_no);
            string fldname = GetFieldNameE(table_no, field_no);
            // Table and column names cannot be bound as parameters, so they are spliced into the
            // SQL text; only kojin_cd is bound.
            string sql = "select " + fldname + " from " + tblname + " where kojin_cd = :kojin_cd";
            NpgsqlCommand cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
            cmd.Parameters["kojin_cd"].Value = kojin_cd;

            // Returns the first column of the first row: null when the kojin_cd has no row, and
            // DBNull when the field is null. GetImageData(int, int, string) uses this value as the
            // OID.
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// フィールドデータを読み込む
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_no">フィールドNo</param>
        /// <param name="kojin_cd">個人コード</param>
        /// <param name="rireki">データ数</param>
        /// <returns>フィールドデータリスト</returns>
        public static ArrayList GetFieldData(int table_no, int field_no, string kojin_cd, string rireki)
        {
            string tblname = GetTableNameE(table_no);
            string fldname = GetFieldNameE(table_no, field_no);
            // The declared type is kept so boolean values can be turned into display symbols while
            // the rows are read.
            string tmp_type = GetFieldType2(table_no, field_no);

            // メイン名を探す
            string sql = "select sansyou_table from info_field where table_no = :table_no and field_no = :field_no";
            NpgsqlCommand cmd1 = new NpgsqlCommand(sql, FormMain.GlobalCon);
            cmd1.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd1.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
            cmd1.Parameters["table_no"].Value = table_no;
            cmd1.Parameters["field_no"].Value = field_no;
            // sansyou_table decides whether the stored value is shown as-is or replaced by a name
            // from a lookup table.
            string main_name = GetText(cmd1.ExecuteScalar());

            NpgsqlCommand cmd = new NpgsqlCommand();
            cmd.Connection = FormMain.GlobalCon;
            string join = "";
            if (main_name == "meisyou_master")
            {
                // The join also matches table_no and field_no, so each field reads its own item
                // list from meisyou_master. A value with no matching item gives null, which
                // GetText turns into an empty string.
                join = " left outer join meisyou_master on (" + tblname + "." + fldname + " = meisyou_master.item_no and meisyou_master.table_no = :table_no and meisyou_master.field_no = :field_no) ";
                // These parameters are referenced by the join text, which is added to the command
                // later. Only this branch adds them, because the haizoku_master join uses none.
                cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
                cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
                cmd.Parameters["table_no"].Value = table_no;
                cmd.Parameters["field_no"].Value = field_no;
                fldname = "meisyou_master.item_name";
            }
            else if (main_name == "haizoku_master")
            {
                // The haizoku_master join matches haizoku_no alone. Any other sansyou_table value,
                // including an empty one, selects the raw field.
                join = " left outer join haizoku_master on (" + tblname + "." + fldname + " = haizoku_master.haizoku_no) ";
                fldname = "haizoku_master.haizoku_name";
            }

            ArrayList retList = new ArrayList();

            string order = "";
            // Table 1 gets no order by or limit, so every row comes back in server order whatever
            // rireki says.
            if (table_no != 1)
            {
                string order_column = GetOrderFieldNameE(table_no);
                // With "all" or "1", all rows are sorted by user_order and then the sort field.
                // "first" keeps only the lowest row, and "last" reverses both keys and keeps the
                // highest. For example, user_order 1, 2, 3 with "last" returns only the row with
                // 3. Any other value adds nothing and returns all rows.
                switch (rireki)
                {
                    case "all":
                    case "1":
                        order = " order by user_order, " + order_column + " ";
                        break;
                    case "first":
                        order = " order by user_order, " + order_column + " limit 1 ";
                        break;
                    case "last":
                        order = " order by user_order desc, " + order_column + " desc limit 1 ";
                        break;
                }
            }

            sql = "select " + fldname + " from " + tblname + join + " where kojin_cd = :kojin_cd" + order;
            cmd.CommandText = sql;

            // kojin_cd is added after the join parameters; Npgsql binds by name, so this order
            // does not change the result.
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
            cmd.Parameters["kojin_cd"].Value = kojin_cd;
            using (NpgsqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    string val = GetText(dr.GetValue(0));
                    // For boolean fields, True becomes ○ and False becomes ×; a null value stays
                    // an empty string.
                    if (tmp_type == "boolean")
                    {
                        if (val == "True")
                            val = "○";
                        else if (val == "False")
                            val = "×";
                    }
                    retList.Add(val);
                }
            }


            // The list holds one string per returned row and is empty when the kojin_cd has no
            // rows.
            return retList;
        }

        /// <summary>
        /// データベースの情報からフィールド英語名を得る。
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_no">フィールドNo</param>
        /// <returns>フィールド英語名</returns>
        public static string GetFieldNameE(int table_no, int field_no)
        {
            // テーブルNoとフィールドNoからフィールド名をえる
            NpgsqlCommand cmd = new NpgsqlCommand("select name_e from info_field where table_no = :table_no and field_no = :field_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            cmd.Parameters["field_no"].Value = field_no;
            // An unknown table_no or field_no yields an empty string.
            return GetText(cmd.ExecuteScalar());
        }

        /// <summary>
        /// テーブルNoからテーブルの日本語名を得る
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <returns>テーブルの日本語名</returns>
        public static string GetTableNameJ(int table_no)
        {
            // テーブルNoからテーブルの日本語名をえる
            NpgsqlCommand cmd = new NpgsqlCommand("select name_j from info_table where table_no = :table_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            return GetText(cmd.ExecuteScalar());
        }

        /// <summary>
        /// テーブル名と項目名からテーブルと項目のNoを得る
        /// </summary>
        /// <param name="names">名前</param>
        /// <returns>テーブルNoと項目No</returns>
        public static int[] GetTableFieldNoJ(string names)
        {
            // 名前からテーブルと項目のNoを返す
            int[] retInt = new int[2];
            // names must have exactly two parts, a table name_j and a field name_j joined by one
            // dot. For example, "A.B" is looked up, while "A" or "A.B.C" returns {0, 0} without
            // querying.
            string[] splitStr = names.Split('.');
            if (splitStr.Length != 2)
            {
                return retInt;
            }

            NpgsqlCommand cmd = new NpgsqlCommand("select table_no from info_table where name_j = :name_j", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("name_j", NpgsqlDbType.Text));
            cmd.Parameters["name_j"].Value = splitStr[0];
            // An unknown table name makes ExecuteScalar return null, and Convert.ToInt32(null) is
            // 0. The field lookup then searches under table_no 0.
            retInt[0] = Convert.ToInt32(cmd.ExecuteScalar());

            cmd = new NpgsqlCommand("select field_no from info_field where table_no = :table_no and name_j = :name_j", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("name_j", NpgsqlDbType.Text));
            cmd.Parameters["table_no"].Value = retInt[0];
            cmd.Parameters["name_j"].Value = splitStr[1];
            // An unknown field name likewise gives 0. If several rows share a name_j,
            // ExecuteScalar takes whichever row comes first.
            retInt[1] = Convert.ToInt32(cmd.ExecuteScalar());

            return retInt;
        }

        /// <summary>
        /// フィールドの日本語名を得る
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_no">フィールドNo</param>
        /// <returns>フィールドの日本語名</returns>
        public static string GetFieldNameJ2(int table_no, int field_no)
        {
            NpgsqlCommand cmd = new NpgsqlCommand("select name_j from info_field where table_no = :table_no and field_no = :field_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            cmd.Parameters["field_no"].Value = field_no;
            // An unknown pair yields an empty string.
            return GetText(cmd.ExecuteScalar());
        }

        /// <summary>
        /// 配賊番号に対する親配賊番号を得る
        /// </summary>
        /// <param name="haizoku_no">配賊番号</param>
        /// <returns>親配賊番号</returns>
        public static int GetParentNo(int haizoku_no)
        {
            // 配賊番号に対する親配賊番号を得る
            NpgsqlCommand cmd = new NpgsqlCommand("select parent_haizoku_no from haizoku_master where haizoku_no = :haizoku_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("haizoku_no", NpgsqlDbType.Integer));
            cmd.Parameters["haizoku_no"].Value = haizoku_no;
            // An unknown haizoku_no returns null, which converts to 0. A row whose
            // parent_haizoku_no is null makes Convert.ToInt32 throw InvalidCastException.
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// データベースの情報からフィールドの型を得る
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_no">フィールドNo</param>
        /// <returns>フィールドの型</returns>
        public static string GetFieldType2(int table_no, int field_no)
        {
            NpgsqlCommand cmd = new NpgsqlCommand("select data_type from info_field where table_no = :table_no and field_no = :field_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            cmd.Parameters["field_no"].Value = field_no;
            // Unlike the name-based overload, this returns an empty string rather than "text" when
            // no field matches.
            return GetText(cmd.ExecuteScalar());
        }

        /// <summary>
        /// データベースの情報からフィールドの型を得る
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="name_e">フィールド英語名</param>
        /// <returns>フィールドの型</returns>
        public static string GetFieldType2(int table_no, string name_e)
        {
            // "text" is returned when no field matches, or when every matching row has a
            // sansyou_table.
            string retStr = "text";
            NpgsqlCommand cmd = new NpgsqlCommand("select * from info_field where table_no = :table_no and name_e = :name_e", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("name_e", NpgsqlDbType.Text));
            cmd.Parameters["table_no"].Value = table_no;
            cmd.Parameters["name_e"].Value = name_e;
            using (NpgsqlDataReader dr = cmd.ExecuteReader())
            {
                if (dr.HasRows == true)
                {
                    while (dr.Read())
                    {
                        // Only rows with an empty sansyou_table supply data_type. If several
                        // qualify, the last row read wins.
                        if (GetText(dr["sansyou_table"]) == "")
                        {
                            retStr = GetText(dr["data_type"]);
                        }

                    }
                }
            }

            return retStr;
        }

        /// <summary>
        /// データベースの情報からフィールドの型を得る
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="name_e">フィールド英語名</param>
        /// <returns>フィールドの型</returns>
        public static string GetFieldType3(int table_no, string name_e)
        {
            // Same rule as the name-based GetFieldType2, but the rows are loaded into a DataSet
            // and the loop stops at the first qualifying row.
            string retStr = "text";

            var da = new NpgsqlDataAdapter("select * from info_field where table_no = :table_no and name_e = :name_e", FormMain.GlobalCon);
            var cmd = da.SelectCommand;
            if (cmd == null)
            {
                throw new InvalidOperationException("SelectCommand が作成されていません。");
            }
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("name_e", NpgsqlDbType.Text));
            cmd.Parameters["table_no"].Value = table_no;
            cmd.Parameters["name_e"].Value = name_e;
            DataSet ds = new DataSet();
            da.Fill(ds);
            // Without a result table the default "text" is returned.
            if (ds.Tables.Count == 0)
                return retStr;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (GetText(dr["sansyou_table"]) == "")
                {
                    retStr = GetText(dr["data_type"]);
                    break;
                }
            }

            return retStr;
        }

        /// <summary>
        /// データベースの情報からフィールドのイメージサイズを得る
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_no">フィールドNo</param>
        /// <returns>フィールドのイメージサイズ</returns>
        public static Size GetImageSize(int table_no, int field_no)
        {
            // (0, 0) is returned when the field has no row. With several rows, the last one read
            // supplies both width and height.
            Size retSize2 = new Size(0, 0);
            NpgsqlCommand cmd = new NpgsqlCommand("select width, height from info_field where table_no = :table_no and field_no = :field_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            cmd.Parameters["field_no"].Value = field_no;
            using NpgsqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                retSize2.Width = ClassUtils.Int32Val(dr["width"]);
                retSize2.Height = ClassUtils.Int32Val(dr["height"]);
            }

            return retSize2;
        }

        /// <summary>
        /// データベースの情報からフィールドの型を得る
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <returns>フィールドの型</returns>
        public static Hashtable GetFieldType(int table_no)
        {
            // テーブルから型一覧を取得
            Hashtable retHash = new Hashtable();
            NpgsqlCommand cmd = new NpgsqlCommand("select name_e, data_type from info_field where table_no = :table_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            using (NpgsqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // Hashtable.Add throws ArgumentException on a duplicate key, so two fields of
                    // the same table with the same name_e make the whole call fail.
                    retHash.Add(GetText(dr["name_e"]), GetText(dr["data_type"]));
                }
            }
            return retHash;
        }

        /// <summary>
        /// テーブルのままっくす枝番を得る
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="kojin_cd">個人コード</param>
        /// <returns>テーブルの枝番</returns>
        public static int GetMaxEda(int table_no, string kojin_cd)
        {
            // テーブルのKojinCDに対する枝番の最大値
            string tbl = GetTableNameE(table_no);
            // The table name is resolved from table_no and spliced into the SQL text, so the table
            // must have both eda and kojin_cd columns.
            string sql = "select max(eda) from " + tbl + " where kojin_cd = :kojin_cd";
            NpgsqlCommand cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
            cmd.Parameters["kojin_cd"].Value = kojin_cd;
            object retObj = cmd.ExecuteScalar();
            // max() over no rows still returns one row holding null, which arrives as DBNull. For
            // example, eda values 1, 2 and 5 give 5, and a kojin_cd with no rows gives 0.
            if (retObj == null || retObj == DBNull.Value)
            {
                return 0;
            }

            return ClassUtils.Int32Val(retObj);
        }

        /// <summary>
        /// レコードを削除する
        /// </summary>
        /// <param name="kojin_cd">個人コード</param>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="eda">枝番</param>
        public static void DoDelete(string kojin_cd, int table_no, int eda)
        {
            // The photo is removed before the row delete, in its own committed transaction, so it
            // is already gone even if the delete below fails.
            if (table_no == 1)
            {
                // basic_infoの場合だけ顔写真がバイナリストレージにあるので、削除する。
                DeleteImageFace(kojin_cd);
            }

            // レコードを削除する
            string sql = "delete from " + GetTableNameE(table_no) + " where kojin_cd = :kojin_cd and eda = :eda";
            NpgsqlCommand cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
            cmd.Parameters.Add(new NpgsqlParameter("eda", NpgsqlDbType.Integer));
            cmd.Parameters["kojin_cd"].Value = kojin_cd;
            cmd.Parameters["eda"].Value = eda;
            // Only the row matching both kojin_cd and eda is removed; no match deletes nothing and
            // raises no error.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 個人の情報を全て削除する
        /// </summary>
        /// <param name="kojin_cd">個人コード</param>
        public static void DoDeleteAll(string kojin_cd)
        {
            // The photo is removed first, while kmaster still holds its OID. Its unlink runs in a
            // transaction of its own, so the table deletes below begin after it.
            DeleteImageData(kojin_cd);
            NpgsqlTransaction tran = FormMain.GlobalCon.BeginTransaction();

            // Every table listed in info_table is cleared of this kojin_cd, whatever its use flag.
            // The full list is read before the first delete runs.
            NpgsqlDataAdapter da = new NpgsqlDataAdapter("select name_e from info_table", FormMain.GlobalCon);
            DataSet ds = new DataSet();
            da.Fill(ds);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // A failing table, for example a name_e with no real table behind it, rolls back
                // every delete, and the error goes on to the caller.
                try
                {
                    NpgsqlCommand cmd = new NpgsqlCommand("delete from " + GetText(dr["name_e"]) + " where kojin_cd = :kojin_cd", FormMain.GlobalCon);
                    cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
                    cmd.Parameters["kojin_cd"].Value = kojin_cd;
                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }

            // Commit is reached only when every table's delete succeeded.
            tran.Commit();
        }

        /// <summary>
        /// 参照テーブルを取得
        /// </summary>
        /// <param name="table_no">テーブルNo</param>
        /// <param name="field_no">フィールドNo</param>
        /// <returns>参照テーブルのテーブル名</returns>
        public static string GetSansyouTable(int table_no, int field_no)
        {
            NpgsqlCommand cmd = new NpgsqlCommand("select sansyou_table from info_field where table_no = :table_no and field_no = :field_no", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
            cmd.Parameters.Add(new NpgsqlParameter("field_no", NpgsqlDbType.Integer));
            cmd.Parameters["table_no"].Value = table_no;
            cmd.Parameters["field_no"].Value = field_no;
            // An unknown field, or a null sansyou_table, yields an empty string. GetFieldData
            // compares this value against meisyou_master and haizoku_master.
            return GetText(cmd.ExecuteScalar());
        }

        /// <summary>
        /// SQLを作る。deleted = falseの情報
        /// </summary>
        /// <param name="by_order">ソート</param>
        /// <returns>SQL</returns>
        public static string MakeSqlAll(string by_order)
        {
            // kmasterテーブルにはdeletedフィールドが存在しません。

            string sql = "select distinct kojin_cd, sei, mei " + by_order + " from kmaster, kijyunbi ";
            // by_order is inserted straight after sei, mei in the select list, so it must be empty
            // or begin with a comma. For example, ", kana" gives "select distinct kojin_cd, sei,
            // mei , kana from ...".
            string wheresql = "";
            if (!Settings.Default.IncludeRetired)
            {
                // With retired people excluded, a row passes only when quitdate is null or later
                // than the current user's kijyunbi date. The user id goes through QuoteLiteral
                // because it is written inside quotes.
                wheresql = " where (quitdate is null or quitdate > kijyunbi.kijyunbi) and kijyunbi.user_id = '" + QuoteLiteral(Program.User_id) + "' ";
            }
            if (!Settings.Default.IncludeNotEnter)
            {
                // The join condition is appended with "and" or opens the where clause, depending
                // on whether the retired filter already started it.
                if (wheresql.Trim().Length > 0)
                {
                    wheresql += " and ";
                }
                else
                {
                    wheresql = " where ";
                }

                // Each clause repeats the user_id test, so either filter alone still ties kijyunbi
                // to the current user.
                wheresql += " joindate <= kijyunbi.kijyunbi and kijyunbi.user_id = '" + QuoteLiteral(Program.User_id) + "' ";
            }
            // With both settings on there is no where clause: kmaster is crossed with every
            // kijyunbi row, and distinct folds the duplicates.
            return sql + wheresql;
        }

        /// <summary>
        /// SQLを作る。deleted = falseの情報
        /// </summary>
        /// <param name="by_order">ソート</param>
        /// <returns>SQL</returns>
        public static string MakeSqlSelect(string by_order)
        {

            // kmasterテーブルにはdeletedフィールドが存在しません。

            string sql = "select distinct kmaster.kojin_cd, kmaster.sei, kmaster.mei " + by_order + " from kensaku_kekka left outer join kmaster using (kojin_cd), kijyunbi  where kensaku_kekka.user_id = '"
                + QuoteLiteral(Program.User_id)
                + "' ";
            // The base SQL already ends with a where on kensaku_kekka.user_id, so each filter
            // starts with "and".
            string wheresql = "";
            if (!Settings.Default.IncludeRetired)
            {
                wheresql = " and (quitdate is null or quitdate > kijyunbi.kijyunbi) and kijyunbi.user_id = '" + QuoteLiteral(Program.User_id) + "' ";
            }
            if (!Settings.Default.IncludeNotEnter)
            {
                // This clause is appended whether or not the retired filter was added, because the
                // base statement already opened the where clause.
                wheresql += " and joindate <= kijyunbi.kijyunbi and kijyunbi.user_id = '" + QuoteLiteral(Program.User_id) + "' ";
            }
            return sql + wheresql;
        }

        /// <summary>
        /// マイナンバーを検査する
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns>エラーメッセージ（正しい場合は空文字）</returns>
        public static string ChkMyNumber(string str)
        {
            long canConvert;
            // An empty string skips both checks and counts as valid. A null value fails the parse
            // and gets the not-numeric message.
            if (str != "")
            {
                // Only the digits 0-9 pass the parse: a sign, spaces and full-width digits fail.
                if (!long.TryParse(str, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out canConvert))
                {
                    return "マイナンバーが数値ではありません";
                }

                // Digits are checked before length, so "12345678901a" gets the not-numeric message
                // and "123" the length message. A digit string too long for a long also fails the
                // parse and gets the not-numeric message.
                if (str.Length != 12)
                {
                    return "マイナンバーが12桁ではありません";
                }
            }

            return "";
        }
    }
}
