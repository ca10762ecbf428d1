/*
 * Provides the per-person data maintenance window: a list of people is read from the database, one
 * person is shown at a time, and the selected tab shows either that person's master record or the
 * rows of another table. GetKojinList fills FKojinList with one Hashtable per person, and FCurrPos
 * picks the entry that GetData displays. GetData builds its query with MakeSQL from info_field
 * metadata and the selected tab's Tag. Master fields are edited in place through the CurrMode
 * modes and saved by UpdateData and then UpdateImage; other tables are edited in FormDetail
 * dialogs. Load must name and tag the tabs (SetHyoumei) before SetTabPages filters them, and must
 * create FKojinList before the first GetData fills the window.
 */
using System;
using System.Collections;
using System.Data;
using NpgsqlTypes;
using Npgsql;
using System.IO;
using System.Windows.Forms;
using Fenroza.com.Zebra7.Utils;
using Fenroza.com.Zebra7.UserControls;


namespace Fenroza.com.Zebra7.EditData.KojinDataMente
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public partial class FormKojinDataMente : System.Windows.Forms.Form
    {
        /// <summary>
        /// InitializeComponent has to run first, because MyInitializeComponent clears the tab pages
        /// the designer created and reuses the designer's components container.
        /// </summary>
        public FormKojinDataMente()
        {
            InitializeComponent();
            MyInitializeComponent();
        }

        /// <summary>
        /// Holds every tab page in designer order, so the pages stay reachable after
        /// tabControl1.Controls.Clear removes them; SetHyoumei and SetTabPages walk this list.
        /// </summary>
        private ArrayList tabs;
        /// <summary>
        /// One Hashtable per person, mapping each column name to its value as a string. The list
        /// stays null until Load creates it, and GetData treats null as nothing to show.
        /// </summary>
        private ArrayList FKojinList;

        /// <summary>
        /// Person code to jump to once Load finishes; the empty string means no jump.
        /// </summary>
        private string FKojin_cd = "";
        /// <summary>
        /// One of "browse", "add" or "change", set only through CurrMode. UpdateData reads it to
        /// pick insert or update, and the save log records it.
        /// </summary>
        private string FCurrMode = "browse";
        /// <summary>
        /// Zero-based index into FKojinList of the displayed person. Each change to it is clamped
        /// into the list's range, and it falls back to 0 when the list is empty.
        /// </summary>
        private int FCurrPos;

        /// <summary>
        /// Shared list for every tab other than the master tab. GetData re-parents it onto
        /// whichever tab is selected and rebuilds its columns each time.
        /// </summary>
        private System.Windows.Forms.ListView myListView;
        /// <summary>
        /// Holds the up, down and save-order buttons. Like myListView, it moves to the selected tab
        /// in GetData.
        /// </summary>
        private System.Windows.Forms.Panel panelSideRight;
        private System.Windows.Forms.Button buttonItemDown;
        private System.Windows.Forms.Button buttonItemUp;
        private System.Windows.Forms.Button buttonItemOrderSave;
        /// <summary>
        /// Created on the components container, so the form's Dispose also disposes it.
        /// </summary>
        private System.Windows.Forms.ToolTip buttonHelpToolTip;

        #region プロパティ
        /// <summary>
        /// Write-only. Only FormKojinDataMente_Load reads the stored code, so it has to be set
        /// before the form is shown.
        /// </summary>
        public string Kojin_cd
        {
            set { FKojin_cd = value; }
        }

        /// <summary>
        /// The value "selected" picks the search-result list; any other value picks everyone.
        /// </summary>
        public string Target
        {
            set
            {
                // The CheckedChanged handlers are attached only in Load, so setting this before
                // the form is shown changes the radio buttons without reloading the list.
                if (value == "selected")
                {
                    RBAll.Checked = false;
                    RBKensaku.Checked = true;
                }
                else
                {
                    RBAll.Checked = true;
                    RBKensaku.Checked = false;
                }
            }

        }
        #endregion

        #region ボタン操作
        private void buttonClose_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 初期化
        /// <summary>
        /// Builds the shared list view, its side panel and buttons, and the tooltip. None of them
        /// is placed on a tab here; GetData attaches them when needed. Clearing tabControl1 removes
        /// all designer pages, and tabs keeps them in designer order so that SetTabPages can add
        /// back only the usable ones. Details view with full-row select lets a row's first cell
        /// (eda) identify the record. Clicking a column header installs a sorter for that column.
        /// </summary>
        private void MyInitializeComponent()
        {
            // myListView 初期化
            this.myListView = new System.Windows.Forms.ListView();
            this.panelSideRight = new System.Windows.Forms.Panel();
            this.buttonItemUp = new System.Windows.Forms.Button();
            this.buttonItemDown = new System.Windows.Forms.Button();
            this.buttonItemOrderSave = new System.Windows.Forms.Button();

            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            buttonHelpToolTip = new System.Windows.Forms.ToolTip(components);


            // tabControl1にあるタブ順の初期化
            tabControl1.Controls.Clear();
            tabs = new System.Collections.ArrayList();

            tabs.Add(TPKMaster);
            tabs.Add(TPKAddr);
            tabs.Add(TPKHaizoku);
            tabs.Add(TPKyakusyoku);
            tabs.Add(TPKshikaku);
            tabs.Add(TPKkazoku);
            tabs.Add(TPKmenkyo);
            tabs.Add(TPKgakureki);
            tabs.Add(TPKkenshin);
            tabs.Add(TPKbangou);
            tabs.Add(TPKshinkoku);
            tabs.Add(TPKkouka);
            tabs.Add(TPKmoney);
            tabs.Add(TPKFree1);
            tabs.Add(TPKFree2);
            tabs.Add(TPKFree3);
            tabs.Add(TPKFree4);
            tabs.Add(TPKFree5);
            tabs.Add(TPKFree6);
            tabs.Add(TPKFree7);
            tabs.Add(TPKFree8);
            tabs.Add(TPKCalc);

            // myListView 初期化
            this.myListView.Dock = DockStyle.Fill;  
            this.myListView.Location = new System.Drawing.Point(0, 0);
            this.myListView.Name = "myListView";
            this.myListView.Size = new System.Drawing.Size(728, 387);
            this.myListView.TabIndex = 0;

            //詳細モードに設定すること
            this.myListView.View = System.Windows.Forms.View.Details;
            //行選択式
            this.myListView.FullRowSelect = true;
 
            //クリックされたときに列でソートする
            this.myListView.ColumnClick +=
                new ColumnClickEventHandler(this.myListView_ColumnClick);


            // panelSideRight 初期化
            this.panelSideRight.Controls.Add(this.buttonItemDown);
            this.panelSideRight.Controls.Add(this.buttonItemUp);
            this.panelSideRight.Controls.Add(this.buttonItemOrderSave);
            this.panelSideRight.Dock = DockStyle.Right;
            this.panelSideRight.Location = new System.Drawing.Point(913, 3);
            this.panelSideRight.Name = "panelSideRight";
            this.panelSideRight.Size = new System.Drawing.Size(35, 571);
            this.panelSideRight.TabIndex = 0;

            // buttonItemUp 初期化
            this.buttonItemUp.Anchor = ( (AnchorStyles) ( AnchorStyles.Top | AnchorStyles.Right ) );
            this.buttonItemUp.Location = new System.Drawing.Point(4, 3);
            this.buttonItemUp.Name = "buttonItemUp";
            this.buttonItemUp.Size = new System.Drawing.Size(28, 80);
            this.buttonItemUp.TabIndex = 0;
            this.buttonItemUp.Text = "▲";
            this.buttonItemUp.UseVisualStyleBackColor = true;
            this.buttonItemUp.Click += new System.EventHandler(this.buttonItemUp_Click);

            // buttonItemDown 初期化
            this.buttonItemDown.Anchor = ( (AnchorStyles) ( AnchorStyles.Top | AnchorStyles.Right ) );
            this.buttonItemDown.Location = new System.Drawing.Point(4, 89);
            this.buttonItemDown.Name = "buttonItemDown";
            this.buttonItemDown.Size = new System.Drawing.Size(28, 80);
            this.buttonItemDown.TabIndex = 1;
            this.buttonItemDown.Text = "▼";
            this.buttonItemDown.UseVisualStyleBackColor = true;
            this.buttonItemDown.Click += new System.EventHandler(this.buttonItemDown_Click);

            // buttonItemOrderSave 初期化
            this.buttonItemOrderSave.Anchor = ( (AnchorStyles) ( AnchorStyles.Top | AnchorStyles.Right ) );
            this.buttonItemOrderSave.Location = new System.Drawing.Point(4, 175);
            this.buttonItemOrderSave.Name = "buttonItemOrderSave";
            this.buttonItemOrderSave.Size = new System.Drawing.Size(28, 80);
            this.buttonItemOrderSave.TabIndex = 1;
            this.buttonItemOrderSave.Text = "確定";
            this.buttonItemOrderSave.UseVisualStyleBackColor = true;
            this.buttonItemOrderSave.Click += new System.EventHandler(this.buttonItemOrderSave_Click);
            this.buttonHelpToolTip.SetToolTip(this.buttonItemOrderSave, "表示中の一覧の並び順を保存します。");

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region ユーザーイベント
        /// <summary>
        /// Saves the on-screen row order of the current tab's table. Each row's position plus one
        /// goes into user_order, keyed by person code and eda, and MakeSQL sorts by user_order
        /// first, so the next GetData shows the saved order. One parameterized command is reused
        /// for every row.
        /// </summary>
        private void buttonItemOrderSave_Click(object sender, System.EventArgs e)
        {
            using (NpgsqlCommand tmpCmd = new NpgsqlCommand("update "
                + ClassKojinData.GetTableNameE(Convert.ToInt32(tabControl1.SelectedTab.Tag))
                + " set user_order = :user_order where kojin_cd = :kojin_cd and eda = :eda", FormMain.GlobalCon))
            {
                tmpCmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
                tmpCmd.Parameters.Add(new NpgsqlParameter("user_order", NpgsqlDbType.Integer));
                tmpCmd.Parameters.Add(new NpgsqlParameter("eda", NpgsqlDbType.Integer));
                // Rows showing eda 7, 3, 5 from top to bottom store user_order 1, 2, 3 for eda 7,
                // 3, 5.
                for (int i = 0; i < this.myListView.Items.Count; i++)
                {
                    tmpCmd.Parameters["kojin_cd"].Value = DisplayedKojinCd;
                    tmpCmd.Parameters["user_order"].Value = i + 1;
                    // The item text is the eda column, because GetData builds each ListViewItem
                    // from that column.
                    tmpCmd.Parameters["eda"].Value = Convert.ToInt32(this.myListView.Items[i].SubItems[0].Text);
                    tmpCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Moves the first selected row one place down. Nothing happens if the row is already last.
        /// </summary>
        private void buttonItemDown_Click(object sender, System.EventArgs e)
        {
            if (this.myListView.SelectedItems.Count > 0){
                if (this.myListView.SelectedItems[0].Index < this.myListView.Items.Count - 1) {
                    int intNextItemIndex = this.myListView.SelectedItems[0].Index + 1;
                    ListViewItem listViewItem = this.myListView.SelectedItems[0];
                    // 選択肢項目の移動先の繰下げを行う
                    this.myListView.Items.Remove(listViewItem);
                    // After Remove the later items shift up by one, so inserting at the old index
                    // plus one puts the row just below its former neighbour. For example, a row at
                    // index 2 of 5 is removed and then inserted at index 3.
                    this.myListView.Items.Insert(intNextItemIndex, listViewItem);
                    this.myListView.Focus(); // フォーカスが外れ、色が変わってしまうので補正
                }
            }
            else
            {
                MessageBox.Show("移動させたい項目を指定してください");
            }
        }

        /// <summary>
        /// Moves the first selected row one place up. Nothing happens if the row is already first.
        /// </summary>
        private void buttonItemUp_Click(object sender, System.EventArgs e)
        {
            if (this.myListView.SelectedItems.Count > 0){
                if (this.myListView.SelectedItems[0].Index > 0) {
                    int intNextItemIndex = this.myListView.SelectedItems[0].Index - 1;
                    ListViewItem listViewItem = this.myListView.SelectedItems[0];
                    // 選択肢項目の移動先の繰上げを行う
                    this.myListView.Items.Remove(listViewItem);
                    // Removing the row does not move the items before it, so inserting at the old
                    // index minus one places it directly above its former upper neighbour.
                    this.myListView.Items.Insert(intNextItemIndex, listViewItem);
                    this.myListView.Focus(); // フォーカスが外れ、色が変わってしまうので補正
                }
            }
            else
            {
                MessageBox.Show("移動させたい項目を指定してください");
            }
        }
        /// <summary>
        /// Setting ListViewItemSorter sorts the list at once. The column's Tag holds the field type
        /// that GetData stored from ClassKojinData.GetFieldType3. A sorted order can then be kept
        /// with the save-order button.
        /// </summary>
        private void myListView_ColumnClick(object sender,
            System.Windows.Forms.ColumnClickEventArgs e)
        {
            //クリックされた列に基づいて、ListViewItemSorterを設定し直す
            myListView.ListViewItemSorter =
                new ListViewItemComparer(e.Column,
                myListView.Columns[e.Column].Tag.ToString());
        }

        /// <summary>
        /// Runs after the join date picker loses focus. Its text is re-parsed into Value; if the
        /// text is not a date, the date is cleared by unchecking the box. The display format and
        /// the derived tenure are then refreshed.
        /// </summary>
        private void ZTBJoinDate_Validated(System.Object sender, System.EventArgs e)
        {
            if (ZTBJoinDate.Checked)
            {
                try
                {
                    // Reassigning Value from the text makes the typed date the stored one before
                    // the tenure is recomputed.
                    ZTBJoinDate.Value = Convert.ToDateTime(ZTBJoinDate.Text);
                }
                catch
                {
                    // An unchecked join date counts as no date: UpdateData writes null and the
                    // tenure becomes 0 years 0 months.
                    ZTBJoinDate.Checked = false;
                }
            }

            UpdateJoinDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }

        /// <summary>
        /// This handler and the CloseUp, MouseUp and KeyUp handlers below are attached in Load.
        /// Each of them refreshes the blank-or-date format and recomputes age and tenure, so the
        /// derived fields follow every way the picker can change.
        /// </summary>
        private void ZTBJoinDate_ValueChanged(object sender, System.EventArgs e)
        {
            UpdateJoinDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }
        /// <summary>
        /// Picking a day from the drop-down calendar counts as entering a date, so the check box is
        /// turned on to make the chosen date count.
        /// </summary>
        private void ZTBJoinDate_CloseUp(object sender, System.EventArgs e)
        {
            if (!ZTBJoinDate.Checked)
            {
                ZTBJoinDate.Checked = true;
            }
            UpdateJoinDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }
        private void ZTBJoinDate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateJoinDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }
        private void ZTBJoinDate_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UpdateJoinDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }

        /// <summary>
        /// An unchecked picker shows a blank instead of a stale date, so the user sees that no date
        /// is stored.
        /// </summary>
        private void UpdateJoinDateDisplayFormat()
        {
            if (ZTBJoinDate.Checked)
            {
                ZTBJoinDate.Format = DateTimePickerFormat.Long;
            }
            else
            {
                ZTBJoinDate.Format = DateTimePickerFormat.Custom;
                // A single space is used as the custom format, so the picker shows no date text at
                // all.
                ZTBJoinDate.CustomFormat = " ";
            }
        }

        /// <summary>
        /// The birthday picker has no check box. Text that cannot be parsed resets Value to
        /// ClassUtils.zMinDate, which UpdateData stores as null and SetElapsedYearMonth treats as
        /// no date.
        /// </summary>
        private void ZTBBirthday_Validated(System.Object sender, System.EventArgs e)
        {
            try
            {
                ZTBBirthday.Value = Convert.ToDateTime(ZTBBirthday.Text);
            }
            catch
            {
                // zMinDate marks an unknown birthday; the derived age then becomes 0 years 0
                // months.
                ZTBBirthday.Value = ClassUtils.zMinDate;
            }

            UpdateCalculatedMasterValues();
        }

        /// <summary>
        /// Works like the join date handler. An unchecked quit date means the person is still
        /// employed, and the tenure is then counted up to the reference date instead.
        /// </summary>
        private void ZTBQuitDate_Validated(System.Object sender, System.EventArgs e)
        {
            if (ZTBQuitDate.Checked)
            {
                try
                {
                    ZTBQuitDate.Value = Convert.ToDateTime(ZTBQuitDate.Text);
                }
                catch
                {
                    ZTBQuitDate.Checked = false;
                }
            }
            UpdateQuitDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }

        private void ZTBQuitDate_ValueChanged(object sender, System.EventArgs e)
        {
            UpdateQuitDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }
        /// <summary>
        /// As with the join date, choosing from the calendar turns the check box on.
        /// </summary>
        private void ZTBQuitDate_CloseUp(object sender, System.EventArgs e)
        {
            if (!ZTBQuitDate.Checked)
            {
                ZTBQuitDate.Checked = true;
            }
            UpdateQuitDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }
        private void ZTBQuitDate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateQuitDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }
        private void ZTBQuitDate_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UpdateQuitDateDisplayFormat();
            UpdateCalculatedMasterValues();
        }

        /// <summary>
        /// Blanks the quit date display while it is unchecked, in the same way as
        /// UpdateJoinDateDisplayFormat.
        /// </summary>
        private void UpdateQuitDateDisplayFormat()
        {
            if (ZTBQuitDate.Checked)
            {
                ZTBQuitDate.Format = DateTimePickerFormat.Long;
            }
            else
            {
                ZTBQuitDate.Format = DateTimePickerFormat.Custom;
                ZTBQuitDate.CustomFormat = " ";
            }
        }
        #endregion

        #region 共通ルーチン
        /// <summary>
        /// すべてのコントロールをオフにする
        /// </summary>
        private void NoUse()
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                this.Controls[i].Enabled = false;
            }
            // Close is turned back on so the window can still be left after every other top-level
            // control has been disabled.
            buttonClose.Enabled = true;
        }

        /// <summary>
        /// Reloads the person list from either the whole-population query or the search-result
        /// query, both ordered by person code, and then clamps FCurrPos. FKojinList must already
        /// exist: the list is cleared here but never created, so Load creates it before the first
        /// call.
        /// </summary>
        private void GetKojinList()
        {
            string tmpSQL = "";

            // Clearing, rather than replacing, keeps the same ArrayList instance in use.
            if (FKojinList != null)
            {
                FKojinList.Clear();
            }

            // RBAll and RBKensaku share one panel, so normally exactly one of them is checked;
            // that one picks the query.
            if (RBAll.Checked)
            {
                tmpSQL = ClassKojinData.MakeSqlAll("") + " order by kojin_cd";
            }
            else if (RBKensaku.Checked)
            {
                tmpSQL = ClassKojinData.MakeSqlSelect("") + " order by kojin_cd";
            }

            // The reader is opened on the shared connection, and it is closed in the finally block
            // before anything else can run a command on that connection.
            using (NpgsqlCommand tmpCmd = new NpgsqlCommand(tmpSQL, FormMain.GlobalCon))
            using (var tmpDr = tmpCmd.ExecuteReader(System.Data.CommandBehavior.Default))
            {
                try
                {
                    while (tmpDr.Read())
                    {
                        System.Collections.Hashtable tmpHT = new System.Collections.Hashtable();
                        for (int j = 0; j < tmpDr.FieldCount; j++)
                        {
                            // Each value is stored as a string; ToString turns a database null
                            // into an empty string, so later lookups such as ["sei"] never see
                            // DBNull.
                            tmpHT.Add(tmpDr.GetName(j), tmpDr[j].ToString());
                        }
                        this.FKojinList.Add(tmpHT);
                    }
                }
                finally
                {
                    tmpDr.Close();
                }

                // Shows the list size next to the position box, for example "/ 42".
                labelTotal.Text = "/ " + FKojinList.Count.ToString();

                // Keeps the position valid after the list shrinks. With 3 people and FCurrPos at
                // 5, the position becomes 2; with an empty list it becomes -1 and then 0.
                if (FCurrPos >= FKojinList.Count)
                {
                    FCurrPos = FKojinList.Count - 1;
                    if (FCurrPos < 0)
                    {
                        FCurrPos = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Locks or unlocks the master tab's inputs. zTextBoxes switch ReadOnly, while date pickers
        /// are disabled instead, since they are set through Enabled here. The combo boxes and the
        /// sex panel are not covered by the loop's type checks, so they are switched explicitly
        /// afterwards.
        /// </summary>
        private void ZTextBoxReadOnly(bool flg)
        {
            for (int i = 0; i < TPKMaster.Controls.Count; i++)
            {
                if (TPKMaster.Controls[i] is zTextBox)
                {
                    ((zTextBox)(TPKMaster.Controls[i] as zTextBox)).ReadOnly = flg;
                }
                else if (TPKMaster.Controls[i] is DateTimePicker)
                {
                    ((DateTimePicker)(TPKMaster.Controls[i] as DateTimePicker)).Enabled = !flg;
                }
            }
            panelSex.Enabled = !flg;
            ZCB_join_kubun.Enabled = !flg;
            ZCB_syain_kubun.Enabled = !flg;
        }

        /// <summary>
        /// True is browse: add, change, delete, navigation and close are on, and the master
        /// OK/Cancel pair and the photo group are off. False gives the reverse. Because close is
        /// disabled while editing, an edit has to end through OK or Cancel.
        /// </summary>
        private void EnableButtons(bool ff)
        {
            buttonAdd.Enabled = ff;
            buttonChange.Enabled = ff;
            buttonDelete.Enabled = ff;
            buttonPrev.Enabled = ff;
            textBoxCurrPos.Enabled = ff;
            buttonNext.Enabled = ff;
            buttonKMasterOK.Enabled = !ff;
            buttonKMasterCancel.Enabled = !ff;
            buttonClose.Enabled = ff;

            // The face-photo group, with its file path and delete box, is shown only while
            // editing.
            groupBox1.Visible = !ff;
        }

        /// <summary>
        /// Switches between browse, add and change. The photo-delete box is reset on every call, so
        /// a delete request never carries over to a later save. A mode string other than these
        /// three changes nothing else.
        /// </summary>
        private void CurrMode(string mode)
        {
            // Unchecking here also means Cancel and a finished save both leave the delete box
            // clear.
            this.CBFaceDelete.Checked = false;
            if (mode == "browse")
            {
                FCurrMode = "browse";
                ZTextBoxReadOnly(true);
                textBoxShimei.ReadOnly = true;
                EnableButtons(true);
                // In browse mode the code box can be typed into and Enter searches by code. While
                // editing it is read-only, because UpdateData and UpdateImage take the code from
                // it.
                textBoxKojinCd.ReadOnly = false;
            }
            else if (mode == "add")
            {
                FCurrMode = "add";
                ZTextBoxReadOnly(false);
                EnableButtons(false);
                ZTBSei.Focus();
                textBoxKojinCd.ReadOnly = true;
            }
            else if (mode == "change")
            {
                FCurrMode = "change";
                ZTextBoxReadOnly(false);
                EnableButtons(false);
                ZTBSei.Focus();
                textBoxKojinCd.ReadOnly = true;
            }
        }

        /// <summary>
        /// Applies labels and IME settings from info_field to the master tab. It also sizes the
        /// face picture box from the width and height stored for image_face.
        /// </summary>
        private void SetKoumokumei()
        {
            labelKojin_no.Text = Program.KojinCdName;

            // kmaster
            using (NpgsqlCommand tmpCmd = new NpgsqlCommand("select name_j, name_e, ime_on from info_field where table_no = 1", FormMain.GlobalCon))
            {
                using (var tmpDr = tmpCmd.ExecuteReader(System.Data.CommandBehavior.Default))
                {
                    try
                    {
                        while (tmpDr.Read())
                        {
                            for (int j = 0; j < TPKMaster.Controls.Count; j++)
                            {
                                if (TPKMaster.Controls[j] is Label)
                                {
                                    // A row with name_e "sei" renames the label named label_sei.
                                    // This comparison is case-sensitive, so name_e has to match
                                    // the label's name exactly after the prefix.
                                    if ((TPKMaster.Controls[j] as Label).Name == ("label_" + tmpDr["name_e"].ToString()))
                                    {
                                        (TPKMaster.Controls[j] as Label).Text = tmpDr["name_j"].ToString();
                                    }
                                }
                                else if (TPKMaster.Controls[j] is zTextBox)
                                {
                                    // This match ignores case on both sides, so name_e "ksei"
                                    // finds ZTBKSei through "ztbksei".
                                    if ((TPKMaster.Controls[j] as zTextBox).Name.ToLower() == ("ztb" + tmpDr["name_e"].ToString().ToLower()))
                                    {
                                        // The IME is only ever switched on here, never off, so a
                                        // box whose row has ime_on false keeps the mode it was
                                        // given in the designer.
                                        if (Convert.ToBoolean(tmpDr["ime_on"]))
                                        {
                                            (TPKMaster.Controls[j] as zTextBox).ImeMode = ImeMode.On;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        tmpDr.Close();
                    }
                }
            }

            // kmaster base64
            using (NpgsqlCommand tmpCmd = new NpgsqlCommand("select name_e, width, height from info_field where data_type = 'oid'", FormMain.GlobalCon))
            {
                using (var tmpDr = tmpCmd.ExecuteReader(System.Data.CommandBehavior.Default))
                {
                    try
                    {
                        while (tmpDr.Read())
                        {
                            if (tmpDr["name_e"].ToString() == "image_face")
                            {
                                // Only the image_face row is used; any other oid field leaves the
                                // picture box size unchanged.
                                pictureBoxFace.Size = new System.Drawing.Size(Convert.ToInt32(tmpDr["width"]), Convert.ToInt32(tmpDr["height"]));
                            }
                        }
                    }
                    finally
                    {
                        tmpDr.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Empties every zTextBox and resets every date picker on the master tab, then blanks the
        /// header boxes and the photo. The sex radio buttons are not touched.
        /// </summary>
        private void ClearWindow()
        {
            for (int i = 0; i < TPKMaster.Controls.Count; i++)
            {
                if (TPKMaster.Controls[i] is zTextBox)
                {
                    (TPKMaster.Controls[i] as zTextBox).Value = null;
                }
                else if (TPKMaster.Controls[i] is DateTimePicker)
                {
                    (TPKMaster.Controls[i] as DateTimePicker).Value = ClassUtils.zMinDate;
                }
            }

            // The join and quit pickers end up unchecked and blank. The birthday stays at
            // zMinDate, which the code elsewhere treats as no date.
            ZTBJoinDate.Checked = false;
            UpdateJoinDateDisplayFormat();
            ZTBQuitDate.Checked = false;
            UpdateQuitDateDisplayFormat();

            textBoxKojinCd.Text = "";
            textBoxShimei.Text = "";
            pictureBoxFace.Image = null;
        }

        /// <summary>
        /// Builds the select statement for one table from its info_field rows, in field_no order.
        /// Lookup fields become left outer joins whose display name takes the field's own column
        /// name. A table_no of 0 or less, for example the 0 that Convert.ToInt32 returns for an
        /// untagged tab, yields an empty string.
        /// </summary>
        private string MakeSQL(int table_no)
        {
            if (table_no > 0)
            {
                string tmpTableName = ClassKojinData.GetTableNameE(table_no);
                string sql = "select ";

                string tmpSelect = "";
                System.Collections.ArrayList tmpAddSQLList = new System.Collections.ArrayList();

                // Column order in the result follows field_no, and GetData relies on this when it
                // reads row values by position.
                using (NpgsqlCommand tmpCom = new NpgsqlCommand("select name_e, sansyou_table, field_no, data_type from info_field where table_no = :table_no order by field_no", FormMain.GlobalCon))
                {
                    tmpCom.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
                    tmpCom.Parameters["table_no"].Value = table_no;
                    using (NpgsqlDataReader tmpDr = tmpCom.ExecuteReader(CommandBehavior.Default))
                    {
                        try
                        {
                            while (tmpDr.Read())
                            {
                                // A field whose lookup table is meisyou_master gets its own join
                                // alias, san_ followed by the field_no, so two lookup fields never
                                // share an alias.
                                if (tmpDr["sansyou_table"].ToString() == "meisyou_master")
                                {
                                    // For table tbl, field_no 5 and name_e x this gives " left
                                    // outer join meisyou_master san_5 on (tbl.x = san_5.item_no
                                    // and san_5.table_no = <table_no> and san_5.field_no = 5) ".
                                    string tmpSQL =
                                        " left outer join " + tmpDr["sansyou_table"].ToString()
                                        + " san_" + tmpDr["field_no"].ToString()
                                        + " on ("
                                        + tmpTableName
                                        + "." + tmpDr["name_e"].ToString()
                                        + " = san_" + tmpDr["field_no"].ToString()
                                        + ".item_no and san_" + tmpDr["field_no"].ToString()
                                        + ".table_no = " + table_no
                                        + " and san_" + tmpDr["field_no"].ToString()
                                        + ".field_no = " + tmpDr["field_no"].ToString() + ") ";

                                    // The name replaces the stored number under the field's own
                                    // column name, and the number stays available as x_no. The
                                    // master tab's combo boxes are set from this name.
                                    tmpSelect += ",san_" + tmpDr["field_no"].ToString() + ".item_name as " + tmpDr["name_e"].ToString()
                                        + ",san_" + tmpDr["field_no"].ToString() + ".item_no as " + tmpDr["name_e"].ToString() + "_no ";

                                    tmpAddSQLList.Add(tmpSQL);
                                }
                                else if (tmpDr["sansyou_table"].ToString() == "haizoku_master")
                                {
                                    // Placeholders are filled by text replacement. Field_no 3 and
                                    // name_e y in table tbl give " left outer join haizoku_master
                                    // san_3 on ( tbl.y = san_3.haizoku_no )".
                                    string tmpSQL = " left outer join :sansyou_table san_:field_no on ( :table_name.:name_e = san_:field_no.haizoku_no )";
                                    tmpSQL = tmpSQL.Replace(":sansyou_table", "haizoku_master");
                                    tmpSQL = tmpSQL.Replace(":field_no", tmpDr["field_no"].ToString());
                                    tmpSQL = tmpSQL.Replace(":table_name", tmpTableName);
                                    tmpSQL = tmpSQL.Replace(":name_e", tmpDr["name_e"].ToString());

                                    string tmpSQLSelect = ",san_:field_no.haizoku_name as :name_e";
                                    tmpSQLSelect = tmpSQLSelect.Replace(":field_no", tmpDr["field_no"].ToString());
                                    tmpSQLSelect = tmpSQLSelect.Replace(":name_e", tmpDr["name_e"].ToString());

                                    tmpSelect += tmpSQLSelect;

                                    tmpAddSQLList.Add(tmpSQL);
                                }
                                else
                                {
                                    string tmpFieldName = tmpDr["name_e"].ToString();

                                    // 家族年齢
                                    if (tmpTableName == "kkazoku" && tmpFieldName == "ageyy")
                                    {
                                        // For family rows, age runs from the birthday to the
                                        // reference date of the current user (from the kijyunbi
                                        // table). A death date after 1900-1-1 replaces the
                                        // reference date. Year and month come from PostgreSQL
                                        // age() through date_part.
                                        tmpSelect += ",date_part('year', age(case when kkazoku.deathday is null or kkazoku.deathday <= '1900-1-1 0:00:00' then kijyunbi.kijyunbi else kkazoku.deathday end, kkazoku.birthday)) as ageyy";
                                    }
                                    else if (tmpTableName == "kkazoku" && tmpFieldName == "agemm")
                                    {
                                        tmpSelect += ",date_part('month', age(case when kkazoku.deathday is null or kkazoku.deathday <= '1900-1-1 0:00:00' then kijyunbi.kijyunbi else kkazoku.deathday end, kkazoku.birthday)) as agemm";
                                    }
                                    else if (tmpTableName == "kkazoku" && tmpFieldName == "deathyy")
                                    {
                                        // A missing death date, or one on or before 1900-1-1,
                                        // yields null; otherwise the value is the time from the
                                        // death date to the reference date.
                                        tmpSelect += ",case when kkazoku.deathday is null or kkazoku.deathday <= '1900-1-1 0:00:00' then null else date_part('year', age(kijyunbi.kijyunbi, kkazoku.deathday)) end as deathyy";
                                    }
                                    else if (tmpTableName == "kkazoku" && tmpFieldName == "deathmm")
                                    {
                                        tmpSelect += ",case when kkazoku.deathday is null or kkazoku.deathday <= '1900-1-1 0:00:00' then null else date_part('month', age(kijyunbi.kijyunbi, kkazoku.deathday)) end as deathmm";
                                    }
                                    else if (tmpDr["data_type"].ToString() == "boolean")
                                    {
                                        // Booleans are shown as ○ for true and × for anything
                                        // else, including null.
                                        tmpSelect += ",case " + tmpFieldName + " when true then '○' else '×' end as " + tmpFieldName;
                                    }
                                    else
                                    {
                                        // Any other field is selected as a plain column.
                                        tmpSelect += "," + tmpFieldName;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            tmpDr.Close();
                        }
                    }
                }

                // Each select item starts with a comma, and Substring(1) drops the first one. If
                // info_field has no rows for the table, the string is empty and Substring(1)
                // throws.
                sql += tmpSelect.Substring(1) + " from " + tmpTableName;

                // Joins are appended in the same order as their fields.
                for (int i = 0; i < tmpAddSQLList.Count; i++)
                {
                    sql += tmpAddSQLList[i].ToString();
                }

                // 家族年齢
                if (tmpTableName == "kkazoku")
                {
                    // Added as a plain cross join, so the age and death expressions can use
                    // kijyunbi.kijyunbi; the user_id filter below cuts it down to one
                    // reference-date row.
                    sql += ", kijyunbi";
                }


                sql += " where kojin_cd = :kojin_cd ";

                // 家族年齢
                if (tmpTableName == "kkazoku")
                {
                    // GetData finds this placeholder by text search and adds the user_id parameter
                    // only when it is present.
                    sql += " and kijyunbi.user_id = :user_id ";
                }

                if (table_no != 1)
                {
                    // List tables are ordered by saved user_order first, then by the table's own
                    // order field. The master table (table_no 1) has one row per person and gets
                    // no ordering.
                    sql += " order by user_order, " + ClassKojinData.GetOrderFieldNameE(table_no);
                }

                return sql;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// A stored oid of 0 means no photo, and the picture box is emptied; otherwise the image is
        /// loaded from the large object.
        /// </summary>
        private void GetImageFace(uint oid)
        {
            if (oid == 0)
            {
                pictureBoxFace.Image = null;
            }
            else
            {
                pictureBoxFace.Image = ClassKojinData.GetImageData(oid);
            }
        }
        #endregion

        #region 家族年齢
        /// <summary>
        /// Reads the reference date of the logged-in user. Age, tenure, and the family ages in
        /// MakeSQL are all measured against this date.
        /// </summary>
        private DateTime GetCurrentKijyunbi()
        {
            using (NpgsqlCommand tmpCmd = new NpgsqlCommand("select kijyunbi from kijyunbi where user_id = :user_id", FormMain.GlobalCon))
            {
                tmpCmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
                tmpCmd.Parameters["user_id"].Value = Program.User_id;
                return ClassUtils.DateTimeVal(tmpCmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Gives the whole years and months from targetDate up to baseDate, and 0 and 0 when either
        /// date is zMinDate or baseDate comes first. Example: target on day 20 of month 5, base on
        /// day 10 of month 3 thirty-four calendar years later. The years give 34 and the months
        /// give -2; the day is short, so months becomes -3; months is negative, so the result is 33
        /// years 9 months.
        /// </summary>
        private static void SetElapsedYearMonth(DateTime baseDate, DateTime targetDate, out int years, out int months)
        {
            years = 0;
            months = 0;

            // Unknown dates and a base before the target both give zero, not a negative span.
            if (baseDate == ClassUtils.zMinDate || targetDate == ClassUtils.zMinDate || baseDate < targetDate)
            {
                return;
            }

            years = baseDate.Year - targetDate.Year;
            months = baseDate.Month - targetDate.Month;

            // A month only counts once its day has been reached; from day 20 to day 19 of the next
            // month is 0 months.
            if (baseDate.Day < targetDate.Day)
            {
                months = months - 1;
            }

            // A negative month difference borrows a year. For example, -3 months becomes 9 months
            // with one fewer year.
            if (months < 0)
            {
                years = years - 1;
                months = months + 12;
            }

            if (years < 0)
            {
                years = 0;
                months = 0;
            }
        }

        /// <summary>
        /// Recomputes the age and tenure boxes from the pickers. Each call reads the reference date
        /// from the database, and the date pickers' event handlers call it on nearly every
        /// interaction.
        /// </summary>
        private void UpdateCalculatedMasterValues()
        {
            DateTime dtKijyunbi = GetCurrentKijyunbi();
            int birthYears;
            int birthMonths;
            SetElapsedYearMonth(dtKijyunbi, ZTBBirthday.Value, out birthYears, out birthMonths);
            ZTBAgeYY.Value = birthYears;
            ZTBAgeMM.Value = birthMonths;

            // Tenure ends at the quit date if one is set; otherwise it runs up to the reference
            // date.
            DateTime dtQuitBase = ZTBQuitDate.Checked ? ZTBQuitDate.Value : dtKijyunbi;
            // With no join date, zMinDate makes SetElapsedYearMonth return 0 years 0 months.
            DateTime dtJoinDate = ZTBJoinDate.Checked ? ZTBJoinDate.Value : ClassUtils.zMinDate;

            int keizokuYears;
            int keizokuMonths;
            SetElapsedYearMonth(dtQuitBase, dtJoinDate, out keizokuYears, out keizokuMonths);
            ZTBKeizokuYY.Value = keizokuYears;
            ZTBKeizokuMM.Value = keizokuMonths;
        }
        #endregion

        /// <summary>
        /// Clears the master fields and then fills either those fields or the shared list for the
        /// person at FCurrPos, using the selected tab's table. Layout is suspended during the work
        /// and resumed in finally, so the early returns also resume it.
        /// </summary>
        private void GetData()
        {
            this.SuspendLayout();
            try
            {
                ClearWindow();

                // Tab changes raised before Load creates FKojinList end here, with only the window
                // cleared.
                if (FKojinList == null)
                {
                    return;
                }

                if (FKojinList.Count > 0)
                {
                    textBoxCurrPos.Text = Convert.ToString(FCurrPos + 1);
                }
                else
                {
                    textBoxCurrPos.Text = "0";
                }

                if (FKojinList.Count == 0)
                {
                    return;
                }

                // FCurrPos is expected to be in range here; each caller clamps it first.
                Hashtable tmpHT = (Hashtable)FKojinList[FCurrPos];
                textBoxKojinCd.Text = tmpHT["kojin_cd"].ToString();
                textBoxShimei.Text = tmpHT["sei"].ToString() + "　" + tmpHT["mei"].ToString();

                // Columns are rebuilt every time, because each tab's table has its own fields.
                this.myListView.Items.Clear();
                this.myListView.Columns.Clear();

                string tmpKojinCd = tmpHT["kojin_cd"].ToString();

                // The selected tab's Tag holds the table_no that SetHyoumei assigned from
                // info_table.
                string tmpSelectSQL = this.MakeSQL(Convert.ToInt32(tabControl1.SelectedTab.Tag));
                using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(tmpSelectSQL, FormMain.GlobalCon))
                {
                    da.SelectCommand.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
                    da.SelectCommand.Parameters["kojin_cd"].Value = tmpKojinCd;
                    // Only family-type queries contain this placeholder, since they join the
                    // per-user reference date.
                    if (tmpSelectSQL.Contains(":user_id"))
                    {
                        da.SelectCommand.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
                        da.SelectCommand.Parameters["user_id"].Value = Program.User_id;
                    }

                    DataSet ds = new DataSet();
                    da.Fill(ds);

                    #region view
                    if (tabControl1.SelectedTab != TPKMaster)
                    {
                        // A control has only one parent, so adding the shared list and its side
                        // panel to the selected tab moves them away from the tab that held them
                        // before.
                        tabControl1.SelectedTab.Controls.Add(this.myListView);
                        tabControl1.SelectedTab.Controls.Add(this.panelSideRight);

                        // Header count matches the columns used for each row below: everything
                        // except kojin_cd. Each header's Tag gets the field type that the
                        // column-click sorter uses.
                        foreach (DataColumn tmpDColumn in ds.Tables[0].Columns)
                        {
                            if (tmpDColumn.ColumnName != "kojin_cd")
                            {
                                System.Windows.Forms.ColumnHeader tmpCH = new System.Windows.Forms.ColumnHeader();
                                tmpCH.Text = ClassKojinData.GetFieldNameJ(Convert.ToInt32(tabControl1.SelectedTab.Tag), tmpDColumn.ColumnName);
                                tmpCH.Tag = ClassKojinData.GetFieldType3(Convert.ToInt32(tabControl1.SelectedTab.Tag), tmpDColumn.ColumnName);

                                this.myListView.Columns.Add(tmpCH);
                            }
                        }
                    }
                    #endregion

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (tabControl1.SelectedTab != TPKMaster)
                        {
                            bool blFlag = false;
                            // Only the money tab passes true as AutoFormat's third argument.
                            if (tabControl1.SelectedTab == TPKmoney)
                            {
                                blFlag = true;
                            }

                            bool tmpFlag = false;
                            ListViewItem tmpItem = null;
                            int colcount = 0;
                            foreach (DataColumn tmpDColumn in ds.Tables[0].Columns)
                            {
                                if (tmpDColumn.ColumnName == "kojin_cd")
                                {
                                    colcount++;
                                }
                                else
                                {
                                    // The first non-kojin_cd column has to be eda: it becomes the
                                    // item text, and every later column becomes a subitem. If
                                    // another column came first, tmpItem would still be null when
                                    // its first subitem is added.
                                    if (tmpFlag == false && tmpDColumn.ColumnName == "eda")
                                    {
                                        tmpItem = new System.Windows.Forms.ListViewItem(dr[colcount].ToString());
                                        tmpFlag = true;
                                    }
                                    else
                                    {
                                        // colcount counts every column, kojin_cd included, so
                                        // dr[colcount] stays aligned with tmpDColumn.
                                        tmpItem.SubItems.Add(ClassUtils.AutoFormat(dr[colcount].ToString(), tmpDColumn.DataType, blFlag));
                                    }
                                    colcount++;
                                }
                            }
                            this.myListView.Items.Add(tmpItem);
                        }
                        else
                        {
                            // Master tab: the result row fills the edit fields directly. With more
                            // than one row, the last row's values stay on screen.
                            ZTBSei.Value = dr["sei"].ToString();
                            ZTBMei.Value = dr["mei"].ToString();
                            ZTBKSei.Value = dr["ksei"].ToString();
                            ZTBKMei.Value = dr["kmei"].ToString();
                            ZTBRSei.Value = dr["rsei"].ToString();
                            ZTBRMei.Value = dr["rmei"].ToString();

                            // マイグレーション前のデータベースにも対応
                            if (ds.Tables[0].Columns.Contains("my_number")) {
                                ZTBMyNumber.Value = dr["my_number"].ToString();
                            }
                            else
                            {
                                ZTBMyNumber.Value = null;
                            }

                            // A null birthday comes back from DateTimeVal; in the shown code
                            // zMinDate is the no-date value throughout.
                            ZTBBirthday.Value = ClassUtils.DateTimeVal(dr["birthday"]);

                            // A null date in the database is shown as an unchecked, blank picker.
                            if (dr.IsNull("joindate"))
                            {
                                ZTBJoinDate.Checked = false;
                            }
                            else
                            {
                                ZTBJoinDate.Value = ClassUtils.DateTimeVal(dr["joindate"]);
                                ZTBJoinDate.Checked = true;
                            }
                            if (dr.IsNull("quitdate"))
                            {
                                ZTBQuitDate.Checked = false;
                            }
                            else
                            {
                                ZTBQuitDate.Value = ClassUtils.DateTimeVal(dr["quitdate"]);
                                ZTBQuitDate.Checked = true;
                            }
                            // Formats and derived values are refreshed only after all three dates
                            // are set, so age and tenure use this person's dates and not
                            // leftovers.
                            UpdateJoinDateDisplayFormat();
                            UpdateQuitDateDisplayFormat();
                            UpdateCalculatedMasterValues();

                            ZTBQuitReason.Value = dr["quitreason"].ToString();
                            // The combos are set by display name, which MakeSQL puts under the
                            // field's own column name; UpdateData later writes their item numbers.
                            ZCB_syain_kubun.Selected_item_name = dr["syain_kubun"].ToString();
                            ZCB_join_kubun.Selected_item_name = dr["join_kubun"].ToString();
                            ZTBMail.Value = dr["mail"].ToString();

                            // Compared as display text. Any other value leaves the radio buttons
                            // as they were, since ClearWindow does not reset them.
                            if (dr["sex"].ToString() == "男性")
                            {
                                RBMale.Checked = true;
                            }
                            else if (dr["sex"].ToString() == "女性")
                            {
                                RBFemale.Checked = true;
                            }

                            // The oid column is read as an int and reinterpreted as uint for the
                            // large-object lookup.
                            GetImageFace((uint)ClassUtils.Int32Val(dr["image_face"]));
                        }
                    }
                }

                #region サイズの調整
                foreach (ColumnHeader tmpCH in this.myListView.Columns)
                {
                    if (tmpCH.Text == "")
                    {
                        // Columns whose heading is empty are hidden by giving them zero width.
                        tmpCH.Width = 0;
                    }
                    else
                    {
                        // A width of -2 asks the ListView to size the column automatically to its
                        // heading.
                        tmpCH.Width = -2;
                    }
                }
                #endregion

            }
            finally
            {
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }

        #region 更新ボタンの制御
        /// <summary>
        /// Enables or disables add, change and delete for a table. Read-only mode turns all three
        /// off; otherwise the user level's write permission decides.
        /// </summary>
        private void SetUpdateButtons(int table_no)
        {
            if (Program.IsReadOnlyMode)
            {
                this.buttonAdd.Enabled = false;
                this.buttonChange.Enabled = false;
                this.buttonDelete.Enabled = false;
                return;
            }
            if (ClassKojinData.Writable(table_no, Program.User_level))
            {
                this.buttonAdd.Enabled = true;
                this.buttonChange.Enabled = true;
                this.buttonDelete.Enabled = true;
            }
            else
            {
                this.buttonAdd.Enabled = false;
                this.buttonChange.Enabled = false;
                this.buttonDelete.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// The code of the displayed person. The code box can be typed into for a search, so it is
        /// read from the list instead.
        /// </summary>
        private string DisplayedKojinCd => FKojinList != null && FKojinList.Count > 0 ? ((Hashtable)FKojinList[FCurrPos])["kojin_cd"].ToString() : "";

        #region 個人コードでSEEK
        /// <summary>
        /// Linear search for an exact person code. On a hit the position moves there; on a miss a
        /// message is shown and the current person is redisplayed, which also restores the code box
        /// after a typed search.
        /// </summary>
        private void SeekKojinList(string kojin_cd)
        {
            bool flg = false;
            for (int i = 0; i < FKojinList.Count; i++)
            {
                if (((Hashtable)FKojinList[i])["kojin_cd"].ToString() == kojin_cd)
                {
                    FCurrPos = i;
                    GetData();
                    flg = true;
                    break;
                }
            }
            // The message points the user to the list filter, since someone outside the current
            // list cannot be found.
            if (flg == false)
            {
                MessageBox.Show("見つかりませんでした。\r\n「未入社を含む」「退職者を含む」も確認してください。");
                GetData();
            }
        }
        #endregion
        /// <summary>
        /// The new tab has a different table, so its rows are reloaded and write permission is
        /// checked against that table.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetData();

            SetUpdateButtons(Convert.ToInt32(tabControl1.SelectedTab.Tag));
        }

        #region HasData() 個人データがなかったら
        /// <summary>
        /// If the guide setting is "yes" and kmaster is empty, shows a guide to add a person. Load
        /// ignores the result, so loading continues either way.
        /// </summary>
        private bool HasData()
        {
            if (Fenroza.com.Zebra7.Properties.Settings.Default.GuideShowNext == "yes")
            {
                using (NpgsqlCommand tmpCmd = new NpgsqlCommand("select count(*) from kmaster", FormMain.GlobalCon))
                {
                    if (Convert.ToInt32(tmpCmd.ExecuteScalar()) > 0)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(
                            "まだ個人データが登録されていません\r\n画面左下の「追加」ボタンをクリックして個人データを追加してください。",
                            "ガイド",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                        );
                        return false;
                    }
                }
            }
            else
            {
                return true;
            }
        }
        #endregion
        #region ロード
        /// <summary>
        /// Sets up the window in a fixed order: event wiring, tab names and Tags, filtering of tabs
        /// by permission, the person list, the master tab in browse mode, and then an optional jump
        /// to a given person.
        /// </summary>
        private void FormKojinDataMente_Load(object sender, EventArgs e)
        {
            // Attached here instead of in the designer, so the tab changes made by SetTabPages and
            // Load reach GetData, which ignores them while FKojinList is still null.
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            
            // Both buttons share one handler, so a single switch between them raises it twice,
            // once for the button that turns off and once for the one that turns on, and reloads
            // twice.
            this.RBKensaku.CheckedChanged += new System.EventHandler(this.RBAll_CheckedChanged);
            this.RBAll.CheckedChanged += new System.EventHandler(this.RBAll_CheckedChanged);



            // These date-picker handlers keep the blank display and the derived age and tenure in
            // step with every change.
            this.ZTBJoinDate.ValueChanged += new EventHandler(this.ZTBJoinDate_ValueChanged);
            this.ZTBJoinDate.CloseUp += new EventHandler(this.ZTBJoinDate_CloseUp);
            this.ZTBJoinDate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZTBJoinDate_MouseUp);
            this.ZTBJoinDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ZTBJoinDate_KeyUp);
            this.ZTBQuitDate.ValueChanged += new EventHandler(this.ZTBQuitDate_ValueChanged);
            this.ZTBQuitDate.CloseUp += new EventHandler(this.ZTBQuitDate_CloseUp);
            this.ZTBQuitDate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZTBQuitDate_MouseUp);
            this.ZTBQuitDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ZTBQuitDate_KeyUp);
            this.openFileDialog1.Filter = "画像ファイル (*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp|すべてのファイル (*.*)|*.*";

                // 閲覧専用ユーザー時、並び順変更ボタンの無効化
                if (Program.IsReadOnlyMode)
                {
                    this.buttonItemUp.Enabled = false;
                    this.buttonItemDown.Enabled = false;
                    this.buttonItemOrderSave.Enabled = false;
                }
                
                // Tags have to be set before SetTabPages, which decides visibility from each
                // page's Tag.
                SetHyoumei();

                if (SetTabPages() == 0)
                {
                    MessageBox.Show("表示できる表がありません\r\nZebra7 の管理者に連絡して閲覧できる表を設定してください");
                    NoUse();
                    return;
                }

                this.Visible = true;

                // Any result is accepted; the call only shows the guide when there are no people.
                HasData();

                // Created just before GetKojinList, which clears it but does not create it.
                FKojinList = new ArrayList();
                ZCB_syain_kubun.Init(1, 17);
                ZCB_join_kubun.Init(1, 18);
                // Loads the people before the first GetData so there is someone to show.
                GetKojinList();

                // Starts on the master tab in browse mode, with labels and picture size from
                // info_field applied before the first display.
                tabControl1.SelectedTab = TPKMaster;
                CurrMode("browse");
                SetKoumokumei();
                UpdateJoinDateDisplayFormat();
                UpdateQuitDateDisplayFormat();
                GetData();

                // Runs after CurrMode, so the permission check has the final say on add, change
                // and delete at startup.
                SetUpdateButtons(Convert.ToInt32(tabControl1.SelectedTab.Tag));

                // A code passed in through Kojin_cd is looked up only once the list and the window
                // are ready.
                if (FKojin_cd != "")
                {
                    SeekKojinList(FKojin_cd);
                }
        }
        #endregion


        #region	表名とタブ
        /// <summary>
        /// Gives each tab page its Japanese title and its table_no as Tag, matching page names
        /// against info_table.
        /// </summary>
        private void SetHyoumei()
        {
            #region SetHyoumei
            using (NpgsqlCommand tmpCmd = new NpgsqlCommand("select table_no, name_j, name_e from info_table", FormMain.GlobalCon))
            using (NpgsqlDataReader tmpDr = tmpCmd.ExecuteReader(System.Data.CommandBehavior.Default))
            {
                try
                {
                    while (tmpDr.Read())
                    {
                        foreach (TabPage tmpTabPage in tabs){
                            // The page name is lowered before the compare, but name_e is not.
                            // TPKMaster gives "tpkmaster" and matches name_e "kmaster", while a
                            // name_e with capitals would never match.
                            if (tmpTabPage.Name.ToLower() == ("tp" + tmpDr["name_e"].ToString()))
                            {
                                tmpTabPage.Text = tmpDr["name_j"].ToString();
                                // Pages with no matching row keep a null Tag, which
                                // Convert.ToInt32 later reads as 0.
                                tmpTabPage.Tag = ClassUtils.Int32Val(tmpDr["table_no"]);
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    tmpDr.Close();
                }
            }
            #endregion
        }

        /// <summary>
        /// Puts back, in designer order, only the pages whose table is in use and readable at the
        /// user's level.
        /// </summary>
        private int SetTabPages() {
            #region SetTabPages

            foreach (TabPage tmpTabPage in tabs) {
                if (ClassKojinData.UseTable(Convert.ToInt32(tmpTabPage.Tag)) && ClassKojinData.Readable(Convert.ToInt32(tmpTabPage.Tag), Program.User_level)) {
                    this.tabControl1.Controls.Add(tmpTabPage);
                }
            }
            // The count tells Load whether any table can be shown; zero disables the window.
            return this.tabControl1.Controls.Count;
            #endregion
        }
        #endregion

        /// <summary>
        /// Enter runs an exact search for the typed code.
        /// </summary>
        private void textBoxKojinCd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SeekKojinList(textBoxKojinCd.Text);
            }
        }

        /// <summary>
        /// Moves to the next person and stops at the last one.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            FCurrPos = FCurrPos + 1;
            // Past the end, the position stays on the last person. With an empty list it becomes
            // 0, as in GetKojinList, so that a later list with rows starts at its first person.
            if (FCurrPos >= FKojinList.Count)
            {
                FCurrPos = FKojinList.Count - 1;
                if (FCurrPos < 0)
                {
                    FCurrPos = 0;
                }
            }
            GetData();
        }

        /// <summary>
        /// Moves to the previous person and stops at the first one.
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            FCurrPos = FCurrPos - 1;
            if (FCurrPos < 0)
            {
                FCurrPos = 0;
            }
            GetData();
        }

        private void textBoxCurrPos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // The box is one-based. With 10 people, typing 25 gives 24, clamped to 9, the
                // tenth person; a value of 0 or below goes to the first person.
                FCurrPos = ClassUtils.Int32Val(textBoxCurrPos.Text) - 1;
                if (FCurrPos < 0)
                {
                    FCurrPos = 0;
                }
                if (FCurrPos >= FKojinList.Count)
                {
                    FCurrPos = FKojinList.Count - 1;
                    if (FCurrPos < 0)
                    {
                        FCurrPos = 0;
                    }
                }
                GetData();
            }
        }

        /// <summary>
        /// Reloads the list for the chosen filter and shows the person at the clamped position.
        /// </summary>
        private void RBAll_CheckedChanged(object sender, EventArgs e)
        {
            GetKojinList();
            GetData();
        }


        /// <summary>
        /// On the master tab, deletes everything for the displayed person after confirmation; on
        /// other tabs, deletes only the selected row, identified by its eda. Each deletion is
        /// logged with the user, host name and person code.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == TPKMaster)
            {
                if (
                    MessageBox.Show(
                    "表示中の" + Program.KojinCdName + "の人のデータを全て削除します。\r\nいったん削除すると元には戻せません。" + "\r\n削除しますか？",
                    "確認",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning)
                    == DialogResult.OK)
                {
                    // The code comes from the list, not the code box, so a code typed for a search
                    // cannot pick the wrong person.
                    ClassKojinData.DoDeleteAll(DisplayedKojinCd);
                    ClassLog.Write(FormMain.GlobalCon, Program.User_id, System.Net.Dns.GetHostName(), "KMaster : Delete at " + DisplayedKojinCd);
                    // The list is reloaded so the deleted person drops out, and GetKinList's clamp
                    // keeps the position inside the shorter list.
                    GetKojinList();
                    GetData();
                }
            }
            else if (myListView.SelectedItems.Count > 0)
            {
                if (
                    MessageBox.Show(
                    "選択されたデータを削除します。",
                    "確認",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning)
                    == DialogResult.OK)
                {
                    // The first cell of the first selected row is its eda, which together with the
                    // table number from the tab Tag identifies the row.
                    ClassKojinData.DoDelete(DisplayedKojinCd, Convert.ToInt32(tabControl1.SelectedTab.Tag), Convert.ToInt32(myListView.SelectedItems[0].SubItems[0].Text));
                    GetData();
                    ClassLog.Write(FormMain.GlobalCon, Program.User_id, System.Net.Dns.GetHostName(), ClassKojinData.GetTableNameE(int.Parse(tabControl1.SelectedTab.Tag.ToString())) + " : Delete at " + DisplayedKojinCd);
                }
            }
            else
            {
                MessageBox.Show("一覧から選択してください");
            }
        }

        /// <summary>
        /// Only records the chosen path; the file is checked in okInput and stored in UpdateImage.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBoxFace.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// On the master tab, asks for a new person code and leaves the empty form in add mode for
        /// OK to insert. On other tabs, opens FormDetail to add a row for the displayed person and
        /// then returns to browse.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            textBoxFace.Text = "";
            // Add mode is entered before either dialog, so the navigation buttons stay disabled
            // while it is open.
            CurrMode("add");

            if (tabControl1.SelectedTab == TPKMaster)
            {
                using (FormNewKaiinCd tmpFom = new FormNewKaiinCd())
                {
                    if (tmpFom.ShowDialog() == DialogResult.Cancel)
                    {
                        // A cancelled code dialog drops straight back to browse mode without
                        // changing the display.
                        CurrMode("browse");
                    }
                    else
                    {
                        this.ClearWindow();
                        // The form is cleared first, since ClearWindow also blanks the code box,
                        // and then the new code is put in the box, where UpdateData and
                        // UpdateImage read it.
                        this.textBoxKojinCd.Text = tmpFom.Kojin_cd;
                    }
                }
            }
            else
            {
                using (FormDetail EditKojinData = new FormDetail())
                {
                    EditKojinData.Table_no = Convert.ToInt32(tabControl1.SelectedTab.Tag);
                    EditKojinData.Mode = "add";
                    // FormDetail gets the displayed person's code from the list.
                    EditKojinData.Kojin_cd = DisplayedKojinCd;
                    EditKojinData.ShowDialog();
                    CurrMode("browse");
                }

                GetData();
            }
        }

        #region データの更新
        /// <summary>
        /// Writes the master tab to kmaster: insert in add mode, update by person code in change
        /// mode. It acts only while the master tab is selected. The OK button that calls it is
        /// enabled only in those two modes.
        /// </summary>
        private void UpdateData()
        {
            string tmpSQL = "";
            if (tabControl1.SelectedTab == TPKMaster)
            {
                #region データベースの更新
                if (FCurrMode == "add")
                {
                    tmpSQL = "insert into kmaster ( kojin_cd, sei, mei, ksei, kmei, rsei, rmei, sex, birthday, ageyy, agemm, joindate, keizokuyy, keizokumm, quitdate, quitreason, syain_kubun, join_kubun, mail, my_number ) values ( :kojin_cd, :sei, :mei, :ksei, :kmei, :rsei, :rmei, :sex, :birthday, :ageyy, :agemm, :joindate, :keizokuyy, :keizokumm, :quitdate, :quitreason, :syain_kubun, :join_kubun, :mail, :my_number ) ";
                }
                else if (FCurrMode == "change")
                {
                    tmpSQL = "update kmaster set sei = :sei, mei = :mei, ksei = :ksei, kmei = :kmei, rsei = :rsei, rmei = :rmei, sex = :sex, birthday = :birthday, ageyy = :ageyy, agemm = :agemm, joindate = :joindate, keizokuyy = :keizokuyy, keizokumm = :keizokumm, quitdate = :quitdate, quitreason = :quitreason, syain_kubun = :syain_kubun, join_kubun = :join_kubun, mail = :mail, my_number = :my_number where kojin_cd = :kojin_cd ";
                }
                
                // Both statements use the same parameter names, so one parameter setup serves
                // either one.
                using (NpgsqlCommand tmpCmd = new NpgsqlCommand(tmpSQL, FormMain.GlobalCon))
                {
                    tmpCmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("sei", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("mei", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("ksei", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("kmei", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("rsei", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("rmei", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("sex", NpgsqlDbType.Integer));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("birthday", NpgsqlDbType.Date));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("ageyy", NpgsqlDbType.Integer));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("agemm", NpgsqlDbType.Integer));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("joindate", NpgsqlDbType.Date));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("keizokuyy", NpgsqlDbType.Integer));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("keizokumm", NpgsqlDbType.Integer));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("quitdate", NpgsqlDbType.Date));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("quitreason", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("syain_kubun", NpgsqlDbType.Integer));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("join_kubun", NpgsqlDbType.Integer));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("mail", NpgsqlDbType.Text));
                    tmpCmd.Parameters.Add(new NpgsqlParameter("my_number", NpgsqlDbType.Text));

                    // The key comes from the code box: in add mode it holds the new code from
                    // FormNewKaiinCd, and in change mode GetData has reloaded it from the list.
                    tmpCmd.Parameters["kojin_cd"].Value = textBoxKojinCd.Text;
                    tmpCmd.Parameters["sei"].Value = ZTBSei.Value;
                    tmpCmd.Parameters["mei"].Value = ZTBMei.Value;
                    tmpCmd.Parameters["ksei"].Value = ZTBKSei.Value;
                    tmpCmd.Parameters["kmei"].Value = ZTBKMei.Value;
                    tmpCmd.Parameters["rsei"].Value = ZTBRSei.Value;
                    tmpCmd.Parameters["rmei"].Value = ZTBRMei.Value;
                    tmpCmd.Parameters["my_number"].Value = ZTBMyNumber.Value;
                    // Male is stored as 1; anything else, including neither button checked, is
                    // stored as 2.
                    if (RBMale.Checked)
                    {
                        tmpCmd.Parameters["sex"].Value = 1;
                    }
                    else
                    {
                        tmpCmd.Parameters["sex"].Value = 2;
                    }

                    // The zMinDate placeholder is stored as null, not as a real date.
                    if (ZTBBirthday.Value == ClassUtils.zMinDate)
                    {
                        tmpCmd.Parameters["birthday"].Value = System.DBNull.Value;
                    }
                    else
                    {
                        tmpCmd.Parameters["birthday"].Value = ZTBBirthday.Value;
                    }
                    // Age and tenure are saved as computed when OK was pressed, not recomputed in
                    // the database.
                    tmpCmd.Parameters["ageyy"].Value = ClassUtils.Int32Val(ZTBAgeYY.Value);
                    tmpCmd.Parameters["agemm"].Value = ClassUtils.Int32Val(ZTBAgeMM.Value);

                    // An unchecked picker means no date and is stored as null.
                    if (ZTBJoinDate.Checked)
                    {
                        tmpCmd.Parameters["joindate"].Value = ZTBJoinDate.Value;
                    }
                    else
                    {
                        tmpCmd.Parameters["joindate"].Value = System.DBNull.Value;
                    }
                    tmpCmd.Parameters["keizokuyy"].Value = ClassUtils.Int32Val(ZTBKeizokuYY.Value);
                    tmpCmd.Parameters["keizokumm"].Value = ClassUtils.Int32Val(ZTBKeizokuMM.Value);

                    if (ZTBQuitDate.Checked)
                    {
                        tmpCmd.Parameters["quitdate"].Value = ZTBQuitDate.Value;
                    }
                    else
                    {
                        tmpCmd.Parameters["quitdate"].Value = System.DBNull.Value;
                    }
                    tmpCmd.Parameters["quitreason"].Value = ZTBQuitReason.Value;
                    // The combos give their item numbers, which match the item_no that MakeSQL's
                    // lookup joins use.
                    tmpCmd.Parameters["syain_kubun"].Value = ZCB_syain_kubun.Selected_item_no;
                    tmpCmd.Parameters["join_kubun"].Value = ZCB_join_kubun.Selected_item_no;
                    tmpCmd.Parameters["mail"].Value = ZTBMail.Value;

                    tmpCmd.ExecuteNonQuery();
                }
                #endregion
            }
        }

        /// <summary>
        /// Replaces or removes the stored face photo in one transaction. It runs after UpdateData,
        /// so in add mode the kmaster row already exists before image_face is set. It does nothing
        /// when no file was chosen and deletion was not requested.
        /// </summary>
        private void UpdateImage() {
            #region UpdateImage
            // With no file and no delete request, the stored photo is left as it is.
            if (textBoxFace.Text == "" && CBFaceDelete.Checked == false)
            {
                return;
            }

            uint oldOid = 0;
            uint newOid = 0;

            // Npgsql's large-object operations have to run inside a transaction. Keeping them in
            // the same transaction as the kmaster update means a failure rolls back both.
            using (var tran = FormMain.GlobalCon.BeginTransaction())
            {
                try
                {
                    using (var tmpCmd = new NpgsqlCommand("select image_face from kmaster where kojin_cd = :kojin_cd", FormMain.GlobalCon, tran))
                    {
                        tmpCmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
                        tmpCmd.Parameters["kojin_cd"].Value = textBoxKojinCd.Text;

                        // The previous oid is read first, so it can be unlinked once the new one
                        // is in place.
                        oldOid = (uint)ClassUtils.Int32Val(tmpCmd.ExecuteScalar());
                    }

                    if (CBFaceDelete.Checked == false)
                    {
                        var lom = new NpgsqlLargeObjectManager(FormMain.GlobalCon);

                        // Passing 0 lets the server choose the new object's oid. When deleting, no
                        // object is created and newOid stays 0, which clears image_face.
                        newOid = lom.Create(0u);

                        using (var s = lom.OpenReadWrite(newOid))
                        {
                            // The file's bytes are copied unchanged; okInput has already checked
                            // its type, size and readability.
                            using (var fs = File.OpenRead(this.textBoxFace.Text))
                            {
                                fs.CopyTo(s);
                            }
                        }
                    }

                    using (var tmpCmd = new NpgsqlCommand(
                        "update kmaster set image_face = :image_face where kojin_cd = :kojin_cd",
                        FormMain.GlobalCon,
                        tran))
                    {
                        tmpCmd.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
                        tmpCmd.Parameters.Add(new NpgsqlParameter("image_face", NpgsqlDbType.Oid));

                        tmpCmd.Parameters["kojin_cd"].Value = textBoxKojinCd.Text;
                        // Zero here means no photo, as GetImageFace also treats it.
                        tmpCmd.Parameters["image_face"].Value = newOid;

                        tmpCmd.ExecuteNonQuery();
                    }

                    // The old object is removed only when there was one, it differs from the new
                    // one, and it still exists, so one that has already gone does not abort the
                    // save.
                    if (oldOid > 0 && oldOid != newOid && ClassKojinData.ExistsOid(oldOid))
                    {
                        var lom = new NpgsqlLargeObjectManager(FormMain.GlobalCon);
                        lom.Unlink(oldOid);
                    }

                    tran.Commit();
                }
                catch
                {
                    // After the rollback, any new object that still exists is unlinked in its own
                    // transaction. Errors there are swallowed so that the original exception is
                    // the one rethrown.
                    tran.Rollback();
                    if (newOid > 0)
                    {
                        try
                        {
                            if (ClassKojinData.ExistsOid(newOid))
                            {
                                using (var tran2 = FormMain.GlobalCon.BeginTransaction())
                                {
                                    var lom = new NpgsqlLargeObjectManager(FormMain.GlobalCon);
                                    lom.Unlink(newOid);
                                    tran2.Commit();
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The original exception reaches buttonKMasterOK_Click, whose remaining steps
                    // (logging, reload, browse mode) are then skipped.
                    throw;
                }
            }
        #endregion
        }

        #endregion

        /// <summary>
        /// Leaving the edit reloads the record from the database, which discards whatever was
        /// typed.
        /// </summary>
        private void buttonKMasterCancel_Click(object sender, EventArgs e)
        {
            CurrMode("browse");
            // 編集前の表示に戻す
            GetData();
        }

        /// <summary>
        /// Checks a photo file in this order: existence, extension, size, and whether it can be
        /// decoded. The first failure sets the message and returns false.
        /// </summary>
        private bool ValidateFaceImageFile(string filePath, out string message)
        {
            message = "";

            if (!System.IO.File.Exists(filePath))
            {
                message = "イメージファイルが見つかりません";
                return false;
            }

            string ext = System.IO.Path.GetExtension(filePath).ToLowerInvariant();
            if (ext != ".jpg" && ext != ".jpeg" && ext != ".png" && ext != ".bmp")
            {
                message = "画像ファイルは jpg / jpeg / png / bmp のみ選択できます";
                return false;
            }

            var fi = new System.IO.FileInfo(filePath);
            // The limit is 1,048,576 bytes; a file one byte larger is rejected.
            const long maxBytes = 1024 * 1024;
            if (fi.Length > maxBytes)
            {
                message = "画像ファイルサイズは 1MB 以下にしてください";
                return false;
            }

            try
            {
                // The image is decoded with data validation only to prove it is readable, and then
                // disposed at once; nothing from it is kept.
                using (var fs = System.IO.File.OpenRead(filePath))
                using (var img = System.Drawing.Image.FromStream(
                    fs,
                    useEmbeddedColorManagement: false,
                    validateImageData: true))
                {
                }
            }
            catch
            {
                message = "画像ファイルとして読み込めません（破損または未対応形式です）";
                return false;
            }

            return true;
        }

        #region 入力データのチェック
        /// <summary>
        /// Runs before any write. The photo file is checked only when one is given and deletion is
        /// not requested, and the personal number is checked every time.
        /// </summary>
        private bool okInput()
        {
            string rr, rrYM;

            if (this.CBFaceDelete.Checked == false)
            {
                if (this.textBoxFace.Text != "")
                {
                    if (!ValidateFaceImageFile(this.textBoxFace.Text, out rrYM))
                    {
                        MessageBox.Show(rrYM);
                        return false;
                    }
                }
            }

            // ChkMyNumber returns an empty string when the number is accepted; any other text is
            // shown as the error.
            rr = ClassKojinData.ChkMyNumber(ZTBMyNumber.Text);
            if (rr != "")
            {
                MessageBox.Show(rr);
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Saves the master tab: validate, write the record, then the photo, log, reload the list,
        /// return to browse, and show the saved person.
        /// </summary>
        private void buttonKMasterOK_Click(object sender, EventArgs e)
        {

            if (okInput() == false)
            {
                return;
            }

            // The code is copied now, because the reload and redisplay below clear the code box.
            string tmpKojinCd = this.textBoxKojinCd.Text;



            
            // Record first, photo second: UpdateImage updates an existing kmaster row, which a new
            // person has only after the insert.
            UpdateData();
            UpdateImage();
            CBFaceDelete.Checked = false;

            // Logged before CurrMode resets FCurrMode, so the entry still says add or change.
            ClassLog.Write(
                FormMain.GlobalCon,
                Program.User_id,
                System.Net.Dns.GetHostName(),
                "KMaster : " + FCurrMode + " at " + tmpKojinCd.ToString());

            // Reloading picks up a newly added person and any changes to name or filter.
            GetKojinList();

            CurrMode("browse");
            // Returns to the saved person. If the current filter does not include them, the
            // not-found message appears and the current position is shown instead.
            SeekKojinList(tmpKojinCd);
        }

        
        /// <summary>
        /// On the master tab, switches the form to in-place editing. On other tabs, opens
        /// FormDetail for the selected row's eda and returns to browse when it closes.
        /// </summary>
        private void buttonChange_Click(object sender, EventArgs e)
        {
            textBoxFace.Text = "";

            if (tabControl1.SelectedTab == TPKMaster)
            {
                // The code box may hold a code typed for a search, so the displayed person is
                // reloaded before it is edited.
                GetData();
                CurrMode("change");
            }
            else
            {
                if (this.myListView.SelectedItems.Count > 0)
                {
                    // Change mode disables navigation while the dialog is open; the record is
                    // reloaded afterwards and browse mode returns.
                    CurrMode("change");

                    using (FormDetail EditKojinData = new FormDetail())
                    {
                        EditKojinData.Table_no = Convert.ToInt32(tabControl1.SelectedTab.Tag);
                        EditKojinData.Mode = "change";

                        EditKojinData.Kojin_cd = DisplayedKojinCd;
                        // The selected row's first cell is its eda, which tells FormDetail which
                        // row to edit.
                        EditKojinData.Eda = Convert.ToInt32(myListView.SelectedItems[0].SubItems[0].Text);

                        EditKojinData.ShowDialog();
                        GetData();
                        CurrMode("browse");
                    }
                }
                else
                {
                    MessageBox.Show("一覧から選択してください");
                }
            }
        }

        /// <summary>
        /// Kana-surname search: replaces this user's rows in kensaku_kekka with every person whose
        /// ksei contains the typed text, then switches to the search-result list. Blank input does
        /// nothing.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (this.textBoxKanaKensaku.Text.Trim().Length == 0)
            {
                return;
            }

            // This user's previous results are removed first, so only the new search's rows
            // remain.
            using (NpgsqlCommand tmpCmd = new NpgsqlCommand("delete from kensaku_kekka where user_id = :user_id", FormMain.GlobalCon))
            {
                tmpCmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
                tmpCmd.Parameters["user_id"].Value = Program.User_id;
                tmpCmd.ExecuteNonQuery();
            }

            using (NpgsqlCommand tmpCmd = new NpgsqlCommand("insert into kensaku_kekka (user_id, kensaku_no, kojin_cd) select :user_id, :kensaku_no, kojin_cd from kmaster where ksei like :keyword order by kojin_cd ", FormMain.GlobalCon))
            {
                tmpCmd.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
                tmpCmd.Parameters.Add(new NpgsqlParameter("kensaku_no", NpgsqlDbType.Integer));
                tmpCmd.Parameters.Add(new NpgsqlParameter("keyword", NpgsqlDbType.Text));
                tmpCmd.Parameters["user_id"].Value = Program.User_id;
                tmpCmd.Parameters["kensaku_no"].Value = 0;
                // The text is wrapped in % for a contains match; a % or _ typed by the user also
                // acts as a LIKE wildcard.
                tmpCmd.Parameters["keyword"].Value = "%" + textBoxKanaKensaku.Text + "%";
                tmpCmd.ExecuteNonQuery();
            }

            // If RBKensaku was already checked, no CheckedChanged fires, so the list is reloaded
            // explicitly in every case.
            RBKensaku.Checked = true;
            GetKojinList();
            GetData();
        }

        /// <summary>
        /// Enter in the kana box runs the same search as the button.
        /// </summary>
        private void textBoxKanaKensaku_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                button2.PerformClick();
            }
        }
    }
}
