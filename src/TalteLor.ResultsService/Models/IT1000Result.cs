/*
 * Holds one exam result and renders it as a single record of six fields, each followed by a
 * semicolon, the last one included.
 */
using System;
using System.Text;

namespace TalteLor.ResultsService.Models
{
    public class IT1000Result
    {
        public string FirstName { get; set; }
        public string LastName { get;set; }
        public string Email { get; set; }
        public string CourseName { get; set; }
        public DateTime? ExamDate { get; set; }
        public bool Passed { get; set; }

        public string ToCsv()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0};", EscapeField(FirstName));
            sb.AppendFormat("{0};", EscapeField(LastName));
            sb.AppendFormat("{0};", EscapeField(Email));
            sb.AppendFormat("{0};", EscapeField(CourseName));
            // A missing exam date gives an empty field; otherwise the date is written as
            // year-month-day with 24-hour time.
            sb.AppendFormat("{0};", ExamDate.HasValue ? ExamDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : "");
            sb.AppendFormat("{0};", Passed ? "PASS" : "FAIL");

            return sb.ToString();
        }

        private static string EscapeField(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Null or empty passes through unchanged, and AppendFormat then writes nothing for
                // the field.
                return value;
            }

            // A leading =, +, -, @, tab or carriage return gets an apostrophe prefix, so
            // spreadsheet programs read the field as text.
            if ("=+-@\t\r".IndexOf(value[0]) >= 0)
            {
                value = "'" + value;
            }

            // Fields holding the separator, a quote or a line break are quoted with inner quotes
            // doubled, e.g. a;"b becomes "a;""b".
            if (value.IndexOfAny(new[] { ';', '"', '\r', '\n' }) >= 0)
            {
                value = "\"" + value.Replace("\"", "\"\"") + "\"";
            }

            return value;
        }
    }
}
