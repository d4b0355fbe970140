/*
 * Lists which attribute names each annotation type and each page-form type exposes. It also
 * answers lookups against static tables: attributes that may hold Unicode strings, default values
 * for annotation attributes, and document summary property names. It converts colour codes between
 * BGR, RGB and System.Drawing.Color. It wraps native XDW calls, and those wrappers share one
 * shape: convert managed arguments with conv or ConvAlloc, call the underscore-prefixed native
 * entry point, and copy a ref result back only when the call returns SUCCEEDED. Native return
 * codes pass through unchanged, so callers must check the int result themselves. Many wrappers
 * come in pairs that differ only in the native function called and in whether strings are
 * converted as ANSI or Unicode.
 */
namespace BelvoRo{
using System;
using System.Drawing;
using System.Reflection;
using System.Text;

    public static partial class DocuWorksAPI {

        // Get an attribute name list in an annotation.
        public static XDW_ATN[] getAttributeNameList(XDW_AID annotationId) {
            // Each case calls a builder that allocates a fresh array, so a caller may sort or
            // change the result without affecting later calls. Any XDW_AID value not listed,
            // including one cast from an arbitrary int, falls to the default instead of throwing.
            switch (annotationId) {
                case XDW_AID.TEXT: return getAttributeNameListForText();
                case XDW_AID.LINK: return getAttributeNameListForLink();
                case XDW_AID.FUSEN: return getAttributeNameListForFusen();
                case XDW_AID.STRAIGHTLINE: return getAttributeNameListForStraightLine();
                case XDW_AID.RECTANGLE: return getAttributeNameListForRectangle();
                case XDW_AID.ARC: return getAttributeNameListForArc();
                case XDW_AID.STAMP: return getAttributeNameListForStamp();
                case XDW_AID.MARKER: return getAttributeNameListForMarker();
                case XDW_AID.POLYGON: return getAttributeNameListForPolygon();
                case XDW_AID.OLE: return getAttributeNameListForOle();
                case XDW_AID.BITMAP: return getAttributeNameListForBitmap();
                case XDW_AID.RECEIVEDSTAMP: return getAttributeNameListForReceivedStamp();
                case XDW_AID.TITLE: return getAttributeNameListForTitle();
                case XDW_AID.CUSTOM: return getAttributeNameListForCustom();
                case XDW_AID.GROUP: return getAttributeNameListForGroup();
                // The result is an empty array rather than null, so callers can loop over it
                // without a null check.
                default: return new XDW_ATN[0];
            }
        }
        /// <summary>
        /// Text has the widest list: the shared font group, background colour, wrapping, direction
        /// and orientation, line and character spacing, four margins and automatic height. It ends
        /// with HorPos, VerPos, Width and Height, which appear in every annotation list here.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForText() { return new XDW_ATN[]
            { XDW_ATN.Text,
              XDW_ATN.FontName,
              XDW_ATN.FontStyle,
              XDW_ATN.FontStyleItalic,
              XDW_ATN.FontStyleBold,
              XDW_ATN.FontStyleUnderline,
              XDW_ATN.FontStyleStrikeOut,
              XDW_ATN.FontSize,
              XDW_ATN.ForeColor,
              XDW_ATN.FontPitchAndFamily,
              XDW_ATN.FontPitch,
              XDW_ATN.FontFamily,
              XDW_ATN.FontCharSet,
              XDW_ATN.BackColor,
              XDW_ATN.WordWrap,
              XDW_ATN.TextDirection,
              XDW_ATN.TextOrientation,
              XDW_ATN.LineSpace,
              XDW_ATN.TextSpacing,
              XDW_ATN.TextTopMargin,
              XDW_ATN.TextLeftMargin,
              XDW_ATN.TextBottomMargin,
              XDW_ATN.TextRightMargin,
              XDW_ATN.TextAutoResizeHeight,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// A link lists caption and display flags, then the target attributes for each kind of
        /// link: URL, document path and page, other file, and mail address. It also has the same
        /// font group as text, but no background colour or margins.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForLink() { return new XDW_ATN[]
            { XDW_ATN.Caption,
              XDW_ATN.ShowIcon,
              XDW_ATN.Invisible,
              XDW_ATN.AutoResize,
              XDW_ATN.Tooltip,
              XDW_ATN.Tooltip_String,
              XDW_ATN.LinkType,
              XDW_ATN.Url,
              XDW_ATN.XdwPath,
              XDW_ATN.XdwPath_Relative,
              XDW_ATN.XdwLink,
              XDW_ATN.PageFrom,
              XDW_ATN.XdwNameInXbd,
              XDW_ATN.XdwPage,
              XDW_ATN.LinkAtn_Title,
              XDW_ATN.OtherFilePath,
              XDW_ATN.OtherFilePath_Relative,
              XDW_ATN.MailAddress,
              XDW_ATN.FontName,
              XDW_ATN.FontStyle,
              XDW_ATN.FontStyleItalic,
              XDW_ATN.FontStyleBold,
              XDW_ATN.FontStyleUnderline,
              XDW_ATN.FontStyleStrikeOut,
              XDW_ATN.FontSize,
              XDW_ATN.ForeColor,
              XDW_ATN.FontPitchAndFamily,
              XDW_ATN.FontPitch,
              XDW_ATN.FontFamily,
              XDW_ATN.FontCharSet,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// The sticky-note list uses its own fill name, FillColorFusen, not the FillColor used by
        /// rectangle, arc and polygon. Code that sets fill colour for several types therefore has
        /// to choose the name per type.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForFusen() { return new XDW_ATN[]
            { XDW_ATN.FillColorFusen,
              XDW_ATN.AutoResize,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// A straight line has no fill attributes. Besides its bounding box it has a start point
        /// (HorPosStart, VerPosStart), a vector (HorVec, VerVec), and Points.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForStraightLine() { return new XDW_ATN[]
            { XDW_ATN.BorderWidth,
              XDW_ATN.BorderColor,
              XDW_ATN.BorderTransparent,
              XDW_ATN.ArrowheadType,
              XDW_ATN.ArrowheadStyle,
              XDW_ATN.Points,
              XDW_ATN.BorderType,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height,
              XDW_ATN.HorVec,
              XDW_ATN.VerVec,
              XDW_ATN.HorPosStart,
              XDW_ATN.VerPosStart
            };
        }
        /// <summary>
        /// The rectangle and arc builders return the same ten names in the same order. Nothing
        /// links the two arrays, so editing one does not change the other.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForRectangle() { return new XDW_ATN[]
            { XDW_ATN.BorderStyle,
              XDW_ATN.BorderWidth,
              XDW_ATN.BorderColor,
              XDW_ATN.FillStyle,
              XDW_ATN.FillColor,
              XDW_ATN.FillTransparent,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// The trailing comma after Height is accepted by C# in an array initializer and adds no
        /// element.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForArc() { return new XDW_ATN[]
            { XDW_ATN.BorderStyle,
              XDW_ATN.BorderWidth,
              XDW_ATN.BorderColor,
              XDW_ATN.FillStyle,
              XDW_ATN.FillColor,
              XDW_ATN.FillTransparent,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height,
            };
        }
        /// <summary>
        /// A stamp has a border colour, top and bottom text fields, and a set of date attributes:
        /// style, basis year, year, month and day fields, format, order, and the stamp date itself.
        /// It has no font or fill attributes.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForStamp() { return new XDW_ATN[]
            { XDW_ATN.BorderColor,
              XDW_ATN.TopField,
              XDW_ATN.BottomField,
              XDW_ATN.DateStyle,
              XDW_ATN.BasisYearStyle,
              XDW_ATN.BasisYear,
              XDW_ATN.DateField_FirstChar,
              XDW_ATN.YearField,
              XDW_ATN.MonthField,
              XDW_ATN.DayField,
              XDW_ATN.DateFormat,
              XDW_ATN.DateOrder,
              XDW_ATN.StampDate,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// A marker takes the stroke attributes of a straight line (colour, width, transparency,
        /// Points). It has no arrowhead, border type, start point or vector attributes.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForMarker() { return new XDW_ATN[]
            { XDW_ATN.BorderColor,
              XDW_ATN.BorderWidth,
              XDW_ATN.BorderTransparent,
              XDW_ATN.Points,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// Polygon is the only annotation list with Close. It is also the only one with both fill
        /// and arrowhead attributes.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForPolygon() { return new XDW_ATN[]
            { XDW_ATN.BorderStyle,
              XDW_ATN.BorderWidth,
              XDW_ATN.BorderColor,
              XDW_ATN.Close,
              XDW_ATN.FillStyle,
              XDW_ATN.FillColor,
              XDW_ATN.FillTransparent,
              XDW_ATN.ArrowheadType,
              XDW_ATN.ArrowheadStyle,
              XDW_ATN.Points,
              XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// OLE, bitmap, received stamp, title, custom and group annotations each expose only the
        /// four placement attributes in this class.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForOle() { return new XDW_ATN[]
            { XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// Placement only, the same four names as the OLE list.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForBitmap() { return new XDW_ATN[]
            { XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// Placement only, so no received-stamp text or date attributes are listed here.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForReceivedStamp() { return new XDW_ATN[]
            { XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// Placement only, the same four names as the OLE list.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForTitle() { return new XDW_ATN[]
            { XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// Placement only, so any attributes specific to a custom annotation are not listed by this
        /// class.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForCustom() { return new XDW_ATN[]
            { XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }
        /// <summary>
        /// A group exposes only its combined placement here, not the attributes of its members.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForGroup() { return new XDW_ATN[]
            { XDW_ATN.HorPos,
              XDW_ATN.VerPos,
              XDW_ATN.Width,
              XDW_ATN.Height
            };
        }


        // Get an attribute name list in a page form.
        public static XDW_ATN[] getAttributeNameList(XDW_PAGE_FORM pageFormType) {
            // This works like the annotation switch: each call returns a new array, and an
            // unlisted page-form value gives an empty one.
            switch (pageFormType) {
                case XDW_PAGE_FORM.HEADER: return getAttributeNameListForHeader();
                case XDW_PAGE_FORM.FOOTER: return getAttributeNameListForFooter();
                case XDW_PAGE_FORM.TOPIMAGE: return getAttributeNameListForTopImage();
                case XDW_PAGE_FORM.BOTTOMIMAGE: return getAttributeNameListForBottomImage();
                case XDW_PAGE_FORM.PAGENUMBER: return getAttributeNameListForPageNumber();
                default: return new XDW_ATN[0];
            }
        }
        /// <summary>
        /// The header and footer builders return the same twenty names in the same order. They are
        /// separate arrays, so an edit must be made to both.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForHeader() { return new XDW_ATN[]
            { XDW_ATN.Text,
              XDW_ATN.FontName,
              XDW_ATN.FontStyle,
              XDW_ATN.FontStyleItalic,
              XDW_ATN.FontStyleBold,
              XDW_ATN.FontStyleUnderline,
              XDW_ATN.FontStyleStrikeOut,
              XDW_ATN.FontSize,
              XDW_ATN.ForeColor,
              XDW_ATN.FontPitchAndFamily,
              XDW_ATN.FontPitch,
              XDW_ATN.FontFamily,
              XDW_ATN.FontCharSet,
              XDW_ATN.BackColor,
              XDW_ATN.Alignment,
              XDW_ATN.TopBottomMargin,
              XDW_ATN.LeftRightMargin,
              XDW_ATN.PageRange,
              XDW_ATN.BeginningPage,
              XDW_ATN.EndingPage
            };
        }
        private static XDW_ATN[] getAttributeNameListForFooter() { return new XDW_ATN[]
            { XDW_ATN.Text,
              XDW_ATN.FontName,
              XDW_ATN.FontStyle,
              XDW_ATN.FontStyleItalic,
              XDW_ATN.FontStyleBold,
              XDW_ATN.FontStyleUnderline,
              XDW_ATN.FontStyleStrikeOut,
              XDW_ATN.FontSize,
              XDW_ATN.ForeColor,
              XDW_ATN.FontPitchAndFamily,
              XDW_ATN.FontPitch,
              XDW_ATN.FontFamily,
              XDW_ATN.FontCharSet,
              XDW_ATN.BackColor,
              XDW_ATN.Alignment,
              XDW_ATN.TopBottomMargin,
              XDW_ATN.LeftRightMargin,
              XDW_ATN.PageRange,
              XDW_ATN.BeginningPage,
              XDW_ATN.EndingPage
            };
        }
        /// <summary>
        /// The top and bottom image lists are identical. They have ImageFile and Zoom instead of
        /// the text and font group, plus the alignment, margin and page-range attributes shared by
        /// all page forms.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForTopImage() { return new XDW_ATN[]
            { XDW_ATN.ImageFile,
              XDW_ATN.Zoom,
              XDW_ATN.Alignment,
              XDW_ATN.TopBottomMargin,
              XDW_ATN.LeftRightMargin,
              XDW_ATN.PageRange,
              XDW_ATN.BeginningPage,
              XDW_ATN.EndingPage
            };
        }
        private static XDW_ATN[] getAttributeNameListForBottomImage() { return new XDW_ATN[]
            { XDW_ATN.ImageFile,
              XDW_ATN.Zoom,
              XDW_ATN.Alignment,
              XDW_ATN.TopBottomMargin,
              XDW_ATN.LeftRightMargin,
              XDW_ATN.PageRange,
              XDW_ATN.BeginningPage,
              XDW_ATN.EndingPage
            };
        }
        /// <summary>
        /// The page number list is the header list with VerPosition added before Alignment and
        /// StartingNumber and Digit added before the page-range attributes.
        /// </summary>
        private static XDW_ATN[] getAttributeNameListForPageNumber() { return new XDW_ATN[]
            { XDW_ATN.Text,
              XDW_ATN.FontName,
              XDW_ATN.FontStyle,
              XDW_ATN.FontStyleItalic,
              XDW_ATN.FontStyleBold,
              XDW_ATN.FontStyleUnderline,
              XDW_ATN.FontStyleStrikeOut,
              XDW_ATN.FontSize,
              XDW_ATN.ForeColor,
              XDW_ATN.FontPitchAndFamily,
              XDW_ATN.FontPitch,
              XDW_ATN.FontFamily,
              XDW_ATN.FontCharSet,
              XDW_ATN.BackColor,
              XDW_ATN.VerPosition,
              XDW_ATN.Alignment,
              XDW_ATN.TopBottomMargin,
              XDW_ATN.LeftRightMargin,
              XDW_ATN.StartingNumber,
              XDW_ATN.Digit,
              XDW_ATN.PageRange,
              XDW_ATN.BeginningPage,
              XDW_ATN.EndingPage
            };
        }


        // Is the specified attribute name a user defined string that is allowed to be set for a unicode character encoding document?
        public static bool isAttributeConfigurableUnicodeString(XDW_ATN attributeName) {
            // Only the presence of the key matters; any value stored against it is never read.
            return _XDW_ATN_CONFIGURABLE_UNICODE_STRING.ContainsKey(attributeName);
        }

        // Get a default value of an annotation attribute.
        public static string getAnnotationAttributeDefaultValue(XDW_AID annotationType, XDW_ATN attributeName) {
            // Both levels are checked before indexing, so the indexer is never reached with a
            // missing annotation type or attribute.
            if ((_XDW_ANNOTATION_ATTRIBUTE_DEFAULT_VALUE.ContainsKey(annotationType))
                && (_XDW_ANNOTATION_ATTRIBUTE_DEFAULT_VALUE[annotationType].ContainsKey(attributeName))) {
                return _XDW_ANNOTATION_ATTRIBUTE_DEFAULT_VALUE[annotationType][attributeName];
            }
            else {
                // Null means no default is recorded for this type and attribute pair, and callers
                // have to handle it.
                return null;
            }
        }

        // Is the specified document attribute summary property?
        public static bool isDocumentAttributeSummaryPropertyName(string propertyName) {
            // The answer depends only on whether the name is a key in _XDW_STRING_TO_PROP; the
            // mapped value is ignored.
            return _XDW_STRING_TO_PROP.ContainsKey(propertyName);
        }


        // utility methods

        public static int ConvertColorCode_BGR_to_RGB(int colorBGR) {
            // The masks select the high, middle and low bytes of the low 24 bits, so any bits
            // above them are dropped. The low and high bytes trade places and the middle byte
            // stays. For example, with a low byte of 0x40 and a middle byte of 0x80, red becomes
            // 0x40 and green 0x80.
            int blue  = (colorBGR & 16711680) >> _XDW_SIZEOF_PKIMODULENAME;
            int green = (colorBGR & 65280   ) >> 8;
            int red   = (colorBGR & 255     );
            return (int)(red << _XDW_SIZEOF_PKIMODULENAME | green << 8 | blue);
        }

        /// <summary>
        /// This mirrors ConvertColorCode_BGR_to_RGB with the roles of the low and high bytes named
        /// the other way round. It uses the same shift constant, _XDW_SIZEOF_PKIMODULENAME, for
        /// both the extraction and the placement.
        /// </summary>
        public static int ConvertColorCode_RGB_to_BGR(int colorRGB) {
            int red   = (colorRGB & 16711680) >> _XDW_SIZEOF_PKIMODULENAME;
            int green = (colorRGB & 65280   ) >> 8;
            int blue  = (colorRGB & 255     );
            return (int)(blue << _XDW_SIZEOF_PKIMODULENAME | green << 8 | red);
        }

        /// <summary>
        /// The three-argument Color.FromArgb gives a fully opaque colour; nothing from the input's
        /// top byte reaches the alpha channel.
        /// </summary>
        public static System.Drawing.Color ConvertColorCode_RGB_to_Color(int colorRGB) {
            int red   = (colorRGB & 16711680) >> _XDW_SIZEOF_PKIMODULENAME;
            int green = (colorRGB & 65280   ) >> 8;
            int blue  = (colorRGB & 255     );
            return System.Drawing.Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Alpha is discarded. R, G and B are placed with the same shift constant that
        /// ConvertColorCode_RGB_to_Color uses to read them back.
        /// </summary>
        public static int ConvertColorCode_Color_to_RGB(System.Drawing.Color color) {
            return (int)(color.R <<_XDW_SIZEOF_PKIMODULENAME | color.G << 8 | color.B);
        }


        // Get an information on application.
        public static int
        XDW_GetInformation(XDW_GI id, ref string value) {
            // The builder starts empty and is sized only after the first native call has reported
            // the required length.
            System.Text.StringBuilder dest = new System.Text.StringBuilder();
            // The first call passes a null buffer with size 0 to get the required length. A
            // negative result is an error code and is returned as is, leaving value untouched.
            int length = _XDW_GetInformation((int)id, null, 0, IntPtr.Zero);
            if (length < 0) return length;
            dest.Capacity = length; // Mono marshals a builder back whole only when it is one chunk
            // Raising Length pads the builder with '\0' characters. The native call then receives
            // a buffer of exactly length characters, and that same number is passed as its size.
            dest.Length = length;
            // The second call fills dest. Only its sign is checked; the count it returns is not
            // used further.
            length = _XDW_GetInformation((int)id, dest, dest.Length, IntPtr.Zero);
            if (length < 0) return length;
            // value is assigned only on success. The method then returns 0, not the length
            // reported by the native call.
            value = dest.ToString();
            return 0;
        }

        // Get an information on application.
        public static int
        XDW_GetInformationW(XDW_GI id, ref string value) {
            // This uses the same two-call pattern as XDW_GetInformation, against the
            // wide-character entry point.
            System.Text.StringBuilder dest = new System.Text.StringBuilder();
            int length = _XDW_GetInformationW((int)id, null, 0, IntPtr.Zero);
            if (length < 0) return length;
            dest.Capacity = length; // Mono marshals a builder back whole only when it is one chunk
            dest.Length = length;
            length = _XDW_GetInformationW((int)id, dest, dest.Length, IntPtr.Zero);
            if (length < 0) return length;
            value = dest.ToString();
            return 0;
        }

        // Merge XDW document.
        public static int
        XDW_MergeXdwFiles(
            string[] documentInputFileNames,
            string documentOutputFileName
        ) {
            // ConvAlloc converts the input names using the ANSI option and exposes the result
            // through Pointer, which is passed together with the array length. The using block
            // disposes ConvAlloc only after the native call has returned.
            using (ConvAlloc pDocumentInputFileNames = new ConvAlloc(documentInputFileNames, ConvAlloc.OPTION_STRING.Ansi)) {
                return _XDW_MergeXdwFiles(
                    pDocumentInputFileNames.Pointer,
                    documentInputFileNames.Length,
                    documentOutputFileName,
                    IntPtr.Zero
                );
            }
        }

        // Merge XDW document.
        public static int
        XDW_MergeXdwFilesW(
            string[] documentInputFileNames,
            string documentOutputFileName
        ) {
            // This is identical to XDW_MergeXdwFiles except that the names are converted with the
            // Unicode option and the W entry point is called.
            using (ConvAlloc pDocumentInputFileNames = new ConvAlloc(documentInputFileNames, ConvAlloc.OPTION_STRING.Unicode)) {
                return _XDW_MergeXdwFilesW(
                    pDocumentInputFileNames.Pointer,
                    documentInputFileNames.Length,
                    documentOutputFileName,
                    IntPtr.Zero
                );
            }
        }

        // Optimize XDW document.
        public static int
        XDW_OptimizeDocument(
            string documentInputFileName,
            string documentOutputFileName
        ) {
            // Both file names go straight to the native declaration; no conversion happens in this
            // method.
            return _XDW_OptimizeDocument(
                documentInputFileName,
                documentOutputFileName,
                IntPtr.Zero
            );
        }

        // Optimize XDW document.
        public static int
        XDW_OptimizeDocumentW(
            string documentInputFileName,
            string documentOutputFileName
        ) {
            return _XDW_OptimizeDocumentW(
                documentInputFileName,
                documentOutputFileName,
                IntPtr.Zero
            );
        }

        // Get information related to the root folder of a linked XDW document.
        public static int
        XDW_GetLinkRootFolderInformation(
            int order,
            ref XDW_LINKROOTFOLDER_INFO linkRootFolderInfo
        ) {
            // The caller's struct is converted to the native-facing struct, so any fields the
            // caller set are passed in. It is overwritten only when the result is SUCCEEDED; on
            // failure it keeps its earlier contents.
            _XDW_LINKROOTFOLDER_INFO linkRootFolderInfo_x86 = conv(linkRootFolderInfo);
            int returnValue = _XDW_GetLinkRootFolderInformation(
                order,
                ref linkRootFolderInfo_x86,
                IntPtr.Zero
            );
            if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) linkRootFolderInfo = conv(linkRootFolderInfo_x86);
            return returnValue;
        }

        // Get information related to the root folder of a linked XDW document.
        public static int
        XDW_GetLinkRootFolderInformationW(
            int order,
            ref XDW_LINKROOTFOLDER_INFO linkRootFolderInfo
        ) {
            // The "unicode" argument selects the conv overload that yields
            // _XDW_LINKROOTFOLDER_INFOW. The conversion back on success uses the overload that
            // takes that type.
            _XDW_LINKROOTFOLDER_INFOW linkRootFolderInfo_x86 = conv(linkRootFolderInfo, "unicode");
            int returnValue = _XDW_GetLinkRootFolderInformationW(
                order,
                ref linkRootFolderInfo_x86,
                IntPtr.Zero
            );
            if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) linkRootFolderInfo = conv(linkRootFolderInfo_x86);
            return returnValue;
        }

        // Get the number of root folders of a linked XDW document.
        public static int
        XDW_GetLinkRootFolderNumber() {
            // The count is returned as the native call reports it, with no conversion.
            return _XDW_GetLinkRootFolderNumber(
                IntPtr.Zero
            );
        }

        // Get the number of root folders of a linked XDW document.
        public static int
        XDW_GetLinkRootFolderNumberW() {
            return _XDW_GetLinkRootFolderNumberW(
                IntPtr.Zero
            );
        }

        // Finalize the XDW API library.
        public static int
        XDW_Finalize() {
            // The native result is returned directly; this class keeps no state of its own that is
            // reset here.
            return _XDW_Finalize(
                IntPtr.Zero
            );
        }


        // Open XDW document.
        public static int
        XDW_OpenDocumentHandle(
            string documentFileName,
            ref XDW_DOCUMENT_HANDLE documentHandle,
            XDW_OPEN_MODE_EX openMode
        ) {
            // The current handle value is converted and passed by ref, so the native call can
            // write the opened handle into it.
            _XDW_DOCUMENT_HANDLE documentHandle_x86 = conv(documentHandle);
            _XDW_OPEN_MODE_EX openMode_x86 = conv(openMode);

            // The open mode reaches the native call through ConvAlloc's Pointer, built from
            // openMode. The using block keeps ConvAlloc alive until the call has returned and
            // disposes it even if the call throws.
            using (ConvAlloc pOpenMode_x86 = new ConvAlloc(openMode)) {
                int returnValue = _XDW_OpenDocumentHandle(
                    documentFileName,
                    ref documentHandle_x86,
                    pOpenMode_x86.Pointer
                );
                // The handle is copied back only on SUCCEEDED. On any error code the caller's
                // handle keeps its earlier value and does not refer to an open document.
                if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) documentHandle = conv(documentHandle_x86);
                return returnValue;
            }
        }

        // Open XDW document.
        public static int
        XDW_OpenDocumentHandleW(
            string documentFileName,
            ref XDW_DOCUMENT_HANDLE documentHandle,
            XDW_OPEN_MODE_EX openMode
        ) {
            // This uses the same conversion and copy-back steps as XDW_OpenDocumentHandle; only
            // the native entry point differs.
            _XDW_DOCUMENT_HANDLE documentHandle_x86 = conv(documentHandle);
            _XDW_OPEN_MODE_EX openMode_x86 = conv(openMode);

            using (ConvAlloc pOpenMode_x86 = new ConvAlloc(openMode)) {
                int returnValue = _XDW_OpenDocumentHandleW(
                    documentFileName,
                    ref documentHandle_x86,
                    pOpenMode_x86.Pointer
                );
                if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) documentHandle = conv(documentHandle_x86);
                return returnValue;
            }
        }

        // Open XDW document.
        public static int
        XDW_OpenDocumentHandleEx(
            string documentFileName,
            ref XDW_DOCUMENT_HANDLE documentHandle,
            XDW_OPEN_MODE_EX openMode
        ) {
            // This uses the same conversion and copy-back steps as XDW_OpenDocumentHandle, calling
            // the Ex entry point.
            _XDW_DOCUMENT_HANDLE documentHandle_x86 = conv(documentHandle);
            _XDW_OPEN_MODE_EX openMode_x86 = conv(openMode);

            using (ConvAlloc pOpenMode_x86 = new ConvAlloc(openMode)) {
                int returnValue = _XDW_OpenDocumentHandleEx(
                    documentFileName,
                    ref documentHandle_x86,
                    pOpenMode_x86.Pointer
                );
                if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) documentHandle = conv(documentHandle_x86);
                return returnValue;
            }
        }

        // Open XDW document.
        public static int
        XDW_OpenDocumentHandleExW(
            string documentFileName,
            ref XDW_DOCUMENT_HANDLE documentHandle,
            XDW_OPEN_MODE_EX openMode
        ) {
            // This uses the same conversion and copy-back steps as XDW_OpenDocumentHandle, calling
            // the ExW entry point.
            _XDW_DOCUMENT_HANDLE documentHandle_x86 = conv(documentHandle);
            _XDW_OPEN_MODE_EX openMode_x86 = conv(openMode);

            using (ConvAlloc pOpenMode_x86 = new ConvAlloc(openMode)) {
                int returnValue = _XDW_OpenDocumentHandleExW(
                    documentFileName,
                    ref documentHandle_x86,
                    pOpenMode_x86.Pointer
                );
                if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) documentHandle = conv(documentHandle_x86);
                return returnValue;
            }
        }

        // Close XDW document.
        public static int
        XDW_CloseDocumentHandle(
            XDW_DOCUMENT_HANDLE documentHandle
        ) {
            // The managed handle is converted for the call. Nothing here clears or marks it
            // afterwards, whatever result the native call returns.
            return _XDW_CloseDocumentHandle(
                conv(documentHandle),
                IntPtr.Zero
            );
        }

        // Save XDW document.
        public static int
        XDW_SaveDocument(
            XDW_DOCUMENT_HANDLE documentHandle
        ) {
            // The native result is returned unchanged. Failing to save does not close the handle
            // in this method.
            return _XDW_SaveDocument(
                conv(documentHandle),
                IntPtr.Zero
            );
        }

        // Get document information.
        public static int
        XDW_GetDocumentInformation(
            XDW_DOCUMENT_HANDLE documentHandle,
            ref XDW_DOCUMENT_INFO documentInfo
        ) {
            // Both the handle and the caller's info struct are converted. The struct is replaced
            // only on SUCCEEDED.
            _XDW_DOCUMENT_HANDLE documentHandle_x86 = conv(documentHandle);
            _XDW_DOCUMENT_INFO documentInfo_x86 = conv(documentInfo);

            int returnValue = _XDW_GetDocumentInformation(
                documentHandle_x86,
                ref documentInfo_x86
            );
            if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) documentInfo = conv(documentInfo_x86);
            return returnValue;
        }

        // Get document information.
        public static int
        XDW_GetDocumentInformation(
            XDW_DOCUMENT_HANDLE documentHandle,
            ref XDW_DOCUMENT_INFO_V10 documentInfo
        ) {
            // The V10 struct converts to _XDW_DOCUMENT_INFO_V10, and C# overload resolution picks
            // the _XDW_GetDocumentInformation declaration that takes that type.
            _XDW_DOCUMENT_HANDLE documentHandle_x86 = conv(documentHandle);
            _XDW_DOCUMENT_INFO_V10 documentInfo_x86 = conv(documentInfo);

            int returnValue = _XDW_GetDocumentInformation(
                documentHandle_x86,
                ref documentInfo_x86
            );
            if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) documentInfo = conv(documentInfo_x86);
            return returnValue;
        }

        // Get full text.
        public static int
        XDW_GetFullText(
            XDW_DOCUMENT_HANDLE documentHandle,
            string fullTextOutputFileName
        ) {
            // The text is written to the named output file by the native call, and its return code
            // is passed back.
            return _XDW_GetFullText(
                conv(documentHandle),
                fullTextOutputFileName,
                IntPtr.Zero
            );
        }

        // Get full text.
        public static int
        XDW_GetFullTextW(
            XDW_DOCUMENT_HANDLE documentHandle,
            string fullTextOutputFileName
        ) {
            return _XDW_GetFullTextW(
                conv(documentHandle),
                fullTextOutputFileName,
                IntPtr.Zero
            );
        }

        // Succeed attribute.
        public static int
        XDW_SucceedAttribute(
            XDW_DOCUMENT_HANDLE documentHandle,
            string documentFileName,
            int documentNo,
            XDW_SUCCESSION succession
        ) {
            // The succession enum is cast to int for the native call. documentNo is passed without
            // any range check.
            return _XDW_SucceedAttribute(
                conv(documentHandle),
                documentFileName,
                documentNo,
                (int)succession,
                IntPtr.Zero
            );
        }

        // Succeed attribute.
        public static int
        XDW_SucceedAttributeW(
            XDW_DOCUMENT_HANDLE documentHandle,
            string documentFileName,
            int documentNo,
            XDW_SUCCESSION succession
        ) {
            // This is the same as XDW_SucceedAttribute except that the wide-character entry point
            // is called.
            return _XDW_SucceedAttributeW(
                conv(documentHandle),
                documentFileName,
                documentNo,
                (int)succession,
                IntPtr.Zero
            );
        }

        // Get page information.
        public static int
        XDW_GetPageInformation(
            XDW_DOCUMENT_HANDLE documentHandle,
            int pageNo,
            ref XDW_PAGE_INFO_EX pageInfo
        ) {
            // pageNo is passed without a range check. The caller's page info is replaced only when
            // the native call returns SUCCEEDED.
            _XDW_DOCUMENT_HANDLE documentHandle_x86 = conv(documentHandle);
            _XDW_PAGE_INFO_EX pageInfo_x86 = conv(pageInfo);

            int returnValue = _XDW_GetPageInformation(
                documentHandle_x86,
                pageNo,
                ref pageInfo_x86
            );
            if (returnValue == (int)XDWAPI_RESULT.SUCCEEDED) pageInfo = conv(pageInfo_x86);
            return returnValue;
        }


    }  // Class DocuWorksAPI
}  // Namespace
