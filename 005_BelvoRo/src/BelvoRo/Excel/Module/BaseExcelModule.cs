/*
 * Holds shared read-only lookup tables and regular expressions that derived Excel module classes
 * can use: to classify number format ids, to match numeric or date/time format text, to swap two
 * date/time formats for replacement patterns, to take the text after a formula's leading '=', and
 * to extract alignment names.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BelvoRo.Excel.Module
{
    internal class BaseExcelModule
    {
        public BaseExcelModule()
        {
        }

        protected static readonly Regex mReNumericFormat = new Regex(@"[0#,]");
        /// <summary>
        /// Matches date/time markers, meaning either the listed CJK characters or runs of y, m, d,
        /// h or s letters, without regard to case.
        /// </summary>
        protected static readonly Regex mReDateTimeJpFormat = new Regex(@"(?i:年|月|日|y{1,4}|m{1,4}|d{1,2}|時|分|秒|h{1,2}|s{1,2})");
        /// <summary>
        /// Maps a month number from 1 to 12 to its English month name.
        /// </summary>
        protected static readonly Dictionary<int, string> mMonthEnUsLong = new Dictionary<int, string>() { [1] = "January", [2] = "February", [3] = "March", [4] = "April", [5] = "May", [6] = "June", [7] = "July", [8] = "August", [9] = "September", [10] = "October", [11] = "November", [12] = "December" };
        protected static readonly Dictionary<string, string> mDateTimeFormatJpForFormatString = new Dictionary<string, string>() { [@"[$-F800]dddd\,\ mmmm\ dd\,\ yyyy"] = "yyyy年M月d日", [@"[$-F400]h:mm:ss\ AM/PM"] = "H:mm:ss" };
        /// <summary>
        /// Keyed by short data-format ids, whereas the dictionary above is keyed by whole format
        /// strings.
        /// </summary>
        protected static readonly Dictionary<short, string> mDateTimeFormatJpForDataFormat = new Dictionary<short, string>() { [14] = "yyyy/M/d", [58] = "ggge年M月d日" };
        /// <summary>
        /// These three id tables act as sets: every stored value is true, so only whether a key is
        /// present carries information.
        /// </summary>
        protected static readonly Dictionary<uint, bool> mNumberFormatIdForNumber = new Dictionary<uint, bool>() { [1] = true, [2] = true, [3] = true, [4] = true, [9] = true, [10] = true, [11] = true, [12] = true, [13] = true, [37] = true, [38] = true, [39] = true, [40] = true, [48] = true };
        protected static readonly Dictionary<uint, bool> mNumberFormatIdForDateTime = new Dictionary<uint, bool>() { [14] = true, [15] = true, [16] = true, [17] = true, [18] = true, [19] = true, [20] = true, [21] = true, [22] = true, [45] = true, [46] = true, [47] = true };
        protected static readonly Dictionary<uint, bool> mNumberFormatIdForString = new Dictionary<uint, bool>() { [49] = true };
        /// <summary>
        /// Group 1 holds the formula text that follows a leading '='.
        /// </summary>
        protected static readonly Regex reAdjustFormula = new Regex(@"^=(.*)");
        /// <summary>
        /// Group 1 is the shortest parenthesized text after the marker characters; the vertical
        /// pattern works the same way with its own marker.
        /// </summary>
        protected static readonly Regex mReHorizontalAlignment = new Regex(@"水平.*?\((.+?)\)");
        protected static readonly Regex mReVerticalAlignment = new Regex(@"垂直.*?\((.+?)\)");
    }
}
