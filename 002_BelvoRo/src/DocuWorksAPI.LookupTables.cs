using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace BelvoRo
{
    /// <summary>
    /// Fuji Xerox DocuWorks SDKを.NetからCallするためのラッピングライブラリです。
    /// </summary>
    public static partial class DocuWorksAPI
    {
        #region Dictionary
        //アノテーション 辞書定義行
        private static readonly Dictionary<XDW_AID, Dictionary<XDW_ATN, string>> _XDW_ANNOTATION_ATTRIBUTE_DEFAULT_VALUE = new Dictionary<XDW_AID, Dictionary<XDW_ATN, string>>()
        {
            {
                XDW_AID.TEXT, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.Text, "TEXT" },
                    { XDW_ATN.FontName, "ＭＳ 明朝" },
                    { XDW_ATN.FontStyle, "0" },
                    { XDW_ATN.FontSize, "120" },
                    { XDW_ATN.ForeColor, "0" },
                    { XDW_ATN.FontPitchAndFamily, "17" },
                    { XDW_ATN.FontCharSet, "128" },
                    { XDW_ATN.BackColor, "16777215" },
                    { XDW_ATN.WordWrap, "0" },
                    { XDW_ATN.TextDirection, "0" },
                    { XDW_ATN.TextOrientation, "0" },
                    { XDW_ATN.LineSpace, "100" },
                    { XDW_ATN.TextSpacing, "0" },
                    { XDW_ATN.TextTopMargin, "170" },
                    { XDW_ATN.TextLeftMargin, "170" },
                    { XDW_ATN.TextBottomMargin, "170" },
                    { XDW_ATN.TextRightMargin, "170" },
                    { XDW_ATN.TextAutoResizeHeight, "0" },
                }
            },
            {
                XDW_AID.LINK, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.Caption, "" },
                    { XDW_ATN.ShowIcon, "1" },
                    { XDW_ATN.Invisible, "0" },
                    { XDW_ATN.AutoResize, "1" },
                    { XDW_ATN.Tooltip, "0" },
                    { XDW_ATN.Tooltip_String, "" },
                    { XDW_ATN.LinkType, "0" },
                    { XDW_ATN.Url, "" },
                    { XDW_ATN.XdwPath, "" },
                    { XDW_ATN.XdwPath_Relative, "0" },
                    { XDW_ATN.XdwLink, "0" },
                    { XDW_ATN.PageFrom, "0" },
                    { XDW_ATN.XdwNameInXbd, "" },
                    { XDW_ATN.XdwPage, "1" },
                    { XDW_ATN.LinkAtn_Title, "" },
                    { XDW_ATN.OtherFilePath, "" },
                    { XDW_ATN.OtherFilePath_Relative, "0" },
                    { XDW_ATN.MailAddress, "" },
                    { XDW_ATN.FontName, "ＭＳ 明朝" },
                    { XDW_ATN.FontStyle, "0" },
                    { XDW_ATN.FontSize, "120" },
                    { XDW_ATN.ForeColor, "0" },
                    { XDW_ATN.FontPitchAndFamily, "17" },
                    { XDW_ATN.FontCharSet, "128" },
                }
            },
            {
                XDW_AID.FUSEN, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.FillColorFusen, "16777215" },
                    { XDW_ATN.AutoResize, "0" },
                }
            },
            {
                XDW_AID.STRAIGHTLINE, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.BorderWidth, "1" },
                    { XDW_ATN.BorderColor, "0" },
                    { XDW_ATN.BorderTransparent, "0" },
                    { XDW_ATN.ArrowheadType, "0" },
                    { XDW_ATN.ArrowheadStyle, "0" },
                    { XDW_ATN.BorderType, "0" },
                }
            },
            {
                XDW_AID.RECTANGLE, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.BorderStyle, "1" },
                    { XDW_ATN.BorderWidth, "1" },
                    { XDW_ATN.BorderColor, "0" },
                    { XDW_ATN.FillStyle, "1" },
                    { XDW_ATN.FillColor, "16777215" },
                    { XDW_ATN.FillTransparent, "0" },
                }
            },
            {
                XDW_AID.ARC, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.BorderStyle, "1" },
                    { XDW_ATN.BorderWidth, "1" },
                    { XDW_ATN.BorderColor, "0" },
                    { XDW_ATN.FillStyle, "1" },
                    { XDW_ATN.FillColor, "16777215" },
                    { XDW_ATN.FillTransparent, "0" },
                }
            },
            {
                XDW_AID.STAMP, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.BorderColor, "0" },
                    { XDW_ATN.TopField, "" },
                    { XDW_ATN.BottomField, "" },
                    { XDW_ATN.DateStyle, "0" },
                    { XDW_ATN.BasisYearStyle, "0" },
                    { XDW_ATN.BasisYear, "1" },
                    { XDW_ATN.DateField_FirstChar, "'" },
                    { XDW_ATN.DateFormat, "yy.mm.dd" },
                    { XDW_ATN.DateOrder, "0" },
                }
            },
            {
                XDW_AID.MARKER, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.BorderColor, "0" },
                    { XDW_ATN.BorderWidth, "1" },
                    { XDW_ATN.BorderTransparent, "0" },
                }
            },
            {
                XDW_AID.POLYGON, new Dictionary<XDW_ATN, string>()
                {
                    { XDW_ATN.BorderStyle, "1" },
                    { XDW_ATN.BorderWidth, "1" },
                    { XDW_ATN.BorderColor, "0" },
                    { XDW_ATN.Close, "1" },
                    { XDW_ATN.FillStyle, "1" },
                    { XDW_ATN.FillColor, "16777215" },
                    { XDW_ATN.FillTransparent, "0" },
                    { XDW_ATN.ArrowheadType, "0" },
                    { XDW_ATN.ArrowheadStyle, "0" },
                }
            },
        };

        /// <summary>
        /// Forward map from attribute enumerator to its "%"-prefixed attribute name. Most names are
        /// the enumerator with "%" added, but several differ: Tooltip_String becomes
        /// "%TooltipString", TextSpacing becomes "%Spacing", TextTopMargin becomes "%TopMargin",
        /// and GUID becomes "%CustomAnnGuid". FillColor and FillColorFusen both map to
        /// "%FillColor", so two enumerators share one name. Positional enumerators such as HorPos,
        /// Width or Left have no entry. Reading one of them through the indexer throws
        /// KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        private static readonly Dictionary<XDW_ATN, string> _XDW_ATN_TO_STRING = new Dictionary<XDW_ATN, string>()
        {
            { XDW_ATN.Text, "%Text" },
            { XDW_ATN.FontName, "%FontName" },
            { XDW_ATN.FontStyle, "%FontStyle" },
            { XDW_ATN.FontSize, "%FontSize" },
            { XDW_ATN.ForeColor, "%ForeColor" },
            { XDW_ATN.FontPitchAndFamily, "%FontPitchAndFamily" },
            { XDW_ATN.FontCharSet, "%FontCharSet" },
            { XDW_ATN.BackColor, "%BackColor" },
            { XDW_ATN.Caption, "%Caption" },
            { XDW_ATN.Url, "%Url" },
            { XDW_ATN.XdwPath, "%XdwPath" },
            { XDW_ATN.ShowIcon, "%ShowIcon" },
            { XDW_ATN.LinkType, "%LinkType" },
            { XDW_ATN.XdwPage, "%XdwPage" },
            { XDW_ATN.Tooltip, "%Tooltip" },
            { XDW_ATN.Tooltip_String, "%TooltipString" },
            { XDW_ATN.XdwPath_Relative, "%XdwPathRelative" },
            { XDW_ATN.XdwLink, "%XdwLink" },
            { XDW_ATN.LinkAtn_Title, "%LinkAtnTitle" },
            { XDW_ATN.OtherFilePath, "%OtherFilePath" },
            { XDW_ATN.OtherFilePath_Relative, "%OtherFilePathRelative" },
            { XDW_ATN.MailAddress, "%MailAddress" },
            { XDW_ATN.BorderStyle, "%BorderStyle" },
            { XDW_ATN.BorderWidth, "%BorderWidth" },
            { XDW_ATN.BorderColor, "%BorderColor" },
            { XDW_ATN.BorderTransparent, "%BorderTransparent" },
            { XDW_ATN.BorderType, "%BorderType" },
            { XDW_ATN.FillStyle, "%FillStyle" },
            { XDW_ATN.FillColor, "%FillColor" },
            { XDW_ATN.FillColorFusen, "%FillColor" },
            { XDW_ATN.FillTransparent, "%FillTransparent" },
            { XDW_ATN.ArrowheadType, "%ArrowheadType" },
            { XDW_ATN.ArrowheadStyle, "%ArrowheadStyle" },
            { XDW_ATN.WordWrap, "%WordWrap" },
            { XDW_ATN.TextDirection, "%TextDirection" },
            { XDW_ATN.TextOrientation, "%TextOrientation" },
            { XDW_ATN.LineSpace, "%LineSpace" },
            { XDW_ATN.AutoResize, "%AutoResize" },
            { XDW_ATN.Invisible, "%Invisible" },
            { XDW_ATN.PageFrom, "%PageFrom" },
            { XDW_ATN.XdwNameInXbd, "%XdwNameInXbd" },
            { XDW_ATN.TopField, "%TopField" },
            { XDW_ATN.BottomField, "%BottomField" },
            { XDW_ATN.DateStyle, "%DateStyle" },
            { XDW_ATN.YearField, "%YearField" },
            { XDW_ATN.MonthField, "%MonthField" },
            { XDW_ATN.DayField, "%DayField" },
            { XDW_ATN.BasisYearStyle, "%BasisYearStyle" },
            { XDW_ATN.BasisYear, "%BasisYear" },
            { XDW_ATN.DateField_FirstChar, "%DateFieldFirstChar" },
            { XDW_ATN.Alignment, "%Alignment" },
            { XDW_ATN.LeftRightMargin, "%LeftRightMargin" },
            { XDW_ATN.TopBottomMargin, "%TopBottomMargin" },
            { XDW_ATN.VerPosition, "%VerPosition" },
            { XDW_ATN.StartingNumber, "%StartingNumber" },
            { XDW_ATN.Digit, "%Digit" },
            { XDW_ATN.PageRange, "%PageRange" },
            { XDW_ATN.BeginningPage, "%BeginningPage" },
            { XDW_ATN.EndingPage, "%EndingPage" },
            { XDW_ATN.Zoom, "%Zoom" },
            { XDW_ATN.ImageFile, "%ImageFile" },
            { XDW_ATN.Points, "%Points" },
            { XDW_ATN.DateFormat, "%DateFormat" },
            { XDW_ATN.DateOrder, "%DateOrder" },
            { XDW_ATN.TextSpacing, "%Spacing" },
            { XDW_ATN.TextTopMargin, "%TopMargin" },
            { XDW_ATN.TextLeftMargin, "%LeftMargin" },
            { XDW_ATN.TextBottomMargin, "%BottomMargin" },
            { XDW_ATN.TextRightMargin, "%RightMargin" },
            { XDW_ATN.TextAutoResizeHeight, "%AutoResizeHeight" },
            { XDW_ATN.GUID, "%CustomAnnGuid" },
            { XDW_ATN.CustomData, "%CustomAnnCustomData" },
            { XDW_ATN.Close, "%Close" },
        };

        /// <summary>
        /// Reverse of _XDW_ATN_TO_STRING, from attribute name back to enumerator. Keys are matched
        /// with the default ordinal, case-sensitive comparer, so "%fontname" finds nothing. Because
        /// "%FillColor" can hold only one value, it resolves to FillColor. A round trip shows the
        /// effect: FillColorFusen goes to "%FillColor" and comes back as FillColor. Apart from that
        /// shared name, the entries mirror the forward map one for one, so an attribute added to
        /// one table needs a matching entry in the other for lookups in both directions to keep
        /// working.
        /// </summary>
        private static readonly Dictionary<string, XDW_ATN> _XDW_STRING_TO_ATN = new Dictionary<string, XDW_ATN>()
        {
            { "%Text", XDW_ATN.Text },
            { "%FontName", XDW_ATN.FontName },
            { "%FontStyle", XDW_ATN.FontStyle },
            { "%FontSize", XDW_ATN.FontSize },
            { "%ForeColor", XDW_ATN.ForeColor },
            { "%FontPitchAndFamily", XDW_ATN.FontPitchAndFamily },
            { "%FontCharSet", XDW_ATN.FontCharSet },
            { "%BackColor", XDW_ATN.BackColor },
            { "%Caption", XDW_ATN.Caption },
            { "%Url", XDW_ATN.Url },
            { "%XdwPath", XDW_ATN.XdwPath },
            { "%ShowIcon", XDW_ATN.ShowIcon },
            { "%LinkType", XDW_ATN.LinkType },
            { "%XdwPage", XDW_ATN.XdwPage },
            { "%Tooltip", XDW_ATN.Tooltip },
            { "%TooltipString", XDW_ATN.Tooltip_String },
            { "%XdwPathRelative", XDW_ATN.XdwPath_Relative },
            { "%XdwLink", XDW_ATN.XdwLink },
            { "%LinkAtnTitle", XDW_ATN.LinkAtn_Title },
            { "%OtherFilePath", XDW_ATN.OtherFilePath },
            { "%OtherFilePathRelative", XDW_ATN.OtherFilePath_Relative },
            { "%MailAddress", XDW_ATN.MailAddress },
            { "%BorderStyle", XDW_ATN.BorderStyle },
            { "%BorderWidth", XDW_ATN.BorderWidth },
            { "%BorderColor", XDW_ATN.BorderColor },
            { "%BorderTransparent", XDW_ATN.BorderTransparent },
            { "%BorderType", XDW_ATN.BorderType },
            { "%FillStyle", XDW_ATN.FillStyle },
            { "%FillColor", XDW_ATN.FillColor },
            { "%FillTransparent", XDW_ATN.FillTransparent },
            { "%ArrowheadType", XDW_ATN.ArrowheadType },
            { "%ArrowheadStyle", XDW_ATN.ArrowheadStyle },
            { "%WordWrap", XDW_ATN.WordWrap },
            { "%TextDirection", XDW_ATN.TextDirection },
            { "%TextOrientation", XDW_ATN.TextOrientation },
            { "%LineSpace", XDW_ATN.LineSpace },
            { "%AutoResize", XDW_ATN.AutoResize },
            { "%Invisible", XDW_ATN.Invisible },
            { "%PageFrom", XDW_ATN.PageFrom },
            { "%XdwNameInXbd", XDW_ATN.XdwNameInXbd },
            { "%TopField", XDW_ATN.TopField },
            { "%BottomField", XDW_ATN.BottomField },
            { "%DateStyle", XDW_ATN.DateStyle },
            { "%YearField", XDW_ATN.YearField },
            { "%MonthField", XDW_ATN.MonthField },
            { "%DayField", XDW_ATN.DayField },
            { "%BasisYearStyle", XDW_ATN.BasisYearStyle },
            { "%BasisYear", XDW_ATN.BasisYear },
            { "%DateFieldFirstChar", XDW_ATN.DateField_FirstChar },
            { "%Alignment", XDW_ATN.Alignment },
            { "%LeftRightMargin", XDW_ATN.LeftRightMargin },
            { "%TopBottomMargin", XDW_ATN.TopBottomMargin },
            { "%VerPosition", XDW_ATN.VerPosition },
            { "%StartingNumber", XDW_ATN.StartingNumber },
            { "%Digit", XDW_ATN.Digit },
            { "%PageRange", XDW_ATN.PageRange },
            { "%BeginningPage", XDW_ATN.BeginningPage },
            { "%EndingPage", XDW_ATN.EndingPage },
            { "%Zoom", XDW_ATN.Zoom },
            { "%ImageFile", XDW_ATN.ImageFile },
            { "%Points", XDW_ATN.Points },
            { "%DateFormat", XDW_ATN.DateFormat },
            { "%DateOrder", XDW_ATN.DateOrder },
            { "%Spacing", XDW_ATN.TextSpacing },
            { "%TopMargin", XDW_ATN.TextTopMargin },
            { "%LeftMargin", XDW_ATN.TextLeftMargin },
            { "%BottomMargin", XDW_ATN.TextBottomMargin },
            { "%RightMargin", XDW_ATN.TextRightMargin },
            { "%AutoResizeHeight", XDW_ATN.TextAutoResizeHeight },
            { "%CustomAnnGuid", XDW_ATN.GUID },
            { "%CustomAnnCustomData", XDW_ATN.CustomData },
            { "%Close", XDW_ATN.Close },
        };

        /// <summary>
        /// Classifies each attribute enumerator by the kind of value it carries: STRING, INT, or
        /// OTHER for the point array. This table covers more enumerators than the name maps do. It
        /// also includes the positional entries (HorPos, VerPos, Width, Height, Left, Top and so
        /// on) and Key, TextOnFusen and TextRecursiveOnFusen. Those last three sit under the
        /// numeric heading but are typed STRING, so the heading does not hold for every line below
        /// it. An attribute such as FontSize is INT here while its annotation default is the string
        /// "120", so a numeric default has to be parsed before it can be used as a number.
        /// </summary>
        private static readonly Dictionary<XDW_ATN, XDW_ATYPE> _XDW_ATN_TO_ATYPE = new Dictionary<XDW_ATN, XDW_ATYPE>()
        {
            //文字列属性
            { XDW_ATN.Text, XDW_ATYPE.STRING },
            { XDW_ATN.FontName, XDW_ATYPE.STRING },
            { XDW_ATN.Caption, XDW_ATYPE.STRING },
            { XDW_ATN.Tooltip_String, XDW_ATYPE.STRING },
            { XDW_ATN.Url, XDW_ATYPE.STRING },
            { XDW_ATN.XdwPath, XDW_ATYPE.STRING },
            { XDW_ATN.XdwNameInXbd, XDW_ATYPE.STRING },
            { XDW_ATN.LinkAtn_Title, XDW_ATYPE.STRING },
            { XDW_ATN.OtherFilePath, XDW_ATYPE.STRING },
            { XDW_ATN.MailAddress, XDW_ATYPE.STRING },
            { XDW_ATN.TopField, XDW_ATYPE.STRING },
            { XDW_ATN.BottomField, XDW_ATYPE.STRING },
            { XDW_ATN.DateField_FirstChar, XDW_ATYPE.STRING },
            { XDW_ATN.YearField, XDW_ATYPE.STRING },
            { XDW_ATN.MonthField, XDW_ATYPE.STRING },
            { XDW_ATN.DayField, XDW_ATYPE.STRING },
            { XDW_ATN.ImageFile, XDW_ATYPE.STRING },
            { XDW_ATN.DateFormat, XDW_ATYPE.STRING },

            //数値属性
            { XDW_ATN.FontStyle, XDW_ATYPE.INT },
            { XDW_ATN.FontSize, XDW_ATYPE.INT },
            { XDW_ATN.ForeColor, XDW_ATYPE.INT },
            { XDW_ATN.FontPitchAndFamily, XDW_ATYPE.INT },
            { XDW_ATN.FontCharSet, XDW_ATYPE.INT },
            { XDW_ATN.BackColor, XDW_ATYPE.INT },
            { XDW_ATN.WordWrap, XDW_ATYPE.INT },
            { XDW_ATN.TextDirection, XDW_ATYPE.INT },
            { XDW_ATN.TextOrientation, XDW_ATYPE.INT },
            { XDW_ATN.LineSpace, XDW_ATYPE.INT },
            { XDW_ATN.TextSpacing, XDW_ATYPE.INT },
            { XDW_ATN.TextTopMargin, XDW_ATYPE.INT },
            { XDW_ATN.TextLeftMargin, XDW_ATYPE.INT },
            { XDW_ATN.TextBottomMargin, XDW_ATYPE.INT },
            { XDW_ATN.TextRightMargin, XDW_ATYPE.INT },
            { XDW_ATN.TextAutoResizeHeight, XDW_ATYPE.INT },
            { XDW_ATN.ShowIcon, XDW_ATYPE.INT },
            { XDW_ATN.Invisible, XDW_ATYPE.INT },
            { XDW_ATN.AutoResize, XDW_ATYPE.INT },
            { XDW_ATN.Tooltip, XDW_ATYPE.INT },
            { XDW_ATN.LinkType, XDW_ATYPE.INT },
            { XDW_ATN.XdwPath_Relative, XDW_ATYPE.INT },
            { XDW_ATN.XdwLink, XDW_ATYPE.INT },
            { XDW_ATN.PageFrom, XDW_ATYPE.INT },
            { XDW_ATN.XdwPage, XDW_ATYPE.INT },
            { XDW_ATN.OtherFilePath_Relative, XDW_ATYPE.INT },
            { XDW_ATN.FillColor, XDW_ATYPE.INT },
            { XDW_ATN.BorderWidth, XDW_ATYPE.INT },
            { XDW_ATN.BorderColor, XDW_ATYPE.INT },
            { XDW_ATN.BorderTransparent, XDW_ATYPE.INT },
            { XDW_ATN.ArrowheadType, XDW_ATYPE.INT },
            { XDW_ATN.ArrowheadStyle, XDW_ATYPE.INT },
            { XDW_ATN.BorderType, XDW_ATYPE.INT },
            { XDW_ATN.BorderStyle, XDW_ATYPE.INT },
            { XDW_ATN.FillStyle, XDW_ATYPE.INT },
            { XDW_ATN.FillTransparent, XDW_ATYPE.INT },
            { XDW_ATN.DateStyle, XDW_ATYPE.INT },
            { XDW_ATN.BasisYearStyle, XDW_ATYPE.INT },
            { XDW_ATN.BasisYear, XDW_ATYPE.INT },
            { XDW_ATN.Alignment, XDW_ATYPE.INT },
            { XDW_ATN.LeftRightMargin, XDW_ATYPE.INT },
            { XDW_ATN.TopBottomMargin, XDW_ATYPE.INT },
            { XDW_ATN.VerPosition, XDW_ATYPE.INT },
            { XDW_ATN.StartingNumber, XDW_ATYPE.INT },
            { XDW_ATN.Digit, XDW_ATYPE.INT },
            { XDW_ATN.PageRange, XDW_ATYPE.INT },
            { XDW_ATN.BeginningPage, XDW_ATYPE.INT },
            { XDW_ATN.EndingPage, XDW_ATYPE.INT },
            { XDW_ATN.Zoom, XDW_ATYPE.INT },
            { XDW_ATN.DateOrder, XDW_ATYPE.INT },
            { XDW_ATN.Close, XDW_ATYPE.INT },
            { XDW_ATN.FillColorFusen, XDW_ATYPE.INT },
            { XDW_ATN.HorPos, XDW_ATYPE.INT },
            { XDW_ATN.VerPos, XDW_ATYPE.INT },
            { XDW_ATN.Width, XDW_ATYPE.INT },
            { XDW_ATN.Height, XDW_ATYPE.INT },
            { XDW_ATN.HorPosRight, XDW_ATYPE.INT },
            { XDW_ATN.VerPosBottom, XDW_ATYPE.INT },
            { XDW_ATN.HorPosOrigin, XDW_ATYPE.INT },
            { XDW_ATN.VerPosOrigin, XDW_ATYPE.INT },
            { XDW_ATN.HorPosPageBased, XDW_ATYPE.INT },
            { XDW_ATN.VerPosPageBased, XDW_ATYPE.INT },
            { XDW_ATN.HorPosOriginPageBased, XDW_ATYPE.INT },
            { XDW_ATN.VerPosOriginPageBased, XDW_ATYPE.INT },
            { XDW_ATN.Left, XDW_ATYPE.INT },
            { XDW_ATN.Top, XDW_ATYPE.INT },
            { XDW_ATN.Right, XDW_ATYPE.INT },
            { XDW_ATN.Bottom, XDW_ATYPE.INT },
            { XDW_ATN.HorPosSpecified, XDW_ATYPE.INT },
            { XDW_ATN.VerPosSpecified, XDW_ATYPE.INT },
            { XDW_ATN.HorVec, XDW_ATYPE.INT },
            { XDW_ATN.VerVec, XDW_ATYPE.INT },
            { XDW_ATN.HorPosStart, XDW_ATYPE.INT },
            { XDW_ATN.VerPosStart, XDW_ATYPE.INT },
            { XDW_ATN.Key, XDW_ATYPE.STRING },
            { XDW_ATN.TextOnFusen, XDW_ATYPE.STRING },
            { XDW_ATN.TextRecursiveOnFusen, XDW_ATYPE.STRING },

            //ポイント配列は別扱いします
            { XDW_ATN.Points, XDW_ATYPE.OTHER },
        };

        /// <summary>
        /// Set of attributes that accept Unicode text, kept as a dictionary in which every value is
        /// true. Only the presence of a key carries meaning; an attribute with no entry is simply
        /// absent and is not stored as false. Every key here is typed STRING in _XDW_ATN_TO_ATYPE,
        /// but not every STRING attribute appears. FontName, DateFormat, DateField_FirstChar,
        /// ImageFile and the Year, Month and Day field attributes are STRING yet have no entry, so
        /// checks against this table treat them as not Unicode-settable.
        /// </summary>
        private static readonly Dictionary<XDW_ATN, bool> _XDW_ATN_CONFIGURABLE_UNICODE_STRING = new Dictionary<XDW_ATN, bool>()
        {
            { XDW_ATN.Text, true },
            { XDW_ATN.Caption, true },
            { XDW_ATN.Url, true },
            { XDW_ATN.XdwPath, true },
            { XDW_ATN.XdwNameInXbd, true },
            { XDW_ATN.Tooltip_String, true },
            { XDW_ATN.LinkAtn_Title, true },
            { XDW_ATN.OtherFilePath, true },
            { XDW_ATN.MailAddress, true },
            { XDW_ATN.TopField, true },
            { XDW_ATN.BottomField, true },
        };

        /// <summary>
        /// Maps each document property enumerator to its "%"-prefixed property name. Each name is
        /// the enumerator in title case with "%" added, for example TITLE becomes "%Title". Only
        /// the five properties listed are covered; reading any other XDW_PROP value through the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<XDW_PROP, string> _XDW_PROP_TO_STRING = new Dictionary<XDW_PROP, string>()
        {
            { XDW_PROP.TITLE, "%Title" },
            { XDW_PROP.SUBJECT, "%Subject" },
            { XDW_PROP.AUTHOR, "%Author" },
            { XDW_PROP.KEYWORDS, "%Keywords" },
            { XDW_PROP.COMMENTS, "%Comments" },
        };

        /// <summary>
        /// Exact reverse of _XDW_PROP_TO_STRING, so a name read back as "%Author" resolves to
        /// AUTHOR. The lookup is case-sensitive, so "%author" is not found. The two tables must
        /// change together to stay symmetric.
        /// </summary>
        private static readonly Dictionary<string, XDW_PROP> _XDW_STRING_TO_PROP = new Dictionary<string, XDW_PROP>()
        {
            { "%Title", XDW_PROP.TITLE },
            { "%Subject", XDW_PROP.SUBJECT },
            { "%Author", XDW_PROP.AUTHOR },
            { "%Keywords", XDW_PROP.KEYWORDS },
            { "%Comments", XDW_PROP.COMMENTS },
        };

        /// <summary>
        /// Japanese descriptions for each installation-information key, for example the installed
        /// version, the install and binary directories, the Desk folder roots, and the executable
        /// paths for Desk, Viewer and ViewerLight. The last three entries describe the SDK OCR
        /// availability state and the delimiter and digit count used in Desk file names. The text
        /// is meant for display only: it describes what each key returns and does not hold the
        /// value itself.
        /// </summary>
        private static readonly Dictionary<XDW_GI, string> _XDW_GI_TEXT = new Dictionary<XDW_GI, string>()
        {
            { XDW_GI.VERSION, "インストールされているDocuWorksのバージョン" },
            { XDW_GI.INSTALLPATH, "DocuWorksのインストールディレクトリー" },
            { XDW_GI.BINPATH, "DocuWorksの実行ファイルがインストールされているディレクトリー" },
            { XDW_GI.PLUGINPATH, "DocuWorks Deskのプラグインモジュールがインストールされているディレクトリー" },
            { XDW_GI.FOLDERROOTPATH, "DocuWorks Deskのフォルダーのルートディレクトリー" },
            { XDW_GI.USERFOLDERPATH, "DocuWorks Deskのユーザーフォルダーのディレクトリー" },
            { XDW_GI.SYSTEMFOLDERPATH, "DocuWorks Deskのシステムフォルダーのディレクトリー" },
            { XDW_GI.RECEIVEFOLDERPATH, "DocuWorks Deskの受信フォルダーのディレクトリー" },
            { XDW_GI.SENDFOLDERPATH, "DocuWorks Deskの送信フォルダーのディレクトリー" },
            { XDW_GI.DWINPUTPATH, "DocuWorks DeskのDocuWorks文書入力用ディレクトリー" },
            { XDW_GI.DWDESKPATH, "DocuWorks Deskの実行ファイルの絶対パス" },
            { XDW_GI.DWVIEWERPATH, "DocuWorks Viewerの実行ファイルの絶対パス" },
            { XDW_GI.DWVLTPATH, "DocuWorks ViewerLightの実行ファイルの絶対パス" },
            { XDW_GI.TASKSPACEPATH, "DocuWorks Deskのお仕事スペースのディレクトリー" },
            { XDW_GI.OCRENABLER_STATE, "SDKでのOCR機能が有効かどうかの状態" },
            { XDW_GI.DWDESK_FILENAME_DELIMITER, "DocuWorks Deskのファイル名のデリミター" },
            { XDW_GI.DWDESK_FILENAME_DIGITS, "DocuWorks Deskのファイル名のディジット" },
        };

        /// <summary>
        /// Japanese message text for each general SDK error code. The messages cover installation,
        /// missing information, buffer size, file existence, access, format, memory, write,
        /// sharing, disk space, argument, path, authentication, operation, version, network,
        /// application start, signature and protection module, cancellation and annotation errors,
        /// with UNEXPECTED used as the catch-all message. A code with no entry is not mapped to
        /// UNEXPECTED by this table; the indexer throws and TryGetValue returns false.
        /// </summary>
        private static readonly Dictionary<XDW_ERROR, string> _XDW_ERROR_MESSAGE = new Dictionary<XDW_ERROR, string>()
        {
            { XDW_ERROR.NOT_INSTALLED, "DocuWorksがインストールされていません。または正しくインストールされていません。" },
            { XDW_ERROR.INFO_NOT_FOUND, "問い合わせた情報(インストール情報、属性値、など)は存在しません。" },
            { XDW_ERROR.INSUFFICIENT_BUFFER, "バッファ領域が不足しているため情報を取得できません。" },
            { XDW_ERROR.FILE_NOT_FOUND, "入力に指定したパスのファイルが見つかりません。" },
            { XDW_ERROR.FILE_EXISTS, "出力に指定したパスのファイルがすでに存在しています。" },
            { XDW_ERROR.ACCESSDENIED, "アクセス権がないためファイルオープンやファイル生成に失敗しました。" },
            { XDW_ERROR.BAD_FORMAT, "指定されたDocuWorksファイルが正しいフォーマットではありません。" },
            { XDW_ERROR.OUTOFMEMORY, "メモリーの獲得に失敗しました。" },
            { XDW_ERROR.WRITE_FAULT, "書き込み中にエラーが発生しました。" },
            { XDW_ERROR.SHARING_VIOLATION, "ファイルが使用中です。" },
            { XDW_ERROR.DISK_FULL, "ディスクの空き容量が不足しています。" },
            { XDW_ERROR.INVALIDARG, "関数の引数に仕様外の値を渡しました。" },
            { XDW_ERROR.INVALID_NAME, "パス名の指定が正しくありません。" },
            { XDW_ERROR.INVALID_ACCESS, "認証に失敗したため文書を開く事ができません。または認可されていない操作を行いました。" },
            { XDW_ERROR.INVALID_OPERATION, "無効な操作(回転できないページに対して回転、白黒イメージでないページに対してノイズ除去、など)を行いました。" },
            { XDW_ERROR.NEWFORMAT, "DocuWorksファイルのバージョンが新しいため開く事ができません。" },
            { XDW_ERROR.BAD_NETPATH, "ネットワーク関連のエラーが発生しました。(ネットワークパスが間違っている、ログオンに失敗した、など)" },
            { XDW_ERROR.APPLICATION_FAILED, "アプリケーションが起動できませんでした。" },
            { XDW_ERROR.SIGNATURE_MODULE, "署名モジュール固有のエラーが発生しました。" },
            { XDW_ERROR.PROTECT_MODULE, "プロテクトモジュール固有のエラーが発生しました。" },
            { XDW_ERROR.UNEXPECTED, "その他のエラーです。" },
            { XDW_ERROR.CANCELED, "処理がキャンセルされました。" },
            { XDW_ERROR.ANNOTATION_NOT_ACCEPTED, "アノテーション操作が受け付けられませんでした。" },
        };

        /// <summary>
        /// Japanese messages for PKI security error codes. OK is included with a success message,
        /// so a lookup succeeds for a successful result as well as for failures. The NO_ROOT_CERT
        /// text here refers to a missing root or intermediate CA certificate. The same-named code
        /// in _XDW_SIGNATURE_PKI_ERROR_MESSAGE mentions only the root certificate, so the two
        /// tables are not interchangeable even where their enumerator names match.
        /// </summary>
        private static readonly Dictionary<XDW_SECURITY_PKI_ERROR, string> _XDW_SECURITY_PKI_ERROR_MESSAGE = new Dictionary<XDW_SECURITY_PKI_ERROR, string>()
        {
            { XDW_SECURITY_PKI_ERROR.OK, "処理に成功しました。" },
            { XDW_SECURITY_PKI_ERROR.BAD_PLATFORM, "実行環境が不適切です。" },
            { XDW_SECURITY_PKI_ERROR.WRITE_REG_ERROR, "レジストリの書き込みに失敗しました。" },
            { XDW_SECURITY_PKI_ERROR.BAD_TRUST_LEVEL, "設定されている信頼レベルが不正です。" },
            { XDW_SECURITY_PKI_ERROR.BAD_REVOKE_CHECK_TYPE, "設定されている検証方法が不正です。" },
            { XDW_SECURITY_PKI_ERROR.REVOKED, "証明書が失効しています。" },
            { XDW_SECURITY_PKI_ERROR.BAD_SIGN, "証明書の署名が不正です。" },
            { XDW_SECURITY_PKI_ERROR.REVOKE_CHECK_ERROR, "証明書の失効確認ができません。" },
            { XDW_SECURITY_PKI_ERROR.OUT_OF_VALIDITY, "証明書が有効期間外です。" },
            { XDW_SECURITY_PKI_ERROR.NO_CERT, "証明書が存在しません。" },
            { XDW_SECURITY_PKI_ERROR.FAILURE_IMPORT_CERT, "証明書の登録に失敗しました。" },
            { XDW_SECURITY_PKI_ERROR.NO_ROOT_CERT, "ルート証明書または中間CA証明書が存在しません。" },
            { XDW_SECURITY_PKI_ERROR.BAD_CERT_FORMAT, "証明書フォーマットが不正です。" },
            { XDW_SECURITY_PKI_ERROR.BAD_CERT_USAGE, "証明書が暗号化用ではありません。" },
            { XDW_SECURITY_PKI_ERROR.CA_CERT_IS_REVOKED, "中間CA証明書が破棄されています。" },
            { XDW_SECURITY_PKI_ERROR.TOO_MANY_CERT, "指定された証明書が多過ぎます。" },
            { XDW_SECURITY_PKI_ERROR.UNKNOWN, "未知のエラーです。" },
        };

        /// <summary>
        /// Japanese messages for signature-stamp error codes. The failure messages cover no open
        /// stamp case, no own stamp in the case, an expired stamp, inconsistent data, memory
        /// shortage and unexpected errors, and OK maps to a success message. Each failure message
        /// ends by stating that processing failed.
        /// </summary>
        private static readonly Dictionary<XDW_SIGNATURE_STAMP_ERROR, string> _XDW_SIGNATURE_STAMP_ERROR_MESSAGE = new Dictionary<XDW_SIGNATURE_STAMP_ERROR, string>()
        {
            { XDW_SIGNATURE_STAMP_ERROR.OK, "処理に成功しました。" },
            { XDW_SIGNATURE_STAMP_ERROR.NO_OPENING_CASE, "開いている電子印鑑ケースが無いため処理に失敗しました。" },
            { XDW_SIGNATURE_STAMP_ERROR.NO_SELFSTAMP, "電子印鑑ケースの中に自分の電子印鑑が1つも無いため処理に失敗しました。" },
            { XDW_SIGNATURE_STAMP_ERROR.OUT_OF_VALIDITY, "電子印鑑の有効期限が過ぎているため処理に失敗しました。" },
            { XDW_SIGNATURE_STAMP_ERROR.INVALID_DATA, "署名対象文書や電子印鑑ケースなどのデータが不整合のため処理に失敗しました。" },
            { XDW_SIGNATURE_STAMP_ERROR.OUT_OF_MEMORY, "メモリ不足のため処理に失敗しました。" },
            { XDW_SIGNATURE_STAMP_ERROR.UNKNOWN, "予期しないエラーのため処理に失敗しました。" },
        };

        /// <summary>
        /// Japanese text for the verification state of a signature stamp. NONE means the signature
        /// has not been verified. The other two entries mean it has been verified and then differ
        /// on whether the stamp is registered: TRUSTED says it is, NOTRUST says it is not.
        /// </summary>
        private static readonly Dictionary<XDW_SIGNATURE_STAMP_STAMP, string> _XDW_SIGNATURE_STAMP_STAMP_MESSAGE = new Dictionary<XDW_SIGNATURE_STAMP_STAMP, string>()
        {
            { XDW_SIGNATURE_STAMP_STAMP.NONE, "署名が検証されていません。" },
            { XDW_SIGNATURE_STAMP_STAMP.TRUSTED, "署名が検証されています。電子印鑑が登録されています。" },
            { XDW_SIGNATURE_STAMP_STAMP.NOTRUST, "署名が検証されています。電子印鑑が登録されていません。" },
        };

        /// <summary>
        /// Japanese text for the verification state of a stamp-signed document. NONE means not
        /// verified. NOEDIT and EDIT mean verified and then say whether the document was edited.
        /// BAD means verified but possibly broken or tampered with.
        /// </summary>
        private static readonly Dictionary<XDW_SIGNATURE_STAMP_DOC, string> _XDW_SIGNATURE_STAMP_DOC_MESSAGE = new Dictionary<XDW_SIGNATURE_STAMP_DOC, string>()
        {
            { XDW_SIGNATURE_STAMP_DOC.NONE, "署名が検証されていません。" },
            { XDW_SIGNATURE_STAMP_DOC.NOEDIT, "署名が検証されています。編集されていません。" },
            { XDW_SIGNATURE_STAMP_DOC.EDIT, "署名が検証されています。編集されています。" },
            { XDW_SIGNATURE_STAMP_DOC.BAD, "署名が検証されています。壊れているか改竄されている可能性があります。" },
        };

        /// <summary>
        /// Japanese labels for the PKI signature trust settings. They run from low through medium
        /// to high trust. The medium and high levels each come in two forms, one with local
        /// revocation checking and one with online revocation checking.
        /// </summary>
        private static readonly Dictionary<XDW_SIGNATURE_PKI_TYPE, string> _XDW_SIGNATURE_PKI_TYPE_MESSAGE = new Dictionary<XDW_SIGNATURE_PKI_TYPE, string>()
        {
            { XDW_SIGNATURE_PKI_TYPE.LOW, "証明書信頼レベル低" },
            { XDW_SIGNATURE_PKI_TYPE.MID_LOCAL, "証明書信頼レベル中 ローカル失効確認" },
            { XDW_SIGNATURE_PKI_TYPE.MID_NETWORK, "証明書信頼レベル中 オンライン失効確認" },
            { XDW_SIGNATURE_PKI_TYPE.HIGH_LOCAL, "証明書信頼レベル高 ローカル失効確認" },
            { XDW_SIGNATURE_PKI_TYPE.HIGH_NETWORK, "証明書信頼レベル高 オンライン失効確認" },
        };

        /// <summary>
        /// Japanese messages for PKI signature error codes. Beyond the codes shared with the
        /// security table, this one adds codes for auto-import flag, signing configuration, image
        /// file, signing certificate, private-key access, certificate size and argument errors.
        /// Both UNKNOWN and OK have entries, so any of these listed codes, including success,
        /// resolves to some text.
        /// </summary>
        private static readonly Dictionary<XDW_SIGNATURE_PKI_ERROR, string> _XDW_SIGNATURE_PKI_ERROR_MESSAGE = new Dictionary<XDW_SIGNATURE_PKI_ERROR, string>()
        {
            { XDW_SIGNATURE_PKI_ERROR.UNKNOWN, "未知のエラーです。" },
            { XDW_SIGNATURE_PKI_ERROR.OK, "処理に成功しました。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_PLATFORM, "実行環境が不適切です。" },
            { XDW_SIGNATURE_PKI_ERROR.WRITE_REG_ERROR, "レジストリの書き込みに失敗しました。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_TRUST_LEVEL, "設定されている信頼レベルが不正です。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_REVOKE_CHECK_TYPE, "設定されている検証方法が不正です。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_AUTO_IMPORT_CERT_FLAG, "証明書の自動登録フラグの値が不正です。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_SIGN_CONFIG, "署名の設定内容が不正です。" },
            { XDW_SIGNATURE_PKI_ERROR.NO_IMAGE_FILE, "イメージファイルが存在しません。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_SIGN_CERT, "選択されていた証明書が使えなくなりました。" },
            { XDW_SIGNATURE_PKI_ERROR.NO_SIGN_CERT, "署名証明書が選択されていません。" },
            { XDW_SIGNATURE_PKI_ERROR.NOT_USE_PRIVATE_KEY, "秘密鍵にアクセスできません。" },
            { XDW_SIGNATURE_PKI_ERROR.INVALID, "証明書が失効しています。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_SIGN, "証明書の署名が不正です。" },
            { XDW_SIGNATURE_PKI_ERROR.REVOKE_CHECK_ERROR, "証明書の失効確認ができません。" },
            { XDW_SIGNATURE_PKI_ERROR.OUT_OF_VALIDITY, "証明書が有効期間外です。" },
            { XDW_SIGNATURE_PKI_ERROR.NO_CERT, "証明書が存在しません。" },
            { XDW_SIGNATURE_PKI_ERROR.FAILURE_IMPOPT_CERT, "証明書の登録に失敗しました。" },
            { XDW_SIGNATURE_PKI_ERROR.NO_ROOT_CERT, "ルート証明書が存在しません。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_CERT_SIZE, "証明書サイズが不正です。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_ARG, "引数が不正です。" },
            { XDW_SIGNATURE_PKI_ERROR.BAD_CERT_FORMAT, "証明書フォーマットが不正です。" },
        };

        /// <summary>
        /// Japanese text for the result of checking a PKI certificate. UNKNOWN means the
        /// certificate is unverified and OK means it is valid. The other entries name the reason it
        /// failed: root missing, revocation unchecked, outside validity, outside validity at
        /// signing time, certificate or intermediate revoked, bad signature, bad key usage or
        /// undefined error.
        /// </summary>
        private static readonly Dictionary<XDW_SIGNATURE_PKI_CERT, string> _XDW_SIGNATURE_PKI_CERT_MESSAGE = new Dictionary<XDW_SIGNATURE_PKI_CERT, string>()
        {
            { XDW_SIGNATURE_PKI_CERT.UNKNOWN, "証明書は未検証です。" },
            { XDW_SIGNATURE_PKI_CERT.OK, "有効な証明書です。" },
            { XDW_SIGNATURE_PKI_CERT.NO_ROOT_CERTIFICATE, "ルート証明書が見つかりません。" },
            { XDW_SIGNATURE_PKI_CERT.NO_REVOCATION_CHECK, "証明書の失効確認ができません。" },
            { XDW_SIGNATURE_PKI_CERT.OUT_OF_VALIDITY, "有効期限外の証明書です。" },
            { XDW_SIGNATURE_PKI_CERT.OUT_OF_VALIDITY_AT_SIGNED_TIME, "証明書の有効期限が署名日時において不正です。" },
            { XDW_SIGNATURE_PKI_CERT.REVOKE_CERTIFICATE, "証明書が破棄されています。" },
            { XDW_SIGNATURE_PKI_CERT.REVOKE_INTERMEDIATE_CERTIFICATE, "中間証明書が破棄されています。" },
            { XDW_SIGNATURE_PKI_CERT.INVALID_SIGNATURE, "証明書の署名が不正です。" },
            { XDW_SIGNATURE_PKI_CERT.INVALID_USAGE, "キーの使用方法が不正です。" },
            { XDW_SIGNATURE_PKI_CERT.UNDEFINED_ERROR, "未定義のエラーです。" },
        };

        /// <summary>
        /// Japanese text for the state of a PKI-signed document. It combines whether the document
        /// was edited after signing with whether the certificate's trust could be confirmed. GOOD
        /// and MODIFIED leave trust unconfirmed, while the _TRUSTED variants confirm it. BAD covers
        /// corruption, tampering, an invalid certificate or a failure to verify.
        /// </summary>
        private static readonly Dictionary<XDW_SIGNATURE_PKI_DOC, string> _XDW_SIGNATURE_PKI_DOC_MESSAGE = new Dictionary<XDW_SIGNATURE_PKI_DOC, string>()
        {
            { XDW_SIGNATURE_PKI_DOC.UNKNOWN, "署名が検証されていません。" },
            { XDW_SIGNATURE_PKI_DOC.GOOD, "署名後に編集されていません。証明書の信頼性は確認できません。" },
            { XDW_SIGNATURE_PKI_DOC.MODIFIED, "署名後に編集されています。証明書の信頼性は確認できません。" },
            { XDW_SIGNATURE_PKI_DOC.BAD, "壊れているか改竄されている可能性があります。または、証明書が無効です。または、検証できません。" },
            { XDW_SIGNATURE_PKI_DOC.GOOD_TRUSTED, "署名後に編集されていません。証明書の信頼性は確認されています。" },
            { XDW_SIGNATURE_PKI_DOC.MODIFIED_TRUSTED, "署名後に編集されています。証明書の信頼性は確認されています。" },
        };

        /// <summary>
        /// Matches a whole string that means "on" in English wording. The (?i:...) group applies
        /// case-insensitivity only inside it, so "TRUE", "On" and "Available" all match. The
        /// anchors reject padded input, so " on" fails. In .NET, $ also matches before a final
        /// newline, so "on\n" still matches.
        /// </summary>
        public static readonly Regex reOnEn = new Regex(@"^(?i:on|true|1|available)$");
        /// <summary>
        /// Japanese counterpart of reOnEn. It keeps on, true and 1 but accepts 有効 and オン in place
        /// of "available". The case-insensitive flag changes nothing for the Japanese characters,
        /// so 有効 is matched only exactly as written.
        /// </summary>
        public static readonly Regex reOnJa = new Regex(@"^(?i:on|true|1|有効|オン)$");
        /// <summary>
        /// Matches a whole string that means "off" in English wording. The optional [ _] lets
        /// "notavailable", "not available" and "NOT_AVAILABLE" match, while "not-available" does
        /// not. Because the anchors require the whole string, "available" matches only reOnEn and
        /// "notavailable" matches only this pattern. The on and off word sets are disjoint, so no
        /// input matches both patterns of one language.
        /// </summary>
        public static readonly Regex reOffEn = new Regex(@"^(?i:off|false|0|not[ _]?available)$");
        /// <summary>
        /// Japanese counterpart of reOffEn, accepting off, false, 0, 無効 and オフ. Its set of words is
        /// disjoint from reOnJa's, so an input matches at most one of the two Japanese patterns.
        /// </summary>
        public static readonly Regex reOffJa = new Regex(@"^(?i:off|false|0|無効|オフ)$");
        #endregion

        #region 正規表現 定義
        /// <summary>
        /// True when the first character of the input is an underscore; nothing after it is
        /// examined. An empty string does not match.
        /// </summary>
        private static readonly Regex reStartIsUnderScore = new Regex(@"^_");
        /// <summary>
        /// True when the input begins with a digit. In .NET without the ECMAScript option, \d
        /// matches any Unicode decimal digit, so a full-width "１" at the start also matches. An
        /// empty string does not match.
        /// </summary>
        private static readonly Regex reStartIsNumeric = new Regex(@"^\d");
        #endregion
    }
}
