/*
 * Maps lowercase text names of page compression modes to XDW_COMPRESS_PAGE members, listing the
 * MRC modes both with and without underscores.
 */
using System.Collections.Generic;

namespace BelvoRo
{
    /// <summary>
    /// DocuWorksAPI関係の機能を格納するクラス
    /// </summary>
    public static partial class DocuWorksAPI
    {
        /// <summary>
        /// ページ圧縮方式に使われるプロパティのクラス
        /// </summary>
        public partial class PropertyCompressPage
        {
            /// <summary>
            /// Keys are lowercase only, so input must be lowercased before lookup to match. "mrc"
            /// maps to MRC, a member separate from MRC_NORMAL, MRC_HIGHQUALITY and
            /// MRC_HIGHCOMPRESS.
            /// </summary>
            private static readonly Dictionary<string, XDW_COMPRESS_PAGE> mCompressPageDictionaries = new Dictionary<string, XDW_COMPRESS_PAGE> {
                { "normal", XDW_COMPRESS_PAGE.NORMAL },
                { "lossless", XDW_COMPRESS_PAGE.LOSSLESS },
                { "highquality", XDW_COMPRESS_PAGE.HIGHQUALITY },
                { "highcompress", XDW_COMPRESS_PAGE.HIGHCOMPRESS },
                { "nocompress", XDW_COMPRESS_PAGE.NOCOMPRESS },
                { "jpeg", XDW_COMPRESS_PAGE.JPEG },
                { "mrc_normal", XDW_COMPRESS_PAGE.MRC_NORMAL },
                { "mrc_highquality", XDW_COMPRESS_PAGE.MRC_HIGHQUALITY },
                { "mrc_highcompress", XDW_COMPRESS_PAGE.MRC_HIGHCOMPRESS },
                { "mrc", XDW_COMPRESS_PAGE.MRC },
                { "mrcnormal", XDW_COMPRESS_PAGE.MRC_NORMAL },
                { "mrchighquality", XDW_COMPRESS_PAGE.MRC_HIGHQUALITY },
                { "mrchighcompress", XDW_COMPRESS_PAGE.MRC_HIGHCOMPRESS },
            };
        }
    }
}
