/*
 * Adds a Worksheet extension that returns its first SheetData child element, or null when there is
 * none.
 */
using DocumentFormat.OpenXml.Spreadsheet;

namespace BelvoRo.Excel.Module
{
    public static class Vessel
    {
        public static SheetData GetSheetData(this Worksheet worksheet)
        {
            return worksheet.GetFirstChild<SheetData>();
        }
    }
}
