using System;

namespace Library.IO
{
    /// <summary>
    /// ファイルの検索条件の列挙体
    /// </summary>
    [Flags]
    public enum SearchOption
    {
        /// <summary>
        /// 指定したディレクトリのみを対象に検索する
        /// </summary>
        TopFolderOnly = 0,

        /// <summary>
        /// サブディレクトリも対象に検索する
        /// </summary>
        AllFolders = 1,

        /// <summary>
        /// ファイルのみ検索する
        /// </summary>
        TargetFile = 2,

        /// <summary>
        /// ディレクトリのみ検索する
        /// </summary>
        TargetFolder = 4,

        /// <summary>
        /// 複数の正規表現で検索する
        /// </summary>
        EnableMultiPattern = 8,

        /// <summary>
        /// エラーを無視する
        /// </summary>
        IgnoreErrors = 16,
    }

    /// <summary>
    /// 記憶装置モードの列挙体
    /// </summary>
    public enum StorageType
    {
        /// <summary>
        /// ハードディスク等
        /// </summary>
        Drive,

        /// <summary>
        /// 共有フォルダ
        /// </summary>
        ShareFolder,
    }
}
