/*
 * Maps the picker's check state to database nulls. Reading gives the date when checked and
 * DBNull.Value when unchecked. Writing DBNull unchecks the picker; any other value is converted
 * with Convert.ToDateTime and checks it.
 */
namespace Fenroza.com.Zebra7.UserControls
{
    public class zDateTimePicker : System.Windows.Forms.DateTimePicker
    {
        public zDateTimePicker()
        {
        }
        /// <summary>
        /// `new` hides the base DateTime Value, so code that holds the control as a DateTimePicker
        /// still reaches base.Value.
        /// </summary>
        public new object Value
        {
            get
            {
                if (this.Checked)
                {
                    return base.Value;
                }
                else
                {
                    return System.DBNull.Value;
                }
            }
            set
            {
                try
                {
                    if (System.Convert.IsDBNull(value))
                    {
                        this.Checked = false;
                    }
                    else
                    {
                        // The date is set before Checked, so the box is ticked only after the
                        // conversion succeeds.
                        base.Value = System.Convert.ToDateTime(value);
                        this.Checked = true;
                    }
                }
                catch (System.Exception)
                {
                    base.Value = System.Convert.ToDateTime(value);
                    this.Checked = true;
                }
            }
        }
    }
}
