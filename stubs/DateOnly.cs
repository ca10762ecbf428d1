// .NET 6 の System.DateOnly / System.TimeOnly の代わり（net48 にないため）。
// FormDoIt・FormDetail・ClassUtils が呼ぶメンバーだけ。
using System.Globalization;

namespace System
{
    /// <summary>Only MinValue (00:00) is used, so the time of day is always midnight.</summary>
    public readonly struct TimeOnly
    {
        public static readonly TimeOnly MinValue = default;
    }

    public readonly struct DateOnly
    {
        readonly DateTime date;

        public DateOnly(int year, int month, int day) { date = new DateTime(year, month, day); }

        public DateTime ToDateTime(TimeOnly time) => date.Date;

        public static bool TryParse(string s, out DateOnly result)
        {
            result = default;
            if (!DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d) || d.TimeOfDay != TimeSpan.Zero)
                return false;
            result = new DateOnly(d.Year, d.Month, d.Day);
            return true;
        }

        public string ToString(string format) => date.ToString(format, CultureInfo.CurrentCulture);
    }
}
