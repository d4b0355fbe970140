/*
 * Holds the DocuWorks API constant sets as enums nested in the static partial class DocuWorksAPI.
 * They cover annotation attribute ids, attribute value types, colors, compression and creation
 * modes, progress states, error codes, font settings and OCR options. Most sets come in pairs: an
 * English-named enum and a _JA enum whose members share numbers, so a cast through int turns a
 * value into its Japanese label, for example (XDW_COLOR_JA)(int)XDW_COLOR.RED gives 赤. The
 * per-annotation enums XDW_ATN_LINK through XDW_ATN_TITLE all draw their numbers from the one id
 * space named in XDW_ATN_JA, so an id means the same attribute in every annotation kind. The enums
 * hold no state and no logic.
 */
namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        #region PHPファイルからフォーマットして取り出したもの

        /// <summary>
        /// Gives each attribute id from 0 to 104 one Japanese label, with no gaps, so any id from
        /// the per-annotation enums below can be cast here for display. For example,
        /// XDW_ATN_TEXT.FontSize is 3 and (XDW_ATN_JA)3 is フォントサイズ. An id above 104 still casts
        /// without error, but it has no name, so ToString returns the digits.
        /// </summary>
        public enum XDW_ATN_JA
        {
            テキスト = 0,
            フォント名 = 1,
            フォントスタイル = 2,
            フォントサイズ = 3,
            文字色 = 4,
            フォントのピッチとファミリー = 5,
            フォントの文字セット = 6,
            背景色 = 7,
            リンクボタンのタイトル = 8,
            URL = 9,
            DocuWorksファイルのパス = 10,
            アイコンの表示 = 11,
            リンクの種類 = 12,
            リンク先のDocuWorksファイルのページ番号 = 13,
            ツールチップの表示 = 14,
            ツールチップ = 15,
            DocuWorksファイルのパスのタイプ = 16,
            リンク先の指定 = 17,
            リンクアノテーションのタイトル = 18,
            その他のファイルのパス = 19,
            その他のファイルのパスのタイプ = 20,
            メールアドレス = 21,
            線の表示 = 22,
            線の太さ = 23,
            線の色 = 24,
            線の透過 = 25,
            線の種類 = 26,
            塗りつぶし = 27,
            塗りつぶしの色 = 28,
            塗りつぶしの透過 = 29,
            直線の矢印の種類 = 30,
            直線の矢印のスタイル = 31,
            テキストの折り返し = 32,
            テキストの書字方向 = 33,
            テキストの回転角度 = 34,
            テキストの行間 = 35,
            自動サイズ調整 = 36,
            リンクボタンの表示 = 37,
            リンク先ページの指定 = 38,
            リンク先の内部DocuWorksドキュメント名 = 39,
            上欄のテキスト = 40,
            下欄のテキスト = 41,
            日付設定 = 42,
            日付欄の年 = 43,
            日付欄の月 = 44,
            日付欄の日 = 45,
            基準年設定 = 46,
            日付設定の基準年 = 47,
            日付欄の先頭1文字 = 48,
            横位置 = 49,
            左右マージン = 50,
            上下マージン = 51,
            縦位置 = 52,
            開始番号 = 53,
            桁数 = 54,
            ページ範囲 = 55,
            開始ページ = 56,
            終了ページ = 57,
            表示倍率 = 58,
            画像ファイル = 59,
            座標データ = 60,
            日付の書式設定 = 61,
            年月日の表示順 = 62,
            テキストの文字間隔 = 63,
            テキストの上マージン = 64,
            テキストの左マージン = 65,
            テキストの下マージン = 66,
            テキストの右マージン = 67,
            テキストの高さ自動調整 = 68,
            GUID = 69,
            /// <summary>
            /// Ids 80 to 83 are the position and size attributes that every per-annotation enum
            /// below carries, as HorPos, VerPos, Width and Height.
            /// </summary>
            カスタムデータ = 70,
            多角形のタイプ = 71,
            フォントスタイルイタリック = 72,
            フォントスタイルボールド = 73,
            フォントスタイル下線 = 74,
            フォントスタイル取り消し線 = 75,
            フォントのピッチ = 76,
            フォントのファミリー = 77,
            付箋の色 = 78,
            日付印の日付 = 79,
            X座標 = 80,
            Y座標 = 81,
            幅 = 82,
            高さ = 83,
            X座標右 = 84,
            Y座標下 = 85,
            X座標原点 = 86,
            Y座標原点 = 87,
            X座標ページ基準 = 88,
            Y座標ページ基準 = 89,
            X座標原点ページ基準 = 90,
            Y座標原点ページ基準 = 91,
            左 = 92,
            上 = 93,
            右 = 94,
            下 = 95,
            X座標指定された値 = 96,
            Y座標指定された値 = 97,
            X座標上の移動量 = 98,
            Y座標上の移動量 = 99,
            X座標始点 = 100,
            Y座標始点 = 101,
            キー = 102,
            付箋上のテキスト = 103,
            付箋上のテキスト再帰的 = 104,
        };

        /// <summary>
        /// Lists the subset of XDW_ATN_JA ids that apply to links. Members are written out of
        /// numeric order, which has no effect on their values because each one is explicit.
        /// Enum.GetValues returns them sorted by value, not in the order written here.
        /// </summary>
        public enum XDW_ATN_LINK
        {
            Caption = 8,
            ShowIcon = 11,
            /// <summary>
            /// Invisible uses id 37, which XDW_ATN_JA labels リンクボタンの表示, so the two tables name the
            /// same number differently; AutoResize 36 is listed after it.
            /// </summary>
            Invisible = 37,
            AutoResize = 36,
            Tooltip = 14,
            Tooltip_String = 15,
            LinkType = 12,
            Url = 9,
            XdwPath = 10,
            XdwPath_Relative = 16,
            XdwLink = 17,
            PageFrom = 38,
            XdwNameInXbd = 39,
            XdwPage = 13,
            LinkAtn_Title = 18,
            OtherFilePath = 19,
            OtherFilePath_Relative = 20,
            MailAddress = 21,
            /// <summary>
            /// The font ids 1 to 6 and 72 to 77 are the same numbers XDW_ATN_TEXT uses, so one
            /// value selects the same font attribute on a link caption as on a text annotation.
            /// </summary>
            FontName = 1,
            FontStyle = 2,
            FontStyleItalic = 72,
            FontStyleBold = 73,
            FontStyleUnderline = 74,
            FontStyleStrikeOut = 75,
            FontSize = 3,
            ForeColor = 4,
            FontPitchAndFamily = 5,
            FontPitch = 76,
            FontFamily = 77,
            FontCharSet = 6,
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83
        };

        /// <summary>
        /// A marker carries only its border settings, the point list at id 60 and the four common
        /// position and size ids. Fill ids such as 27 and 28 are absent here, unlike in
        /// XDW_ATN_RECTANGLE.
        /// </summary>
        public enum XDW_ATN_MARKER
        {
            BorderColor = 24,
            BorderWidth = 23,
            BorderTransparent = 25,
            Points = 60,
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83
        };

        /// <summary>
        /// Only the four position and size ids that are common to every annotation kind in this
        /// file.
        /// </summary>
        public enum XDW_ATN_OLE
        {
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83
        };


        /// <summary>
        /// Close reuses id 71, which XDW_ATN_JA names 多角形のタイプ, so this member is named differently
        /// here than in the id table. The border, fill, arrowhead and point ids are the same
        /// numbers that the rectangle and straight-line enums use.
        /// </summary>
        public enum XDW_ATN_POLYGON
        {
            BorderStyle = 22,
            BorderWidth = 23,
            BorderColor = 24,
            Close = 71,
            FillStyle = 27,
            FillColor = 28,
            FillTransparent = 29,
            ArrowheadType = 30,
            ArrowheadStyle = 31,
            Points = 60,
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83
        };

        /// <summary>
        /// Has the polygon's border and fill ids, without Close, the arrowhead ids or the point
        /// list at 60.
        /// </summary>
        public enum XDW_ATN_RECTANGLE
        {
            BorderStyle = 22,
            BorderWidth = 23,
            BorderColor = 24,
            FillStyle = 27,
            FillColor = 28,
            FillTransparent = 29,
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83
        };

        /// <summary>
        /// Stamp ids fill the range 40 to 48 for the top, bottom and date fields, plus 61, 62 and
        /// 79 for the date format, date order and stamp date. BorderColor 24 is the only line
        /// attribute a stamp has.
        /// </summary>
        public enum XDW_ATN_STAMP
        {
            BorderColor = 24,
            TopField = 40,
            BottomField = 41,
            DateStyle = 42,
            BasisYearStyle = 46,
            BasisYear = 47,
            DateField_FirstChar = 48,
            YearField = 43,
            MonthField = 44,
            DayField = 45,
            DateFormat = 61,
            DateOrder = 62,
            StampDate = 79,
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83
        };

        /// <summary>
        /// HorVec and VerVec (98 and 99) are the X and Y movement ids, and no other per-annotation
        /// enum in this file uses them.
        /// </summary>
        public enum XDW_ATN_STRAIGHTLINE
        {
            BorderWidth = 23,
            BorderColor = 24,
            BorderTransparent = 25,
            ArrowheadType = 30,
            ArrowheadStyle = 31,
            Points = 60,
            BorderType = 26,
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83,
            HorVec = 98,
            VerVec = 99
        };

        /// <summary>
        /// Text annotation ids are text 0, the font block shared with XDW_ATN_LINK, background
        /// color 7, and the layout ids 32 to 35 and 63 to 68.
        /// </summary>
        public enum XDW_ATN_TEXT
        {
            Text = 0,
            FontName = 1,
            FontStyle = 2,
            FontStyleItalic = 72,
            FontStyleBold = 73,
            FontStyleUnderline = 74,
            FontStyleStrikeOut = 75,
            FontSize = 3,
            ForeColor = 4,
            FontPitchAndFamily = 5,
            FontPitch = 76,
            FontFamily = 77,
            FontCharSet = 6,
            BackColor = 7,
            WordWrap = 32,
            TextDirection = 33,
            TextOrientation = 34,
            LineSpace = 35,
            TextSpacing = 63,
            TextTopMargin = 64,
            TextLeftMargin = 65,
            TextBottomMargin = 66,
            TextRightMargin = 67,
            TextAutoResizeHeight = 68,
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83
        };

        /// <summary>
        /// Like XDW_ATN_OLE, this has only the four common position and size ids.
        /// </summary>
        public enum XDW_ATN_TITLE
        {
            HorPos = 80,
            VerPos = 81,
            Width = 82,
            Height = 83
        };

        /// <summary>
        /// Value type codes run from 0 to 4, with OTHER set far away at 999, so a range test such
        /// as value &lt;= 4 leaves OTHER out. XDW_ATYPE_JA uses the same numbers.
        /// </summary>
        public enum XDW_ATYPE
        {
            INT = 0,
            STRING = 1,
            DATE = 2,
            BOOL = 3,
            OCTS = 4,
            OTHER = 999
        };

        public enum XDW_ATYPE_JA
        {
            整数型 = 0,
            文字列型 = 1,
            日付型 = 2,
            論理型 = 3,
            オクテット = 4,
            その他 = 999
        };

        public enum XDW_AUTH
        {
            NONE = 0,
            NODIALOGUE = 1,
            CONDITIONAL_DIALOGUE = 2
        };

        public enum XDW_AUTH_JA
        {
            行わない = 0,
            非対話 = 1,
            条件付き = 2
        };

        /// <summary>
        /// Has the same color values as XDW_COLOR plus NONE. Red sits in the high byte: RED is
        /// 16711680 = 0xFF0000, LIME is 65280 = 0x00FF00 and BLUE is 255 = 0x0000FF, so NAVY 128 =
        /// 0x000080 is blue at half intensity.
        /// </summary>
        public enum XDW_BACK_COLOR
        {
            /// <summary>
            /// NONE is 65793 = 0x010101, a value no color member here uses, so it cannot be
            /// mistaken for BLACK 0 or any other listed color.
            /// </summary>
            NONE = 65793,
            BLACK = 0,
            MAROON = 8388608,
            GREEN = 32768,
            OLIVE = 8421376,
            NAVY = 128,
            PURPLE = 8388736,
            TEAL = 32896,
            GRAY = 8421504,
            SILVER = 12632256,
            RED = 16711680,
            LIME = 65280,
            YELLOW = 16776960,
            BLUE = 255,
            FUCHIA = 16711935,
            AQUA = 65535,
            WHITE = 16777215
        };

        public enum XDW_BACK_COLOR_JA
        {
            無し = 65793,
            黒 = 0,
            茶 = 8388608,
            緑 = 32768,
            オリーブ = 8421376,
            紺 = 128,
            紫 = 8388736,
            青緑 = 32896,
            灰 = 8421504,
            銀 = 12632256,
            赤 = 16711680,
            黄緑 = 65280,
            黄 = 16776960,
            青 = 255,
            赤紫 = 16711935,
            水 = 65535,
            白 = 16777215
        };

        /// <summary>
        /// Binder colors are indexes 0 to 15 plus CUSTOM at 255, not packed colors. A cast to or
        /// from XDW_COLOR therefore changes the color: BLUE is 2 here but 255 there.
        /// </summary>
        public enum XDW_BINDER_COLOR
        {
            NAVY = 0,
            GREEN = 1,
            BLUE = 2,
            YELLOW = 3,
            ORANGE = 4,
            RED = 5,
            FUCHIA = 6,
            PINK = 7,
            PURPLE = 8,
            MAROON = 9,
            OLIVE = 10,
            LIME = 11,
            AQUA = 12,
            CREAM = 13,
            GRAY = 14,
            WHITE = 15,
            CUSTOM = 255
        };

        public enum XDW_BINDER_COLOR_JA
        {
            紺 = 0,
            緑 = 1,
            青 = 2,
            黄 = 3,
            オレンジ = 4,
            赤 = 5,
            赤紫 = 6,
            ピンク = 7,
            紫 = 8,
            茶 = 9,
            オリーブ = 10,
            黄緑 = 11,
            水 = 12,
            クリーム = 13,
            灰 = 14,
            白 = 15,
            カスタム = 255
        };

        public enum XDW_BINDER_ORDER
        {
            FRONT = 0,
            BACK = 1
        };

        public enum XDW_BINDER_ORDER_JA
        {
            前方 = 0,
            後方 = 1
        };

        /// <summary>
        /// Three ways of handling image DPI, numbered 0 to 2; the Japanese pair below uses the same
        /// numbers.
        /// </summary>
        public enum XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING
        {
            NOT_SPECIFIED = 0,
            MATCH_PAGE_DPI = 1,
            SPECIFY = 2
        };

        public enum XDW_BITMAP_ANNOTATION_IMAGE_DPI_HANDLING_JA
        {
            指定しない = 0,
            ページのDPIに合わせる = 1,
            指定する = 2
        };

        public enum XDW_BORDER_TYPE
        {
            SOLID = 0,
            DOT = 1,
            DASH = 2,
            DASHDOT = 3,
            DOUBLE = 4
        };

        public enum XDW_BORDER_TYPE_JA
        {
            実線 = 0,
            点線 = 1,
            破線 = 2,
            一点鎖線 = 3,
            二重線 = 4
        };

        /// <summary>
        /// Unlike the int enums around it, this one has a uint underlying type, so it needs an
        /// explicit cast wherever an int is expected. 932 is the Windows Shift-JIS code page
        /// number, and 0 selects the default.
        /// </summary>
        public enum XDW_CODEPAGE : uint
        {
            DEFAULT = 0,
            SJIS = 932
        };

        /// <summary>
        /// Has sixteen colors whose values match XDW_BACK_COLOR member for member, so a cast
        /// between the two keeps the color. XDW_BACK_COLOR.NONE has no counterpart here; once cast
        /// to this type, its ToString returns "65793".
        /// </summary>
        public enum XDW_COLOR
        {
            BLACK = 0,
            MAROON = 8388608,
            GREEN = 32768,
            OLIVE = 8421376,
            NAVY = 128,
            PURPLE = 8388736,
            TEAL = 32896,
            GRAY = 8421504,
            SILVER = 12632256,
            RED = 16711680,
            LIME = 65280,
            YELLOW = 16776960,
            BLUE = 255,
            FUCHIA = 16711935,
            AQUA = 65535,
            WHITE = 16777215
        };

        public enum XDW_COLOR_JA
        {
            黒 = 0,
            茶 = 8388608,
            緑 = 32768,
            オリーブ = 8421376,
            紺 = 128,
            紫 = 8388736,
            青緑 = 32896,
            灰 = 8421504,
            銀 = 12632256,
            赤 = 16711680,
            黄緑 = 65280,
            黄 = 16776960,
            青 = 255,
            赤紫 = 16711935,
            水 = 65535,
            白 = 16777215
        };

        /// <summary>
        /// Compression modes for creating a document use 0 to 4 and 8 to 10, leaving 5 to 7 unused
        /// here. The JPEG, page and PDF enums below reuse these numbers, so a value such as
        /// HIGHQUALITY 2 means the same mode in each of them.
        /// </summary>
        public enum XDW_COMPRESS_CREATE
        {
            NORMAL = 0,
            LOSSLESS = 1,
            HIGHQUALITY = 2,
            HIGHCOMPRESS = 3,
            NOCOMPRESS = 4,
            MRC_NORMAL = 8,
            MRC_HIGHQUALITY = 9,
            MRC_HIGHCOMPRESS = 10
        };

        public enum XDW_COMPRESS_CREATE_JA
        {
            標準 = 0,
            劣化無圧縮 = 1,
            劣化有高画質JPEG = 2,
            劣化有高圧縮JPEG = 3,
            圧縮なし = 4,
            劣化有標準MRC = 8,
            劣化有高画質MRC = 9,
            劣化有高圧縮MRC = 10
        };

        /// <summary>
        /// Keeps only 0, 2 and 3 of the creation numbers. Casting LOSSLESS 1 or NOCOMPRESS 4 into
        /// this type gives an unnamed value.
        /// </summary>
        public enum XDW_COMPRESS_JPEG
        {
            NORMAL = 0,
            HIGHQUALITY = 2,
            HIGHCOMPRESS = 3
        };

        public enum XDW_COMPRESS_JPEG_JA
        {
            標準 = 0,
            劣化有高画質JPEG = 2,
            劣化有高圧縮JPEG = 3
        };

        /// <summary>
        /// Adds JPEG 5 and MRC 11 to the creation set; the Japanese pair labels both 外部 in their
        /// names.
        /// </summary>
        public enum XDW_COMPRESS_PAGE
        {
            NORMAL = 0,
            LOSSLESS = 1,
            HIGHQUALITY = 2,
            HIGHCOMPRESS = 3,
            NOCOMPRESS = 4,
            JPEG = 5,
            MRC_NORMAL = 8,
            MRC_HIGHQUALITY = 9,
            MRC_HIGHCOMPRESS = 10,
            MRC = 11
        };

        public enum XDW_COMPRESS_PAGE_JA
        {
            標準 = 0,
            劣化無圧縮 = 1,
            劣化有高画質JPEG = 2,
            劣化有高圧縮JPEG = 3,
            圧縮なし = 4,
            外部JPEG = 5,
            劣化有標準MRC = 8,
            劣化有高画質MRC = 9,
            劣化有高圧縮MRC = 10,
            外部MRC = 11
        };

        /// <summary>
        /// Leaves out LOSSLESS 1 and NOCOMPRESS 4 from the creation set, and keeps the JPEG and MRC
        /// levels.
        /// </summary>
        public enum XDW_COMPRESS_PDF
        {
            NORMAL = 0,
            HIGHQUALITY = 2,
            HIGHCOMPRESS = 3,
            MRC_NORMAL = 8,
            MRC_HIGHQUALITY = 9,
            MRC_HIGHCOMPRESS = 10
        };

        public enum XDW_COMPRESS_PDF_JA
        {
            標準 = 0,
            劣化有高画質JPEG = 2,
            劣化有高圧縮JPEG = 3,
            劣化有標準MRC = 8,
            劣化有高画質MRC = 9,
            劣化有高圧縮MRC = 10
        };

        /// <summary>
        /// Shares only NOCOMPRESS 4 and JPEG 5 with XDW_COMPRESS_PAGE; 6, 7 and 12 appear only in
        /// this enum and its Japanese pair.
        /// </summary>
        public enum XDW_COMPRESS_TIFF
        {
            NOCOMPRESS = 4,
            JPEG = 5,
            PACKBITS = 6,
            G4 = 7,
            JPEG_TTN2 = 12
        };

        public enum XDW_COMPRESS_TIFF_JA
        {
            圧縮なし = 4,
            外部JPEG = 5,
            PACKBITS = 6,
            G4 = 7,
            JPEG_TTN2 = 12
        };

        public enum XDW_CONVERT
        {
            MRC_ORIGINAL = 0,
            MRC_OS = 1
        };

        public enum XDW_CONVERT_JA
        {
            MRCオリジナル = 0,
            MRCオペレーティングシステム = 1
        };

        /// <summary>
        /// Page-size modes numbered 0 to 4. In both position enums that follow, centre is 0, so a
        /// zero-initialised position means centred.
        /// </summary>
        public enum XDW_CREATE
        {
            FITDEF = 0,
            FIT = 1,
            USERDEF = 2,
            USERDEF_FIT = 3,
            FITDEF_DIVIDEBMP = 4
        };

        public enum XDW_CREATE_HOR_POS
        {
            HCENTER = 0,
            LEFT = 1,
            RIGHT = 2
        };

        public enum XDW_CREATE_HOR_POS_JA
        {
            中央 = 0,
            左端 = 1,
            右端 = 2
        };

        public enum XDW_CREATE_JA
        {
            イメージが収まるサイズ = 0,
            イメージと等しいサイズ = 1,
            ユーザー指定サイズ = 2,
            ユーザー指定サイズ_縮小 = 3,
            イメージが収まるサイズ_ページ分割 = 4
        };

        /// <summary>
        /// _2A0_SIZE starts with an underscore because a C# identifier cannot begin with a digit;
        /// the Japanese pair keeps the same form.
        /// </summary>
        public enum XDW_CREATE_MAX_PAPER_SIZE
        {
            DEFAULT_SIZE = 0,
            A3_SIZE = 1,
            _2A0_SIZE = 2
        };

        public enum XDW_CREATE_MAX_PAPER_SIZE_JA
        {
            動作環境下の最大サイズ = 0,
            A3サイズ = 1,
            _2A0サイズ = 2
        };

        public enum XDW_CREATE_VER_POS
        {
            VCENTER = 0,
            TOP = 1,
            BOTTOM = 2
        };

        public enum XDW_CREATE_VER_POS_JA
        {
            中央 = 0,
            上端 = 1,
            下端 = 2
        };

        /// <summary>
        /// Progress states run from 1 to 9 with no member for 0, so default(XDW_CRTP) is not a
        /// named state. CANCELING 7 comes before CANCELED 9, and FINISHED 8 sits between them.
        /// </summary>
        public enum XDW_CRTP
        {
            BEGINNING = 1,
            PRINTING = 2,
            PAGE_CREATING = 3,
            ORIGINAL_APPENDING = 4,
            WRITING = 5,
            ENDING = 6,
            CANCELING = 7,
            FINISHED = 8,
            CANCELED = 9
        };

        public enum XDW_CRTP_JA
        {
            生成処理準備中 = 1,
            アプリケーションで印刷中 = 2,
            ページを生成中 = 3,
            オリジナルデータ添付中 = 4,
            ファイルに書き込み中 = 5,
            終了処理中 = 6,
            中止処理中 = 7,
            処理完了 = 8,
            中止完了 = 9
        };

        /// <summary>
        /// Document kinds numbered 0 to 2, with the same numbers in the Japanese pair.
        /// </summary>
        public enum XDW_DT
        {
            DOCUMENT = 0,
            BINDER = 1,
            CONTAINER = 2
        };

        public enum XDW_DT_JA
        {
            ドキュメント = 0,
            バインダー = 1,
            入れ物 = 2
        };

        /// <summary>
        /// Result codes are signed 32-bit values. OK is 0 and every failure member is negative,
        /// because each has its top bit set when read as unsigned; for example, FILE_NOT_FOUND
        /// -2147024894 is 0x80070002. For the members listed, a sign test separates success from
        /// failure.
        /// </summary>
        public enum XDW_ERROR
        {
            OK = 0,
            NOT_INSTALLED = -2147221503,
            INFO_NOT_FOUND = -2147221502,
            INSUFFICIENT_BUFFER = -2147024774,
            FILE_NOT_FOUND = -2147024894,
            FILE_EXISTS = -2147024816,
            ACCESSDENIED = -2147024891,
            BAD_FORMAT = -2147024885,
            OUTOFMEMORY = -2147024882,
            WRITE_FAULT = -2147024867,
            SHARING_VIOLATION = -2147024864,
            DISK_FULL = -2147024857,
            INVALIDARG = -2147024809,
            INVALID_NAME = -2147024773,
            INVALID_ACCESS = -2147221501,
            INVALID_OPERATION = -2147221500,
            NEWFORMAT = -2146566140,
            BAD_NETPATH = -2146566139,
            APPLICATION_FAILED = -2147479210,
            SIGNATURE_MODULE = -2146566128,
            PROTECT_MODULE = -2146566126,
            UNEXPECTED = -2147418113,
            CANCELED = -2147221499,
            ANNOTATION_NOT_ACCEPTED = -2147221498
        };

        /// <summary>
        /// Gives the Japanese message for each failure code, using the same numbers as XDW_ERROR.
        /// There is no member for 0, so casting XDW_ERROR.OK here gives an unnamed value whose
        /// ToString is "0". The names are full sentences, and Enum.GetName returns them with their
        /// underscores included.
        /// </summary>
        public enum XDW_ERROR_JA
        {
            DocuWorksがインストールされていません_または正しくインストールされていません_ = -2147221503,
            問い合わせた情報_インストール情報_属性値_など_は存在しません_ = -2147221502,
            バッファ領域が不足しているため情報を取得できません_ = -2147024774,
            入力に指定したパスのファイルが見つかりません_ = -2147024894,
            出力に指定したパスのファイルがすでに存在しています_ = -2147024816,
            アクセス権がないためファイルオープンやファイル生成に失敗しました_ = -2147024891,
            指定されたDocuWorks文書ファイルが正しいフォーマットではありません_ = -2147024885,
            メモリーの獲得に失敗しました_ = -2147024882,
            書き込み中にエラーが発生しました_ = -2147024867,
            ファイルが使用中です_ = -2147024864,
            ディスクの空き容量が不足しています_ = -2147024857,
            関数の引数に仕様外の値を渡しました_ = -2147024809,
            パス名の指定が正しくありません_ = -2147024773,
            認証に失敗したため文書を開く事ができません_または認可されていない操作を行いました_ = -2147221501,
            無効な操作_回転できないページに対して回転_白黒イメージでないページに対してノイズ除去_など_を行いました_ = -2147221500,
            DocuWorksファイルのバージョンが新しいため開く事ができません_ = -2146566140,
            ネットワーク関連のエラーです__ネットワークパスが間違っている_ログオンに失敗した_など_ = -2146566139,
            アプリケーションの起動ができませんでした_ = -2147479210,
            署名モジュール固有のエラーが発生しました_ = -2146566128,
            プロテクトモジュール固有のエラーが発生しました_ = -2146566126,
            その他のエラーです_ = -2147418113,
            処理がキャンセルされました_ = -2147221499,
            アノテーション操作が受け付けられませんでした_ = -2147221498
        };

        /// <summary>
        /// The character-set ids are not written in numeric order; JOHAB 130, for instance, follows
        /// CHINESEBIG5 136. XDW_FCS_JA labels the same numbers.
        /// </summary>
        public enum XDW_FCS
        {
            ANSI_CHARSET = 0,
            DEFAULT_CHARSET = 1,
            SYMBOL_CHARSET = 2,
            SHIFTJIS_CHARSET = 128,
            HANGUL_CHARSET = 129,
            GB2312_CHARSET = 134,
            CHINESEBIG5_CHARSET = 136,
            JOHAB_CHARSET = 130,
            HEBREW_CHARSET = 177,
            ARABIC_CHARSET = 178,
            GREEK_CHARSET = 161,
            TURKISH_CHARSET = 162,
            VIETNAMESE_CHARSET = 163,
            THAI_CHARSET = 222,
            EASTEUROPE_CHARSET = 238,
            RUSSIAN_CHARSET = 204,
            MAC_CHARSET = 77,
            BALTIC_CHARSET = 186,
            OEM_CHARSET = 255
        };

        public enum XDW_FCS_JA
        {
            ANSI = 0,
            デフォルト = 1,
            シンボル = 2,
            シフトJIS = 128,
            ハングル = 129,
            簡体字 = 134,
            繁体字 = 136,
            チョハブ = 130,
            ヘブライ = 177,
            アラビア = 178,
            ギリシャ = 161,
            トルコ = 162,
            ベトナム = 163,
            タイ = 222,
            東ヨーロッパ = 238,
            ロシア = 204,
            Apple_Macintosh = 77,
            バルト = 186,
            OEM = 255
        };

        /// <summary>
        /// Family values are multiples of 16, which leaves the low four bits free for the pitch
        /// values 0 to 2 of XDW_FONT_PITCH. XDW_FPAF lists both kinds of value in one enum.
        /// </summary>
        public enum XDW_FONT_FAMILY
        {
            DONTCARE = 0,
            ROMAN = 16,
            SWISS = 32,
            MODERN = 48,
            SCRIPT = 64,
            DECORATIVE = 80
        };

        public enum XDW_FONT_FAMILY_JA
        {
            一般的なファミリー = 0,
            セリフ有りプロポーショナルフォント = 16,
            セリフ無しプロポーショナルフォント = 32,
            モノスペースフォント = 48,
            手書き風デザインフォント = 64,
            装飾付きフォント = 80
        };

        public enum XDW_FONT_PITCH
        {
            DEFAULT = 0,
            FIXED = 1,
            VARIABLE = 2
        };

        public enum XDW_FONT_PITCH_JA
        {
            デフォルト幅 = 0,
            固定幅 = 1,
            可変幅 = 2
        };

        public enum XDW_FOUND_RECT_STATUS
        {
            HIT = 0,
            PAGE = 1
        };

        public enum XDW_FOUND_RECT_STATUS_JA
        {
            ヒット = 0,
            ページ = 1
        };

        /// <summary>
        /// Pitch values sit in the low bits and family values in multiples of 16, so they combine
        /// into one number: FIXED_PITCH | FF_MODERN is 1 | 48 = 49. DEFAULT_PITCH and FF_DONTCARE
        /// are both 0, and ToString on 0 may return either name. A combined value such as 49 has no
        /// name, so ToString returns "49".
        /// </summary>
        public enum XDW_FPAF
        {
            DEFAULT_PITCH = 0,
            FIXED_PITCH = 1,
            VARIABLE_PITCH = 2,
            FF_DONTCARE = 0,
            FF_ROMAN = 16,
            FF_SWISS = 32,
            FF_MODERN = 48,
            FF_SCRIPT = 64,
            FF_DECORATIVE = 80
        };

        /// <summary>
        /// Mirrors XDW_FPAF, including the two names that share 0, so names do not tell デフォルト幅
        /// apart from 一般的なファミリー.
        /// </summary>
        public enum XDW_FPAF_JA
        {
            デフォルト幅 = 0,
            固定幅 = 1,
            可変幅 = 2,
            一般的なファミリー = 0,
            セリフ有りプロポーショナルフォント = 16,
            セリフ無しプロポーショナルフォント = 32,
            モノスペースフォント = 48,
            手書き風デザインフォント = 64,
            装飾付きフォント = 80
        };

        /// <summary>
        /// These style bits combine: ITALIC_FLAG | BOLD_FLAG is 3 and BOLD_FLAG | UNDERLINE_FLAG is
        /// 6. The enum has no Flags attribute, so ToString on a combination returns the number
        /// rather than the names.
        /// </summary>
        public enum XDW_FS
        {
            NONE = 0,
            ITALIC_FLAG = 1,
            BOLD_FLAG = 2,
            UNDERLINE_FLAG = 4,
            STRIKEOUT_FLAG = 8
        };

        public enum XDW_FS_JA
        {
            無し = 0,
            イタリック = 1,
            ボールド = 2,
            下線 = 4,
            取り消し線 = 8
        };

        /// <summary>
        /// These colors use the same packed layout as XDW_COLOR, and WHITE 16777215 is the only
        /// value that matches a member there; RED 16761599, for instance, differs from
        /// XDW_COLOR.RED 16711680.
        /// </summary>
        public enum XDW_FUSEN_COLOR
        {
            RED = 16761599,
            BLUE = 10338303,
            YELLOW = 16777060,
            LIME = 10354626,
            PALE_RED = 16766945,
            PALE_BLUE = 13165050,
            PALE_YELLOW = 16775875,
            PALE_LIME = 13499090,
            WHITE = 16777215
        };

        public enum XDW_FUSEN_COLOR_JA
        {
            赤 = 16761599,
            青 = 10338303,
            黄 = 16777060,
            緑 = 10354626,
            淡赤 = 16766945,
            淡青 = 13165050,
            淡黄 = 16775875,
            淡緑 = 13499090,
            白 = 16777215
        };

        /// <summary>
        /// Information ids run from 1 to 15 and then jump to 1001 and 1002 for the Desk file-name
        /// settings, so a loop over 1 to 15 misses those two.
        /// </summary>
        public enum XDW_GI
        {
            VERSION = 1,
            INSTALLPATH = 2,
            BINPATH = 3,
            PLUGINPATH = 4,
            FOLDERROOTPATH = 5,
            USERFOLDERPATH = 6,
            SYSTEMFOLDERPATH = 7,
            RECEIVEFOLDERPATH = 8,
            SENDFOLDERPATH = 9,
            DWINPUTPATH = 10,
            DWDESKPATH = 11,
            DWVIEWERPATH = 12,
            DWVLTPATH = 13,
            TASKSPACEPATH = 14,
            OCRENABLER_STATE = 15,
            DWDESK_FILENAME_DELIMITER = 1001,
            DWDESK_FILENAME_DIGITS = 1002
        };

        public enum XDW_GI_JA
        {
            インストールされているDocuWorksのバージョン = 1,
            DocuWorksのインストールディレクトリー = 2,
            DocuWorksの実行ファイルがインストールされているディレクトリー = 3,
            DocuWorks_Deskのプラグインモジュールがインストールされているディレクトリー = 4,
            DocuWorks_Deskのフォルダーのルートディレクトリー = 5,
            DocuWorks_Deskのユーザーフォルダーのディレクトリー = 6,
            DocuWorks_Deskのシステムフォルダーのディレクトリー = 7,
            DocuWorks_Deskの受信フォルダーのディレクトリー = 8,
            DocuWorks_Deskの送信フォルダーのディレクトリー = 9,
            DocuWorks_DeskのDocuWorks文書入力用ディレクトリー = 10,
            DocuWorks_Deskの実行ファイルの絶対パス = 11,
            DocuWorks_Viewerの実行ファイルの絶対パス = 12,
            DocuWorks_ViewerLightの実行ファイルの絶対パス = 13,
            DocuWorks_Deskのお仕事スペースのディレクトリー = 14,
            SDKでのOCR機能が有効かどうかの状態 = 15,
            DocuWorks_Deskのファイル名のデリミター = 1001,
            DocuWorks_Deskのファイル名のディジット = 1002
        };

        /// <summary>
        /// Bit values 2, 4 and 8 that combine, as in CASE | WIDTH = 6. No member uses 1 or 0, so a
        /// zero mask has no name.
        /// </summary>
        public enum XDW_IGNORE
        {
            CASE = 2,
            WIDTH = 4,
            HIRAKATA = 8
        };

        public enum XDW_IGNORE_JA
        {
            大文字小文字 = 2,
            全角半角 = 4,
            ひらがなカタカナ = 8
        };

        public enum XDW_IMAGE_COLOR
        {
            MONO = 0,
            COLOR = 1,
            MONO_HIGHQUALITY = 2
        };

        public enum XDW_IMAGE_COLOR_JA
        {
            白黒 = 0,
            カラー = 1,
            白黒高画質 = 2
        };

        /// <summary>
        /// DIB 0 is labelled BMP in the Japanese pair; the other four names match.
        /// </summary>
        public enum XDW_IMAGE_TYPE
        {
            DIB = 0,
            TIFF = 1,
            JPEG = 2,
            PDF = 3,
            GIF = 4
        };

        public enum XDW_IMAGE_TYPE_JA
        {
            BMP = 0,
            TIFF = 1,
            JPEG = 2,
            PDF = 3,
            GIF = 4
        };

        public enum XDW_LINE_AH_STYLE
        {
            WIDE_POLYLINE = 0,
            POLYLINE = 1,
            POLYGON = 2
        };

        public enum XDW_LINE_AH_STYLE_JA
        {
            広いかさ = 0,
            かさ = 1,
            塗りつぶし = 2
        };

        /// <summary>
        /// BOTH 3 equals BEGINNING 1 | ENDING 2, so the four values behave as two independent bits.
        /// </summary>
        public enum XDW_LINE_AH_TYPE
        {
            NONE = 0,
            BEGINNING = 1,
            ENDING = 2,
            BOTH = 3
        };

        public enum XDW_LINE_AH_TYPE_JA
        {
            無し = 0,
            始点のみ = 1,
            終点のみ = 2,
            両方 = 3
        };

        /// <summary>
        /// ME 0 refers to the file itself, which the Japanese pair labels このファイル; the other targets
        /// are numbered 1 to 4.
        /// </summary>
        public enum XDW_LT_LINK_TO
        {
            ME = 0,
            XDW = 1,
            URL = 2,
            OTHERFILE = 3,
            MAILADDR = 4
        };

        public enum XDW_LT_LINK_TO_JA
        {
            このファイル = 0,
            他のDocuWorksファイル = 1,
            URL = 2,
            他のファイル = 3,
            メールアドレス = 4
        };

        /// <summary>
        /// AUTO is 0 here, in XDW_OCR_DOCTYPE and in XDW_OCR_FORM, so a zero-initialised value of
        /// any of these enums means automatic detection.
        /// </summary>
        public enum XDW_OCR_COLUMN
        {
            AUTO = 0,
            HORIZONTAL_SINGLE = 1,
            HORIZONTAL_MULTI = 2,
            VERTICAL_SINGLE = 3,
            VERTICAL_MULTI = 4
        };

        public enum XDW_OCR_COLUMN_JA
        {
            自動判別 = 0,
            横書き一段 = 1,
            横書き多段 = 2,
            縦書き一段 = 3,
            縦書き多段 = 4
        };

        public enum XDW_OCR_DOCTYPE
        {
            AUTO = 0,
            HORIZONTAL_SINGLE = 1,
            PLAINTEXT = 2
        };

        public enum XDW_OCR_DOCTYPE_JA
        {
            自動判別 = 0,
            横書き一段 = 1,
            プレーンテキスト = 2
        };

        /// <summary>
        /// Engine ids are 1, 2 and 4, not consecutive numbers, and no member uses 0 or 3.
        /// </summary>
        public enum XDW_OCR_ENGINE
        {
            DEFAULT = 1,
            WRP = 2,
            FRE_MULTI = 4
        };

        public enum XDW_OCR_ENGINE_JA
        {
            内蔵型OCR = 1,
            WinReader_Pro = 2,
            OCR言語拡張パッケージオプション_マルチ = 4
        };

        /// <summary>
        /// Levels start at 1, so default(XDW_OCR_ENGINE_LEVEL) is 0 and has no name.
        /// </summary>
        public enum XDW_OCR_ENGINE_LEVEL
        {
            SPEED = 1,
            STANDARD = 2,
            ACCURACY = 3
        };

        public enum XDW_OCR_ENGINE_LEVEL_JA
        {
            速度優先 = 1,
            標準 = 2,
            認識率優先 = 3
        };

        public enum XDW_OCR_FORM
        {
            AUTO = 0,
            TABLE = 1,
            WRITING = 2
        };

        public enum XDW_OCR_FORM_JA
        {
            自動判別 = 0,
            表 = 1,
            文章 = 2
        };

        /// <summary>
        /// AUTO is -1 rather than 0, so default(XDW_OCR_LANGUAGE) is JAPANESE 0, not automatic
        /// detection.
        /// </summary>
        public enum XDW_OCR_LANGUAGE
        {
            AUTO = -1,
            JAPANESE = 0,
            ENGLISH = 1
        };

        public enum XDW_OCR_LANGUAGE_JA
        {
            自動判別 = -1,
            日本語 = 0,
            英語 = 1
        };

        /// <summary>
        /// Rates start at 1 with no member for 0, the same as the engine level enum.
        /// </summary>
        public enum XDW_OCR_MIXED_RATE
        {
            JAPANESE = 1,
            BALANCED = 2,
            ENGLISH = 3
        };

        public enum XDW_OCR_MIXED_RATE_JA
        {
            主に日本語 = 1,
            日英同程度 = 2,
            主に英語 = 3
        };

        /// <summary>
        /// Powers of two from 2 to 128 that combine into one mask, as in ENGLISH | JAPANESE = 2 +
        /// 64 = 66. Bit 1 is unused. JAPANESE is 64 here but 0 in XDW_OCR_LANGUAGE, so the two
        /// enums cannot be cast into each other.
        /// </summary>
        public enum XDW_OCR_MULTIPLE_LANGUAGES
        {
            ENGLISH = 2,
            FRENCH = 4,
            SIMPLIFIED_CHINESE = 8,
            TRADITIONAL_CHINESE = 16,
            THAI = 32,
            JAPANESE = 64,
            KOREAN = 128
        };

        public enum XDW_OCR_MULTIPLE_LANGUAGES_JA
        {
            英語 = 2,
            フランス語 = 4,
            中国語_簡体字 = 8,
            中国語_繁体字 = 16,
            タイ語 = 32,
            日本語 = 64,
            韓国語 = 128
        };
        #endregion
    }
}
