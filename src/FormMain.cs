/*
 * The main window is a tab control whose buttons open other screens as modal dialogs and, for most
 * of them, redraw the individual list when they return. FormMain_Load runs once in a fixed order:
 * it deletes old logs, hides the administrator tab for users below level 1, restores the base date
 * and the two checkboxes, fills the combo boxes, and draws the list and license text. Only after
 * all of that does it clear FLoading, so the change events raised while those values are set do no
 * work. ShowKojinList builds the list from two per-user queries: one for the columns to show and
 * one for the kojin_cd values to list.
 */
using System;
using System.Collections;
using System.Data;
using System.Net;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;
using Fenroza.com.Zebra7.Analyze;
using Fenroza.com.Zebra7.Daily.Kensaku;
using Fenroza.com.Zebra7.EditData.Keisan;
using Fenroza.com.Zebra7.EditData.KojinDataMente;
using Fenroza.com.Zebra7.EditData.KojinList;
using Fenroza.com.Zebra7.Kanrisya;
using Fenroza.com.Zebra7.Licensing;
using Fenroza.com.Zebra7.Print.FreeDesign;
using Fenroza.com.Zebra7.Properties;
using Fenroza.com.Zebra7.RequestLicense;
using Fenroza.com.Zebra7.UserControls;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7
{
    /// <summary>
    /// メイン画面。個人データ管理タブの一覧は、ユーザごとに選んだ項目（klist_items）を表示する。
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// 全画面で使う PostgreSQL への接続（Program が開く）。
        /// </summary>
        public static NpgsqlConnection GlobalCon;

        /// <summary>
        /// This stays true until FormMain_Load ends. The picker, checkbox and radio handlers return
        /// early while it is set, so restoring saved values neither writes them back nor redraws
        /// the list several times.
        /// </summary>
        private bool FLoading = true;

        public FormMain()
        {
            InitializeComponent();
        }

        #region 個人データ管理
        /// <summary>
        /// 全員 / 検索された人の選択（FormKojinDataMente の Target と同じ値）。
        /// </summary>
        private string Target
        {
            // Both radio buttons sit in one panel, so whenever the search radio is off, the all
            // radio is on.
            get { return radioButtonKensaku.Checked ? "selected" : "all"; }
        }

        ///<summary>
        ///全員 / 検索された人の個人コード（kojin_cd 順）
        ///</summary>
        private ArrayList GetKojinList()
        {
            // The text from either builder gets ' order by kojin_cd' appended, and its first
            // column is read as the code, so both builders must return a query that accepts a
            // trailing order clause and starts with kojin_cd.
            string sql = radioButtonKensaku.Checked ? ClassKojinData.MakeSqlSelect("") : ClassKojinData.MakeSqlAll("");
            ArrayList kojinList = new ArrayList();
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql + " order by kojin_cd", GlobalCon))
            using (NpgsqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // Null codes are skipped, so the list can be shorter than the number of rows
                    // returned.
                    if (!dr.IsDBNull(0))
                    {
                        kojinList.Add(dr.GetString(0));
                    }
                }
            }
            return kojinList;
        }

        ///<summary>
        ///このユーザの基準日。行がなければ今日の日付で作る。
        ///</summary>
        private DateTime GetKijyunbi()
        {
            NpgsqlCommand cmd = new NpgsqlCommand("select kijyunbi from kijyunbi where user_id = :user_id", GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text)).Value = Program.User_id;
            object obj = cmd.ExecuteScalar();
            // ExecuteScalar gives null when there is no row; only a value that is neither null nor
            // DBNull is converted and returned.
            if (obj != null && obj != DBNull.Value)
            {
                return Convert.ToDateTime(obj);
            }
            // The command is reused, so the user_id parameter bound above is sent with the insert;
            // the stored date comes from the server's current_date.
            cmd.CommandText = "insert into kijyunbi (user_id, kijyunbi) values (:user_id, current_date)";
            cmd.ExecuteNonQuery();
            return DateTime.Today;
        }

        ///<summary>
        ///基準日を保存して、年齢と勤続年数を計算し直す。
        ///</summary>
        private void SetKijyunbi(DateTime dt)
        {
            // This method only updates. A row exists because GetKijyunbi runs in FormMain_Load
            // before FLoading is cleared, and only then can the picker handler reach here.
            NpgsqlCommand cmd = new NpgsqlCommand("update kijyunbi set kijyunbi = :kijyunbi where user_id = :user_id", GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text)).Value = Program.User_id;
            cmd.Parameters.Add(new NpgsqlParameter("kijyunbi", NpgsqlDbType.Date)).Value = dt.Date;
            cmd.ExecuteNonQuery();
            // Only the date part is passed on, so a time of day in the picker value does not
            // affect the recalculation.
            ClassUtils.CalcAges(dt.Date);
        }

        ///<summary>
        ///一覧の項目（table_no, field_no）。行がないユーザは個人マスタの最初の３項目。
        ///</summary>
        private ArrayList GetKlistItems()
        {
            ArrayList items = new ArrayList();
            NpgsqlCommand cmd = new NpgsqlCommand("select klist_items.table_no, klist_items.field_no, info_field.name_j from klist_items join info_field on (klist_items.table_no = info_field.table_no and klist_items.field_no = info_field.field_no) where user_id = :user_id order by pos", GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text)).Value = Program.User_id;
            using (NpgsqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // Each entry is {table_no, field_no, name_j}. ShowKojinList uses index 2 as
                    // the column header and indexes 0 and 1 to fetch the values.
                    items.Add(new object[] { dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2) });
                }
            }
            if (items.Count == 0)
            {
                // The fallback covers a user with no klist_items rows, and also rows whose join
                // finds no info_field match: it uses table 1, fields 1 to 3.
                for (int i = 1; i <= 3; i++)
                {
                    items.Add(new object[] { 1, i, ClassKojinData.GetFieldNameJ2(1, i) });
                }
            }
            return items;
        }

        ///<summary>
        ///個人一覧の表示
        ///</summary>
        private void ShowKojinList()
        {
            ArrayList items = GetKlistItems();
            // BeginUpdate stops repainting while the view is cleared and refilled; nothing new
            // appears until EndUpdate below.
            listViewKojin.BeginUpdate();
            // Clear removes the columns as well as the items, so the headers are rebuilt from the
            // current item list on every redraw.
            listViewKojin.Clear();
            foreach (object[] item in items)
            {
                listViewKojin.Columns.Add(item[2].ToString(), 120);
            }

            ArrayList kojinList = GetKojinList();
            foreach (string kojin_cd in kojinList)
            {
                ListViewItem lvi = null;
                foreach (object[] item in items)
                {
                    // All values of one field for this person are joined with ', ', so two values
                    // 'A' and 'B' show as 'A, B', and no values give an empty cell.
                    string val = string.Join(", ", (string[])ClassKojinData.GetFieldData((int)item[0], (int)item[1], kojin_cd, "all").ToArray(typeof(string)));
                    // The first field becomes the item text, which is the first column; the later
                    // fields are added as subitems in header order.
                    if (lvi == null)
                    {
                        lvi = new ListViewItem(val);
                    }
                    else
                    {
                        lvi.SubItems.Add(val);
                    }
                }
                // The Tag keeps the code, so a double-click can open this person even when no
                // visible column shows kojin_cd.
                lvi.Tag = kojin_cd;
                listViewKojin.Items.Add(lvi);
            }
            listViewKojin.EndUpdate();
            // This count comes from kojinList, which excludes null codes.
            labelKojinCount.Text = kojinList.Count.ToString() + " 人";
        }

        private void OpenKojinDataMente(string kojin_cd)
        {
            // The button passes an empty code and a double-click passes the row's code. In both
            // cases the list is redrawn after the dialog closes, whatever its result.
            ShowModal(new FormKojinDataMente { Kojin_cd = kojin_cd, Target = Target });
            ShowKojinList();
        }

        private void buttonKojinDataMente_Click(object sender, EventArgs e)
        {
            OpenKojinDataMente("");
        }

        private void listViewKojin_DoubleClick(object sender, EventArgs e)
        {
            if (listViewKojin.SelectedItems.Count > 0)
            {
                // MultiSelect is off, so index 0 is the only possible selection.
                OpenKojinDataMente(listViewKojin.SelectedItems[0].Tag.ToString());
            }
        }

        private void buttonKlistItems_Click(object sender, EventArgs e)
        {
            using (FormSetKlistItems frm = new FormSetKlistItems())
            {
                // The list is redrawn only when the item dialog returns OK.
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    ShowKojinList();
                }
            }
        }

        private void dateTimePickerKijyunbi_ValueChanged(object sender, EventArgs e)
        {
            if (FLoading)
            {
                return;
            }
            // The base date is saved and ages are recalculated before the redraw, so the list
            // reads the recalculated data.
            SetKijyunbi(dateTimePickerKijyunbi.Value);
            ShowKojinList();
        }

        private void checkBoxInclude_CheckedChanged(object sender, EventArgs e)
        {
            if (FLoading)
            {
                return;
            }
            // Both checkboxes share this handler, so both settings are saved whenever either one
            // changes.
            Settings.Default.IncludeRetired = checkBoxIncludeRetired.Checked;
            Settings.Default.IncludeNotEnter = checkBoxIncludeNotEnter.Checked;
            Settings.Default.Save();
            ShowKojinList();
        }

        private void radioButtonTarget_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on the radio being unchecked and on the one being checked;
            // acting only on the checked one gives a single redraw per switch.
            if (!FLoading && (sender as RadioButton).Checked)
            {
                ShowKojinList();
            }
        }

        private void buttonKeisanDetail_Click(object sender, EventArgs e)
        {
            if (comboBoxKeisanField.SelectedIndex < 0)
            {
                MessageBox.Show("計算項目を選択してください");
                return;
            }
            // The No property is read only after SelectedIndex is known to be non-negative.
            ShowModal(new FormKeisanDetail { Field_no = comboBoxKeisanField.No });
            // The combo is refilled with the same argument as in FormMain_Load after the dialog
            // closes.
            comboBoxKeisanField.Fill(22);
        }

        private void buttonDoIt_Click(object sender, EventArgs e)
        {
            ShowModal(new FormDoIt());
            ShowKojinList();
        }
        #endregion

        #region 検索・分析・印刷
        private void buttonSql_Click(object sender, EventArgs e)
        {
            // The dialog opens with this query as its starting text, and the list is redrawn after
            // it closes.
            ShowModal(new FormSql { Sql = "select kojin_cd, sei, mei from kmaster order by kojin_cd" });
            ShowKojinList();
        }

        private void buttonPyramid_Click(object sender, EventArgs e)
        {
            ShowModal(new FormPyramid());
        }

        private void buttonFreeDesign_Click(object sender, EventArgs e)
        {
            // The same kojin_cd list, in the same order, that the individual tab shows for the
            // current radio choice is passed on.
            ShowModal(new FormFreeDesign { KojinList = GetKojinList() });
        }
        #endregion

        #region 管理者
        private void buttonInfoTableField_Click(object sender, EventArgs e)
        {
            ShowModal(new FormInfoTableField());
            // Program.GetMeisyou runs before the list is redrawn, so the redraw comes after the
            // reload.
            Program.GetMeisyou();
            ShowKojinList();
        }

        ///<summary>
        ///名称（meisyou_master）を使う項目
        ///</summary>
        private void zComboBoxTableKiteichi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The field list is cleared first so fields of the previously chosen table never
            // remain.
            comboBoxKiteichiField.Items.Clear();
            NpgsqlCommand cmd = new NpgsqlCommand("select field_no, name_j from info_field where table_no = :table_no and sansyou_table = 'meisyou_master' order by field_no", GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer)).Value = zComboBoxTableKiteichi.No;
            using (NpgsqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    comboBoxKiteichiField.Items.Add(new NoName { No = dr.GetInt32(0), Name = dr.GetString(1) });
                }
            }
            comboBoxKiteichiField.DisplayMember = "Name";
            // The item combo is unbound here and bound again only when a field gets selected, so a
            // table with no such fields shows no items.
            zComboBoxKiteichiItem.DataSource = null;
            if (comboBoxKiteichiField.Items.Count > 0)
            {
                // Selecting index 0 raises comboBoxKiteichiField_SelectedIndexChanged, which fills
                // the item combo for that field.
                comboBoxKiteichiField.SelectedIndex = 0;
            }
        }

        private void comboBoxKiteichiField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 表を選び直すと、項目の一覧を空にするときにも呼ばれる
            if (comboBoxKiteichiField.SelectedItem is NoName field)
            {
                zComboBoxKiteichiItem.Init(zComboBoxTableKiteichi.No, field.No);
            }
        }

        private void buttonKiteichi_Click(object sender, EventArgs e)
        {
            // The add, change and delete buttons share this handler and differ only in their Tag
            // string.
            string mode = (string)(sender as Button).Tag;
            // Adding needs only a field; change and delete also need an item, and a
            // Selected_item_no below zero means none is selected.
            if (comboBoxKiteichiField.SelectedIndex < 0 || (mode != "add" && zComboBoxKiteichiItem.Selected_item_no < 0))
            {
                MessageBox.Show("項目と名称を選択してください");
                return;
            }
            using (FormKiteichiDetail frm = new FormKiteichiDetail())
            {
                frm.Mode = mode;
                frm.Table_no = zComboBoxTableKiteichi.No;
                frm.Field_no = ((NoName)comboBoxKiteichiField.SelectedItem).No;
                frm.Item_no = zComboBoxKiteichiItem.Selected_item_no;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // Calling the field handler directly runs Init again for the same table and
                    // field, so the item list shows the result of the dialog.
                    comboBoxKiteichiField_SelectedIndexChanged(sender, e);
                }
            }
        }

        private void buttonTableLevel_Click(object sender, EventArgs e)
        {
            if (zComboBoxTableLevel.SelectedIndex < 0)
            {
                MessageBox.Show("表を選択してください");
                return;
            }
            ShowModal(new FormTableLevelDetail { Table_no = zComboBoxTableLevel.No });
        }

        private void buttonCurrUser_Click(object sender, EventArgs e)
        {
            ShowModal(new FormCurrUser());
        }
        #endregion

        #region ライセンス
        /// <summary>
        /// TrialState の順の表示名
        /// </summary>
        private static readonly string[] StateNames = { "評価版", "評価版（期限切れ）", "サブスク版", "サブスク版（権利なし）", "不明", "要確認" };

        private void ShowLicense()
        {
            TrialStatus status = Program.LicenseStatus;
            // The enum's integer value is the array index, so every TrialState needs a name at its
            // position; a state beyond the six names would throw IndexOutOfRangeException.
            string text = "状態：" + StateNames[(int)status.State];
            if (status.State == TrialState.TrialActive || status.State == TrialState.TrialExpired)
            {
                text += "\r\n評価版の残り日数：" + status.RemainingDays.ToString() + " 日";
                // The UTC end date is shown in local time as yyyy/MM/dd; with no end date the line
                // ends after the label.
                text += "\r\n評価版の終了日：" + (status.TrialEndDateUtc.HasValue ? status.TrialEndDateUtc.Value.ToLocalTime().ToString("yyyy/MM/dd") : "");
            }
            if (status.InvalidReason != "")
            {
                text += "\r\n" + status.InvalidReason;
            }
            if (Program.IsReadOnlyMode)
            {
                text += "\r\n閲覧専用で動作しています。";
            }
            labelLicense.Text = text;
        }

        private void buttonRecheck_Click(object sender, EventArgs e)
        {
            // The license is evaluated again with the Manual trigger, and the refreshed
            // Program.LicenseStatus is then displayed.
            Program.EvaluateLicense(StoreLicenseCheckTrigger.Manual);
            ShowLicense();
        }

        private void buttonCancelGuide_Click(object sender, EventArgs e)
        {
            ShowModal(new FormStoreSubscriptionCancelGuide());
        }

        private void buttonAppraisal_Click(object sender, EventArgs e)
        {
            ShowModal(new FormAppraisal());
        }
        #endregion

        private void ShowGuide(object sender, EventArgs e)
        {
            ShowModal(new FormGuide());
        }

        private void ShowModal(Form frm)
        {
            // Each dialog is disposed after ShowDialog returns, whatever its result, so callers
            // must pass a new instance every time.
            using (frm)
            {
                frm.ShowDialog(this);
            }
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            //ログの自動削除
            ClassLog.DeleteAuto(GlobalCon);

            //管理者タブはレベル１（管理者）だけ
            if (Program.User_level != 1)
            {
                // The page is removed by its Name set in InitializeComponent, and nothing in this
                // form adds it back.
                tabControl1.TabPages.Remove(tabControl1.TabPages["TPKanrisya"]);
            }

            // These assignments raise change events while FLoading is true, so the handlers return
            // at once and nothing is saved or redrawn.
            dateTimePickerKijyunbi.Value = GetKijyunbi();
            checkBoxIncludeRetired.Checked = Settings.Default.IncludeRetired;
            checkBoxIncludeNotEnter.Checked = Settings.Default.IncludeNotEnter;
            comboBoxKeisanField.Fill(22);
            zComboBoxTableKiteichi.Fill();
            zComboBoxTableLevel.Fill();
            // The list is drawn explicitly here because the guarded events above did not draw it.
            ShowKojinList();
            ShowLicense();
            // This is cleared last; from here on, user changes to the picker, checkboxes and
            // radios save and redraw.
            FLoading = false;
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            // The value is compared with the string "yes"; any other value skips the guide.
            if (Settings.Default.GuideShowNext == "yes")
            {
                ShowGuide(sender, e);
            }
        }

        ///<summary>
        ///この端末のログイン情報を削除
        ///</summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Rows are deleted by host name, matching FormLogin's insert, so every curr_user row
            // for this machine is removed, whichever user ID it holds.
            NpgsqlCommand cmd = new NpgsqlCommand("delete from curr_user where login_computer = :login_computer", GlobalCon);
            cmd.Parameters.Add(new NpgsqlParameter("login_computer", NpgsqlDbType.Text)).Value = Dns.GetHostName();
            cmd.ExecuteNonQuery();
        }

        #region 画面の部品
        /// <summary>
        /// Every button starts 200 wide; callers narrow some of them through the returned
        /// reference.
        /// </summary>
        private Button AddButton(Control parent, string name, string text, int x, int y, EventHandler handler)
        {
            Button button = new Button { Name = name, Text = text, Location = new System.Drawing.Point(x, y), Size = new System.Drawing.Size(200, 31) };
            button.Click += handler;
            parent.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// All controls are built in code. Each page adds its Fill list view before the Top and
        /// Bottom panels, and the form adds the tab control before the menu, because docking is
        /// laid out from the last-added control first. Handlers are attached here, before
        /// FormMain_Load sets any values, which is why those handlers need FLoading.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            menuStrip1 = new MenuStrip();
            ToolStripMenuItem menuHelp = new ToolStripMenuItem("ヘルプ(&H)");
            menuHelp.DropDownItems.Add(new ToolStripMenuItem("ガイドの表示(&G)", null, ShowGuide) { Name = "menuGuide" });
            menuStrip1.Items.Add(menuHelp);

            tabControl1 = new TabControl { Name = "tabControl1", Dock = DockStyle.Fill };
            TabPage tpKojin = new TabPage("個人データ管理") { Name = "TPKojin" };
            TabPage tpKensaku = new TabPage("検索") { Name = "TPKensaku" };
            TabPage tpBunseki = new TabPage("分析") { Name = "TPBunseki" };
            TabPage tpInsatsu = new TabPage("印刷") { Name = "TPInsatsu" };
            TabPage tpKanrisya = new TabPage("管理者") { Name = "TPKanrisya" };
            TabPage tpLicense = new TabPage("ライセンス") { Name = "TPLicense" };
            tabControl1.TabPages.AddRange(new TabPage[] { tpKojin, tpKensaku, tpBunseki, tpInsatsu, tpKanrisya, tpLicense });

            // 個人データ管理
            Panel panelKojinTop = new Panel { Dock = DockStyle.Top, Height = 40 };
            radioButtonAll = new RadioButton { Name = "radioButtonAll", Text = "全員", Checked = true, Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(65, 24) };
            radioButtonKensaku = new RadioButton { Name = "radioButtonKensaku", Text = "検索された人", Location = new System.Drawing.Point(80, 10), Size = new System.Drawing.Size(140, 24) };
            radioButtonAll.CheckedChanged += radioButtonTarget_CheckedChanged;
            radioButtonKensaku.CheckedChanged += radioButtonTarget_CheckedChanged;
            Label labelKijyunbi = new Label { Text = "基準日", AutoSize = true, Location = new System.Drawing.Point(230, 12) };
            dateTimePickerKijyunbi = new DateTimePicker { Name = "dateTimePickerKijyunbi", Location = new System.Drawing.Point(290, 8), Size = new System.Drawing.Size(150, 23), Format = DateTimePickerFormat.Short };
            dateTimePickerKijyunbi.ValueChanged += dateTimePickerKijyunbi_ValueChanged;
            checkBoxIncludeRetired = new CheckBox { Name = "checkBoxIncludeRetired", Text = "退職者を含む", AutoSize = true, Location = new System.Drawing.Point(455, 10) };
            checkBoxIncludeNotEnter = new CheckBox { Name = "checkBoxIncludeNotEnter", Text = "未入社を含む", AutoSize = true, Location = new System.Drawing.Point(580, 10) };
            checkBoxIncludeRetired.CheckedChanged += checkBoxInclude_CheckedChanged;
            checkBoxIncludeNotEnter.CheckedChanged += checkBoxInclude_CheckedChanged;
            labelKojinCount = new Label { Name = "labelKojinCount", AutoSize = true, Location = new System.Drawing.Point(710, 12) };
            panelKojinTop.Controls.AddRange(new Control[] { radioButtonAll, radioButtonKensaku, labelKijyunbi, dateTimePickerKijyunbi, checkBoxIncludeRetired, checkBoxIncludeNotEnter, labelKojinCount });
            listViewKojin = new ListView { Name = "listViewKojin", View = View.Details, FullRowSelect = true, MultiSelect = false, Dock = DockStyle.Fill };
            listViewKojin.DoubleClick += listViewKojin_DoubleClick;
            Panel panelKojin = new Panel { Dock = DockStyle.Bottom, Height = 45 };
            tpKojin.Controls.AddRange(new Control[] { listViewKojin, panelKojinTop, panelKojin });
            AddButton(panelKojin, "buttonKojinDataMente", "個人データメンテナンス", 10, 7, buttonKojinDataMente_Click);
            AddButton(panelKojin, "buttonKlistItems", "表示項目の編集", 220, 7, buttonKlistItems_Click).Width = 150;
            comboBoxKeisanField = new zComboBoxField { Name = "comboBoxKeisanField", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(380, 11), Size = new System.Drawing.Size(150, 23) };
            panelKojin.Controls.Add(comboBoxKeisanField);
            AddButton(panelKojin, "buttonKeisanDetail", "計算式の編集", 535, 7, buttonKeisanDetail_Click).Width = 120;
            AddButton(panelKojin, "buttonDoIt", "計算式の実行", 660, 7, buttonDoIt_Click).Width = 120;
            // 検索・分析・印刷
            AddButton(tpKensaku, "buttonSql", "SQL検索", 20, 20, buttonSql_Click);
            AddButton(tpBunseki, "buttonPyramid", "分布グラフ", 20, 20, buttonPyramid_Click);
            AddButton(tpInsatsu, "buttonFreeDesign", "自由設計印刷", 20, 20, buttonFreeDesign_Click);

            // 管理者
            AddButton(tpKanrisya, "buttonInfoTableField", "表・項目情報", 20, 20, buttonInfoTableField_Click);
            AddButton(tpKanrisya, "buttonCurrUser", "ログイン中のユーザ", 20, 60, buttonCurrUser_Click);
            GroupBox groupKiteichi = new GroupBox { Text = "名称の設定", Location = new System.Drawing.Point(20, 110), Size = new System.Drawing.Size(500, 130) };
            zComboBoxTableKiteichi = new zComboBoxTable { Name = "zComboBoxTableKiteichi", Location = new System.Drawing.Point(10, 25), Size = new System.Drawing.Size(150, 23) };
            zComboBoxTableKiteichi.SelectedIndexChanged += zComboBoxTableKiteichi_SelectedIndexChanged;
            comboBoxKiteichiField = new ComboBox { Name = "comboBoxKiteichiField", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(170, 25), Size = new System.Drawing.Size(150, 23) };
            comboBoxKiteichiField.SelectedIndexChanged += comboBoxKiteichiField_SelectedIndexChanged;
            zComboBoxKiteichiItem = new zComboBox { Name = "zComboBoxKiteichiItem", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(330, 25), Size = new System.Drawing.Size(150, 23) };
            groupKiteichi.Controls.AddRange(new Control[] { zComboBoxTableKiteichi, comboBoxKiteichiField, zComboBoxKiteichiItem });
            AddButton(groupKiteichi, "buttonKiteichiAdd", "追加", 10, 80, buttonKiteichi_Click).Tag = "add";
            AddButton(groupKiteichi, "buttonKiteichiChange", "修正", 170, 80, buttonKiteichi_Click).Tag = "change";
            AddButton(groupKiteichi, "buttonKiteichiDelete", "削除", 330, 80, buttonKiteichi_Click).Tag = "delete";
            foreach (Control c in groupKiteichi.Controls) if (c is Button) c.Width = 150;
            GroupBox groupLevel = new GroupBox { Text = "アクセスレベル", Location = new System.Drawing.Point(20, 250), Size = new System.Drawing.Size(500, 70) };
            zComboBoxTableLevel = new zComboBoxTable { Name = "zComboBoxTableLevel", Location = new System.Drawing.Point(10, 28), Size = new System.Drawing.Size(150, 23) };
            groupLevel.Controls.Add(zComboBoxTableLevel);
            AddButton(groupLevel, "buttonTableLevel", "アクセスレベル", 170, 24, buttonTableLevel_Click);
            tpKanrisya.Controls.AddRange(new Control[] { groupKiteichi, groupLevel });

            // ライセンス
            labelLicense = new Label { Name = "labelLicense", AutoSize = true, Location = new System.Drawing.Point(20, 20) };
            tpLicense.Controls.Add(labelLicense);
            AddButton(tpLicense, "buttonRecheck", "再確認", 20, 140, buttonRecheck_Click);
            AddButton(tpLicense, "buttonCancelGuide", "サブスク版の終了手順", 20, 180, buttonCancelGuide_Click);
            AddButton(tpLicense, "buttonAppraisal", "評価版について", 20, 220, buttonAppraisal_Click);

            this.Controls.Add(tabControl1);
            this.Controls.Add(menuStrip1);
            this.MainMenuStrip = menuStrip1;
            this.ClientSize = new System.Drawing.Size(800, 540);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zebra7";
            this.Load += FormMain_Load;
            this.Shown += FormMain_Shown;
            this.FormClosed += FormMain_FormClosed;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MenuStrip menuStrip1;
        private TabControl tabControl1;
        private RadioButton radioButtonAll;
        private RadioButton radioButtonKensaku;
        private DateTimePicker dateTimePickerKijyunbi;
        private CheckBox checkBoxIncludeRetired;
        private CheckBox checkBoxIncludeNotEnter;
        private Label labelKojinCount;
        private ListView listViewKojin;
        private zComboBoxField comboBoxKeisanField;
        private zComboBoxTable zComboBoxTableKiteichi;
        private ComboBox comboBoxKiteichiField;
        private zComboBox zComboBoxKiteichiItem;
        private zComboBoxTable zComboBoxTableLevel;
        private Label labelLicense;
        #endregion
    }
}
