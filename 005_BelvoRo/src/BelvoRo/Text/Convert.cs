/*
 * Rewrites each run of ASCII digits in a string as kanji numerals, daiji numerals or full-width
 * digits, and leaves other characters unchanged. The two kanji methods share ToKansuji and differ
 * only in the digit, unit and group tables, and in whether a 1 before a unit is written.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace BelvoRo.Text
{
	/// <summary>
	/// 数字の表記を変換します (Excel の [DBNum1] / [DBNum2] / [DBNum3] 表示)。
	/// </summary>
	public static class Convert
	{
		private static readonly Regex mReDigits = new Regex("[0-9]+");

		/// <summary>
		/// 文字列中の数字を漢数字にします。 1234 → 千二百三十四
		/// </summary>
		public static string SujiToKansuji(string value)
		{
			return ToKansuji(value, "〇一二三四五六七八九", new[] { "", "十", "百", "千" }, new[] { "", "万", "億", "兆", "京" }, false);
		}

		/// <summary>
		/// 文字列中の数字を大字にします。 1234 → 壱阡弐百参拾四
		/// </summary>
		public static string SujiToKansujiDaiji(string value)
		{
			return ToKansuji(value, "〇壱弐参四伍六七八九", new[] { "", "拾", "百", "阡" }, new[] { "", "萬", "億", "兆", "京" }, true);
		}

		/// <summary>
		/// 文字列中の半角数字を全角数字にします。 1234 → １２３４
		/// </summary>
		public static string HanNumeralToZen(string value)
		{
			// Each digit is shifted by its offset from '0' onto '０', so '7' becomes '０' + 7, which
			// is '７'.
			return value is null ? null : new string(value.Select(c => '0' <= c && c <= '9' ? (char)('０' + (c - '0')) : c).ToArray());
		}

		/// <summary>
		/// Null input gives null. Example "10000": five digits give group 1 (万). There only
		/// position 4 is nonzero, a 1 at unit 0, which gives "一" then "万". Group 0 is all zeros and
		/// adds nothing, so the result is "一万".
		/// </summary>
		private static string ToKansuji(string value, string digits, string[] units, string[] groups, bool daiji)
		{
			if (value is null) return null;
			return mReDigits.Replace(value, m =>
			{
				var s = m.Value.TrimStart('0');
				// A run of only zeros, such as "000", becomes a single zero digit.
				if (s.Length == 0) return digits[0].ToString();
				// 小数部や 20 桁以上は 1 桁ずつ置き換える
				if ((0 < m.Index && value[m.Index - 1] == '.') || units.Length * groups.Length < s.Length)
				{
					// Digit-by-digit output keeps leading zeros, so ".05" gives "〇五". A run of
					// more than 20 significant digits (4 units × 5 groups) also takes this path.
					return new string(m.Value.Select(c => digits[c - '0']).ToArray());
				}
				var result = new System.Text.StringBuilder();
				for (int group = (s.Length - 1) / 4; 0 <= group; group--)
				{
					var part = new System.Text.StringBuilder();
					for (int unit = 3; 0 <= unit; unit--)
					{
						int position = group * 4 + unit;
						if (s.Length <= position) continue;
						int d = s[s.Length - 1 - position] - '0';
						if (d == 0) continue;
						// 大字では「壱拾」のように 1 も書き、漢数字では「十」「百」「千」と書く
						if (d != 1 || unit == 0 || daiji) part.Append(digits[d]);
						part.Append(units[unit]);
					}
					if (0 < part.Length) result.Append(part).Append(groups[group]);
				}
				return result.ToString();
			});
		}
	}
}
