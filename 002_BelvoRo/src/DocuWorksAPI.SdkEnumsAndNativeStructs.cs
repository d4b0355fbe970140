/*
 * Declares the constants and data layouts used for platform-invoke calls into a native document
 * API. The enums come in pairs: one with English member names and one with Japanese member names
 * carrying the same numeric values. Most are int-backed codes, and a few hold distinct single bits
 * that combine with bitwise OR. The private structs take C#'s default sequential layout and
 * default ANSI string marshalling unless they are marked `CharSet.Unicode`, which doubles the byte
 * size of their fixed-length string buffers. Many structs come in versioned forms that append
 * fields to a shared prefix, and every annotation initial-data struct starts with the same 16-byte
 * header.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;  // Debug.WriteLine

namespace BelvoRo
{
    public static partial class DocuWorksAPI
    {
        /* =====
         * 返却値列挙型
         * ===== */
        public enum XDW_OCR_MULTIPLE_LANGUAGES_V9               /* 複数言語OCR処理指定 */
        {
            /// <summary>
            /// Each member is a distinct single bit (2, 8, 16 up to 2048), so several languages
            /// combine with bitwise OR: ENGLISH | JAPANESE = 0x02 | 0x40 = 0x42. The enum has no
            /// [Flags] attribute, so ToString on that combination prints "66" rather than member
            /// names, and Enum.IsDefined returns false for it.
            /// </summary>
            ENGLISH = 0x00000002,               /* XDW_OCR_LANGUAGE_MULTIPLE_ENGLISH|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            SIMPLIFIED_CHINESE = 0x00000008,    /* XDW_OCR_LANGUAGE_MULTIPLE_SIMPLIFIED_CHINESE|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            TRADITIONAL_CHINESE = 0x00000010,   /* XDW_OCR_LANGUAGE_MULTIPLE_TRADITIONAL_CHINESE|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            THAI = 0x00000020,                  /* XDW_OCR_LANGUAGE_MULTIPLE_THAI|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            JAPANESE = 0x00000040,              /* XDW_OCR_LANGUAGE_MULTIPLE_JAPANESE|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            KOREAN = 0x00000080,                /* XDW_OCR_LANGUAGE_MULTIPLE_KOREAN|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            VIETNAMESE = 0x00000100,            /* XDW_OCR_LANGUAGE_MULTIPLE_VIETNAMESE|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            INDONESIAN = 0x00000200,            /* XDW_OCR_LANGUAGE_MULTIPLE_INDONESIAN|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            MALAY = 0x00000400,                 /* XDW_OCR_LANGUAGE_MULTIPLE_MALAY|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            TAGALOG = 0x00000800,               /* XDW_OCR_LANGUAGE_MULTIPLE_TAGALOG|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
        };
        /// <summary>
        /// Pairs with the enum above member for member at the same numbers, as every *_JA enum
        /// below does with the one before it, so converting between a pair is a plain cast through
        /// int.
        /// </summary>
        public enum XDW_OCR_MULTIPLE_LANGUAGES_V9_JA            /* 複数言語OCR処理指定 */
        {
            /// <summary>
            /// Japanese text is a legal C# identifier, and Enum.ToString returns these names, so
            /// (XDW_OCR_MULTIPLE_LANGUAGES_V9_JA)0x40 prints as 日本語.
            /// </summary>
            英語 = 0x00000002,          /* XDW_OCR_LANGUAGE_MULTIPLE_ENGLISH|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            中国語_簡体字 = 0x00000008, /* XDW_OCR_LANGUAGE_MULTIPLE_SIMPLIFIED_CHINESE|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            中国語_繁体字 = 0x00000010, /* XDW_OCR_LANGUAGE_MULTIPLE_TRADITIONAL_CHINESE|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            タイ語 = 0x00000020,        /* XDW_OCR_LANGUAGE_MULTIPLE_THAI|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            日本語 = 0x00000040,        /* XDW_OCR_LANGUAGE_MULTIPLE_JAPANESE|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            韓国語 = 0x00000080,        /* XDW_OCR_LANGUAGE_MULTIPLE_KOREAN|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            ベトナム語 = 0x00000100,    /* XDW_OCR_LANGUAGE_MULTIPLE_VIETNAMESE|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            インドネシア語 = 0x00000200,/* XDW_OCR_LANGUAGE_MULTIPLE_INDONESIAN|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            マレー語 = 0x00000400,      /* XDW_OCR_LANGUAGE_MULTIPLE_MALAY|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
            タガログ語 = 0x00000800,    /* XDW_OCR_LANGUAGE_MULTIPLE_TAGALOG|XDW_USE_MULTIPLE_LANGUAGE_FLAG */
        };
        /// <summary>
        /// Here SPEED is 0 and ACCURACY is 1. XDW_PRIORITY further down numbers SPEED as 1 and uses
        /// 0 for no OCR, so values must not be cast between those two enums.
        /// </summary>
        public enum XDW_OCR_PRIORITY                            /* OCR処理優先指定 */
        {
            SPEED = 0,      /* XDW_PRIORITY_SPEED */
            ACCURACY = 1,   /* XDW_PRIORITY_RECOGNITION */
        };
        public enum XDW_OCR_PRIORITY_JA                         /* OCR処理優先指定 */
        {
            速度優先 = 0,   /* XDW_PRIORITY_SPEED */
            認識率優先 = 1, /* XDW_PRIORITY_RECOGNITION */
        };
        /// <summary>
        /// Keeps 0 and 1 exactly as XDW_OCR_PRIORITY has them and adds COLOR = 2, so any
        /// XDW_OCR_PRIORITY value casts into this enum unchanged. The reverse cast has no member
        /// for 2.
        /// </summary>
        public enum XDW_OCR_PRIORITY_V9                         /* OCR処理優先指定 */
        {
            SPEED = 0,      /* XDW_PRIORITY_SPEED */
            ACCURACY = 1,   /* XDW_PRIORITY_RECOGNITION */
            COLOR = 2,      /* XDW_PRIORITY_COLOR */
        };
        public enum XDW_OCR_PRIORITY_V9_JA                      /* OCR処理優先指定 */
        {
            速度優先 = 0,       /* XDW_PRIORITY_SPEED */
            認識率優先 = 1,     /* XDW_PRIORITY_RECOGNITION */
            カラーのまま = 2,   /* XDW_PRIORITY_COLOR */
        };
        /// <summary>
        /// Only 0 (read only) and 1 (read and write) are defined; any other integer cast to this
        /// type is a value Enum.IsDefined rejects.
        /// </summary>
        public enum XDW_OPEN                                    /* 文書オープンモード */
        {
            READONLY = 0,           /* 読み出しモード(内容の取得のみ可能) */
            UPDATE = 1,             /* 読み出しモード(内容の取得･書き込み両方可能) */
        };
        public enum XDW_OPEN_JA                                 /* 文書オープンモード */
        {
            読み出し専用 = 0,           /* 読み出しモード(内容の取得のみ可能) */
            読み書き可能 = 1,         /* 読み出しモード(内容の取得･書き込み両方可能) */
        };
        /// <summary>
        /// 0 keeps the pages outside the page-form operation and 1 removes them.
        /// </summary>
        public enum XDW_OTHER_PAGE_FORM                         /* ページ帳票追加以外のページの処理（ページ帳票追加処理において） */
        {
            STAY = 0,               /* そのまま */
            REMOVE = 1              /* ページを削除する */
        };
        public enum XDW_OTHER_PAGE_FORM_JA                      /* ページ帳票追加以外のページの処理（ページ帳票追加処理において） */
        {
            そのまま = 0,               /* そのまま */
            削除 = 1                    /* ページを削除する */
        };
        /// <summary>
        /// Property ids for a bottom-image page form. The numbers match XDW_PAGEFORM_TOPIMAGE
        /// member for member (49 to 51 and 55 to 59), so the same id addresses the same property in
        /// both.
        /// </summary>
        public enum XDW_PAGEFORM_BOTTOMIMAGE                    /* XDW_CreatePageFormAnnotation()のnPropの値: */
        {
            /// <summary>
            /// Members are not listed in numeric order. The number, not the position, identifies
            /// the property, so moving lines is harmless but changing a value is not.
            /// </summary>
            ImageFile = 59,
            Zoom = 58,
            Alignment = 49,
            TopBottomMargin = 51,
            LeftRightMargin = 50,
            PageRange = 55,
            BeginningPage = 56,
            EndingPage = 57
        };
        public enum XDW_PAGEFORM_FOOTER                         /* XDW_CreatePageFormAnnotation()のnPropの値: */
        {
            /// <summary>
            /// The header, footer and page-number sets share ids 0 to 7 and 72 to 77 for text and
            /// font properties, and 49 to 51 and 55 to 57 for layout. The footer set is identical
            /// to the header set.
            /// </summary>
            Text = 0,
            FontName = 1,
            /// <summary>
            /// The combined FontStyle id (2) coexists with four separate style ids 72 to 75.
            /// Likewise FontPitchAndFamily (5) coexists with FontPitch 76 and FontFamily 77, so
            /// each combined and split property has its own number.
            /// </summary>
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
            Alignment = 49,
            TopBottomMargin = 51,
            LeftRightMargin = 50,
            PageRange = 55,
            BeginningPage = 56,
            EndingPage = 57
        };
        public enum XDW_PAGEFORM_HEADER                         /* XDW_CreatePageFormAnnotation()のnPropの値: */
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
            Alignment = 49,
            TopBottomMargin = 51,
            LeftRightMargin = 50,
            PageRange = 55,
            BeginningPage = 56,
            EndingPage = 57
        };
        public enum XDW_PAGEFORM_PAGENUMBER                     /* XDW_CreatePageFormAnnotation()のnPropの値: */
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
            /// <summary>
            /// VerPosition 52, StartingNumber 53 and Digit 54 exist only in the page-number set.
            /// They fill the gap that the other form enums leave between TopBottomMargin 51 and
            /// PageRange 55.
            /// </summary>
            VerPosition = 52,
            Alignment = 49,
            TopBottomMargin = 51,
            LeftRightMargin = 50,
            StartingNumber = 53,
            Digit = 54,
            PageRange = 55,
            BeginningPage = 56,
            EndingPage = 57
        };
        public enum XDW_PAGEFORM_TOPIMAGE                       /* XDW_CreatePageFormAnnotation()のnPropの値: */
        {
            ImageFile = 59,
            Zoom = 58,
            Alignment = 49,
            TopBottomMargin = 51,
            LeftRightMargin = 50,
            PageRange = 55,
            BeginningPage = 56,
            EndingPage = 57
        };
        /// <summary>
        /// Kinds of page form, numbered 0 to 4. Each name matches one of the XDW_PAGEFORM_*
        /// property enums above: HEADER with XDW_PAGEFORM_HEADER, PAGENUMBER with
        /// XDW_PAGEFORM_PAGENUMBER, and so on.
        /// </summary>
        public enum XDW_PAGE_FORM                               /* ページ帳票アノテーションの種類 */
        {
            HEADER = 0,         /* ページ見出し */
            FOOTER = 1,         /* ページ下見出し */
            TOPIMAGE = 2,       /* ページ上画像 */
            BOTTOMIMAGE = 3,    /* ページ下画像 */
            PAGENUMBER = 4,     /* ページ番号 */
        };
        public enum XDW_PAGE_FORM_JA                            /* ページ帳票アノテーションの種類 */
        {
            上見出し = 0,       /* ページ上見出し */
            下見出し = 1,       /* ページ下見出し */
            上画像 = 2,         /* ページ上画像 */
            下画像 = 3,         /* ページ下画像 */
            ページ番号 = 4,     /* ページ番号 */
        };
        /// <summary>
        /// 0 applies the page form to every page and 1 to a specified range. The page-form enums
        /// carry BeginningPage 56 and EndingPage 57 alongside PageRange 55.
        /// </summary>
        public enum XDW_PAGE_RANGE                              /* ページ帳票アノテーションの印刷ページ範囲 */
        {
            ALL = 0,            /* すべてのページ */
            SPECIFIED = 1       /* 指定ページ */
        };
        public enum XDW_PAGE_RANGE_JA                           /* ページ帳票アノテーションの印刷ページ範囲 */
        {
            全て = 0,           /* すべてのページ */
            ページ指定 = 1      /* 指定ページ */
        };
        /// <summary>
        /// 0 is portrait and 1 is landscape; there is no third orientation.
        /// </summary>
        public enum XDW_PAPER_ORIENTATION                       /* 用紙の印刷方向 */
        {
            PORTRAIT = 0,   /* 縦 */
            LANDSCAPE = 1,  /* 横 */
        };
        public enum XDW_PAPER_ORIENTATION_JA                    /* 用紙の印刷方向 */
        {
            縦 = 0,         /* 縦 */
            横 = 1,         /* 横 */
        };
        /// <summary>
        /// Two colour kinds, 0 monochrome and 1 colour, which read as a boolean by value.
        /// </summary>
        public enum XDW_PC                                      /* 色の種類 */
        {
            MONO = 0,       /* モノクロ */
            COLOR = 1,      /* カラー */
        };
        public enum XDW_PC_JA                                   /* 色の種類 */
        {
            白黒 = 0,       /* モノクロ */
            カラー = 1,     /* カラー */
        };
        /// <summary>
        /// Single-bit permissions 0x02, 0x04, 0x08 and 0x10 that combine with OR. Allowing print
        /// and copy gives 0x08 | 0x10 = 0x18 = 24, and testing one right is (value &amp;
        /// (int)XDW_PERM.PRINT) != 0. Bit 0x01 has no member.
        /// </summary>
        public enum XDW_PERM                                    /* XDW_SetDocumentPermission,XDW_GetDocumentPermissionに渡す値 */
        {
            DOC_EDIT = 0x00000002,  /* 文書の編集許可 */
            ANNO_EDIT = 0x00000004, /* 注釈の編集許可 */
            PRINT = 0x00000008,     /* 印刷許可 */
            COPY = 0x00000010,      /* 文書内容の抽出許可 */
        };
        public enum XDW_PERM_JA                                 /* XDW_SetDocumentPermission,XDW_GetDocumentPermissionに渡す値 */
        {
            文書の編集 = 0x00000002,        /* 文書の編集許可 */
            アノテーションの編集 = 0x00000004,  /* 注釈の編集許可 */
            印刷 = 0x00000008,              /* 印刷許可 */
            転記 = 0x00000010,              /* 文書内容の抽出許可 */
        };
        /// <summary>
        /// Selects the source and target, 0 to 2. The third value addresses a document held inside
        /// a binder rather than the binder as a whole.
        /// </summary>
        public enum XDW_PF                                      /* 変換元と変換先の指定 */
        {
            XDW = 0,        /* DocuWorks文書->XDW文書 */
            XBD = 1,        /* バインダー通し目次->XBD文書 */
            XDW_IN_XBD = 2  /* 内部DocuWorks文書指定->XBD文書内部DocuWorks文書 */
        };
        public enum XDW_PF_JA                                   /* 変換元と変換先の指定 */
        {
            DocuWorks文書 = 0,      /* DocuWorks文書->XDW文書 */
            バインダー通し = 1,     /* バインダー通し目次->XBD文書 */
            内部DocuWorks文書指定 = 2   /* 内部DocuWorks文書指定->XBD文書内部DocuWorks文書 */
        };
        /// <summary>
        /// NULL here is an ordinary member name, not the C# null literal, so XDW_PGT.NULL is simply
        /// the value 0.
        /// </summary>
        public enum XDW_PGT                                     /* 元データのタイプ */
        {
            NULL = 0,       /* 新規作成 */
            FROMIMAGE = 1,  /* イメージから作成 */
            FROMAPPL = 2    /* アプリケーションのデータから作成 */
        };
        public enum XDW_PGT_JA                                  /* 元データのタイプ */
        {
            新規作成 = 0,       /* 新規作成 */
            イメージ = 1,       /* イメージから作成 */
            アプリケーション = 2/* アプリケーションのデータから作成 */
        };
        /// <summary>
        /// 0 treats the points as an open polyline and 1 as a closed polygon.
        /// </summary>
        public enum XDW_POLYGON_CLOSE                           /* 折れ線の種類 */
        {
            OPEN = 0,   /* 折れ線 */
            CLOSE = 1,  /* 多角形 */
        };
        public enum XDW_POLYGON_CLOSE_JA                        /* 折れ線の種類 */
        {
            折れ線 = 0,     /* 折れ線 */
            多角形 = 1,     /* 多角形 */
        };
        /// <summary>
        /// 0 reads the external text file path as absolute and 1 as relative.
        /// </summary>
        public enum XDW_PR                                      /* 外部テキストファイルのパスの解釈方法 */
        {
            ABSOLUTE_PATH = 0,  /* 絶対パス */
            RELATIVE_PATH = 1   /* 相対パス */
        };
        public enum XDW_PR_JA                                   /* 外部テキストファイルのパスの解釈方法 */
        {
            絶対 = 0,           /* 絶対パス */
            相対 = 1            /* 相対パス */
        };
        /// <summary>
        /// Differs from XDW_OCR_PRIORITY: here 0 means no OCR at all, SPEED is 1 and RECOGNITION is
        /// 2. An XDW_OCR_PRIORITY.SPEED (0) cast into this enum would therefore become NONE.
        /// </summary>
        public enum XDW_PRIORITY                                /* OCR処理優先指定 */
        {
            NONE = 0,           /* OCRを実行しない */
            SPEED = 1,          /* 速度優先 */
            RECOGNITION = 2,    /* 認識率優先*/
        };
        public enum XDW_PRIORITY_JA                             /* OCR処理優先指定 */
        {
            行わない = 0,       /* OCRを実行しない */
            速度優先 = 1,       /* 速度優先 */
            認識率優先 = 2,     /* 認識率優先*/
        };
        /// <summary>
        /// The ": int" only spells out the default underlying type. Ids 0 to 4 select the title,
        /// subtitle, author, keywords and comments summary properties.
        /// </summary>
        public enum XDW_PROP : int                              /* XDW_GetDocmentPropertyExとXDW_SetDocumentPropertyExに使用する文書属性の概要のプロパティ */
        {
            TITLE = 0,          /* 表題 */
            SUBJECT = 1,        /* サブタイトル */
            AUTHOR = 2,         /* 作成者 */
            KEYWORDS = 3,       /* キーワード */
            COMMENTS = 4,       /* コメント */
        };
        public enum XDW_PROP_JA : int                           /* XDW_GetDocmentPropertyExとXDW_SetDocumentPropertyExに使用する文書属性の概要のプロパティ */
        {
            タイトル = 0,       /* 表題 */
            サブタイトル = 1,   /* サブタイトル */
            作成者 = 2,         /* 作成者 */
            キーワード = 3,     /* キーワード */
            コメント = 4,       /* コメント */
        };
        /// <summary>
        /// Protection schemes keyed by small integers, not bits. 2 has no member, so (XDW_PROTECT)2
        /// is a legal C# value that Enum.IsDefined rejects and ToString prints as "2".
        /// </summary>
        public enum XDW_PROTECT : int                           /* 保護方式 */
        {
            NONE = 0x00000000,                  /* 文書保護なし */
            PSWD56 = 0x00000001,                /* XDW_PROTECT_SAVEKEY_PSWD */
            PSWD128 = 0x00000003,               /* XDW_PROTECT_SAVEKEY_PSWD128 */
            PKI128 = 0x00000004,                /* XDW_PROTECT_SAVEKEY_PKI128 */
            STAMP = 0x00000005,                 /* XDW_PROTECT_SAVEKEY_STAMP */
            CONTEXT_SERVICE = 0x00000006,       /* XDW_PROTECT_SAVEKEY_SERVER */
            PSWD256 = 0x00000007,               /* XDW_PROTECT_SAVEKEY_PSWD256 */
            PKI256 = 0x00000008,                /* XDW_PROTECT_SAVEKEY_PKI256 */
        };
        public enum XDW_PROTECT_JA : int                            /* 保護方式 */
        {
            無し = 0x00000000,                      /* 文書保護なし */
            パスワード56ビット = 0x00000001,       /* XDW_PROTECT_SAVEKEY_PSWD */
            パスワード128ビット = 0x00000003,      /* XDW_PROTECT_SAVEKEY_PSWD128 */
            電子証明書128ビット = 0x00000004,       /* XDW_PROTECT_SAVEKEY_PKI128 */
            DocuWorks電子印鑑 = 0x00000005,         /* XDW_PROTECT_SAVEKEY_STAMP */
            コンテキストサービス = 0x00000006,      /* XDW_PROTECT_SAVEKEY_SERVER */
            パスワード256ビット = 0x00000007,       /* XDW_PROTECT_SAVEKEY_PSWD256 */
            電子証明書256ビット = 0x00000008,       /* XDW_PROTECT_SAVEKEY_PKI256 */
        };
        /// <summary>
        /// The numbers do not rise with strength: NORMAL is 1 but WEAK is 2, so a comparison such
        /// as value &gt;= NORMAL does not mean "at least normal strength".
        /// </summary>
        public enum XDW_REDUCE_NOISE                            /* ノイズ除去指定*/
        {
            NONE = 0,           /* ノイズ除去を行わない */
            NORMAL = 1,         /* 普通 */
            WEAK = 2,           /* 弱めに効かせる */
            STRONG = 3,         /* 強めに効かせる */
        };
        public enum XDW_REDUCE_NOISE_JA                         /* ノイズ除去指定*/
        {
            行わない = 0,       /* ノイズ除去を行わない */
            普通 = 1,           /* 普通 */
            弱く = 2,           /* 弱めに効かせる */
            強く = 3,           /* 強めに効かせる */
        };
        /// <summary>
        /// Each value is the angle itself in degrees, so (int)XDW_ROT._270 is 270 and no lookup
        /// table is needed. The leading underscore is required because a C# identifier cannot start
        /// with a digit.
        /// </summary>
        public enum XDW_ROT                                     /* 文字方向 */
        {
            _0 = 0,     /* 0度 */
            _90 = 90,   /* 90度 */
            _180 = 180, /* 180度 */
            _270 = 270, /* 270度 */
        };
        public enum XDW_ROT_JA                                  /* 文字方向 */
        {
            _0度 = 0,   /* 0度 */
            _90度 = 90, /* 90度 */
            _180度 = 180,/* 180度 */
            _270度 = 270, /* 270度 */
        };
        /// <summary>
        /// SHOW is declared before HIDE, but Enum.GetValues and GetNames return members sorted by
        /// value, so both list HIDE (0) first. The same holds for XDW_STARCH, XDW_TOGGLE and XDW_WW
        /// below.
        /// </summary>
        public enum XDW_SA                                      /* 一括表示時状態 */
        {
            SHOW = 1,   /* 表示 */
            HIDE = 0,   /* 非表示 */
        };
        public enum XDW_SA_JA                                       /* 一括表示時状態 */
        {
            表示 = 1,                   /* 表示 */
            非表示 = 0,                 /* 非表示 */
        };
        /// <summary>
        /// Codes 0 to 16, where OK is 1 and 0 means an unknown error, so zero is not success. The
        /// same names in XDW_SIGNATURE_PKI_ERROR carry other numbers from 6 on (BAD_SIGN is 7 here
        /// but 13 there), so these two enums must not be converted by cast.
        /// </summary>
        public enum XDW_SECURITY_PKI_ERROR                      /* XDW_GetSecurityPkiErrorInfo()が返却する値*/
        {
            UNKNOWN = 0,                    /* 未知のエラー */
            OK = 1,                         /* 処理に成功した */
            BAD_PLATFORM = 2,               /* 実行環境が不適切 */
            WRITE_REG_ERROR = 3,            /* レジストリの書き込みに失敗した */
            BAD_TRUST_LEVEL = 4,            /* 設定されている信頼レベルが不正 */
            BAD_REVOKE_CHECK_TYPE = 5,      /* 設定されている検証方法が不正 */
            REVOKED = 6,                    /* 証明書が失効している */
            BAD_SIGN = 7,                   /* 証明書の署名が不正 */
            REVOKE_CHECK_ERROR = 8,         /* 証明書の失効確認ができない */
            OUT_OF_VALIDITY = 9,            /* 証明書の有効期間外 */
            NO_CERT = 10,                   /* 証明書が存在しない */
            FAILURE_IMPORT_CERT = 11,       /* 証明書の登録に失敗した */
            NO_ROOT_CERT = 12,              /* ルート証明書または中間CA証明書が存在しない */
            BAD_CERT_FORMAT = 13,           /* 証明書フォーマットが不正 */
            BAD_CERT_USAGE = 14,            /* 証明書が暗号化用ではない */
            CA_CERT_IS_REVOKED = 15,        /*中間CA証明書が破棄されている */
            TOO_MANY_CERT = 16,             /* 指定された証明書が多すぎる */
        };
        public enum XDW_SECURITY_PKI_ERROR_JA                   /* XDW_GetSecurityPkiErrorInfo()が返却する値*/
        {
            未知のエラー = 0,                           /* 未知のエラー */
            処理に成功した = 1,                         /* 処理に成功した */
            実行環境が不適切 = 2,                       /* 実行環境が不適切 */
            レジストリの書き込みに失敗した = 3,        /* レジストリの書き込みに失敗した */
            設定されている信頼レベルが不正 = 4,        /* 設定されている信頼レベルが不正 */
            設定されている検証方法が不正 = 5,          /* 設定されている検証方法が不正 */
            証明書が失効している = 6,                   /* 証明書が失効している */
            証明書の署名が不正 = 7,                     /* 証明書の署名が不正 */
            証明書の失効確認ができない = 8,            /* 証明書の失効確認ができない */
            証明書の有効期間外 = 9,                     /* 証明書の有効期間外 */
            証明書が存在しない = 10,                    /* 証明書が存在しない */
            証明書の登録に失敗した = 11,                /* 証明書の登録に失敗した */
            ルート証明書または中間CA証明書が存在しない = 12,       /* ルート証明書または中間CA証明書が存在しない */
            証明書フォーマットが不正 = 13,              /* 証明書フォーマットが不正 */
            証明書が暗号化用ではない = 14,              /* 証明書が暗号化用ではない */
            中間CA証明書が破棄されている = 15,          /*中間CA証明書が破棄されている */
            指定された証明書が多すぎる = 16,            /* 指定された証明書が多すぎる */
        };
        /// <summary>
        /// Signature kinds use the sparse codes 100, 102 and 105. 101, 103 and 104 have no member.
        /// </summary>
        public enum XDW_SIGNATURE                               /* XDW_SetDigitalSignature2()のnAlgの値：電子署名タイプ */
        {
            STAMP = 100,        /* DocuWorks 電子印鑑 */
            PKI_SHA1 = 102,     /* ICカードなどに格納された国家電子認証情報 */
            PKI_SHA256 = 105,   /* RSASSA-PKCS1-v1_5アルゴリズムでハッシュ関数はSHA256を使用 */
        };
        public enum XDW_SIGNATURE_JA                            /* XDW_SetDigitalSignature2()のnAlgの値：電子署名タイプ */
        {
            DocuWorks電子印鑑 = 100,    /* DocuWorks 電子印鑑 */
            電子証明書SHA1 = 102,       /* ICカードなどに格納された国家電子認証情報 */
            電子証明書SHA256 = 105,     /* RSASSA-PKCS1-v1_5アルゴリズムでハッシュ関数はSHA256を使用 */
        };
        /// <summary>
        /// Certificate states 0 to 10. Only OK (1) reports a valid certificate, and UNKNOWN (0)
        /// means not yet checked.
        /// </summary>
        public enum XDW_SIGNATURE_PKI_CERT                      /* 証明書状態 */
        {
            UNKNOWN = 0,                /* 未検証 */
            OK = 1,                     /* PKI電子署名の証明書が有効 */
            NO_ROOT_CERTIFICATE = 2,    /* PKI電子署名の証明書の発行者が不明 */
            NO_REVOCATION_CHECK = 3,    /* 失効確認ができない */
            OUT_OF_VALIDITY = 4,        /* 有効期限不正 */
            OUT_OF_VALIDITY_AT_SIGNED_TIME = 5, /* 有効期限外(署名日時時点の有効期間外) */
            REVOKE_CERTIFICATE = 6,     /* 破棄済み */
            REVOKE_INTERMEDIATE_CERTIFICATE = 7,/* 中間証明書破棄済み */
            INVALID_SIGNATURE = 8,      /* 署名非対応の電子署名のため検証できない */
            INVALID_USAGE = 9,          /* キー使用方法不正 */
            UNDEFINED_ERROR = 10,       /* 未定義エラー */
        };
        public enum XDW_SIGNATURE_PKI_CERT_JA                   /* 証明書状態 */
        {
            未検証 = 0,                         /* 未検証 */
            有効 = 1,                           /* PKI電子署名の証明書が有効 */
            ルート証明書不明 = 2,               /* PKI電子署名の証明書の発行者が不明 */
            失効確認不可 = 3,                   /* 失効確認ができない */
            有効期限外 = 4,                     /* 有効期限不正 */
            有効期限不正 = 5,                   /* 有効期限外(署名日時時点の有効期間外) */
            破棄済み = 6,                       /* 破棄済み */
            中間証明書破棄済み = 7,             /* 中間証明書破棄済み */
            署名不正 = 8,                       /* 署名非対応の電子署名のため検証できない */
            キー使用方法不正 = 9,               /* キー使用方法不正 */
            未定義エラー = 10,                  /* 未定義エラー */
        };
        /// <summary>
        /// 0 is unchecked and 3 is tampered. 1 and 2 are unmodified and modified without trust
        /// confirmed, and 4 and 5 are the same pair with a trusted issuer, so GOOD_TRUSTED - GOOD =
        /// 3 = MODIFIED_TRUSTED - MODIFIED.
        /// </summary>
        public enum XDW_SIGNATURE_PKI_DOC                       /* 文書状態 */
        {
            UNKNOWN = 0,        /* 未検証 */
            GOOD = 1,           /* 編集なし、信頼確認できていない */
            MODIFIED = 2,       /* 編集あり、信頼確認できていない */
            BAD = 3,            /* 文書が改ざんされている */
            GOOD_TRUSTED = 4,   /* 編集なし、信頼された発行者の証明書を使用している */
            MODIFIED_TRUSTED = 5,/* 編集あり、信頼された発行者の証明書を使用している */
        }
        public enum XDW_SIGNATURE_PKI_DOC_JA                    /* 文書状態 */
        {
            未検証 = 0,                         /* 未検証 */
            検証済み_未編集_信頼未確認 = 1,     /* 編集なし、信頼確認できていない */
            検証済み_編集あり_信頼未確認 = 2,   /* 編集あり、信頼確認できていない */
            異常 = 3,                           /* 文書が改ざんされている */
            検証済み_未編集_信頼確認 = 4,       /* 編集なし、信頼された発行者の証明書を使用している */
            検証済み_編集あり_信頼確認 = 5,     /* 編集あり、信頼された発行者の証明書を使用している */
        }
        /// <summary>
        /// Verification errors 0 to 21 with OK at 1, not 0. Names 0 to 5 match
        /// XDW_SECURITY_PKI_ERROR, but later shared names sit at other numbers (NO_ROOT_CERT is 18
        /// here and 12 there).
        /// </summary>
        public enum XDW_SIGNATURE_PKI_ERROR                     /* 検証処理で発生したエラー */
        {
            UNKNOWN = 0,                    /* 未知のエラー */
            OK = 1,                         /* 処理に成功した */
            BAD_PLATFORM = 2,               /* 実行環境不適切 */
            WRITE_REG_ERROR = 3,            /* レジストリの書き込みに失敗した */
            BAD_TRUST_LEVEL = 4,            /* 設定されている信頼レベルが不正 */
            BAD_REVOKE_CHECK_TYPE = 5,      /* 設定されている検証方法が不正 */
            BAD_AUTO_IMPORT_CERT_FLAG = 6,  /* 自動登録フラグが不正 */
            BAD_SIGN_CONFIG = 7,            /* 署名の設定内容が不正 */
            NO_IMAGE_FILE = 8,              /* イメージファイルが存在しない */
            BAD_SIGN_CERT = 9,              /* 選択されていた証明書を対応する有効な証明書が見つからない */
            NO_SIGN_CERT = 10,              /* 署名証明書が選択されていない */
            NOT_USE_PRIVATE_KEY = 11,       /* 秘密鍵にアクセスできなかった */
            INVALID = 12,                   /* 証明書が未検証 */
            BAD_SIGN = 13,                  /* 証明書の署名が不正 */
            REVOKE_CHECK_ERROR = 14,        /* 証明書の失効確認ができない */
            OUT_OF_VALIDITY = 15,           /* 証明書の有効期間外 */
            NO_CERT = 16,                   /* 証明書が存在しない */
            FAILURE_IMPOPT_CERT = 17,       /* 証明書の登録に失敗した */
            NO_ROOT_CERT = 18,              /* ルート証明書が存在しない */
            BAD_CERT_SIZE = 19,             /* 証明書サイズが不正 */
            BAD_ARG = 20,                   /* 引数が不正 */
            BAD_CERT_FORMAT = 21,           /* 証明書フォーマットが不正 */
        };
        public enum XDW_SIGNATURE_PKI_ERROR_JA                  /* 検証処理で発生したエラー */
        {
            未知のエラー = 0,                           /* 未知のエラー */
            処理に成功した = 1,                         /* 処理に成功した */
            実行環境が不適切 = 2,                       /* 実行環境不適切 */
            レジストリの書き込みに失敗した = 3,        /* レジストリの書き込みに失敗した */
            設定されている信頼レベルが不正 = 4,        /* 設定されている信頼レベルが不正 */
            設定されている検証方法が不正 = 5,          /* 設定されている検証方法が不正 */
            証明書の自動登録フラグの値が不正 = 6,      /* 自動登録フラグが不正 */
            署名の設定内容が不正 = 7,                  /* 署名の設定内容が不正 */
            イメージファイルが存在しない = 8,          /* イメージファイルが存在しない */
            選択されていた証明書が使えなくなった = 9,  /* 選択されていた証明書を対応する有効な証明書が見つからない */
            署名証明書が選択されていない = 10,          /* 署名証明書が選択されていない */
            秘密鍵にアクセスできなかった = 11,          /* 秘密鍵にアクセスできなかった */
            証明書が失効している = 12,                  /* 証明書が失効している */
            証明書の署名が不正 = 13,                    /* 証明書の署名が不正 */
            証明書の失効確認ができない = 14,            /* 証明書の失効確認ができない */
            証明書の有効期間外 = 15,                    /* 証明書の有効期間外 */
            証明書が存在しない = 16,                    /* 証明書が存在しない */
            証明書の登録に失敗した = 17,                /* 証明書の登録に失敗した */
            ルート証明書が存在しない = 18,              /* ルート証明書が存在しない */
            証明書サイズが不正 = 19,                    /* 証明書サイズが不正 */
            引数が不正 = 20,                            /* 引数が不正 */
            証明書フォーマットが不正 = 21,              /* 証明書フォーマットが不正 */
        };
        /// <summary>
        /// Trust level and revocation-check method packed into one value 0 to 4. Nonzero odd values
        /// use a local revocation list and even values check online, with 1 and 2 at medium trust
        /// and 3 and 4 at high.
        /// </summary>
        public enum XDW_SIGNATURE_PKI_TYPE                      /* デジタル署名やタイムスタンプで使用している信頼レベル・失効確認方法 */
        {
            LOW = 0,            /* 信頼レベル低 */
            MID_LOCAL = 1,      /* 信頼レベル中 ローカルの失効リストで確認 */
            MID_NETWORK = 2,    /* 信頼レベル中 オンラインで失効確認 */
            HIGH_LOCAL = 3,     /* 信頼レベル高 ローカルの失効リストで確認 */
            HIGH_NETWORK = 4,   /* 信頼レベル高 オンラインで失効確認 */
        }
        public enum XDW_SIGNATURE_PKI_TYPE_JA                   /* デジタル署名やタイムスタンプで使用している信頼レベル・失効確認方法 */
        {
            信頼レベル低 = 0,                   /* 信頼レベル低 */
            信頼レベル中_ローカル失効確認 = 1,  /* 信頼レベル中 ローカルの失効リストで確認 */
            信頼レベル中_オンライン失効確認 = 2,/* 信頼レベル中 オンラインで失効確認 */
            信頼レベル高_ローカル失効確認 = 3,  /* 信頼レベル高 ローカルの失効リストで確認 */
            信頼レベル高_オンライン失効確認 = 4,/* 信頼レベル高 オンラインで失効確認 */
        }
        /// <summary>
        /// 0 is unverified, and 1 to 3 are verified outcomes: 1 unedited, 2 edited, 3 abnormal.
        /// </summary>
        public enum XDW_SIGNATURE_STAMP_DOC                     /* XDW_VerifySignature()のnDoc引数: 文書状態 */
        {
            NONE = 0,           /* 未検証 */
            NOEDIT = 1,         /* 検証済み 未編集 */
            EDIT = 2,           /* 検証済み 編集あり */
            BAD = 3,            /* 検証済み 異常 */
        };
        public enum XDW_SIGNATURE_STAMP_DOC_JA                  /* XDW_VerifySignature()のnDoc引数: 文書状態 */
        {
            未検証 = 0,                 /* 未検証 */
            検証済み_未編集 = 1,        /* 検証済み 未編集 */
            検証済み_編集あり = 2,      /* 検証済み 編集あり */
            検証済み_異常 = 3,          /* 検証済み 異常 */
        };
        /// <summary>
        /// Declaration order differs from numeric order: UNKNOWN = 9999 is listed before
        /// OUT_OF_MEMORY = 100, while the JA enum lists them the other way round, and only the
        /// values pair up. OK is 0 here, unlike the PKI error enums, where 0 is UNKNOWN.
        /// </summary>
        public enum XDW_SIGNATURE_STAMP_ERROR           /* XDW_VerifySignature(),XDW_SetDigitalSignature2()が返却する値 */
        {
            OK = 0,                 /* 処理に成功した */
            NO_OPENING_CASE = 1,    /* 開いている電子印鑑ケースが無い */
            NO_SELFSTAMP = 2,       /* これから捺印しようとしている電子印鑑ケースに自分の電子印鑑が1つも無い */
            OUT_OF_VALIDITY = 3,    /* 自分の電子印鑑の有効期限が過ぎている */
            INVALID_DATA = 4,       /* 署名対象文書や電子印鑑ケースなどのデータが不整合 */
            UNKNOWN = 9999,         /* 想定外のエラー */
            OUT_OF_MEMORY = 100,    /* メモリ不足 */
        };
        public enum XDW_SIGNATURE_STAMP_ERROR_JA        /* XDW_VerifySignature(),XDW_SetDigitalSignature2()が返却する値 */
        {
            処理に成功した = 0,                             /* 処理に成功した */
            開いている電子印鑑ケースが無いため処理に失敗した = 1,   /* 開いている電子印鑑ケースが無い */
            電子印鑑ケースの中に自分の電子印鑑が1つも無いため処理に失敗した = 2,   /* これから捺印しようとしている電子印鑑ケースに自分の電子印鑑が1つも無い */
            電子印鑑の有効期限が過ぎているため処理に失敗した = 3,     /* 自分の電子印鑑の有効期限が過ぎている */
            署名対象文書や電子印鑑ケースなどのデータが不整合のため処理に失敗した = 4,    /* 署名対象文書や電子印鑑ケースなどのデータが不整合 */
            メモリ不足のため処理に失敗した = 100,                   /* メモリ不足 */
            予期しないエラーのため処理に失敗した = 9999,            /* 想定外のエラー */
        };
        /// <summary>
        /// 0 is unverified. 1 and 2 are both verified, and they differ only in whether the stamp is
        /// on the trust list.
        /// </summary>
        public enum XDW_SIGNATURE_STAMP_STAMP               /* XDW_VerifySignature()のnStamp引数: 電子印鑑状態 */
        {
            NONE = 0,       /* 未検証 */
            TRUSTED = 1,    /* 検証済み 信頼リストに登録済み */
            NOTRUST = 2,    /* 検証済み 信頼リストに未登録 */
        };
        public enum XDW_SIGNATURE_STAMP_STAMP_JA            /* XDW_VerifySignature()のnStamp引数: 電子印鑑状態 */
        {
            未検証 = 0,                     /* 未検証 */
            検証済み_電子印鑑登録済み = 1,  /* 検証済み 信頼リストに登録済み */
            検証済み_電子印鑑未登録 = 2,    /* 検証済み 信頼リストに未登録 */
        };
        /// <summary>
        /// FREE is 0, then A3, A4, A5, B4 and B5 each follow as a portrait/landscape pair. Every
        /// nonzero odd value is portrait and every even one landscape: A4_PORTRAIT = 3, and 3 + 1 =
        /// 4 is A4_LANDSCAPE.
        /// </summary>
        public enum XDW_SIZE                                /* ページ最大サイズ */
        {
            FREE = 0,       /* 任意 */
            A3_PORTRAIT = 1,/* A3縦 */
            A3_LANDSCAPE = 2,/* A3横 */
            A4_PORTRAIT = 3,/* A4縦 */
            A4_LANDSCAPE = 4,/* A4横 */
            A5_PORTRAIT = 5,/* A5縦 */
            A5_LANDSCAPE = 6,/* A5横 */
            B4_PORTRAIT = 7,/* B4縦 */
            B4_LANDSCAPE = 8,/* B4横 */
            B5_PORTRAIT = 9,/* B5縦 */
            B5_LANDSCAPE = 10,/* B5横 */
        };
        public enum XDW_SIZE_JA                             /* ページ最大サイズ */
        {
            ページ最大サイズ = 0,    /* 任意 */
            A3縦 = 1,                /* A3縦 */
            A3横 = 2,                /* A3横 */
            A4縦 = 3,                /* A4縦 */
            A4横 = 4,                /* A4横 */
            A5縦 = 5,                /* A5縦 */
            A5横 = 6,                /* A5横 */
            B4縦 = 7,                /* B4縦 */
            B4横 = 8,                /* B4横 */
            B5縦 = 9,                /* B5縦 */
            B5横 = 10,                /* B5横 */
        };
        /// <summary>
        /// 0 orders the stamp date year-month-day and 1 day-month-year.
        /// </summary>
        public enum XDW_STAMP_DATE_ORDER                    /* 日付合わせ方法の指定 */
        {
            YMD = 0,    /* 年月日 */
            DMY = 1,    /* 日月年 */
        };
        public enum XDW_STAMP_DATE_ORDER_JA                 /* 日付合わせ方法の指定 */
        {
            年月日 = 0,     /* 年月日 */
            日月年 = 1,     /* 日月年 */
        };
        /// <summary>
        /// 0 sets the stamp date automatically and 1 manually.
        /// </summary>
        public enum XDW_STAMP_DATE_STYLE                    /* 日付表示方法の指定 */
        {
            AUTO = 0,   /* 自動 */
            MANUAL = 1, /* 手動 */
        };
        public enum XDW_STAMP_DATE_STYLE_JA                 /* 日付表示方法の指定 */
        {
            自動 = 0,   /* 自動 */
            手動 = 1,   /* 手動 */
        };
        /// <summary>
        /// ON is 1 and OFF is 0, declared in that order, so the value reads directly as a boolean.
        /// </summary>
        public enum XDW_STARCH                              /* 接着指定（XDW_AA_SetStampFrameに使用） */
        {
            ON = 1,             /* 接着指定固定 */
            OFF = 0,            /* 接着解除 */
        };
        public enum XDW_STARCH_JA                           /* 接着指定（XDW_AA_SetStampFrameに使用） */
        {
            固定 = 1,           /* 接着指定固定 */
            解除 = 0,           /* 接着解除 */
        };
        /// <summary>
        /// Bits 1, 2 and 4 that combine with OR. SUMMARY_INFO | USER_DEF gives 3, which has no
        /// member of its own and so prints as "3".
        /// </summary>
        public enum XDW_SUCCESSION                          /* 文書複製・文書追加の印刷時の設定を引き継ぐするかどうかの設定 */
        {
            SUMMARY_INFO = 1,   /* 文書属性の概要 */
            USER_DEF = 2,       /* 文書属性のユーザー定義 */
            ANNOTATION = 4,     /* 注釈のすべて(選択)(お客様非展開用) */
        };
        public enum XDW_SUCCESSION_JA                       /* 文書複製・文書追加の印刷時の設定を引き継ぐするかどうかの設定 */
        {
            文書属性の概要 = 1,                 /* 文書属性の概要 */
            文書属性のユーザー定義 = 2,         /* 文書属性のユーザー定義 */
            アノテーション = 4,                 /* 注釈のすべて(選択)(お客様非展開用) */
        };
        public enum XDW_TD                                  /* テキスト方向 */
        {
            HORIZONTAL = 0,     /* 横書き */
            VERTICAL = 1,       /* 縦書き */
        };
        public enum XDW_TD_JA                               /* テキスト方向 */
        {
            横書き = 0,         /* 横書き */
            縦書き = 1,         /* 縦書き */
        };
        /// <summary>
        /// Text kinds 0 to 3. UNICODE_IFNECESSARY is 3, numerically equal to MULTIBYTE | UNICODE (1
        /// | 2), yet it is declared as its own member.
        /// </summary>
        public enum XDW_TEXT                                /* XDW_SetDocumentProperty()のテキスト種類 */
        {
            UNKNOWN = 0x00000000,       /* 未知 */
            MULTIBYTE = 0x00000001,     /* マルチバイト文字列 */
            UNICODE = 0x00000002,       /* Unicode文字列 */
            UNICODE_IFNECESSARY = 0x00000003, /* 必要があればUnicode文字列 */
        };
        public enum XDW_TEXT_JA                             /* XDW_SetDocumentProperty()のテキスト種類 */
        {
            不明 = 0x00000000,              /* 未知 */
            マルチバイト = 0x00000001,      /* マルチバイト文字列 */
            ユニコード = 0x00000002,        /* Unicode文字列 */
            必要があればユニコード = 0x00000003, /* 必要があればUnicode文字列 */
        };
        /// <summary>
        /// ON is 1 and OFF is 0, so the value reads directly as a boolean.
        /// </summary>
        public enum XDW_TOGGLE                              /* ・4.3.3.8印刷番号の印刷の設定 ・4.3.3.9複製部数表示の印刷の設定 */
        {
            ON = 1,             /* する */
            OFF = 0,            /* しない */
        };
        public enum XDW_TOGGLE_JA                           /* ・4.3.3.8印刷番号の印刷の設定 ・4.3.3.9複製部数表示の印刷の設定 */
        {
            する = 1,           /* する */
            しない = 0,         /* しない */
        };
        /// <summary>
        /// FOLDED is 1 and NOT_FOLDED is 0.
        /// </summary>
        public enum XDW_WW                                  /* 折り返しの指定 */
        {
            FOLDED = 1,         /* 折り返す */
            NOT_FOLDED = 0,     /* 折り返さない */
        };
        public enum XDW_WW_JA                               /* 折り返しの指定 */
        {
            折り返す = 1,       /* 折り返す */
            折り返さない = 0,     /* 折り返さない */
        };
        /// <summary>
        /// 0 targets a page and 1 a link annotation.
        /// </summary>
        public enum XDW_XL                                  /* リンク／ジャンプ／製本目次リンクのジャンプ先の指定 */
        {
            SPECIFIED_PAGE = 0,     /* ページ */
            SPECIFIED_ANNOTATION_LINK = 1,/* リンクアノテーション */
        };
        public enum XDW_XL_JA                               /* リンク／ジャンプ／製本目次リンクのジャンプ先の指定 */
        {
            ページ = 0,                 /* ページ */
            リンクアノテーション = 1,       /* リンクアノテーション */
        };

        /* =====
         * 構造体
         * ===== */
        private struct _XDW_AA_ARC_INITIAL_DATA
        {
            /// <summary>
            /// This header sits at offset 0 of every annotation initial-data struct, so its fields
            /// lie at the same place in each of them. Here width and height follow it, giving 16 +
            /// 8 = 24 bytes.
            /// </summary>
            public _XDW_AA_INITIAL_DATA common;
            public int nWidth;
            public int nHeight;
        };

        /// <summary>
        /// With no StructLayout attribute, the struct keeps the default sequential layout and ANSI
        /// CharSet, so the 256-character ByValTStr buffer takes 256 bytes in place: 16 + 256 = 272
        /// bytes. One slot goes to the terminating null, so paths longer than 255 characters are
        /// cut off.
        /// </summary>
        private struct _XDW_AA_BITMAP_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szImagePath;
        };

        /// <summary>
        /// Same fields as the ANSI form, but CharSet.Unicode makes szImagePath 256 UTF-16
        /// characters, or 512 bytes, for 16 + 512 = 528 bytes. Characters outside the current ANSI
        /// code page are kept only in this form.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct _XDW_AA_BITMAP_INITIAL_DATAW
        {
            public _XDW_AA_INITIAL_DATA common;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szImagePath;
        };

        /// <summary>
        /// lpszGuid has no MarshalAs, so under the default ANSI CharSet it travels as a pointer to
        /// a null-terminated string, not as inline text. nCustomDataSize sits beside pCustomData as
        /// its length field.
        /// </summary>
        private struct _XDW_AA_CUSTOM_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
            public int nWidth;
            public int nHeight;
            public string lpszGuid;
            public int nCustomDataSize;
            public Byte[] pCustomData;
        };

        /// <summary>
        /// Same shape as the arc and rectangle structs: the header plus width and height, 24 bytes.
        /// </summary>
        private struct _XDW_AA_FUSEN_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
            public int nWidth;
            public int nHeight;
        };

        /// <summary>
        /// A header-only struct of 16 bytes. The group, link, OLE, text and title structs all share
        /// this single-field shape, so once marshalled only nAnnotationType tells them apart.
        /// </summary>
        private struct _XDW_AA_GROUP_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
        };

        /// <summary>
        /// Four 4-byte ints, 16 bytes. Marshal.SizeOf gives 16 for this header alone but 528 for
        /// _XDW_AA_BITMAP_INITIAL_DATAW, so which type is measured decides any size stored in
        /// nSize.
        /// </summary>
        private struct _XDW_AA_INITIAL_DATA
        {
            public int nSize;
            public int nAnnotationType;
            public int nReserved1;
            public int nReserved2;
        };

        private struct _XDW_AA_LINK_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
        };

        private struct _XDW_AA_MARKER_INITIAL_DATA
        {
            /// <summary>
            /// nCounts and pPoints describe a point array in unmanaged memory. Only the pointer is
            /// marshalled, so the caller must allocate that array, keep it valid through the call
            /// and free it. On 64-bit the pointer aligns to 8, leaving 4 padding bytes after
            /// nCounts: 32 bytes, versus 24 on 32-bit.
            /// </summary>
            public _XDW_AA_INITIAL_DATA common;
            public int nCounts;
            public IntPtr pPoints;
        };

        private struct _XDW_AA_OLE_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
        };

        /// <summary>
        /// Same layout as the marker struct, header then count then point pointer, with the same
        /// 32-byte (64-bit) or 24-byte (32-bit) size and the same lifetime rule for the points.
        /// </summary>
        private struct _XDW_AA_POLYGON_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
            public int nCounts;
            public IntPtr pPoints;
        };

        /// <summary>
        /// The header plus one width field, 20 bytes, the same shape as the stamp struct.
        /// </summary>
        private struct _XDW_AA_RECEIVEDSTAMP_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
            public int nWidth;
        };

        private struct _XDW_AA_RECT_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
            public int nWidth;
            public int nHeight;
        };

        private struct _XDW_AA_STAMP_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
            public int nWidth;
        };

        /// <summary>
        /// The header plus two ints, 24 bytes, the same size as the width/height structs but with
        /// different field meanings at those offsets.
        /// </summary>
        private struct _XDW_AA_STRAIGHTLINE_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
            public int nHorVec;
            public int nVerVec;
        };

        private struct _XDW_AA_TEXT_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
        };

        private struct _XDW_AA_TITLE_INITIAL_DATA
        {
            public _XDW_AA_INITIAL_DATA common;
        };

        /// <summary>
        /// One Int32 wrapped in a struct, 4 bytes when marshalled. It is carried as an opaque
        /// value, and this code gives its field no meaning.
        /// </summary>
        private struct _XDW_ANNOTATION_HANDLE
        {
            public Int32 dummy;
        };

        /// <summary>
        /// The handle struct is embedded in place, so its 4 bytes sit at offset 4 right after
        /// nSize. With six more ints the whole struct is 32 bytes.
        /// </summary>
        private struct _XDW_ANNOTATION_INFO
        {
            public int nSize;
            public _XDW_ANNOTATION_HANDLE handle;
            public int nHorPos;
            public int nVerPos;
            public int nWidth;
            public int nHeight;
            public int nAnnotationType;
            public int nChildAnnotations;
        };

        /// <summary>
        /// A bool field in a struct marshals by default as a 4-byte Win32 BOOL, so this struct is 8
        /// bytes, not 5, and native code sees 0 or 1 in a full int.
        /// </summary>
        private struct _XDW_BEGIN_CREATE_OPTION
        {
            public int nSize;
            public bool bNoUseSpecifiedApp;
        };

        /// <summary>
        /// Three ints, 12 bytes. The V10 form below keeps these fields at the same offsets and
        /// appends one more.
        /// </summary>
        private struct _XDW_BINDER_INITIAL_DATA
        {
            public int nSize;
            public int nBinderColor;
            public int nBinderSize;
        };

        /// <summary>
        /// Appends nBinderColorCustom after the three fields of the older form, for 16 bytes. The
        /// same trailing field appears in _XDW_DOCUMENT_INFO_V10.
        /// </summary>
        private struct _XDW_BINDER_INITIAL_DATA_V10
        {
            public int nSize;
            public int nBinderColor;
            public int nBinderSize;
            public int nBinderColorCustom;
        };

        /// <summary>
        /// The same single-Int32 opaque shape as the annotation handle, 4 bytes.
        /// </summary>
        private struct _XDW_CREATE_HANDLE
        {
            public Int32 dummy;
        };

        /// <summary>
        /// Eight ints, 32 bytes. The EX and EX2 forms below each append one trailing field and
        /// leave these offsets unchanged.
        /// </summary>
        private struct _XDW_CREATE_OPTION
        {
            public int nSize;
            public int nFitImage;
            public int nCompress;
            public int nZoom;
            public int nWidth;
            public int nHeight;
            public int nHorPos;
            public int nVerPos;
        };

        /// <summary>
        /// Adds nZoomDetail at offset 32, for 36 bytes.
        /// </summary>
        private struct _XDW_CREATE_OPTION_EX
        {
            public int nSize;
            public int nFitImage;
            public int nCompress;
            public int nZoom;
            public int nWidth;
            public int nHeight;
            public int nHorPos;
            public int nVerPos;
            public int nZoomDetail;
        };

        /// <summary>
        /// Adds nMaxPaperSize at offset 36 after nZoomDetail, for 40 bytes.
        /// </summary>
        private struct _XDW_CREATE_OPTION_EX2
        {
            public int nSize;
            public int nFitImage;
            public int nCompress;
            public int nZoom;
            public int nWidth;
            public int nHeight;
            public int nHorPos;
            public int nVerPos;
            public int nZoomDetail;
            public int nMaxPaperSize;
        };

        /// <summary>
        /// Four ints, 16 bytes, describing the current phase, the total page count and the page
        /// reached.
        /// </summary>
        private struct _XDW_CREATE_STATUS
        {
            public int nSize;
            public int phase;
            public int nTotalPage;
            public int nPage;
        };

        /// <summary>
        /// A pointer and a byte count for certificate data held in unmanaged memory. On 64-bit the
        /// struct is 16 bytes (8 for the pointer, 4 for the count, 4 padding), and on 32-bit it is
        /// 8. The caller owns the memory behind pCert.
        /// </summary>
        private struct _XDW_DER_CERTIFICATE
        {
            public IntPtr pCert;
            public int nCertSize;
        };

        /// <summary>
        /// The same single-Int32 opaque shape as the other handle structs.
        /// </summary>
        private struct _XDW_DOCUMENT_HANDLE
        {
            public Int32 dummy;
        };

        /// <summary>
        /// Ten ints, 40 bytes. The V10 form below is identical up to nBinderSize and appends one
        /// field.
        /// </summary>
        private struct _XDW_DOCUMENT_INFO
        {
            public int nSize;
            public int nPages;
            public int nVersion;
            public int nOriginalData;
            public int nDocType;
            public int nPermission;
            public int nShowAnnotations;
            public int nDocuments;
            public int nBinderColor;
            public int nBinderSize;
        };

        /// <summary>
        /// Appends nBinderColorCustom at offset 40, for 44 bytes.
        /// </summary>
        private struct _XDW_DOCUMENT_INFO_V10
        {
            public int nSize;
            public int nPages;
            public int nVersion;
            public int nOriginalData;
            public int nDocType;
            public int nPermission;
            public int nShowAnnotations;
            public int nDocuments;
            public int nBinderColor;
            public int nBinderSize;
            public int nBinderColorCustom;
        };

        /// <summary>
        /// Four ints, 16 bytes, two of them reserved.
        /// </summary>
        private struct _XDW_FIND_TEXT_OPTION
        {
            public int nSize;
            public int nIgnoreMode;
            public int nReserved;
            public int nReserved2;
        };

        /// <summary>
        /// The same single-Int32 opaque shape as the other handle structs.
        /// </summary>
        private struct _XDW_FOUND_HANDLE
        {
            public Int32 dummy;
        };

        /// <summary>
        /// Three ints, 12 bytes. Its fields reappear at the same offsets at the start of
        /// _XDW_IMAGE_OPTION_EX.
        /// </summary>
        private struct _XDW_IMAGE_OPTION
        {
            public int nSize;
            public int nDpi;
            public int nColor;
        };

        /// <summary>
        /// Only the size field, 4 bytes.
        /// </summary>
        private struct _XDW_IMAGE_OPTION_DIB
        {
            public int nSize;
        };

        /// <summary>
        /// The first three fields match _XDW_IMAGE_OPTION. pDetailOption is an untyped pointer at
        /// offset 16, so the struct is 24 bytes on 64-bit and 20 on 32-bit, and the memory it
        /// points to must outlive the native call.
        /// </summary>
        private struct _XDW_IMAGE_OPTION_EX
        {
            public int nSize;
            public int nDpi;
            public int nColor;
            public int nImageType;
            public IntPtr pDetailOption;
        };

        /// <summary>
        /// Two ints, 8 bytes.
        /// </summary>
        private struct _XDW_IMAGE_OPTION_JPEG
        {
            public int nSize;
            public int nCompress;
        };

        /// <summary>
        /// Four ints, 16 bytes. nEndOfMultiPages sits at offset 12 here but at offset 8 in the TIFF
        /// struct, so the two cannot share one layout.
        /// </summary>
        private struct _XDW_IMAGE_OPTION_PDF
        {
            public int nSize;
            public int nCompress;
            public int nConvertMethod;
            public int nEndOfMultiPages;
        };

        /// <summary>
        /// Three ints, 12 bytes.
        /// </summary>
        private struct _XDW_IMAGE_OPTION_TIFF
        {
            public int nSize;
            public int nCompress;
            public int nEndOfMultiPages;
        };

        /// <summary>
        /// Default ANSI marshalling gives each 256-character buffer 256 bytes: 4 + 256 + 256 = 516
        /// bytes. Each string keeps at most 255 characters plus its null.
        /// </summary>
        private struct _XDW_LINKROOTFOLDER_INFO
        {
            public int nSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szPath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szLinkRootFolderName;
        };

        /// <summary>
        /// With CharSet.Unicode each buffer takes 512 bytes, for 4 + 512 + 512 = 1028 bytes, and
        /// each string still keeps at most 255 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct _XDW_LINKROOTFOLDER_INFOW
        {
            public int nSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szPath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szLinkRootFolderName;
        };

        /// <summary>
        /// Four ints, 16 bytes.
        /// </summary>
        private struct _XDW_OCRIMAGE_OPTION
        {
            public int nSize;
            public int nDpi;
            public int nNoiseReduction;
            public int nPriority;
        };

        /// <summary>
        /// Unlike the V-numbered OCR structs, nDocumentType directly follows nLanguage and there is
        /// no space/form/column block. Seven ints put pAreaRects at offset 32 on 64-bit after 4
        /// padding bytes, and the total is 48 bytes there (36 on 32-bit).
        /// </summary>
        private struct _XDW_OCR_OPTION_FRE
        {
            public int nSize;
            public int nNoiseReduction;
            public int nLanguage;
            public int nDocumentType;
            public int nDisplayProcess;
            public int nAutoDeskew;
            public int nAreaNum;
            public IntPtr pAreaRects;
            public int nPriority;
        };

        /// <summary>
        /// Appends nEngineLevel after nPriority. On 64-bit it fills the trailing padding, so this
        /// struct and _XDW_OCR_OPTION_FRE both measure 48 bytes there; on 32-bit they are 40 and
        /// 36.
        /// </summary>
        private struct _XDW_OCR_OPTION_FRE_V7
        {
            public int nSize;
            public int nNoiseReduction;
            public int nLanguage;
            public int nDocumentType;
            public int nDisplayProcess;
            public int nAutoDeskew;
            public int nAreaNum;
            public IntPtr pAreaRects;
            public int nPriority;
            public int nEngineLevel;
        };

        /// <summary>
        /// Nine ints, 36 bytes. V5, V5_EX and V7 keep these offsets and append fields.
        /// </summary>
        private struct _XDW_OCR_OPTION_V4
        {
            public int nSize;
            public int nNoiseReduction;
            public int nLanguage;
            public int nInsertSpaceCharacter;
            public int nJapaneseKnowledgeProcessing;
            public int nForm;
            public int nColumn;
            public int nDisplayProcess;
            public int nAutoDeskew;
        };

        /// <summary>
        /// Appends the area count and an area-rectangle pointer. On 64-bit the pointer lands at
        /// offset 40 and the struct is 48 bytes; on 32-bit it is 44.
        /// </summary>
        private struct _XDW_OCR_OPTION_V5
        {
            public int nSize;
            public int nNoiseReduction;
            public int nLanguage;
            public int nInsertSpaceCharacter;
            public int nJapaneseKnowledgeProcessing;
            public int nForm;
            public int nColumn;
            public int nDisplayProcess;
            public int nAutoDeskew;
            public int nAreaNum;
            public IntPtr pAreaRects;
        };

        /// <summary>
        /// Adds nPriority after pAreaRects: 52 bytes padded to 56 on 64-bit, 48 on 32-bit.
        /// </summary>
        private struct _XDW_OCR_OPTION_V5_EX
        {
            public int nSize;
            public int nNoiseReduction;
            public int nLanguage;
            public int nInsertSpaceCharacter;
            public int nJapaneseKnowledgeProcessing;
            public int nForm;
            public int nColumn;
            public int nDisplayProcess;
            public int nAutoDeskew;
            public int nAreaNum;
            public IntPtr pAreaRects;
            public int nPriority;
        };

        /// <summary>
        /// Adds nEngineLevel, nLanguageMixedRate and nHalfSizeChar after the V5_EX fields: 64 bytes
        /// on 64-bit, 60 on 32-bit.
        /// </summary>
        private struct _XDW_OCR_OPTION_V7
        {
            public int nSize;
            public int nNoiseReduction;
            public int nLanguage;
            public int nInsertSpaceCharacter;
            public int nJapaneseKnowledgeProcessing;
            public int nForm;
            public int nColumn;
            public int nDisplayProcess;
            public int nAutoDeskew;
            public int nAreaNum;
            public IntPtr pAreaRects;
            public int nPriority;
            public int nEngineLevel;
            public int nLanguageMixedRate;
            public int nHalfSizeChar;
        };

        /// <summary>
        /// Not an extension of V7. It drops nJapaneseKnowledgeProcessing and nLanguageMixedRate, so
        /// nForm moves from offset 20 to 16 and every later field shifts. Sizes are 64 bytes on
        /// 64-bit (pointer padded to offset 40) and 52 on 32-bit.
        /// </summary>
        private struct _XDW_OCR_OPTION_V9
        {
            public int nSize;
            public int nNoiseReduction;
            public int nLanguage;
            public int nInsertSpaceCharacter;
            public int nForm;
            public int nColumn;
            public int nDisplayProcess;
            public int nAutoDeskew;
            public int nAreaNum;
            public IntPtr pAreaRects;
            public int nPriority;
            public int nEngineLevel;
            public int nHalfSizeChar;
        };

        /// <summary>
        /// Eight ints, 32 bytes, with no display-process field and no area fields.
        /// </summary>
        private struct _XDW_OCR_OPTION_WRP
        {
            public int nSize;
            public int nNoiseReduction;
            public int nLanguage;
            public int nInsertSpaceCharacter;
            public int nForm;
            public int nColumn;
            public int nAutoDeskew;
            public int nPriority;
        };

        /// <summary>
        /// lpszText marshals as a pointer to an ANSI string under the default CharSet. nLineRect
        /// sits beside pLineRect as its count. On 64-bit the two pointers align to 8, giving 40
        /// bytes; on 32-bit it is 28.
        /// </summary>
        private struct _XDW_OCR_TEXTINFO
        {
            public int nSize;
            public int nWidth;
            public int nHeight;
            public int charset;
            public string lpszText;
            public int nLineRect;
            public IntPtr pLineRect;
        };

        /// <summary>
        /// Two ints, 8 bytes. The EX form below appends nAuthMode.
        /// </summary>
        private struct _XDW_OPEN_MODE
        {
            public int nSize;
            public int nOption;
        };

        /// <summary>
        /// Adds nAuthMode at offset 8, for 12 bytes.
        /// </summary>
        private struct _XDW_OPEN_MODE_EX
        {
            public int nSize;
            public int nOption;
            public int nAuthMode;
        };

        /// <summary>
        /// Three ints then a 256-byte ANSI buffer, for 268 bytes. szName keeps at most 255
        /// characters, and characters outside the ANSI code page do not survive the conversion.
        /// </summary>
        private struct _XDW_ORGDATA_INFO
        {
            public int nSize;
            public int nDataSize;
            public int nDate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szName;
        };
    }
}
