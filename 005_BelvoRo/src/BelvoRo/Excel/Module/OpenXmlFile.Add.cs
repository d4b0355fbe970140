/*
 * Adds an empty worksheet to the open workbook. It creates and saves a new worksheet part, then
 * appends a Sheet entry that points to that part by relationship id and takes the next free sheet
 * id. It also sets both update flags, so Close later saves the first worksheet and the workbook.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Linq;

namespace BelvoRo.Excel.Module
{
    partial class OpenXmlFile
    {
        public Worksheet AddNewSheet(string newSheetName)
        {
            var wbp = mSpreadsheetDocument.WorkbookPart;
            var sheets = wbp.Workbook.Sheets;
            var wsp = wbp.AddNewPart<WorksheetPart>();
            wsp.Worksheet = new Worksheet(new SheetData());
            wsp.Worksheet.Save();
            if (UpdateWorksheet == false)
            {
                UpdateWorksheet = true;
            }
            uint sheetId = 1U;
            if (sheets.Elements<Sheet>().Any())
            {
                // The new id is one above the highest existing id, whatever the order; for
                // example, ids 1, 2 and 5 give 6. An empty workbook starts at 1.
                sheetId = sheets.Elements<Sheet>().Max((s) => (uint)s.SheetId) + 1;
            }
            var relationshipId = wbp.GetIdOfPart(wsp);
            var sheet = new Sheet()
            {
                Id = relationshipId,
                SheetId = sheetId,
                Name = newSheetName
            };
            sheets.Append(sheet);
            if (UpdateWorkbook == false)
            {
                UpdateWorkbook = true;
            }
            return wsp.Worksheet;
        }
    }
}
