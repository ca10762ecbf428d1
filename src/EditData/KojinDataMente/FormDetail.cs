/*
 * Builds an edit dialog for one row of a per-person data table, creating its input controls at
 * load time from the info_field rows for Table_no. FormDetail_Load first calls GetKoumokumei,
 * which creates one control per named field and collects the column lists for the SQL. It then
 * fills those controls from kmaster in "add" mode (GetData2) or from the stored row in "change"
 * mode (GetData). The OK button checks the input, builds an insert or update from the collected
 * lists, binds one parameter per control through its Tag, runs the command, writes a log entry and
 * closes. Table_no, Mode, Kojin_cd and Eda must be set before the form loads, because every step
 * reads them.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Versioning;
using Npgsql;
using NpgsqlTypes;
using Fenroza.com.Zebra7.UserControls;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7.EditData.KojinDataMente;

[SupportedOSPlatform("windows")]
public partial class FormDetail : Form
{
    /// <summary>
    /// Table number that picks the info_field rows, the table name from
    /// ClassKojinData.GetTableNameE and the special cases: 6 for family age and death fields, 13
    /// for money formatting.
    /// </summary>
    private int FTable_no;

    /// <summary>
    /// Only "add" and "change" are acted on, in FormDetail_Load and button2_Click.
    /// </summary>
    private string FMode = "";

    /// <summary>
    /// Person code bound as :kojin_cd in every query this form runs.
    /// </summary>
    private string FKojin_cd = "";

    /// <summary>
    /// Row key used by GetData and by the update in "change" mode; "add" mode gets its key from
    /// NextEda instead.
    /// </summary>
    private int FEda;

    /// <summary>
    /// Column list built by GetKoumokumei with a leading comma on each entry, for example
    /// ",sei,ksei"; button2_Click drops the first comma with Substring(1).
    /// </summary>
    private string sql_fld = "";

    /// <summary>
    /// Placeholder list in the same order as sql_fld, for example ",:sei,:ksei".
    /// </summary>
    private string sql_val = "";

    /// <summary>
    /// Update assignments, for example ",sei = :sei"; each name must match a parameter that
    /// button2_Click adds from a control Tag.
    /// </summary>
    private string sql_update = "";

    /// <summary>
    /// Set by GetKoumokumei when the table has a my_number field, so that okInput checks that
    /// field.
    /// </summary>
    private bool my_number_f;

    public int Table_no
    {
        get
        {
            return FTable_no;
        }
        set
        {
            FTable_no = value;
        }
    }

    public string Mode
    {
        get
        {
            return FMode;
        }
        set
        {
            FMode = value;
        }
    }

    public string Kojin_cd
    {
        get
        {
            return FKojin_cd;
        }
        set
        {
            FKojin_cd = value;
        }
    }

    /// <summary>
    /// Write-only; the value is read only through FEda.
    /// </summary>
    public int Eda
    {
        set
        {
            FEda = value;
        }
    }

    /// <summary>
    /// On table 6 the age and time-since-death fields are computed on screen, so they are left out
    /// of the SQL lists and out of parameter binding. On every other table this returns false.
    /// </summary>
    private bool IsFamilyDerivedField(string fieldName)
    {
        if (FTable_no == 6)
        {
            if (!(fieldName == "ageyy") && !(fieldName == "agemm") && !(fieldName == "deathyy"))
            {
                return fieldName == "deathmm";
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches any picker whose Tag is "deathday", whatever the table is; GetKoumokumei adds the
    /// checkbox only on table 6.
    /// </summary>
    private static bool IsFamilyDeathdayPicker(DateTimePicker dtp)
    {
        if (dtp.Tag != null)
        {
            return dtp.Tag.ToString() == "deathday";
        }
        return false;
    }

    /// <summary>
    /// When unchecked, a custom format of one space makes the box look empty; when checked, the
    /// full date is shown.
    /// </summary>
    private static void UpdateFamilyDeathdayDisplayFormat(DateTimePicker dtp)
    {
        if (IsFamilyDeathdayPicker(dtp))
        {
            if (dtp.Checked)
            {
                dtp.Format = DateTimePickerFormat.Long;
                return;
            }
            dtp.Format = DateTimePickerFormat.Custom;
            dtp.CustomFormat = " ";
        }
    }

    /// <summary>
    /// Each deathday handler refreshes the display first and then the computed ages, so both follow
    /// the current checkbox state.
    /// </summary>
    private void DtpDeathday_ValueChanged(object sender, EventArgs e)
    {
        if (sender is DateTimePicker dateTimePicker)
        {
            UpdateFamilyDeathdayDisplayFormat(dateTimePicker);
        }
        UpdateFamilyCalculatedValues();
    }

    /// <summary>
    /// Choosing a date from the drop-down turns the checkbox on, so picking a date also records a
    /// death date.
    /// </summary>
    private void DtpDeathday_CloseUp(object sender, EventArgs e)
    {
        if (sender is DateTimePicker dateTimePicker)
        {
            if (!dateTimePicker.Checked)
            {
                dateTimePicker.Checked = true;
            }
            UpdateFamilyDeathdayDisplayFormat(dateTimePicker);
        }
        UpdateFamilyCalculatedValues();
    }

    /// <summary>
    /// Mouse and key handlers refresh the display and ages after direct input as well, not only
    /// when the value changes.
    /// </summary>
    private void DtpDeathday_MouseUp(object? sender, MouseEventArgs e)
    {
        if (sender is DateTimePicker dateTimePicker)
        {
            UpdateFamilyDeathdayDisplayFormat(dateTimePicker);
        }
        UpdateFamilyCalculatedValues();
    }

    private void DtpDeathday_KeyUp(object? sender, KeyEventArgs e)
    {
        if (sender is DateTimePicker dateTimePicker)
        {
            UpdateFamilyDeathdayDisplayFormat(dateTimePicker);
        }
        UpdateFamilyCalculatedValues();
    }

    public FormDetail()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returns the distinct positive field_no values that have name entries in meisyou_master for
    /// this table, as boxed ints. GetKoumokumei uses the list to decide which meisyou fields get a
    /// combo box.
    /// </summary>
    private ArrayList CheckMeisyouMaster()
    {
        ArrayList fields = new ArrayList();
        NpgsqlDataAdapter npgsqlDataAdapter = new NpgsqlDataAdapter("select distinct field_no from meisyou_master where table_no = :table_no", FormMain.GlobalCon);
        npgsqlDataAdapter.SelectCommand.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
        npgsqlDataAdapter.SelectCommand.Parameters["table_no"].Value = FTable_no;
        DataSet dataSet = new DataSet();
        npgsqlDataAdapter.Fill(dataSet);
        foreach (DataRow row in dataSet.Tables[0].Rows)
        {
            // A field_no of zero or less is never added to the list.
            if (int.Parse(row["field_no"].ToString()) > 0)
            {
                fields.Add(int.Parse(row["field_no"].ToString()));
            }
        }
        return fields;
    }

    /// <summary>
    /// Haizoku combos are named by their level ("0", "1", ...). A change at level n sets the parent
    /// of the level n+1 combo to the chosen number, which chains the selections downward one level
    /// for each change.
    /// </summary>
    private void zch_SelectedIndexChanged(object sender, EventArgs e)
    {
        for (int i = 0; i < base.Controls.Count; i++)
        {
            if (base.Controls[i] is zComboHaizoku zComboHaizoku && Convert.ToInt32(zComboHaizoku.Name) == Convert.ToInt32((sender as zComboHaizoku).Name) + 1)
            {
                (base.Controls[i] as zComboHaizoku).Parent_haizoku_no = (sender as zComboHaizoku).Haizoku_no;
                break;
            }
        }
    }

    /// <summary>
    /// Reads info_field in field_no order and places a label and an input control for each named
    /// field, 15 rows to a column and 600 pixels per column. For 20 fields, rows 0 to 14 fill
    /// column 0 and rows 0 to 4 fill column 1, so maxRows is 15 and the form becomes 1300 by 600.
    /// </summary>
    private void GetKoumokumei()
    {
        int rowsPerColumn = 15;
        int maxRows = 0;
        int rowPos = 0;
        int columnPos = 0;
        int haizokuLevel = 0;
        int tabIndex = 0;
        int columnWidth = 600;
        // Reset here so a table without my_number never keeps the flag on.
        my_number_f = false;
        ArrayList meisyouFields = CheckMeisyouMaster();
        NpgsqlDataAdapter npgsqlDataAdapter = new NpgsqlDataAdapter("select * from info_field where table_no = :table_no and is_keyfield = false order by field_no", FormMain.GlobalCon);
        npgsqlDataAdapter.SelectCommand.Parameters.Add(new NpgsqlParameter("table_no", NpgsqlDbType.Integer));
        npgsqlDataAdapter.SelectCommand.Parameters["table_no"].Value = FTable_no;
        DataSet dataSet = new DataSet();
        npgsqlDataAdapter.Fill(dataSet);
        foreach (DataRow row in dataSet.Tables[0].Rows)
        {
            // A field with an empty name_j gets no label, no control, no SQL entry and no layout
            // slot.
            if (!(row["name_j"].ToString() == ""))
            {
                if (row["name_e"].ToString() == "my_number")
                {
                    my_number_f = true;
                }
                Label label = new Label();
                label.Text = row["name_j"].ToString();
                label.Location = new Point(50 + columnWidth * columnPos, 50 + 30 * rowPos);
                label.Size = new Size(200, 20);
                label.TextAlign = ContentAlignment.MiddleRight;
                label.Font = Font;
                base.Controls.Add(label);
                if (row["sansyou_table"].ToString() == "meisyou_master")
                {
                    // A meisyou_master field with no name entries gets a label but no input
                    // control, and so it is also left out of the SQL lists below.
                    if (meisyouFields.IndexOf(row["field_no"]) > -1)
                    {
                        zComboBox zComboBox = new zComboBox();
                        zComboBox.Init(FTable_no, int.Parse(row["field_no"].ToString()));
                        zComboBox.Name = "zcb" + row["name_e"].ToString();
                        zComboBox.Location = new Point(250 + columnWidth * columnPos, 50 + 30 * rowPos);
                        zComboBox.Size = new Size(188, 24);
                        zComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                        zComboBox.Tag = row["name_e"].ToString();
                        zComboBox.TabIndex = tabIndex;
                        base.Controls.Add(zComboBox);
                    }
                }
                else if (row["sansyou_table"].ToString() == "haizoku_master")
                {
                    // Levels are counted in field order. Level 0 starts with parent 0 and later
                    // levels start with -1, until zch_SelectedIndexChanged or GetData gives them a
                    // parent.
                    zComboHaizoku zComboHaizoku = new zComboHaizoku();
                    zComboHaizoku.Location = new Point(250 + columnWidth * columnPos, 50 + 30 * rowPos);
                    zComboHaizoku.DropDownStyle = ComboBoxStyle.DropDownList;
                    zComboHaizoku.Tag = row["name_e"].ToString();
                    zComboHaizoku.Name = haizokuLevel.ToString();
                    zComboHaizoku.TabIndex = tabIndex;
                    zComboHaizoku.Size = new Size(200, 24);
                    if (haizokuLevel == 0)
                    {
                        zComboHaizoku.Parent_haizoku_no = 0;
                    }
                    else
                    {
                        zComboHaizoku.Parent_haizoku_no = -1;
                    }
                    zComboHaizoku.SelectedIndexChanged += zch_SelectedIndexChanged;
                    base.Controls.Add(zComboHaizoku);
                    haizokuLevel++;
                }
                else if (row["data_type"].ToString() == "boolean")
                {
                    zPanelYesNo zPanelYesNo = new zPanelYesNo();
                    // The yes/no panel is placed 5 pixels higher than the other inputs on the same
                    // row.
                    zPanelYesNo.Location = new Point(250 + columnWidth * columnPos, 45 + 30 * rowPos);
                    zPanelYesNo.Name = "zpl" + row["name_e"].ToString();
                    zPanelYesNo.Tag = row["name_e"].ToString();
                    zPanelYesNo.TabIndex = tabIndex;
                    base.Controls.Add(zPanelYesNo);
                }
                else if (row["data_type"].ToString() == "date")
                {
                    DateTimePicker dateTimePicker = new DateTimePicker();
                    dateTimePicker.Location = new Point(250 + columnWidth * columnPos, 50 + 30 * rowPos);
                    dateTimePicker.Name = "dtp" + row["name_e"].ToString();
                    dateTimePicker.Tag = row["name_e"].ToString();
                    dateTimePicker.TabIndex = tabIndex;
                    // Date fields start at this value until GetData replaces it.
                    dateTimePicker.Value = Convert.ToDateTime("1900/1/1");
                    // Only the family table's deathday may be empty, so only it gets a checkbox;
                    // it starts unchecked and therefore blank.
                    if (FTable_no == 6 && row["name_e"].ToString() == "deathday")
                    {
                        dateTimePicker.ShowCheckBox = true;
                        dateTimePicker.Checked = false;
                        UpdateFamilyDeathdayDisplayFormat(dateTimePicker);
                        dateTimePicker.ValueChanged += DtpDeathday_ValueChanged;
                        dateTimePicker.CloseUp += DtpDeathday_CloseUp;
                        dateTimePicker.MouseUp += DtpDeathday_MouseUp;
                        dateTimePicker.KeyUp += DtpDeathday_KeyUp;
                    }
                    // Every date picker gets the Validated handler, but that handler acts only on
                    // table 6.
                    dateTimePicker.Validated += dtp_Validated;
                    base.Controls.Add(dateTimePicker);
                }
                else
                {
                    zTextBox zTextBox = new zTextBox();
                    zTextBox.Name = "ztb" + row["name_e"].ToString();
                    zTextBox.Location = new Point(250 + columnWidth * columnPos, 50 + 30 * rowPos);
                    // The boolean ime_on column is compared through its string form "True".
                    if (row["ime_on"].ToString() == "True")
                    {
                        zTextBox.ImeMode = ImeMode.On;
                    }
                    if (ClassUtils.Int32Val(row["data_size"]) != 0)
                    {
                        // Width grows with the field size: a data_size of 10 gives 10 * 8 + 8 = 88
                        // pixels, and 0 falls back to 350.
                        int width = ClassUtils.Int32Val(row["data_size"]) * 8 + 8;
                        zTextBox.Size = new Size(width, 23);
                    }
                    else
                    {
                        zTextBox.Size = new Size(350, 23);
                    }
                    zTextBox.Tag = row["name_e"].ToString();
                    zTextBox.TabIndex = tabIndex;
                    if (row["data_type"].ToString() == "integer")
                    {
                        zTextBox.DBType = NpgsqlDbType.Integer;
                    }
                    else if (row["data_type"].ToString() == "numeric")
                    {
                        zTextBox.DBType = NpgsqlDbType.Numeric;
                        // Numeric fields on table 13 are shown as money.
                        if (FTable_no == 13)
                        {
                            zTextBox.IsMoney = true;
                        }
                    }
                    else
                    {
                        zTextBox.DBType = NpgsqlDbType.Text;
                    }
                    base.Controls.Add(zTextBox);
                }
                string nameE = row["name_e"].ToString();
                // Derived family fields still get a text box for display but are not saved. A
                // meisyou field with no entries has no control, so it gets no column either, which
                // keeps the placeholders matched to the parameters.
                if (!IsFamilyDerivedField(nameE) && !(row["sansyou_table"].ToString() == "meisyou_master" && meisyouFields.IndexOf(row["field_no"]) < 0))
                {
                    sql_fld = sql_fld + "," + nameE;
                    sql_val = sql_val + ",:" + nameE;
                    sql_update = sql_update + "," + nameE + " = :" + nameE;
                }
                rowPos++;
                maxRows = Math.Max(rowPos, maxRows);
                // After 15 rows the layout moves to the next column at its top row.
                if (rowPos >= rowsPerColumn)
                {
                    rowPos = 0;
                    columnPos++;
                }
                tabIndex++;
            }
        }
        // Height comes from the tallest column and width from the number of columns used.
        base.Size = new Size(columnWidth * (columnPos + 1) + 100, 150 + 30 * maxRows);
        base.StartPosition = FormStartPosition.CenterScreen;
    }

    /// <summary>
    /// In "add" mode on table 6, fills the sei and ksei text boxes from kmaster for the person
    /// code. Rows[0] expects kmaster to hold a row for that code.
    /// </summary>
    private void GetData2()
    {
        if (FTable_no == 6)
        {
            NpgsqlDataAdapter npgsqlDataAdapter = new NpgsqlDataAdapter("select sei, ksei from kmaster where kojin_cd = :kojin_cd", FormMain.GlobalCon);
            npgsqlDataAdapter.SelectCommand.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
            npgsqlDataAdapter.SelectCommand.Parameters["kojin_cd"].Value = FKojin_cd;
            DataSet dataSet = new DataSet();
            npgsqlDataAdapter.Fill(dataSet);
            DataRow dataRow = dataSet.Tables[0].Rows[0];
            for (int i = 0; i < base.Controls.Count; i++)
            {
                if (base.Controls[i] is zTextBox)
                {
                    if ((base.Controls[i] as zTextBox).Tag.ToString() == "sei")
                    {
                        (base.Controls[i] as zTextBox).Value = dataRow["sei"].ToString();
                    }
                    else if ((base.Controls[i] as zTextBox).Tag.ToString() == "ksei")
                    {
                        (base.Controls[i] as zTextBox).Value = dataRow["ksei"].ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the reference date stored for the current user; the ages on table 6 are measured up to
    /// it.
    /// </summary>
    private DateTime GetCurrentKijyunbi()
    {
        using NpgsqlCommand npgsqlCommand = new NpgsqlCommand("select kijyunbi from kijyunbi where user_id = :user_id", FormMain.GlobalCon);
        npgsqlCommand.Parameters.Add(new NpgsqlParameter("user_id", NpgsqlDbType.Text));
        npgsqlCommand.Parameters["user_id"].Value = Program.User_id;
        return ClassUtils.DateTimeVal(npgsqlCommand.ExecuteScalar());
    }

    /// <summary>
    /// Whole years and months from targetDate to baseDate. The result is 0 and 0 when either date
    /// is zMinDate or baseDate is earlier. For example, base month 3 day 10 and target month 5 day
    /// 20 with Years 30 apart give months -2, then -3 because 10 &lt; 20, and finally 29 years 9
    /// months.
    /// </summary>
    private static void CalcElapsedYearMonth(DateTime baseDate, DateTime targetDate, out int years, out int months)
    {
        years = 0;
        months = 0;
        if (!(baseDate == ClassUtils.zMinDate) && !(targetDate == ClassUtils.zMinDate) && !(baseDate < targetDate))
        {
            years = baseDate.Year - targetDate.Year;
            months = baseDate.Month - targetDate.Month;
            if (baseDate.Day < targetDate.Day)
            {
                months--;
            }
            if (months < 0)
            {
                years--;
                months += 12;
            }
            // Clamp so the result is never negative.
            if (years < 0)
            {
                years = 0;
                months = 0;
            }
        }
    }

    /// <summary>
    /// Sets only the first text box whose Tag matches; if none matches, nothing changes.
    /// </summary>
    private void SetTextBoxValue(string tagName, int value)
    {
        for (int i = 0; i < base.Controls.Count; i++)
        {
            if (base.Controls[i] is zTextBox zTextBox && zTextBox.Tag != null && zTextBox.Tag.ToString() == tagName)
            {
                zTextBox.Value = value;
                break;
            }
        }
    }

    /// <summary>
    /// On table 6, fills ageyy and agemm with the age at death when a death date is checked, and
    /// otherwise with the age at the reference date. deathyy and deathmm get the time since death,
    /// which stays 0 and 0 while deathday is unchecked. Each call queries the reference date again.
    /// </summary>
    private void UpdateFamilyCalculatedValues()
    {
        if (FTable_no != 6)
        {
            return;
        }
        DateTime currentKijyunbi = GetCurrentKijyunbi();
        DateTime birthday = ClassUtils.zMinDate;
        DateTime deathday = ClassUtils.zMinDate;
        for (int i = 0; i < base.Controls.Count; i++)
        {
            if (!(base.Controls[i] is DateTimePicker))
            {
                continue;
            }
            DateTimePicker dateTimePicker = base.Controls[i] as DateTimePicker;
            if (dateTimePicker.Name == "dtpbirthday")
            {
                birthday = dateTimePicker.Value;
            }
            else if (dateTimePicker.Name == "dtpdeathday")
            {
                if (dateTimePicker.Checked)
                {
                    deathday = dateTimePicker.Value;
                }
                else
                {
                    deathday = ClassUtils.zMinDate;
                }
            }
        }
        CalcElapsedYearMonth((deathday == ClassUtils.zMinDate) ? currentKijyunbi : deathday, birthday, out var years, out var months);
        SetTextBoxValue("ageyy", years);
        SetTextBoxValue("agemm", months);
        CalcElapsedYearMonth(currentKijyunbi, deathday, out var deathYears, out var deathMonths);
        SetTextBoxValue("deathyy", deathYears);
        SetTextBoxValue("deathmm", deathMonths);
    }

    /// <summary>
    /// Loads the row for kojin_cd and eda and copies each column into the control whose Tag equals
    /// the column Caption, which defaults to the column name. Only the first control found for a
    /// column is filled.
    /// </summary>
    private void GetData()
    {
        NpgsqlDataAdapter npgsqlDataAdapter = new NpgsqlDataAdapter("select * from " + ClassKojinData.GetTableNameE(FTable_no) + " where kojin_cd = :kojin_cd and eda = :eda", FormMain.GlobalCon);
        npgsqlDataAdapter.SelectCommand.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
        npgsqlDataAdapter.SelectCommand.Parameters.Add(new NpgsqlParameter("eda", NpgsqlDbType.Integer));
        npgsqlDataAdapter.SelectCommand.Parameters["kojin_cd"].Value = FKojin_cd;
        npgsqlDataAdapter.SelectCommand.Parameters["eda"].Value = FEda;
        DataSet dataSet = new DataSet();
        npgsqlDataAdapter.Fill(dataSet);
        foreach (DataRow row in dataSet.Tables[0].Rows)
        {
            for (int i = 0; i < dataSet.Tables[0].Columns.Count; i++)
            {
                for (int j = 0; j < base.Controls.Count; j++)
                {
                    if (base.Controls[j].Tag == null || !(base.Controls[j].Tag.ToString() == dataSet.Tables[0].Columns[i].Caption))
                    {
                        continue;
                    }
                    if (base.Controls[j] is zTextBox)
                    {
                        (base.Controls[j] as zTextBox).Value = row[i];
                        break;
                    }
                    if (base.Controls[j] is zComboBox)
                    {
                        (base.Controls[j] as zComboBox).Selected_item_no = Convert.ToInt32(row[i]);
                        break;
                    }
                    if (base.Controls[j] is zPanelYesNo)
                    {
                        if (Convert.ToBoolean(row[i]))
                        {
                            (base.Controls[j] as zPanelYesNo).CheckYes = true;
                            break;
                        }
                        if (!Convert.ToBoolean(row[i]))
                        {
                            (base.Controls[j] as zPanelYesNo).CheckYes = false;
                            break;
                        }
                    }
                    if (base.Controls[j] is zComboHaizoku)
                    {
                        // -1 means no haizoku is stored, so the combo keeps its state. Otherwise
                        // the parent is looked up and set before SetNo picks the number.
                        if (Convert.ToInt32(row[i]) != -1)
                        {
                            int parentNo = ClassKojinData.GetParentNo(Convert.ToInt32(row[i]));
                            (base.Controls[j] as zComboHaizoku).Parent_haizoku_no = parentNo;
                            (base.Controls[j] as zComboHaizoku).SetNo(Convert.ToInt32(row[i]));
                            break;
                        }
                        break;
                    }
                    else if (base.Controls[j] is DateTimePicker)
                    {
                        DateTimePicker dateTimePicker = base.Controls[j] as DateTimePicker;
                        if (!DBNull.Value.Equals(row[i]))
                        {
                            object obj = row[i];
                            // A date column can arrive as DateOnly; it is turned into a DateTime
                            // at midnight so the picker can show it.
                            if (obj is DateOnly dateOnly)
                            {
                                dateTimePicker.Value = dateOnly.ToDateTime(TimeOnly.MinValue);
                            }
                            else
                            {
                                dateTimePicker.Value = Convert.ToDateTime(row[i]);
                            }
                            if (IsFamilyDeathdayPicker(dateTimePicker))
                            {
                                dateTimePicker.Checked = true;
                            }
                        }
                        else if (IsFamilyDeathdayPicker(dateTimePicker))
                        {
                            dateTimePicker.Checked = false;
                        }
                        UpdateFamilyDeathdayDisplayFormat(dateTimePicker);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Controls and SQL lists must exist before either fill method runs, and the ages are computed
    /// last so they use the loaded dates.
    /// </summary>
    private void FormDetail_Load(object sender, EventArgs e)
    {
        GetKoumokumei();
        if (FMode == "add")
        {
            GetData2();
        }
        else if (FMode == "change")
        {
            GetData();
        }
        UpdateFamilyCalculatedValues();
    }

    /// <summary>
    /// On table 6, a checked deathday is re-read from its text; if that text cannot be parsed as a
    /// date, the box is unchecked. Ages are then recomputed.
    /// </summary>
    private void dtp_Validated(object sender, EventArgs e)
    {
        if (FTable_no == 6)
        {
            if (sender is DateTimePicker dateTimePicker)
            {
                if (IsFamilyDeathdayPicker(dateTimePicker) && dateTimePicker.Checked)
                {
                    try
                    {
                        dateTimePicker.Value = Convert.ToDateTime(dateTimePicker.Text);
                    }
                    catch
                    {
                        dateTimePicker.Checked = false;
                    }
                    UpdateFamilyDeathdayDisplayFormat(dateTimePicker);
                }
                UpdateFamilyCalculatedValues();
            }
        }
    }

    /// <summary>
    /// New branch number for "add" mode: one more than the largest eda stored for the person code.
    /// </summary>
    private int NextEda()
    {
        using NpgsqlCommand npgsqlCommand = new NpgsqlCommand("select max(eda) from " + ClassKojinData.GetTableNameE(FTable_no) + " where kojin_cd = :kojin_cd", FormMain.GlobalCon);
        npgsqlCommand.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
        npgsqlCommand.Parameters["kojin_cd"].Value = FKojin_cd;
        return ClassUtils.Int32Val(npgsqlCommand.ExecuteScalar()) + 1;
    }

    /// <summary>
    /// Only the my_number text box is checked. A non-empty message from ClassKojinData.ChkMyNumber
    /// is shown and blocks the save.
    /// </summary>
    private bool okInput()
    {
        if (my_number_f)
        {
            for (int i = 0; i < base.Controls.Count; i++)
            {
                if (base.Controls[i].Name == "ztbmy_number")
                {
                    string text = ClassKojinData.ChkMyNumber((base.Controls[i] as zTextBox).Text);
                    if (text != "")
                    {
                        MessageBox.Show(text);
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Each control's Tag names its parameter, so the parameters added here must match the
    /// placeholders GetKoumokumei collected, skipping the same derived fields. An unknown Mode
    /// leaves sql empty.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
        if (!okInput())
        {
            return;
        }
        string sql = "";
        int eda = 0;
        if (FMode == "add")
        {
            sql = "insert into " + ClassKojinData.GetTableNameE(FTable_no) + " ( kojin_cd, eda, " + sql_fld.Substring(1) + " ) values ( :kojin_cd, :eda, " + sql_val.Substring(1) + " ) ";
            // In "add" mode the key is computed just before the insert, with NextEda.
            eda = NextEda();
        }
        else if (FMode == "change")
        {
            sql = "update " + ClassKojinData.GetTableNameE(FTable_no) + " set " + sql_update.Substring(1) + " where kojin_cd = :kojin_cd and eda = :eda";
            eda = FEda;
        }
        NpgsqlCommand npgsqlCommand = new NpgsqlCommand(sql, FormMain.GlobalCon);
        npgsqlCommand.Parameters.Add(new NpgsqlParameter("kojin_cd", NpgsqlDbType.Text));
        npgsqlCommand.Parameters.Add(new NpgsqlParameter("eda", NpgsqlDbType.Integer));
        npgsqlCommand.Parameters["kojin_cd"].Value = FKojin_cd;
        npgsqlCommand.Parameters["eda"].Value = eda;
        for (int i = 0; i < base.Controls.Count; i++)
        {
            if (base.Controls[i] is zTextBox)
            {
                string tag = base.Controls[i].Tag.ToString();
                if (IsFamilyDerivedField(tag))
                {
                    continue;
                }
                npgsqlCommand.Parameters.Add(new NpgsqlParameter(tag, (base.Controls[i] as zTextBox).DBType.ToString()));
                npgsqlCommand.Parameters[tag].Value = (base.Controls[i] as zTextBox).Value;
            }
            else if (base.Controls[i] is zComboBox)
            {
                npgsqlCommand.Parameters.Add(new NpgsqlParameter(base.Controls[i].Tag.ToString(), NpgsqlDbType.Integer));
                npgsqlCommand.Parameters[base.Controls[i].Tag.ToString()].Value = (base.Controls[i] as zComboBox).Selected_item_no;
            }
            else if (base.Controls[i] is DateTimePicker)
            {
                DateTimePicker dateTimePicker = base.Controls[i] as DateTimePicker;
                npgsqlCommand.Parameters.Add(new NpgsqlParameter(dateTimePicker.Tag.ToString(), NpgsqlDbType.Date));
                // An unchecked deathday is saved as NULL; every other picker saves its shown date.
                if (IsFamilyDeathdayPicker(dateTimePicker) && !dateTimePicker.Checked)
                {
                    npgsqlCommand.Parameters[dateTimePicker.Tag.ToString()].Value = DBNull.Value;
                }
                else
                {
                    npgsqlCommand.Parameters[dateTimePicker.Tag.ToString()].Value = dateTimePicker.Value;
                }
            }
            else if (base.Controls[i] is zPanelYesNo)
            {
                npgsqlCommand.Parameters.Add(new NpgsqlParameter(base.Controls[i].Tag.ToString(), DbType.Boolean));
                npgsqlCommand.Parameters[base.Controls[i].Tag.ToString()].Value = (base.Controls[i] as zPanelYesNo).CheckYes;
            }
            else
            {
                if (!(base.Controls[i] is zComboHaizoku))
                {
                    continue;
                }
                npgsqlCommand.Parameters.Add(new NpgsqlParameter(base.Controls[i].Tag.ToString(), NpgsqlDbType.Integer));
                // -1 is stored when no NoName item is selected, the same value GetData treats as
                // empty.
                int value = -1;
                try
                {
                    value = ((base.Controls[i] as zComboHaizoku).SelectedItem as NoName).No;
                }
                catch
                {
                }
                npgsqlCommand.Parameters[base.Controls[i].Tag.ToString()].Value = value;
            }
        }
        npgsqlCommand.ExecuteNonQuery();
        // Logs the table, mode and person code with the user and the host name after the command
        // succeeds.
        ClassLog.Write(FormMain.GlobalCon, Program.User_id, System.Net.Dns.GetHostName(), ClassKojinData.GetTableNameE(FTable_no) + " : " + FMode + " at " + FKojin_cd);
        Close();
    }
}
