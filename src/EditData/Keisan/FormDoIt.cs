/*
 * Runs the enabled formulas stored in keisanshiki for a chosen set of people and writes one result
 * row per person into kcalc. The start button first checks that at least one enabled, non-empty
 * formula exists. DoCalc then loads the formulas into ShikiArray and the person codes into
 * KojinArray, and only after both are filled does CalcLoop read them. For each person, CalcLoop
 * adds a new kcalc row and Okikae replaces field-name tokens in each formula with that person's
 * values. The formula is then evaluated according to its data type and written to its column by
 * UpdateRow. All queries share the FormMain.GlobalCon connection.
 */
using Npgsql;
using Fenroza.com.Zebra7.Utils;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace Fenroza.com.Zebra7.EditData.Keisan
{
    public partial class FormDoIt : Form
    {
        /// <summary>
        /// One formula: the kcalc field number the result goes to, the result data type, and the
        /// formula text, whose tokens must be separated by single spaces.
        /// </summary>
        private class CShiki
        {
            public int Field_no { get; set; }
            public string Data_type { get; set; } = "";
            public string Shiki { get; set; } = "";
        }
        /// <summary>
        /// Filled by GetShiki with CShiki items and rebuilt on every run.
        /// </summary>
        private System.Collections.ArrayList ShikiArray;
        /// <summary>
        /// Person codes, stored as strings, filled by GetKojin and rebuilt on every run.
        /// </summary>
        private System.Collections.ArrayList KojinArray;

        public FormDoIt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Counts rows with the same filter GetShiki uses, so a false result means GetShiki will
        /// find at least one formula at that moment.
        /// </summary>
        private bool noShiki()
        {
            string szSQL;
            NpgsqlCommand cmd;

            szSQL = "select count(*) ";
            szSQL += "from keisanshiki ";
            szSQL += "where doit = true and shiki != ''";
            cmd = new NpgsqlCommand(szSQL, FormMain.GlobalCon);
            int count = Convert.ToInt32(cmd.ExecuteScalar());
            if (count > 0) return false;
            return true;

        }
        private void GetShiki()
        {
            ShikiArray = new System.Collections.ArrayList();
            string szSQL;

            szSQL = "select field_no, data_type, shiki ";
            szSQL += "from keisanshiki ";
            szSQL += "where doit = true and shiki != ''";
            NpgsqlCommand cmd = new NpgsqlCommand(szSQL, FormMain.GlobalCon);
            using (NpgsqlDataReader dr = cmd.ExecuteReader(CommandBehavior.Default))
            {
                while (dr.Read() == true)
                {
                    var cshiki = new CShiki();
                    cshiki.Field_no = Convert.ToInt32(dr["field_no"]);
                    // A NULL data_type becomes an empty string, so CalcLoop handles it in its
                    // final catch-all branch.
                    cshiki.Data_type = dr["data_type"].ToString() ?? "";
                    cshiki.Shiki = dr["shiki"].ToString() ?? "";
                    ShikiArray.Add(cshiki);
                }
            }

        }
        /// <summary>
        /// Picks the source of person codes from whichever target radio button is checked; in the
        /// designer the three buttons share one group box, and "all" starts out checked.
        /// </summary>
        private void GetKojin()
        {
            KojinArray = new System.Collections.ArrayList();
            string szSQL = "";
            NpgsqlCommand cmd = new NpgsqlCommand();
            cmd.Connection = FormMain.GlobalCon;

            // 全員
            if (radioButtonAll.Checked == true)
            {
                szSQL = "select kojin_cd ";
                szSQL += "from kmaster ";
            }
            // 選択された人
            else if (radioButtonSelect.Checked == true)
            {
                // Search results are kept per user, so only the current Program.User_id's hits are
                // used.
                szSQL = "select kojin_cd ";
                szSQL += "from kensaku_kekka ";
                szSQL += "where user_id = :user_id";
                cmd.Parameters.Add(new NpgsqlParameter("user_id", System.Data.DbType.String));
                cmd.Parameters[0].Value = Program.User_id;
            }
            // 範囲指定
            else if (radioButtonShitei.Checked == true)
            {
                szSQL = "select kojin_cd ";
                szSQL += "from kmaster ";
                // Both bounds are bound as strings, so the codes are compared as text and both
                // ends are included.
                szSQL += "where kojin_cd between :start and :end";
                cmd.Parameters.Add(new NpgsqlParameter("start", System.Data.DbType.String));
                cmd.Parameters.Add(new NpgsqlParameter("end", System.Data.DbType.String));

                cmd.Parameters[0].Value = textBoxFrom.Text;
                cmd.Parameters[1].Value = textBoxTo.Text;
            }
            cmd.CommandText = szSQL;
            using (NpgsqlDataReader dr = cmd.ExecuteReader(System.Data.CommandBehavior.Default))
            {
                while (dr.Read() == true) KojinArray.Add(dr["kojin_cd"].ToString() ?? "");
            }
        }
        /// <summary>
        /// Returns the next branch number for the person: coalesce makes a person with no rows
        /// start at 1, and a person with branches 1 and 3 gets 4. In delete mode kcalc has just
        /// been emptied, so every person gets 1.
        /// </summary>
        private int CreateNewRow(string kojin_cd)
        {
            //枝番採番
            string szSQL;
            NpgsqlCommand cmd;
            int eda;

            szSQL = "select coalesce(max(eda), 0) as max from kcalc where kojin_cd = :kojin_cd";
            cmd = new NpgsqlCommand(szSQL, FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", System.Data.DbType.String));
            cmd.Parameters[0].Value = kojin_cd;
            eda = Convert.ToInt32(cmd.ExecuteScalar()) + 1;
            szSQL = "insert into kcalc (kojin_cd, eda) values (:kojin_cd, :eda)";
            cmd = new NpgsqlCommand(szSQL, FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", System.Data.DbType.String));
            cmd.Parameters.Add(new NpgsqlParameter("eda", System.Data.DbType.Int32));
            cmd.Parameters[0].Value = kojin_cd;
            cmd.Parameters[1].Value = eda;
            cmd.ExecuteNonQuery();

            return eda;
        }
        /// <summary>
        /// Splits the formula on single spaces and rebuilds it token by token. The token 基準日
        /// becomes the user's base date as yyyyMMdd. A token that resolves to a table and a field
        /// (both numbers above 0) becomes this person's value, formatted by the column type. Any
        /// other token is kept as written. For example, a date field token followed by "+ 75年"
        /// becomes "19500101 + 75年". Doubled spaces yield empty tokens, which are kept here and
        /// dropped later in CalcLoop.
        /// </summary>
        private string Okikae(string in_s, string _kojin_cd)
        {
            int[] TableAndField;
            string szRetVal;
            string[] ret;
            System.Collections.ArrayList tmp;

            ret = in_s.Split(' ');
            tmp = new System.Collections.ArrayList();
            for (int i = 0; i < ret.Length; i++)
            {
                string token = ret[i].Trim();

                if (token == "基準日")
                {
                    DateTime kijyunbi = GetUserKijyunbi();
                    tmp.Add(kijyunbi.ToString("yyyyMMdd"));
                    continue;
                }

                TableAndField = Fenroza.com.Zebra7.Utils.ClassKojinData.GetTableFieldNoJ(ret[i].Trim());

                if (TableAndField[0] > 0 && TableAndField[1] > 0)
                {
                    string szfm = Fenroza.com.Zebra7.Utils.ClassKojinData.GetFieldType2(TableAndField[0], TableAndField[1]);
                    switch (szfm)
                    {
                        // bool.ToString gives "True" or "False".
                        case "boolean":
                            bool b = Convert.ToBoolean(Fenroza.com.Zebra7.Utils.ClassKojinData.GetFieldData(TableAndField[0], TableAndField[1], _kojin_cd));
                            tmp.Add(b.ToString());
                            break;
                        // Dates are written as yyyyMMdd so that IsDateFormat in CalcLoop
                        // recognises them as date operands.
                        case "date":
                            var a = Fenroza.com.Zebra7.Utils.ClassUtils.DateTimeVal(
                                Fenroza.com.Zebra7.Utils.ClassKojinData.GetFieldData(TableAndField[0], TableAndField[1], _kojin_cd));
                            tmp.Add(a.ToString("yyyyMMdd"));
                            break;
                        case "integer":
                        case "oid":
                            Int32 iNum = Fenroza.com.Zebra7.Utils.ClassUtils.Int32Val(
                                Fenroza.com.Zebra7.Utils.ClassKojinData.GetFieldData(TableAndField[0], TableAndField[1], _kojin_cd));
                            tmp.Add(iNum.ToString());
                            break;
                        case "numeric":
                            Decimal dNum = Fenroza.com.Zebra7.Utils.ClassUtils.DecimalVal(
                                Fenroza.com.Zebra7.Utils.ClassKojinData.GetFieldData(TableAndField[0], TableAndField[1], _kojin_cd));
                            tmp.Add(dNum.ToString());
                            break;
                        default:
                            tmp.Add(Fenroza.com.Zebra7.Utils.ClassKojinData.GetFieldData(TableAndField[0], TableAndField[1], _kojin_cd).ToString());
                            break;
                    }
                }
                else tmp.Add(ret[i]);
            }
            // A null entry adds nothing but its trailing space. A value that itself contains
            // spaces is split into several tokens again when CalcLoop splits the result.
            szRetVal = "";
            for (int i = 0; i < tmp.Count; i++) szRetVal += tmp[i]?.ToString() + " ";
            return szRetVal.TrimEnd();	//後ろの空白列はもう邪魔なので削除
        }
        /// <summary>
        /// Looks up the English column name of field_no in table 22, then updates the person's row
        /// for this branch. The value is typed by data_type: text and unknown types are stored as
        /// strings, numeric as a double, and date as a date.
        /// </summary>
        private void UpdateRow(string kojin_cd, int eda, int field_no, string data_type, string atai)
        {
            //取得したフィールドNOからフィールド名(英名)を得る
            string fpxname;
            string szSQL;
            NpgsqlCommand cmd;

            fpxname = Fenroza.com.Zebra7.Utils.ClassKojinData.GetFieldNameE(22, field_no); //テーブルNO22
            szSQL = "update kcalc set " + fpxname + " = :atai where kojin_cd = :kojin_cd and eda = :eda";
            cmd = new NpgsqlCommand(szSQL, FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("kojin_cd", System.Data.DbType.String));
            cmd.Parameters.Add(new NpgsqlParameter("eda", System.Data.DbType.Int32));
            cmd.Parameters[0].Value = kojin_cd;
            cmd.Parameters[1].Value = eda;
            if (data_type == "text")
            {
                cmd.Parameters.Add(new NpgsqlParameter("atai", System.Data.DbType.String));
                cmd.Parameters[2].Value = atai;

            }
            else if (data_type == "numeric")
            {
                cmd.Parameters.Add(new NpgsqlParameter("atai", System.Data.DbType.Double));
                try
                {
                    // A value such as "12.5" is stored as 12.5; an empty or non-numeric string
                    // throws and is stored as 0.
                    cmd.Parameters[2].Value = Convert.ToDouble(atai);
                }
                catch
                {
                    cmd.Parameters[2].Value = 0;
                }
            }
            else if (data_type == "date")
            {
                cmd.Parameters.Add(new NpgsqlParameter("atai", NpgsqlTypes.NpgsqlDbType.Date));
                //日付文字列が以上な場合はDBにnullをセット
                try
                {
                    // Accepts strings such as "2025/05/05" from CalculateDateWithUnit; an empty
                    // string throws, so the column becomes NULL.
                    cmd.Parameters[2].Value = Convert.ToDateTime(atai);
                }
                catch
                {
                    cmd.Parameters[2].Value = System.DBNull.Value;
                }
            }
            else
            {
                cmd.Parameters.Add(new NpgsqlParameter("atai", System.Data.DbType.String));
                cmd.Parameters[2].Value = atai;
            }
            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// ユーザーの基準日を取得（なければ今日）
        /// </summary>
        private DateTime GetUserKijyunbi()
        {
            // Reads the user's base date. With no row or a NULL value it falls back to
            // DateTime.Now; the time part is then lost because Okikae keeps only yyyyMMdd.
            NpgsqlCommand cmd = new NpgsqlCommand("select kijyunbi from kijyunbi where user_id = :user_id", FormMain.GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("user_id", System.Data.DbType.String));
            cmd.Parameters[0].Value = Program.User_id;
            object? result = cmd.ExecuteScalar();
            if (result is null || result == System.DBNull.Value) return DateTime.Now;
            // A DateOnly result is turned into midnight of that day; any other value goes through
            // Convert.ToDateTime.
            if (result is DateOnly d) return d.ToDateTime(TimeOnly.MinValue);
            return Convert.ToDateTime(result);
        }


        /// <summary>
        /// yyyyMMdd形式の日付トークンかどうか判定
        /// </summary>
        private bool IsDateFormat(string token)
        {
            // The regex demands exactly eight digits, and TryParseExact then rejects impossible
            // dates such as 20250230.
            if (!Regex.IsMatch(token, @"^\d{8}$"))
                return false;

            DateTime dt;
            return DateTime.TryParseExact(token, "yyyyMMdd", null,
                System.Globalization.DateTimeStyles.None, out dt);
        }

        /// <summary>
        /// 日付-日付の形式かどうか判定（例: "20020814 - 20250506"）
        /// </summary>
        private bool IsDateDifferenceFormat(string[] tokens)
        {
            // "20250506 - 20020814" passes; a "+" in the middle, a missing token or a non-date
            // operand fails.
            if (tokens.Length != 3)
                return false;
            if (tokens[1] != "-")
                return false;

            return IsDateFormat(tokens[0]) && IsDateFormat(tokens[2]);
        }

        /// <summary>
        /// 日付±年月日の形式かどうか判定（例: "19500101 + 75年"、"20250505 - 7月"）
        /// Splitで分割されるため、["20250505", "-", "7月"] の形式になる
        /// </summary>
        private bool IsDateWithUnitFormat(string[] tokens)
        {
            // "20250505 - 7月" passes. "20250505 - 7" fails because it lacks a unit, and "7年 +
            // 20250505" fails because the date must come first.
            if (tokens.Length != 3)
                return false;

            if (!IsDateFormat(tokens[0]))
                return false;

            bool isOperator = (tokens[1] == "+" || tokens[1] == "-");
            bool isValidValue = Regex.IsMatch(tokens[2], @"^\d+[年月日]$");

            return isOperator && isValidValue;
        }

        /// <summary>
        /// 日付差分を計算（正確な年月日の差）
        /// </summary>
        private string CalculateDateDifference(DateTime dt1, DateTime dt2)
        {
            // Computes dt1 minus dt2 with borrowing. For dt1 = 2025-05-06 and dt2 = 2002-08-14,
            // the raw values are 23 years, -3 months and -8 days. Borrowing April's 30 days gives
            // -4 months and 22 days, and borrowing a year gives 22 years and 8 months. The result
            // is "22年8月22日". If dt1 is earlier than dt2, the years come out negative.
            int years = dt1.Year - dt2.Year;
            int months = dt1.Month - dt2.Month;
            int days = dt1.Day - dt2.Day;

            // 日数がマイナスの場合は前月から借りる
            if (days < 0)
            {
                months--;
                // Days are borrowed from the month before dt1's month; January borrows from
                // December of the previous year.
                int prevMonth = dt1.Month == 1 ? 12 : dt1.Month - 1;
                int prevYear = dt1.Month == 1 ? dt1.Year - 1 : dt1.Year;
                days += DateTime.DaysInMonth(prevYear, prevMonth);
            }

            // 月数がマイナスの場合は前年から借りる
            if (months < 0)
            {
                years--;
                months += 12;
            }

            return $"{years}年{months}月{days}日";
        }

        /// <summary>
        /// トークンから数値と単位を分離（例: "+75年" → (75, "年")）
        /// </summary>
        private (int value, string unit) ExtractValueAndUnit(string token)
        {
            // "+75年" または "-7月" → "+"と"75"と"年" に分離
            string pattern = @"([+\-])(\d+)([年月日])";
            // The sign is required. CalcLoop always builds the token as operator plus value, so a
            // sign is present there.
            Match m = Regex.Match(token, pattern);

            if (!m.Success)
                throw new ArgumentException("不正な形式: " + token);

            // "-7月" yields (-7, "月").
            int sign = m.Groups[1].Value == "+" ? 1 : -1;
            int value = int.Parse(m.Groups[2].Value) * sign;
            string unit = m.Groups[3].Value;

            return (value, unit);
        }

        /// <summary>
        /// 日付に年月日を加減算
        /// </summary>
        private string CalculateDateWithUnit(DateTime date, int value, string unit)
        {
            // AddMonths and AddYears clamp to the month's last day, so 20250131 plus 1月 gives
            // 2025/02/28. The result is in yyyy/MM/dd form, which UpdateRow parses as a date. A
            // date out of range is logged, and the empty string returned is stored as NULL.
            try
            {
                DateTime result;

                switch (unit)
                {
                    case "年":
                        result = date.AddYears(value);
                        break;
                    case "月":
                        result = date.AddMonths(value);
                        break;
                    case "日":
                        result = date.AddDays(value);
                        break;
                    default:
                        throw new ArgumentException("不明な単位: " + unit);
                }

                return result.ToString("yyyy/MM/dd");
            }
            catch (Exception ex)
            {
                ClassLog.Write(FormMain.GlobalCon, Program.User_id, System.Net.Dns.GetHostName(),
                    $"日付計算エラー: {date:yyyy/MM/dd} {value}{unit} - {ex.Message}");
                return "";
            }
        }


        private void CalcLoop()
        {
            // Delete mode empties the whole kcalc table, including people outside the chosen
            // target, before any rows are added; add mode keeps old rows and appends new branches.
            if (radioButtonDel.Checked == true)
            {
                //既存の計算データをクリアする
                string szSQL;
                NpgsqlCommand cmd;
                szSQL = "delete from kcalc";
                cmd = new NpgsqlCommand(szSQL, FormMain.GlobalCon);
                cmd.ExecuteNonQuery();
            }

            for (var i = 0; i < KojinArray.Count; i++)
            {
                //計算用1行目の枝番
                int eda = CreateNewRow(KojinArray[i]?.ToString() ?? "");

                foreach (CShiki s in ShikiArray)
                {
                    string result = "";
                    string[] ss = Okikae(s.Shiki, KojinArray[i]?.ToString() ?? "").Split(' ');
                    // Drops the empty tokens left by doubled spaces or by empty substituted
                    // values.
                    ss = ss.Where(t => !string.IsNullOrWhiteSpace(t)).ToArray();

                    // Text results drop operator and parenthesis tokens and join the rest with no
                    // separator, so "ABC + DEF" becomes "ABCDEF".
                    if(s.Data_type == "text")
                    {
                        foreach (string tmp in ss)
                        {
                            if (tmp == "/" || tmp == "*" || tmp == "-" || tmp == "+" || tmp == "(" || tmp == ")") continue;
                            result += tmp;
                        }
                    }
                    else if(s.Data_type == "numeric")
                    {
                        // The token list goes to ReversePolishNotation.Infix2RP, and its output is
                        // evaluated by CalcRPN. The result is passed on as a string, which
                        // UpdateRow parses back to a double.
                        System.Collections.ArrayList tmp = new System.Collections.ArrayList();
                        for (int j = 0; j < ss.Length; j++) tmp.Add(ss[j]);
                        result = ReversePolishNotation.CalcRPN(
                                ReversePolishNotation.Infix2RP(tmp)
                            ).ToString();
                    }
                    else if(s.Data_type == "date")
                    {
                        try
                        {
                            // Every date path writes its own value and continues, skipping the
                            // shared UpdateRow below. The difference result is stored as text
                            // because "22年8月22日" is not a date.
                            if (IsDateDifferenceFormat(ss))
                            {
                                // 日付計算モード
                                DateTime dt1 = DateTime.ParseExact(ss[0], "yyyyMMdd", null);
                                DateTime dt2 = DateTime.ParseExact(ss[2], "yyyyMMdd", null);
                                result = CalculateDateDifference(dt1, dt2);
                                ClassLog.Write(FormMain.GlobalCon, Program.User_id, System.Net.Dns.GetHostName(),
                                    $"[日付差分] {dt1:yyyy/MM/dd} - {dt2:yyyy/MM/dd} = {result}");
                                UpdateRow(KojinArray[i]?.ToString() ?? "", eda, s.Field_no, "text", result);
                            }
                            else if (IsDateWithUnitFormat(ss))
                            {
                                // 日付±年月日モード
                                // ss[0]=日付, ss[1]=演算子(+/-), ss[2]=年月日付き数値
                                DateTime date = DateTime.ParseExact(ss[0], "yyyyMMdd", null);
                                // トークンから数値と単位を分離 "+75年" → "+" と "75" と "年"
                                string valueToken = ss[1] + ss[2];  // "+" + "75年" = "+75年"
                                var (value, unit) = ExtractValueAndUnit(valueToken); // (75, "年")
                                result = CalculateDateWithUnit(date, value, unit);
                                ClassLog.Write(FormMain.GlobalCon, Program.User_id, System.Net.Dns.GetHostName(),
                                    $"[日付加減算] {date:yyyy/MM/dd} {(value > 0 ? "+" : "")}{value}{unit} = {result}");
                                // Passed as date so that UpdateRow parses the yyyy/MM/dd string;
                                // an empty result becomes NULL.
                                UpdateRow(KojinArray[i]?.ToString() ?? "", eda, s.Field_no, "date", result);
                            }
                            else
                            {
                                // Any other token pattern, such as a bare date or three operands,
                                // is logged and stored as empty text.
                                ClassLog.Write(FormMain.GlobalCon, Program.User_id, System.Net.Dns.GetHostName(),
                                    $"[日付エラー] 不正な日付計算形式: {string.Join(" ", ss)} (tokens.Length={ss.Length})");
                                result = "";
                                UpdateRow(KojinArray[i]?.ToString() ?? "", eda, s.Field_no, "text", result);
                            }
                            continue;
                        }
                        catch (Exception ex)
                        {
                            // Parse failures are logged and stored as empty text, and the loop
                            // moves on to the next formula rather than ending the run.
                            ClassLog.Write(FormMain.GlobalCon, Program.User_id, System.Net.Dns.GetHostName(),
                                $"[日付例外] {ex.GetType().Name}: {ex.Message} | 式: {string.Join(" ", ss)}");
                            result = "";
                            UpdateRow(KojinArray[i]?.ToString() ?? "", eda, s.Field_no, "text", result);
                            continue;
                        }
                    }
                    else
                    {
                        // Types other than text, numeric and date keep every token, operators
                        // included, so "A + B" becomes "A+B".
                        foreach (string tmp in ss)
                        {
                            result += tmp;
                        }
                    }

                    // Text, numeric and catch-all results are written here, with the formula's own
                    // data type choosing how UpdateRow binds the value.
                    UpdateRow(KojinArray[i]?.ToString() ?? "", eda, s.Field_no, s.Data_type, result);
                }
            }
        }

        /// <summary>
        /// GetShiki and GetKojin must run before CalcLoop. The finally block restores the cursor
        /// even when a query throws.
        /// </summary>
        private void DoCalc()
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                GetShiki();
                GetKojin();
                CalcLoop();
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// A missing formula stops the run before kcalc is touched. If DoCalc throws, the
        /// completion message is not shown.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            if (noShiki() == true)
            {
                MessageBox.Show("有効な計算式がありません");
                return;
            }
            DoCalc();
            MessageBox.Show("計算終了");

        }
    }
}
