using System;

namespace Library.IO
{
    /// <summary>
    /// db:定数分類＝ドライブフォルダー
    /// <para>デバイスまたは共有フォルダーの選択を示す一覧定数</para>
    /// </summary>
    public enum StorageType
    {
        /// <summary>ドライブ</summary>
        Drive = 0,
        /// <summary>共有フォルダー</summary>
        ShareFolder = 1,
    }

    /// <summary>
    /// db:ビット定数分類＝検索フォルダー修飾ビット
    /// <para>フォルダー内のファイルまたはフォルダーを検索する場合の検索方法を示す列挙定数</para>
    /// </summary>
    [Flags]
    public enum SearchOption
    {
        /// <summary>指定したフォルダーの最上位のみ。検索は、サブフォルダーを含まない。</summary>
        TopFolderOnly = 0,
        /// <summary>指定したフォルダーと、配下のすべてのサブフォルダーを含める。</summary>
        AllFolders = 1,
        /// <summary>対象はファイルのみ</summary>
        TargetFile = 2,
        /// <summary>対象はフォルダーのみ</summary>
        TargetFolder = 4,
        /// <summary>検索文字列に、セミコロン区切りの複数検索が可能になる。例えば "*.bmp;*.jpg"</summary>
        EnableMultiPattern = 8,
        /// <summary>エラーとなるデータを無視する</summary>
        IgnoreErrors = 16,
    }

    /// <summary>
    /// db:クラス説明＝パス操作
    /// </summary>
    public static class Path
    {
        /// <summary>ワイルドカード文字</summary>
        private static readonly char[] WildcardChars = new char[] { '*', '?' };

        /// <summary>
        /// パスを結合する。先頭の「.」は残す (「.」と「a.csv」は「./a.csv」になる)。
        /// </summary>
        public static string Combine(params string[] paths) => System.IO.Path.Combine(paths);

        /// <summary>
        /// パスにワイルドカード文字 (* ?) が含まれるか
        /// </summary>
        public static bool FileNameContainsWildcardChar(string path) => path != null && path.IndexOfAny(WildcardChars) >= 0;
    }
}
