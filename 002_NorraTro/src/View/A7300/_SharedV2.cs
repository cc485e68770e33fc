using System;
using System.Globalization;

namespace NorraTro.View.A7300
{
    public static class _SharedV2
    {
        /// <summary>
        /// text: the local date and time, "yyyy-MM-dd HH:mm:ss" (a narrow column wraps it at the
        /// space); hint: local time to the millisecond with its UTC offset, then the UTC time.
        /// </summary>
        public static void MakeEventTimeInfo(DateTime utc, out string text, out string hint)
        {
            utc = DateTime.SpecifyKind(utc, DateTimeKind.Utc);
            var local = utc.ToLocalTime();
            var offset = TimeZoneInfo.Local.GetUtcOffset(utc);
            var c = CultureInfo.InvariantCulture;
            text = local.ToString("yyyy-MM-dd HH:mm:ss", c);
            hint = string.Format(c, "{0:yyyy-MM-dd HH:mm:ss.fff} (UTC{1}{2:hh\\:mm}){3}{4:yyyy-MM-dd HH:mm:ss.fff} UTC",
                local, offset < TimeSpan.Zero ? "-" : "+", offset, Environment.NewLine, utc);
        }
    }
}
