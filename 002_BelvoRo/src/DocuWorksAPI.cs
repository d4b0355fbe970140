/*
 * Declares the managed side of xdwapi.dll. The first part holds public limits and result codes,
 * then private '%'-prefixed attribute and property name strings, then private extern methods that
 * P/Invoke native functions for documents, pages, annotations, text search, OCR, protection,
 * signatures, creation from application files and binders. Many functions appear twice: a plain
 * entry point whose strings are converted to the system ANSI code page, and a W entry point whose
 * strings are marshaled as UTF-16. A few appear as overloads that bind one entry point to two
 * struct layouts. Handles are written into caller variables by ref (by the open, begin-creation,
 * find and add-annotation calls) and then passed by value to the calls that use, close, end or
 * cancel them. Every extern returns an int, and code inside DocuWorksAPI reads it either as a
 * result to compare with XDW_OK or as a count.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// Public path limit. None of the declarations below check a path against it, so code that
        /// wants to reject longer paths must test the length itself before calling.
        /// </summary>
        public const int XDW_MAXPATH = 255;
        /// <summary>
        /// API の正常終了 (0)
        /// </summary>
        public const int XDW_OK = 0;
        /// <summary>
        /// Each of these enums has a single member equal to zero, the same value as XDW_OK. An int
        /// result cast to either type matches SUCCEEDED or SUCCESS exactly when it equals XDW_OK.
        /// </summary>
        public enum XDWAPI_RESULT { SUCCEEDED = 0 }
        public enum XDW_ERROR_CODE { SUCCESS = 0 }
        /// <summary>
        /// Limit in bytes for user attribute names. Those names are passed below as ANSI strings,
        /// so the byte count after conversion is what counts. With a double-byte ANSI code page, a
        /// 128-character name made only of two-byte characters is 256 bytes, which is already over
        /// 255.
        /// </summary>
        public const int XDW_USER_ATTRIBUTE_KEY_MAX_BYTE_LENGTH = 255;
        /// <summary>
        /// Private fixed sizes. Unlike XDW_MAXPATH and the limit above, they are visible only
        /// inside DocuWorksAPI.
        /// </summary>
        private const int _XDW_SIZEOF_GUID = 36;
        private const int _XDW_SIZEOF_PSWD = 256;
        private const int _XDW_SIZEOF_IMAGE_PATH = 256;
        private const int _XDW_SIZEOF_ORGDATANAME = 256;
        private const int _XDW_SIZEOF_LINKROOTFOLDER = 256;
        private const int _XDW_SIZEOF_STAMPNAME = 256;
        private const int _XDW_SIZEOF_STAMPOWNERNAME = 64;
        private const int _XDW_SIZEOF_STAMPREMARKS = 1024;
        private const int _XDW_SIZEOF_PKIMODULENAME = 16;
        private const int _XDW_SIZEOF_PKISUBJECTDN = 512;
        private const int _XDW_SIZEOF_PKISUBJECT = 256;
        private const int _XDW_SIZEOF_PKIISSUERDN = 512;
        private const int _XDW_SIZEOF_PKIISSUER = 256;
        private const int _XDW_SIZEOF_PKINOTBEFORE = 32;
        private const int _XDW_SIZEOF_PKINOTAFTER = 32;
        private const int _XDW_SIZEOF_PKISERIAL = 64;
        private const int _XDW_SIZEOF_PKIREMARKS = 64;
        private const int _XDW_SIZEOF_PKISIGNEDTIME = 32;

        private const float THUMBNAIL_RESOLUTION = 12.5f;
        /// <summary>
        /// Attribute names are plain strings, each a '%' followed by a word. Whatever a caller
        /// passes as an attribute name reaches native code as this text, not as the C# constant
        /// name.
        /// </summary>
        private const string XDW_ATN_Text = "%Text";
        private const string XDW_ATN_FontName = "%FontName";
        private const string XDW_ATN_FontStyle = "%FontStyle";
        private const string XDW_ATN_FontSize = "%FontSize";
        private const string XDW_ATN_ForeColor = "%ForeColor";
        private const string XDW_ATN_FontPitchAndFamily = "%FontPitchAndFamily";
        private const string XDW_ATN_FontCharSet = "%FontCharSet";
        private const string XDW_ATN_BackColor = "%BackColor";
        private const string XDW_ATN_Caption = "%Caption";
        private const string XDW_ATN_Url = "%Url";
        private const string XDW_ATN_XdwPath = "%XdwPath";
        private const string XDW_ATN_ShowIcon = "%ShowIcon";
        private const string XDW_ATN_LinkType = "%LinkType";
        private const string XDW_ATN_XdwPage = "%XdwPage";
        private const string XDW_ATN_Tooltip = "%Tooltip";
        private const string XDW_ATN_Tooltip_String = "%TooltipString";
        private const string XDW_ATN_XdwPath_Relative = "%XdwPathRelative";
        private const string XDW_ATN_XdwLink = "%XdwLink";
        private const string XDW_ATN_LinkAtn_Title = "%LinkAtnTitle";
        private const string XDW_ATN_OtherFilePath = "%OtherFilePath";
        private const string XDW_ATN_OtherFilePath_Relative = "%OtherFilePathRelative";
        private const string XDW_ATN_MailAddress = "%MailAddress";
        private const string XDW_ATN_BorderStyle = "%BorderStyle";
        private const string XDW_ATN_BorderWidth = "%BorderWidth";
        private const string XDW_ATN_BorderColor = "%BorderColor";
        private const string XDW_ATN_BorderTransparent = "%BorderTransparent";
        private const string XDW_ATN_BorderType = "%BorderType";
        private const string XDW_ATN_FillStyle = "%FillStyle";
        private const string XDW_ATN_FillColor = "%FillColor";
        private const string XDW_ATN_FillTransparent = "%FillTransparent";
        private const string XDW_ATN_ArrowheadType = "%ArrowheadType";
        private const string XDW_ATN_ArrowheadStyle = "%ArrowheadStyle";
        private const string XDW_ATN_WordWrap = "%WordWrap";
        private const string XDW_ATN_TextDirection = "%TextDirection";
        private const string XDW_ATN_TextOrientation = "%TextOrientation";
        private const string XDW_ATN_LineSpace = "%LineSpace";
        private const string XDW_ATN_AutoResize = "%AutoResize";
        private const string XDW_ATN_Invisible = "%Invisible";
        private const string XDW_ATN_PageFrom = "%PageFrom";
        private const string XDW_ATN_XdwNameInXbd = "%XdwNameInXbd";
        private const string XDW_ATN_TopField = "%TopField";
        private const string XDW_ATN_BottomField = "%BottomField";
        private const string XDW_ATN_DateStyle = "%DateStyle";
        private const string XDW_ATN_YearField = "%YearField";
        private const string XDW_ATN_MonthField = "%MonthField";
        private const string XDW_ATN_DayField = "%DayField";
        private const string XDW_ATN_BasisYearStyle = "%BasisYearStyle";
        private const string XDW_ATN_BasisYear = "%BasisYear";
        private const string XDW_ATN_DateField_FirstChar = "%DateFieldFirstChar";
        private const string XDW_ATN_Alignment = "%Alignment";
        private const string XDW_ATN_LeftRightMargin = "%LeftRightMargin";
        private const string XDW_ATN_TopBottomMargin = "%TopBottomMargin";
        private const string XDW_ATN_VerPosition = "%VerPosition";
        private const string XDW_ATN_StartingNumber = "%StartingNumber";
        private const string XDW_ATN_Digit = "%Digit";
        private const string XDW_ATN_PageRange = "%PageRange";
        private const string XDW_ATN_BeginningPage = "%BeginningPage";
        private const string XDW_ATN_EndingPage = "%EndingPage";
        private const string XDW_ATN_Zoom = "%Zoom";
        private const string XDW_ATN_ImageFile = "%ImageFile";
        private const string XDW_ATN_Points = "%Points";
        private const string XDW_ATN_DateFormat = "%DateFormat";
        private const string XDW_ATN_DateOrder = "%DateOrder";
        /// <summary>
        /// These constant names do not match their strings: XDW_ATN_TextSpacing sends "%Spacing"
        /// and XDW_ATN_TextTopMargin sends "%TopMargin". Go by the string value when matching
        /// attributes read back from a document.
        /// </summary>
        private const string XDW_ATN_TextSpacing = "%Spacing";
        private const string XDW_ATN_TextTopMargin = "%TopMargin";
        private const string XDW_ATN_TextLeftMargin = "%LeftMargin";
        private const string XDW_ATN_TextBottomMargin = "%BottomMargin";
        private const string XDW_ATN_TextRightMargin = "%RightMargin";
        private const string XDW_ATN_TextAutoResizeHeight = "%AutoResizeHeight";
        private const string XDW_ATN_GUID = "%CustomAnnGuid";
        private const string XDW_ATN_CustomData = "%CustomAnnCustomData";
        private const string XDW_ATN_Close = "%Close";
        private const string XDW_ATN_FontStyleItalic = "%FontStyleItalic";
        private const string XDW_ATN_FontStyleBold = "%FontStyleBold";
        private const string XDW_ATN_FontStyleUnderline = "%FontStyleUnderline";
        private const string XDW_ATN_FontStyleStrikeOut = "%FontStyleStrikeOut";
        private const string XDW_ATN_FontPitch = "%FontPitch";
        private const string XDW_ATN_FontFamily = "%FontFamily";
        /// <summary>
        /// Holds the same text as XDW_ATN_FillColor, so passing either constant sends an identical
        /// "%FillColor" name.
        /// </summary>
        private const string XDW_ATN_FillColorFusen = "%FillColor";
        private const string XDW_ATN_HorPos = "%HorPos";
        private const string XDW_ATN_VerPos = "%VerPos";
        private const string XDW_ATN_Width = "%Width";
        private const string XDW_ATN_Height = "%Height";
        private const string XDW_ATN_HorPosRight = "%HorPosRight";
        private const string XDW_ATN_VerPosBottom = "%VerPosBottom";
        private const string XDW_ATN_HorPosOrigin = "%HorPosOrigin";
        private const string XDW_ATN_VerPosOrigin = "%VerPosOrigin";
        private const string XDW_ATN_Left = "%Left";
        private const string XDW_ATN_Top = "%Top";
        private const string XDW_ATN_Right = "%Right";
        private const string XDW_ATN_Bottom = "%Bottom";
        private const string XDW_ATN_HorPosSpecified = "%HorPosSpecified";
        private const string XDW_ATN_VerPosSpecified = "%VerPosSpecified";
        private const string XDW_ATN_HorVec = "%HorVec";
        private const string XDW_ATN_VerVec = "%VerVec";
        private const string XDW_ATN_HorPosStart = "%HorPosStart";
        private const string XDW_ATN_VerPosStart = "%VerPosStart";
        private const string XDW_ATN_Key = "%Key";
        private const string XDW_ATN_TextOnFusen = "%TextOnFusen";
        private const string XDW_ATN_TextRecursiveOnFusen = "%TextRecursiveOnFusen";
        /// <summary>
        /// Property names use the same '%' form as the XDW_ATN names above but are grouped under
        /// the XDW_PROP prefix.
        /// </summary>
        private const string XDW_PROP_TITLE = "%Title";
        private const string XDW_PROP_SUBJECT = "%Subject";
        private const string XDW_PROP_AUTHOR = "%Author";
        private const string XDW_PROP_KEYWORDS = "%Keywords";
        private const string XDW_PROP_COMMENTS = "%Comments";

        public const double EXPONENT_LENGTH_MM = 2d;
        public const double EXPONENT_LINE_SPACE = 2d;
        public const double EXPONENT_TEXT_SPACING = 1d;
        public const double EXPONENT_FONT_SIZE = 1d;
        public const double EXPONENT_ZOOM_DETAIL = 3d;

        /// <summary>
        /// Writes text chosen by nIndex into lpszOutput. The marshaler builds the native buffer
        /// from the StringBuilder's capacity and copies back up to the first zero. Because nSize is
        /// passed independently, the capacity must be at least nSize, or native code may write
        /// beyond the buffer.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetInformation(int nIndex, StringBuilder lpszOutput, int nSize, IntPtr reserved);

        /// <summary>
        /// Same call with a UTF-16 output buffer. Each StringBuilder character becomes two native
        /// bytes, so a capacity of 256 occupies 512 bytes on the native side.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetInformationW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetInformationW(int nIndex, StringBuilder lpwszOutput, int nSize, IntPtr reserved);

        /// <summary>
        /// The input paths arrive as a raw IntPtr, so the marshaler converts nothing there. The
        /// caller must build an unmanaged array of nFiles pointers to ANSI strings, keep it valid
        /// for the duration of the call, and free it afterwards. Only the output path is converted
        /// automatically.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_MergeXdwFiles", CharSet = CharSet.Ansi)]
        private static extern int _XDW_MergeXdwFiles(IntPtr lpszInputPaths, int nFiles, string lpszOutputPath, IntPtr reserved);

        /// <summary>
        /// Same layout as the ANSI form, but the strings the array points to must already be
        /// UTF-16. CharSet.Unicode affects only lpwszOutputPath and has no effect on memory reached
        /// through the IntPtr.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_MergeXdwFilesW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_MergeXdwFilesW(IntPtr lpwszInputPaths, int nFiles, string lpwszOutputPath, IntPtr reserved);

        /// <summary>
        /// Works from an input path to an output path rather than from a handle, so no document
        /// needs to be open. The W form keeps characters that the ANSI code page cannot represent,
        /// which the ANSI conversion would otherwise replace.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_OptimizeDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_OptimizeDocument(string lpszInputPath, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_OptimizeDocumentW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_OptimizeDocumentW(string lpwszInputPath, string lpwszOutputPath, IntPtr reserved);

        /// <summary>
        /// Native code fills the caller's struct in place through ref. The ANSI and W forms take
        /// different struct types, so the variable passed must be of the type declared for the
        /// entry point being called.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetLinkRootFolderInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetLinkRootFolderInformation(int nOrder, ref _XDW_LINKROOTFOLDER_INFO pLinkRootFolderInfo, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetLinkRootFolderInformationW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetLinkRootFolderInformationW(int nOrder, ref _XDW_LINKROOTFOLDER_INFOW pLinkRootFolderInfo, IntPtr reserved);

        /// <summary>
        /// There is no output parameter, so the int return value carries the entire answer. That
        /// value bounds the nOrder values passed to the information calls above.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetLinkRootFolderNumber", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetLinkRootFolderNumber(IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetLinkRootFolderNumberW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetLinkRootFolderNumberW(IntPtr reserved);

        /// <summary>
        /// Takes only a reserved pointer and no document handle, so it cannot act on one particular
        /// document.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_Finalize", CharSet = CharSet.Ansi)]
        private static extern int _XDW_Finalize(IntPtr reserved);

        /// <summary>
        /// The ref parameter lets the native call write the new document handle into the caller's
        /// struct. pOpenMode is a raw pointer, so any option struct must first be copied to
        /// unmanaged memory by the caller.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_OpenDocumentHandle", CharSet = CharSet.Ansi)]
        private static extern int _XDW_OpenDocumentHandle(string lpszFilePath, ref _XDW_DOCUMENT_HANDLE phDocument, IntPtr pOpenMode);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_OpenDocumentHandleW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_OpenDocumentHandleW(string lpwszFilePath, ref _XDW_DOCUMENT_HANDLE phDocument, IntPtr pOpenMode);

        /// <summary>
        /// The Ex forms have exactly the same managed signature as the plain open calls. Which
        /// native entry point runs depends only on the method called, since the compiler cannot
        /// distinguish them by argument types.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_OpenDocumentHandleEx", CharSet = CharSet.Ansi)]
        private static extern int _XDW_OpenDocumentHandleEx(string lpszFilePath, ref _XDW_DOCUMENT_HANDLE phDocument, IntPtr pOpenMode);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_OpenDocumentHandleExW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_OpenDocumentHandleExW(string lpwszFilePath, ref _XDW_DOCUMENT_HANDLE phDocument, IntPtr pOpenMode);

        /// <summary>
        /// The handle is passed by value and copied in, so closing leaves the caller's variable
        /// unchanged. Nothing in that value shows afterwards that it was closed.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_CloseDocumentHandle", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CloseDocumentHandle(_XDW_DOCUMENT_HANDLE hDocument, IntPtr reserved);

        /// <summary>
        /// Receives only the handle and a reserved pointer. Which file is written is therefore
        /// fixed by the call that produced the handle.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SaveDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SaveDocument(_XDW_DOCUMENT_HANDLE hDocument, IntPtr reserved);

        /// <summary>
        /// These two overloads bind the same native XDW_GetDocumentInformation. C# selects one by
        /// the struct type of the ref argument, so declaring a _XDW_DOCUMENT_INFO_V10 variable
        /// chooses that layout.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentInformation(_XDW_DOCUMENT_HANDLE hDocument, ref _XDW_DOCUMENT_INFO pDocumentInfo);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentInformation(_XDW_DOCUMENT_HANDLE hDocument, ref _XDW_DOCUMENT_INFO_V10 pDocumentInfo);

        /// <summary>
        /// Sends the document's text to a file path rather than returning it; the W form accepts a
        /// UTF-16 output path.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetFullText", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetFullText(_XDW_DOCUMENT_HANDLE hDocument, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetFullTextW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetFullTextW(_XDW_DOCUMENT_HANDLE hDocument, string lpwszOutputPath, IntPtr reserved);

        /// <summary>
        /// nDocument and nSuccession are plain ints with no checking here. lpszFilePath is
        /// converted to ANSI, while the W form keeps it as UTF-16.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SucceedAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SucceedAttribute(_XDW_DOCUMENT_HANDLE hDocument, string lpszFilePath, int nDocument, int nSuccession, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_SucceedAttributeW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_SucceedAttributeW(_XDW_DOCUMENT_HANDLE hDocument, string lpwszFilePath, int nDocument, int nSuccession, IntPtr reserved);

        /// <summary>
        /// Has no buffer or out parameter, so the count comes back as the int result. It pairs with
        /// the ByOrder calls below to enumerate attributes.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeNumber", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentAttributeNumber(_XDW_DOCUMENT_HANDLE hDocument, IntPtr reserved);

        /// <summary>
        /// pnAttributeType is written back through ref. The value lands in unmanaged memory at
        /// pAttributeValue that the caller allocates with nDataSize bytes, reads with Marshal
        /// methods, and then frees. The marshaler neither allocates nor releases that block.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeByName", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentAttributeByName(
          _XDW_DOCUMENT_HANDLE hDocument,
          string lpszAttributeName,
          ref int pnAttributeType,
          IntPtr pAttributeValue,
          int nDataSize,
          IntPtr reserved);

        /// <summary>
        /// Extends the ANSI form with pnTextType, written back by ref, and an input codepage. The
        /// name is converted to UTF-16, but the value still travels through the raw IntPtr and is
        /// not converted.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeByNameW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetDocumentAttributeByNameW(
          _XDW_DOCUMENT_HANDLE hDocument,
          string lpwszAttributeName,
          ref int pnAttributeType,
          IntPtr pAttributeValue,
          int nDataSize,
          ref int pnTextType,
          uint codepage,
          IntPtr reserved);

        /// <summary>
        /// nOrder selects an attribute by position, and its name is written into the StringBuilder,
        /// whose capacity must cover the longest name. Together with the count from
        /// _XDW_GetDocumentAttributeNumber, this visits every attribute without knowing the names
        /// in advance.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeByOrder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentAttributeByOrder(
          _XDW_DOCUMENT_HANDLE hDocument,
          int nOrder,
          StringBuilder lpszAttributeName,
          ref int pnAttributeType,
          IntPtr pAttributeValue,
          int nDataSize,
          IntPtr reserved);

        /// <summary>
        /// W form of the by-order read. The name buffer is UTF-16, and pnTextType reports back on
        /// the value copied into pAttributeValue.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeByOrderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetDocumentAttributeByOrderW(
          _XDW_DOCUMENT_HANDLE hDocument,
          int nOrder,
          StringBuilder lpwszAttributeName,
          ref int pnAttributeType,
          IntPtr pAttributeValue,
          int nDataSize,
          ref int pnTextType,
          uint codepage,
          IntPtr reserved);

        /// <summary>
        /// nAttributeType is an input here, and the value is a raw pointer to caller-prepared
        /// unmanaged memory that must remain valid until the call returns.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetDocumentAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetDocumentAttribute(
          _XDW_DOCUMENT_HANDLE hDocument,
          string lpszAttributeName,
          int nAttributeType,
          IntPtr pAttributeValue,
          IntPtr reserved);

        /// <summary>
        /// Adds nTextType and codepage as inputs describing the value at pAttributeValue. Only the
        /// attribute name is converted to UTF-16 by the marshaler.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetDocumentAttributeW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_SetDocumentAttributeW(
          _XDW_DOCUMENT_HANDLE hDocument,
          string lpwszAttributeName,
          int nAttributeType,
          IntPtr pAttributeValue,
          int nTextType,
          uint codepage,
          IntPtr reserved);

        /// <summary>
        /// The value is read into a StringBuilder, so nDataSize must not exceed its capacity. The
        /// name is converted to ANSI, which is where XDW_USER_ATTRIBUTE_KEY_MAX_BYTE_LENGTH
        /// applies.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetUserAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetUserAttribute(
          _XDW_DOCUMENT_HANDLE hDocument,
          string lpszAttributeName,
          StringBuilder pAttributeValue,
          int nDataSize,
          IntPtr reserved);

        /// <summary>
        /// Here the value is a string that the marshaler converts to ANSI, yet nDataSize is a
        /// separate argument. It is not derived from the string, so the caller must compute it to
        /// match the converted text.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetUserAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetUserAttribute(_XDW_DOCUMENT_HANDLE hDocument, string lpszAttributeName, string pAttributeValue, int nDataSize, IntPtr reserved);

        /// <summary>
        /// Fills the caller's _XDW_PAGE_INFO_EX for page nPage. nPage is a plain int, and its range
        /// is not checked on the managed side.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetPageInformation(_XDW_DOCUMENT_HANDLE hDocument, int nPage, ref _XDW_PAGE_INFO_EX pPageInfo);

        /// <summary>
        /// Same pattern as the page information call, with a reserved pointer added and a color
        /// struct filled in place.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageColorInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetPageColorInformation(_XDW_DOCUMENT_HANDLE hDocument, int nPage, ref _XDW_PAGE_COLOR_INFO pColorInfo, IntPtr reserved);

        /// <summary>
        /// Deletes the page selected by nPage from the document the handle refers to. No managed
        /// check stands between a bad page number and the native call.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_DeletePage", CharSet = CharSet.Ansi)]
        private static extern int _XDW_DeletePage(_XDW_DOCUMENT_HANDLE hDocument, int nPage, IntPtr reserved);

        /// <summary>
        /// nLevel is passed through unchecked. Its permitted values are defined by the native
        /// library, not here.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_ReducePageNoise", CharSet = CharSet.Ansi)]
        private static extern int _XDW_ReducePageNoise(_XDW_DOCUMENT_HANDLE hDocument, int nPage, int nLevel, IntPtr reserved);

        /// <summary>
        /// nDegree is a plain int sent as given; _XDW_RotatePageAuto below takes no angle at all.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_RotatePage", CharSet = CharSet.Ansi)]
        private static extern int _XDW_RotatePage(_XDW_DOCUMENT_HANDLE hDocument, int nPage, int nDegree, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_RotatePageAuto", CharSet = CharSet.Ansi)]
        private static extern int _XDW_RotatePageAuto(_XDW_DOCUMENT_HANDLE hDocument, int nPage, IntPtr reserved);

        /// <summary>
        /// Inserts the document at lpszInputPath into the open document at page nPage. The W form
        /// keeps the input path in UTF-16.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_InsertDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_InsertDocument(
          _XDW_DOCUMENT_HANDLE hDocument,
          int nPage,
          string lpszInputPath,
          IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_InsertDocumentW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_InsertDocumentW(
          _XDW_DOCUMENT_HANDLE hDocument,
          int nPage,
          string lpwszInputPath,
          IntPtr reserved);

        /// <summary>
        /// Writes page text to a file instead of memory, unlike the ToMemory forms below.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageText", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetPageText(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszOutputPath, IntPtr reserved);

        /// <summary>
        /// Returns page text in a StringBuilder. nDataSize is passed independently of the
        /// StringBuilder, so its capacity must be at least that large.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageTextToMemory", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetPageTextToMemory(
          _XDW_DOCUMENT_HANDLE hDocument,
          int nPage,
          StringBuilder lpszValue,
          int nDataSize,
          IntPtr reserved);

        /// <summary>
        /// The size parameter here is named as a buffer length, and the StringBuilder marshals as
        /// UTF-16 at two bytes per character.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageTextToMemoryW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetPageTextToMemoryW(_XDW_DOCUMENT_HANDLE hDocument, int nPage, StringBuilder lpwszValue, int nBufferLength, IntPtr reserved);

        /// <summary>
        /// Page-level version of the user attribute pair. It adds nPage and otherwise follows the
        /// same rules for ANSI names and value sizes.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageUserAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetPageUserAttribute(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszAttributeName, StringBuilder pAttributeValue, int nDataSize, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetPageUserAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetPageUserAttribute(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszAttributeName, string pAttributeValue, int nDataSize, IntPtr reserved);

        /// <summary>
        /// Takes a page number, an annotation handle and an index together, and fills the caller's
        /// _XDW_ANNOTATION_INFO in place through ref.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetAnnotationInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetAnnotationInformation(_XDW_DOCUMENT_HANDLE hDocument, int nPage, _XDW_ANNOTATION_HANDLE hAnnotation, int nIndex, ref _XDW_ANNOTATION_INFO pAnnotationInfo, IntPtr reserved);

        /// <summary>
        /// Reads one annotation attribute into caller-owned unmanaged memory of nDataSize bytes.
        /// The name is taken from the XDW_ATN strings and converted to ANSI.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetAnnotationAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetAnnotationAttribute(_XDW_ANNOTATION_HANDLE hAnnotation, string lpszAttributeName, IntPtr pAttribute, int nDataSize, IntPtr reserved);

        /// <summary>
        /// Although the entry point is the W form, CharSet.Ansi means lpszAttributeName is
        /// converted to ANSI. Text type and codepage apply only to the raw value buffer, and
        /// pnTextType comes back through ref.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetAnnotationAttributeW", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetAnnotationAttributeW(_XDW_ANNOTATION_HANDLE hAnnotation, string lpszAttributeName, IntPtr pAttribute, int nDataSize, ref int pnTextType, uint codepage, IntPtr reserved);

        /// <summary>
        /// hAnnotationType is an int, not a handle. nHorPos and nVerPos place the annotation on
        /// page nPage, pInitialData is a raw pointer the caller prepares, and the new annotation's
        /// handle is written into phNewAnnotation.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_AddAnnotation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_AddAnnotation(_XDW_DOCUMENT_HANDLE hDocument, int hAnnotationType, int nPage, int nHorPos, int nVerPos, IntPtr pInitialData, ref _XDW_ANNOTATION_HANDLE phNewAnnotation, IntPtr reserved);

        /// <summary>
        /// Same as adding to a page, but hAnnotation names the parent instead of a page number. The
        /// new child's handle comes back through ref.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_AddAnnotationOnParentAnnotation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_AddAnnotationOnParentAnnotation(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, int hAnnotationType, int nHorPos, int nVerPos, IntPtr pInitialData, ref _XDW_ANNOTATION_HANDLE phNewAnnotation, IntPtr reserved);

        /// <summary>
        /// Copies the annotation at nIndex from an annotation file. It takes both a page and a
        /// parent handle and writes the new handle by ref; the W form keeps the file path in
        /// UTF-16.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_AddAnnotationFromAnnFile", CharSet = CharSet.Ansi)]
        private static extern int _XDW_AddAnnotationFromAnnFile(_XDW_DOCUMENT_HANDLE hDocument, string lpszAnnFilePath, int nIndex, int nPage, _XDW_ANNOTATION_HANDLE hAnnotation, int nHorPos, int nVerPos, ref _XDW_ANNOTATION_HANDLE phNewAnnotation, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_AddAnnotationFromAnnFileW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_AddAnnotationFromAnnFileW(_XDW_DOCUMENT_HANDLE hDocument, string lpwszAnnFilePath, int nIndex, int nPage, _XDW_ANNOTATION_HANDLE hAnnotation, int nHorPos, int nVerPos, ref _XDW_ANNOTATION_HANDLE phNewAnnotation, IntPtr reserved);

        /// <summary>
        /// Position and size are set in separate calls, each taking both the document handle and
        /// the annotation handle as plain ints.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetAnnotationPosition", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetAnnotationPosition(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, int nHorPos, int nVerPos, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetAnnotationSize", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetAnnotationSize(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, int nWidth, int nHeight, IntPtr reserved);

        /// <summary>
        /// Writes one annotation attribute from a raw value pointer. nAttributeType tells native
        /// code how to read the value, and nReserved is an int, not a pointer.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetAnnotationAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetAnnotationAttribute(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, string lpszAttributeName, int nAttributeType, IntPtr pAttributeValue, int nReserved, IntPtr reserved);

        /// <summary>
        /// As with the W read, CharSet.Ansi converts the attribute name to ANSI even though the W
        /// entry point is bound. nTextType and codepage describe the value buffer.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetAnnotationAttributeW", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetAnnotationAttributeW(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, string lpszAttributeName, int nAttributeType, IntPtr pAttributeValue, int nTextType, uint codepage, int nReserved, IntPtr reserved);

        /// <summary>
        /// Removes an annotation through its handle. The caller's copy of the handle is passed by
        /// value and is not changed by the call.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_RemoveAnnotation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_RemoveAnnotation(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, IntPtr reserved);

        /// <summary>
        /// nShowAnnotations is an int flag covering the whole document handle, with no page or
        /// annotation argument.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_ShowOrHideAnnotations", CharSet = CharSet.Ansi)]
        private static extern int _XDW_ShowOrHideAnnotations(_XDW_DOCUMENT_HANDLE hDocument, int nShowAnnotations, IntPtr reserved);

        /// <summary>
        /// Applies to one annotation handle, with nStarch passed as an int.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_StarchAnnotation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_StarchAnnotation(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, int nStarch, IntPtr reserved);

        /// <summary>
        /// The int array is marshaled as a pointer to its first element. nAnnotationNum must not
        /// exceed the array length, since native code gets only the pointer and the count. The
        /// grouped result comes back by ref in phNewAnnotation.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GroupAnnotations", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GroupAnnotations(_XDW_DOCUMENT_HANDLE hDocument, int nPage, _XDW_ANNOTATION_HANDLE hAnnotation, int[] pnAnntationIndexes, int nAnnotationNum, ref _XDW_ANNOTATION_HANDLE phNewAnnotation, IntPtr reserved);

        /// <summary>
        /// Takes the group's handle by value. Nothing on the managed side updates handles that
        /// pointed into the group.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_UnGroupAnnotation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_UnGroupAnnotation(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, IntPtr reserved);

        /// <summary>
        /// The count comes back as the int result. It bounds nOrder in the by-order custom
        /// attribute read below.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetAnnotationCustomAttributeNumber", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetAnnotationCustomAttributeNumber(_XDW_ANNOTATION_HANDLE hAnnotation, IntPtr reserved);

        /// <summary>
        /// These C# names end in W, but EntryPoint binds the unsuffixed native names.
        /// CharSet.Unicode still converts the names to UTF-16, and values go through raw IntPtr
        /// buffers.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetAnnotationCustomAttributeByName", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetAnnotationCustomAttributeByNameW(_XDW_ANNOTATION_HANDLE hAnnotation, string lpwszAttributeName, ref int pnAttributeType, IntPtr pAttributeValue, int nDataSize, IntPtr reserved);

        /// <summary>
        /// The name of the custom attribute at position nOrder is written into the StringBuilder as
        /// UTF-16. The type comes back by ref, and the value lands in the caller's buffer.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetAnnotationCustomAttributeByOrder", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetAnnotationCustomAttributeByOrderW(_XDW_ANNOTATION_HANDLE hAnnotation, int nOrder, StringBuilder lpwszAttributeName, ref int pnAttributeType, IntPtr pAttributeValue, int nDataSize, IntPtr reserved);

        /// <summary>
        /// Needs both the document and the annotation handle, unlike the read calls above, which
        /// take only the annotation handle.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetAnnotationCustomAttribute", CharSet = CharSet.Unicode)]
        private static extern int _XDW_SetAnnotationCustomAttributeW(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, string lpwszAttributeName, int nAttributeType, IntPtr pAttributeValue, IntPtr reserved);

        /// <summary>
        /// Reads annotation user attributes with only the annotation handle. The matching Set call
        /// below also requires the document handle.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetAnnotationUserAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetAnnotationUserAttribute(_XDW_ANNOTATION_HANDLE hAnnotation, string lpszAttributeName, StringBuilder pAttributeValue, int nDataSize, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetAnnotationUserAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetAnnotationUserAttribute(_XDW_DOCUMENT_HANDLE hDocument, _XDW_ANNOTATION_HANDLE hAnnotation, string lpszAttributeName, string pAttributeValue, int nDataSize, IntPtr reserved);

        /// <summary>
        /// Copies one page out to a file. The plain form converts the path to ANSI, and the W form
        /// keeps it as UTF-16.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPage", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetPage(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetPageW(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpwszOutputPath, IntPtr reserved);

        /// <summary>
        /// The page image and compressed page image calls share this shape: a handle, a page number
        /// and an output path.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageImage", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetPageImage(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageImageW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetPageImageW(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpwszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetCompressedPageImage", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetCompressedPageImage(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetCompressedPageImageW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetCompressedPageImageW(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpwszOutputPath, IntPtr reserved);

        /// <summary>
        /// pImageOption is a raw pointer, so any option struct must be copied to unmanaged memory
        /// by the caller before the call.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_ConvertPageToImageFile", CharSet = CharSet.Ansi)]
        private static extern int _XDW_ConvertPageToImageFile(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszOutputPath, IntPtr pImageOption);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_ConvertPageToImageFileW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_ConvertPageToImageFileW(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpwszOutputPath, IntPtr pImageOption);

        /// <summary>
        /// The native call writes a bitmap handle into phDIB through ref. This IntPtr is memory
        /// that .NET does not track, and nothing here releases it.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_ConvertPageToImageHandle", CharSet = CharSet.Ansi)]
        private static extern int _XDW_ConvertPageToImageHandle(_XDW_DOCUMENT_HANDLE hDocument, int nPage, ref IntPtr phDIB, IntPtr pImageOption);

        /// <summary>
        /// Same output shape as converting a page to an image handle, but with a reserved pointer
        /// in place of image options.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetThumbnailImageHandle", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetThumbnailImageHandle(_XDW_DOCUMENT_HANDLE hDocument, int nPage, ref IntPtr phDIB, IntPtr reserved);

        /// <summary>
        /// Builds a document file from an image file. Only the paths are marshaled; pOption is raw
        /// memory the caller prepares.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateXdwFromImageFile", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CreateXdwFromImageFile(string lpszInputPath, string lpszOutputPath, IntPtr pOption);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateXdwFromImageFileW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_CreateXdwFromImageFileW(string lpwszInputPath, string lpwszOutputPath, IntPtr pOption);

        /// <summary>
        /// Converts the image and inserts the result at nPage in the open document, with no
        /// intermediate file on the managed side.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateXdwFromImageFileAndInsertDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CreateXdwFromImageFileAndInsertDocument(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszInputPath, IntPtr pOption, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateXdwFromImageFileAndInsertDocumentW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_CreateXdwFromImageFileAndInsertDocumentW(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpwszInputPath, IntPtr pOption, IntPtr reserved);

        /// <summary>
        /// Exists only in ANSI form here, so paths containing characters outside the ANSI code page
        /// cannot pass through it unchanged.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateXdwFromImagePdfFile", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CreateXdwFromImagePdfFile(string lpszInputPath, string lpszOutputPath, IntPtr reserved);

        /// <summary>
        /// nOcrEngine selects an engine as a plain int, and pOption is raw memory.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_ApplyOcr", CharSet = CharSet.Ansi)]
        private static extern int _XDW_ApplyOcr(_XDW_DOCUMENT_HANDLE hDocument, int nPage, int nOcrEngine, IntPtr pOption, IntPtr reserved);

        /// <summary>
        /// Writes the OCR image of a page to a path, with image options passed as a raw pointer.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetOcrImage", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetOcrImage(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszOutputPath, IntPtr pImageOption, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetOcrImageW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetOcrImageW(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpwszOutputPath, IntPtr pImageOption, IntPtr reserved);

        /// <summary>
        /// Hands native code a raw pointer to OCR data for one page. The layout of that memory is
        /// set entirely by the caller.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetOcrData", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetOcrData(_XDW_DOCUMENT_HANDLE hDocument, int nPage, IntPtr pData, IntPtr reserved);

        /// <summary>
        /// Starts a search. The ref option struct is passed by address, and the found handle is
        /// written back through ref. Rectangles are then read from that handle, _XDW_FindNext
        /// advances it, and _XDW_CloseFoundHandle releases it.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_FindTextInPage", CharSet = CharSet.Ansi)]
        private static extern int _XDW_FindTextInPage(_XDW_DOCUMENT_HANDLE hDocument, int nPage, string lpszText, ref _XDW_FIND_TEXT_OPTION pOption, ref _XDW_FOUND_HANDLE pFoundHandle, IntPtr reserved);

        /// <summary>
        /// Takes the found handle by ref, so native code can replace the caller's copy when moving
        /// to the next match.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_FindNext", CharSet = CharSet.Ansi)]
        private static extern int _XDW_FindNext(ref _XDW_FOUND_HANDLE pFoundHandle, IntPtr reserved);

        /// <summary>
        /// The count of rectangles in the current match comes back as the int result. It bounds
        /// nRect in _XDW_GetRectInFoundObject.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetNumberOfRectsInFoundObject", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetNumberOfRectsInFoundObject(_XDW_FOUND_HANDLE pFoundHandle, IntPtr reserved);

        /// <summary>
        /// Fills pRect and pnStatus in place for rectangle nRect of the current match.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetRectInFoundObject", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetRectInFoundObject(_XDW_FOUND_HANDLE pFoundHandle, int nRect, ref _XDW_RECT pRect, ref int pnStatus, IntPtr reserved);

        /// <summary>
        /// Takes the found handle by value and is the last call in a search sequence. The caller's
        /// copy is left unchanged.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_CloseFoundHandle", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CloseFoundHandle(_XDW_FOUND_HANDLE pFoundHandle);

        /// <summary>
        /// nPageForm selects a page form as an int. The value lands in caller memory of nDataSize
        /// bytes and the name is converted to ANSI.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetPageFormAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetPageFormAttribute(_XDW_DOCUMENT_HANDLE hDocument, int nPageForm, string lpszAttributeName, IntPtr pAttributeValue, int nDataSize, IntPtr reserved);

        /// <summary>
        /// Write counterpart of the page form read. It carries a type code, a raw value pointer and
        /// an int reserved slot.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetPageFormAttribute", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetPageFormAttribute(_XDW_DOCUMENT_HANDLE hDocument, int nPageForm, string lpszAttributeName, int nAttributeType, IntPtr pAttributeValue, int nReserved, IntPtr reserved);

        /// <summary>
        /// Both update and remove take nOtherPageForm as a plain int with no further data.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_UpdatePageForm", CharSet = CharSet.Ansi)]
        private static extern int _XDW_UpdatePageForm(_XDW_DOCUMENT_HANDLE hDocument, int nOtherPageForm, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_RemovePageForm", CharSet = CharSet.Ansi)]
        private static extern int _XDW_RemovePageForm(_XDW_DOCUMENT_HANDLE hDocument, int nOtherPageForm, IntPtr reserved);

        /// <summary>
        /// Create and extract for self-extracting documents each work from paths alone, with no
        /// document handle.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateSfxDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CreateSfxDocument(string lpszInputPath, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateSfxDocumentW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_CreateSfxDocumentW(string lpwszInputPath, string lpwszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_ExtractFromSfxDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_ExtractFromSfxDocument(string lpszInputPath, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_ExtractFromSfxDocumentW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_ExtractFromSfxDocumentW(string lpwszInputPath, string lpwszOutputPath, IntPtr reserved);

        /// <summary>
        /// Reads protection details from a file path, not a handle, and fills the caller's
        /// _XDW_PROTECTION_INFO in place.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetProtectionInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetProtectionInformation(string lpszInputPath, ref _XDW_PROTECTION_INFO pProtectionInfo, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetProtectionInformationW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetProtectionInformationW(string lpwszInputPath, ref _XDW_PROTECTION_INFO pProtectionInfo, IntPtr reserved);

        /// <summary>
        /// nProtectType is an int. Both option arguments are raw pointers whose layout depends on
        /// that type and must be prepared in unmanaged memory.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_ProtectDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_ProtectDocument(string lpszInputPath, string lpszOutputPath, int nProtectType, IntPtr pModuleOption, IntPtr pProtectOption);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_ProtectDocumentW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_ProtectDocumentW(string lpwszInputPath, string lpwszOutputPath, int nProtectType, IntPtr pModuleOption, IntPtr pProtectOption);

        /// <summary>
        /// Takes input and output paths plus one raw option pointer.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_ReleaseProtectionOfDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_ReleaseProtectionOfDocument(string lpszInputPath, string lpszOutputPath, IntPtr pOption);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_ReleaseProtectionOfDocumentW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_ReleaseProtectionOfDocumentW(string lpwszInputPath, string lpwszOutputPath, IntPtr pOption);

        /// <summary>
        /// Returns the signature count as the int result. It bounds nSignature in the signature
        /// information and status calls.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentSignatureNumber", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentSignatureNumber(_XDW_DOCUMENT_HANDLE hDocument, IntPtr reserved);

        /// <summary>
        /// All four trailing arguments are raw pointers, so every option or status block is
        /// allocated, laid out and freed by the caller.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SignDocument", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SignDocument(string lpszInputPath, string lpszOutputPath, IntPtr pOption, IntPtr pModuleOption, IntPtr pReserved, IntPtr pModuleStatus);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_SignDocumentW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_SignDocumentW(string lpwszInputPath, string lpwszOutputPath, IntPtr pOption, IntPtr pModuleOption, IntPtr pReserved, IntPtr pModuleStatus);

        /// <summary>
        /// nSignature selects one signature. The info and module info are written into
        /// caller-allocated memory behind the IntPtr arguments.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetSignatureInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetSignatureInformation(_XDW_DOCUMENT_HANDLE hDocument, int nSignature, IntPtr pInfo, IntPtr pModuleInfo, IntPtr pReserved, IntPtr pModuleStatus);

        /// <summary>
        /// Same handle and signature selector as the information call, with module option and
        /// status passed as raw pointers.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_UpdateSignatureStatus", CharSet = CharSet.Ansi)]
        private static extern int _XDW_UpdateSignatureStatus(_XDW_DOCUMENT_HANDLE hDocument, int nSignature, IntPtr pModuleOption, IntPtr pReserved, IntPtr pModuleStatus);

        /// <summary>
        /// bool is marshaled by default as a 4-byte Win32 BOOL. The new creation handle is written
        /// through ref and then passed by value to status, end and cancel.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_BeginCreationFromAppFile", CharSet = CharSet.Ansi)]
        private static extern int _XDW_BeginCreationFromAppFile(string lpszInputPath, string lpszOutputPath, bool bWithOriginal, ref _XDW_CREATE_HANDLE phCreate, IntPtr pCreateOption);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_BeginCreationFromAppFileW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_BeginCreationFromAppFileW(string lpwszInputPath, string lpwszOutputPath, bool bWithOriginal, ref _XDW_CREATE_HANDLE phCreate, IntPtr pCreateOption);

        /// <summary>
        /// Takes the creation handle by value and is one of the two ways to finish a creation; the
        /// other is cancel.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_EndCreationFromAppFile", CharSet = CharSet.Ansi)]
        private static extern int _XDW_EndCreationFromAppFile(_XDW_CREATE_HANDLE hCreate, IntPtr reserved);

        /// <summary>
        /// Fills the caller's _XDW_CREATE_STATUS in place. It can be called repeatedly on the same
        /// handle before end or cancel.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetStatusCreationFromAppFile", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetStatusCreationFromAppFile(_XDW_CREATE_HANDLE hCreate, ref _XDW_CREATE_STATUS pStatus);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_CancelCreationFromAppFile", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CancelCreationFromAppFile(_XDW_CREATE_HANDLE hCreate, IntPtr reserved);

        /// <summary>
        /// nOriginalData selects one entry, and its information is written into the caller's struct
        /// through ref.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetOriginalDataInformation", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetOriginalDataInformation(_XDW_DOCUMENT_HANDLE hDocument, int nOriginalData, ref _XDW_ORGDATA_INFO pOriginalDataInfo, IntPtr reserved);

        /// <summary>
        /// W form with a separate struct type, pnTextType written back by ref and an input
        /// codepage.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetOriginalDataInformationW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetOriginalDataInformationW(
          _XDW_DOCUMENT_HANDLE hDocument,
          int nOriginalData,
          ref _XDW_ORGDATA_INFOW pOriginalDataInfoW,
          ref int pnTextType,
          uint codepage,
          IntPtr reserved);

        /// <summary>
        /// Extracts the original data selected by nOriginalData to a file path. The W form takes a
        /// UTF-16 path.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetOriginalData", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetOriginalData(_XDW_DOCUMENT_HANDLE hDocument, int nOriginalData, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetOriginalDataW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetOriginalDataW(_XDW_DOCUMENT_HANDLE hDocument, int nOriginalData, string lpwszOutputPath, IntPtr reserved);

        /// <summary>
        /// In the W form the parameter is named lpszInputPath, but CharSet.Unicode still marshals
        /// it as UTF-16.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_InsertOriginalData", CharSet = CharSet.Ansi)]
        private static extern int _XDW_InsertOriginalData(_XDW_DOCUMENT_HANDLE hDocument, int nOriginalData, string lpszInputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_InsertOriginalDataW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_InsertOriginalDataW(_XDW_DOCUMENT_HANDLE hDocument, int nOriginalData, string lpszInputPath, IntPtr reserved);

        /// <summary>
        /// Removes the original data at nOriginalData with no path argument.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_DeleteOriginalData", CharSet = CharSet.Ansi)]
        private static extern int _XDW_DeleteOriginalData(_XDW_DOCUMENT_HANDLE hDocument, int nOriginalData, IntPtr reserved);

        /// <summary>
        /// Four declarations cover XDW_CreateBinder and XDW_CreateBinderW, each for two initial
        /// data layouts. The compiler picks the overload from the struct type passed by ref, and
        /// the method name picks ANSI or UTF-16 for the path.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CreateBinder(string lpszOutputPath, ref _XDW_BINDER_INITIAL_DATA pInitialData, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_CreateBinder(string lpszOutputPath, ref _XDW_BINDER_INITIAL_DATA_V10 pInitialData, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateBinderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_CreateBinderW(string lpwszOutputPath, ref _XDW_BINDER_INITIAL_DATA pInitialData, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_CreateBinderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_CreateBinderW(string lpwszOutputPath, ref _XDW_BINDER_INITIAL_DATA_V10 pInitialData, IntPtr reserved);

        /// <summary>
        /// nPosition places the inserted document in the binder. The W form keeps the input path in
        /// UTF-16.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_InsertDocumentToBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_InsertDocumentToBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, string lpszInputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_InsertDocumentToBinderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_InsertDocumentToBinderW(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, string lpwszInputPath, IntPtr reserved);

        /// <summary>
        /// Copies the document at nPosition out to a file.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentFromBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentFromBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, string lpszOutputPath, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentFromBinderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetDocumentFromBinderW(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, string lpwszOutputPath, IntPtr reserved);

        /// <summary>
        /// Deletes by position; no handle to the removed document is involved.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_DeleteDocumentInBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_DeleteDocumentInBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, IntPtr reserved);

        /// <summary>
        /// The name comes back in a StringBuilder sized by nDocNameSize, so the capacity must cover
        /// that size.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentNameInBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentNameInBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, StringBuilder lpszDocName, int nDocNameSize, IntPtr reserved);

        /// <summary>
        /// Name buffer in UTF-16 with a length argument. pnTextType is written back by ref and
        /// codepage is an input.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentNameInBinderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetDocumentNameInBinderW(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, StringBuilder lpwszDocName, int nBufferLength, ref int pnTextType, uint codepage, IntPtr reserved);

        /// <summary>
        /// Sets the name of the document at nPosition. The W form adds a text type and codepage as
        /// inputs.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetDocumentNameInBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_SetDocumentNameInBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, string lpszDocName, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_SetDocumentNameInBinderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_SetDocumentNameInBinderW(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, string lpwszDocName, int nTextType, uint codepage, IntPtr reserved);

        /// <summary>
        /// Two overloads bind one entry point and are chosen by the struct type passed, as with
        /// _XDW_GetDocumentInformation, with nPosition picking the document inside the binder.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentInformationInBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentInformationInBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, ref _XDW_DOCUMENT_INFO pDocumentInfo, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentInformationInBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentInformationInBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, ref _XDW_DOCUMENT_INFO_V10 pDocumentInfo, IntPtr reserved);

        /// <summary>
        /// Returns the attribute count of the document at nPosition as the int result. It bounds
        /// nOrder in the by-order binder reads below.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeNumberInBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentAttributeNumberInBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, IntPtr reserved);

        /// <summary>
        /// Binder forms of the by-name attribute reads. They add nPosition and otherwise use the
        /// same raw value buffer and type output.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeByNameInBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentAttributeByNameInBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, string lpszAttributeName, ref int pnAttributeType, IntPtr pAttributeValue, int nDataSize, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeByNameInBinderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetDocumentAttributeByNameInBinderW(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, string lpwszAttributeName, ref int pnAttributeType, IntPtr pAttributeValue, int nDataSize, ref int pnTextType, uint codepage, IntPtr reserved);

        /// <summary>
        /// Binder forms of the by-order reads. The name is written into the StringBuilder, the type
        /// comes back by ref and the value lands in the caller's buffer.
        /// </summary>
        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeByOrderInBinder", CharSet = CharSet.Ansi)]
        private static extern int _XDW_GetDocumentAttributeByOrderInBinder(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, int nOrder, StringBuilder lpszAttributeName, ref int pnAttributeType, IntPtr pAttributeValue, int nDataSize, IntPtr reserved);

        [DllImport("xdwapi.dll", EntryPoint = "XDW_GetDocumentAttributeByOrderInBinderW", CharSet = CharSet.Unicode)]
        private static extern int _XDW_GetDocumentAttributeByOrderInBinderW(_XDW_DOCUMENT_HANDLE hDocument, int nPosition, int nOrder, StringBuilder lpwszAttributeName, ref int pnAttributeType, IntPtr pAttributeValue, int nDataSize, ref int pnTextType, uint codepage, IntPtr reserved);
    }
}
