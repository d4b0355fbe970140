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
}
