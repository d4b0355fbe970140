using DocumentFormat.OpenXml.Spreadsheet;

namespace BelvoRo.Excel.Module
{
    partial class OpenXmlFile
    {
        /// <summary>
        /// Returns a deep copy of cellFormat to be changed and registered through SetCellFormat,
        /// or, without one, a new format based on the default one (index 0).
        /// </summary>
        private CellFormat CloneOrCreateCellFormat(CellFormat cellFormat)
        {
            if (cellFormat != null)
            {
                return (CellFormat)cellFormat.CloneNode(true);
            }
            return new CellFormat() { NumberFormatId = 0U, FontId = 0U, FillId = 0U, BorderId = 0U, FormatId = 0U };
        }
    }
}
