/*
 * Text box whose Value turns its text into the type that DBType names: int for Integer, decimal
 * for Numeric, and the text itself otherwise, so Value is never null. With IsMoney set, values
 * written to Value show thousands separators, and leaving the box reformats what was typed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using NpgsqlTypes;

namespace Fenroza.com.Zebra7.UserControls
{
    /// <summary>
    /// DBType に合わせた型の値を持つテキストボックス。Value はそのまま NpgsqlParameter に渡るので、
    /// Integer は int、Numeric は decimal、Text は string を返し、null は返さない。
    /// </summary>
    public class zTextBox : TextBox
    {
        private NpgsqlDbType FDBType = NpgsqlDbType.Text;
        private bool FIsMoney = false;

        public NpgsqlDbType DBType
        {
            get { return FDBType; }
            set { FDBType = value; }
        }

        /// <summary>
        /// 金額は桁区切りで表示する（Value は decimal のまま）。
        /// </summary>
        public bool IsMoney
        {
            set { FIsMoney = value; }
        }

        public object Value
        {
            get
            {
                if (FDBType == NpgsqlDbType.Integer)
                {
                    // A failed parse is ignored, so empty or unparsable text reads as 0.
                    int.TryParse(this.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out int i);
                    return i;
                }
                if (FDBType == NpgsqlDbType.Numeric)
                {
                    decimal.TryParse(this.Text, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture, out decimal d);
                    return d;
                }
                return this.Text;
            }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    this.Text = "";
                }
                else if (FIsMoney)
                {
                    // The format keeps at most two decimals and drops trailing zeros, so 250000.5m
                    // shows as 250,000.5 and 1234.50m shows as 1,234.5.
                    this.Text = Convert.ToDecimal(value).ToString("#,##0.##");
                }
                else
                {
                    this.Text = Convert.ToString(value);
                }
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // 入力後も金額は桁区切りで表示する
            if (FIsMoney)
            {
                // Writing Value back to itself reformats the typed text; for example, 250000.5
                // typed into a Numeric box becomes 250,000.5.
                this.Value = this.Value;
            }
            base.OnLeave(e);
        }
    }
}
