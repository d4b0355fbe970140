/*
 * Declares the map from shared-string text to table position, filled at open and extended whenever
 * a new string is appended.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Collections.Generic;

namespace BelvoRo.Excel.Module
{
    internal partial class OpenXmlFile : BaseExcelModule
    {
        private readonly Dictionary<string, int> mSharedStringToIndex = new Dictionary<string, int>();
    }
}
