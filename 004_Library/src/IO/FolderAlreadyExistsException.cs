/*
 * An IOException subtype whose single constructor only passes a message through to the base class.
 */
using System.IO;
using Microsoft.Win32;

namespace Library.IO
{
    /// <summary>
    /// 同名フォルダが存在する場合は、このExceptionが発生する。
    /// 「既に存在するフォルダの削除が安全にできない」ときに、エラーを発生させることを想定した例外クラス。
    /// </summary>
    public class FolderAlreadyExistsException : IOException
    {
        public FolderAlreadyExistsException(string message) : base(message) { }
    }
}
