/*
 * Runs the startup sequence and holds session state for the rest of the program. Main connects to
 * PostgreSQL, stops if this host already has a curr_user row, and shows the login dialog. It then
 * applies schema upgrades in a fixed order, loads the user's level and two display names, and
 * evaluates the licence. Only after all of that does it run FormMain, closing the connection
 * afterwards. If a connection fails, the setup dialog is shown and connecting is retried until it
 * succeeds or the user cancels. Every query goes through the single shared FormMain.GlobalCon,
 * which has to be open before any method here that queries.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;
using System.Net;
using Fenroza.com.Zebra7.Config;
using Fenroza.com.Zebra7.Licensing;
using Fenroza.com.Zebra7.Security;
using Fenroza.com.Zebra7.Setup;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7
{
    static class Program
    {

        /// <summary>
        /// Get the current user level. For other modules.
        /// </summary>
        private static int FUser_level = 0;
        /// <summary>
        /// Stays 0 until GetUserLevel has run.
        /// </summary>
        public static int User_level
        {
            get { return FUser_level; }
        }

        /// <summary>
        /// Get the current user id. For other modules.
        /// </summary>
        private static string FUser_id = "";
        public static string User_id
        {
            get { return FUser_id; }
            // The setter delegates to GetUserLevel, so assigning a user ID runs a database query
            // and needs an open connection. It throws when user_main has no row for that ID,
            // because ExecuteScalar then returns null.
            set 
            {
                //ユーザ番号よりアクセスレベルを得る
                GetUserLevel(value);
            }
        }

        /// <summary>
        /// Assigned once in Main, before anything reads it.
        /// </summary>
        private static bool FIsStoreDistribution = false;
        public static bool IsStoreDistribution
        {
            get { return FIsStoreDistribution; }
        }

        /// <summary>
        /// EvaluateLicense overwrites this value. The public setter lets other code change it
        /// between evaluations.
        /// </summary>
        private static bool FIsReadOnlyMode = false;
        public static bool IsReadOnlyMode
        {
            get { return FIsReadOnlyMode; }
            set { FIsReadOnlyMode = value; }
        }

        /// <summary>
        /// The last licence evaluation. For other modules.
        /// </summary>
        public static TrialStatus LicenseStatus { get; private set; } = new TrialStatus();

        ///<summary>
        ///ライセンスの評価（ストア版はサブスク、それ以外は評価版）。結果で閲覧専用にする。
        ///</summary>
        public static TrialStatus EvaluateLicense(StoreLicenseCheckTrigger trigger)
        {
            // Store builds use StoreLicenseStatusService with the trigger; other builds use
            // TrialStatusService, and the trigger is ignored. LicenseStatus is assigned first, so
            // it and FIsReadOnlyMode always come from the same evaluation.
            LicenseStatus = FIsStoreDistribution
                ? new StoreLicenseStatusService().Evaluate(trigger)
                : new TrialStatusService().Evaluate(false);
            FIsReadOnlyMode = LicenseStatus.IsReadOnlyMode;
            return LicenseStatus;
        }

        ///<summary>
        ///Postgresへ接続
        ///</summary>
        public static bool DbConnect()
        {
            string connectionString;

            // A stored password that cannot be unprotected is handled like a failed connection:
            // the setup dialog is shown.
            if (!TryBuildConnectionString(out connectionString))
            {
                return ShowSetupAndRetry();
            }

            // Each attempt replaces GlobalCon with a new connection object.
            FormMain.GlobalCon = new NpgsqlConnection(connectionString);
            //PosistgreSQLへの接続
            try
            {
                FormMain.GlobalCon.Open();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // ShowSetupAndRetry calls DbConnect again. The loop ends only when a connection
                // opens or the setup dialog returns something other than OK, and each failed round
                // adds another nested call.
                return ShowSetupAndRetry();
            }
        }

        private static bool TryBuildConnectionString(out string connectionString)
        {
            connectionString = string.Empty;

            // Server, port, user, database, pooling and encoding come from AppConfigStore. Only
            // the password comes from the protected user setting.
            var connectionOptions = AppConfigStore.LoadDbConnectionOptions();

            string password;
            if (!SecretProtector.TryUnprotect(Fenroza.com.Zebra7.Properties.Settings.Default.ZebraDbPasswordProtected, out password))
            {
                return false;
            }

            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = connectionOptions.Server,
                Port = connectionOptions.Port,
                Username = connectionOptions.UserId,
                Database = connectionOptions.Database,
                Password = password,
                Pooling = connectionOptions.Pooling,
                ClientEncoding = connectionOptions.Encoding
            };

            connectionString = builder.ConnectionString;
            return true;
        }

        private static bool ShowSetupAndRetry()
        {
            using (var setupForm = new FormSetup())
            {
                // Whether this marker file exists in the current working directory decides
                // setupForm.WithPostgreSQL.
                if (File.Exists("withpostgresql.txt"))
                {
                    setupForm.WithPostgreSQL = true;
                }

                if (setupForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                // Reload re-reads the settings from storage, so the retry sees values saved while
                // the dialog was open instead of the old in-memory copy.
                Fenroza.com.Zebra7.Properties.Settings.Default.Reload();
                return DbConnect();
            }
        }

        private static void EnsureSettingsUpgraded()
        {
            // The flag is saved along with the settings, so Upgrade runs until one start completes
            // it, and later starts return here.
            if (Fenroza.com.Zebra7.Properties.Settings.Default.SettingsUpgraded)
            {
                return;
            }

            try
            {
                Fenroza.com.Zebra7.Properties.Settings.Default.Upgrade();
                Fenroza.com.Zebra7.Properties.Settings.Default.SettingsUpgraded = true;
                Fenroza.com.Zebra7.Properties.Settings.Default.Save();
                Fenroza.com.Zebra7.Properties.Settings.Default.Reload();
            }
            catch (Exception ex)
            {
                // A failure is only logged and startup continues. The flag stays false, so the
                // upgrade is tried again on the next start.
                Console.WriteLine("Settings upgrade failed: " + ex.Message);
            }
        }

        ///<summary>
        ///Postgresを切離す。
        ///</summary>
        public static void DisConnect()
        {
            FormMain.GlobalCon.Close();
        }

        ///<summary>
        ///二重起動防止（ログピンチェック）
        ///</summary>
        public static bool DupLogin()
        {

            NpgsqlCommand cmd1 = new NpgsqlCommand("select count(*) from curr_user where login_computer = :login_computer", FormMain.GlobalCon);
            cmd1.Parameters.Add(new NpgsqlParameter("login_computer", NpgsqlDbType.Text));

            cmd1.Parameters["login_computer"].Value = Dns.GetHostName();

            // Returns false even after a successful release through FormReleaseCurrUser. The user
            // must start the program again, which the release form itself tells them.
            if (Convert.ToInt32(cmd1.ExecuteScalar().ToString()) > 0)
            {
                //この端末で接続されているとき

                if (MessageBox.Show(
                    "既に、この端末からログインしています\r\n管理者権限で解除できます。解除しますか？",
                    "ログインエラー", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //管理権限でログイン中の端末を解除する
                    using (FormReleaseCurrUser frm = new FormReleaseCurrUser())
                    {
                        frm.ShowDialog();
                    }
                }
                return false;
            }
            return true;
        }

        ///<summary>
        ///ユーザレベル取得
        ///</summary>
        private static void GetUserLevel(string user_id)
        {
            // The ID is stored before the query, so User_id already holds the new value even if
            // the level lookup throws.
            FUser_id = user_id;
            //ユーザ番号よりアクセスレベルを得る
            NpgsqlCommand cmd1 = new NpgsqlCommand("select level from user_main where user_id = :user_id", FormMain.GlobalCon);
            cmd1.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
            cmd1.Parameters["user_id"].Value = FUser_id;
            // The level value is read via ToString and int.Parse. A missing row or a null level
            // throws here.
            FUser_level = int.Parse(cmd1.ExecuteScalar().ToString());
        }

        ///<summary>
        ///ログイン
        ///</summary>
        private static bool Login(ref string uid)
        {
            bool isLogin = false;

            using (FormLogin frm = new FormLogin())
            {
                // Closing the connection on cancel leaves nothing open when Main then returns.
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    //キャンセルのときはPG切り離し
                    FormMain.GlobalCon.Close();
                    isLogin = false;
                }
                else
                {
                    uid = frm.User_id;
                    isLogin = true;
                }
            }
            return isLogin;

        }

        /// <summary>
        /// For other modules.
        /// </summary>
        private static string FKojinCdName = "";
        public static string KojinCdName
        {
            get { return FKojinCdName; }
        }

        /// <summary>
        /// For other modules.
        /// </summary>
        private static string FHaizokuName = "";
        public static string HaizokuName
        {
            get { return FHaizokuName; }
        }

        public static void GetMeisyou()
        {
            // The same command object is reused for the second query by changing only its
            // CommandText. Each query must return a value, or ToString throws.
            NpgsqlCommand cmd = new NpgsqlCommand("select name_j from info_field where table_no = 1 and field_no = 1", FormMain.GlobalCon);
            FKojinCdName = cmd.ExecuteScalar().ToString();
            cmd.CommandText = "select name_j from info_table where table_no = 3";
            FHaizokuName = cmd.ExecuteScalar().ToString();
        }

        private static void VUp603()
        {
            // pg_attribute is filtered by column name only, across all tables. Exactly one column
            // named eyel must exist: more than one makes the subquery fail, and none makes
            // ExecuteScalar return null.
            string sql = "select typname from pg_type where oid = (select atttypid from pg_attribute where attname = 'eyel')";
            NpgsqlCommand cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            string typname = cmd.ExecuteScalar().ToString();

            // The alter runs only while the column is still int4, so this step can run on every
            // start without repeating the change.
            if (typname == "int4")
            {
                sql = "alter table kkenshin alter eyel type numeric";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

            }

            sql = "select typname from pg_type where oid = (select atttypid from pg_attribute where attname = 'eyer')";
            cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
            typname = cmd.ExecuteScalar().ToString();

            if (typname == "int4")
            {
                sql = "alter table kkenshin alter eyer type numeric";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

            }

            // This update runs on every call, and running it again leaves the same result.
            sql = "update info_field set data_type = 'numeric' where table_no = 9 and (field_no = 8 or field_no = 9)";
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        ///<summary>
        ///DBのバージョンアップ（バージョン順）
        ///</summary>
        public static void VersionUp(ClassVersionUp cVup)
        {
            // These steps all run on every start in this fixed order. Each one therefore has to
            // accept a database that is already upgraded.
            VUp603();
            cVup.vup604();
            cVup.vup606();
            cVup.vup6013();
            cVup.vup6017();
            cVup.vup6018();
            cVup.vup6019();
        }

        ///<summary>
        ///エントリーポイント
        ///</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Read before anything else, so EvaluateLicense later chooses the right licence
            // service.
            FIsStoreDistribution = AppDistribution.IsStoreDistribution;

            EnsureSettingsUpgraded();

            string uid = "";
            //PGへの接続
            if (!DbConnect())
            {
                // DbConnect returns false only after the setup dialog was dismissed without OK.
                return;
            }

            //ログインチェック（二重起動）
            if (!DupLogin())
            {
                // The duplicate check runs before login, so a blocked host never sees the login
                // dialog.
                return;
            }

            //初回はログインへ //ログイン
            if (!Login(ref uid))
            {
                // Login has already closed the connection on cancel.
                return;
            }

            //DBのバージョンアップ処理
            ClassVersionUp cVup = new ClassVersionUp();
            // Upgrades run only after a successful login, and before the user level, display names
            // and licence are read.
            VersionUp(cVup);
            //userlevel取得
            GetUserLevel(uid);
            //項目名の取得
            GetMeisyou();

            //ライセンスの評価
            EvaluateLicense(StoreLicenseCheckTrigger.Startup);

            //メイン画面
            Application.Run(new FormMain());

            //Postgre I/Fの切断
            FormMain.GlobalCon.Close();
        }
    }
}
