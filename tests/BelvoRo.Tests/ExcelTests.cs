/*
 * Drives the Excel client against its module program. Every call answers with a DataClass whose
 * resultCode is "0" on success; Ok asserts that and passes the serialized answer as the failure
 * message. Json serializes an answer, or one named entry of it, to a single line, so whole answers
 * are compared as strings. Grid builds the row tree that the grid-taking calls expect, and Send
 * reaches the client's private send method by reflection for commands with no public wrapper. Each
 * test gets its own folder and client, and Dispose closes the client before it removes the folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using BelvoRo.Data;
using Xunit;

namespace BelvoRo.Tests
{
    /// <summary>
    /// The Excel client with the real module program (copied to BelvoRo.Excel/ beside the tests).
    /// </summary>
    public class ExcelTests : IDisposable
    {
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "excel-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Excel.Object mExcel = new Excel.Object();
        /// <summary>
        /// Each test creates this book in "Create" mode under its own folder.
        /// </summary>
        private string Book => Path.Combine(mDir, "book.xlsx");

        public ExcelTests() => Directory.CreateDirectory(mDir);

        public void Dispose()
        {
            mExcel.Dispose();
            Directory.Delete(mDir, true);
        }

        private static DataClass Grid(params string[][] rows)
        {
            var grid = new DataClass();
            foreach (var row in rows)
            {
                // An empty name is numbered by position from 1, which gives the "1", "2" row and
                // column keys in the expected JSON.
                var thread = grid.CreateThread("");
                foreach (var value in row) thread.AddData(value, "");
            }
            return grid;
        }

        /// <summary>
        /// With an empty name the whole DataClass is serialized; otherwise only the entry of that
        /// name is.
        /// </summary>
        private static string Json(DataClass data, string name = "") => new DataSaveLoadClass().GetSaveString(data, name);

        private static DataClass Ok(DataClass result)
        {
            // The assertion message carries the whole answer, so a failing call shows the module's
            // message.
            Assert.True(result.DataValue("resultCode") == "0", Json(result));
            return result;
        }

        /// <summary>Sends a request the client has no method for, through its own channel.</summary>
        private DataClass Send(params string[] valueNamePairs)
        {
            var request = new DataClass();
            // The arguments come in value-then-name pairs, matching AddData(value, name); e.g.
            // Send("Foo", "command") adds the value Foo under the name command.
            for (int i = 0; i < valueNamePairs.Length; i += 2) request.AddData(valueNamePairs[i], valueNamePairs[i + 1]);
            // If the private method is renamed, GetMethod returns null and the Invoke call below
            // throws NullReferenceException.
            var send = typeof(Excel.Object).GetMethod("SendCommandToExcelModuleAndReceiveResult", BindingFlags.NonPublic | BindingFlags.Instance);
            return (DataClass)send.Invoke(mExcel, new object[] { request });
        }

        [Fact]
        public void DataSaveLoadRoundTripsOneLine()
        {
            var data = new DataClass();
            // A quote, a tab, CRLF pairs and a non-ASCII name test that escaping holds up.
            data.AddData("a\"b\tc\r\n\r\nd", "値");
            data.CreateThread("子").CreateThread("").AddData("深い", "");
            data.AddData(null, "null");
            data.AddData("x", "command");
            // Moves "command" to position 1, and the loaded copy's Key must keep that order.
            data.MoveData("command", 1);
            var text = Json(data);
            // Line breaks inside values are escaped, so the text has none.
            Assert.DoesNotContain("\n", text);
            var back = new DataClass();
            new DataSaveLoadClass().LoadString(back, text);
            Assert.Equal(new[] { "command", "値", "子" }, back.Key);
            Assert.Equal("a\"b\tc\r\n\r\nd", back.DataValue("値"));
            Assert.Equal("深い", back.Thread("子").Thread("1").DataValue("1"));
            // A null value comes back as the NOTHING type.
            Assert.Equal(DataClass.eDataType.NOTHING, back.DataType("null"));
            // Serializing the loaded copy must give back exactly the same text.
            Assert.Equal(text, Json(back));
        }

        [Fact]
        public void ValuesOnTwoSheetsSurviveCloseAndReopen()
        {
            // "b" is the key that later calls use to name this open book.
            Ok(mExcel.Open("b", Book, "Create"));
            Ok(mExcel.SetCellValues("b", "Sheet1", "A1", Grid(new[] { "a", "1" })));
            // The second sheet does not exist yet; after the book is reopened it is listed as
            // sheet 2.
            Ok(mExcel.SetCellValue("b", "二枚目", "A1", "x"));
            // GetBookInfos maps each open key to its book path.
            Assert.Equal("{\"b\":\"" + Book + "\"}", Json(Ok(mExcel.GetBookInfos()), "bookInfos"));
            Ok(mExcel.Close("b"));
            Ok(mExcel.Open("b", Book, "Open"));
            Assert.Equal("{\"1\":\"Sheet1\",\"2\":\"二枚目\"}", Json(Ok(mExcel.GetSheetNames("b")), "sheetNames"));
            // sheets chosen in another order keep their own labels
            Assert.Equal("{\"二枚目\":{\"1\":{\"1\":\"x\",\"2\":\"\"}},\"Sheet1\":{\"1\":{\"1\":\"a\",\"2\":\"1\"}}}",
                Json(Ok(mExcel.GetCellValues("b", "[SheetNo(2/1)]", "A1-B1")), "cellValues"));
            Assert.Equal("二枚目", Ok(mExcel.SetActiveSheet("b", "二枚目")).DataValue("activeSheet"));
            // a new .xlsm is an Open XML book too
            Ok(mExcel.Open("m", Path.Combine(mDir, "book.xlsm"), "Create"));
            Ok(mExcel.SetCellValue("m", "Sheet1", "A1", "x"));
            Ok(mExcel.CloseAll());
        }

        [Fact]
        public void AnEmptyValueRowKeepsItsPlace()
        {
            Ok(mExcel.Open("b", Book, "Create"));
            // The empty middle row still takes row 2 and reads back as "", so "c" stays in row 3.
            Ok(mExcel.SetCellValues("b", "Sheet1", "A1", Grid(new[] { "a" }, new string[0], new[] { "c" })));
            Assert.Equal("{\"1\":{\"1\":\"a\"},\"2\":{\"1\":\"\"},\"3\":{\"1\":\"c\"}}", Json(Ok(mExcel.GetCellValues("b", "Sheet1", "A1-A3")), "cellValues"));
        }

        [Fact]
        public void FormatsAlignmentsAndFormulasReadBack()
        {
            Ok(mExcel.Open("b", Book, "Create"));
            Ok(mExcel.SetCellValues("b", "Sheet1", "A1", Grid(new[] { "1234", "5", "6" })));
            // Formats are set one cell at a time and as a grid. The named format "文字列" reads back
            // as "@", and cells with no format read back as "General".
            Ok(mExcel.SetCellFormat("b", "Sheet1", "A1", "[DBNum1]0"));
            Ok(mExcel.SetCellFormats("b", "Sheet1", "C1", Grid(new[] { "0.00" })));
            Ok(mExcel.SetCellFormatName("b", "Sheet1", "F1", "文字列"));
            Ok(mExcel.SetCellAlignment("b", "Sheet1", "A1", "水平方向(右) 垂直方向(上)"));
            Ok(mExcel.SetCellAlignments("b", "Sheet1", "B1", Grid(new[] { "水平方向(中央)" })));
            Ok(mExcel.SetCellFormula("b", "Sheet1", "D1", "=A1+B1"));
            Ok(mExcel.SetCellFormulas("b", "Sheet1", "E1", Grid(new[] { "=SUM(A1:B1)" })));
            Assert.Equal("{\"1\":\"[DBNum1]0\",\"2\":\"General\",\"3\":\"0.00\",\"4\":\"General\",\"5\":\"General\",\"6\":\"@\"}",
                Json(Ok(mExcel.GetCellFormats("b", "Sheet1", "A1-F1")), "cellData"));
            // Values read back as displayed text: [DBNum1]0 turns 1234 into kanji numerals, and
            // 0.00 turns 6 into 6.00.
            Assert.Equal("{\"1\":{\"1\":\"千二百三十四\",\"2\":\"5\",\"3\":\"6.00\"}}", Json(Ok(mExcel.GetCellValues("b", "Sheet1", "A1-C1")), "cellValues"));
            // numeric cells of the general format keep their own alignment
            Assert.Equal("{\"1\":{\"1\":\"垂直方向(上) 水平方向(右)\",\"2\":\"垂直方向(下) 水平方向(中央)\"}}",
                Json(Ok(mExcel.GetCellAlignments("b", "Sheet1", "A1-B1")), "cellAlignments"));
            // Formulas read back without their leading "=".
            Assert.Equal("{\"1\":{\"1\":\"A1+B1\",\"2\":\"SUM(A1:B1)\"}}", Json(Ok(mExcel.GetCellFormulas("b", "Sheet1", "D1-E1")), "cellFormulas"));
            // The three numbers are typed as numeric and the formula cell as a formula.
            Assert.Equal("{\"1\":\"数値\",\"2\":\"数値\",\"3\":\"数値\",\"4\":\"計算式\"}", Json(Ok(mExcel.GetCellTypes("b", "Sheet1", "A1-D1")), "cellData"));
            // the sheet GetCellTypes works on is no longer left in the book
            Assert.Equal("{\"1\":\"Sheet1\"}", Json(Ok(mExcel.GetSheetNames("b")), "sheetNames"));
        }

        [Fact]
        public void CsvWriteAndReadThroughTheClient()
        {
            var csv = Path.Combine(mDir, "out.csv");
            Ok(mExcel.Open("b", Book, "Create"));
            Ok(mExcel.SetCellValues("b", "Sheet1", "A1", Grid(new[] { "h1", "h2" }, new[] { "a,b", "テスト" })));
            // The book is closed before the CSV calls, which take its path rather than a key.
            Ok(mExcel.Close("b"));
            Ok(mExcel.WriteCsvFile(Book, "Sheet1", csv, null, null, "Overwrite", "UTF-8"));
            // Because "a,b" contains a comma, it is quoted in the UTF-8 output.
            Assert.Equal(new[] { "h1,h2", "\"a,b\",テスト" }, File.ReadAllLines(csv));
            // The CSV is read into the same sheet starting at C1. The answer checked below holds
            // only its second line, in row 1.
            Ok(mExcel.ReadCsvFile(Book, "Sheet1", csv, "C1", null, 2));
            Ok(mExcel.Open("b", Book, "Open"));
            Assert.Equal("{\"1\":{\"1\":\"a,b\",\"2\":\"テスト\"}}", Json(Ok(mExcel.GetCellValues("b", "Sheet1", "C1-D2")), "cellValues"));
            // A null book path makes the call fail with resultCode 1.
            Assert.Equal("1", mExcel.WriteCsvFile(null, "Sheet1", csv).DataValue("resultCode"));
        }

        [Fact]
        public void RowsAreInsertedDeletedAndTheFirstEmptyRowFound()
        {
            Ok(mExcel.Open("b", Book, "Create"));
            Ok(mExcel.SetCellValues("b", "Sheet1", "A1", Grid(new[] { "1" }, new[] { "2" }, new[] { "3" })));
            // Inserting 2 rows at row 2 gives 1, _, _, 2, 3. Deleting 1 row at row 1 then gives _,
            // _, 2, 3, which is the A1-A4 answer below.
            Ok(Send("InsertRows", "command", "b", "key", "Sheet1", "sheetName", "2", "insertionRowNo", "2", "insertionRowCount"));
            Ok(Send("DeleteRows", "command", "b", "key", "Sheet1", "sheetName", "1", "deletionRowNo", "1", "deletionRowCount"));
            // rows come in at the given row, as rows go out from it
            Assert.Equal("{\"1\":{\"1\":\"\"},\"2\":{\"1\":\"\"},\"3\":{\"1\":\"2\"},\"4\":{\"1\":\"3\"}}", Json(Ok(mExcel.GetCellValues("b", "Sheet1", "A1-A4")), "cellValues"));
            // From the top, A1 is already empty, so the answer is 1. Searching from row 4, which
            // holds "3", gives row 5.
            Assert.Equal("1", Ok(mExcel.FindFirstEmptyRow("b", "Sheet1", "A")).DataValue("emptyRowNo"));
            Assert.Equal("5", Ok(mExcel.FindFirstEmptyRow("b", "Sheet1", "A", 4)).DataValue("emptyRowNo"));
        }

        [Fact]
        public void ErrorAnswers()
        {
            // An unknown command is answered with the keys command, resultCode, message and ex, in
            // that order.
            var unknown = Send("Foo", "command");
            Assert.Equal(new[] { "command", "resultCode", "message", "ex" }, unknown.Key);
            Assert.Equal("-1", unknown.DataValue("resultCode"));
            // A request without a "command" entry fails with -1.
            Assert.Equal("-1", Send("x", "other").DataValue("resultCode"));
            // An unknown book key gives 2, and a null key gives 1.
            Assert.Equal("2", mExcel.GetSheetNames("nokey").DataValue("resultCode"));
            Assert.Equal("1", mExcel.GetSheetNames(null).DataValue("resultCode"));
        }

        [Fact]
        public async Task CancelStopsSetCellValuesAndProgressCrosses()
        {
            Ok(mExcel.Open("b", Book, "Create"));
            // 50,000 rows of 10 cells make 500,000 cells, so a progress count strictly between 0
            // and 500,000 shows the write stopped partway.
            var rows = new string[50000][];
            for (int i = 0; i < rows.Length; i++) rows[i] = new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
            var grid = Grid(rows);
            var task = Task.Run(() => mExcel.SetCellValues("b", "Sheet1", "A1", grid));
            // busy once the command has cleared the cancel flag; the module looks at it with its first progress (after 1 s)
            var busy = typeof(Excel.Object).GetField("mExcelModuleIsBusy", BindingFlags.NonPublic | BindingFlags.Instance);
            while (!(bool)busy.GetValue(mExcel)) await Task.Delay(10);
            mExcel.Cancel();
            // The cancelled call still returns an answer, which carries the cancel message.
            Assert.Equal("キャンセルされました。", (await task).DataValue("message"));
            int count = 0, max = 0;
            mExcel.GetProgress(ref count, ref max);
            Assert.True(0 < count && count < 500000, $"progress {count}");
        }
    }
}
