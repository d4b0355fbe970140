/*
 * Wraps one NPOI workbook loaded from a file path, reads and writes cell values with Excel number
 * formats converted to .NET date and number formatting, and selects sheets by name or bracketed
 * keyword. The constructor opens the workbook with retries. Callers then read or edit cells,
 * setting Update when the file must be written back. Close or Dispose ends the workbook's use.
 * Close writes the workbook to a temporary file and moves it over the source only when Update is
 * set, or when the workbook has no sheets.
 */
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BelvoRo.Excel.Module {
	/// <summary>
	/// The workbook field stays set from construction until Close succeeds, and the cell helpers
	/// assume it is open.
	/// </summary>
	internal class NpoiFile : BaseExcelModule, IDisposable {
		private string mExcelFileName;
		private NPOI.SS.UserModel.IWorkbook mWorkbook;

		/// <summary>
		/// When true, Close writes the workbook back to its source path instead of only closing it.
		/// </summary>
		public bool Update { get; set; } = false;

		/// <summary>
		/// When true, the cell readers append the cell type, the format index and the format
		/// strings to each returned value.
		/// </summary>
		public bool Debug { get; set; } = false;

		public IWorkbook Workbook {
			get { return mWorkbook; }
		}

		/// <summary>
		/// Serializes Dispose so that concurrent calls run Close at most once.
		/// </summary>
		private readonly object thisForLock = new object();

		/// <summary>
		/// Any failure, including running out of retries, is rethrown wrapped in one outer
		/// exception, so the retry-limit message ends up as its inner exception.
		/// </summary>
		public NpoiFile(string excelFileName) {
			try {

				mExcelFileName = excelFileName;

				// The delegate turns an exception from WorkbookFactory.Create into false, and
				// Retry's false result becomes the exception below.
				if (!Library.Standard.Retry<bool>(() => {
					try {
						mWorkbook = WorkbookFactory.Create(mExcelFileName);
					} catch {
						return false;
					}
					return true;
				})) {
					throw new Exception("Excelファイルのオープンでリトライ回数が上限に達しました。");
				}

			} catch (Exception ex) {
				throw new Exception($"Excelファイルのオープン(NPOI)に失敗しました。", ex);
			}
		}

		/// <summary>
		/// Returns true only when the workbook was written and moved over the source file. It
		/// returns false when the workbook was already closed or was closed without saving.
		/// </summary>
		public bool Close() {

			if (mWorkbook is null) {
				return false;
			}

			bool saved = false;
			// A workbook with no sheets gets a "Sheet1" sheet and is always saved, whatever Update
			// was.
			if (mWorkbook.NumberOfSheets == 0) {
				mWorkbook.CreateSheet("Sheet1");
				if (!Update) {
					Update = true;
				}
			}
			if (Update) {

				// The whole workbook is written to a temporary file first, so the source file is
				// replaced only after a complete write.
				string tempFile = System.IO.Path.GetTempFileName();
				try {
					using (FileStream fsout = new System.IO.FileStream(tempFile, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
						mWorkbook.Write(fsout);
					}
				} catch {
					try { System.IO.File.Delete(tempFile); } catch { }
					throw new Exception($"Excelファイルの一時保存に失敗しました。 {tempFile}");
				} finally {
					// The workbook is closed whether or not the write succeeded. No further write
					// is attempted after this.
					mWorkbook.Close();
				}

				try {
					// Copies the temporary file over the source path, overwriting it, and then
					// deletes the temporary file.
					Library.IO.File.Move(
						tempFile,
						mExcelFileName, 
						Library.IO.File.BehaviorWhenFileExists.Overwrite, 
						Library.IO.File.DestinationType.File, 
						Library.IO.File.MoveMethod.CopyDelete
					);
					if (!saved) {
						saved = true;
					}
				} catch {
					throw new Exception($"Excelファイルの保存(一時ファイルのコピー)に失敗しました。 {tempFile} → {mExcelFileName}");
				}
			} else {
				mWorkbook.Close();
			}

			// Clearing the field makes a later Close or Dispose return false without touching the
			// file again.
			mWorkbook = null;
			return saved;
		}

		#region 共通関数

		/// <summary>
		/// These control characters act as placeholders. .NET's DateTime.ToString copies them
		/// through unchanged, and FormatDateTimeJp swaps them for English month text or AM/PM
		/// afterwards.
		/// </summary>
		const char cEscape = '\x01'; // エスケープの先頭文字
		const char cMonthInitial = '\x02'; // MMMMM
		const char cMonthLong = '\x03'; // MMMM
		const char cMonthShort = '\x04'; // MMM

		/// <summary>
		/// 日付/時刻フォーマットの変換を行う。
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="formatDateTime"></param>
		/// <returns></returns>
		/// <remarks>
		/// セルの書式の種類を日本語で表示するとき、
		/// Excel と .NET の間で、
		/// AM/PM、dddd、ddd の有無等の扱い方に差があります。
		/// 両者で書式に差異があるとき、
		/// Excel →（このFormatDateTimeJpメソッド）→ .NET
		/// の順に変換して、体裁を整えます。
		/// </remarks>
		private string FormatDateTimeJp(DateTime dt, string formatDateTime) {

			// ここまで .ToString() で出されてしまう文字はエスケープしておく
			formatDateTime = formatDateTime
				.Replace("AM/PM", $"{cEscape}{cEscape}")
				.Replace("MMMMM", $"{cEscape}{cMonthInitial}")
				.Replace("MMMM", $"{cEscape}{cMonthLong}")
				.Replace("MMM", $"{cEscape}{cMonthShort}");

			// "aaaa" is replaced before "aaa", so a four-letter run becomes the full day name
			// rather than the short name plus a stray "a".
			if (0 <= formatDateTime.IndexOf("a")) {
				// アルファベットだと曜日の英語が出てしまうので、日本語に置き換える
				// （別に英語で良いなら、.NET は自動で日本語になってくれる）
				formatDateTime = formatDateTime.Replace("aaaa", dt.ToString("dddd"));
				formatDateTime = formatDateTime.Replace("aaa", dt.ToString("ddd"));
			}
			if (0 <= formatDateTime.IndexOf("g") || 0 <= formatDateTime.IndexOf("e")) {
				// 和暦表示のとき（例：[$-ja-JP]gggee年M月d日）

				JapaneseCalendar calJp = new JapaneseCalendar();
				// A ja-JP culture whose calendar is the Japanese calendar supplies the era names
				// and the era-relative year used below.
				CultureInfo ciJp = new CultureInfo("ja-JP", false);
				ciJp.DateTimeFormat.Calendar = calJp;
				int era = calJp.GetEra(dt);
				string eraName = ciJp.DateTimeFormat.GetEraName(era);
				string abbreviatedEraName = ciJp.DateTimeFormat.GetAbbreviatedEraName(era);
				formatDateTime = formatDateTime.Replace("ggg", eraName);
				formatDateTime = formatDateTime.Replace("gg", abbreviatedEraName);
				// Any single "g" left over is replaced with the one Latin letter for which GetEra
				// returns the current era, found by trying every letter from A to Z, or with "?"
				// when none matches. H and M are escaped because they are .NET custom format
				// specifiers and would otherwise print an hour or a month.
				if (0 <= formatDateTime.IndexOf("g")) {
					Dictionary<int, string> d = new Dictionary<int, string>();
					for (char c = 'A'; c <= 'Z'; c++) {
						string s = c.ToString();
						int i = ciJp.DateTimeFormat.GetEra(s);
						if (0 < i) {
							d.Add(i, s);
						}
					}
					string format = d.ContainsKey(era) ? d[era] : "?";
					if (format == "H" || format == "M") {
						format = @"\" + format;
					}
					formatDateTime = formatDateTime.Replace("g", format);
				}
				// With the Japanese calendar, "yy" gives the year within the era. If it gives
				// "05", then "ee" becomes "05" and "e" becomes "5". "ee" is replaced first so it
				// is not consumed as two single "e" tokens.
				if (0 <= formatDateTime.IndexOf("e")) {
					// 「平成」なら「30」、「平成31年(新年度)はじめ～4月末」なら「31」
					string ee1 = Regex.Replace(dt.ToString("yy", ciJp), @"\D+", "");
					string ee2 = Regex.Replace(ee1, @"^0+", "");
					formatDateTime = formatDateTime.Replace("ee", ee1);
					formatDateTime = formatDateTime.Replace("e", ee2);
				}
			}

			try {
				// For example, with "d-MMM-yy" the month token is hidden as a placeholder,
				// ToString formats the rest, and the placeholder is then replaced by the first
				// three letters of the English month name. An AM/PM placeholder becomes "PM" from
				// hour 12 onward.
				string monthEnUsLong = mMonthEnUsLong[dt.Month];
				return dt.ToString(formatDateTime)
					.Replace($"{cEscape}{cMonthShort}", monthEnUsLong.Substring(0, 3))
					.Replace($"{cEscape}{cMonthLong}", monthEnUsLong)
					.Replace($"{cEscape}{cMonthInitial}", monthEnUsLong.Substring(0, 1))
					.Replace($"{cEscape}{cEscape}", dt.Hour < 12 ? "AM" : "PM");
			}
			catch {
				// 書式エラーのときは変換後の書式文字列をそのまま返す
			}
			// In this fallback the month and AM/PM placeholders are still present in the returned
			// text.
			return formatDateTime;
		}

		/// <summary>
		/// 引数で指定された行が工程表シートの中に存在するか判定
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		public bool ExistsRow(NPOI.SS.UserModel.ISheet sheet, int rowIndex) {
			if (sheet.GetRow(rowIndex) is null) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 引数で指定されたセルが工程表シートの中に存在するか判定
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="columnIndex"></param>
		/// <returns></returns>
		public bool ExistsCell(NPOI.SS.UserModel.ISheet sheet, int rowIndex, int columnIndex) {
			NPOI.SS.UserModel.IRow row = sheet.GetRow(rowIndex);
			if (row is null) {
				return false;
			}
			if (!(row.GetCell(columnIndex) is null)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Never creates anything. It returns null when either the row or the cell is absent.
		/// </summary>
		public NPOI.SS.UserModel.ICell GetCellForGetValue(NPOI.SS.UserModel.ISheet sheet, int rowIndex, int columnIndex) {
			NPOI.SS.UserModel.IRow row = sheet.GetRow(rowIndex);
			if (row is null) {
				return null;
			} else {
				return row.GetCell(columnIndex);
			}
		}

		/// <summary>
		/// Creates the row and the cell when they are absent, so it always returns a cell but may
		/// add them to the sheet.
		/// </summary>
		public NPOI.SS.UserModel.ICell GetCellForSetValue(NPOI.SS.UserModel.ISheet sheet, int rowIndex, int columnIndex) {
			NPOI.SS.UserModel.IRow row = sheet.GetRow(rowIndex) ?? sheet.CreateRow(rowIndex);
			return row.GetCell(columnIndex) ?? row.CreateCell(columnIndex);
		}

		/// <summary>
		/// With no formatter, returns a typed value: DateTime, double, bool or string. With a
		/// formatter, returns display text. Blank and error cells return an empty string. A null
		/// cell returns null.
		/// </summary>
		public object GetValueByPerformingVariousOperations(ICell cell, DataFormatter formatter = null) {
			if (cell is null) {
				return null;
			}

			// Gives the cell the column's default style, or the row's style if that fails. Both
			// failures are ignored. Either way the style is written into the workbook.
			void setTargetCellStyle() {
				try {
					cell.CellStyle = cell.Sheet.GetColumnStyle(cell.ColumnIndex);
				} catch {
					try {
						cell.CellStyle = cell.Row.RowStyle;
					} catch {
					}
				}
			}

			object returnValue = "";
			bool done = false;

			string cellTypeForDebug =
				cell.CellType == CellType.Formula ?
				$"{cell.CellType}:{cell.CachedFormulaResultType}" :
				cell.CellType.ToString();
			// Maps each bracketed section key found in the format, such as DBNum1, to the format
			// string with every bracketed section removed. These entries are used only when a
			// formatter is given.
			var formatKeysAndDataFormatStrings = new Dictionary<string, string>();
			if (cell.CellType == CellType.Numeric || cell.CellType == CellType.Formula) {
				// Format index 0 is Excel's General format, so an unstyled or General cell
				// inherits its column or row style before its format is examined.
				if (cell.CellStyle is null || cell.CellStyle.DataFormat == 0) {
					setTargetCellStyle();
				}
				string formatString = cell.CellStyle.GetDataFormatString() ?? string.Empty;
				// The two lookup tables are checked first, by format string and then by format
				// index. If neither matches, the bracketed sections are stripped instead. For
				// example, "[$-411]yyyy/m/d;@" records the key "$-411" and keeps "yyyy/m/d",
				// because only the first ';' section is kept for the date test.
				if (mDateTimeFormatJpForFormatString.ContainsKey(formatString)) {
					formatString = mDateTimeFormatJpForFormatString[formatString];
				} else if (mDateTimeFormatJpForDataFormat.ContainsKey(cell.CellStyle.DataFormat)) {
					formatString = mDateTimeFormatJpForDataFormat[cell.CellStyle.DataFormat];
				} else {
					var formatKeys = new Dictionary<string, bool>();
					formatString = Regex.Replace(
						formatString,
						@"\[(.+?)\]", m => {
							string key = m.Groups[1].Value;
							if (!formatKeys.ContainsKey(key)) {
								formatKeys[key] = true;
							}
							return string.Empty;
						}
					);
					foreach (string key in formatKeys.Keys) {
						if (!formatKeysAndDataFormatStrings.ContainsKey(key)) {
							formatKeysAndDataFormatStrings[key] = formatString;
						}
					}
					formatString = formatString.Split(';')[0];
				}
				// When the format counts as a date or time format, Excel's m and h tokens are
				// rewritten into .NET month and hour tokens.
				if (mReDateTimeJpFormat.IsMatch(formatString)) {
					done = true;
					//	mmmmm	MMMMM	月の頭文字１文字
					//	mmmm	MMMM	月のフル英語
					//	mmm	MMM	月の英語３文字
					//	mm(かつ)	MM（かつ）	月の２桁表示
					//	m	M	月の表示
					//	hh(かつ、s[秒]より前にある場合)	HH(かつ)	時の２桁表示
					//	h(かつ)	H(かつ)	時の表示

					// 「m」（分）を「M」（月）に適切に換える
					// 「h」（時）を「H」（時）に適切に換える

					formatString = Regex.Replace(formatString, @"mmmmm", "MMMMM");	// 月の頭文字
					formatString = Regex.Replace(formatString, @"mmmm", "MMMM");		// 月のフル英語
					formatString = Regex.Replace(formatString, @"mmm", "MMM");		// 月の英語３文字
					// A run of m counts as a month only if a y appears anywhere before it and no h
					// does. For example, "yyyy/m/d h:mm" becomes "yyyy/M/d h:mm", and the h rule
					// below then gives "yyyy/M/d H:mm".
					formatString = Regex.Replace(formatString, @"(?<=y{1,4}.*?(?<!h{1,2}.*?))mm", "MM");	// 月の２桁表示
					// An m run followed later by d, with no s in between, is also a month. So
					// "mm/dd" becomes "MM/dd" even without a year.
					formatString = Regex.Replace(formatString, @"mm(?=(?!.*?s{1,2}).*?d{1,2})", "MM");	// 月の２桁表示
					formatString = Regex.Replace(formatString, @"(?<=y{1,4}.*?(?<!h{1,2}.*?))m", "M");	// 月の表示
					formatString = Regex.Replace(formatString, @"m(?=(?!.*?s{1,2}).*?d{1,2})", "M");	// 月の表示
					// Without an AM/PM marker, an h or hh followed later by m or s becomes H or HH,
					// so the hour renders on the 24-hour clock.
					if (formatString.IndexOf("AM/PM", StringComparison.OrdinalIgnoreCase) < 0) {
						formatString = Regex.Replace(formatString, @"hh(?=.*?[ms]{1,2})", "HH");	// 時の２桁表示
						formatString = Regex.Replace(formatString, @"h(?=.*?[ms]{1,2})", "H");	// 時の表示
					}

					try {
						// The numeric value is an OLE Automation date serial. A serial outside the
						// range that DateTime.FromOADate accepts lands in the catch and yields
						// "#ERROR".
						var dt = DateTime.FromOADate(cell.NumericCellValue);
						if (!(formatter is null)) {
							returnValue = FormatDateTimeJp(DateTime.FromOADate(cell.NumericCellValue), formatString);
						} else {
							returnValue = dt;
						}
					} catch {
						returnValue = "#ERROR";
					}

					if (Debug) {
						cellTypeForDebug = $"{cellTypeForDebug}: DateTime";
						returnValue =
							$"{returnValue}" +
							$": <{cellTypeForDebug}> [{cell.CellStyle.DataFormat}] <<{cell.CellStyle.GetDataFormatString()}>> <<{formatString}>>";
					}
				}
			}
			if (!done) {
				// A formula cell is overwritten with its cached string, number or boolean result,
				// so the formula itself is removed from the workbook. Error and blank cached
				// results keep the formula.
				if (cell.CellType == CellType.Formula) {
					switch (cell.CachedFormulaResultType) {
						case CellType.String: {
							string svalue = cell.StringCellValue;
							cell.SetCellType(CellType.String);
							cell.SetCellValue(svalue);
						}
						break;
						case CellType.Numeric: {
							double nvalue = cell.NumericCellValue;
							cell.SetCellType(CellType.Numeric);
							cell.SetCellValue(nvalue);
						}
						break;
						case CellType.Boolean: {
							bool bvalue = cell.BooleanCellValue;
							cell.SetCellType(CellType.Boolean);
							cell.SetCellValue(bvalue);
						}
						break;
					}
				}
				if (!(formatter is null)) {
					// Numeric cells with format index 38 are formatted with thousands separators
					// and no decimals, bypassing the DataFormatter.
					if (cell.CellType == CellType.Numeric && cell.CellStyle.DataFormat == 38) {
						try {
							returnValue = string.Format("{0:#,##0}", cell.NumericCellValue);
						} catch {
						}
					} else {
						returnValue = formatter.FormatCellValue(cell);
						// Each bracketed key is applied in turn to the formatter's text, so a
						// format carrying several keys passes through several conversions.
						foreach (KeyValuePair<string, string> pair in formatKeysAndDataFormatStrings) {
							Library.Extensions.Vessel.Deconstruct(pair, out string key, out string fs);
							switch (key) {
								case "DBNum1":
									returnValue = BelvoRo.Text.Convert.SujiToKansuji($"{returnValue}".Replace($"[{key}]", string.Empty));
									break;
								case "DBNum2":
									returnValue = BelvoRo.Text.Convert.SujiToKansujiDaiji($"{returnValue}".Replace($"[{key}]", string.Empty));
									break;
								case "DBNum3":
								case "$-1D000411":
									returnValue = BelvoRo.Text.Convert.HanNumeralToZen($"{returnValue}".Replace("[DBNum3]", string.Empty));
									break;
								// Chooses between the first two ';' sections of the stripped
								// format. For example, with sections "A;B", a value of 100000000
								// uses "B", while any value up to 99999999 uses "A". If reading
								// the number or formatting fails, the previous text stays.
								case "<=99999999":
									try {
										double nv = cell.NumericCellValue;
										string[] fmt = fs.Split(';');
										returnValue = nv.ToString(fmt[(nv <= 99999999 || fmt.Length < 2) ? 0 : 1]);
									} catch {
									}
									break;
							}
						}
					}
				} else {
					// Cell types not listed here, such as Blank, Error or an uncached formula,
					// keep the empty-string default.
					switch (cell.CellType) {
						case CellType.String:
							returnValue = cell.StringCellValue;
							break;
						case CellType.Numeric:
							returnValue = cell.NumericCellValue;
							break;
						case CellType.Boolean:
							returnValue = cell.BooleanCellValue;
							break;
					}
				}
				if (Debug) {
					returnValue =
						$"{returnValue}" +
						$": <{cellTypeForDebug}> [{cell.CellStyle.DataFormat}] {cell.CellStyle.GetDataFormatString()}";
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Stores the text as a date, a number or a string, chosen from the cell's data format and
		/// current type. Both parses use the current culture.
		/// </summary>
		public void SetValueByPerformingVariousOperations(ICell cell, string stringValue, DataFormatter formatter = null) {
			string formatString;
			bool probablyNumeric;

			void setTargetCellStyle() {
				try {
					cell.CellStyle = cell.Sheet.GetColumnStyle(cell.ColumnIndex);
				} catch {
					try {
						cell.CellStyle = cell.Row.RowStyle;
					} catch {
					}
				}
			}

			void setCellValue() {
				if (
					mReDateTimeJpFormat.IsMatch(formatString) || (probablyNumeric && !double.TryParse(stringValue, out _))
				) {
					// Date parsing is tried before number parsing only for date formats, or for
					// text that is not a number. Text that parses as neither is stored as a string.
					if (DateTime.TryParse(stringValue, out DateTime dt)) {
						cell.SetCellValue(dt);
						return;
					}
				}
				// For example, "12.5" in a numeric cell skips date parsing, because it parses as a
				// number, and is stored as 12.5. "abc" fails both parses and is stored as text.
				if (
					mReNumericFormat.IsMatch(formatString) || probablyNumeric
				) {
					if (double.TryParse(stringValue, out double num)) {
						cell.SetCellValue(num);
						return;
					}
				}
				cell.SetCellValue(stringValue);
			}

			// A blank cell takes its column or row style first, so the format check below sees the
			// style the value will be shown with.
			if (cell.CellType == CellType.Blank) {
				setTargetCellStyle();
			}
			NPOI.SS.Util.FormatBase defaultFormat = null;
			try {
				defaultFormat = formatter?.GetDefaultFormat(cell);
			} catch {
			}
			formatString = cell.CellStyle.GetDataFormatString();
			// A cell counts as probably numeric when it already holds a number or when the
			// formatter's default format for it is Excel's General number format.
			probablyNumeric = cell.CellType == CellType.Numeric || defaultFormat is ExcelGeneralNumberFormat;
			setCellValue();
		}

		/// <summary>
		/// Appends matching sheet indexes and names to the caller's lists, which are kept parallel
		/// and are not cleared first. Whitespace or empty input adds nothing.
		/// </summary>
		public void ParseTargetSheets(string targetSheetName, List<int> targetSheetIndexes, List<string> targetSheetNames, List<string> nonExistentSheetNames = null) {
			// 「[ActiveSheet]」、「[AllSheet]」、「[SheetNo(番号)]」を管理する＆「SheetName」を期待する場合

			if (string.IsNullOrWhiteSpace(targetSheetName)) {
				return;
			}

			var shtNameList = new List<string>();
			var shtNameDict = new Dictionary<string, int>();
			// Sheet names are collected in index order. The dictionary gives exact, case-sensitive
			// name lookup for the plain-name form.
			foreach (int i in Library.Standard.Range(mWorkbook.NumberOfSheets)) {
				string shtName = mWorkbook.GetSheetAt(i).SheetName;
				shtNameList.Add(shtName);
				shtNameDict[shtName] = i;
			}

			Match m = Regex.Match(targetSheetName, @"^\[(.*)\]$");
			if (m.Success) {
				string param = m.Groups[1].Value;
				foreach (int n in Library.Standard.Range(1)) {	// 👈ループを抜ける時「break」するために仕込んでいる擬似ループ
					// "ActiveSheet" is compared case-insensitively and adds only the workbook's
					// active sheet.
					if (param.ToLower() == "ActiveSheet".ToLower()) {
						targetSheetIndexes.Add(mWorkbook.ActiveSheetIndex);
						targetSheetNames.Add(shtNameList[mWorkbook.ActiveSheetIndex]);
						break;
					}
					// Matches "AllSheet" or "AllSheets" in any letter case and adds every sheet in
					// index order.
					if (Regex.IsMatch(param, @"^(?i)AllSheets?$")) {
						foreach (int i in Library.Standard.Range(shtNameList.Count)) {
							targetSheetIndexes.Add(i);
							targetSheetNames.Add(shtNameList[i]);
						}
						break;
					}
					// Sheet numbers are 1-based and separated by '/'. A number that is
					// non-numeric, zero or beyond the sheet count clears the index and name lists and ends
					// parsing, so "[SheetNo(2/9)]" on three sheets leaves no indexes.
					m = Regex.Match(param, @"^(?i:SheetNo)\(([\d/]+)\)$");
					if (m.Success) {
						foreach (var wrdNo in m.Groups[1].Value.Split('/')) {
							if (int.TryParse(wrdNo, out int i) && 0 < i) {
								i--;
								if (0 <= i && i < shtNameList.Count) {
									targetSheetIndexes.Add(i);
									targetSheetNames.Add(shtNameList[i]);
									continue;
								}
							}
							// Clearing here also removes any entries the caller's lists held
							// before this call.
							targetSheetIndexes.Clear();
							targetSheetNames.Clear();
							break;
						}
					}
				}
			} else {
				// Plain names are separated by '/'. Each unknown name goes to
				// nonExistentSheetNames when that list is supplied. A name given twice is added
				// twice.
				foreach (string shtName in targetSheetName.Split('/')) {
					if (shtNameDict.ContainsKey(shtName)) {
						targetSheetIndexes.Add(shtNameDict[shtName]);
						targetSheetNames.Add(shtName);
					} else {
						nonExistentSheetNames?.Add(shtName);
					}
				}
			}
		}

		/// <summary>
		/// Accepts the same specifiers as ParseTargetSheets. It does not set Update, so Close saves
		/// the removal only if the caller sets Update.
		/// </summary>
		public void RemoveSheet(string sheetName) {
			// 「SheetName」を期待する場合
			// 「[ActiveSheet]」、「[AllSheet]」を -管理する- 場合

			var idxList = new List<int>();
			var namList = new List<string>();
			ParseTargetSheets(sheetName, idxList, namList);
			// Sheets are removed from the highest index down, so each removal leaves the lower
			// indexes still to be removed unchanged. For indexes 0 and 2, removing 0 first would
			// shift sheet 2 to index 1.
			foreach (int i in idxList.OrderByDescending(a => a)) {
				mWorkbook.RemoveSheetAt(i);
			}
		}

		#endregion

		#region " IDisposable Support "
		private bool disposed = false;
		public void Dispose() {
			lock (thisForLock) {
				if (this.disposed) {
					// 後始末が２回以上呼ばれた場合はここで終わらせる
					return;
				}
				// TRUE はマネージ リソースとアンマネージ リソースの両方を解放します
				Dispose(true);
				// Finalize メソッドによる GC クリーンアップを中止します。
				GC.SuppressFinalize(this);
				// The flag is set only after Close has run, and under the lock, so a repeated call
				// returns early.
				this.disposed = true;
			}
		}

		/// <summary>
		/// Implement needed when class has unmanaged code
		/// </summary>
		/// <param name="disposing">
		/// TRUE releases both managed and unmanaged resources
		/// FALSE releases unmanaged resources only.
		/// </param>
		protected virtual void Dispose(bool disposing) {
			// Runs Close whether disposing is true or false and ignores any exception, so an
			// unsaved or failed write is not reported from Dispose or the finalizer.
			try {
				Close();
			} catch {
				// ignore error
			}
		}

		/// <summary>
		/// Unmanaged object(Destructor)
		/// </summary>
		~NpoiFile() {
			// Runs only if Dispose was never called, because Dispose suppresses finalization.
			Dispose(false);
		}
		#endregion
	}
}
