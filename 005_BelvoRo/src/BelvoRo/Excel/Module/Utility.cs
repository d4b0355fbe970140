/*
 * Parses cell specifications into zero-based coordinates and expands them into rows of positions.
 * A cell is written as one-based "row:column" or in A1 style; '-' joins two corners into a range,
 * '&' puts ranges side by side, '|' stacks such groups, and "[all]" is the whole sheet.
 * int.MaxValue marks an open end: IsMatch treats it as unbounded, and the ActualCellInfos
 * overloads resolve it against an NPOI sheet, rows of string values, or the ranges alone. Output
 * rows list positions across side-by-side ranges in order, with null placeholders where a range
 * has run out of rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BelvoRo.Excel.Module
{
    /// <summary>
    /// One cell position with zero-based indices; int.MaxValue in either index leaves that axis
    /// open, so it matches every row or every column.
    /// </summary>
    internal class CellInfo
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public CellInfo() { }
        /// <summary>
        /// Accepts one-based "row:column" digits or A1-style letters followed by digits, where an
        /// empty part means any row or column. For example "B3" and "3:2" both give RowIndex 2,
        /// ColumnIndex 1; "C" gives any row in column 2; "" gives any row and any column.
        /// </summary>
        public CellInfo(string cellInfoString)
        {
            // The working copy starts at -1, so text that neither pattern accepts is caught by the
            // check after the loop.
            var cellInfo = new CellInfo() { RowIndex = -1, ColumnIndex = -1 };

            // continue gives up when a number does not parse, and break ends once SetCellInfo
            // accepts the indices; a result that was never set stays at -1.
            foreach (var _ in Library.Standard.Range(1))
            {
                // Numeric form is digits, a colon, then digits, and either side may be empty. A
                // match that SetCellInfo rejects, such as "0:5", still falls through to the A1
                // pattern below.
                var m = Regex.Match(cellInfoString, @"^(\d+|):(\d+|)$");
                if (m.Success)
                {
                    int rowIndex = 0;
                    if (string.IsNullOrWhiteSpace(m.Groups[1].Value))
                        rowIndex = int.MaxValue;
                    else if (!int.TryParse(m.Groups[1].Value, out rowIndex))
                        continue;
                    int columnIndex = 0;
                    if (string.IsNullOrWhiteSpace(m.Groups[2].Value))
                        columnIndex = int.MaxValue;
                    else if (!int.TryParse(m.Groups[2].Value, out columnIndex))
                        continue;
                    if (SetCellInfo(rowIndex, columnIndex, ref cellInfo))
                        break;
                }
                // A1 form is column letters followed by row digits, and either part may be empty;
                // the letters are read through TryParseColumnAlphabeticalNotation, which ignores
                // case.
                m = Regex.Match(cellInfoString, @"^([A-Za-z]+|)(\d+|)$");
                if (m.Success)
                {
                    int rowIndex = 0;
                    if (string.IsNullOrWhiteSpace(m.Groups[2].Value))
                        rowIndex = int.MaxValue;
                    else if (!int.TryParse(m.Groups[2].Value, out rowIndex))
                        continue;
                    int columnIndex = 0;
                    if (string.IsNullOrWhiteSpace(m.Groups[1].Value))
                        columnIndex = int.MaxValue;
                    else if (!TryParseColumnAlphabeticalNotation(m.Groups[1].Value, out columnIndex))
                        continue;
                    if (SetCellInfo(rowIndex, columnIndex, ref cellInfo))
                        break;
                }
            }

            // Zero or negative one-based numbers, digits that fail to parse, and any other text
            // leave -1 here and raise an exception that carries the input.
            if (cellInfo.RowIndex < 0 || cellInfo.ColumnIndex < 0)
                throw new Exception($@"使用できないセル指定書式です。 {cellInfoString}");

            RowIndex = cellInfo.RowIndex;
            ColumnIndex = cellInfo.ColumnIndex;
        }
        public CellInfo(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }
        public CellInfo(CellInfo cellInfo)
        {
            RowIndex = cellInfo.RowIndex;
            ColumnIndex = cellInfo.ColumnIndex;
        }
        /// <summary>
        /// An axis matches when the index equals the stored one or the stored one is int.MaxValue;
        /// both axes must match.
        /// </summary>
        public bool IsMatch(int rowIndex, int columnIndex)
        {
            var r = false;
            var c = false;
            if (RowIndex == rowIndex || RowIndex == int.MaxValue) r = true;
            if (ColumnIndex == columnIndex || ColumnIndex == int.MaxValue) c = true;
            return r && c;
        }
        /// <summary>
        /// Reads the letters as bijective base 26 into a one-based column number, ignoring case.
        /// For example "AB" gives 1*26+2 = 28. Any non-letter returns false, and an empty string
        /// returns true with 0.
        /// </summary>
        public static bool TryParseColumnAlphabeticalNotation(string columnAlphabeticalNotation, out int columnNo)
        {
            columnNo = 0;
            var s = columnAlphabeticalNotation.ToUpper();
            for (var i = 0; i < s.Length; i++)
            {
                var c = s[i];
                if (c < 'A' || 'Z' < c) return false;
                columnNo *= 26;
                columnNo += c - 'A' + 1;
            }
            return true;
        }

        /// <summary>
        /// Reverses TryParseColumnAlphabeticalNotation for one-based numbers. For 28, (28-1)%26 = 1
        /// gives 'B', then (28-1)/26 = 1 gives 'A', so the result is "AB"; 0 gives an empty string.
        /// </summary>
        public static string ColumnNoToColumnAlphabeticalNotation(uint columnNo)
        {
            var columnAlphabeticalNotation = "";
            for (var i = columnNo; 0 < i; i = (i - 1) / 26)
            {
                var t = (i - 1) % 26;
                columnAlphabeticalNotation = ((char)('A' + t)) + columnAlphabeticalNotation;
            }
            return columnAlphabeticalNotation;
        }
        /// <summary>
        /// Splits at the first digit, so "AB12" gives "AB" and 12. The letter part is not checked,
        /// and a reference with no digits returns false.
        /// </summary>
        public static bool TrySplitColumnAlphabeticalNotationAndRowNo(string cellReference, out string columnAlphabeticalNotation, out uint rowNo)
        {
            var i = 0;
            for (; i < cellReference.Length; i++) if (char.IsDigit(cellReference[i])) break;
            columnAlphabeticalNotation = cellReference.Substring(0, i);
            return uint.TryParse(cellReference.Substring(i), out rowNo);
        }
        /// <summary>
        /// Builds an A1 reference from one-based numbers; for example row 3, column 2 gives "B3".
        /// </summary>
        public static string GetCellReference(uint rowNo, uint columnNo)
        {
            return $@"{ColumnNoToColumnAlphabeticalNotation(columnNo)}{rowNo}";
        }
        /// <summary>
        /// Turns one-based input into zero-based indices and leaves int.MaxValue as the open
        /// marker. Values below 1 are refused, so the caller can try the next pattern or fail.
        /// </summary>
        private static bool SetCellInfo(int rowIndex, int columnIndex, ref CellInfo cellInfo)
        {
            if (rowIndex < 1 || columnIndex < 1) return false;
            if (rowIndex < int.MaxValue) rowIndex--;
            if (columnIndex < int.MaxValue) columnIndex--;
            cellInfo.RowIndex = rowIndex;
            cellInfo.ColumnIndex = columnIndex;
            return true;
        }
    }
    /// <summary>
    /// A rectangle between two CellInfo corners, stored with From no greater than To on each axis.
    /// </summary>
    internal class CellRangeInfo
    {
        public CellInfo From { get; set; } = new CellInfo();
        public CellInfo To { get; set; } = new CellInfo();
        public CellRangeInfo() { }
        /// <summary>
        /// "[all]" in any case becomes "-", and its two empty sides give (0,0) to (int.MaxValue,
        /// int.MaxValue), the whole sheet. A single cell gives a one-cell range, and more than one
        /// '-' throws.
        /// </summary>
        public CellRangeInfo(string cellRangeInfoString)
        {
            if (cellRangeInfoString.ToLower() == @"[all]") cellRangeInfoString = "-";
            var split = cellRangeInfoString.Split('-').Select(a => a.Trim()).ToList();
            if (2 < split.Count)
                throw new Exception($@"使用できないセル指定書式です。 {cellRangeInfoString}");
            var cellRangeInfo = new CellRangeInfo();
            foreach (var (i, cellInfoString) in Library.Standard.Enumerate(split))
            {
                switch (i)
                {
                    case 0:
                        // An empty left side means row 0 and column 0; when there is no right
                        // side, To copies From, so "B3" alone is a one-cell range.
                        cellRangeInfo.From = string.IsNullOrWhiteSpace(cellInfoString) ? new CellInfo(0, 0) : new CellInfo(cellInfoString);
                        cellRangeInfo.To = new CellInfo(cellRangeInfo.From);
                        break;
                    case 1:
                        // An empty right side leaves both axes open to the end.
                        cellRangeInfo.To = string.IsNullOrWhiteSpace(cellInfoString) ? new CellInfo(int.MaxValue, int.MaxValue) : new CellInfo(cellInfoString);
                        break;
                }
            }
            // The swaps write into a copy while reading from the original, so each pair is
            // exchanged instead of one value overwriting the other. For example "C3-A1" becomes
            // From (0,0), To (2,2).
            var _cellRangeInfo = new CellRangeInfo(cellRangeInfo);
            if (cellRangeInfo.To.RowIndex < cellRangeInfo.From.RowIndex)
            {
                _cellRangeInfo.From.RowIndex = cellRangeInfo.To.RowIndex;
                _cellRangeInfo.To.RowIndex = cellRangeInfo.From.RowIndex;
            }
            if (cellRangeInfo.To.ColumnIndex < cellRangeInfo.From.ColumnIndex)
            {
                _cellRangeInfo.From.ColumnIndex = cellRangeInfo.To.ColumnIndex;
                _cellRangeInfo.To.ColumnIndex = cellRangeInfo.From.ColumnIndex;
            }
            // An open start that remains after swapping is pulled back to 0, so "B" alone, whose
            // row is open, covers rows 0 to int.MaxValue in column 1.
            if (_cellRangeInfo.From.RowIndex == int.MaxValue) _cellRangeInfo.From.RowIndex = 0;
            if (_cellRangeInfo.From.ColumnIndex == int.MaxValue) _cellRangeInfo.From.ColumnIndex = 0;
            From.RowIndex = _cellRangeInfo.From.RowIndex;
            From.ColumnIndex = _cellRangeInfo.From.ColumnIndex;
            To.RowIndex = _cellRangeInfo.To.RowIndex;
            To.ColumnIndex = _cellRangeInfo.To.ColumnIndex;
        }
        public CellRangeInfo(CellRangeInfo cellRangeInfo)
        {
            From.RowIndex = cellRangeInfo.From.RowIndex;
            From.ColumnIndex = cellRangeInfo.From.ColumnIndex;
            To.RowIndex = cellRangeInfo.To.RowIndex;
            To.ColumnIndex = cellRangeInfo.To.ColumnIndex;
        }
        /// <summary>
        /// True only for the exact bounds that "[all]" or "-" produce.
        /// </summary>
        public bool IsAll => 0 == From.RowIndex && 0 == From.ColumnIndex && int.MaxValue == To.RowIndex && int.MaxValue == To.ColumnIndex;
        /// <summary>
        /// The count is inclusive, so rows 2 to 4 give 3; a span from 0 to int.MaxValue stays
        /// int.MaxValue instead of overflowing on the increment.
        /// </summary>
        public int RowCount
        {
            get
            {
                var c = To.RowIndex - From.RowIndex;
                if (c < int.MaxValue) c++;
                return c;
            }
        }
        public int ColumnCount
        {
            get
            {
                var c = To.ColumnIndex - From.ColumnIndex;
                if (c < int.MaxValue) c++;
                return c;
            }
        }
        /// <summary>
        /// An inclusive test on both axes; an int.MaxValue upper bound admits every index from From
        /// upward.
        /// </summary>
        public bool IsMatch(int rowIndex, int columnIndex)
        {
            var r = false;
            var c = false;
            if (From.RowIndex <= rowIndex && rowIndex <= To.RowIndex) r = true;
            if (From.ColumnIndex <= columnIndex && columnIndex <= To.ColumnIndex) c = true;
            return r && c;
        }
    }
    /// <summary>
    /// Ranges laid out side by side: each expanded row joins the columns of every range in list
    /// order. In text form the ranges are separated by '&amp;'.
    /// </summary>
    internal class CellRangeColumnDirectionInfoList : IEnumerable<CellRangeInfo>
    {
        private List<CellRangeInfo> mCellRangeInfos = new List<CellRangeInfo>();

        public CellRangeColumnDirectionInfoList() { }
        public CellRangeColumnDirectionInfoList(string cellRangeInfoString)
        {
            if (cellRangeInfoString.ToLower() == @"[all]") cellRangeInfoString = "-";
            var cellRangeInfos = cellRangeInfoString.Split('&').Select(a => a.Trim());
            foreach (var item in cellRangeInfos)
            {
                mCellRangeInfos.Add(new CellRangeInfo(item));
            }
        }
        /// <summary>
        /// True when any range contains the position.
        /// </summary>
        public bool IsMatch(int rowIndex, int columnIndex)
        {
            foreach (var item in this)
            {
                if (item.IsMatch(rowIndex, columnIndex)) return true;
            }
            return false;
        }
        public void Add(CellRangeInfo cellRangeInfo)
        {
            mCellRangeInfos.Add(cellRangeInfo);
        }
        public void AddRange(IEnumerable<CellRangeInfo> cellRangeInfos)
        {
            mCellRangeInfos.AddRange(cellRangeInfos);
        }
        public bool Remove(CellRangeInfo cellRangeInfo)
        {
            return mCellRangeInfos.Remove(cellRangeInfo);
        }
        public void RemoveAt(int index)
        {
            mCellRangeInfos.RemoveAt(index);
        }
        public void Clear()
        {
            mCellRangeInfos.Clear();
        }
        public IEnumerator<CellRangeInfo> GetEnumerator()
        {
            foreach (var i in Library.Standard.Range(mCellRangeInfos.Count))
            {
                yield return this[i];
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public CellRangeInfo this[int index]
        {
            get
            {
                return mCellRangeInfos[index];
            }
            set
            {
                mCellRangeInfos[index] = value;
            }
        }
        /// <summary>
        /// Expands the ranges against the sheet's actual content. Open row ends become the sheet's
        /// last row, and open column ends become the widest row inside the range. Each range is
        /// then cut down to its lowest row that holds a cell in its columns, and ranges with no
        /// cells are dropped. The kept ranges are padded to the tallest one and walked in step,
        /// giving one output row per row offset.
        /// </summary>
        public IEnumerable<IEnumerable<CellInfo>> ActualCellInfos(NPOI.SS.UserModel.ISheet sheet)
        {
            var rangeToList = new List<CellRangeInfo>();
            var rowIndices = new List<int>();

            // LastRowNum is zero-based, like RowIndex.
            var lastRowIndex = sheet.LastRowNum;
            // Caches each row's LastCellNum across ranges so a row is fetched only once; rows that
            // do not exist are not cached.
            var lastColumnIndices = new Dictionary<int, int>();
            foreach (var item in mCellRangeInfos)
            {
                // Works on a copy, so the stored ranges keep their open ends for later calls.
                var info = new CellRangeInfo(item);
                if (info.To.RowIndex == int.MaxValue)
                {
                    info.To.RowIndex = lastRowIndex;
                }
                if (info.To.ColumnIndex == int.MaxValue)
                {
                    var lastColumnIndex = 0;
                    for (var i = info.From.RowIndex; i <= info.To.RowIndex; i++)
                    {
                        if (!lastColumnIndices.ContainsKey(i))
                        {
                            var row = sheet.GetRow(i);
                            if (row == null) continue;
                            // NPOI's LastCellNum is one past the last cell index in the row.
                            lastColumnIndices[i] = row.LastCellNum;
                        }
                        if (lastColumnIndex < lastColumnIndices[i]) lastColumnIndex = lastColumnIndices[i];
                    }
                    // Subtracting 1 turns the widest LastCellNum into an index. With no existing
                    // rows this gives -1, so no column is scanned below.
                    info.To.ColumnIndex = lastColumnIndex - 1;
                }
                // For each column, scans upward from To to the first existing cell and keeps the
                // largest such row index over all columns; both branches stop the scan at that
                // first cell.
                var lastRow = -1;
                for (var c = info.From.ColumnIndex; c <= info.To.ColumnIndex; c++)
                {
                    for (var r = info.To.RowIndex; info.From.RowIndex <= r; r--)
                    {
                        var cellObj = sheet.GetRow(r)?.GetCell(c);
                        if (cellObj != null)
                        {
                            if (lastRow < r)
                            {
                                lastRow = r;
                                break;
                            }
                            break;
                        }
                    }
                }
                // This only ever shrinks the range. If no cell was found, lastRow stays -1 and the
                // next check drops the range.
                if (lastRow < info.To.RowIndex)
                    info.To.RowIndex = lastRow;
                if (0 <= info.To.RowIndex)
                {
                    rangeToList.Add(info);
                    // Each kept range gets its own row cursor, starting at its first row.
                    rowIndices.Add(info.From.RowIndex);
                }
            }

            // Pads shorter ranges downward to the row count of the tallest. For example, ranges of
            // 5 and 2 rows both end up with 5, so every range adds columns to each output row.
            var maxRowCount = 0;
            var rowCounts = new List<int>();
            foreach (var item in rangeToList)
            {
                var rowCount = item.To.RowIndex - item.From.RowIndex + 1;
                rowCounts.Add(rowCount);
                if (maxRowCount < rowCount) maxRowCount = rowCount;
            }
            foreach (var (index, info) in Library.Standard.Enumerate(rangeToList))
            {
                var rowCount = rowCounts[index];
                if (rowCount < maxRowCount)
                {
                    info.To.RowIndex += maxRowCount - rowCount;
                }
            }

            var cellInfoRows = new List<List<CellInfo>>();
            // Each pass builds one output row from every range whose cursor has not passed its
            // end, then moves all cursors on together. It ends when no range adds anything, which
            // also yields an empty result when no range was kept.
            while (true)
            {
                var cellInfos = new List<CellInfo>();
                foreach (var (rangeIndex, info) in Library.Standard.Enumerate(rangeToList))
                {
                    var rowIndex = rowIndices[rangeIndex];
                    if (info.To.RowIndex >= rowIndex)
                    {
                        for (var c = info.From.ColumnIndex; c <= info.To.ColumnIndex; c++)
                        {
                            cellInfos.Add(new CellInfo() { RowIndex = rowIndex, ColumnIndex = c });
                        }
                    }
                }
                if (cellInfos.Count == 0) break;
                cellInfoRows.Add(cellInfos);
                foreach (var i in Library.Standard.Range(rowIndices.Count))
                {
                    rowIndices[i]++;
                }
            }
            return cellInfoRows;
        }
        /// <summary>
        /// Maps rows of values to positions: value row i goes to row From.RowIndex + i of each
        /// range, and that range's columns are filled left to right until the row holds as many
        /// entries as there are values. A range already past its end adds null placeholders
        /// instead, which keeps later ranges' columns aligned.
        /// </summary>
        public IEnumerable<IEnumerable<CellInfo>> ActualCellInfos(IEnumerable<IEnumerable<string>> cellValues)
        {
            var cellInfoRows = new List<List<CellInfo>>();
            foreach (var (i, values) in Library.Standard.Enumerate(cellValues))
            {
                var maxCount = values.Count();
                if (maxCount == 0)
                {
                    // An empty value row still takes its row position while any range has rows left.
                    if (!mCellRangeInfos.Any(r => r.From.RowIndex + i <= r.To.RowIndex)) break;
                    cellInfoRows.Add(new List<CellInfo>());
                    continue;
                }
                var cellInfos = new List<CellInfo>();
                int outCount = 0;
                foreach (var range in mCellRangeInfos)
                {
                    var rowIndex = range.From.RowIndex + i;
                    if (range.To.RowIndex < rowIndex)
                    {
                        // A range with an open column end would pad without limit, so padding
                        // stops here and later ranges add nothing to this row.
                        if (range.To.ColumnIndex == int.MaxValue) break;
                        for (var c = range.From.ColumnIndex; c <= range.To.ColumnIndex && cellInfos.Count < maxCount; c++)
                        {
                            cellInfos.Add(null);
                            outCount++;
                        }
                    }
                    else
                    {
                        // An open column end is limited only by the value count, so such a range
                        // takes every value left in the row.
                        for (var c = range.From.ColumnIndex; c <= range.To.ColumnIndex && cellInfos.Count < maxCount; c++)
                        {
                            cellInfos.Add(new CellInfo() { RowIndex = rowIndex, ColumnIndex = c });
                        }
                    }
                }
                // Stops at the first row that yields nothing or only placeholders. Example: ranges
                // A1-B2 and D1-D3 with three values per row give null, null and (2,3) at offset 2,
                // and only placeholders at offset 3, which ends the walk.
                if (cellInfos.Count == 0) break;
                if (cellInfos.Count == outCount) break;
                cellInfoRows.Add(cellInfos);
            }
            return cellInfoRows;
        }
        /// <summary>
        /// Expands the ranges without a sheet or values. The summed ColumnCount of all ranges
        /// limits each row's width, and the summed RowCount is the most rows tried. The per-row
        /// steps match the value-driven overload, so the walk stops early at the first row that is
        /// empty or holds only placeholders.
        /// </summary>
        public IEnumerable<IEnumerable<CellInfo>> ActualCellInfos()
        {
            var rowCounts = new List<int>();

            foreach (var info in mCellRangeInfos)
            {
                foreach (var _ in Library.Standard.Range(info.RowCount))
                {
                    rowCounts.Add(0);
                }
            }
            for (var r = 0; r < rowCounts.Count; r++)
            {
                foreach (var info in mCellRangeInfos)
                {
                    rowCounts[r] += info.ColumnCount;
                }
            }
            var cellInfoRows = new List<List<CellInfo>>();
            foreach (var (rowIndex, rowCount) in Library.Standard.Enumerate(rowCounts))
            {
                var cellInfos = new List<CellInfo>();
                int outCount = 0;
                foreach (var range in mCellRangeInfos)
                {
                    var _rowIndex = range.From.RowIndex + rowIndex;
                    if (range.To.RowIndex < _rowIndex)
                    {
                        if (range.To.ColumnIndex == int.MaxValue) break;
                        for (var c = range.From.ColumnIndex; c <= range.To.ColumnIndex && cellInfos.Count < rowCount; c++)
                        {
                            cellInfos.Add(null);
                            outCount++;
                        }
                    }
                    else
                    {
                        for (var c = range.From.ColumnIndex; c <= range.To.ColumnIndex && cellInfos.Count < rowCount; c++)
                        {
                            cellInfos.Add(new CellInfo() { RowIndex = _rowIndex, ColumnIndex = c });
                        }
                    }
                }
                if (cellInfos.Count == 0) break;
                if (cellInfos.Count == outCount) break;
                cellInfoRows.Add(cellInfos);
            }
            return cellInfoRows;
        }
    }
    /// <summary>
    /// Groups of side-by-side ranges stacked one after another. In text form the groups are
    /// separated by '|', and each group's expanded rows follow those of the group before it.
    /// </summary>
    internal class CellRangeRowDirectionInfoList : IEnumerable<CellRangeColumnDirectionInfoList>
    {
        private List<CellRangeColumnDirectionInfoList> mCellRangeInfos = new List<CellRangeColumnDirectionInfoList>();
        public CellRangeRowDirectionInfoList() { }
        public CellRangeRowDirectionInfoList(string cellRangeInfoString)
        {
            if (cellRangeInfoString.ToLower() == @"[all]") cellRangeInfoString = "-";
            var cellRangeInfos = cellRangeInfoString.Split('|').Select(a => a.Trim());
            foreach (var item in cellRangeInfos)
            {
                mCellRangeInfos.Add(new CellRangeColumnDirectionInfoList(item));
            }
        }
        public bool IsMatch(int rowIndex, int columnIndex)
        {
            foreach (var item in this)
            {
                if (item.IsMatch(rowIndex, columnIndex)) return true;
            }
            return false;
        }
        public void Add(CellRangeColumnDirectionInfoList cellRangeInfo)
        {
            mCellRangeInfos.Add(cellRangeInfo);
        }
        public void AddRange(IEnumerable<CellRangeColumnDirectionInfoList> cellRangeInfos)
        {
            mCellRangeInfos.AddRange(cellRangeInfos);
        }
        public bool Remove(CellRangeColumnDirectionInfoList cellRangeInfo)
        {
            return mCellRangeInfos.Remove(cellRangeInfo);
        }
        public void RemoveAt(int index)
        {
            mCellRangeInfos.RemoveAt(index);
        }
        public void Clear()
        {
            mCellRangeInfos.Clear();
        }
        public IEnumerator<CellRangeColumnDirectionInfoList> GetEnumerator()
        {
            foreach (var i in Library.Standard.Range(mCellRangeInfos.Count))
            {
                yield return this[i];
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public CellRangeColumnDirectionInfoList this[int index]
        {
            get
            {
                return mCellRangeInfos[index];
            }
            set
            {
                mCellRangeInfos[index] = value;
            }
        }
        /// <summary>
        /// Feeds the value rows to each group in turn. A group uses up as many value rows as it
        /// produced output rows, and the next group starts at the first unused row, with its own
        /// row offsets counting from 0.
        /// </summary>
        public IEnumerable<IEnumerable<CellInfo>> ActualCellInfos(IEnumerable<IEnumerable<string>> cellValues)
        {
            // The values are copied into lists so that used rows can be removed between groups.
            var values = new List<List<string>>();
            foreach (var items in cellValues)
            {
                values.Add(items.ToList());
            }
            var returnInfos = new List<List<CellInfo>>();
            foreach (var items in mCellRangeInfos)
            {
                var offsetIndex = 0;
                foreach (var item in items.ActualCellInfos(values))
                {
                    returnInfos.Add(item.ToList());
                    offsetIndex++;
                }
                // Later groups are skipped once no value rows remain; otherwise the rows just used
                // are dropped.
                if (values.Count <= offsetIndex) break;
                values.RemoveRange(0, offsetIndex);
            }
            return returnInfos;
        }
        /// <summary>
        /// Joins the value-free expansion of every group, in order.
        /// </summary>
        public IEnumerable<IEnumerable<CellInfo>> ActualCellInfos()
        {
            var returnInfos = new List<List<CellInfo>>();
            foreach (var items in mCellRangeInfos)
            {
                var offsetIndex = 0;
                foreach (var item in items.ActualCellInfos())
                {
                    returnInfos.Add(item.ToList());
                    offsetIndex++;
                }
            }
            return returnInfos;
        }
    }

}
