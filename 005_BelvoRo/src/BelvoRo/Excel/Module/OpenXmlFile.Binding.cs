/*
 * Edits a spreadsheet package opened for writing. The constructor opens the file with retries and
 * builds a text-to-position map of the shared strings. Writers get rows and cells through
 * SheetDataCache, which keeps them in reference order. Value setters choose number, date, boolean
 * or shared-string storage from the style the cell has or inherits. Style setters derive a new
 * cell format and reuse an equal stylesheet entry when one exists. Some mutating calls set the
 * UpdateSharedString, UpdateWorksheet and UpdateWorkbook flags, which Close reads to decide which
 * parts to save before disposing. Dispose and the finalizer both reach Close.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Library;

namespace BelvoRo.Excel.Module
{
    internal partial class OpenXmlFile : BaseExcelModule, IDisposable
    {
        /// <summary>
        /// Path passed to the constructor, reused when reopening after a failed attempt and in
        /// Close's save-failure message.
        /// </summary>
        private string mExcelFileName;
        /// <summary>
        /// Open package, or null after Close. Close checks for null to return false when called a
        /// second time.
        /// </summary>
        private SpreadsheetDocument mSpreadsheetDocument;
        /// <summary>
        /// Shared string table taken at open. GetOrAddSharedString appends to it, and a string cell
        /// stores the item's position in this table as its value.
        /// </summary>
        private SharedStringTable mSharedStringTable;
        /// <summary>
        /// Set once under thisForLock by Dispose(), so repeated Dispose calls reach Close only
        /// once.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// When true, Close saves the worksheet of the first Sheet entry in workbook order.
        /// </summary>
        public bool UpdateWorksheet { get; set; }
        /// <summary>
        /// When true, Close saves the workbook part, which holds the sheet list and calculation
        /// properties.
        /// </summary>
        public bool UpdateWorkbook { get; set; }
        /// <summary>
        /// Set by GetOrAddSharedString only when it appends a new item. Close then saves the shared
        /// string table.
        /// </summary>
        private bool UpdateSharedString { get; set; }
        public bool Debug { get; set; }
        /// <summary>
        /// Opens the file writable inside Library.Standard.Retry, whose callback reports each
        /// attempt's success as a bool. A false overall result raises the retry-limit exception.
        /// Any failure, including that one, is rethrown as the open-failure exception with the
        /// cause as its inner exception.
        /// </summary>
        public OpenXmlFile(string excelFileName)
        {
            try
            {
                mExcelFileName = excelFileName;
                var result = Library.Standard.Retry(() =>
                {
                    try
                    {
                        mSpreadsheetDocument = SpreadsheetDocument.Open(mExcelFileName, true);
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                });
                if (!result)
                {
                    throw new Exception("Excelファイルのオープンでリトライ回数が上限に達しました。");
                }
                var wbPart = mSpreadsheetDocument.WorkbookPart;
                // Reuses the first shared string part or adds one, and gives it a table if it has
                // none, so mSharedStringTable is non-null once construction succeeds.
                var shareStrPart = wbPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault() ?? wbPart.AddNewPart<SharedStringTablePart>();
                if (shareStrPart.SharedStringTable == null)
                {
                    shareStrPart.SharedStringTable = new SharedStringTable();
                }
                mSharedStringTable = shareStrPart.SharedStringTable;
                int index = 0;
                // index counts every item, duplicates included, so stored positions match item
                // positions in the table. For repeated text the first position wins; items "a",
                // "b", "a" map a to 0 and b to 1.
                foreach (var ssi in mSharedStringTable.Elements<SharedStringItem>())
                {
                    // Uses the item's direct Text child when present. Rich-text items without one
                    // fall back to InnerText, the joined text of their runs.
                    var s = ssi.Text?.Text ?? ssi.InnerText;
                    if (!mSharedStringToIndex.ContainsKey(s))
                    {
                        mSharedStringToIndex[s] = index;
                    }
                    ++index;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Excelファイルのオープン(Open XML)に失敗しました。", e);
            }
        }
        /// <summary>
        /// Saves, in order, the shared strings, the first worksheet and the workbook, each only if
        /// its flag is set, then disposes the package. Returns false when already closed or when
        /// nothing was saved, and true when at least one part was saved. Any exception disposes the
        /// package, clears the fields and throws a message naming the file.
        /// </summary>
        public bool Close()
        {
            if (mSpreadsheetDocument == null)
            {
                return false;
            }
            bool result = false;
            try
            {
                if (UpdateSharedString)
                {
                    mSharedStringTable.Save();
                    if (result == false)
                    {
                        result = true;
                    }
                }
                if (UpdateWorksheet)
                {
                    // AddNewSheet saves its own new part when it creates it. This step saves only
                    // the part behind the first Sheet entry.
                    var worksheetPart = GetFirstWorksheetPart();
                    worksheetPart.Worksheet.Save();
                    if (result == false)
                    {
                        result = true;
                    }
                }
                if (UpdateWorkbook)
                {
                    mSpreadsheetDocument.WorkbookPart.Workbook.Save();
                    if (result == false)
                    {
                        result = true;
                    }
                }
                // Clearing the fields makes a later Close, such as the one Dispose makes, return
                // false without touching the disposed package.
                mSharedStringTable = null;
                mSpreadsheetDocument.Dispose();
                mSpreadsheetDocument = null;
            }
            catch
            {
                try
                {
                    mSpreadsheetDocument?.Dispose();
                }
                catch
                {
                }
                mSharedStringTable = null;
                mSpreadsheetDocument = null;
                throw new Exception("Excelファイルの保存に失敗しました。 " + mExcelFileName);
            }
            return result;
        }
        /// <summary>
        /// Turns selection text into 0-based sheet positions and names, appended to the caller's
        /// lists. Accepted forms are "[ActiveSheet]", "[AllSheet]" or "[AllSheets]",
        /// "[SheetNo(n/m)]" with 1-based numbers, or plain names joined by '/'. Null or blank text
        /// returns before anything is filled. Otherwise sheetNamePartMap first gets every sheet,
        /// keeping entries that already exist.
        /// </summary>
        public void ParseTargetSheets(string targetSheetName, Dictionary<string, WorksheetPart> sheetNamePartMap, List<int> targetSheetIndexes, List<string> targetSheetNames, List<string> nonExistentSheetNames = null)
        {
            if (string.IsNullOrWhiteSpace(targetSheetName))
            {
                return;
            }
            List<string> sheetNames = new List<string>();
            Dictionary<string, int> sheetNos = new Dictionary<string, int>();
            // Builds the name list in workbook order and a name-to-position map. Both are shared
            // by the name, active-sheet and number branches.
            foreach (var (index, sheet) in Library.Standard.Enumerate(WorkbookPart.Workbook.Sheets.OfType<Sheet>()))
            {
                var sheetNo = index;
                var name = (string)sheet.Name;
                var id = (string)sheet.Id;
                sheetNames.Add(name);
                sheetNos[name] = sheetNo;
                if (!sheetNamePartMap.ContainsKey(name))
                {
                    // The Sheet's relationship id resolves to its part inside the workbook part,
                    // which is cast to a worksheet part.
                    sheetNamePartMap.Add(name, (WorksheetPart)WorkbookPart.GetPartById(id));
                }
            }

            // Text wholly inside square brackets is a command. Anything else is a list of names.
            var m = Regex.Match(targetSheetName, @"^\[(.*)\]$");
            if (m.Success)
            {
                var sheetCommand = m.Groups[1].Value;
                // Compares case-insensitively by lowering both sides, so "[activesheet]" also
                // matches.
                if (sheetCommand.ToLower() == "ActiveSheet".ToLower())
                {
                    // 現在のアクティブシートを取得
                    string activeSheetName = GetActiveSheetName();
                    // GetActiveSheetName returns an empty string when the active tab has no sheet.
                    // No sheet has that name, so nothing is added.
                    if (sheetNos.ContainsKey(activeSheetName))
                    {
                        targetSheetIndexes.Add(sheetNos[activeSheetName]);
                        targetSheetNames.Add(activeSheetName);
                    }
                }
                else if (Regex.IsMatch(sheetCommand, @"^(?i)AllSheets?$"))
                {
                    foreach (var i in Library.Standard.Range(sheetNames.Count))
                    {
                        targetSheetIndexes.Add(i);
                        targetSheetNames.Add(sheetNames[i]);
                    }
                }
                else
                {
                    // Only the keyword is case-insensitive. The parentheses must hold digits and
                    // slashes only, as in "SheetNo(1/3)".
                    m = Regex.Match(sheetCommand, @"^(?i:SheetNo)\(([\d/]+)\)$");
                    if (m.Success)
                    {
                        // "SheetNo(2/3)" selects positions 1 and 2. A number that is 0 or above
                        // the sheet count empties targetSheetIndexes and targetSheetNames and stops, so a partly valid
                        // list never selects anything.
                        foreach (var subSheet in m.Groups[1].Value.Split('/'))
                        {
                            // A piece that does not parse, such as the empty piece in "2//3",
                            // clears both lists just like an out-of-range number.
                            if (int.TryParse(subSheet, out var sheetNo))
                            {
                                --sheetNo;
                                if (0 <= sheetNo && sheetNo < sheetNames.Count)
                                {
                                    targetSheetIndexes.Add(sheetNo);
                                    targetSheetNames.Add(sheetNames[sheetNo]);
                                    continue;
                                }
                            }
                            targetSheetIndexes.Clear();
                            targetSheetNames.Clear();
                            break;
                        }
                        // Returns directly after the number form. Any other bracketed command
                        // falls through and selects nothing.
                        return;
                    }
                }
            }
            else
            {
                // Names are matched exactly: case-sensitive and untrimmed. A name given twice is
                // added twice. Names not found go to nonExistentSheetNames only when the caller
                // passes a list.
                foreach (var subSheet in targetSheetName.Split('/'))
                {
                    if (sheetNos.ContainsKey(subSheet))
                    {
                        targetSheetIndexes.Add(sheetNos[subSheet]);
                        targetSheetNames.Add(subSheet);
                    }
                    else
                    {
                        nonExistentSheetNames?.Add(subSheet);
                    }
                }
            }
        }
        /// <summary>
        /// Reads activeTab from the first workbook view, defaulting to 0 when there are no views or
        /// no attribute. It uses that value as a position in the Sheets list and returns an empty
        /// string when no sheet is at that position.
        /// </summary>
        private string GetActiveSheetName()
        {
            uint sheetId = 0;
            var v = WorkbookPart.Workbook.BookViews?.Elements<WorkbookView>().FirstOrDefault();
            if (v?.ActiveTab != null)
            {
                sheetId = v.ActiveTab.Value;
            }
            return WorkbookPart.Workbook.Sheets.Elements<Sheet>().ElementAtOrDefault((int)sheetId)?.Name ?? string.Empty;
        }
        /// <summary>
        /// Resolves the first Sheet entry's relationship id to its worksheet part. A workbook with
        /// no Sheet entries makes the Id access throw.
        /// </summary>
        private WorksheetPart GetFirstWorksheetPart()
        {
            var id = mSpreadsheetDocument.WorkbookPart.Workbook.Sheets.GetFirstChild<Sheet>().Id;
            string stringValue = id;
            return (WorksheetPart)mSpreadsheetDocument.WorkbookPart.GetPartById(stringValue);
        }
        /// <summary>
        /// The cell's value text is the shared-string position. For example, a string added to a
        /// table that already has 5 items is stored as "5".
        /// </summary>
        private void SetStringValue(string stringValue, ref Cell cell)
        {
            var index = GetOrAddSharedString(stringValue);
            cell.CellValue = new CellValue(index.ToString());
            cell.DataType = CellValues.SharedString;
        }
        private void SetDoubleValue(double doubleValue, ref Cell cell)
        {
            // Invariant culture keeps '.' as the decimal separator whatever the machine's locale,
            // so 1234.5 is written as "1234.5".
            cell.CellValue = new CellValue(doubleValue.ToString(CultureInfo.InvariantCulture));
            cell.DataType = CellValues.Number;
        }
        private void SetDateTimeValue(DateTime dateTimeValue, ref Cell cell)
        {
            // Stored as a plain number in OLE Automation form: whole days plus the time of day as
            // a fraction, so noon adds 0.5. Whether it shows as a date depends on the cell's
            // number format.
            var d = dateTimeValue.ToOADate();
            cell.CellValue = new CellValue(d.ToString(CultureInfo.InvariantCulture));
            cell.DataType = CellValues.Number;
        }
        private void SetBoolValue(bool boolValue, ref Cell cell)
        {
            // Booleans are written as "1" or "0" with the Boolean data type.
            cell.CellValue = new CellValue(boolValue ? "1" : "0");
            cell.DataType = CellValues.Boolean;
        }
        /// <summary>
        /// Returns the known position when the text is already mapped. Otherwise it appends the
        /// text at a position equal to the number of child items before the append, records that
        /// position and marks the table for saving.
        /// </summary>
        private int GetOrAddSharedString(string value)
        {
            if (mSharedStringToIndex.TryGetValue(value, out int index))
            {
                return index;
            }
            index = mSharedStringTable.Count();
            mSharedStringTable.AppendChild(new SharedStringItem(new DocumentFormat.OpenXml.Spreadsheet.Text(value)));
            mSharedStringToIndex[value] = index;
            if (UpdateSharedString == false)
            {
                UpdateSharedString = true;
            }
            return index;
        }
        /// <summary>
        /// Finds or appends the workbook's calculation properties and sets both full-calculation
        /// flags. A spreadsheet application then recalculates every formula when it opens the file.
        /// This does not itself set UpdateWorkbook.
        /// </summary>
        public void ForceFullCalculation()
        {
            var sheetCalculationProperties = mSpreadsheetDocument.WorkbookPart.Workbook.Elements<CalculationProperties>().FirstOrDefault();
            if (sheetCalculationProperties == null)
            {
                sheetCalculationProperties = new CalculationProperties();
                mSpreadsheetDocument.WorkbookPart.Workbook.AppendChild(sheetCalculationProperties);
            }
            sheetCalculationProperties.CalculationId = (UInt32)125725U;
            sheetCalculationProperties.FullCalculationOnLoad = true;
            sheetCalculationProperties.ForceFullCalculation = true;
        }
        /// <summary>
        /// Maps known format text to a number format id. For the ids that stand alone it empties
        /// formatCode, since the id alone is then enough. The first five cases keep their text, so
        /// GetOrCreateNumberingFormat can register it under ids 5–8 or 42.
        /// </summary>
        private void ConvertFormatCodeToNumberFormat(ref string formatCode, out uint numberFormatId)
        {
            numberFormatId = 0;
            switch (formatCode)
            {
                case "\"\\\"#,##0;\"\\\"\\-#,##0":
                    numberFormatId = 5; // #,##0_);(#,##0)
                    break;
                case "\"\\\"#,##0;[Red]\"\\\"\\-#,##0":
                    numberFormatId = 6; // #,##0_);[Red](#,##0)
                    break;
                case "\"\\\"#,##0.00;\"\\\"\\-#,##0.00":
                    numberFormatId = 7; // #,##0.00_);(#,##0.00)
                    break;
                case "\"\\\"#,##0.00;[Red]\"\\\"\\-#,##0.00":
                    numberFormatId = 8; // #,##0.00_);[Red](#,##0.00)
                    break;
                case "_ \"\\\"* #,##0_ ;_ \"\\\"* \\-#,##0_ ;_ \"\\\"* \"-\"_ ;_ @_ ":
                    numberFormatId = 42; // _(* #,##0_);_(* \(#,##0\);_(* "-"_);_(@_)
                    break;
                case "G/標準":
                    numberFormatId = 0; // General
                    formatCode = string.Empty;
                    break;
                case "yyyy/m/d":
                    numberFormatId = 14; // mm-dd-yy
                    formatCode = string.Empty;
                    break;
                case "0%":
                    numberFormatId = 9; // 0%
                    formatCode = string.Empty;
                    break;
                case "0.00%":
                    numberFormatId = 10; // 0.00%
                    formatCode = string.Empty;
                    break;
                case "# ?/?":
                    numberFormatId = 12; // # ?/?
                    formatCode = string.Empty;
                    break;
                case "# ??/??":
                    numberFormatId = 13; // # ??/??
                    formatCode = string.Empty;
                    break;
                case "0.00E+00":
                    numberFormatId = 11; // 0.00E+00
                    formatCode = string.Empty;
                    break;
                case "@":
                    numberFormatId = 49; // @
                    formatCode = string.Empty;
                    break;
                // 100 is a marker and is never written. Because it is at least 50,
                // GetOrCreateNumberingFormat takes the branch that matches by text or assigns a
                // new id.
                default:
                    numberFormatId = 100; // UserDefine
                    break;
            }
        }
        /// <summary>
        /// Handles three cases. Ids 0, 9–14 and 49 return unchanged without touching the
        /// stylesheet. Other ids below 50 make sure an entry with that id exists, adding one with
        /// formatCode but never replacing existing text. Ids of 50 and above reuse the id of an
        /// entry with the same text, or else take the lowest free id from 176 up. The workbook must
        /// already have a styles part.
        /// </summary>
        public uint GetOrCreateNumberingFormat(uint numberFormatId, string formatCode)
        {
            var wbsp = mSpreadsheetDocument.WorkbookPart.WorkbookStylesPart;
            if (numberFormatId == 0 || (9 <= numberFormatId && numberFormatId <= 14) || numberFormatId == 49)
            {
                // 0:標準 9,10,11,12,13,14:日付等 49:文字列 の場合は、既定値。
                return numberFormatId;
            }
            if (wbsp.Stylesheet.NumberingFormats == null)
            {
                wbsp.Stylesheet.NumberingFormats = new NumberingFormats();
            }
            var numberingFormats = wbsp.Stylesheet.NumberingFormats;
            if (numberFormatId < 50)
            {
                var existsNumberingFormat = numberingFormats.Elements<NumberingFormat>().Any(numberingFormat =>
                {
                    return numberingFormat.NumberFormatId.HasValue && numberingFormat.NumberFormatId.Value == numberFormatId;
                });
                if (existsNumberingFormat == false)
                {
                    numberingFormats.Append(
                        new NumberingFormat()
                        {
                            NumberFormatId = numberFormatId,
                            FormatCode = formatCode
                        }
                    );
                    // Keeps the count attribute equal to the number of entries after an append.
                    numberingFormats.Count = (uint)numberingFormats.Count();
                }
                return numberFormatId;
            }
            var existNumberingFormat = numberingFormats.Elements<NumberingFormat>().FirstOrDefault((numberingFormat) =>
            {
                // Text must match exactly and case-sensitively. The first match wins even when its
                // id is below 176.
                return numberingFormat.FormatCode?.Value == formatCode;
            });
            if (existNumberingFormat != null)
            {
                return existNumberingFormat.NumberFormatId.Value;
            }
            uint newNumberFmtId = 176; // 176以上を使用
            var existNumberFormatIds = numberingFormats.Elements<NumberingFormat>().Where((numberingFormat) =>
            {
                // Only ids of 176 and above count as taken. For example, with 176 and 177 in use a
                // new text gets 178; with only 177 in use it gets 176.
                return 176 <= numberingFormat.NumberFormatId.Value;
            }).Select((nf) =>
            {
                return (uint)nf.NumberFormatId.Value;
            }).ToList();
            var existNumberFormatIdSet = new HashSet<uint>(existNumberFormatIds);
            while (existNumberFormatIdSet.Contains(newNumberFmtId))
            {
                ++newNumberFmtId;
            }
            numberingFormats.Append(
                new NumberingFormat()
                {
                    NumberFormatId = newNumberFmtId,
                    FormatCode = formatCode
                }
            );
            numberingFormats.Count = (uint)numberingFormats.Count();
            return newNumberFmtId;
        }
        /// <summary>
        /// Shifts an A1-style reference. Input is upper-cased and must be only letters then digits,
        /// with no '$' or sheet prefix. Example: "b3" with rowOffset 2 and colOffset 25 gives row 5
        /// and column 2 + 25 = 27, so "AA5". A result row or column below 1, such as "A1" with
        /// colOffset -1, throws.
        /// </summary>
        public string OffsetCell(string cell, int rowOffset, int colOffset)
        {
            if (string.IsNullOrEmpty(cell))
            {
                throw new ArgumentException("セル位置が無効です。", nameof(cell));
            }
            // セル参照（例: "A1"）を行番号・列名に分解
            var m = Regex.Match(cell.ToUpper(), @"^([A-Z]+)([0-9]+)$");
            if (!m.Success)
            {
                throw new ArgumentException("セル位置の形式が不正です。", nameof(cell));
            }
            string colLetters = m.Groups[1].Value;
            int row = int.Parse(m.Groups[2].Value);

            // A→1, B→2, ..., Z→26, AA→27 のような変換
            static int ColumnLetterToNumber(string letters)
            {
                int result = 0;
                foreach (char c in letters)
                {
                    // Letters are base-26 digits valued 1–26 with no zero, so "AA" is 1 × 26 + 1 =
                    // 27.
                    result = (result * 26) + (c - 'A' + 1);
                }
                return result;
            }

            // 1→"A", 2→"B", ..., 27→"AA" のような変換
            static string ColumnNumberToLetter(int number)
            {
                string result = "";
                while (number > 0)
                {
                    // Subtracting 1 before the remainder accounts for the missing zero digit. 27
                    // gives 'A' with 1 left, then 'A', so "AA". 26 gives 'Z' and stops.
                    int rem = (number - 1) % 26;
                    result = (char)('A' + rem) + result;
                    number = (number - 1) / 26;
                }
                return result;
            }

            int nRow = row + rowOffset;
            int nCol = ColumnLetterToNumber(colLetters) + colOffset;

            if (nRow < 1 || nCol < 1)
            {
                throw new ArgumentOutOfRangeException("行または列の結果が1未満になりました。");
            }

            string newCol = ColumnNumberToLetter(nCol);
            return $"{newCol}{nRow}";
        }
        /// <summary>
        /// Starts from the cell's own StyleIndex only, not a column or row style, and stores the
        /// index of the derived format. The old format entry is left unchanged, so other cells that
        /// use it keep their look.
        /// </summary>
        public void SetNumberFormatForCell(SheetDataCache sheetDataCache, int rowIndex, int columnIndex, string formatCode)
        {
            var cell = sheetDataCache.GetOrCreateCell(rowIndex, columnIndex);
            var styleIndex = cell.StyleIndex?.Value;
            var newStyleIndex = SetCellFormatNumberFormat(styleIndex, formatCode);
            cell.StyleIndex = newStyleIndex;
        }
        /// <summary>
        /// Creates the row if missing. CustomFormat must be true for a row's StyleIndex to take
        /// effect. Cells that already carry their own StyleIndex keep it.
        /// </summary>
        public void SetNumberFormatForRow(SheetDataCache sheetDataCache, int rowIndex, string formatCode)
        {
            var row = sheetDataCache.GetOrCreateRow(rowIndex);
            var styleIndex = row.StyleIndex?.Value;
            var newStyleIndex = SetCellFormatNumberFormat(styleIndex, formatCode);
            row.StyleIndex = newStyleIndex;
            row.CustomFormat = true;
        }
        /// <summary>
        /// Converts the 0-based index to a 1-based column number. When Columns is missing it is
        /// inserted ahead of SheetData, where the schema places it.
        /// </summary>
        public void SetNumberFormatForColumn(Worksheet worksheet, int columnIndex, string formatCode)
        {
            uint columnNo = (uint)(columnIndex + 1);
            var columns = worksheet.Elements<Columns>().FirstOrDefault();
            if (columns == null)
            {
                columns = new Columns();
                var firstSheetData = worksheet.Elements<SheetData>().FirstOrDefault();
                worksheet.InsertBefore(columns, firstSheetData);
            }
            // Takes the first Column range that covers the number. For a range with Min 2 and Max
            // 5, changing its Style restyles all four columns.
            var column = columns.Elements<Column>().FirstOrDefault(column_ =>
            {
                return column_.Min.Value <= columnNo && columnNo <= column_.Max.Value;
            });
            var styleIndex = column?.Style?.Value;
            var newStyleIndex = SetCellFormatNumberFormat(styleIndex, formatCode);
            if (column != null)
            {
                column.Style = newStyleIndex;
            }
            else
            {
                // With no covering range, appends a single-column entry of width 9.0 at the end of
                // Columns, without sorting.
                column = new Column()
                {
                    Min = columnNo,
                    Max = columnNo,
                    Width = 9.0,
                    Style = newStyleIndex
                };
                columns.Append(column);
            }
        }
        /// <summary>
        /// Starts from CloneOrCreateCellFormat applied to the current format. GetCellFormat yields
        /// null when there is no style or the index is past the list. It then converts the text to
        /// an id, registers it, marks the number format as applied and returns a deduplicated
        /// index. Example: "0%" becomes id 9 with empty text, GetOrCreateNumberingFormat returns 9
        /// untouched, and the format gets NumberFormatId 9.
        /// </summary>
        private uint SetCellFormatNumberFormat(uint? styleIndex, string formatCode)
        {
            var cellFormat = CloneOrCreateCellFormat(styleIndex != null ? GetCellFormat(styleIndex.Value) : null);
            ConvertFormatCodeToNumberFormat(ref formatCode, out var numberFormatId);
            numberFormatId = GetOrCreateNumberingFormat(numberFormatId, formatCode);
            cellFormat.NumberFormatId = numberFormatId;
            cellFormat.ApplyNumberFormat = true;
            var newStyleIndex = SetCellFormat(cellFormat);
            return newStyleIndex;
        }
        /// <summary>
        /// Same flow as SetNumberFormatForCell but changes only alignment, starting from the cell's
        /// own StyleIndex.
        /// </summary>
        public void SetAlignmentForCell(SheetDataCache sheetDataCache, int rowIndex, int columnIndex, string cellAlignment)
        {
            var cell = sheetDataCache.GetOrCreateCell(rowIndex, columnIndex);
            var styleIndex = cell.StyleIndex?.Value;
            var newStyleIndex = SetCellFormatAlignment(styleIndex, cellAlignment);
            cell.StyleIndex = newStyleIndex;
        }
        /// <summary>
        /// Creates the row if needed and sets CustomFormat so the row's new StyleIndex takes
        /// effect.
        /// </summary>
        public void SetAlignmentForRow(SheetDataCache sheetDataCache, int rowIndex, string cellAlignment)
        {
            var row = sheetDataCache.GetOrCreateRow(rowIndex);
            var styleIndex = row.StyleIndex?.Value;
            var newStyleIndex = SetCellFormatAlignment(styleIndex, cellAlignment);
            row.StyleIndex = newStyleIndex;
            row.CustomFormat = true;
        }
        /// <summary>
        /// Same column lookup and creation as SetNumberFormatForColumn. A covering range is
        /// restyled as a whole.
        /// </summary>
        public void SetAlignmentForColumn(Worksheet worksheet, int columnIndex, string cellAlignment)
        {
            uint columnNo = (uint)(columnIndex + 1);
            var columns = worksheet.Elements<Columns>().FirstOrDefault();
            if (columns == null)
            {
                columns = new Columns();
                var firstSheetData = worksheet.Elements<SheetData>().FirstOrDefault();
                worksheet.InsertBefore(columns, firstSheetData);
            }
            var column = columns.Elements<Column>().FirstOrDefault(column_ =>
            {
                return column_.Min.Value <= columnNo && columnNo <= column_.Max.Value;
            });
            var styleIndex = column?.Style?.Value;
            var newStyleIndex = SetCellFormatAlignment(styleIndex, cellAlignment);
            if (column != null)
            {
                column.Style = newStyleIndex;
            }
            else
            {
                column = new Column()
                {
                    Min = columnNo,
                    Max = columnNo,
                    Width = 9.0,
                    Style = newStyleIndex
                };
                columns.Append(column);
            }
        }
        /// <summary>
        /// Horizontal and vertical are set independently. When a pattern does not match, or group 1
        /// is a word not listed, that axis keeps its current value. "なし" clears the axis.
        /// </summary>
        private uint SetCellFormatAlignment(uint? styleIndex, string cellAlignment)
        {
            var cellFormat = CloneOrCreateCellFormat(styleIndex != null ? GetCellFormat(styleIndex.Value) : null);
            cellFormat.ApplyAlignment = true;
            if (cellFormat.Alignment == null)
            {
                cellFormat.Alignment = new Alignment();
            }
            Match m = null;
            m = mReHorizontalAlignment.Match(cellAlignment);
            if (m.Success)
            {
                switch (m.Groups[1].Value)
                {
                    case "左":
                        cellFormat.Alignment.Horizontal = HorizontalAlignmentValues.Left;
                        break;
                    case "中央":
                        cellFormat.Alignment.Horizontal = HorizontalAlignmentValues.Center;
                        break;
                    case "右":
                        cellFormat.Alignment.Horizontal = HorizontalAlignmentValues.Right;
                        break;
                    case "なし":
                        cellFormat.Alignment.Horizontal = null;
                        break;
                }
            }
            m = mReVerticalAlignment.Match(cellAlignment);
            if (m.Success)
            {
                switch (m.Groups[1].Value)
                {
                    case "上":
                        cellFormat.Alignment.Vertical = VerticalAlignmentValues.Top;
                        break;
                    case "中央":
                        cellFormat.Alignment.Vertical = VerticalAlignmentValues.Center;
                        break;
                    case "下":
                        cellFormat.Alignment.Vertical = VerticalAlignmentValues.Bottom;
                        break;
                    case "なし":
                        cellFormat.Alignment.Vertical = null;
                        break;
                }
            }
            // With both axes empty, the Alignment element and its apply flag are removed. The
            // format then compares equal to one that never had alignment, so SetCellFormat can
            // reuse that entry.
            if (cellFormat.Alignment.Horizontal == null && cellFormat.Alignment.Vertical == null)
            {
                cellFormat.Alignment = null;
                cellFormat.ApplyAlignment = null;
            }
            var newStyleIndex = SetCellFormat(cellFormat);
            return newStyleIndex;
        }
        /// <summary>
        /// Creates an empty CellFormats when none exists, so SetCellFormat can append to it later.
        /// Returns null for an index past the last entry.
        /// </summary>
        private CellFormat GetCellFormat(uint styleIndex)
        {
            var wbsp = mSpreadsheetDocument.WorkbookPart.WorkbookStylesPart;
            if (wbsp.Stylesheet.CellFormats == null)
            {
                wbsp.Stylesheet.CellFormats = new CellFormats();
            }
            return wbsp.Stylesheet.CellFormats.Elements<CellFormat>().ElementAtOrDefault((int)styleIndex);
        }
        /// <summary>
        /// Returns the position of the first existing format whose number format, alignment,
        /// both apply flags, font, fill and border are equal; otherwise appends cellFormat and returns its new position,
        /// count minus one.
        /// </summary>
        private uint SetCellFormat(CellFormat cellFormat)
        {
            var wbsp = mSpreadsheetDocument.WorkbookPart.WorkbookStylesPart;
            if (wbsp.Stylesheet.CellFormats == null)
            {
                wbsp.Stylesheet.CellFormats = new CellFormats();
            }
            var cellFormats = wbsp.Stylesheet.CellFormats;
            // Only the properties listed here take part in the comparison. Two formats that differ
            // only in other attributes count as equal, and the existing entry is returned.
            var existFormat = (
                from t in cellFormats.Elements<CellFormat>().Select((cellFormat_, index_) => new { CellFormat = cellFormat_, Index = (uint)index_ })
                where
                    t.CellFormat.NumberFormatId?.Value == cellFormat.NumberFormatId?.Value
                    && t.CellFormat.ApplyNumberFormat?.Value == cellFormat.ApplyNumberFormat?.Value
                    && t.CellFormat.Alignment?.Horizontal?.Value == cellFormat.Alignment?.Horizontal?.Value
                    && t.CellFormat.Alignment?.Vertical?.Value == cellFormat.Alignment?.Vertical?.Value
                    && t.CellFormat.ApplyAlignment?.Value == cellFormat.ApplyAlignment?.Value
                    && t.CellFormat.FontId?.Value == cellFormat.FontId?.Value
                    && t.CellFormat.FillId?.Value == cellFormat.FillId?.Value
                    && t.CellFormat.BorderId?.Value == cellFormat.BorderId?.Value
                select t
            ).FirstOrDefault();
            if (existFormat != null)
            {
                return existFormat.Index;
            }
            cellFormats.Append(cellFormat);
            // After the append the new entry is last, so with 3 existing formats the new index is
            // 3.
            cellFormats.Count = (UInt32)cellFormats.Count();
            return (uint)(cellFormats.Count() - 1);
        }
        /// <summary>
        /// Uses the cell's own style, otherwise the covering column's style, otherwise its row's
        /// style. An inherited index is copied onto the cell. When reAdjustFormula matches, its
        /// first group replaces the formula text.
        /// </summary>
        public void SetFormulaByPerformingVariousOperations(SheetDataCache sheetDataCache, int rowIndex, int columnIndex, string formula)
        {
            var cell = sheetDataCache.GetOrCreateCell(rowIndex, columnIndex);
            var stylesheet = mSpreadsheetDocument.WorkbookPart.WorkbookStylesPart?.Stylesheet;
            uint? styleIndex;
            if (!(cell.StyleIndex == null))
            {
                styleIndex = cell.StyleIndex.Value;
            }
            else
            {
                var columnStyleIndex = GetColumnStyleIndex(cell);
                styleIndex = columnStyleIndex != null ? columnStyleIndex : GetRowStyleIndex(cell);
            }
            if (cell.StyleIndex == null && styleIndex != null)
            {
                cell.StyleIndex = styleIndex.Value;
            }
            var m = reAdjustFormula.Match(formula);
            if (m.Success)
            {
                formula = m.Groups[1].Value;
            }
            cell.CellFormula = new CellFormula(formula);
            // Clearing the cached value and type leaves the result to be computed when the
            // workbook is recalculated.
            cell.CellValue = null;
            cell.DataType = null;
        }
        /// <summary>
        /// A blank value creates no new cell, but an existing cell is overwritten with the blank
        /// text as a shared string. Style is resolved in the same order as for formulas. A null
        /// value throws at ToString.
        /// </summary>
        public void SetValueByPerformingVariousOperations(SheetDataCache sheetDataCache, int rowIndex, int columnIndex, object value)
        {
            var stringValue = value.ToString();
            if (string.IsNullOrWhiteSpace(stringValue) && !sheetDataCache.ExistsCell(rowIndex, columnIndex))
            {
                return;
            }
            var cell = sheetDataCache.GetOrCreateCell(rowIndex, columnIndex);
            var stylesheet = mSpreadsheetDocument.WorkbookPart.WorkbookStylesPart?.Stylesheet;
            uint? styleIndex;
            if (!(cell.StyleIndex == null))
            {
                styleIndex = cell.StyleIndex.Value;
            }
            else
            {
                var columnStyleIndex = GetColumnStyleIndex(cell);
                styleIndex = columnStyleIndex != null ? columnStyleIndex : GetRowStyleIndex(cell);
            }
            if (cell.StyleIndex == null && styleIndex != null)
            {
                cell.StyleIndex = styleIndex.Value;
            }
            // Format-driven choice, in order: text-format ids store a shared string, date formats
            // store a date, and number formats store a number. When the value cannot be converted
            // for its format, control falls through to the type-based checks below.
            if (styleIndex != null && stylesheet != null)
            {
                // Missing CellFormats gives id 0. An index past the last format makes ElementAt
                // throw.
                var numberFormatId = ((CellFormat)stylesheet.CellFormats?.ElementAt((int)styleIndex.Value))?.NumberFormatId?.Value ?? 0;
                // Ids with no NumberingFormat entry give empty text, so only the id sets decide
                // for them.
                var formatCode = GetFormatCodeById(stylesheet, numberFormatId) ?? string.Empty;
                // Strips bracketed blocks, "[$...]" first and then any other such as "[Red]", so
                // the patterns see only the format body; for example, "[Red]0.00" becomes "0.00".
                formatCode = Regex.Replace(formatCode, @"\[\$.*?\]", string.Empty);
                formatCode = Regex.Replace(formatCode, @"\[.*?\]", string.Empty);
                formatCode = formatCode.Trim();
                if (string.IsNullOrWhiteSpace(stringValue) || mNumberFormatIdForString.ContainsKey(numberFormatId))
                {
                    SetStringValue(stringValue, ref cell);
                    return;
                }
                if (mReDateTimeJpFormat.IsMatch(formatCode) || mNumberFormatIdForDateTime.ContainsKey(numberFormatId))
                {
                    if (value is DateTime)
                    {
                        var dateTime = (DateTime)value;
                        SetDateTimeValue(dateTime, ref cell);
                        return;
                    }
                    if (DateTime.TryParse(stringValue, out var dateTime2))
                    {
                        SetDateTimeValue(dateTime2, ref cell);
                        return;
                    }
                }
                if (mReNumericFormat.IsMatch(formatCode) || mNumberFormatIdForNumber.ContainsKey(numberFormatId))
                {
                    if (value is double)
                    {
                        var double1 = (double)value;
                        SetDoubleValue(double1, ref cell);
                        return;
                    }
                    if (double.TryParse(stringValue, out var double2))
                    {
                        SetDoubleValue(double2, ref cell);
                        return;
                    }
                }
            }
            // Strings try number before date, so numeric text is stored as a number. Both parses
            // use the current culture.
            if (value is string str)
            {
                if (double.TryParse(str, out var double1))
                {
                    SetDoubleValue(double1, ref cell);
                    return;
                }
                if (DateTime.TryParse(str, out var dateTime1))
                {
                    SetDateTimeValue(dateTime1, ref cell);
                    return;
                }
                SetStringValue(str, ref cell);
                return;
            }
            if (value is double)
            {
                var double1 = (double)value;
                SetDoubleValue(double1, ref cell);
                return;
            }
            if (value is DateTime)
            {
                var dateTime1 = (DateTime)value;
                SetDateTimeValue(dateTime1, ref cell);
                return;
            }
            // Other numeric types are widened to double through invariant culture. A value of any
            // unlisted type leaves the created cell unchanged.
            if (value is int || value is long || value is short || value is byte || value is sbyte || value is uint || value is ulong || value is ushort || value is float || value is decimal)
            {
                SetDoubleValue(Convert.ToDouble(value, CultureInfo.InvariantCulture), ref cell);
                return;
            }
            if (value is bool)
            {
                var boolValue = (bool)value;
                SetBoolValue(boolValue, ref cell);
                return;
            }
        }
        /// <summary>
        /// Returns null when the cell is not inside a Row or the row has no style.
        /// </summary>
        private uint? GetRowStyleIndex(Cell cell)
        {
            return (cell.Parent as Row)?.StyleIndex?.Value;
        }
        /// <summary>
        /// Walks up to the worksheet and reads the leading upper-case letters of the cell's
        /// reference. It returns the Style of the first Column range containing that column number,
        /// or null at any missing step.
        /// </summary>
        private uint? GetColumnStyleIndex(Cell cell)
        {
            var worksheet = cell.Ancestors<Worksheet>().FirstOrDefault();
            if (worksheet == null)
            {
                return null;
            }
            var columns = worksheet.Elements<Columns>().FirstOrDefault();
            if (columns == null)
            {
                return null;
            }
            var cellReference = cell.CellReference?.Value;
            if (string.IsNullOrEmpty(cellReference))
            {
                return null;
            }
            var columnName = Regex.Match(cellReference, @"^[A-Z]+").Value;
            var cellColumnNo = GetColumnIndexFromName(columnName); // 1始まり
            foreach (var column in columns.Elements<Column>())
            {
                if (column.Min <= cellColumnNo && cellColumnNo <= column.Max)
                {
                    return column.Style != null ? column.Style.Value : null;
                }
            }
            return null;
        }
        /// <summary>
        /// Same base-26 conversion as OffsetCell, unsigned: "AB" is 1 × 26 + 2 = 28.
        /// </summary>
        private uint GetColumnIndexFromName(string columnName)
        {
            uint result = 0;
            foreach (char c in columnName)
            {
                result *= 26;
                result += (uint)(c - 'A' + 1);
            }
            return result;
        }
        /// <summary>
        /// Returns null when the stylesheet has no NumberingFormats or no entry has the id, as for
        /// ids that are never registered.
        /// </summary>
        private string GetFormatCodeById(Stylesheet stylesheet, uint numberFormatId)
        {
            if (stylesheet.NumberingFormats == null)
            {
                return null;
            }
            foreach (var numberFormat in stylesheet.NumberingFormats.Elements<NumberingFormat>())
            {
                if (numberFormat.NumberFormatId.Value == numberFormatId)
                {
                    return numberFormat.FormatCode.Value;
                }
            }
            return null;
        }
        /// <summary>
        /// 1-based row and column parsed from a reference, used only to compute the sheet
        /// dimension.
        /// </summary>
        private class CellPoint
        {
            public int RowIndex { get; set; }
            public int ColumnIndex { get; set; }
        }
        /// <summary>
        /// Returns a 1-based column number despite the name: "A" gives 1 and "AA" gives 27.
        /// </summary>
        internal static int ColumnLetterToIndex(string letters)
        {
            int value = 0;
            foreach (char c in letters)
            {
                value *= 26;
                value += c - 'A' + 1;
            }
            return value;
        }
        private static CellPoint ParseCellReference(string cellRef)
        {
            // Not anchored, so the first run of upper-case letters directly followed by digits
            // anywhere in the text is used. Lower-case references do not match and throw.
            var m = Regex.Match(cellRef, @"([A-Z]+)(\d+)");
            if (!m.Success)
            {
                throw new FormatException("Invalid cell reference: " + cellRef);
            }
            string letters = m.Groups[1].Value;
            int rowIndex = int.Parse(m.Groups[2].Value);
            int columnIndex = ColumnLetterToIndex(letters);
            return new CellPoint()
            {
                RowIndex = rowIndex,
                ColumnIndex = columnIndex
            };
        }
        /// <summary>
        /// Sets the dimension to the bounding box of all referenced cells. Minimum and maximum rows
        /// and columns are taken independently, so cells A5 and C1 give "A1:C5". A sheet without
        /// cells gets "A1". Assigning SheetDimension replaces any existing element.
        /// </summary>
        public void UpdateDimensionRef(Worksheet worksheet)
        {
            var cells = worksheet.Descendants<Cell>().Where((cell) =>
            {
                return !string.IsNullOrEmpty(cell.CellReference);
            }).ToList();
            string ConvertColIndexToLetters(int index)
            {
                var columnName = string.Empty;
                while (0 < index)
                {
                    int mod = (index - 1) % 26;
                    columnName = (char)('A' + mod) + columnName;
                    index = (index - 1) / 26;
                }
                return columnName;
            }
            string GetCellRefFromRowCol(int columnIndex, int rowIndex)
            {
                return $"{ConvertColIndexToLetters(columnIndex)}{rowIndex}";
            }
            if (!cells.Any())
            {
                // 1つもセルがない場合
                worksheet.SheetDimension = new SheetDimension()
                {
                    Reference = "A1"
                };
                return;
            }
            var pointList = cells.Select((cell) =>
            {
                return ParseCellReference(cell.CellReference!.Value);
            }).ToList();
            var minRow = pointList.Min((cellPoint) => cellPoint.RowIndex);
            var maxRow = pointList.Max((cellPoint) => cellPoint.RowIndex);
            var minCol = pointList.Min((cellPoint) => cellPoint.ColumnIndex);
            var maxCol = pointList.Max((cellPoint) => cellPoint.ColumnIndex);
            var leftTop = GetCellRefFromRowCol(minCol, minRow);
            var rightBottom = GetCellRefFromRowCol(maxCol, maxRow);
            string stringValue = leftTop + ":" + rightBottom;
            worksheet.SheetDimension = new SheetDimension()
            {
                Reference = stringValue
            };
        }
        /// <summary>
        /// The lock and the flag make repeated or concurrent Dispose calls run Close once.
        /// SuppressFinalize then stops the finalizer from closing again.
        /// </summary>
        public void Dispose()
        {
            lock (thisForLock)
            {
                if (!this.disposed)
                {
                    Dispose(true);
                    GC.SuppressFinalize(this);
                    this.disposed = true;
                }
            }
        }
        /// <summary>
        /// Exceptions from Close are swallowed here, so save failures show up only when the caller
        /// calls Close directly.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                this.Close();
            }
            catch
            {
            }
        }
        ~OpenXmlFile()
        {
            Dispose(false);
        }
        /// <summary>
        /// Throws once Close has set the document to null.
        /// </summary>
        public WorkbookPart WorkbookPart => mSpreadsheetDocument.WorkbookPart;
        /// <summary>
        /// Indexes a SheetData by 1-based row number and, for each row, by 1-based column number,
        /// with sorted number lists, so lookups skip scanning the XML and new rows and cells are
        /// inserted in order. Public methods take 0-based indexes and add 1. The index is built
        /// once, so rows or cells added to SheetData by other code are not seen.
        /// </summary>
        public class SheetDataCache
        {
            public SheetData SheetData { get; }
            public Dictionary<uint, Row> RowsByNo { get; }
            public List<uint> RowNosOrder { get; set; }
            public Dictionary<uint, Dictionary<uint, Cell>> ColumnsByNo { get; }
            public Dictionary<uint, List<uint>> ColumnNosOrder { get; }
            public SheetDataCache(SheetData sheetData)
            {
                this.SheetData = sheetData;
                this.RowsByNo = new Dictionary<uint, Row>();
                foreach (var row in sheetData.Elements<Row>())
                {
                    if (row.RowIndex == null)
                    {
                        throw new Exception("RowIndex が null の行が存在します。");
                    }
                    // When two rows share a RowIndex, the later one replaces the earlier in the
                    // map.
                    RowsByNo[row.RowIndex.Value] = row;
                }
                // Sorted ascending. The binary searches in GetOrCreateRow depend on this order.
                RowNosOrder = RowsByNo.Keys.OrderBy((rowNo) => rowNo).ToList();
                ColumnsByNo = new Dictionary<uint, Dictionary<uint, Cell>>();
                ColumnNosOrder = new Dictionary<uint, List<uint>>();
                foreach (var rowNo in RowNosOrder)
                {
                    var row = RowsByNo[rowNo];
                    var columns = new Dictionary<uint, Cell>();
                    foreach (var cell in row.Elements<Cell>())
                    {
                        var cellRef = cell.CellReference?.Value;
                        if (string.IsNullOrEmpty(cellRef))
                        {
                            throw new Exception("CellReference が null または空のセルが存在します。");
                        }
                        // A reference that CellInfo cannot split or parse throws. The row part is
                        // ignored, and the cell is filed under the row that contains it.
                        if (CellInfo.TrySplitColumnAlphabeticalNotationAndRowNo(cellRef, out var columnAlphabeticalNotation, out var rowNo2) && CellInfo.TryParseColumnAlphabeticalNotation(columnAlphabeticalNotation, out var columnNo))
                        {
                            columns[(uint)columnNo] = cell;
                        }
                        else
                        {
                            throw new Exception("セル参照文字列の解析に失敗しました。 '" + cellRef + "'");
                        }
                    }
                    ColumnsByNo[rowNo] = columns;
                    ColumnNosOrder[rowNo] = columns.Keys.OrderBy((columnNo) => columnNo).ToList();
                }
            }
            public bool ExistsRow(int rowIndex)
            {
                uint rowNo = (uint)rowIndex + 1;
                return RowsByNo.ContainsKey(rowNo);
            }
            public bool ExistsCell(int rowIndex, int columnIndex)
            {
                uint rowNo = (uint)rowIndex + 1;
                uint columnNo = (uint)columnIndex + 1;
                if (!RowsByNo.ContainsKey(rowNo))
                {
                    return false;
                }
                if (!ColumnsByNo.TryGetValue(rowNo, out var columns))
                {
                    return false;
                }
                return columns.ContainsKey(columnNo);
            }
            public Row GetOrCreateRow(int rowIndex)
            {
                uint rowNo = (uint)rowIndex + 1;
                if (!RowsByNo.TryGetValue(rowNo, out var row))
                {
                    row = new Row()
                    {
                        RowIndex = rowNo
                    };
                    RowsByNo[rowNo] = row;
                    // A row beyond the current last row is simply appended, which is the common
                    // case when writing top to bottom.
                    if (RowNosOrder.Count == 0 || RowNosOrder.Last() < rowNo)
                    {
                        RowNosOrder.Add(rowNo);
                        SheetData.AppendChild(row);
                    }
                    else
                    {
                        // The complement of a negative result is the insertion point, and the row
                        // already there is the next higher one to insert before. Example: rows [1,
                        // 3, 7] and new row 5 give ~2, so index 2; row 5 goes before row 7 and the
                        // list becomes [1, 3, 5, 7].
                        int index = RowNosOrder.BinarySearch(rowNo);
                        if (index < 0)
                        {
                            index = ~index;
                            var nextRowNo = RowNosOrder[index];
                            RowNosOrder.Insert(index, rowNo);
                            SheetData.InsertBefore(row, RowsByNo[nextRowNo]);
                        }
                    }
                }
                return row;
            }
            public Cell GetOrCreateCell(int rowIndex, int columnIndex)
            {
                uint rowNo = (uint)rowIndex + 1;
                uint columnNo = (uint)columnIndex + 1;
                var row = GetOrCreateRow(rowIndex);
                // Rows created by GetOrCreateRow have no column maps yet, so empty ones are added
                // on first use.
                if (!ColumnsByNo.ContainsKey(rowNo))
                {
                    ColumnsByNo[rowNo] = new Dictionary<uint, Cell>();
                    ColumnNosOrder[rowNo] = new List<uint>();
                }
                var columns = ColumnsByNo[rowNo];
                var columnNos = ColumnNosOrder[rowNo];
                if (!columns.TryGetValue(columnNo, out var cell))
                {
                    var cellRef = CellInfo.GetCellReference(rowNo, columnNo);
                    cell = new Cell()
                    {
                        CellReference = cellRef
                    };
                    columns[columnNo] = cell;
                    // Cells follow the same ordering rule as rows. For example, with columns [1,
                    // 4] a new column 2 is inserted before column 4's cell.
                    if (columnNos.Count == 0 || columnNos.Last() < columnNo)
                    {
                        columnNos.Add(columnNo);
                        row.AppendChild(cell);
                    }
                    else
                    {
                        int index = columnNos.BinarySearch(columnNo);
                        if (index < 0)
                        {
                            index = ~index;
                            var nextColumnNo = columnNos[index];
                            columnNos.Insert(index, columnNo);
                            row.InsertBefore(cell, columns[nextColumnNo]);
                        }
                    }
                }
                return cell;
            }
        }
    }
}
