/*
 * Runs the "excel" example command against a new workbook. The workbook opened as "book" has a
 * handle name that later calls use. Each step's result DataClass goes to Show, which prints it and
 * clears the ok flag when resultCode is not "0". The command writes values, a number format, an
 * alignment and formulas, reads them back and closes the book. It then exports Sheet1 to CSV,
 * imports that CSV into Sheet2 at A3 and reopens the book to check. The exit code is 1 if any step
 * reported a nonzero result, even though every step still runs.
 */
using System;
using BelvoRo.Data;

namespace BelvoRo.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// excel BOOK.xlsx OUT.csv: 新しいブックに 2 シートの値・書式・配置・式を設定して読み戻し、
        /// Sheet1 を CSV に書き出し、その CSV を Sheet2 に読み込み、開き直して値を確かめる。
        /// </summary>
        private static int Excel(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: BelvoRo.Example.exe excel BOOK.xlsx OUT.csv");
                return 2;
            }
            string book = args[0], csv = args[1];
            // Each thread becomes one row with two columns, so SetCellValues fills A1:B2 with the
            // names in A and the numbers in B.
            var values = new DataClass();
            var row1 = values.CreateThread("");
            row1.AddData("りんご", "");
            row1.AddData("1234.5", "");
            var row2 = values.CreateThread("");
            row2.AddData("みかん", "");
            row2.AddData("42", "");
            var ok = true;
            using (var excel = new BelvoRo.Excel.Object())
            {
                void Show(string what, DataClass result)
                {
                    // The &= keeps ok false once any result code differs from "0".
                    ok &= result.DataValue("resultCode") == "0";
                    Console.WriteLine($"{what}: {new DataSaveLoadClass().GetSaveString(result)}");
                }
                Show("Open", excel.Open("book", book, "Create"));
                Show("SetCellValues", excel.SetCellValues("book", "Sheet1", "A1", values));
                Show("SetCellValue", excel.SetCellValue("book", "Sheet2", "A1", "二枚目"));
                Show("SetCellFormat", excel.SetCellFormat("book", "Sheet1", "B1-B2", "#,##0.00"));
                Show("SetCellAlignment", excel.SetCellAlignment("book", "Sheet1", "A1-A2", "水平方向(右) 垂直方向(上)"));
                Show("SetCellFormula", excel.SetCellFormula("book", "Sheet1", "C1", "=B1*2"));
                Show("SetCellFormula", excel.SetCellFormula("book", "Sheet2", "B1", "=LEN(A1)"));
                Show("GetSheetNames", excel.GetSheetNames("book"));
                Show("GetCellValues", excel.GetCellValues("book", "[AllSheets]", "A1-C2"));
                Show("GetCellFormats", excel.GetCellFormats("book", "Sheet1", "A1-C1"));
                Show("GetCellAlignments", excel.GetCellAlignments("book", "Sheet1", "A1-B1"));
                Show("GetCellFormulas", excel.GetCellFormulas("book", "[AllSheets]", "A1-C1"));
                Show("GetCellTypes", excel.GetCellTypes("book", "Sheet1", "A1-C1"));
                Show("Close", excel.Close("book", true));
                // The CSV export and import take the workbook path rather than the "book" handle,
                // so they run after the book is closed.
                Show("WriteCsvFile", excel.WriteCsvFile(book, "Sheet1", csv, null, null, "Overwrite", "UTF-8"));
                // Starting at A3 leaves the A1 text and the B1 formula on Sheet2 in place.
                Show("ReadCsvFile", excel.ReadCsvFile(book, "Sheet2", csv, "A3"));
                Show("Open", excel.Open("book", book, "Open"));
                Show("FindFirstEmptyRow", excel.FindFirstEmptyRow("book", "Sheet2", "A"));
                // The range reaches row 4 so that the two imported CSV rows at A3 and A4 are
                // included.
                Show("GetCellValues", excel.GetCellValues("book", "[AllSheets]", "A1-C4"));
                Show("CloseAll", excel.CloseAll());
            }
            return ok ? 0 : 1;
        }
    }
}
