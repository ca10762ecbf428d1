namespace Fenroza.com.Zebra7.EditData.KojinDataMente
{
    partial class FormKojinDataMente
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormKojinDataMente));
            this.buttonClose = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TPKMaster = new System.Windows.Forms.TabPage();
            this.label_my_number = new System.Windows.Forms.Label();
            this.ZTBMyNumber = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBQuitDate = new System.Windows.Forms.DateTimePicker();
            this.ZTBMail = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.label_mail = new System.Windows.Forms.Label();
            this.ZCB_join_kubun = new Fenroza.com.Zebra7.UserControls.zComboBox();
            this.ZCB_syain_kubun = new Fenroza.com.Zebra7.UserControls.zComboBox();
            this.ZTBJoinDate = new System.Windows.Forms.DateTimePicker();
            this.ZTBBirthday = new System.Windows.Forms.DateTimePicker();
            this.label_rmei = new System.Windows.Forms.Label();
            this.label_kmei = new System.Windows.Forms.Label();
            this.label_kinzokiumm = new System.Windows.Forms.Label();
            this.label_kinzokuyy = new System.Windows.Forms.Label();
            this.label_agemm = new System.Windows.Forms.Label();
            this.label_quit_reason = new System.Windows.Forms.Label();
            this.label_join_kubun = new System.Windows.Forms.Label();
            this.label_syain_kubun = new System.Windows.Forms.Label();
            this.label_quitdate = new System.Windows.Forms.Label();
            this.label_joindate = new System.Windows.Forms.Label();
            this.label_ageyy = new System.Windows.Forms.Label();
            this.label_birthday = new System.Windows.Forms.Label();
            this.label_sex = new System.Windows.Forms.Label();
            this.label_rsei = new System.Windows.Forms.Label();
            this.label_ksei = new System.Windows.Forms.Label();
            this.label_mei = new System.Windows.Forms.Label();
            this.label_sei = new System.Windows.Forms.Label();
            this.ZTBKeizokuMM = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBKeizokuYY = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBAgeMM = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBAgeYY = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBQuitReason = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBRMei = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBKMei = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBMei = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBRSei = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBKSei = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.ZTBSei = new Fenroza.com.Zebra7.UserControls.zTextBox();
            this.panelSex = new System.Windows.Forms.Panel();
            this.RBFemale = new System.Windows.Forms.RadioButton();
            this.RBMale = new System.Windows.Forms.RadioButton();
            this.pictureBoxFace = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CBFaceDelete = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxFace = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonKMasterCancel = new System.Windows.Forms.Button();
            this.buttonKMasterOK = new System.Windows.Forms.Button();
            this.TPKAddr = new System.Windows.Forms.TabPage();
            this.TPKHaizoku = new System.Windows.Forms.TabPage();
            this.TPKyakusyoku = new System.Windows.Forms.TabPage();
            this.TPKshikaku = new System.Windows.Forms.TabPage();
            this.TPKkazoku = new System.Windows.Forms.TabPage();
            this.TPKmenkyo = new System.Windows.Forms.TabPage();
            this.TPKgakureki = new System.Windows.Forms.TabPage();
            this.TPKkenshin = new System.Windows.Forms.TabPage();
            this.TPKbangou = new System.Windows.Forms.TabPage();
            this.TPKshinkoku = new System.Windows.Forms.TabPage();
            this.TPKkouka = new System.Windows.Forms.TabPage();
            this.TPKmoney = new System.Windows.Forms.TabPage();
            this.TPKFree1 = new System.Windows.Forms.TabPage();
            this.TPKFree2 = new System.Windows.Forms.TabPage();
            this.TPKFree3 = new System.Windows.Forms.TabPage();
            this.TPKFree4 = new System.Windows.Forms.TabPage();
            this.TPKFree5 = new System.Windows.Forms.TabPage();
            this.TPKFree6 = new System.Windows.Forms.TabPage();
            this.TPKFree7 = new System.Windows.Forms.TabPage();
            this.TPKFree8 = new System.Windows.Forms.TabPage();
            this.TPKCalc = new System.Windows.Forms.TabPage();
            this.labelKojin_no = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxKojinCd = new System.Windows.Forms.TextBox();
            this.textBoxShimei = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.RBKensaku = new System.Windows.Forms.RadioButton();
            this.RBAll = new System.Windows.Forms.RadioButton();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonChange = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelTotal = new System.Windows.Forms.Label();
            this.textBoxCurrPos = new System.Windows.Forms.TextBox();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.textBoxKanaKensaku = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.TPKMaster.SuspendLayout();
            this.panelSex.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFace)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.buttonClose.Location = new System.Drawing.Point(871, 669);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(100, 31);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.tabControl1.Controls.Add(this.TPKMaster);
            this.tabControl1.Controls.Add(this.TPKAddr);
            this.tabControl1.Controls.Add(this.TPKHaizoku);
            this.tabControl1.Controls.Add(this.TPKyakusyoku);
            this.tabControl1.Controls.Add(this.TPKshikaku);
            this.tabControl1.Controls.Add(this.TPKkazoku);
            this.tabControl1.Controls.Add(this.TPKmenkyo);
            this.tabControl1.Controls.Add(this.TPKgakureki);
            this.tabControl1.Controls.Add(this.TPKkenshin);
            this.tabControl1.Controls.Add(this.TPKbangou);
            this.tabControl1.Controls.Add(this.TPKshinkoku);
            this.tabControl1.Controls.Add(this.TPKkouka);
            this.tabControl1.Controls.Add(this.TPKmoney);
            this.tabControl1.Controls.Add(this.TPKFree1);
            this.tabControl1.Controls.Add(this.TPKFree2);
            this.tabControl1.Controls.Add(this.TPKFree3);
            this.tabControl1.Controls.Add(this.TPKFree4);
            this.tabControl1.Controls.Add(this.TPKFree5);
            this.tabControl1.Controls.Add(this.TPKFree6);
            this.tabControl1.Controls.Add(this.TPKFree7);
            this.tabControl1.Controls.Add(this.TPKFree8);
            this.tabControl1.Controls.Add(this.TPKCalc);
            this.tabControl1.Location = new System.Drawing.Point(12, 45);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(959, 607);
            this.tabControl1.TabIndex = 1;
            // 
            // TPKMaster
            // 
            this.TPKMaster.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TPKMaster.Controls.Add(this.label_my_number);
            this.TPKMaster.Controls.Add(this.ZTBMyNumber);
            this.TPKMaster.Controls.Add(this.ZTBQuitDate);
            this.TPKMaster.Controls.Add(this.ZTBMail);
            this.TPKMaster.Controls.Add(this.label_mail);
            this.TPKMaster.Controls.Add(this.ZCB_join_kubun);
            this.TPKMaster.Controls.Add(this.ZCB_syain_kubun);
            this.TPKMaster.Controls.Add(this.ZTBJoinDate);
            this.TPKMaster.Controls.Add(this.ZTBBirthday);
            this.TPKMaster.Controls.Add(this.label_rmei);
            this.TPKMaster.Controls.Add(this.label_kmei);
            this.TPKMaster.Controls.Add(this.label_kinzokiumm);
            this.TPKMaster.Controls.Add(this.label_kinzokuyy);
            this.TPKMaster.Controls.Add(this.label_agemm);
            this.TPKMaster.Controls.Add(this.label_quit_reason);
            this.TPKMaster.Controls.Add(this.label_join_kubun);
            this.TPKMaster.Controls.Add(this.label_syain_kubun);
            this.TPKMaster.Controls.Add(this.label_quitdate);
            this.TPKMaster.Controls.Add(this.label_joindate);
            this.TPKMaster.Controls.Add(this.label_ageyy);
            this.TPKMaster.Controls.Add(this.label_birthday);
            this.TPKMaster.Controls.Add(this.label_sex);
            this.TPKMaster.Controls.Add(this.label_rsei);
            this.TPKMaster.Controls.Add(this.label_ksei);
            this.TPKMaster.Controls.Add(this.label_mei);
            this.TPKMaster.Controls.Add(this.label_sei);
            this.TPKMaster.Controls.Add(this.ZTBKeizokuMM);
            this.TPKMaster.Controls.Add(this.ZTBKeizokuYY);
            this.TPKMaster.Controls.Add(this.ZTBAgeMM);
            this.TPKMaster.Controls.Add(this.ZTBAgeYY);
            this.TPKMaster.Controls.Add(this.ZTBQuitReason);
            this.TPKMaster.Controls.Add(this.ZTBRMei);
            this.TPKMaster.Controls.Add(this.ZTBKMei);
            this.TPKMaster.Controls.Add(this.ZTBMei);
            this.TPKMaster.Controls.Add(this.ZTBRSei);
            this.TPKMaster.Controls.Add(this.ZTBKSei);
            this.TPKMaster.Controls.Add(this.ZTBSei);
            this.TPKMaster.Controls.Add(this.panelSex);
            this.TPKMaster.Controls.Add(this.pictureBoxFace);
            this.TPKMaster.Controls.Add(this.groupBox1);
            this.TPKMaster.Controls.Add(this.buttonKMasterCancel);
            this.TPKMaster.Controls.Add(this.buttonKMasterOK);
            this.TPKMaster.Location = new System.Drawing.Point(4, 26);
            this.TPKMaster.Name = "TPKMaster";
            this.TPKMaster.Padding = new System.Windows.Forms.Padding(3);
            this.TPKMaster.Size = new System.Drawing.Size(951, 577);
            this.TPKMaster.TabIndex = 0;
            this.TPKMaster.Text = "tabPage1";
            this.TPKMaster.UseVisualStyleBackColor = true;
            // 
            // label_my_number
            // 
            this.label_my_number.Location = new System.Drawing.Point(363, 175);
            this.label_my_number.Name = "label_my_number";
            this.label_my_number.Size = new System.Drawing.Size(120, 20);
            this.label_my_number.TabIndex = 23;
            this.label_my_number.Text = "マイナンバー";
            this.label_my_number.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ZTBMyNumber
            // 
            this.ZTBMyNumber.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBMyNumber.Location = new System.Drawing.Point(489, 171);
            this.ZTBMyNumber.Name = "ZTBMyNumber";
            this.ZTBMyNumber.Size = new System.Drawing.Size(165, 23);
            this.ZTBMyNumber.TabIndex = 22;
            this.ZTBMyNumber.Value = null;
            // 
            // ZTBQuitDate
            // 
            this.ZTBQuitDate.Location = new System.Drawing.Point(180, 298);
            this.ZTBQuitDate.Name = "ZTBQuitDate";
            this.ZTBQuitDate.ShowCheckBox = true;
            this.ZTBQuitDate.Size = new System.Drawing.Size(165, 23);
            this.ZTBQuitDate.TabIndex = 13;
            this.ZTBQuitDate.Validated += new System.EventHandler(this.ZTBQuitDate_Validated);
            // 
            // ZTBMail
            // 
            this.ZTBMail.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBMail.Location = new System.Drawing.Point(180, 387);
            this.ZTBMail.Name = "ZTBMail";
            this.ZTBMail.Size = new System.Drawing.Size(474, 23);
            this.ZTBMail.TabIndex = 17;
            this.ZTBMail.Value = null;
            // 
            // label_mail
            // 
            this.label_mail.Location = new System.Drawing.Point(54, 390);
            this.label_mail.Name = "label_mail";
            this.label_mail.Size = new System.Drawing.Size(120, 20);
            this.label_mail.TabIndex = 21;
            this.label_mail.Text = "メール";
            this.label_mail.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ZCB_join_kubun
            // 
            this.ZCB_join_kubun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZCB_join_kubun.FormattingEnabled = true;
            this.ZCB_join_kubun.Location = new System.Drawing.Point(489, 343);
            this.ZCB_join_kubun.Name = "ZCB_join_kubun";
            this.ZCB_join_kubun.Selected_item_name = "";
            this.ZCB_join_kubun.Selected_item_no = -1;
            this.ZCB_join_kubun.Size = new System.Drawing.Size(165, 24);
            this.ZCB_join_kubun.TabIndex = 16;
            // 
            // ZCB_syain_kubun
            // 
            this.ZCB_syain_kubun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZCB_syain_kubun.FormattingEnabled = true;
            this.ZCB_syain_kubun.Location = new System.Drawing.Point(180, 342);
            this.ZCB_syain_kubun.Name = "ZCB_syain_kubun";
            this.ZCB_syain_kubun.Selected_item_name = "";
            this.ZCB_syain_kubun.Selected_item_no = -1;
            this.ZCB_syain_kubun.Size = new System.Drawing.Size(165, 24);
            this.ZCB_syain_kubun.TabIndex = 15;
            // 
            // ZTBJoinDate
            // 
            this.ZTBJoinDate.Location = new System.Drawing.Point(180, 255);
            this.ZTBJoinDate.Name = "ZTBJoinDate";
            this.ZTBJoinDate.ShowCheckBox = true;
            this.ZTBJoinDate.Size = new System.Drawing.Size(165, 23);
            this.ZTBJoinDate.TabIndex = 10;
            this.ZTBJoinDate.Validated += new System.EventHandler(this.ZTBJoinDate_Validated);
            // 
            // ZTBBirthday
            // 
            this.ZTBBirthday.Location = new System.Drawing.Point(180, 212);
            this.ZTBBirthday.Name = "ZTBBirthday";
            this.ZTBBirthday.Size = new System.Drawing.Size(165, 23);
            this.ZTBBirthday.TabIndex = 7;
            this.ZTBBirthday.Validated += new System.EventHandler(this.ZTBBirthday_Validated);
            // 
            // label_rmei
            // 
            this.label_rmei.Location = new System.Drawing.Point(363, 131);
            this.label_rmei.Name = "label_rmei";
            this.label_rmei.Size = new System.Drawing.Size(120, 20);
            this.label_rmei.TabIndex = 5;
            this.label_rmei.Text = "ローマ字名";
            this.label_rmei.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_kmei
            // 
            this.label_kmei.Location = new System.Drawing.Point(363, 88);
            this.label_kmei.Name = "label_kmei";
            this.label_kmei.Size = new System.Drawing.Size(120, 20);
            this.label_kmei.TabIndex = 5;
            this.label_kmei.Text = "カナ名";
            this.label_kmei.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_kinzokiumm
            // 
            this.label_kinzokiumm.Location = new System.Drawing.Point(532, 260);
            this.label_kinzokiumm.Name = "label_kinzokiumm";
            this.label_kinzokiumm.Size = new System.Drawing.Size(120, 20);
            this.label_kinzokiumm.TabIndex = 5;
            this.label_kinzokiumm.Text = "勤続年数・月";
            this.label_kinzokiumm.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_kinzokuyy
            // 
            this.label_kinzokuyy.Location = new System.Drawing.Point(363, 260);
            this.label_kinzokuyy.Name = "label_kinzokuyy";
            this.label_kinzokuyy.Size = new System.Drawing.Size(120, 20);
            this.label_kinzokuyy.TabIndex = 5;
            this.label_kinzokuyy.Text = "勤続年数・年";
            this.label_kinzokuyy.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_agemm
            // 
            this.label_agemm.Location = new System.Drawing.Point(532, 217);
            this.label_agemm.Name = "label_agemm";
            this.label_agemm.Size = new System.Drawing.Size(120, 20);
            this.label_agemm.TabIndex = 5;
            this.label_agemm.Text = "年齢・月";
            this.label_agemm.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_quit_reason
            // 
            this.label_quit_reason.Location = new System.Drawing.Point(363, 303);
            this.label_quit_reason.Name = "label_quit_reason";
            this.label_quit_reason.Size = new System.Drawing.Size(120, 20);
            this.label_quit_reason.TabIndex = 5;
            this.label_quit_reason.Text = "退職事由";
            this.label_quit_reason.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_join_kubun
            // 
            this.label_join_kubun.Location = new System.Drawing.Point(363, 346);
            this.label_join_kubun.Name = "label_join_kubun";
            this.label_join_kubun.Size = new System.Drawing.Size(120, 20);
            this.label_join_kubun.TabIndex = 5;
            this.label_join_kubun.Text = "採用区分";
            this.label_join_kubun.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_syain_kubun
            // 
            this.label_syain_kubun.Location = new System.Drawing.Point(54, 346);
            this.label_syain_kubun.Name = "label_syain_kubun";
            this.label_syain_kubun.Size = new System.Drawing.Size(120, 20);
            this.label_syain_kubun.TabIndex = 5;
            this.label_syain_kubun.Text = "社員区分";
            this.label_syain_kubun.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_quitdate
            // 
            this.label_quitdate.Location = new System.Drawing.Point(54, 303);
            this.label_quitdate.Name = "label_quitdate";
            this.label_quitdate.Size = new System.Drawing.Size(120, 20);
            this.label_quitdate.TabIndex = 5;
            this.label_quitdate.Text = "退職日";
            this.label_quitdate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_joindate
            // 
            this.label_joindate.Location = new System.Drawing.Point(54, 260);
            this.label_joindate.Name = "label_joindate";
            this.label_joindate.Size = new System.Drawing.Size(120, 20);
            this.label_joindate.TabIndex = 5;
            this.label_joindate.Text = "入社日";
            this.label_joindate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_ageyy
            // 
            this.label_ageyy.Location = new System.Drawing.Point(363, 217);
            this.label_ageyy.Name = "label_ageyy";
            this.label_ageyy.Size = new System.Drawing.Size(120, 20);
            this.label_ageyy.TabIndex = 5;
            this.label_ageyy.Text = "年齢・年";
            this.label_ageyy.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_birthday
            // 
            this.label_birthday.Location = new System.Drawing.Point(54, 217);
            this.label_birthday.Name = "label_birthday";
            this.label_birthday.Size = new System.Drawing.Size(120, 20);
            this.label_birthday.TabIndex = 5;
            this.label_birthday.Text = "生年月日";
            this.label_birthday.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_sex
            // 
            this.label_sex.Location = new System.Drawing.Point(54, 174);
            this.label_sex.Name = "label_sex";
            this.label_sex.Size = new System.Drawing.Size(120, 20);
            this.label_sex.TabIndex = 5;
            this.label_sex.Text = "性別";
            this.label_sex.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_rsei
            // 
            this.label_rsei.Location = new System.Drawing.Point(54, 131);
            this.label_rsei.Name = "label_rsei";
            this.label_rsei.Size = new System.Drawing.Size(120, 20);
            this.label_rsei.TabIndex = 5;
            this.label_rsei.Text = "ローマ字姓";
            this.label_rsei.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_ksei
            // 
            this.label_ksei.Location = new System.Drawing.Point(54, 88);
            this.label_ksei.Name = "label_ksei";
            this.label_ksei.Size = new System.Drawing.Size(120, 20);
            this.label_ksei.TabIndex = 5;
            this.label_ksei.Text = "カナ姓";
            this.label_ksei.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_mei
            // 
            this.label_mei.Location = new System.Drawing.Point(363, 45);
            this.label_mei.Name = "label_mei";
            this.label_mei.Size = new System.Drawing.Size(120, 20);
            this.label_mei.TabIndex = 5;
            this.label_mei.Text = "名";
            this.label_mei.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_sei
            // 
            this.label_sei.Location = new System.Drawing.Point(54, 45);
            this.label_sei.Name = "label_sei";
            this.label_sei.Size = new System.Drawing.Size(120, 20);
            this.label_sei.TabIndex = 5;
            this.label_sei.Text = "姓";
            this.label_sei.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ZTBKeizokuMM
            // 
            this.ZTBKeizokuMM.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBKeizokuMM.Location = new System.Drawing.Point(654, 257);
            this.ZTBKeizokuMM.Name = "ZTBKeizokuMM";
            this.ZTBKeizokuMM.Size = new System.Drawing.Size(38, 23);
            this.ZTBKeizokuMM.TabIndex = 12;
            this.ZTBKeizokuMM.Value = null;
            // 
            // ZTBKeizokuYY
            // 
            this.ZTBKeizokuYY.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBKeizokuYY.Location = new System.Drawing.Point(489, 257);
            this.ZTBKeizokuYY.Name = "ZTBKeizokuYY";
            this.ZTBKeizokuYY.Size = new System.Drawing.Size(38, 23);
            this.ZTBKeizokuYY.TabIndex = 11;
            this.ZTBKeizokuYY.Value = null;
            // 
            // ZTBAgeMM
            // 
            this.ZTBAgeMM.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBAgeMM.Location = new System.Drawing.Point(654, 214);
            this.ZTBAgeMM.Name = "ZTBAgeMM";
            this.ZTBAgeMM.Size = new System.Drawing.Size(38, 23);
            this.ZTBAgeMM.TabIndex = 9;
            this.ZTBAgeMM.Value = null;
            // 
            // ZTBAgeYY
            // 
            this.ZTBAgeYY.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBAgeYY.Location = new System.Drawing.Point(489, 214);
            this.ZTBAgeYY.Name = "ZTBAgeYY";
            this.ZTBAgeYY.Size = new System.Drawing.Size(38, 23);
            this.ZTBAgeYY.TabIndex = 8;
            this.ZTBAgeYY.Value = null;
            // 
            // ZTBQuitReason
            // 
            this.ZTBQuitReason.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBQuitReason.Location = new System.Drawing.Point(489, 300);
            this.ZTBQuitReason.Name = "ZTBQuitReason";
            this.ZTBQuitReason.Size = new System.Drawing.Size(165, 23);
            this.ZTBQuitReason.TabIndex = 14;
            this.ZTBQuitReason.Value = null;
            // 
            // ZTBRMei
            // 
            this.ZTBRMei.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBRMei.Location = new System.Drawing.Point(489, 127);
            this.ZTBRMei.Name = "ZTBRMei";
            this.ZTBRMei.Size = new System.Drawing.Size(165, 23);
            this.ZTBRMei.TabIndex = 5;
            this.ZTBRMei.Value = null;
            // 
            // ZTBKMei
            // 
            this.ZTBKMei.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBKMei.Location = new System.Drawing.Point(489, 85);
            this.ZTBKMei.Name = "ZTBKMei";
            this.ZTBKMei.Size = new System.Drawing.Size(165, 23);
            this.ZTBKMei.TabIndex = 3;
            this.ZTBKMei.Value = null;
            // 
            // ZTBMei
            // 
            this.ZTBMei.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBMei.Location = new System.Drawing.Point(489, 42);
            this.ZTBMei.Name = "ZTBMei";
            this.ZTBMei.Size = new System.Drawing.Size(165, 23);
            this.ZTBMei.TabIndex = 1;
            this.ZTBMei.Value = null;
            // 
            // ZTBRSei
            // 
            this.ZTBRSei.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBRSei.Location = new System.Drawing.Point(180, 127);
            this.ZTBRSei.Name = "ZTBRSei";
            this.ZTBRSei.Size = new System.Drawing.Size(165, 23);
            this.ZTBRSei.TabIndex = 4;
            this.ZTBRSei.Value = null;
            // 
            // ZTBKSei
            // 
            this.ZTBKSei.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBKSei.Location = new System.Drawing.Point(180, 85);
            this.ZTBKSei.Name = "ZTBKSei";
            this.ZTBKSei.Size = new System.Drawing.Size(164, 23);
            this.ZTBKSei.TabIndex = 2;
            this.ZTBKSei.Value = null;
            // 
            // ZTBSei
            // 
            this.ZTBSei.DBType = NpgsqlTypes.NpgsqlDbType.Text;
            this.ZTBSei.Location = new System.Drawing.Point(180, 42);
            this.ZTBSei.Name = "ZTBSei";
            this.ZTBSei.Size = new System.Drawing.Size(165, 23);
            this.ZTBSei.TabIndex = 0;
            this.ZTBSei.Value = null;
            // 
            // panelSex
            // 
            this.panelSex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSex.Controls.Add(this.RBFemale);
            this.panelSex.Controls.Add(this.RBMale);
            this.panelSex.Location = new System.Drawing.Point(180, 166);
            this.panelSex.Name = "panelSex";
            this.panelSex.Size = new System.Drawing.Size(165, 33);
            this.panelSex.TabIndex = 6;
            // 
            // RBFemale
            // 
            this.RBFemale.AutoSize = true;
            this.RBFemale.Location = new System.Drawing.Point(95, 6);
            this.RBFemale.Name = "RBFemale";
            this.RBFemale.Size = new System.Drawing.Size(58, 20);
            this.RBFemale.TabIndex = 1;
            this.RBFemale.TabStop = true;
            this.RBFemale.Text = "女性";
            this.RBFemale.UseVisualStyleBackColor = true;
            // 
            // RBMale
            // 
            this.RBMale.AutoSize = true;
            this.RBMale.Location = new System.Drawing.Point(14, 6);
            this.RBMale.Name = "RBMale";
            this.RBMale.Size = new System.Drawing.Size(58, 20);
            this.RBMale.TabIndex = 0;
            this.RBMale.TabStop = true;
            this.RBMale.Text = "男性";
            this.RBMale.UseVisualStyleBackColor = true;
            // 
            // pictureBoxFace
            // 
            this.pictureBoxFace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxFace.Image = ((System.Drawing.Image) ( resources.GetObject("pictureBoxFace.Image") ));
            this.pictureBoxFace.Location = new System.Drawing.Point(784, 45);
            this.pictureBoxFace.Name = "pictureBoxFace";
            this.pictureBoxFace.Size = new System.Drawing.Size(120, 160);
            this.pictureBoxFace.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxFace.TabIndex = 2;
            this.pictureBoxFace.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CBFaceDelete);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.textBoxFace);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(29, 440);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(699, 115);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "顔写真";
            // 
            // CBFaceDelete
            // 
            this.CBFaceDelete.AutoSize = true;
            this.CBFaceDelete.Location = new System.Drawing.Point(94, 79);
            this.CBFaceDelete.Name = "CBFaceDelete";
            this.CBFaceDelete.Size = new System.Drawing.Size(235, 20);
            this.CBFaceDelete.TabIndex = 3;
            this.CBFaceDelete.Text = "登録しているイメージの削除";
            this.CBFaceDelete.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(626, 50);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(43, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // textBoxFace
            // 
            this.textBoxFace.Location = new System.Drawing.Point(54, 50);
            this.textBoxFace.Name = "textBoxFace";
            this.textBoxFace.Size = new System.Drawing.Size(566, 23);
            this.textBoxFace.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(51, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(448, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "登録・差換えするイメージファイル ( 120 X 160 ピクセル )";
            // 
            // buttonKMasterCancel
            // 
            this.buttonKMasterCancel.Location = new System.Drawing.Point(837, 540);
            this.buttonKMasterCancel.Name = "buttonKMasterCancel";
            this.buttonKMasterCancel.Size = new System.Drawing.Size(108, 31);
            this.buttonKMasterCancel.TabIndex = 20;
            this.buttonKMasterCancel.Text = "キャンセル";
            this.buttonKMasterCancel.UseVisualStyleBackColor = true;
            this.buttonKMasterCancel.Click += new System.EventHandler(this.buttonKMasterCancel_Click);
            // 
            // buttonKMasterOK
            // 
            this.buttonKMasterOK.Location = new System.Drawing.Point(756, 540);
            this.buttonKMasterOK.Name = "buttonKMasterOK";
            this.buttonKMasterOK.Size = new System.Drawing.Size(75, 31);
            this.buttonKMasterOK.TabIndex = 19;
            this.buttonKMasterOK.Text = "更新";
            this.buttonKMasterOK.UseVisualStyleBackColor = true;
            this.buttonKMasterOK.Click += new System.EventHandler(this.buttonKMasterOK_Click);
            // 
            // TPKAddr
            // 
            this.TPKAddr.Location = new System.Drawing.Point(4, 26);
            this.TPKAddr.Name = "TPKAddr";
            this.TPKAddr.Padding = new System.Windows.Forms.Padding(3);
            this.TPKAddr.Size = new System.Drawing.Size(951, 577);
            this.TPKAddr.TabIndex = 1;
            this.TPKAddr.Text = "tabPage2";
            this.TPKAddr.UseVisualStyleBackColor = true;
            // 
            // TPKHaizoku
            // 
            this.TPKHaizoku.Location = new System.Drawing.Point(4, 26);
            this.TPKHaizoku.Name = "TPKHaizoku";
            this.TPKHaizoku.Size = new System.Drawing.Size(951, 577);
            this.TPKHaizoku.TabIndex = 2;
            this.TPKHaizoku.Text = "tabPage3";
            this.TPKHaizoku.UseVisualStyleBackColor = true;
            // 
            // TPKyakusyoku
            // 
            this.TPKyakusyoku.Location = new System.Drawing.Point(4, 26);
            this.TPKyakusyoku.Name = "TPKyakusyoku";
            this.TPKyakusyoku.Size = new System.Drawing.Size(951, 577);
            this.TPKyakusyoku.TabIndex = 3;
            this.TPKyakusyoku.Text = "tabPage4";
            this.TPKyakusyoku.UseVisualStyleBackColor = true;
            // 
            // TPKshikaku
            // 
            this.TPKshikaku.Location = new System.Drawing.Point(4, 26);
            this.TPKshikaku.Name = "TPKshikaku";
            this.TPKshikaku.Size = new System.Drawing.Size(951, 577);
            this.TPKshikaku.TabIndex = 4;
            this.TPKshikaku.Text = "tabPage5";
            this.TPKshikaku.UseVisualStyleBackColor = true;
            // 
            // TPKkazoku
            // 
            this.TPKkazoku.Location = new System.Drawing.Point(4, 26);
            this.TPKkazoku.Name = "TPKkazoku";
            this.TPKkazoku.Size = new System.Drawing.Size(951, 577);
            this.TPKkazoku.TabIndex = 5;
            this.TPKkazoku.Text = "tabPage6";
            this.TPKkazoku.UseVisualStyleBackColor = true;
            // 
            // TPKmenkyo
            // 
            this.TPKmenkyo.Location = new System.Drawing.Point(4, 26);
            this.TPKmenkyo.Name = "TPKmenkyo";
            this.TPKmenkyo.Size = new System.Drawing.Size(951, 577);
            this.TPKmenkyo.TabIndex = 6;
            this.TPKmenkyo.Text = "tabPage7";
            this.TPKmenkyo.UseVisualStyleBackColor = true;
            // 
            // TPKgakureki
            // 
            this.TPKgakureki.Location = new System.Drawing.Point(4, 26);
            this.TPKgakureki.Name = "TPKgakureki";
            this.TPKgakureki.Size = new System.Drawing.Size(951, 577);
            this.TPKgakureki.TabIndex = 7;
            this.TPKgakureki.Text = "tabPage8";
            this.TPKgakureki.UseVisualStyleBackColor = true;
            // 
            // TPKkenshin
            // 
            this.TPKkenshin.Location = new System.Drawing.Point(4, 26);
            this.TPKkenshin.Name = "TPKkenshin";
            this.TPKkenshin.Size = new System.Drawing.Size(951, 577);
            this.TPKkenshin.TabIndex = 8;
            this.TPKkenshin.Text = "tabPage9";
            this.TPKkenshin.UseVisualStyleBackColor = true;
            // 
            // TPKbangou
            // 
            this.TPKbangou.Location = new System.Drawing.Point(4, 26);
            this.TPKbangou.Name = "TPKbangou";
            this.TPKbangou.Size = new System.Drawing.Size(951, 577);
            this.TPKbangou.TabIndex = 9;
            this.TPKbangou.Text = "tabPage10";
            this.TPKbangou.UseVisualStyleBackColor = true;
            // 
            // TPKshinkoku
            // 
            this.TPKshinkoku.Location = new System.Drawing.Point(4, 26);
            this.TPKshinkoku.Name = "TPKshinkoku";
            this.TPKshinkoku.Size = new System.Drawing.Size(951, 577);
            this.TPKshinkoku.TabIndex = 10;
            this.TPKshinkoku.Text = "tabPage11";
            this.TPKshinkoku.UseVisualStyleBackColor = true;
            // 
            // TPKkouka
            // 
            this.TPKkouka.Location = new System.Drawing.Point(4, 26);
            this.TPKkouka.Name = "TPKkouka";
            this.TPKkouka.Size = new System.Drawing.Size(951, 577);
            this.TPKkouka.TabIndex = 11;
            this.TPKkouka.Text = "tabPage12";
            this.TPKkouka.UseVisualStyleBackColor = true;
            // 
            // TPKmoney
            // 
            this.TPKmoney.Location = new System.Drawing.Point(4, 26);
            this.TPKmoney.Name = "TPKmoney";
            this.TPKmoney.Size = new System.Drawing.Size(951, 577);
            this.TPKmoney.TabIndex = 12;
            this.TPKmoney.Text = "tabPage13";
            this.TPKmoney.UseVisualStyleBackColor = true;
            // 
            // TPKFree1
            // 
            this.TPKFree1.Location = new System.Drawing.Point(4, 26);
            this.TPKFree1.Name = "TPKFree1";
            this.TPKFree1.Size = new System.Drawing.Size(951, 577);
            this.TPKFree1.TabIndex = 13;
            this.TPKFree1.Text = "tabPage14";
            this.TPKFree1.UseVisualStyleBackColor = true;
            // 
            // TPKFree2
            // 
            this.TPKFree2.Location = new System.Drawing.Point(4, 26);
            this.TPKFree2.Name = "TPKFree2";
            this.TPKFree2.Size = new System.Drawing.Size(951, 577);
            this.TPKFree2.TabIndex = 14;
            this.TPKFree2.Text = "tabPage15";
            this.TPKFree2.UseVisualStyleBackColor = true;
            // 
            // TPKFree3
            // 
            this.TPKFree3.Location = new System.Drawing.Point(4, 26);
            this.TPKFree3.Name = "TPKFree3";
            this.TPKFree3.Size = new System.Drawing.Size(951, 577);
            this.TPKFree3.TabIndex = 15;
            this.TPKFree3.Text = "tabPage16";
            this.TPKFree3.UseVisualStyleBackColor = true;
            // 
            // TPKFree4
            // 
            this.TPKFree4.Location = new System.Drawing.Point(4, 26);
            this.TPKFree4.Name = "TPKFree4";
            this.TPKFree4.Size = new System.Drawing.Size(951, 577);
            this.TPKFree4.TabIndex = 16;
            this.TPKFree4.Text = "tabPage17";
            this.TPKFree4.UseVisualStyleBackColor = true;
            // 
            // TPKFree5
            // 
            this.TPKFree5.Location = new System.Drawing.Point(4, 26);
            this.TPKFree5.Name = "TPKFree5";
            this.TPKFree5.Size = new System.Drawing.Size(951, 577);
            this.TPKFree5.TabIndex = 17;
            this.TPKFree5.Text = "tabPage18";
            this.TPKFree5.UseVisualStyleBackColor = true;
            // 
            // TPKFree6
            // 
            this.TPKFree6.Location = new System.Drawing.Point(4, 26);
            this.TPKFree6.Name = "TPKFree6";
            this.TPKFree6.Size = new System.Drawing.Size(951, 577);
            this.TPKFree6.TabIndex = 18;
            this.TPKFree6.Text = "tabPage19";
            this.TPKFree6.UseVisualStyleBackColor = true;
            // 
            // TPKFree7
            // 
            this.TPKFree7.Location = new System.Drawing.Point(4, 26);
            this.TPKFree7.Name = "TPKFree7";
            this.TPKFree7.Size = new System.Drawing.Size(951, 577);
            this.TPKFree7.TabIndex = 19;
            this.TPKFree7.Text = "tabPage20";
            this.TPKFree7.UseVisualStyleBackColor = true;
            // 
            // TPKFree8
            // 
            this.TPKFree8.Location = new System.Drawing.Point(4, 26);
            this.TPKFree8.Name = "TPKFree8";
            this.TPKFree8.Size = new System.Drawing.Size(951, 577);
            this.TPKFree8.TabIndex = 20;
            this.TPKFree8.Text = "tabPage21";
            this.TPKFree8.UseVisualStyleBackColor = true;
            // 
            // TPKCalc
            // 
            this.TPKCalc.Location = new System.Drawing.Point(4, 26);
            this.TPKCalc.Name = "TPKCalc";
            this.TPKCalc.Size = new System.Drawing.Size(951, 577);
            this.TPKCalc.TabIndex = 21;
            this.TPKCalc.Text = "tabPage22";
            this.TPKCalc.UseVisualStyleBackColor = true;
            // 
            // labelKojin_no
            // 
            this.labelKojin_no.Location = new System.Drawing.Point(16, 15);
            this.labelKojin_no.Name = "labelKojin_no";
            this.labelKojin_no.Size = new System.Drawing.Size(130, 19);
            this.labelKojin_no.TabIndex = 2;
            this.labelKojin_no.Text = "個人番号";
            this.labelKojin_no.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(348, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "氏名";
            // 
            // textBoxKojinCd
            // 
            this.textBoxKojinCd.Location = new System.Drawing.Point(152, 12);
            this.textBoxKojinCd.Name = "textBoxKojinCd";
            this.textBoxKojinCd.Size = new System.Drawing.Size(166, 23);
            this.textBoxKojinCd.TabIndex = 3;
            this.textBoxKojinCd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxKojinCd_KeyDown);
            // 
            // textBoxShimei
            // 
            this.textBoxShimei.Location = new System.Drawing.Point(394, 12);
            this.textBoxShimei.Name = "textBoxShimei";
            this.textBoxShimei.Size = new System.Drawing.Size(279, 23);
            this.textBoxShimei.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.panel1.Controls.Add(this.RBKensaku);
            this.panel1.Controls.Add(this.RBAll);
            this.panel1.Location = new System.Drawing.Point(451, 658);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(178, 51);
            this.panel1.TabIndex = 4;
            // 
            // RBKensaku
            // 
            this.RBKensaku.AutoSize = true;
            this.RBKensaku.Location = new System.Drawing.Point(33, 28);
            this.RBKensaku.Name = "RBKensaku";
            this.RBKensaku.Size = new System.Drawing.Size(122, 20);
            this.RBKensaku.TabIndex = 1;
            this.RBKensaku.Text = "検索された人";
            this.RBKensaku.UseVisualStyleBackColor = true;
            // 
            // RBAll
            // 
            this.RBAll.AutoSize = true;
            this.RBAll.Checked = true;
            this.RBAll.Location = new System.Drawing.Point(33, 3);
            this.RBAll.Name = "RBAll";
            this.RBAll.Size = new System.Drawing.Size(58, 20);
            this.RBAll.TabIndex = 0;
            this.RBAll.TabStop = true;
            this.RBAll.Text = "全員";
            this.RBAll.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.buttonAdd.Location = new System.Drawing.Point(12, 661);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(64, 31);
            this.buttonAdd.TabIndex = 5;
            this.buttonAdd.Text = "追加";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.buttonChange.Location = new System.Drawing.Point(82, 661);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(64, 31);
            this.buttonChange.TabIndex = 5;
            this.buttonChange.Text = "修正";
            this.buttonChange.UseVisualStyleBackColor = true;
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.buttonDelete.Location = new System.Drawing.Point(152, 661);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(64, 31);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = "削除";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // labelTotal
            // 
            this.labelTotal.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.labelTotal.AutoSize = true;
            this.labelTotal.Location = new System.Drawing.Point(340, 672);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(48, 16);
            this.labelTotal.TabIndex = 6;
            this.labelTotal.Text = "/ 999";
            // 
            // textBoxCurrPos
            // 
            this.textBoxCurrPos.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.textBoxCurrPos.Location = new System.Drawing.Point(281, 669);
            this.textBoxCurrPos.Name = "textBoxCurrPos";
            this.textBoxCurrPos.Size = new System.Drawing.Size(53, 23);
            this.textBoxCurrPos.TabIndex = 7;
            this.textBoxCurrPos.Text = "999";
            this.textBoxCurrPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxCurrPos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCurrPos_KeyDown);
            // 
            // buttonPrev
            // 
            this.buttonPrev.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.buttonPrev.Location = new System.Drawing.Point(249, 665);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(36, 31);
            this.buttonPrev.TabIndex = 8;
            this.buttonPrev.Text = "≪";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ( (System.Windows.Forms.AnchorStyles) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
            this.buttonNext.Location = new System.Drawing.Point(382, 665);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(36, 31);
            this.buttonNext.TabIndex = 8;
            this.buttonNext.Text = "≫";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // textBoxKanaKensaku
            // 
            this.textBoxKanaKensaku.ImeMode = System.Windows.Forms.ImeMode.On;
            this.textBoxKanaKensaku.Location = new System.Drawing.Point(732, 11);
            this.textBoxKanaKensaku.Name = "textBoxKanaKensaku";
            this.textBoxKanaKensaku.Size = new System.Drawing.Size(127, 23);
            this.textBoxKanaKensaku.TabIndex = 9;
            this.textBoxKanaKensaku.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxKanaKensaku_KeyDown);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte) ( 128 ) ));
            this.button2.Location = new System.Drawing.Point(865, 11);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(102, 23);
            this.button2.TabIndex = 10;
            this.button2.Text = "カナ姓検索";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // FormKojinDataMente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(984, 713);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBoxKanaKensaku);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrev);
            this.Controls.Add(this.textBoxCurrPos);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonChange);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxShimei);
            this.Controls.Add(this.textBoxKojinCd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelKojin_no);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonClose);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte) ( 128 ) ));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormKojinDataMente";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "個人データメンテナンス";
            this.Load += new System.EventHandler(this.FormKojinDataMente_Load);
            this.tabControl1.ResumeLayout(false);
            this.TPKMaster.ResumeLayout(false);
            this.TPKMaster.PerformLayout();
            this.panelSex.ResumeLayout(false);
            this.panelSex.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFace)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TPKMaster;
        private System.Windows.Forms.TabPage TPKAddr;
        private System.Windows.Forms.TabPage TPKHaizoku;
        private System.Windows.Forms.TabPage TPKyakusyoku;
        private System.Windows.Forms.TabPage TPKshikaku;
        private System.Windows.Forms.TabPage TPKkazoku;
        private System.Windows.Forms.TabPage TPKmenkyo;
        private System.Windows.Forms.TabPage TPKgakureki;
        private System.Windows.Forms.TabPage TPKkenshin;
        private System.Windows.Forms.TabPage TPKbangou;
        private System.Windows.Forms.TabPage TPKshinkoku;
        private System.Windows.Forms.TabPage TPKkouka;
        private System.Windows.Forms.TabPage TPKmoney;
        private System.Windows.Forms.TabPage TPKFree1;
        private System.Windows.Forms.TabPage TPKFree2;
        private System.Windows.Forms.TabPage TPKFree3;
        private System.Windows.Forms.TabPage TPKFree4;
        private System.Windows.Forms.TabPage TPKFree5;
        private System.Windows.Forms.TabPage TPKFree6;
        private System.Windows.Forms.TabPage TPKFree7;
        private System.Windows.Forms.TabPage TPKFree8;
        private System.Windows.Forms.TabPage TPKCalc;
        private System.Windows.Forms.Label labelKojin_no;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxKojinCd;
        private System.Windows.Forms.TextBox textBoxShimei;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton RBKensaku;
        private System.Windows.Forms.RadioButton RBAll;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonChange;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.TextBox textBoxCurrPos;
        private System.Windows.Forms.Button buttonPrev;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonKMasterOK;
        private System.Windows.Forms.Button buttonKMasterCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox CBFaceDelete;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBoxFace;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.PictureBox pictureBoxFace;
        private System.Windows.Forms.Panel panelSex;
        private System.Windows.Forms.RadioButton RBFemale;
        private System.Windows.Forms.RadioButton RBMale;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBSei;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBMei;
        private System.Windows.Forms.Label label_sei;
        private System.Windows.Forms.Label label_rmei;
        private System.Windows.Forms.Label label_kmei;
        private System.Windows.Forms.Label label_rsei;
        private System.Windows.Forms.Label label_ksei;
        private System.Windows.Forms.Label label_mei;
        private Fenroza.com.Zebra7.UserControls.zComboBox ZCB_join_kubun;
        private Fenroza.com.Zebra7.UserControls.zComboBox ZCB_syain_kubun;
        private System.Windows.Forms.DateTimePicker ZTBJoinDate;
        private System.Windows.Forms.DateTimePicker ZTBBirthday;
        private System.Windows.Forms.Label label_kinzokiumm;
        private System.Windows.Forms.Label label_kinzokuyy;
        private System.Windows.Forms.Label label_agemm;
        private System.Windows.Forms.Label label_quit_reason;
        private System.Windows.Forms.Label label_join_kubun;
        private System.Windows.Forms.Label label_syain_kubun;
        private System.Windows.Forms.Label label_quitdate;
        private System.Windows.Forms.Label label_joindate;
        private System.Windows.Forms.Label label_ageyy;
        private System.Windows.Forms.Label label_birthday;
        private System.Windows.Forms.Label label_sex;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBKeizokuMM;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBKeizokuYY;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBAgeMM;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBAgeYY;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBQuitReason;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBRMei;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBKMei;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBRSei;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBKSei;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBMail;
        private System.Windows.Forms.Label label_mail;
        private System.Windows.Forms.DateTimePicker ZTBQuitDate;
        private System.Windows.Forms.TextBox textBoxKanaKensaku;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label_my_number;
        private Fenroza.com.Zebra7.UserControls.zTextBox ZTBMyNumber;
    }
}
