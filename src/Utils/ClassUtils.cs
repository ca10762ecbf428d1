/*
 * Static helpers shared across the program. They include lenient converters that swallow errors
 * and return a default (zMinDate, 0, 0.0 or ""), printer-unit conversions between hundredths of an
 * inch and millimetres, and a point-in-polygon test. There are also font fitting for printing, a
 * recursive file search, a short path lookup, an MD5 hex digest, and PostgreSQL routines that run
 * on FormMain.GlobalCon. zMinDate is the shared "no date" value: DateTimeVal returns it on failure
 * and AutoFormat prints it as blank.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using Npgsql;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;

namespace Fenroza.com.Zebra7.Utils
{
    class ClassUtils
    {
        /// <summary>
        /// Parsed with the current culture when the class is first used; the SQL in CalcAges
        /// compares against the same day as a literal.
        /// </summary>
        public static DateTime zMinDate = Convert.ToDateTime("1900/1/1");
        [DllImport("kernel32.dll")]
        private static extern int GetShortPathName(
            string s1,
            System.Text.StringBuilder s2,
            int i1);
        /// <summary>
        /// Reads the major server version from version() text shaped like "PostgreSQL N.M on ...,
        /// compiled by ...". It takes the part before the first comma, then its second
        /// space-separated word, then the digits before the first dot. Any other layout throws from
        /// the indexing or the conversion.
        /// </summary>
        public static int GetPgVersion()
        {

            NpgsqlCommand cmd = new NpgsqlCommand("select version()", FormMain.GlobalCon);
            return Convert.ToInt32(cmd.ExecuteScalar().ToString().Split(',')[0].Split(' ')[1].Split('.')[0].ToString());
        }
        /// <summary>
        /// Hundredths of an inch to millimetres: 850 gives 850 * 25.4 / 100 = 215.9.
        /// </summary>
        public static double Paper2mm(double paper)
        {
            return paper * 25.4 / 100;
        }
        /// <summary>
        /// Scales a paper measurement down to one fifth, so 850 gives 170.
        /// </summary>
        public static double Paper2PBImgOverView(double pp)
        {
            return pp / 5;
        }

        /// <summary>
        /// Inverse of Paper2mm: 215.9 mm gives 850.
        /// </summary>
        public static double mm2Paper(double mm)
        {
            return mm * 100 / 25.4;
        }
        /// <summary>
        /// Removes single quotes, then keeps only the text before the first space or semicolon: "ab
        /// c;d" gives "ab" and "a'b;c" gives "ab".
        /// </summary>
        public static string Sanitize(string in_string)
        {
            in_string = in_string.Replace("'", "");
            char[] sp = { ' ', ';' };
            return in_string.Split(sp)[0];
        }
        /// <summary>
        /// Depth-first search that checks a directory's own files before its subdirectories. It
        /// returns the first full path whose file name equals target_file exactly, or "". An
        /// exception, such as an unreadable directory, ends the search at that level and returns
        /// whatever was found so far.
        /// </summary>
        public static string SearchDirectorySub(string dirPath, string target_file)
        {
            string f = "";
            try
            {
                foreach (string file in Directory.GetFiles(dirPath))
                {
                    if (Path.GetFileName(file) == target_file)
                    {
                        return file;
                    }
                }
                foreach (string dir in Directory.GetDirectories(dirPath))
                {
                    f = SearchDirectorySub(dir, target_file);
                    if (f != "")
                    {
                        break;
                    }
                }

            }
            catch { }
            return f;
        }
        /// <summary>
        /// A DateOnly becomes that day at midnight; null, DBNull, or anything that fails to convert
        /// gives zMinDate.
        /// </summary>
        public static DateTime DateTimeVal(object obj)
        {
            DateTime dtm = zMinDate;

            try
            {
                if (obj is DateOnly)
                {
                    dtm = ((DateOnly)obj).ToDateTime(TimeOnly.MinValue);
                }
                else if (obj != null)
                {
                    // Convert.ToDateTime gives DateTime.MinValue for null instead of throwing.
                    dtm = Convert.ToDateTime(obj);
                }

            }
            catch
            {
                // error
            }

            return dtm;
        }

        /// <summary>
        /// Returns 0 for anything that fails to convert, including text such as "12.5" or "1,000";
        /// null converts to 0 without an exception.
        /// </summary>
        public static int Int32Val(object obj)
        {
            int rv = 0;

            try
            {
                rv = Convert.ToInt32(obj);
            }
            catch
            {
                // error
            }

            return rv;
        }

        /// <summary>
        /// Formats text for display by target type. Dates become yyyy-MM-dd, with zMinDate shown as
        /// "". Ints go through a round trip. Decimals are plain, or in the current culture's
        /// currency format when is_money. Any other type is returned unchanged, and unparseable
        /// input gives "", "0" or a zero amount.
        /// </summary>
        public static string AutoFormat(string str, Type type, bool is_money)
        {
            string rv;

            if (type == typeof(DateTime) || type == typeof(DateOnly))
            {
                try
                {
                    DateTime dtm;
                    if (DateTime.TryParse(str, out dtm))
                    {
                        // Text such as "1900/1/1" parses to zMinDate and is therefore shown blank.
                        if (dtm != zMinDate)
                        {
                            rv = dtm.ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            rv = "";
                        }
                    }
                    else if (DateOnly.TryParse(str, out var d))
                    {
                        rv = d.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        rv = "";
                    }
                }
                catch
                {
                    rv = ""; // error
                }
            }
            else if (type == typeof(int))
            {
                try
                {
                    rv = Convert.ToInt32(str).ToString();
                }
                catch
                {
                    rv = "0"; // error
                }
            }
            else if (type == typeof(decimal))
            {
                try
                {
                    decimal dec = Convert.ToDecimal(str);
                    if (is_money)
                    {
                        rv = dec.ToString("c");
                    }
                    else
                    {
                        rv = dec.ToString();
                    }
                }
                catch
                {
                    if (is_money)
                    {
                        rv = 0m.ToString("c");
                    }
                    else
                    {
                        rv = "0";
                    }
                }
            }
            else
            {
                // string
                rv = str;
            }
            return rv;
        }
        
        /// <summary>
        /// Tests whether pt lies inside or on the polygon whose vertices are given in order, by
        /// counting where the edges cross the vertical ray from pt toward larger Y. Fewer than
        /// three vertices always give false.
        /// </summary>
        public static bool IsInclude(PointF[] line, PointF pt)
        {
            int i, j;
            int size;
            int Start_pos;
            bool pos1, pos;
            bool inside;
            double vec;


            size = line.Length;

            Start_pos = 0;

            if (size < 3)
            {
                return false;
            }

            // When the first vertex lies on pt's vertical line, the walk steps over consecutive
            // vertices on that line. If pt.Y falls between two of them, pt is on a vertical edge
            // and counts as inside. Start_pos ends at the first vertex off the line, so the side
            // test below starts from a definite side.
            if (line[Start_pos].X == pt.X)
            {
                /* polygonの点が探索する座標のｘ座標と重なっているとき */
                for (i = 1; i < size; i++)
                {
                    j = Start_pos++;
                    if (line[Start_pos].X != pt.X)
                    {
                        break;
                    }
                    if ((line[Start_pos].Y - pt.Y) * (pt.Y - line[j].Y) >= 0.0f)
                    {
                        return true;
                    }
                }
                if (i == size)
                {
                    // 重なる点が一直線にある場所。イレギュラー。
                    return false;
                }
            }

            vec = 0.0f;
            inside = false;
            pos1 = false;
            pos = false;
            // pos records which side of pt.X the current vertex is on; true means left.
            if (line[Start_pos].X < pt.X)
            {
                pos = true;
            }
            else
            {
                pos = false;
            }
            for (i = 0; i < size; i++)
            {
                j = Start_pos++;
                if (Start_pos == size)
                {
                    Start_pos = 0;
                }

                // A vertex exactly on pt.X inherits the previous side, so an edge that touches the
                // line without crossing it never counts.
                if (line[Start_pos].X == pt.X)
                {
                    pos1 = pos;
                }
                else if (line[Start_pos].X < pt.X)
                {
                    pos1 = true;
                }
                else
                {
                    pos1 = false;
                }

                if (pos1 != pos)
                {
                    // Here dx = x2 - x1 is never 0, because the two ends lie on different sides.
                    // vec equals dx squared times (pt.Y minus the edge's Y at pt.X), which avoids
                    // a division. 0 means pt is on the edge; negative means the edge crosses the
                    // ray at a larger Y and toggles inside. For the square
                    // (0,0),(10,0),(10,10),(0,10) and pt (5,5), edge (0,0)-(10,0) gives 500 and no
                    // toggle, while edge (10,10)-(0,10) gives -500, so inside becomes true.
                    vec = (line[Start_pos].X - line[j].X);
                    vec = ((pt.Y - line[j].Y) * vec * vec - (line[Start_pos].Y - line[j].Y) * (pt.X - line[j].X) * vec);
                    if (vec == 0.0f)
                    {
                        return true;
                    }
                    else if (vec < 0.0f)
                    {
                        inside = !inside;
                    }
                    pos = pos1;
                }
            }

            return inside;

        }

        /// <summary>
        /// Tries sizes in steps of one point down from fontsize until the measured string is
        /// narrower than width, and returns that size. If none fits, fontsize itself is returned.
        /// With 12 and 11 too wide and 10 fitting, the result is 10.
        /// </summary>
        public static float ResizeFontSize(PrintPageEventArgs e, string draw_string, string fontname, float fontsize, float width)
        {
            float rv = fontsize;
            for (float i = fontsize; i > 0; i--)
            {
                using Font f = new Font(fontname, i);
                SizeF size = e.Graphics.MeasureString(draw_string, f);
                if (size.Width < width) {
                    rv = i;
                    break;
                }
            }
            return rv;
        }

        /// <summary>
        /// Returns 0 when obj cannot be converted.
        /// </summary>
        public static decimal DecimalVal(object obj)
        {
            decimal rv;
            rv = 0;
            try
            {
                rv = Convert.ToDecimal(obj);
            }
            catch { }
            return rv;

        }

        /// <summary>
        /// Creates an empty file when the path does not exist, because GetShortPathName only
        /// resolves existing paths; that file is left in place. The buffer holds 260 characters and
        /// the API's return count is discarded, so the result is whatever the call wrote into the
        /// buffer.
        /// </summary>
        public static string Long2Short(String long_pass)
        {
            if (!File.Exists(long_pass))
            {
                using var stream = File.Create(long_pass);
            }
            StringBuilder shortName = new StringBuilder(260);   // MAX_PATH
            _ = GetShortPathName(long_pass, shortName, shortName.Capacity);
            return shortName.ToString();
        }

        /// <summary>
        /// Converts through the text form with float.Parse in the current culture; null becomes ""
        /// and, like any unparseable text, gives 0.
        /// </summary>
        public static float FloatVal(object obj)
        {
            float fl = 0.0f;

            try
            {
                fl = float.Parse(Convert.ToString(obj));
            }
            catch
            {
                // error 
            }
            return fl;
        }

        /// <summary>
        /// Recomputes derived durations relative to dt in four batches, reusing one command and its
        /// new_date parameter by swapping CommandText.
        /// </summary>
        public static void CalcAges(System.DateTime dt)
        {
            string exe;

            // Ages in whole years plus remaining months: a birthday 33 years and 9 months before
            // dt gives ageyy 33 and agemm 9. These two updates have no WHERE clause, so every
            // kmaster row is rewritten.
            exe = "update kmaster "
                + "set ageyy "
               + "= (select extract(year from age(:new_date, birthday))); "
               + "update kmaster "
               + "set agemm "
               + "= (select extract(month from age(:new_date, birthday)));";

            NpgsqlCommand cmd = new NpgsqlCommand(exe, FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("new_date", DbType.Date));
            cmd.Parameters["new_date"].Value = dt;
            cmd.ExecuteNonQuery();

            // Length of service runs from joindate to quitdate, or to dt when quitdate is NULL or
            // the 1900-01-01 placeholder.
            exe = "update kmaster "
             + "set keizokuyy "
            + "= (select extract(year from age(case when quitdate is null then :new_date "
            + "when quitdate = '1900-1-1 0:00:00' then :new_date else quitdate end, joindate))); "
            + "update kmaster "
            + "set keizokumm "
            + "= (select extract(month from age(case when quitdate is null then :new_date "
            + "when quitdate = '1900-1-1 0:00:00' then :new_date else quitdate end, joindate))); ";
            cmd.CommandText = exe;
            cmd.ExecuteNonQuery();

            // Family ages are updated only for members without a real death date, meaning NULL or
            // on or before 1900-01-01.
            exe = "update kkazoku "
           + "set ageyy "
          + "= (select extract(year from age(:new_date, birthday))) "
          + "where deathday is null or deathday <= '1900-1-1'; "
          + "update kkazoku "
          + "set agemm "
          + "= (select extract(month from age(:new_date, birthday))) "
          + "where deathday is null or deathday <= '1900-1-1'; ";
            cmd.CommandText = exe;
            cmd.ExecuteNonQuery();

            // For members with a real death date, deathyy and deathmm hold the time from deathday
            // to dt.
            exe = "update kkazoku "
          + "set deathyy "
         + "= (select extract(year from age(:new_date, deathday))), "
         + "deathmm = (select extract(month from age(:new_date, deathday)))  "
         + "where deathday is not null and deathday > '1900-1-1' ";
            cmd.CommandText = exe;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// ASCII encoding turns each non-ASCII character into '?' before hashing, so such strings
        /// hash as if they held question marks. The result is 32 uppercase hex characters.
        /// </summary>
        public static string MakeMD5String(String sSourceData)
        {
            byte[] tmpSource;
            byte[] tmpHash;
            // ﾊﾝﾄﾞﾙするﾃﾞｰﾀのﾊﾞｲﾄ配列を作成する
            tmpSource = ASCIIEncoding.ASCII.GetBytes(sSourceData);
            // MD5CryptoServiceProviderオブジェクトを作成する
            MD5 md5 = new MD5CryptoServiceProvider();
            // ﾊﾞｲﾄ配列からﾊｯｼｭ値を求める
            tmpHash = md5.ComputeHash(tmpSource);
            string result = ByteArrayToString(tmpHash);
            return result;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits, so 10 gives "0A".
        /// </summary>
        private static string ByteArrayToString(byte[] arrInput)
        {
            int i;
            StringBuilder sOutput = new StringBuilder(arrInput.Length);
            for (i = 0; i < arrInput.Length; i++)
            {
                sOutput.Append(arrInput[i].ToString("X2"));
            }
            return sOutput.ToString();
        }
    }
}
